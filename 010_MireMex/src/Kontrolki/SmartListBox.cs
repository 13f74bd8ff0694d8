using System;
using System.Collections.Generic;
using System.Drawing;

namespace MireMex.Kontrolki
{
    /// <summary>
    /// Wylepszone wzrokowo ListBox, używane w programie.
    /// </summary>
    class SmartListBox : System.Windows.Forms.ListBox
    {
        #region zmienne i typy
        /// <summary>
        /// Delegat przeznaczony do pobierania ikony mającej sie wyświetlić przy elementach listy.
        /// </summary>
        /// <param name="index">Indeks elementu dla którego pobieramy ikone.</param>
        /// <returns>Ikona mająca się wyświetlić.</returns>
        public delegate Bitmap OnGetItemIcon(int index);
        /// <summary>
        /// Delegat przeznaczony do pobierania tablicy ikon mających się wyświetlić przy elementach listy.
        /// </summary>
        /// <param name="index">Indeks elementu dla którego pobieramy ikony.</param>
        /// <returns>Ikony mające się wyświetlić.</returns>
        public delegate List<Bitmap> OnGetItemIcons(int index);
        /// <summary>
        /// Funkcja pobierająca ikonę dla wyświetlenia dla danego indeksu.
        /// </summary>
        public event OnGetItemIcon GetItemIcon;
        /// <summary>
        /// Funkcja pobierająca ikony dla wyświetlenia dla danego indeksu.
        /// </summary>
        public event OnGetItemIcons GetItemIcons;
        #endregion
        #region konstruktor
        /// <summary>
        /// Konstruktor SmartListBox'u.
        /// </summary>
        public SmartListBox()
        {
            Lib.MenadzerJezykow.Instance.ApplyForControl(this);
            // Variable owner drawing makes the list box call OnMeasureItem for each item, so items
            // can differ in height.
            this.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            // Turned off so the list box keeps its set height instead of shrinking to show only
            // whole items.
            this.IntegralHeight = false;
            // Only the family is kept from the inherited font. Items are drawn and measured at
            // 8.25 pt of that family.
            this.Font = new Font(this.Font.FontFamily.Name, 10.25f);
        }//SmartListBox()
        #endregion
        #region metody
        /// <summary>
        /// Zmienia wygląd obiektów wewnątrz SmartListBox'u.
        /// </summary>
        /// <param name="e">Argumenty potrzebne do zmiany wyglądu obiektów.</param>
        protected override void OnDrawItem(System.Windows.Forms.DrawItemEventArgs e)
        {
            //rysowanie tła dla danego obiektu
            e.DrawBackground();

            //czcionka dla nazw argumentów
            Font argumentNameFont = new Font(this.Font.FontFamily.Name, 8.25f);

            //pobranie tekstu obiektu
            string argumentName = ((e.Index > -1) && (e.Index < this.Items.Count)) ? this.PrepareText(e.Graphics, argumentNameFont, this.Items[e.Index].ToString()) : "";

            //region dla tekstu
            Rectangle argumentNameRect = new System.Drawing.Rectangle(e.Bounds.Left, e.Bounds.Top + 2, e.Bounds.Width, e.Bounds.Height);

            //przygotowanie ew. ikony
            Bitmap icon;
            // When both GetItemIcon and GetItemIcons are attached, both draw from x = 3. The text
            // rectangle set in the GetItemIcons branch below replaces this one.
            if ((this.GetItemIcon != null) && (e.Index > -1) && (e.Index < this.Items.Count))
            {
                // Called on every repaint of this item. The bitmap is not disposed here.
                icon = GetItemIcon(e.Index);
                if (icon != null)
                    e.Graphics.DrawImage(icon, 3, e.Bounds.Top + 1, 16, 16);
                // x = 20 is absolute: a 3-pixel margin, 16 for the icon and 1 spare. OnMeasureItem
                // and TextFits reserve the same 20.
                argumentNameRect = new Rectangle(20, e.Bounds.Top + 2, e.Bounds.Width - 20, e.Bounds.Height);
            }

            //przygotwanie ew. ikony
            if ((this.GetItemIcons != null) && (e.Index > -1) && (e.Index < this.Items.Count))
            {
                // Each entry takes a 20-pixel slot, null or not, so a null leaves a gap. With
                // three entries, icons sit at x = 3, 23, 43 and the text starts at 60.
                int offset = 0;
                // The handler has to return a list. An empty one draws no icon and leaves the text
                // at x = 0.
                foreach (Bitmap ic in GetItemIcons(e.Index))
                {
                    if (ic != null)
                        e.Graphics.DrawImage(ic, 3 + offset, e.Bounds.Top + 1, 16, 16);
                    offset += 20;
                }
                // The width checks in OnMeasureItem and TextFits allow only for GetItemIcon, not
                // for this offset.
                argumentNameRect = new Rectangle(offset, e.Bounds.Top + 2, e.Bounds.Width - offset, e.Bounds.Height);
            }

            // Selected text is always white, whatever ForeColor is.
            System.Drawing.Brush argumentNameBrush;

            //jeżeli aktualny obiekt jest zaznaczony
            if ((e.State & System.Windows.Forms.DrawItemState.Selected) == System.Windows.Forms.DrawItemState.Selected)
                argumentNameBrush = new SolidBrush(Color.White);
            else//w przeciwnym razie
                argumentNameBrush = new SolidBrush(this.ForeColor);

            // For an index outside the list, the text is empty and only the background shows.
            e.Graphics.DrawString(argumentName, argumentNameFont, argumentNameBrush, argumentNameRect);

            argumentNameBrush.Dispose();
        }//OnDrawItem(System.Windows.Forms.DrawItemEventArgs)
        /// <summary>
        /// To sprawdza, oraz ew. ustawia, dobrą wysokość obiektów w tym SmartListBox'ie.
        /// </summary>
        /// <param name="e">Argumenty potrzebne do sprawdzania.</param>
        protected override void OnMeasureItem(System.Windows.Forms.MeasureItemEventArgs e)
        {
            // Outside this range ItemHeight keeps the value the control passed in. Text is
            // measured wrapped to the client width minus the icon column. A measured height of
            // 13.6 rounds to 14, plus 2 gives 16, raised to the 18-pixel minimum.
            if ((e.Index > -1) && (e.Index < this.Items.Count))
            {
                //ustawienie czcionki dla nazw
                Font argumentNameFont = new Font(this.Font.FontFamily.Name, 8.25f);

                //pobranie nazwy
                string argumentName = this.PrepareText(e.Graphics, argumentNameFont, this.Items[e.Index].ToString());

                //obliczenie wymagań wobec miejsca na tekst w i tak ustawionym obiekcie
                SizeF textRect = e.Graphics.MeasureString(argumentName, argumentNameFont, this.ClientSize.Width - ((this.GetItemIcon != null) ? 20 : 0));

                //zmiana wysokości obiektu
                e.ItemHeight = Math.Max(18, Lib.Conv.ToInt32((Math.Round(textRect.Height) + 2)));
            }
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
        /// Sprawdza, czy zadany tekst mieści się w SmartListBox'ie.
        /// </summary>
        /// <param name="g">Zastosowany obiekt Graphics.</param>
        /// <param name="f">Zastosowana czcionka.</param>
        /// <param name="text">Tekst sprawdzany.</param>
        /// <returns>Wartość logiczna odpowiadająca faktowi, czy tekst mieści się w SmartListBox'ie.</returns>
        private bool TextFits(System.Drawing.Graphics g, Font f, string text)
        {
            // Width 0 measures one unwrapped line, and the test is strict. PrepareText stops
            // shortening once this returns true. With six segments it replaces segments 3, 2, 1,
            // then 4 with "...", never the first or last, then merges runs of "\...\...\". With
            // three segments, only a middle segment longer than 3 characters is replaced, without
            // checking the fit again. Text with fewer segments, or with no backslash, comes back
            // unchanged even when too wide.
            return g.MeasureString(text, f, 0).Width < (this.ClientSize.Width - ((this.GetItemIcon != null) ? 20 : 0) - 18);
        }//TextFits(System.Drawing.Graphics, Font, string)
        #endregion

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SmartListBox
            // 
            this.ResumeLayout(false);

        }
    }//SmartListBox
}
