/*
 * Holds one workbook path to close. It reports no open workbooks and serializes only the type
 * attribute and that path. Draw shows the full path beside a workbook icon under the caption.
 * Measure reserves the path's wrapped height, at least 34, plus 18.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Serwery;
using Lib.Serializer;
using Lib;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;

namespace AkcjeKonsolidacji.Akcje
{
    public class AkcjaZamknijSkoroszyt : Akcja, IXmlSerializable
    {
        /// <summary>
        /// The full path as given; ToString and Draw show it whole, not only its file name.
        /// </summary>
        private String _lokalizacja;
        public String Lokalizacja
        {
            get
            {
                return _lokalizacja;
            }
            set
            {
                _lokalizacja = value;
            }
        }

        /// <summary>
        /// Leaves _lokalizacja null until the property is set.
        /// </summary>
        public AkcjaZamknijSkoroszyt()
        {
        }

        public AkcjaZamknijSkoroszyt(String lokalizacja)
        {
            _lokalizacja = lokalizacja;
        }
        public override string ToString()
        {
            return "Zamknij skoroszyt '" + _lokalizacja + "'";
        }

        /// <summary>
        /// A new empty list, so this action adds nothing to the workbooks reported as open.
        /// </summary>
        public override List<string> OtwarteSkoroszyty()
        {
            return new List<string>();
        }

        public override void Serialize(XmlSerializer doc, XmlNode node)
        {
            doc.CreateAttribute(node, "typ", typeof(AkcjaZamknijSkoroszyt).FullName);
            doc.CreateNode(node, "lokalizacja", _lokalizacja);
        }

        public static Akcja Deserialize(XmlSerializer doc, XmlNode node)
        {
            return new AkcjaZamknijSkoroszyt(doc.GetAsString(node, "lokalizacja"));
        }

        /// <summary>
        /// Measures the path at half the width passed in and rounds up, with a floor of 34.
        /// </summary>
        private int WysokoscNazwySkoroszytu(Graphics g, Font f, int width)
        {
            SizeF size_skr = g.MeasureString(_lokalizacja, f, width / 2);
            int skr_height = Math.Max(34, Conv.ToInt32(Math.Ceiling(size_skr.Height)));
            return skr_height;
        }

        public override void Measure(MeasureItemEventArgs e, Font f, int itemWidth)
        {
            // For example, itemWidth 300 gives 133, which the helper halves again to 66 before
            // measuring.
            int model_width_1 = (itemWidth - 34) / 2;
            e.ItemHeight = WysokoscNazwySkoroszytu(e.Graphics, f, model_width_1) + 18;
        }

        public override void Draw(DrawItemEventArgs e, int itemWidth)
        {
            int model_width_1 = itemWidth - 34;
            WysokoscNazwySkoroszytu(e.Graphics, e.Font, model_width_1);
            e.DrawBackground();
            DrawCaption("Zamknij skoroszyt", e, (e.State & DrawItemState.Selected) == DrawItemState.Selected);
            SizeF size_skr = e.Graphics.MeasureString(_lokalizacja, e.Font, model_width_1);

            int y = e.Bounds.Y + 18;
            e.Graphics.DrawImage(
                    Properties.Resource.skoroszyt,
                    new Point(e.Bounds.X + 1, y + 1));
            // Centres the path text on the 34-pixel icon; the offset never goes below 0.
            y += Math.Max(0, (34 - Conv.ToInt32(Math.Ceiling(size_skr.Height))) / 2);

            e.Graphics.DrawString(
                    _lokalizacja,
                    e.Font,
                    new SolidBrush(e.ForeColor),
                    new RectangleF(new PointF(e.Bounds.X + 34, y), size_skr));
        }
    }
}
