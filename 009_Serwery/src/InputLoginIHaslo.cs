using System.Drawing;
using System.Windows.Forms;

namespace Serwery
{
    /// <summary>
    /// Okno z pytaniem o login i hasło.
    /// </summary>
    public class InputLoginIHaslo : Form
    {
        private readonly TextBox tbLogin = new TextBox();
        private readonly TextBox tbHaslo = new TextBox();

        public string Login
        {
            get { return tbLogin.Text; }
        }

        public string Haslo
        {
            get { return tbHaslo.Text; }
        }

        public InputLoginIHaslo() : this("Wprowadź login i hasło")
        {
        }

        public InputLoginIHaslo(string prompt)
        {
            Text = "Logowanie";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(300, 135);

            Label lPrompt = new Label { Text = prompt, Location = new Point(10, 10), Size = new Size(280, 30) };
            Label lLogin = new Label { Text = "Login:", Location = new Point(10, 45), AutoSize = true };
            Label lHaslo = new Label { Text = "Hasło:", Location = new Point(10, 72), AutoSize = true };
            tbLogin.SetBounds(80, 42, 210, 20);
            tbHaslo.SetBounds(80, 69, 210, 20);
            tbHaslo.UseSystemPasswordChar = true;
            Button bOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(134, 102) };
            Button bAnuluj = new Button { Text = "Anuluj", DialogResult = DialogResult.Cancel, Location = new Point(215, 102) };

            Controls.AddRange(new Control[] { lPrompt, lLogin, tbLogin, lHaslo, tbHaslo, bOK, bAnuluj });
            AcceptButton = bOK;
            CancelButton = bAnuluj;
        }
    }
}
