/*
 * Tree node for a single dimension attribute value, named after that value's Wartosc, with an
 * availability flag drawn as a selected or unselected image. DostepnyFull copies the flag down the
 * tree, which alternates between attribute nodes and value nodes.
 */
using System.Drawing;
using MireMex.Properties;

namespace MireMex.Model.Struktura.Uprawnienia
{
    class ObiektWymiaruNode : WymiaryNode 
    {
        private WartoscAtrybutuWymiaru wartoscAtrybutuWymiaru;
        private bool dostepny;

        public WartoscAtrybutuWymiaru WartoscAtrybutuWymiaru
        {
            get { return wartoscAtrybutuWymiaru; }
            set { wartoscAtrybutuWymiaru = value; }
        }

        public override Image Ikona
        {
            get { return Resources.bullet_blue; }
        }

        public override string Nazwa
        {
            // Read through the stored value each time, so assigning a different
            // WartoscAtrybutuWymiaru changes the displayed name.
            get { return wartoscAtrybutuWymiaru.Wartosc; }
        }

        public override bool Dostepny
        {
            get { return dostepny; }
            set
            {
                dostepny = value;
            }
        }

        /// <summary>
        /// Write-only. Assigning true marks this node and, recursively, every value node two, four
        /// and more levels below it, but the attribute nodes between them keep their own state.
        /// </summary>
        public bool DostepnyFull
        {
            set
            {
                Dostepny = value;
                // Each child is cast to AtrybutWymiaruNode and each grandchild to
                // ObiektWymiaruNode, so a child of another type throws InvalidCastException.
                foreach (AtrybutWymiaruNode atrybutNode in Nodes)
                {
                    foreach (ObiektWymiaruNode obiektNode in atrybutNode.Nodes) obiektNode.DostepnyFull = value;
                }
            }
        }
      

        public override Image IkonaDostepny
        {
            get { return dostepny ? Resources.selected : Resources.unselected; }
        }
         

        /// <summary>
        /// Tworzy obiekt noda do wymiaru
        /// </summary>
        /// <param name="_wartoscAtrybutuWymiaru"></param>
        public ObiektWymiaruNode(WartoscAtrybutuWymiaru _wartoscAtrybutuWymiaru)
        {
            wartoscAtrybutuWymiaru = _wartoscAtrybutuWymiaru;
            // A new value node starts unavailable.
            dostepny = false;
        }
    }
}
