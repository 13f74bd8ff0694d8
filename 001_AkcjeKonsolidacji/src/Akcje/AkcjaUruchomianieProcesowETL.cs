/*
 * Holds a plugin name, a process name, a tag and an XML text for the plugin, and reports no open
 * workbooks. It writes each field as its own child node and reads all four back into the
 * four-argument constructor. The list item shows the ToString text next to a plugin icon under the
 * caption. Measure reserves the wrapped height of that text, at least 34, plus 18.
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
    public class AkcjaUruchomianieProcesowETL : Akcja
    {
        private string _nazwaWtyczki;
        public string NazwaWtyczki
        {
            get
            {
                return _nazwaWtyczki;
            }
            set
            {
                _nazwaWtyczki = value;
            }
        }
        private string _nazwaProcesu;
        public string NazwaProcesu
        {
            get
            {
                return _nazwaProcesu;
            }
            set
            {
                _nazwaProcesu = value;
            }
        }
        private string _tagProcesu;
        public string TagProcesu
        {
            get
            {
                return _tagProcesu;
            }
            set
            {
                _tagProcesu = value;
            }
        }
        /// <summary>
        /// Stored and round-tripped only as a string through CreateNode and GetAsString; this class
        /// never parses it.
        /// </summary>
        private string _xmlWtyczki;
        public string XmlWtyczki
        {
            get
            {
                return _xmlWtyczki;
            }
            set
            {
                _xmlWtyczki = value;
            }
        }

        /// <summary>
        /// Leaves all four fields null until they are set through the properties.
        /// </summary>
        public AkcjaUruchomianieProcesowETL()
        {
        }

        public AkcjaUruchomianieProcesowETL(string nazwaWtyczki, string nazwaProcesu, string tagProcesu, string xmlWtyczki)
        {
            _nazwaWtyczki = nazwaWtyczki;
            _nazwaProcesu = nazwaProcesu;
            _tagProcesu = tagProcesu;
            _xmlWtyczki = xmlWtyczki;
        }

        public override string ToString()
        {
            // For example, plugin "A" and process "B" give "Proces ETL 'A - B'". A null field adds
            // nothing to the text. The tag and the XML are not shown.
            return "Proces ETL '" + _nazwaWtyczki + " - " + _nazwaProcesu + "'";
        }

        /// <summary>
        /// Returns a new empty list each time.
        /// </summary>
        public override List<string> OtwarteSkoroszyty()
        {
            return new List<string>();
        }

        public override void Serialize(XmlSerializer doc, XmlNode node)
        {
            doc.CreateAttribute(node, "typ", typeof(AkcjaUruchomianieProcesowETL).FullName);
            doc.CreateNode(node, "nazwaWtyczki", _nazwaWtyczki);
            doc.CreateNode(node, "nazwaProcesu", _nazwaProcesu);
            doc.CreateNode(node, "tagProcesu", _tagProcesu);
            doc.CreateNode(node, "xmlWtyczki", _xmlWtyczki);
        }

        /// <summary>
        /// The arguments follow the constructor order: plugin name, process name, tag, plugin XML.
        /// </summary>
        public static Akcja Deserialize(XmlSerializer doc, XmlNode node)
        {
            return new AkcjaUruchomianieProcesowETL(
                doc.GetAsString(node, "nazwaWtyczki"),
                doc.GetAsString(node, "nazwaProcesu"),
                doc.GetAsString(node, "tagProcesu"),
                doc.GetAsString(node, "xmlWtyczki"));
        }

        /// <summary>
        /// Measures the ToString text at half the width passed in, rounds it up and applies a floor
        /// of 34.
        /// </summary>
        private int WysokoscNazwyWtyczki(Graphics g, Font f, int width)
        {
            SizeF size_skr = g.MeasureString(ToString(), f, width / 2);
            int skr_height = Math.Max(34, Conv.ToInt32(Math.Ceiling(size_skr.Height)));
            return skr_height;
        }

        /// <summary>
        /// For example, itemWidth 400 gives width 183, and the helper then measures the text at 91
        /// pixels.
        /// </summary>
        public override void Measure(MeasureItemEventArgs e, Font f, int itemWidth)
        {
            int width = (itemWidth - 34) / 2;
            e.ItemHeight = WysokoscNazwyWtyczki(e.Graphics, f, width) + 18;
        }

        public override void Draw(DrawItemEventArgs e, int itemWidth)
        {
            // Draw lays the text across itemWidth - 34, the area right of the 34-pixel icon
            // column.
            int width = itemWidth - 34;
            WysokoscNazwyWtyczki(e.Graphics, e.Font, width);
            e.DrawBackground();
            DrawCaption("Uruchom proces ETL", e, (e.State & DrawItemState.Selected) == DrawItemState.Selected);
            SizeF fs = e.Graphics.MeasureString(ToString(), e.Font, width);

            int y = e.Bounds.Y + 18;
            e.Graphics.DrawImage(
                    Properties.Resource.wtyczka,
                    new Point(e.Bounds.X + 1, y + 1));
            // Centres the text on the 34-pixel icon. Text taller than 34 keeps offset 0.
            y += Math.Max(0, (34 - Conv.ToInt32(Math.Ceiling(fs.Height))) / 2);
            e.Graphics.DrawString(
                    ToString(),
                    e.Font,
                    new SolidBrush(e.ForeColor),
                    new RectangleF(new PointF(e.Bounds.X + 34, y), fs));
        }
    }
}
