/*
 * Serves as the common base for consolidation actions: it rebuilds the right action subclass from
 * XML and gives each action an owner-drawn list-box look. Each subclass writes a "typ" attribute
 * holding its full type name in Serialize. The static Deserialize here switches on that attribute
 * and calls the matching subclass's own static Deserialize. Subclasses use DrawCaption in their
 * Draw to paint the shared header band.
 */
using System.Collections.Generic;

using System.Xml;

using Lib.Serializer;

using System.Drawing;
using System.Windows.Forms;

using AkcjeKonsolidacji.Akcje;

namespace AkcjeKonsolidacji
{
    public abstract class Akcja
    {
        public override string ToString()
        {
            return GetType().FullName;
        }

        /// <summary>
        /// Names of workbooks the action opens; the base reports none and subclasses may override
        /// it.
        /// </summary>
        public virtual List<string> OtwarteSkoroszyty()
        {
            return new List<string>();
        }

        public virtual void Serialize(XmlSerializer doc, XmlNode node)
        {
        }

        public static Akcja Deserialize(XmlSerializer doc, XmlNode node)
        {
            // XmlNode.Attributes is null for non-element nodes such as text or comments, so these
            // give null, as does an unknown "typ" value.
            if (node.Attributes == null) return null;
            
            // Each label must match exactly the full type name a subclass writes in Serialize, or
            // that action loads as null.
            switch (node.Attributes["typ"].Value)
            {
                case "AkcjeKonsolidacji.Akcje.AkcjaPobierzDaneDoSkoroszytu":
                    return AkcjaPobierzDaneDoSkoroszytu.Deserialize(doc, node);
                case "AkcjeKonsolidacji.Akcje.AkcjaPrzeliczanieIteracyjne":
                    return AkcjaPrzeliczanieIteracyjne.Deserialize(doc, node);
                case "AkcjeKonsolidacji.Akcje.AkcjaPrzeliczKostkiXelfinowe":
                    return AkcjaPrzeliczKostkiXelfinowe.Deserialize(doc, node);
                case "AkcjeKonsolidacji.Akcje.AkcjaPrzeliczSkoroszyt":
                    return AkcjaPrzeliczSkoroszyt.Deserialize(doc, node);
                case "AkcjeKonsolidacji.Akcje.AkcjaPublikujSkoroszyt":
                    return AkcjaPublikujSkoroszyt.Deserialize(doc, node);
                case "AkcjeKonsolidacji.Akcje.AkcjaUruchomianieProcesowETL":
                    return AkcjaUruchomianieProcesowETL.Deserialize(doc, node);
                case "AkcjeKonsolidacji.Akcje.AkcjaZamknijSkoroszyt":
                    return AkcjaZamknijSkoroszyt.Deserialize(doc, node);
                case "AkcjeKonsolidacji.Akcje.AkcjaZapiszDaneZeSkoroszytu":
                    return AkcjaZapiszDaneZeSkoroszytu.Deserialize(doc, node);
            }
                                    
            return null;
        }

        /// <summary>
        /// Paints an 18-pixel band at the top of the item, a black line along its top edge and the
        /// caption in 8-point bold, centred horizontally and 2 pixels down; a selected row gets a
        /// blue band with white text. Subclasses add these 18 pixels to the height they measure.
        /// </summary>
        public void DrawCaption(string caption, DrawItemEventArgs e, bool selected)
        {
            Brush background = selected ? new SolidBrush(Color.FromArgb(7, 109, 211)) : Brushes.LightGray;
            Brush foreground = selected ? Brushes.White : Brushes.Black;

            e.Graphics.FillRectangle(background, new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, 18));
            e.Graphics.DrawLine(Pens.Black, new Point(e.Bounds.X, e.Bounds.Y), new Point(e.Bounds.X + e.Bounds.Width, e.Bounds.Y));

            Font headerFont = new Font(e.Font.FontFamily, 8, FontStyle.Bold);
            SizeF headerSize = e.Graphics.MeasureString(caption, headerFont);
            e.Graphics.DrawString(caption, headerFont, foreground, new PointF(e.Bounds.X + (e.Bounds.Width - headerSize.Width) / 2, e.Bounds.Y + 2));
        }
        
        public virtual void Measure(MeasureItemEventArgs e, Font f, int itemWidth)
        {
            // Fixed height for actions that do not measure their own content.
            e.ItemHeight = 25;
        }

        public virtual void Draw(DrawItemEventArgs e, int itemWidth)
        {
            e.DrawBackground();
            e.Graphics.DrawString(ToString(), e.Font, new SolidBrush(e.ForeColor), new PointF(e.Bounds.X, e.Bounds.Y));
        }
    }
}
