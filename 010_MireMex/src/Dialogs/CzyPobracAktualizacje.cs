using System.Drawing;
using System.Windows.Forms;
using Lib;

namespace MireMex.Dialogs
{
    /// <summary>
    /// Asks whether the updater should be started now: Yes or No.
    /// </summary>
    public class CzyPobracAktualizacje : Form
    {
        public CzyPobracAktualizacje()
        {
            Name = "CzyPobracAktualizacje";
            Text = "Aktualizacja";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(360, 110);
            Label lPytanie = new Label { Name = "lPytanie", Text = "Dostępna jest nowa wersja programu. Czy pobrać ją teraz? Excel zostanie zamknięty.", Location = new Point(12, 12), Size = new Size(336, 50) };
            Button bTak = new Button { Name = "bTak", Text = "Tak", DialogResult = DialogResult.Yes, Location = new Point(192, 72) };
            Button bNie = new Button { Name = "bNie", Text = "Nie", DialogResult = DialogResult.No, Location = new Point(273, 72) };
            Controls.AddRange(new Control[] { lPytanie, bTak, bNie });
            AcceptButton = bTak;
            CancelButton = bNie;
            MenadzerJezykow.Instance.ApplyForForm(this);
        }
    }
}
