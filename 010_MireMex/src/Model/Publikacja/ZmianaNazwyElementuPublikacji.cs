/*
 * Dialog for editing one publication element's file name, target folder, versioning mode and
 * output format. The constructor copies the element's values into the controls and keeps a
 * reference to it. ZaladujKontrolki fills both combo boxes and preselects the element's current
 * choices. On OK the inputs are validated and written straight back into that same element, so the
 * caller sees the changes through its own reference; Cancel leaves the element untouched.
 */
using System;
using System.Windows.Forms;

namespace MireMex.Model.Publikacja
{
    public partial class ZmianaNazwyElementuPublikacji : Form
    {
        #region Zmienne prywatne

        /// <summary>
        /// The element passed to the constructor; btOK_Click edits it in place.
        /// </summary>
        private ElementPublikacji element;

        #endregion Zmienne prywatne

        #region Konstruktory
        public ZmianaNazwyElementuPublikacji(ElementPublikacji ep)
        {
            InitializeComponent();
            Lib.MenadzerJezykow.Instance.ApplyForForm(this);

            tbLokalizacja.Text = ep.LokalizacjaDocelowa;
            tbNazwa.Text = ep.NazwaPliku;
            // Must be assigned before ZaladujKontrolki, which reads it to preselect the combo
            // boxes.
            element = ep;
            ZaladujKontrolki();
        }
        #endregion Konstruktory

        #region Metody publiczne

        public void ZaladujKontrolki()
        {

            cbWersjonowanie.BeginUpdate();
            // Clearing replaces the designer's fixed entries with texts from
            // WersjonowanieNaString, so the selected text can later be parsed back by
            // StringNaWersjonowanie.
            cbWersjonowanie.Items.Clear();
            cbWersjonowanie.Items.Add(ElementPublikacji.WersjonowanieNaString(Wersjonowanie.Brak));
            cbWersjonowanie.Items.Add(ElementPublikacji.WersjonowanieNaString(Wersjonowanie.Data));
            cbWersjonowanie.Items.Add(ElementPublikacji.WersjonowanieNaString(Wersjonowanie.DataGodzina));

            if (cbWersjonowanie.Items.Count > 0
                && element != null)
            {
                // An item is selected only if the element's current value has a matching entry;
                // otherwise the box starts with nothing selected.
                if (cbWersjonowanie.Items.Contains(ElementPublikacji.WersjonowanieNaString(element.Wersjonowanie)))
                    cbWersjonowanie.SelectedItem = ElementPublikacji.WersjonowanieNaString(element.Wersjonowanie);
            }
            cbWersjonowanie.EndUpdate();

            cbFormat.BeginUpdate();
            cbFormat.Items.Clear();
            // XLSX and XLSM are offered only for the Excel 2007, 2010, 2013 and 2016 connector
            // types; XLS and HTML are always listed.
            if (ModulStartowy.Connector.Type == ExcelConnector.ExcelConnector.ConnectorType.Excel2007
                || ModulStartowy.Connector.Type == ExcelConnector.ExcelConnector.ConnectorType.Excel2010
                || ModulStartowy.Connector.Type == ExcelConnector.ExcelConnector.ConnectorType.Excel2013
                || ModulStartowy.Connector.Type == ExcelConnector.ExcelConnector.ConnectorType.Excel2016)
            {
                cbFormat.Items.Add(ElementPublikacji.FormatNaString(FormatPublikacji.XLSX));
                cbFormat.Items.Add(ElementPublikacji.FormatNaString(FormatPublikacji.XLSM));
            }
            cbFormat.Items.Add(ElementPublikacji.FormatNaString(FormatPublikacji.XLS));
                cbFormat.Items.Add(ElementPublikacji.FormatNaString(FormatPublikacji.HTML));

            if (cbFormat.Items.Count > 0
                && element != null)
            {
                if (cbFormat.Items.Contains(ElementPublikacji.FormatNaString(element.FormatPublikacji)))
                    cbFormat.SelectedItem = ElementPublikacji.FormatNaString(element.FormatPublikacji);
            }
            cbFormat.EndUpdate();
        }
        #endregion Metody publiczne

        /// <summary>
        /// The checks run in order, and the first failure shows its message and keeps the dialog
        /// open. They reject an empty or whitespace-only name, then an empty location, then a clash
        /// with the active workbook's name.
        /// </summary>
        private void btOK_Click(object sender, EventArgs e)
        {
            if (tbNazwa.Text.Trim() == "")
            {
                Lib.Komunikaty.ShowError(Lib.MenadzerJezykow.Instance.GetMsg(this, "PUBLIKACJA_ERROR_006"), null);
                return;
            }

            if (tbLokalizacja.Text.Trim() == "")
            {
                Lib.Komunikaty.ShowError(Lib.MenadzerJezykow.Instance.GetMsg(this, "PUBLIKACJA_ERROR_007"), null);
                return;
            }

            // sprawdzenie czy nazwa pliku nie jest identyczna z nazwa skoroszytuu istniejacego
            if (ElementPublikacji.StringNaWersjonowanie(cbWersjonowanie.Text) == Wersjonowanie.Brak)
            {
                // The final file name is fixed only when there is no versioning, so only then is
                // it compared, ignoring case, with the active workbook's name. For example, name
                // Raport with format XLSX becomes Raport plus the extension RozszerzenieFormatu
                // gives for XLSX, and it is rejected if the open workbook has that same name.
                string nowaNazwaPliku = tbNazwa.Text + ElementPublikacji.RozszerzenieFormatu(ElementPublikacji.StringNaFormat(cbFormat.Text));

                object wbSource = ModulStartowy.Connector.GetActiveWorkBook();
                string nazwaSkoroszytuSource = ModulStartowy.Connector.GetWorkBookName(wbSource);

                if (nowaNazwaPliku.Equals(nazwaSkoroszytuSource, StringComparison.InvariantCultureIgnoreCase))
                {
                    Lib.Komunikaty.ShowError(Lib.MenadzerJezykow.Instance.GetMsg(this, "PUBLIKACJA_ERROR_010"), null);
                    return;
                }
            }
            
            // Values are written only after every check passes. The combo texts are converted back
            // through the same helpers that produced them.
            element.NazwaPliku = tbNazwa.Text;
            element.LokalizacjaDocelowa = tbLokalizacja.Text;
            element.Wersjonowanie = ElementPublikacji.StringNaWersjonowanie(cbWersjonowanie.Text);
            element.FormatPublikacji = ElementPublikacji.StringNaFormat(cbFormat.Text);

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btPrzegladaj_Click(object sender, EventArgs e)
        {
            ShellLib.ShellBrowseForFolderDialog dialog = new ShellLib.ShellBrowseForFolderDialog();
            dialog.hwndOwner = this.Handle;
            dialog.Title = Lib.MenadzerJezykow.Instance.GetMsg(this, "PUBLIKACJA_MESSAGE_001");
            dialog.DetailsFlags = ShellLib.ShellBrowseForFolderDialog.BrowseInfoFlag.BIF_SHAREABLE;
            dialog.ShowDialog();
            // The location is replaced only when the folder dialog returns a non-empty path.
            if (!String.IsNullOrEmpty(dialog.FullName))
                tbLokalizacja.Text = dialog.FullName;
            return;
        }

        private void btAnuluj_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

    }
}
