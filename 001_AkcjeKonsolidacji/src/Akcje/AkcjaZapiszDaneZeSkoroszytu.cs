/*
 * Holds one workbook path and a list of selected model locations; it always reports that workbook
 * as open and serializes both. Its list item has two columns: the workbook on the left, and on the
 * right one row per model with an arrow icon and a model icon. Each column is centred vertically
 * against the taller one. Measure and Draw use the same column-width formula and the same height
 * helpers, so the height Measure reserves is the height Draw fills. Find and Contains test
 * membership by data server and model identifier.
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
    public class AkcjaZapiszDaneZeSkoroszytu: Akcja
    {
        private string _lokalizacja;
        public string Lokalizacja
        {
            get { return _lokalizacja; }
            set { _lokalizacja = value; }
        }
        /// <summary>
        /// Readonly, and the property exposes this instance, so selection changes happen in place.
        /// The two-argument constructor keeps the caller's list.
        /// </summary>
        private readonly List<LokalizacjaModelu> _wybraneModele;
        public List<LokalizacjaModelu> WybraneModele
        {
            get { return _wybraneModele; }
        }

        /// <summary>
        /// Starts with an empty model list and a null path.
        /// </summary>
        public AkcjaZapiszDaneZeSkoroszytu()
        {
            _wybraneModele = new List<LokalizacjaModelu>();
        }

        public AkcjaZapiszDaneZeSkoroszytu(string lokalizacja, List<LokalizacjaModelu> wybraneModele)
        {
            _lokalizacja = lokalizacja;
            _wybraneModele = wybraneModele;
        }

        /// <summary>
        /// Returns the first model whose data server matches through Porownaj and whose
        /// IdentyfikatorModelu is equal. Returns null when there is none or the list is empty.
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

        public override string ToString()
        {
            return "Zapisz dane ze skoroszytu '" + _lokalizacja + "', liczba wybranych modeli: " + _wybraneModele.Count;
        }

        /// <summary>
        /// Always one element, _lokalizacja itself, even when it is null.
        /// </summary>
        public override List<string> OtwarteSkoroszyty()
        {
            return new List<string>(new string[] { _lokalizacja });
        }

        /// <summary>
        /// The path and the model list are always written, matching Deserialize, which always reads
        /// both.
        /// </summary>
        public override void Serialize(XmlSerializer doc, XmlNode node)
        {
            doc.CreateAttribute(node, "typ", typeof(AkcjaZapiszDaneZeSkoroszytu).FullName);
            doc.CreateNode(node, "lokalizacja", _lokalizacja);
            doc.CreateNode(node, "wybraneModele", _wybraneModele);
        }

        /// <summary>
        /// Rebuilds the models in document order, then passes them to the constructor together with
        /// the stored path.
        /// </summary>
        public static Akcja Deserialize(XmlSerializer doc, XmlNode node)
        {
            List<LokalizacjaModelu> modele = new List<LokalizacjaModelu>();
            XmlNode n = doc.GetChild(node, "wybraneModele");
            foreach (XmlNode cn in n.ChildNodes)
                modele.Add(LokalizacjaModelu.Deserialize(doc, cn));
            return new AkcjaZapiszDaneZeSkoroszytu(doc.GetAsString(node, "lokalizacja"), modele);
        }

        /// <summary>
        /// Height of one model row: the wrapped text at the column width, rounded up, with a floor
        /// of 18.
        /// </summary>
        private int WysokoscLokalizacjiModelu(Graphics g, Font f, int width, LokalizacjaModelu lm)
        {
            SizeF size_model = g.MeasureString(lm.ToString(), f, width);
            int model_height = Math.Max(18, Conv.ToInt32(Math.Ceiling(size_model.Height)));
            return model_height;
        }

        /// <summary>
        /// Sum of all row heights; 0 for an empty list.
        /// </summary>
        private int WysokoscListyModeli(Graphics g, Font f, int width)
        {
            int total_height = 0;
            foreach (LokalizacjaModelu lm in _wybraneModele)
                total_height += WysokoscLokalizacjiModelu(g, f, width, lm);
            return total_height;
        }

        /// <summary>
        /// Measures the path at half the column width, with a floor of 34.
        /// </summary>
        private int WysokoscNazwySkoroszytu(Graphics g, Font f, int width)
        {
            SizeF size_skr = g.MeasureString(_lokalizacja, f, width / 2);
            int skr_height = Math.Max(34, Conv.ToInt32(Math.Ceiling(size_skr.Height)));
            return skr_height;
        }

        public override void Measure(MeasureItemEventArgs e, Font f, int itemWidth)
        {
            // For example, itemWidth 400 gives (400-18-18-34)/2 = 165. Four single-line models
            // total 72, which beats the workbook's 34, so ItemHeight is 90.
            int model_width_1 = (itemWidth - 18 - 18 - 34) / 2;
            e.ItemHeight = Math.Max(WysokoscListyModeli(e.Graphics, f, model_width_1), WysokoscNazwySkoroszytu(e.Graphics, f, model_width_1)) + 18;
        }

        public override void Draw(DrawItemEventArgs e, int itemWidth)
        {
            int model_width_1 = (itemWidth - 18 - 18 - 34) / 2;
            int model_height = WysokoscListyModeli(e.Graphics, e.Font, model_width_1);
            int skr_height = WysokoscNazwySkoroszytu(e.Graphics, e.Font, model_width_1);

            e.DrawBackground();
            DrawCaption("Zapisz dane ze skoroszytu", e, (e.State & DrawItemState.Selected) == DrawItemState.Selected);
            //Skoroszyt
            SizeF size_skr = e.Graphics.MeasureString(_lokalizacja, e.Font, model_width_1);
            // Centres the workbook block against a taller model list.
            int y = e.Bounds.Y + 18 + Math.Max(0, (model_height - skr_height) / 2);
            e.Graphics.DrawImage(
                    Properties.Resource.skoroszyt,
                    new Point(e.Bounds.X + 1, y + 1));
            // Centres the path text on the 34-pixel icon; the offset is clamped at 0.
            y += Math.Max(0, Conv.ToInt32(Math.Ceiling(34 - size_skr.Height) / 2));

            e.Graphics.DrawString(
                    _lokalizacja,
                    e.Font,
                    new SolidBrush(e.ForeColor),
                    new RectangleF(new PointF(e.Bounds.X + 34, y), size_skr));
            // Restarts y for the right column and centres it against a taller workbook block. The
            // arrow sits at X + 34 + width, the model icon 18 further on, and the text 36 further
            // on.
            y = e.Bounds.Y + 18 + Math.Max(0, (skr_height - model_height) / 2);
            foreach (LokalizacjaModelu lm in _wybraneModele)
            {
                // Each row uses its own height, so wrapped names push the later rows down. The
                // icons are centred in the row by (height-18)/2.
                int model_height_1 = WysokoscLokalizacjiModelu(e.Graphics, e.Font, model_width_1, lm);
                e.Graphics.DrawImage(
                    Properties.Resource.strzalka_w_prawo,
                    new Point(e.Bounds.X + 34 + model_width_1 + 1, y + 1 + Math.Max(0, (model_height_1 - 18) / 2)));
                e.Graphics.DrawImage(
                    Properties.Resource.model,
                    new Point(e.Bounds.X + 34 + model_width_1 + 18 + 1, y + 1 + Math.Max(0, (model_height_1 - 18) / 2)));
                e.Graphics.DrawString(
                    lm.ToString(),
                    e.Font,
                    new SolidBrush(e.ForeColor),
                    new RectangleF(new PointF(e.Bounds.X + 34 + model_width_1 + 18 + 18, y), new SizeF(model_width_1, model_height_1)));
                y += model_height_1;
            }
        }
    }
}
