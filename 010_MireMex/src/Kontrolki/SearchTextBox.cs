using System.Windows.Forms;

namespace MireMex.Kontrolki
{
    /// <summary>
    /// Pole wyszukiwania: OnTextChanged przy każdej zmianie tekstu, OnSearchNext po Enter (następne trafienie).
    /// </summary>
    public class SearchTextBox : TextBox
    {
        public delegate void OnTextChangedDelegate();
        public delegate void OnSearchNextDelegate();

        public new event OnTextChangedDelegate OnTextChanged;
        public event OnSearchNextDelegate OnSearchNext;

        public SearchTextBox()
        {
            TextChanged += delegate { if (OnTextChanged != null) OnTextChanged(); };
            KeyDown += delegate(object sender, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Enter && OnSearchNext != null)
                {
                    e.SuppressKeyPress = true;
                    OnSearchNext();
                }
            };
        }
    }
}
