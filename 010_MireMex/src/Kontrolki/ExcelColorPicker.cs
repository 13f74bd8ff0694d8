/*
 * A drop-down colour chooser: the constructor fills the combo box with a fixed palette of 57 Color
 * values, built from two-character hex strings that DecoceColor turns into channel bytes.
 * OnDrawItem paints each entry as a small outlined swatch instead of text, and the chosen entry is
 * read back through the usual ComboBox members.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace MireMex.Kontrolki
{
    class ExcelColorPicker : ComboBox
    {
        public ExcelColorPicker()
        {
            Lib.MenadzerJezykow.Instance.ApplyForControl(this);

            // Owner drawing makes the combo box call OnDrawItem below for each entry; without it
            // each entry would show as the Color's ToString text.
            DrawMode = DrawMode.OwnerDrawVariable;
            // With IntegralHeight off, the list keeps exactly the 100 pixel height set next
            // instead of shrinking to fit whole items.
            IntegralHeight = false;
            // DropDownList lets the user only pick an existing entry, never type one.
            DropDownStyle = ComboBoxStyle.DropDownList;
            DropDownHeight = 100;
            // Only the size changes; the inherited font's family is kept.
            Font = new Font(Font.FontFamily.Name, 10.25f);

            // Entries land in Items in call order, so SelectedIndex equals the first argument
            // here, 0 through 56; for example AddColor(15, "c0", "c0", "c0") becomes entry 15,
            // Color.FromArgb(192, 192, 192). Some colours repeat, as entries 0 and 2 show.
            AddColor(0, "ff", "ff", "ff");
            AddColor(1, "00", "00", "00"); 
            AddColor(2, "ff", "ff", "ff"); 
            AddColor(3, "ff", "00", "00"); 
            AddColor(4, "00", "ff", "00"); 
            AddColor(5, "00", "00", "ff"); 
            AddColor(6, "ff", "ff", "00"); 
            AddColor(7, "ff", "00", "ff"); 
            AddColor(8, "00", "ff", "ff"); 
            AddColor(9, "80", "00", "00"); 
            AddColor(10, "00", "80", "00");
            AddColor(11, "00", "00", "80");
            AddColor(12, "80", "80", "00");
            AddColor(13, "80", "00", "80");
            AddColor(14, "00", "80", "80");
            AddColor(15, "c0", "c0", "c0");
            AddColor(16, "80", "80", "80");
            AddColor(17, "99", "99", "ff");
            AddColor(18, "99", "33", "66");
            AddColor(19, "ff", "ff", "cc");
            AddColor(20, "cc", "ff", "ff");
            AddColor(21, "66", "00", "66");
            AddColor(22, "ff", "80", "80");
            AddColor(23, "00", "66", "cc");
            AddColor(24, "cc", "cc", "ff");
            AddColor(25, "00", "00", "80");
            AddColor(26, "ff", "00", "ff");
            AddColor(27, "ff", "ff", "00");
            AddColor(28, "00", "ff", "ff");
            AddColor(29, "80", "00", "80");
            AddColor(30, "80", "00", "00");
            AddColor(31, "00", "80", "80");
            AddColor(32, "00", "00", "ff");
            AddColor(33, "00", "cc", "ff");
            AddColor(34, "cc", "ff", "ff");
            AddColor(35, "cc", "ff", "cc");
            AddColor(36, "ff", "ff", "99");
            AddColor(37, "99", "cc", "ff");
            AddColor(38, "ff", "99", "cc");
            AddColor(39, "cc", "99", "ff");
            AddColor(40, "ff", "cc", "99");
            AddColor(41, "33", "66", "ff");
            AddColor(42, "33", "cc", "cc");
            AddColor(43, "99", "cc", "00");
            AddColor(44, "ff", "cc", "00");
            AddColor(45, "ff", "99", "00");
            AddColor(46, "ff", "66", "00");
            AddColor(47, "66", "66", "99");
            AddColor(48, "96", "96", "96");
            AddColor(49, "00", "33", "66");
            AddColor(50, "33", "99", "66");
            AddColor(51, "00", "33", "00");
            AddColor(52, "33", "33", "00");
            AddColor(53, "99", "33", "00");
            AddColor(54, "99", "33", "66");
            AddColor(55, "33", "33", "99");
            AddColor(56, "33", "33", "33");
        }

        private void AddColor(int index, string r, string g, string b)
        {
            Items.Add(Color.FromArgb(DecoceColor(r), DecoceColor(g), DecoceColor(b)));
        }

        /// <summary>
        /// Only the lowercase pairs listed here are recognised; any other string, such as "FF" or
        /// "aa", falls to the default and yields 0 for that channel.
        /// </summary>
        private int DecoceColor(string c)
        {
            switch (c)
            {
                case "00":
                    return 0;
                case "33":
                    return 51;
                case "66":
                    return 102;
                case "80":
                    return 128;
                case "96":
                    return 150;
                case "99":
                    return 153;
                case "c0":
                    return 192;
                case "cc":
                    return 204;
                case "ff":
                    return 255;
                default:
                    return 0;
            }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // Painting the background first keeps the selection highlight behind the swatch.
            e.DrawBackground();

            // Index is -1 when there is no item to draw, and then only the background is painted.
            if (e.Index > -1 && e.Index < Items.Count)
            {
                Brush brush = new SolidBrush((Color)Items[e.Index]);
                Pen border = new Pen(Color.Black);
                // The swatch sits at a fixed x of 4, one pixel below the item's top; no text is
                // drawn beside it.
                e.Graphics.FillRectangle(brush, 4, e.Bounds.Top + 1, 15, 15);
                e.Graphics.DrawRectangle(border, 4, e.Bounds.Top + 1, 15, 15);
                brush.Dispose();
                border.Dispose();
            }
        }
    }
}
