/*
 * Holds one action that carries a list of selected model locations and, in one of its two modes, a
 * workbook path. The action writes itself to XML, reads itself back, and draws itself as an
 * owner-drawn list item. The constructor sets the mode: the one-argument constructor gives the
 * models-only mode, the two-argument one the workbook mode with a path, and the parameterless one
 * leaves the enum at its first value with an empty list. Deserialize reads the "typ" child node to
 * pick the constructor, so Serialize must always write that node. Measure and Draw both size rows
 * through the same private height helpers.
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
    public class AkcjaPrzeliczKostkiXelfinowe : Akcja
    {
        /// <summary>
        /// Tells whether the action carries a workbook path (PrzeliczanieKostekSkoroszytu) or only
        /// the model list; ToString, OtwarteSkoroszyty, Serialize, Deserialize, Measure and Draw
        /// all branch on it.
        /// </summary>
        public enum TypAkcjiPrzeliczaniaKostekXelfinowych
        {
            PrzeliczanieKostekSwiatowZmiennych,
            PrzeliczanieKostekSkoroszytu
        }

        private TypAkcjiPrzeliczaniaKostekXelfinowych _typ;
        public TypAkcjiPrzeliczaniaKostekXelfinowych Typ
        {
            get { return _typ; }
            set { _typ = value; }
        }
        private string _lokalizacja;
        public string Lokalizacja
        {
            get { return _lokalizacja; }
            set { _lokalizacja = value; }
        }
        /// <summary>
        /// Readonly, and the property returns this same instance, so callers change the selection
        /// in place. Constructors that take a list store the caller's list as given.
        /// </summary>
        private readonly List<LokalizacjaModelu> _wybraneModele;
        public List<LokalizacjaModelu> WybraneModele
        {
            get { return _wybraneModele; }
        }

        /// <summary>
        /// The model list starts empty, _typ stays at the enum default
        /// PrzeliczanieKostekSwiatowZmiennych, and _lokalizacja stays null.
        /// </summary>
        public AkcjaPrzeliczKostkiXelfinowe()
        {
            _wybraneModele = new List<LokalizacjaModelu>();
        }

        public AkcjaPrzeliczKostkiXelfinowe(List<LokalizacjaModelu> wybraneModele)
        {
            _typ = TypAkcjiPrzeliczaniaKostekXelfinowych.PrzeliczanieKostekSwiatowZmiennych;
            _wybraneModele = wybraneModele;
        }

        public AkcjaPrzeliczKostkiXelfinowe(string lokalizacja, List<LokalizacjaModelu> wybraneModele)
        {
            _typ = TypAkcjiPrzeliczaniaKostekXelfinowych.PrzeliczanieKostekSkoroszytu;
            _lokalizacja = lokalizacja;
            _wybraneModele = wybraneModele;
        }

        /// <summary>
        /// Linear search that needs both a data-server match through Porownaj and an equal
        /// IdentyfikatorModelu. It returns the first match in list order, or null when nothing
        /// matches or the list is empty.
        /// </summary>
        public LokalizacjaModelu Find(LokalizacjaModelu lokalizacjaModelu)
        {
            foreach (LokalizacjaModelu lm in _wybraneModele)
                if (lm.SerwerDanych.Porownaj(lokalizacjaModelu.SerwerDanych) && lm.IdentyfikatorModelu == lokalizacjaModelu.IdentyfikatorModelu)
                    return lm;
            return null;
        }

        public bool Contains(LokalizacjaModelu lokalizacjaModelu)
        {
            return Find(lokalizacjaModelu) != null;
        }

        /// <summary>
        /// Only the workbook mode puts the quoted path in the text. The default branch returns an
        /// empty string for an enum value outside the two named members.
        /// </summary>
        public override string ToString()
        {
            switch (_typ)
            {
                case TypAkcjiPrzeliczaniaKostekXelfinowych.PrzeliczanieKostekSkoroszytu:
                    return "Aktualizuj kostki programu Ixdavel. Skoroszyt '" + _lokalizacja + "', liczba wybranych kostek: " + _wybraneModele.Count;
                case TypAkcjiPrzeliczaniaKostekXelfinowych.PrzeliczanieKostekSwiatowZmiennych:
                    return "Aktualizuj kostki programu Ixdavel, liczba wybranych kostek: " + _wybraneModele.Count;
                default:
                    return "";
            }
        }

        /// <summary>
        /// Only the workbook mode reports its path. The models-only mode returns an empty list, not
        /// null.
        /// </summary>
        public override List<string> OtwarteSkoroszyty()
        {
            List<string> otwStr = new List<string>();
            if (Typ == TypAkcjiPrzeliczaniaKostekXelfinowych.PrzeliczanieKostekSkoroszytu)
                otwStr.Add(_lokalizacja);
            return otwStr;
        }

        /// <summary>
        /// The "typ" attribute holds the full class name and the "typ" child node holds the mode
        /// name. lokalizacja is written only in workbook mode, which matches Deserialize reading it
        /// only in that case.
        /// </summary>
        public override void Serialize(Lib.Serializer.XmlSerializer doc, XmlNode node)
        {
            doc.CreateAttribute(node, "typ", typeof(AkcjaPrzeliczKostkiXelfinowe).FullName);
            doc.CreateNode(node, "typ", _typ.ToString());
            if (_typ == TypAkcjiPrzeliczaniaKostekXelfinowych.PrzeliczanieKostekSkoroszytu)
            {
                doc.CreateNode(node, "lokalizacja", _lokalizacja);
            }
            doc.CreateNode(node, "wybraneModele", _wybraneModele);
        }

        public static Akcja Deserialize(Lib.Serializer.XmlSerializer doc, XmlNode node)
        {
            // Enum.Parse throws when the stored mode name is not a member of the enum, so renaming
            // a member breaks reading XML that was already saved.
            TypAkcjiPrzeliczaniaKostekXelfinowych typ = (TypAkcjiPrzeliczaniaKostekXelfinowych)Enum.Parse(typeof(TypAkcjiPrzeliczaniaKostekXelfinowych), doc.GetAsString(node, "typ"));
            List<LokalizacjaModelu> modele = new List<LokalizacjaModelu>();
            XmlNode n = doc.GetChild(node, "wybraneModele");
            // Each child of wybraneModele becomes one model location, kept in document order.
            foreach (XmlNode cn in n.ChildNodes)
                modele.Add(LokalizacjaModelu.Deserialize(doc, cn));
            // The mode picks the constructor, so the restored object gets the same _typ. A numeric
            // string that Enum.Parse accepts but that matches no named member falls through to
            // null.
            switch (typ)
            {
                case TypAkcjiPrzeliczaniaKostekXelfinowych.PrzeliczanieKostekSkoroszytu:
                    return new AkcjaPrzeliczKostkiXelfinowe(doc.GetAsString(node, "lokalizacja"), modele);
                case TypAkcjiPrzeliczaniaKostekXelfinowych.PrzeliczanieKostekSwiatowZmiennych:
                    return new AkcjaPrzeliczKostkiXelfinowe(modele);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Height of one model row: the wrapped text height rounded up, with a floor of 18 pixels.
        /// For example, 15.2 becomes 16 and then 18, while 40.3 becomes 41.
        /// </summary>
        private int WysokoscLokalizacjiModelu(Graphics g, Font f, int width, LokalizacjaModelu lm)
        {
            SizeF size_model = g.MeasureString(lm.ToString(), f, width);
            int model_height = Math.Max(18, Conv.ToInt32(Math.Ceiling(size_model.Height)));
            return model_height;
        }

        /// <summary>
        /// Sum of the row heights; 0 for an empty list.
        /// </summary>
        private int WysokoscListyModeli(Graphics g, Font f, int width)
        {
            int total_height = 0;
            foreach (LokalizacjaModelu lm in _wybraneModele)
                total_height += WysokoscLokalizacjiModelu(g, f, width, lm);
            return total_height;
        }

        /// <summary>
        /// Returns 0 when no path is set, so a path-less action adds no workbook height. Otherwise
        /// it measures the path at half the given width and clamps the result to at least 34.
        /// </summary>
        private int WysokoscNazwySkoroszytu(Graphics g, Font f, int width)
        {
            if (String.IsNullOrEmpty(_lokalizacja))
                return 0;
            SizeF size_skr = g.MeasureString(_lokalizacja, f, width / 2);
            int skr_height = Math.Max(34, Conv.ToInt32(Math.Ceiling(size_skr.Height)));
            return skr_height;
        }

        /// <summary>
        /// Item height is the taller of the two columns plus 18, the strip above the content where
        /// Draw starts below the caption. For example, itemWidth 400 gives cell_width (400-18-34)/2
        /// = 174; three single-line models give 54, which beats 34, so the height is 72.
        /// </summary>
        public override void Measure(MeasureItemEventArgs e, Font f, int itemWidth)
        {
            if (_typ == TypAkcjiPrzeliczaniaKostekXelfinowych.PrzeliczanieKostekSkoroszytu)
            {
                int cell_width = (itemWidth - 18 - 34) / 2;
                e.ItemHeight = Math.Max(
                    WysokoscListyModeli(e.Graphics, f, cell_width),
                    WysokoscNazwySkoroszytu(e.Graphics, f, cell_width)) + 18;
            }
            else
            {
                // Models-only mode uses a single column, itemWidth less 34, and the workbook
                // height is not considered.
                int cell_width = itemWidth - 34;
                e.ItemHeight = WysokoscListyModeli(e.Graphics, f, cell_width) + 18;
            }
        }

        public override void Draw(DrawItemEventArgs e, int itemWidth)
        {
            // In workbook mode, 18+18+34 pixels come off the width and the rest splits into two
            // equal columns. For example, itemWidth 400 gives (400-70)/2 = 165. Otherwise the
            // column is itemWidth - 34.
            int model_width = (_typ == TypAkcjiPrzeliczaniaKostekXelfinowych.PrzeliczanieKostekSkoroszytu ? (itemWidth - 18 - 18 - 34) / 2 : itemWidth - 34);
            int model_height = WysokoscListyModeli(e.Graphics, e.Font, model_width);
            // This is 0 whenever _lokalizacja is null or empty, so in that case the centring below
            // shifts nothing.
            int skr_height = WysokoscNazwySkoroszytu(e.Graphics, e.Font, model_width);

            e.DrawBackground();
            DrawCaption("Aktualizuj kostki programu Ixdavel", e, (e.State & DrawItemState.Selected) == DrawItemState.Selected);
            //Modele
            int y = e.Bounds.Y + 18 + Math.Max(0, (skr_height - model_height) / 2);
            foreach (LokalizacjaModelu lm in _wybraneModele)
            {
                // Each row uses its own measured height, so a wrapped name pushes the rows after
                // it down. The 18-pixel icon is centred in the row by (height-18)/2.
                int model_height_1 = WysokoscLokalizacjiModelu(e.Graphics, e.Font, model_width, lm);
                e.Graphics.DrawImage(
                    Properties.Resource.model,
                    new Point(e.Bounds.X + 1, y + 1 + Math.Max(0, (model_height_1 - 18) / 2)));
                e.Graphics.DrawString(
                    lm.ToString(),
                    e.Font,
                    new SolidBrush(e.ForeColor),
                    new RectangleF(new PointF(e.Bounds.X + 18, y), new SizeF(model_width, model_height_1)));
                y += model_height_1;
            }
            // The workbook column starts right of the models column at X + 18 + model_width, with
            // its icon first and its text 34 pixels further on.
            if (_typ == TypAkcjiPrzeliczaniaKostekXelfinowych.PrzeliczanieKostekSkoroszytu)
            {
                //Skoroszyt
                SizeF size_skr = e.Graphics.MeasureString(_lokalizacja, e.Font, model_width);
                // Mirrors the model centring: the workbook block moves down when the model list is
                // taller.
                y = e.Bounds.Y + 18 + Math.Max(0, (model_height - skr_height) / 2);
                e.Graphics.DrawImage(
                    Properties.Resource.skoroszyt,
                    new Point(e.Bounds.X + 18 + model_width + 1, y + 1));
                // Centres the text against the 34-pixel icon height. Text taller than 34 gives a
                // negative offset, which is clamped to 0.
                y += Math.Max(0, Conv.ToInt32(Math.Ceiling(34 - size_skr.Height) / 2));

                e.Graphics.DrawString(
                    _lokalizacja,
                    e.Font,
                    new SolidBrush(e.ForeColor),
                    new RectangleF(new PointF(e.Bounds.X + 18 + model_width + 34, y), size_skr));
            }
        }
    }
}
