/*
 * Stores the settings of an iterative recalculation action and writes them to and reads them from
 * XML. These settings are a workbook, a mapping key, a model with a dimension attribute, a list of
 * int-to-string value maps, the sheets to save and a saving type. ToString and Draw both read
 * _lokalizacjaModelu, so it must be set first. Measure and Draw share one layout of three columns
 * under the caption band: workbook icon and name, model with the attribute beneath it, and the
 * list of sheets. Each column is centred vertically against the tallest.
 */
using System;
using System.Collections.Generic;

using System.Xml;

using Lib;
using Lib.Serializer;

using System.Drawing;
using System.Windows.Forms;

namespace AkcjeKonsolidacji.Akcje
{
    public class AkcjaPrzeliczanieIteracyjne : Akcja
    {
        public enum TypZapisywaniaDanych { Skoroszyt, Arkusze }
        
        TypZapisywaniaDanych _typ;
        string _lokalizacja;
        string _unikalnyKluczMapowania;
        LokalizacjaModelu _lokalizacjaModelu;
        string _nazwaSQLAtrybutuWymiaru;

        /// <summary>
        /// One dictionary per entry, each mapping an integer key to a string; it is written and
        /// rebuilt as nested child nodes.
        /// </summary>
        List<Dictionary<int, string>> _listaWartosci;

        List<string> _listaZapisywanychArkuszy;

        public TypZapisywaniaDanych Typ { get { return _typ; } set { _typ = value; } }
        public string Lokalizacja { get { return _lokalizacja; } set { _lokalizacja = value; } }
        public string UnikalnyKluczMapowania { get { return _unikalnyKluczMapowania; } set { _unikalnyKluczMapowania = value; } }
        public LokalizacjaModelu LokalizacjaModelu { get { return _lokalizacjaModelu; } set { _lokalizacjaModelu = value; } }
        public string NazwaSQLAtrybutuWymiaru { get { return _nazwaSQLAtrybutuWymiaru; } set { _nazwaSQLAtrybutuWymiaru = value; } }
        public List<Dictionary<int, string>> ListaWartosci { get { return _listaWartosci; } set { _listaWartosci = value; } }
        public List<string> ListaZapisywanychArkuszy { get { return _listaZapisywanychArkuszy; } set { _listaZapisywanychArkuszy = value; } }

        /// <summary>
        /// Leaves every reference field null; ToString, Measure and Draw need LokalizacjaModelu and
        /// the sheet list set before use.
        /// </summary>
        public AkcjaPrzeliczanieIteracyjne()
        {
        }

        public AkcjaPrzeliczanieIteracyjne(TypZapisywaniaDanych typ, string lokalizacja, string unikalnyKluczMapowania, LokalizacjaModelu lokalizacjaModelu, string nazwaSQLAtrybutuWymiaru, List<Dictionary<int, string>> listaWartosci, 
            List<string> listaZapisywanychArkuszy)
        {
            _typ = typ;
            _lokalizacja = lokalizacja;
            _unikalnyKluczMapowania = unikalnyKluczMapowania;
            _lokalizacjaModelu = lokalizacjaModelu;
            _nazwaSQLAtrybutuWymiaru = nazwaSQLAtrybutuWymiaru;
            // Lists are stored as passed, not copied.
            _listaWartosci = listaWartosci;

            _listaZapisywanychArkuszy = listaZapisywanychArkuszy;
        }

        public override string ToString()
        {
            // Dereferences _lokalizacjaModelu, so it must not be null here.
            return "Przeliczanie iteracyjne. Skoroszyt '" + _lokalizacja + "', model '" + _lokalizacjaModelu.NazwaModelu + "', atrybut iterowany '" + _nazwaSQLAtrybutuWymiaru + "'";
        }

        public override List<string> OtwarteSkoroszyty()
        {
            return new List<string>();
        }

        public override void Serialize(XmlSerializer doc, XmlNode node)
        {
            // The type-name attribute is what Akcja.Deserialize reads; the child element "typ"
            // written next holds the saving type.
            doc.CreateAttribute(node, "typ", typeof(AkcjaPrzeliczanieIteracyjne).FullName);
            doc.CreateNode(node, "typ", _typ);
            doc.CreateNode(node, "lokalizacja", _lokalizacja);
            doc.CreateNode(node, "unikalnyKluczMapowania", _unikalnyKluczMapowania);
            doc.CreateNode(node, "lokalizacjaModelu", _lokalizacjaModelu);
            doc.CreateNode(node, "nazwaSQLAtrybutuWymiaru", _nazwaSQLAtrybutuWymiaru);
            doc.CreateNode(node, "listaWartosci", _listaWartosci);

            doc.CreateNode(node, "listaZapisywanychArkuszy", _listaZapisywanychArkuszy); 
        }

