/*
 * Holds a list of workbook paths, all of which it reports as open workbooks. It writes them to
 * XML, reads them back, and draws itself as an owner-drawn list item. PobierzNazwySkoroszytow
 * joins the file names with commas, and ToString, Measure and Draw all use that text, so the
 * caption, the height and the drawn text stay in step. Measure reserves the wrapped height of the
 * joined names (at least 34) plus 18, which is the space Draw fills below its caption.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Serwery;
using Lib.Serializer;
using Lib;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;
using System.IO;

namespace AkcjeKonsolidacji.Akcje
{
    public class AkcjaPrzeliczSkoroszyt : Akcja, IXmlSerializable
    {
        /// <summary>
        /// The parameterless constructor starts this as an empty list. The other constructor and
        /// the setter keep the caller's list instance.
        /// </summary>
        private List<String> _lokalizacje;
        public List<String> Lokalizacje
        {
            get 
            {
                return _lokalizacje;
            }
            set
            {
                _lokalizacje = value;
            }
        }

        public AkcjaPrzeliczSkoroszyt()
        {
            _lokalizacje = new List<String>();
        }

        public AkcjaPrzeliczSkoroszyt(List<String> lokalizacje)
        {
            _lokalizacje = lokalizacje;
        }
        public override string ToString()
        {
            return "Przelicz skoroszyty: " + PobierzNazwySkoroszytow();
        }

        /// <summary>
        /// Returns the internal list itself, so a caller that changes the result also changes this
        /// action.
        /// </summary>
        public override List<string> OtwarteSkoroszyty()
        {
            return _lokalizacje;
        }

        /// <summary>
        /// Writes only the type attribute and the lokalizacje node. Deserialize reads the InnerText
        /// of each child back as one path, in document order.
        /// </summary>
        public override void Serialize(XmlSerializer doc, XmlNode node)
        {
            doc.CreateAttribute(node, "typ", typeof(AkcjaPrzeliczSkoroszyt).FullName);
            doc.CreateNode(node, "lokalizacje", _lokalizacje);
        }

        public static Akcja Deserialize(XmlSerializer doc, XmlNode node)
        {
            List<String> lokalizacje = new List<string>();
            foreach (XmlNode n in doc.GetChild(node, "lokalizacje"))
                lokalizacje.Add(n.InnerText);
            return new AkcjaPrzeliczSkoroszyt(lokalizacje);
        }

        /// <summary>
        /// Measures at the full given width with a floor of 34. For example, two lines of 15 px
        /// give 34, and three lines give 45.
        /// </summary>
        private int WysokoscNazwySkoroszytu(String nazwySkoroszytow, Graphics g, Font f, int width)
        {
            SizeF size_skr = g.MeasureString(nazwySkoroszytow, f, width);
            int skr_height = Math.Max(34, Conv.ToInt32(Math.Ceiling(size_skr.Height)));
            return skr_height;
        }

        /// <summary>
        /// Height is the name block at itemWidth - 34 plus 18. A short list gives 34 + 18 = 52.
        /// </summary>
        public override void Measure(MeasureItemEventArgs e, Font f, int itemWidth)
        {
            String nazwySkoroszytow = PobierzNazwySkoroszytow();
            int cell_width = itemWidth - 34;
            e.ItemHeight = WysokoscNazwySkoroszytu(nazwySkoroszytow, e.Graphics, f, cell_width) + 18;
        }

        public override void Draw(DrawItemEventArgs e, int itemWidth)
        {
            String nazwySkoroszytow = PobierzNazwySkoroszytow();
            int model_width = itemWidth - 34;
            int skr_height = WysokoscNazwySkoroszytu(nazwySkoroszytow, e.Graphics, e.Font, model_width);
            e.DrawBackground();
            DrawCaption("Przelicz skoroszyty", e, (e.State & DrawItemState.Selected) == DrawItemState.Selected);
            SizeF fs = e.Graphics.MeasureString(nazwySkoroszytow, e.Font, model_width);

            int y = e.Bounds.Y + 18;
            e.Graphics.DrawImage(
                    Properties.Resource.skoroszyt,
                    new Point(e.Bounds.X + 1, y + 1));
            // Centres the text vertically against the 34-pixel icon. Text taller than 34 starts at
            // the top of the icon.
            y += Math.Max(0, (34 - Conv.ToInt32(Math.Ceiling(fs.Height))) / 2);

            e.Graphics.DrawString(
                    nazwySkoroszytow,
                    e.Font,
                    new SolidBrush(e.ForeColor),
                    new RectangleF(new PointF(e.Bounds.X + 34, y), fs));
        }

        /// <summary>
        /// Keeps only file names, through Path.GetFileName. A comma goes in only once the builder
        /// holds text, so an empty name adds nothing and never leaves a leading comma. For example,
        /// "C:\a\x.xlsx" and "D:\y.xls" give "x.xlsx, y.xls", and an empty list gives "".
        /// </summary>
        private String PobierzNazwySkoroszytow()
        {
            StringBuilder sb = new StringBuilder();
            foreach (String str in _lokalizacje)
                sb.Append((sb.Length != 0 ? ", " : "") + Path.GetFileName(str));
            return sb.ToString();
        }
    }
}
