using System.IO;
using System.Windows.Forms;
using Aga.Controls.Tree;
using Aga.Controls.Tree.NodeControls;

namespace MireMex.Model.AsystentImportu
{
    /// <summary>
    /// Okno podsumowania importu: drzewo importowanych arkuszy z liczbami wierszy oraz listą błędnych wierszy.
    /// </summary>
    public class AsystentImportuPodsumowanie : Form
    {
        private readonly TreeModel model = new TreeModel();

        public AsystentImportuPodsumowanie()
        {
            TreeViewAdv tvPodsumowanie = new TreeViewAdv();
            tvPodsumowanie.Dock = DockStyle.Fill;
            tvPodsumowanie.Model = model;
            tvPodsumowanie.NodeControls.Add(new NodeTextBox() { DataPropertyName = "Text" });
            Button bOK = new Button();
            bOK.Name = "bOK";
            bOK.Text = "OK";
            bOK.Dock = DockStyle.Bottom;
            bOK.DialogResult = DialogResult.OK;
            Controls.Add(tvPodsumowanie);
            Controls.Add(bOK);
            AcceptButton = bOK;
            Name = GetType().Name;
            Text = "Podsumowanie importu";
            ClientSize = new System.Drawing.Size(500, 400);
            StartPosition = FormStartPosition.CenterScreen;
            Lib.MenadzerJezykow.Instance.ApplyForForm(this);
        }

        public Node DodajArkusz(string nazwa, bool bledy)
        {
            Node node = new Node(bledy ? nazwa + " - import z błędami" : nazwa);
            model.Nodes.Add(node);
            return node;
        }

        public virtual void DodajPodsumowanie(Node node, int iloscPoprawnych, int iloscZaimportowanych, int iloscBlednych)
        {
            node.Nodes.Add(new Node("Wierszy poprawnych: " + iloscPoprawnych));
            node.Nodes.Add(new Node("Wierszy zaimportowanych: " + iloscZaimportowanych));
            node.Nodes.Add(new Node("Wierszy błędnych: " + iloscBlednych));
        }

        public Node PrzygotujWezelBledow(Node node)
        {
            Node bledy = new Node("Błędne wiersze");
            node.Nodes.Add(bledy);
            return bledy;
        }

        public void DodajBlednyWiersz(Node node, int wiersz, string opis)
        {
            node.Nodes.Add(new Node("Wiersz " + wiersz + ": " + opis));
        }
    }

    /// <summary>
    /// Podsumowanie importu plików z katalogu: jedno okno dla wszystkich plików, liczby dotyczą ostatnio dodanego pliku.
    /// </summary>
    public class AsystentImportuPodsumowanieNowe : AsystentImportuPodsumowanie
    {
        public int IloscPoprawnych { get; private set; }
        public int IloscZaimportowanych { get; private set; }
        public int IloscBlednych { get; private set; }

        public Node DodajPlik(string plik, bool bledy)
        {
            return DodajArkusz(Path.GetFileName(plik), bledy);
        }

        public override void DodajPodsumowanie(Node node, int iloscPoprawnych, int iloscZaimportowanych, int iloscBlednych)
        {
            base.DodajPodsumowanie(node, iloscPoprawnych, iloscZaimportowanych, iloscBlednych);
            IloscPoprawnych = iloscPoprawnych;
            IloscZaimportowanych = iloscZaimportowanych;
            IloscBlednych = iloscBlednych;
        }
    }
}
