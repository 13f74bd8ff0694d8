/*
 * Holds an action that loads data from a set of chosen models into one workbook, keeps that
 * selection and round-trips it through XML. Find and Contains look models up by server and model
 * number. Measure and Draw lay the item out as two columns under the caption band: the models on
 * the left, each with a model icon and an arrow, and the workbook icon and name on the right. The
 * shorter column is centred vertically against the taller one.
 */
using System;
using System.Collections.Generic;

using System.Xml;

using Lib;
using Lib.Serializer;

using System.Windows.Forms;
using System.Drawing;

namespace AkcjeKonsolidacji.Akcje
{
    public class AkcjaPobierzDaneDoSkoroszytu : Akcja, IXmlSerializable
    {        
        string _lokalizacja;
        /// <summary>
        /// The reference is read-only, but the list itself can still be changed through
        /// WybraneModele.
        /// </summary>
        readonly List<LokalizacjaModelu> _wybraneModele;

        public string Lokalizacja { get { return _lokalizacja; } set { _lokalizacja = value; } }
        public List<LokalizacjaModelu> WybraneModele { get { return _wybraneModele; } }

        public AkcjaPobierzDaneDoSkoroszytu()
        {
            _wybraneModele = new List<LokalizacjaModelu>();
        }

        public AkcjaPobierzDaneDoSkoroszytu(string lokalizacja, List<LokalizacjaModelu> wybraneModele)
        {
            _lokalizacja = lokalizacja;
            // The list passed in is stored as is, not copied, so later changes by the caller show
            // up in this action.
            _wybraneModele = wybraneModele;
        }
             
        /// <summary>
        /// Returns the first selected model whose server matches by the server's Porownaj and whose
        /// model number is equal; the model name is not compared. Gives null when none matches.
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
            return "Pobierz dane do skoroszytu '" + _lokalizacja + "', liczba wybranych modeli: " + _wybraneModele.Count;
        }

        public override List<string> OtwarteSkoroszyty()
        {
            return new List<string>(new string[]{_lokalizacja});
        }

        public override void Serialize(XmlSerializer doc, XmlNode node)
        {
            // Akcja.Deserialize switches on this attribute to pick this class.
            doc.CreateAttribute(node, "typ", typeof(AkcjaPobierzDaneDoSkoroszytu).FullName);
            doc.CreateNode(node, "lokalizacja", _lokalizacja);
            doc.CreateNode(node, "wybraneModele", _wybraneModele);
        }
        
        /// <summary>
        /// Hides Akcja.Deserialize; every child of "wybraneModele" is read as a LokalizacjaModelu,
        /// and the "lokalizacja" text becomes the workbook.
        /// </summary>
        public static new Akcja Deserialize(XmlSerializer doc, XmlNode node)
        {
            List<LokalizacjaModelu> wybraneModele = new List<LokalizacjaModelu>();
            XmlNode nodeWybraneModele = doc.GetChild(node, "wybraneModele");
            foreach (XmlNode n in nodeWybraneModele.ChildNodes)
                wybraneModele.Add(LokalizacjaModelu.Deserialize(doc, n));

            return new AkcjaPobierzDaneDoSkoroszytu(doc.GetAsString(node, "lokalizacja"), wybraneModele);
        }

        private int WysokoscLokalizacjiModelu(Graphics g, Font f, int width, LokalizacjaModelu lm)
        {
            SizeF lmSize = g.MeasureString(lm.ToString(), f, width);
            // Each model row is at least 18 pixels high, the icon size, and grows when the wrapped
            // name needs more.
            return Math.Max(18, Conv.ToInt32(Math.Ceiling(lmSize.Height)));
        }

        private int WysokoscListyModeli(Graphics g, Font f, int width)
        {
            int totalHeight = 0;
            foreach (LokalizacjaModelu lm in _wybraneModele)
                totalHeight += WysokoscLokalizacjiModelu(g, f, width, lm);
            return totalHeight;
        }

        private int WysokoscNazwySkoroszytu(Graphics g, Font f, int width)
        {
            // The name is given at least 34 pixels, the height of the workbook icon.
            SizeF lSize = g.MeasureString(_lokalizacja, f, width / 2);
            int length = Math.Max(34, Conv.ToInt32(Math.Ceiling(lSize.Height)));
            return length;
        }

        public override void Measure(MeasureItemEventArgs e, Font f, int itemWidth)
        {
            // Column width left after the 18-pixel model icon, the 18-pixel arrow and the 34-pixel
            // workbook icon, split in two; for itemWidth 470 this gives (470 - 70) / 2 = 200.
            int width = (itemWidth - 18 - 18 - 34)/2;
            // Taller column plus the 18-pixel caption band; three one-line models (54) against a
            // 34-pixel name give 72.
            e.ItemHeight = Math.Max(WysokoscListyModeli(e.Graphics, f, width), WysokoscNazwySkoroszytu(e.Graphics, f, width)) + 18;
        }

        public override void Draw(DrawItemEventArgs e, int itemWidth)
        {
            int width = (itemWidth - 18 - 18 - 34)/2;
                        
            int modelsHeight = WysokoscListyModeli(e.Graphics, e.Font, width);
            int lengthHeight = WysokoscNazwySkoroszytu(e.Graphics, e.Font, width);

            e.DrawBackground();
            DrawCaption("Pobierz dane do skoroszytu", e, (e.State & DrawItemState.Selected) == DrawItemState.Selected);

            int modelsY = e.Bounds.Y + 18 + Math.Max(0, (lengthHeight-modelsHeight)/2);
            foreach (LokalizacjaModelu lm in _wybraneModele)
            {
                int height = WysokoscLokalizacjiModelu(e.Graphics, e.Font, width, lm);
                e.Graphics.DrawImage(Properties.Resource.model, new Point(e.Bounds.X + 1, modelsY + 1 + Math.Max(0, (height-18)/2)));
                e.Graphics.DrawImage(Properties.Resource.strzalka_w_prawo, new Point(e.Bounds.X + 18 + width + 1, modelsY + 1 + Math.Max(0, (height - 18) / 2)));
                e.Graphics.DrawString(lm.ToString(), e.Font, new SolidBrush(e.ForeColor), new RectangleF(new PointF(e.Bounds.X + 18, modelsY), new SizeF(width, height)));
                modelsY += height;
            }

            SizeF lengthSize = e.Graphics.MeasureString(_lokalizacja, e.Font, width);
            // Centres the name column when the list is taller; with the numbers above it moves (54
            // - 34) / 2 = 10 pixels down.
            int lengthY = e.Bounds.Y + 18 + Math.Max(0, (modelsHeight - lengthHeight) / 2);
            e.Graphics.DrawImage(Properties.Resource.skoroszyt, new Point(e.Bounds.X + 18 + 18 + width + 1, lengthY + 1));
            // Centres the text beside the 34-pixel icon; text 14 pixels high moves down by 10.
            lengthY += Math.Max(0, Conv.ToInt32(Math.Ceiling(34 - lengthSize.Height) / 2));
            e.Graphics.DrawString(_lokalizacja, e.Font, new SolidBrush(e.ForeColor), new RectangleF(new PointF(e.Bounds.X + 18 + 18 + width + 34, lengthY), lengthSize));
        }
    }
}
