using System.Drawing;
using System.Windows.Forms;

namespace SolsaVia
{
    /// <summary>
    /// Okno z paskiem postępu dla dłuższych operacji.
    /// </summary>
    public class PasekPostepu : Form
    {
        private readonly ProgressBar _pasek = new ProgressBar { Dock = DockStyle.Fill, Step = 1 };

        public PasekPostepu(string tytul, int liczbaKrokow)
        {
            Text = tytul;
            ClientSize = new Size(360, 30);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(_pasek);
            NoOfSteps = liczbaKrokow;
        }

        public int NoOfSteps
        {
            get { return _pasek.Maximum; }
            set { _pasek.Maximum = value; }
        }

        public void PerformStep()
        {
            _pasek.PerformStep();
            Refresh();
        }
    }
}