        public static new Akcja Deserialize(XmlSerializer doc, XmlNode node)
        {
            // Each child of "listaWartosci" becomes one dictionary, and each of its children gives
            // "key" as an int and "value" as a string; a repeated key within one dictionary makes
            // Dictionary.Add throw.
            List<Dictionary<int, string>> listaWartosci = new List<Dictionary<int, string>>();
            Dictionary<int, string> listaElementow;
            foreach (XmlNode nodeLista in doc.GetChild(node, "listaWartosci").ChildNodes)
            {
                listaElementow = new Dictionary<int, string>();
                foreach (XmlNode nodeElement in nodeLista.ChildNodes)
                {
                    listaElementow.Add(doc.GetAsInt(nodeElement, "key"), doc.GetAsString(nodeElement, "value"));
                }
                listaWartosci.Add(listaElementow);
            }

            List<string> listaZapisywanychArkuszy = new List<string>();
            XmlNode nodeListaWartosci = doc.GetChild(node, "listaZapisywanychArkuszy");
            // Sheet names come from the text of each child, in document order.
            foreach (XmlNode n in nodeListaWartosci.ChildNodes)
                listaZapisywanychArkuszy.Add(n.InnerText);

            // Enum.Parse accepts a member name such as Skoroszyt or Arkusze, or a number, and
            // throws on other text.
            return new AkcjaPrzeliczanieIteracyjne(
                (TypZapisywaniaDanych)Enum.Parse(typeof(TypZapisywaniaDanych), doc.GetAsString(node, "typ")),
                doc.GetAsString(node, "lokalizacja"),
                doc.GetAsString(node, "unikalnyKluczMapowania"),
                LokalizacjaModelu.Deserialize(doc, node.SelectSingleNode("lokalizacjaModelu")),
                doc.GetAsString(node, "nazwaSQLAtrybutuWymiaru"), 
                listaWartosci,
                listaZapisywanychArkuszy);
        }

        private int WysokoscLokalizacjiModelu(Graphics g, Font f, int width, LokalizacjaModelu lm)
        {
            SizeF lmSize = g.MeasureString(lm.ToString(), f, width);
            return Math.Max(18, Conv.ToInt32(Math.Ceiling(lmSize.Height)));
        }

        /// <summary>
        /// Uses the same rule as the other height helpers: at least 18 pixels, the icon size, or
        /// the height of the wrapped text.
        /// </summary>
        private int WysokoscAtrybutuWymiaru(Graphics g, Font f, int width, string nazwaAtrybutu)
        {
            SizeF size = g.MeasureString(nazwaAtrybutu, f, width);
            return Math.Max(18, Conv.ToInt32(Math.Ceiling(size.Height)));
        }

        private int WysokoscNazwyArkusza(Graphics g, Font f, int width, string nazwaArkusza)
        {
            SizeF size = g.MeasureString(nazwaArkusza, f, width);
            return Math.Max(18, Conv.ToInt32(Math.Ceiling(size.Height)));
        }

        private int WysokoscListyArkuszy(Graphics g, Font f, int width)
        {
            int totalHeight = 0;
            foreach (string nazwaArkusza in _listaZapisywanychArkuszy)
                totalHeight += WysokoscNazwyArkusza(g, f, width, nazwaArkusza);
            return totalHeight;
        }

        private int WysokoscNazwySkoroszytu(Graphics g, Font f, int width)
        {
            SizeF lSize = g.MeasureString(_lokalizacja, f, width);
            // At least 34 pixels, matching the workbook icon.
            int length = Math.Max(34, Conv.ToInt32(Math.Ceiling(lSize.Height)));
            return length;
        }

        public override void Measure(MeasureItemEventArgs e, Font f, int itemWidth)
        {
            // Space left after the 34-pixel workbook icon, the 18-pixel model icon and 36 pixels
            // of arrow and sheet icons. width1 takes 40% for each of the first two columns and
            // width2 the rest; for itemWidth 488 this gives width 400, width1 160 and width2 80.
            int width = itemWidth - 34 - 18 - 36;
            int width1 = 4 * width / 10;
            int width2 = width - 2 * width1;

            int nazwaSkoroszytuHeight = WysokoscNazwySkoroszytu(e.Graphics, f, width1);
            // The model column stacks the model line over the attribute line, so their heights
            // add.
            int lokalizacjaModeluHeight = WysokoscLokalizacjiModelu(e.Graphics, f, width1, _lokalizacjaModelu) + WysokoscAtrybutuWymiaru(e.Graphics, f, width1, _nazwaSQLAtrybutuWymiaru);
            int listaArkuszyHeight = WysokoscListyArkuszy(e.Graphics, f, width2);

            // Tallest of the three columns plus the 18-pixel caption band.
            e.ItemHeight = Math.Max(Math.Max(nazwaSkoroszytuHeight, lokalizacjaModeluHeight), listaArkuszyHeight) + 18;
        }

