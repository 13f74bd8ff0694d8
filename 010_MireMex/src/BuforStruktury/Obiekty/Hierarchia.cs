/*
 * Hierarchy built on Baza that holds a list of levels, a dimension, a root object and a tree of
 * objects that every constructor creates empty. Lookups by unique name check the separately held
 * root object first, then walk the tree depth-first, comparing names case-insensitively under the
 * current culture.
 */
using System.Collections.Generic;

namespace MireMex.BuforStruktury.Obiekty 
{
    public class Hierarchia : Baza
    {
        private readonly List<Poziom> _poziomy = new List<Poziom>();
        private Wymiar _wymiar;
        private readonly Common.ITree<Obiekt> _drzewoObiektow;
        private Obiekt _root;

        /// <summary>
        /// Plain flags stored for callers; nothing in this class reads or changes them apart from
        /// their properties.
        /// </summary>
        bool zaDuzoObiektow = false;
        bool zaDuzoDzieci = false;
        bool pierwszyPoziomZaladowany = false;

        public List<Poziom> Poziomy
        {
            get { return _poziomy; }
        }
        
        public Wymiar Wymiar
        {
            get { return _wymiar; }
            set { _wymiar = value; }
        }

        public Common.ITree<Obiekt> DrzewoObiektow
        {
            get { return _drzewoObiektow; }
        }

        public Obiekt Root
        {
            get { return _root; }
            set { _root = value; }
        }

        public bool ZaDuzoObiektow
        {
            get { return zaDuzoObiektow; }
            set { zaDuzoObiektow = value; }
        }

        public bool ZaDuzoDzieci
        {
            get { return zaDuzoDzieci; }
            set { zaDuzoDzieci = value; }
        }

        public bool PierwszyPoziomZaladowany
        {
            get { return pierwszyPoziomZaladowany; }
            set { pierwszyPoziomZaladowany = value; }
        }

        public Hierarchia() : base()
        {
            _drzewoObiektow = Common.NodeTree<Obiekt>.NewTree();
        }

        public Hierarchia(string nazwa)
            : base(nazwa)
        {
            _drzewoObiektow = Common.NodeTree<Obiekt>.NewTree();
        }

        public Hierarchia(string nazwa, string nazwaUnikalna)
            : base(nazwa)
        {
            NazwaUnikalna = nazwaUnikalna;
            _drzewoObiektow = Common.NodeTree<Obiekt>.NewTree();
        }

        /// <summary>
        /// Checks the separately held root object first and returns the tree's root node on a
        /// match; otherwise it runs the recursive search from that node and returns null when
        /// nothing matches.
        /// </summary>
        public Common.INode<Obiekt> ZnajdzWezel(string unikalnaNazwa)
        {
            if (_root != null && _root.SprawdzNazwe(unikalnaNazwa))
                return _drzewoObiektow.Root;
            return ZnajdzWezel(_drzewoObiektow.Root, unikalnaNazwa);
        }

        /// <summary>
        /// Pre-order search: the given node is tested before its children, so with duplicate names
        /// the first match in that order wins; nodes without data are skipped, but their children
        /// are still searched.
        /// </summary>
        public Common.INode<Obiekt> ZnajdzWezel(Common.INode<Obiekt> root, string unikalnaNazwa)
        {
            if (root.Data != null && root.Data.NazwaUnikalna.Equals(unikalnaNazwa, System.StringComparison.CurrentCultureIgnoreCase))
                return root;
            foreach (var node in root.DirectChildren.Nodes)
            {
                var result = ZnajdzWezel(node, unikalnaNazwa);
                if (result != null)
                    return result;
            }
            return null;
        }

        /// <summary>
        /// string.Concat treats a null dimension as empty, so an unset dimension yields just a
        /// slash followed by the base text.
        /// </summary>
        public override string ToString()
        {
            return string.Concat(_wymiar, "/", base.ToString());
        }
    }
}
