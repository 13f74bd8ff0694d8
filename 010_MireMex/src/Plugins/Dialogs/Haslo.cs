using System.Drawing;
using System.Windows.Forms;
using Lib;

namespace MireMex.Plugins.Dialogs
{
    /// <summary>
    /// Pyta o hasło użytkownika do serwera (gdy hasło nie jest zapisane w konfiguracji).
    /// </summary>
    public class Haslo : Form
    {
        private readonly TextBox tbHaslo;

        public string Password { get { return tbHaslo.Text; } }

        public Haslo(string serwer, string uzytkownik)
        {
            Name = "Haslo";
            Text = "Hasło";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(320, 110);
            Label lOpis = new Label { Name = "lOpis", Text = serwer + " / " + uzytkownik, Location = new Point(12, 12), Size = new Size(296, 20) };
            tbHaslo = new TextBox { Name = "tbHaslo", UseSystemPasswordChar = true, Location = new Point(12, 38), Size = new Size(296, 20) };
            Button bOK = new Button { Name = "bOK", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(152, 74) };
            Button bAnuluj = new Button { Name = "bAnuluj", Text = "Anuluj", DialogResult = DialogResult.Cancel, Location = new Point(233, 74) };
            Controls.AddRange(new Control[] { lOpis, tbHaslo, bOK, bAnuluj });
            AcceptButton = bOK;
            CancelButton = bAnuluj;
            MenadzerJezykow.Instance.ApplyForForm(this);
        }
    }
}
