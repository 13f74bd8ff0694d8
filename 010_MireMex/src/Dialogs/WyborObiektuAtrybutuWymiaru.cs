using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Lib;
using MireMex.Model;

namespace MireMex.Dialogs
{
    /// <summary>
    /// Wybór wartości atrybutu wymiaru: drzewo wartości od najwyższego atrybutu wymiaru do zadanego
    /// atrybutu (wartości podrzędne ładowane z modelu przy rozwijaniu); wybrać można tylko wartość
    /// zadanego atrybutu.
    /// </summary>
    public class WyborObiektuAtrybutuWymiaru : Form
    {
        private readonly Model.Model model;
        private readonly AtrybutWymiaru atrybutWymiaru;
        private readonly TreeView tvWartosci;
        private WartoscAtrybutuWymiaru elementAtrybutuWymiaru;

        public WartoscAtrybutuWymiaru ElementAtrybutuWymiaru { get { return elementAtrybutuWymiaru; } }

        public string WartoscAtrybutuWymiaru { get { return elementAtrybutuWymiaru == null ? null : elementAtrybutuWymiaru.Wartosc; } }

        public WyborObiektuAtrybutuWymiaru(Model.Model model, AtrybutWymiaru atrybutWymiaru)
        {
            this.model = model;
            this.atrybutWymiaru = atrybutWymiaru;
            Name = "WyborObiektuAtrybutuWymiaru";
            Text = atrybutWymiaru.Nazwa;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(360, 400);
            tvWartosci = new TreeView { Name = "tvWartosci", HideSelection = false, Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right, Location = new Point(12, 12), Size = new Size(336, 340) };
            Button bOK = new Button { Name = "bOK", Text = "OK", Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(192, 364) };
            Button bAnuluj = new Button { Name = "bAnuluj", Text = "Anuluj", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(273, 364) };
            tvWartosci.BeforeExpand += delegate(object sender, TreeViewCancelEventArgs e) { DodajWartosci(e.Node.Nodes, e.Node); };
            bOK.Click += delegate
            {
                TreeNode tn = tvWartosci.SelectedNode;
                if (tn == null || AtrybutNaPoziomie(tn.Level) != atrybutWymiaru) return;
                elementAtrybutuWymiaru = (WartoscAtrybutuWymiaru)tn.Tag;
                DialogResult = DialogResult.OK;
            };
            Controls.AddRange(new Control[] { tvWartosci, bOK, bAnuluj });
            AcceptButton = bOK;
            CancelButton = bAnuluj;
            MenadzerJezykow.Instance.ApplyForForm(this);
            DodajWartosci(tvWartosci.Nodes, null);
        }

        private AtrybutWymiaru AtrybutNaPoziomie(int poziom)
        {
            AtrybutWymiaru a = atrybutWymiaru.Wymiar.AtrybutWymiaru;
            for (int i = 0; i < poziom && a != null; i++) a = a.AtrybutPodrzedny;
            return a;
        }

        private void DodajWartosci(TreeNodeCollection wezly, TreeNode rodzic)
        {
            AtrybutWymiaru atrybut = AtrybutNaPoziomie(rodzic == null ? 0 : rodzic.Level + 1);
            List<WartoscAtrybutuWymiaru> sciezka = new List<WartoscAtrybutuWymiaru>();
            for (TreeNode tn = rodzic; tn != null; tn = tn.Parent) sciezka.Insert(0, (WartoscAtrybutuWymiaru)tn.Tag);
            wezly.Clear();
            foreach (WartoscAtrybutuWymiaru waw in model.PobierzListeWartosciAtrybutuWymiaru(atrybut, sciezka))
            {
                TreeNode tn = wezly.Add(waw.Wartosc);
                tn.Tag = waw;
                if (atrybut != atrybutWymiaru) tn.Nodes.Add("...");
            }
        }
    }
}
