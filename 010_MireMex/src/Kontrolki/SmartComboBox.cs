using System;
using System.Drawing;

namespace MireMex.Kontrolki
{
    /// <summary>
    /// Owner-drawn drop-down list. Each item gets its own height, and backslash paths are shortened
    /// to fit the client width.
    /// </summary>
    class SmartComboBox : System.Windows.Forms.ComboBox
    {
        /// <summary>
        /// Return null to leave an item without an icon. While any handler is attached, the text
        /// still moves right by 20 pixels. The bitmap is drawn here but never disposed.
        /// </summary>
        public delegate Bitmap OnGetItemIcon(int index);
        public event OnGetItemIcon GetItemIcon;

        #region konstruktor
        /// <summary>
        /// Konstruktor SmartComboBox'u
        /// </summary>
        public SmartComboBox()
        {
            Lib.MenadzerJezykow.Instance.ApplyForControl(this);
            // Variable owner drawing makes the control call OnMeasureItem for each item, so each
            // item can take the height its text needs.
            this.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            // Turned off so the drop-down keeps the height set below instead of being resized to
            // show only whole items.
            this.IntegralHeight = false;
            this.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DropDownHeight = 100;
            // Only the family is kept from the inherited font. Items are drawn and measured at
            // 8.25 pt of that family, not at this size.
            this.Font = new Font(this.Font.FontFamily.Name, 10.25f);
        }//SmartComboBox()
        #endregion
        #region metody
        /// <summary>
        /// Zmienia wygląd obiektów w tym kontrolce.
        /// </summary>
        /// <param name="e">Argumenty potrzebne do rysowania obiektu.</param>
        protected override void OnDrawItem(System.Windows.Forms.DrawItemEventArgs e)
        {
            //rysowanie tła dla danego obiektu
            e.DrawBackground();
            //czcionka dla nazw argumentów
            Font parameterNameFont = new Font(this.Font.FontFamily.Name, 8.25f);
            //pobranie tekstu obiektu
            string parameterName = ((e.Index > -1) && (e.Index < this.Items.Count)) ? this.PrepareText(e.Graphics, parameterNameFont, this.Items[e.Index].ToString()) : "";
            //region dla tekstu
            Rectangle parameterNameRect = new System.Drawing.Rectangle(e.Bounds.Left, e.Bounds.Top + 2, e.Bounds.Width, e.Bounds.Height);
            //przygotowanie ew. ikony
            Bitmap icon;
            // The index check skips the icon for -1, which the control passes when there is no
            // item to draw. The 20-pixel text column stays even when the handler returns null, so
            // texts stay aligned.
            if ((this.GetItemIcon != null) && (e.Index > -1) && (e.Index < this.Items.Count))
            {
                // Called on every repaint of this item.
                icon = GetItemIcon(e.Index);
                if (icon != null)
                    e.Graphics.DrawImage(icon, 3, e.Bounds.Top + 1, 16, 16);
                // x = 20 is absolute, not added to e.Bounds.Left. It is a 3-pixel margin, 16 for
                // the icon and 1 spare. OnMeasureItem and TextFits reserve the same 20, so change
                // all three together.
                parameterNameRect = new Rectangle(20, e.Bounds.Top + 2, e.Bounds.Width - 20, e.Bounds.Height);
            }
            // Selected text is always white, whatever ForeColor is, over the background
            // DrawBackground painted for the selected state.
            System.Drawing.Brush perameterNameBrush;

            //jeżeli aktualny obiekt jest zaznaczony
            if ((e.State & System.Windows.Forms.DrawItemState.Selected) == System.Windows.Forms.DrawItemState.Selected)
                perameterNameBrush = new SolidBrush(Color.White);
            else//w przeciwnym razie
                perameterNameBrush = new SolidBrush(this.ForeColor);

            e.Graphics.DrawString(parameterName, parameterNameFont, perameterNameBrush, parameterNameRect);

            perameterNameBrush.Dispose();
        }//OnDrawItem(System.Windows.Forms.DrawItemEventArgs)
        /// <summary>
        /// To sprawdza, oraz ew. ustawia, dobrą wysokość obiektów w tym SmartComboBox'ie.
        /// </summary>
        /// <param name="e">Argumenty potrzebne do sprawdzania.</param>
        protected override void OnMeasureItem(System.Windows.Forms.MeasureItemEventArgs e)
        {
            //ustawienie czcionki dla nazw
            Font parameterNameFont = new Font(this.Font.FontFamily.Name, 8.25f);

            //pobranie nazwy
            string parameterName = this.PrepareText(e.Graphics, parameterNameFont, this.Items[e.Index].ToString());

            //obliczenie wymagań wobec miejsca na tekst w i tak ustawionym obiekcie
            SizeF textRect = e.Graphics.MeasureString(parameterName, parameterNameFont, this.ClientSize.Width - ((this.GetItemIcon != null) ? 20 : 0));

            //zmiana wysokości obiektu
            e.ItemHeight = Math.Max(18, Lib.Conv.ToInt32((Math.Round(textRect.Height) + 2)));
        }//OnMeasureItem(System.Windows.Forms.MeasureItemEventArgs)
        /// <summary>
        /// Przerabia zadany tekst tak, by można go było zmieścić w odpowiednim obiekcie ListBox.
        /// </summary>
        /// <param name="g">Zastosowany obiekt Graphics.</param>
        /// <param name="f">Zastosowana czcionka.</param>
        /// <param name="text">Tekst wejściowy.</param>
        /// <returns>Tekst przetworzony.</returns>
        private string PrepareText(System.Drawing.Graphics g, Font f, string text)
        {
            //jeżeli tekstu nie da się użyć
            if (!this.TextFits(g, f, text))
                //jeżeli przetwarzany tekst może być bardziej okrojony
                if (text.Contains("\\"))
                {
                    //rozdzielenie tekstu na pojedyncze jego składniki
                    string[] sep = text.Split('\\');
                    //jeżeli segmentów jest więcej, niż trzy
                    if (sep.Length > 3)
                    {
                        //ustawienie "rdzenia" łańcuchów \\\ na optymalnej pozycji
                        int charInd = sep.Length / 2;
                        //mnożnik wartości "rdzenia"
                        int charIndMul = -1;
                        //dopóki tekstu nie da się użyć oraz nie dotarliśmy do ostatniego możliwego do modyfikacji segmentu
                        while ((!this.TextFits(g, f, text)) && ((charInd < sep.Length - 1) || (charIndMul < 0)))
                        {
                            //ustawienie "rdzenia" na postać "wielokropka"
                            sep[charInd] = "...";
                            //jeżeli "rdzeń" jest drugim segmentem
                            if (charInd == 1)
                            {
                                //"wyzeruj" optymalną pozycję "rdzenia"
                                charInd = sep.Length / 2 + 1;
                                //ustaw mnożnik na postać "idź w kierunku przeciwnym niż dotychczas"
                                charIndMul = 1;
                            }
                            else//w przeciwnym razia zmień "pozycję" rdzenia o wartość mnożnika
                                charInd += charIndMul;
                            //przepisz łańcuch do nowej zmiennej
                            text = sep[0];
                            //dopisywanie kolejnych segmentów początkowego łańcucha
                            for (int i = 1; i < sep.Length; i++)
                                text = text + '\\' + sep[i];
                        }//while()
                        //dalsze obrabianie łańcucha
                        while ((!this.TextFits(g, f, text)) && (text.Contains(@"\...\...\")))
                            //zastępowanie ciągów znaków "\...\...\" ciągami znaków "\...\"
                            text = text.Substring(0, text.IndexOf(@"\...\...\")) + @"\...\" + text.Substring(text.IndexOf(@"\...\...\") + 9);
                    }//if
                    else if (sep.Length == 3)//jeżeli segmentów są trzy
                        //przetwarzamy dalej
                        text = sep[0] + ((sep[1].Length > 3) ? @"\...\" : @"\" + sep[1] + @"\") + sep[2];
                }//if
            //zwracanie przetworzonego tekstu
            return text;
        }//PrepareText(System.Drawing.Graphics, Font, string)
        /// <summary>
        /// Sprawdza, czy zadany tekst mieści się w SmartComboBox'ie.
        /// </summary>
        /// <param name="g">Zastosowany obiekt Graphics.</param>
        /// <param name="f">Zastosowana czcionka.</param>
        /// <param name="text">Tekst sprawdzany.</param>
        /// <returns>Wartość logiczna odpowiadająca faktowi, czy tekst mieści się w SmartComboBox'ie.</returns>
        private bool TextFits(System.Drawing.Graphics g, Font f, string text)
        {
            // Width 0 measures a single unwrapped line. The test is strict: with ClientSize.Width
            // 200 and an icon handler attached, text must be narrower than 200 - 20 - 18 = 162
            // pixels. PrepareText stops shortening as soon as this returns true.
            return g.MeasureString(text, f, 0).Width < (this.ClientSize.Width - ((this.GetItemIcon != null) ? 20 : 0) - 18);
        }//TextFits(System.Drawing.Graphics, Font, string)
        #endregion

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SmartComboBox
            // 
            this.ResumeLayout(false);

        }
    }
}
