using MireMex.Model;

namespace MireMex.Kontrolki
{
    /// <summary>
    /// Węzeł drzewa wartości tabeli przestawnej: Tag to element panelu (szPivotPanelElement),
    /// Idx to kolumna/wiersz siatki mapowania.
    /// </summary>
    public class Tree : System.Windows.Forms.TreeNode
    {
        private readonly object wartosc;

        public int Idx;

        public Tree(string text, object element) : this(text, element, null) { }

        public Tree(string text, object element, object wartosc) : base(text)
        {
            Tag = element;
            this.wartosc = wartosc;
        }

        public string Value { get { return Text; } }

        public ModelBiznesowyObiekt ModelBiznesowyObiekt { get { return wartosc as ModelBiznesowyObiekt; } }

        public WartoscAtrybutuWymiaru WartoscAtrybutuWymiaru { get { return wartosc as WartoscAtrybutuWymiaru; } }

        /// <summary>Obiekt modelu biznesowego z obiektami podrzędnymi nie jest mapowany.</summary>
        public bool Grayed { get { return ModelBiznesowyObiekt != null && ModelBiznesowyObiekt.ObiektyPodrzedne.Count > 0; } }

        public void AddChild(Tree child)
        {
            Nodes.Add(child);
        }

        public int Depth()
        {
            int max = 0;
            foreach (Tree t in Nodes)
                max = System.Math.Max(max, t.Depth() + 1);
            return max;
        }

        public int LeafCount()
        {
            if (Nodes.Count == 0) return 1;
            int ilosc = 0;
            foreach (Tree t in Nodes)
                ilosc += t.LeafCount();
            return ilosc;
        }
    }
}
