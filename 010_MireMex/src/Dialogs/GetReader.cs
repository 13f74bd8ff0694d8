using System.Drawing;
using System.Windows.Forms;
using Lib;

namespace MireMex.Dialogs
{
    /// <summary>
    /// Shown when the manual cannot be opened: a PDF reader is needed to read it.
    /// </summary>
    public class GetReader : Form
    {
        public GetReader()
        {
            Name = "GetReader";
            Text = "Podręcznik";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(360, 120);
            Label lOpis = new Label { Name = "lOpis", Text = "Nie udało się otworzyć podręcznika. Do jego przeczytania potrzebny jest czytnik plików PDF.", Location = new Point(12, 12), Size = new Size(336, 36) };
            Button bZamknij = new Button { Name = "bZamknij", Text = "Zamknij", DialogResult = DialogResult.Cancel, Location = new Point(273, 84) };
            Controls.AddRange(new Control[] { lOpis, bZamknij });
            CancelButton = bZamknij;
            MenadzerJezykow.Instance.ApplyForForm(this);
        }
    }
}