        public override void Draw(DrawItemEventArgs e, int itemWidth)
        {
            int width = itemWidth - 34 - 18 - 36;
            int width1 = 4*width/10;
            int width2 = width-2*width1;

            int nazwaSkoroszytuHeight = WysokoscNazwySkoroszytu(e.Graphics, e.Font, width1);
            int lokalizacjaModeluHeight = WysokoscLokalizacjiModelu(e.Graphics, e.Font, width1, _lokalizacjaModelu);
            int atrybutWymiaruHeight = WysokoscAtrybutuWymiaru(e.Graphics, e.Font, width1, _nazwaSQLAtrybutuWymiaru);
            
            int modelHeight = lokalizacjaModeluHeight + atrybutWymiaruHeight;
            
            int listaArkuszyHeight = WysokoscListyArkuszy(e.Graphics, e.Font, width2);
            
            e.DrawBackground();
            
            DrawCaption("Przeliczanie iteracyjne", e, (e.State & DrawItemState.Selected) == DrawItemState.Selected);
            
            int x = e.Bounds.X;
            // The first column moves down by half of how much the taller of the other two exceeds
            // it; a model column of 36 and sheets of 54 against a name of 34 give (54 - 34) / 2 =
            // 10.
            int y = e.Bounds.Y + 18 + Math.Max(0, (Math.Max(modelHeight, listaArkuszyHeight) - nazwaSkoroszytuHeight) / 2);
            SizeF lengthSize = e.Graphics.MeasureString(_lokalizacja, e.Font, width1);
            e.Graphics.DrawImage(Properties.Resource.skoroszyt, new Point(x + 1, y + 1));
            // Centres the text beside the 34-pixel workbook icon.
            y += Math.Max(0, Conv.ToInt32(Math.Ceiling(34 - lengthSize.Height) / 2));
            e.Graphics.DrawString(_lokalizacja, e.Font, new SolidBrush(e.ForeColor), new RectangleF(new PointF(x + 34, y), lengthSize));

            // The second column starts after the workbook icon and the first column.
            x = e.Bounds.X + 34 + width1;
            y = e.Bounds.Y + 18 + Math.Max(0, (Math.Max(nazwaSkoroszytuHeight, listaArkuszyHeight) - modelHeight) / 2);
            SizeF modelSize = e.Graphics.MeasureString(_lokalizacjaModelu.ToString(), e.Font, width1);
            // The height helpers never return less than 18, so these Max and Min offsets come to
            // zero and the icon and text start at the row top.
            e.Graphics.DrawImage(Properties.Resource.model, new Point(x + 1, y + 1 + Math.Max(0, 18 - lokalizacjaModeluHeight)));
            e.Graphics.DrawString(_lokalizacjaModelu.ToString(), e.Font, new SolidBrush(e.ForeColor), new RectangleF(new PointF(x + 18, y + Math.Min(0, lokalizacjaModeluHeight - 18)), modelSize));
            
            // The attribute line goes directly below the model line.
            y += lokalizacjaModeluHeight;
            modelSize = e.Graphics.MeasureString(_nazwaSQLAtrybutuWymiaru, e.Font, width1);
            e.Graphics.DrawImage(Properties.Resource.iteracja, new Point(x + 1, y + 1 + Math.Max(0, 18 - lokalizacjaModeluHeight)));
            e.Graphics.DrawString(_nazwaSQLAtrybutuWymiaru, e.Font, new SolidBrush(e.ForeColor), new RectangleF(new PointF(x + 18, y + Math.Min(0, atrybutWymiaruHeight - 18)), modelSize));

            // The third column starts at Bounds.X + 36 + 2 * width1.
            x = e.Bounds.X + 18 + width1 + 18 + width1;
            y = e.Bounds.Y + 18 + Math.Max(0, (Math.Max(nazwaSkoroszytuHeight, modelHeight) - listaArkuszyHeight) / 2);
            foreach (string nazwaArkusza in _listaZapisywanychArkuszy)
            {
                int nameHeight = WysokoscNazwyArkusza(e.Graphics, e.Font, width2, nazwaArkusza);
                // The arrow and sheet icons are centred within rows taller than 18 pixels.
                e.Graphics.DrawImage(Properties.Resource.strzalka_w_prawo, new Point(x + 1, y + 1 + Math.Max(0, (nameHeight-18)/2)));
                e.Graphics.DrawImage(Properties.Resource.arkusz, new Point(x + 18 + 1, y + 1 + Math.Max(0, (nameHeight-18)/2)));

                e.Graphics.DrawString(nazwaArkusza, e.Font, new SolidBrush(e.ForeColor), new RectangleF(new PointF(x + 36, y + Math.Max(0, (18-nameHeight)/2)), new SizeF(width2, nameHeight)));

                y += nameHeight;
            }
        }
    }
}
