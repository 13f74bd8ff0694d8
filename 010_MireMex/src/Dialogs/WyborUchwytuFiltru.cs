using System.Drawing;
using System.Windows.Forms;
using Lib;
using MireMex.BuforStruktury.Obiekty;

namespace MireMex.Dialogs
{
    /// <summary>
    /// Wybór uchwytu filtru: elementu hierarchii powyżej poziomu szczegółowości, od którego filtr
    /// pobiera wartości. Drzewo elementów jest ładowane z bufora struktury przy rozwijaniu.
    /// </summary>
    public class WyborUchwytuFiltru : Form
    {
        private readonly Hierarchia hierarchia;
        private readonly int szczegolowoscIndex;
        private readonly TreeView tvElementy;
        private string wybrany;

        public string Wybrany { get { return wybrany; } }

        public WyborUchwytuFiltru(Hierarchia hierarchia, string uchwyt, int szczegolowoscIndex)
        {
            this.hierarchia = hierarchia;
            this.szczegolowoscIndex = szczegolowoscIndex;
            wybrany = uchwyt;
            Name = "WyborUchwytuFiltru";
            Text = "Wybór uchwytu filtru";
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(360, 400);
            tvElementy = new TreeView { Name = "tvElementy", HideSelection = false, Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right, Location = new Point(12, 12), Size = new Size(336, 340) };
            Button bOK = new Button { Name = "bOK", Text = "OK", Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(192, 364) };
            Button bAnuluj = new Button { Name = "bAnuluj", Text = "Anuluj", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(273, 364) };
            tvElementy.BeforeExpand += delegate(object sender, TreeViewCancelEventArgs e) { DodajDzieci(e.Node.Nodes, ((Obiekt)e.Node.Tag).NazwaUnikalna); };
            bOK.Click += delegate
            {
                if (tvElementy.SelectedNode == null) return;
                wybrany = ((Obiekt)tvElementy.SelectedNode.Tag).NazwaUnikalna;
                DialogResult = DialogResult.OK;
            };
            Controls.AddRange(new Control[] { tvElementy, bOK, bAnuluj });
            AcceptButton = bOK;
            CancelButton = bAnuluj;
            MenadzerJezykow.Instance.ApplyForForm(this);
            DodajDzieci(tvElementy.Nodes, null);
        }

        /// <summary>
        /// Elementy z poziomu szczegółowości i niższych nie są uchwytami, więc nie są pokazywane.
        /// </summary>
        private void DodajDzieci(TreeNodeCollection wezly, string rodzic)
        {
            wezly.Clear();
            foreach (Obiekt o in BuforStruktury.BuforStruktury.PobierzObiektyDzieci(hierarchia, rodzic, false))
            {
                int poziom = hierarchia.Poziomy.IndexOf(o.Poziom);
                if (poziom >= szczegolowoscIndex) continue;
                TreeNode tn = wezly.Add(o.ToString());
                tn.Tag = o;
                if (poziom + 1 < szczegolowoscIndex) tn.Nodes.Add("...");
            }
        }
    }
}
