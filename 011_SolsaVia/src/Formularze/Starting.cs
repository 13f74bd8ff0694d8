using System.Drawing;
using System.Windows.Forms;

namespace SolsaVia.Formularze
{
    /// <summary>
    /// Okno startowe, widoczne do pokazania kreatora.
    /// </summary>
    public class Starting : Form
    {
        public Starting()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            ClientSize = new Size(300, 60);
            Controls.Add(new Label { Text = "Uruchamianie programu SolsaVia...", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
        }
    }
}
