using System.Drawing;
using System.Windows.Forms;
using Lib;
using MireMex.Managers;

namespace MireMex.Dialogs
{
    /// <summary>
    /// Window of the filter-bar configurator. The configurator changes the filter manager at
    /// once; Zamknij saves the configuration, Anuluj reloads it.
    /// </summary>
    public class Filtry : Form
    {
        private readonly Kontrolki.szKonfiguratorFiltry konfiguratorFiltry;

        public Filtry()
        {
            Name = "Filtry";
            Text = "Filtry";
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(480, 360);
            konfiguratorFiltry = new Kontrolki.szKonfiguratorFiltry { Dock = DockStyle.Fill };
            Panel pPrzyciski = new Panel { Dock = DockStyle.Bottom, Height = 36 };
            Button bZamknij = new Button { Name = "bZamknij", Text = "Zamknij", Anchor = AnchorStyles.Top | AnchorStyles.Right, Location = new Point(312, 6) };
            Button bAnuluj = new Button { Name = "bAnuluj", Text = "Anuluj", Anchor = AnchorStyles.Top | AnchorStyles.Right, Location = new Point(393, 6) };
            bZamknij.Click += delegate
            {
                konfiguratorFiltry.Zapisz();
                MenadzerKonfiguracji.Instance.ZapiszZmiany();
                Close();
            };
            bAnuluj.Click += delegate
            {
                MenadzerKonfiguracji.Refresh();
                Close();
            };
            pPrzyciski.Controls.AddRange(new Control[] { bZamknij, bAnuluj });
            Controls.Add(konfiguratorFiltry);
            Controls.Add(pPrzyciski);
            MenadzerJezykow.Instance.ApplyForForm(this);
            konfiguratorFiltry.Init();
        }
    }
}
