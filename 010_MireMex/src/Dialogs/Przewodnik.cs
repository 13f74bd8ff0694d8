/*
 * Shows a guide window whose content comes from Przewodnik.xml, read from a folder chosen by Excel
 * connector type and interface language under the user data path. The constructor builds a column
 * of image buttons from the przyciski/przycisk nodes and caches a normal and a hover bitmap for
 * each. Clicking a Strona button rebuilds the table from that page's plik nodes. Other buttons
 * call ModulStartowy menu actions. Clicking a thumbnail or header runs the entry's action, and the
 * returned state is assigned to the form's WindowState. The start-up checkbox is read from
 * configuration when the form is built and written back when it closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;
using ExcelConnector;
using Lib;
using LogObjects = Lib.LogObjects;
using Lib.Serializer;
using MireMex.Managers;

namespace MireMex.Dialogs
{
    public partial class Przewodnik : Form
    {
        #region RodzajPliku enum

        /// <summary>
        /// Selects what Plik.WykonajAkcje does: File opens a workbook from the guide folder, Url
        /// starts a process with the address.
        /// </summary>
        private enum RodzajPliku { File, Url }

        #endregion
        #region RodzajPrzycisku enum

        /// <summary>
        /// Strona fills the table with a page from the XML; every other kind calls a ModulStartowy
        /// menu action instead.
        /// </summary>
        private enum RodzajPrzycisku { Strona, Podrecznik, Pomoc, OXelfinie }

        #endregion

        /// <summary>
        /// Keys are a button's Idx as an invariant-culture string for the normal image and Idx
        /// followed by "_hover" for the hover image, so the second button uses "49" and "49_hover".
        /// </summary>
        private readonly Dictionary<string, Bitmap> _przyciskCache;

        #region Klasa Plik

        /// <summary>
        /// One entry of a guide page, built from a plik node, shown as a thumbnail, header and
        /// description.
        /// </summary>
        private class Plik
        {
            private readonly RodzajPliku _rodzaj;
            private readonly string _url;
            private readonly string _xls;
            private readonly string _jpg;
            private readonly string _naglowek;
            private readonly string _opis;

            public string Jpg { get { return _jpg; } }
            public string Naglowek { get { return _naglowek; } }
            public string Opis { get { return _opis; } }

            /// <summary>
            /// A rodzaj value other than File or Url keeps the File default; url, xls and jpg stay
            /// null when their attributes are absent.
            /// </summary>
            public Plik(XmlSerializer doc, XmlNode nd)
            {
                _rodzaj = RodzajPliku.File;
                if(nd.Attributes != null)
                {
                    switch (nd.Attributes["rodzaj"].Value)
                    {
                        case "File":
                            _rodzaj = RodzajPliku.File;
                            break;
                        case "Url":
                            _rodzaj = RodzajPliku.Url;
                            break;
                    }
                    _url = nd.Attributes["url"] != null ? nd.Attributes["url"].Value : null;                    
                    _xls = nd.Attributes["xls"] != null ? nd.Attributes["xls"].Value : null;
                    _jpg = nd.Attributes["jpg"] != null ? nd.Attributes["jpg"].Value : null;
                }
                _naglowek = doc.GetAsString(nd, "naglowek");
                _opis = doc.GetAsString(nd, "opis");
            }

            /// <summary>
            /// Returns the window state the caller assigns to the form: opening a workbook from the
            /// same version folder as the XML minimizes the guide, while launching the URL leaves
            /// it Normal.
            /// </summary>
            public FormWindowState WykonajAkcje()
            {
                switch (_rodzaj)
                {
                    case RodzajPliku.File:
                        ModulStartowy.Connector.OpenWorkBook(Sciezki.UserData + @"Ixdavel\Przewodnik\" + ExcelVersion + _xls, true);
                        return FormWindowState.Minimized;
                    case RodzajPliku.Url:
                        System.Diagnostics.Process.Start(_url);
                        return FormWindowState.Normal;
                    default:
                        return FormWindowState.Normal;
                }
            }
        }

        #endregion
        #region Klasa Przycisk

        /// <summary>
        /// One left-hand image button; Strona names the page element under /przewodnik/strony that
        /// ShowPage reads.
        /// </summary>
        private class Przycisk
        {
            private readonly int _idx;
            private readonly RodzajPrzycisku _rodzaj;
            private readonly string _normal;
            private readonly string _hover;
            private readonly string _strona;

            public int Idx { get { return _idx; } }
            public RodzajPrzycisku Rodzaj { get { return _rodzaj; } }
            public string Normal { get { return _normal; } }
            public string Hover { get { return _hover; } }
            public string Strona { get { return _strona; } }

            /// <summary>
            /// idx is the button's vertical offset from the constructor (0, 49, 98...), not its
            /// position in the list; a node without attributes leaves kind Strona and all file
            /// names null.
            /// </summary>
            public Przycisk(int idx, XmlNode nd)
            {
                _idx = idx;
                _rodzaj = RodzajPrzycisku.Strona;

                if (nd.Attributes == null) return;

                switch (nd.Attributes["rodzaj"].Value)
                {
                    case "Strona":
                        _rodzaj = RodzajPrzycisku.Strona;
                        break;
                    case "Podrecznik":
                        _rodzaj = RodzajPrzycisku.Podrecznik;
                        break;
                    case "Pomoc":
                        _rodzaj = RodzajPrzycisku.Pomoc;
                        break;
                    case "OXelfinie":
                        _rodzaj = RodzajPrzycisku.OXelfinie;
                        break;
                }
                _normal = nd.Attributes["normal"].Value;
                _hover = nd.Attributes["hover"].Value;
                _strona = nd.Attributes["strona"] != null ? nd.Attributes["strona"].Value : null;
            }
        }

        #endregion

        /// <summary>
        /// Builds the guide subfolder name from the connector type and language; for example,
        /// Excel2013 with German gives "EXCEL2010_DE\". Any other language adds no suffix, and an
        /// unlisted connector type falls back to EXCEL2003.
        /// </summary>
        public static string ExcelVersion
        {
            get
            {
                var jezyk = "";
                switch (MenadzerKonfiguracji.Instance.Consts.Jezyk)
                {
                    case MenadzerJezykow.Lang.de:
                        jezyk = "_DE";
                        break;
                    case MenadzerJezykow.Lang.en:
                        jezyk = "_EN";
                        break;
                }
                var excelVersion = "EXCEL2003";
                switch (ModulStartowy.Connector.Type)
                {
                    case ExcelConnector.ExcelConnector.ConnectorType.Excel2003:
                        excelVersion = "EXCEL2003";
                        break;
                    case ExcelConnector.ExcelConnector.ConnectorType.Excel2007:
                        excelVersion = "EXCEL2007";
                        break;
                    case ExcelConnector.ExcelConnector.ConnectorType.Excel2010:
                    case ExcelConnector.ExcelConnector.ConnectorType.Excel2013:
                    case ExcelConnector.ExcelConnector.ConnectorType.Excel2016:
                        excelVersion = "EXCEL2010";
                        break;
                }
                return excelVersion + jezyk + "\\";
            }
        }

        #region Constructor

        /// <summary>
        /// Language texts are applied after InitializeComponent so the designer's texts are already
        /// in place to replace.
        /// </summary>
        public Przewodnik()
        {
            InitializeComponent();
            MenadzerJezykow.Instance.ApplyForForm(this);

            var doc = LoadXML();

            _przyciskCache = new Dictionary<string, Bitmap>();
            var y = 0;
            // Buttons are 43 pixels high and placed every 49 pixels from top 93, just below the
            // logo that ends at 87, which leaves a 6-pixel gap between them.
            foreach (XmlNode nd in doc.SelectNodes("/przewodnik/przyciski/" + "przycisk"))
            {
                var p = new Przycisk(y, nd);
                var pb = new PictureBox { Tag = p, Size = new Size(231, 43), Left = 10, Top = 93 + y };
                pb.Click += Przycisk_Click;
                pb.MouseEnter += Przycisk_MouseEnter;
                pb.MouseLeave += Przycisk_MouseLeave;
                // Both images are loaded once here, so hover swaps never touch the disk.
                _przyciskCache.Add(y.ToString(CultureInfo.InvariantCulture), new Bitmap(Sciezki.UserData + "Ixdavel\\Przewodnik\\" + ExcelVersion + p.Normal));
                _przyciskCache.Add(y + "_hover", new Bitmap(Sciezki.UserData + "Ixdavel\\Przewodnik\\" + ExcelVersion + p.Hover));
                pb.Image = _przyciskCache[y.ToString(CultureInfo.InvariantCulture)];
                Controls.Add(pb);
                // Simulating a click on the first button fills the table when the form opens, but
                // only shows a page if that button's kind is Strona.
                if (y == 0)
                    Przycisk_Click(pb, new EventArgs());
                y += 49;
            }
            // Loaded here and saved back in Przewodnik_FormClosed.
            cbPokazujPrzyStarcie.Checked = MenadzerKonfiguracji.Instance.Consts.PokazujOknoPrzewodnikaPrzyStarcie;
        }

        #endregion
        #region Publish methods

        /// <summary>
        /// Undoes the minimize applied when an entry opens a workbook and raises the form above
        /// other windows.
        /// </summary>
        public void Restore()
        {
            WindowState = FormWindowState.Normal;
            BringToFront();
        }

        #endregion
        #region Private methods

        /// <summary>
        /// Restores the normal bitmap by the same Idx key used when the cache was filled.
        /// </summary>
        private void Przycisk_MouseLeave(object sender, EventArgs e)
        {
            var pb = (PictureBox)sender;
            var p = (Przycisk)pb.Tag;
            pb.Image = _przyciskCache[p.Idx.ToString(CultureInfo.InvariantCulture)];
        }

        private void Przycisk_MouseEnter(object sender, EventArgs e)
        {
            var pb = (PictureBox)sender;
            var p = (Przycisk)pb.Tag;
            pb.Image = _przyciskCache[p.Idx + "_hover"];
        }

        /// <summary>
        /// A wait cursor is set around each module call because those actions run synchronously on
        /// the UI thread.
        /// </summary>
        private void Przycisk_Click(object sender, EventArgs e)
        {
            var pb = (PictureBox)sender;
            var przycisk = (Przycisk)pb.Tag;
            switch (przycisk.Rodzaj)
            {
                case RodzajPrzycisku.Strona:
                    ShowPage(przycisk.Strona);
                    break;
                case RodzajPrzycisku.Podrecznik:
                    Cursor.Current = Cursors.WaitCursor;
                    ModulStartowy.MenuItemClick_Podrecznik();
                    Cursor.Current = Cursors.Default;
                    break;
                case RodzajPrzycisku.Pomoc:
                    Cursor.Current = Cursors.WaitCursor;
                    ModulStartowy.MenuItemClick_Pomoc();
                    Cursor.Current = Cursors.Default;
                    break;
                case RodzajPrzycisku.OXelfinie:
                    Cursor.Current = Cursors.WaitCursor;
                    ModulStartowy.MenuItemClick_OProgramie();
                    Cursor.Current = Cursors.Default;
                    break;
            }
        }

        /// <summary>
        /// Reloads the XML on every call and builds the XPath by appending the page name as an
        /// element name under strony.
        /// </summary>
        private void ShowPage(string strona)
        {
            var doc = LoadXML();
            var pliki = new List<Plik>();
            foreach (XmlNode nd in doc.SelectNodes("/przewodnik/strony/" + strona + "/plik"))
                pliki.Add(new Plik(doc, nd));

            var y = 0;
            tlpTable.SuspendLayout();
            tlpTable.Controls.Clear();
            // Each entry takes two rows, so 3 entries give 6 rows; the designer's row styles are
            // replaced with AutoSize ones.
            tlpTable.RowCount = 2 * pliki.Count;
            tlpTable.RowStyles.Clear();

            int ix;
            for (ix = 0; ix < tlpTable.RowCount; ix++)
                tlpTable.RowStyles.Add(new RowStyle { SizeType = SizeType.AutoSize });
            tlpTable.Padding = new Padding(10);

            foreach (var p in pliki)
            {
                var b = new Bitmap(Sciezki.UserData + "Ixdavel\\Przewodnik\\" + ExcelVersion + p.Jpg);
                // The thumbnail is 200 pixels wide to fit the 210-pixel first column, and its
                // height keeps the aspect ratio: an 800×600 image becomes 200×150.
                var pb = new PictureBox { Cursor = Cursors.Hand, Image = b.GetThumbnailImage(200, Conv.ToInt32(Math.Round(b.Height * 200.0 / b.Width)), null, new IntPtr()) }; ;
                pb.Width = pb.Image.Width;
                pb.Height = pb.Image.Height;
                pb.Tag = p;
                pb.Click += Plik_Miniatura_Click;

                var ll = new LinkLabel();
                ll.Font = new Font(ll.Font.FontFamily, 13, FontStyle.Bold);
                ll.Text = p.Naglowek;
                ll.AutoSize = true;
                ll.Width = 300;
                ll.Tag = p;
                ll.Click += Plik_Naglowek_Click;

                var label = new Label {Text = p.Opis, AutoSize = true, Width = 300};

                // Entry y puts its thumbnail across rows 2y and 2y+1 of column 0, the header in
                // row 2y of column 1 and the description under it; entry 1 uses rows 2 and 3.
                tlpTable.Controls.Add(pb, 0, 2 * y);
                tlpTable.SetRowSpan(pb, 2);
                tlpTable.Controls.Add(ll, 1, 2 * y);
                tlpTable.Controls.Add(label, 1, 2 * y + 1);
                y++;
            }
            tlpTable.PerformLayout();
            tlpTable.ResumeLayout();
        }
        /// <summary>
        /// The thumbnail and the header both run the same Plik action, and its result sets the
        /// form's window state.
        /// </summary>
        private void Plik_Miniatura_Click(object sender, EventArgs e)
        {
            var pb = (PictureBox) sender;
            var p = (Plik) pb.Tag;
            WindowState = p.WykonajAkcje();

        }

        private void Plik_Naglowek_Click(object sender, EventArgs e)
        {
            var ll = (LinkLabel)sender;
            var p = (Plik)ll.Tag;
            WindowState = p.WykonajAkcje();
        }

        /// <summary>
        /// If loading fails, the error is logged with a localized message and the serializer is
        /// still returned to the caller.
        /// </summary>
        private XmlSerializer LoadXML()
        {
            var doc = new XmlSerializer();
            try
            {
                doc.Load(Sciezki.UserData + @"Ixdavel\Przewodnik\" + ExcelVersion + @"Przewodnik.xml");
            }
            catch (Exception ex)
            {
                Log.Add(GetType(), LogObjects.Kategoria.Error, MenadzerJezykow.Instance.GetMsg(this, "NieZnalezionoPliku"), ex);
            }
            return doc;
        }

        #endregion
        #region GUI events

        /// <summary>
        /// Saves the checkbox state to configuration whenever the form closes, whatever the way it
        /// was closed.
        /// </summary>
        private void Przewodnik_FormClosed(object sender, FormClosedEventArgs e)
        {
            MenadzerKonfiguracji.Instance.Consts.PokazujOknoPrzewodnikaPrzyStarcie = cbPokazujPrzyStarcie.Checked;
            MenadzerKonfiguracji.Instance.ZapiszZmiany();
        }
        private void bZamknij_Click(object sender, EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// Raises the form once it is first displayed, so it is not left behind other windows.
        /// </summary>
        private void Przewodnik_Shown(object sender, EventArgs e)
        {
            BringToFront();
        }

        #endregion
    }
}
