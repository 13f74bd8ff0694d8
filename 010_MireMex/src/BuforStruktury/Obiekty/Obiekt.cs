using System;

namespace MireMex.BuforStruktury.Obiekty {
       /// <summary>
    /// Klasa odzwierciadlająca obiekty (elementy) w związku
    /// </summary>
    [Serializable]
    public class Obiekt : Baza {
        #region Zmienne

        /// <summary>
        /// Poziom w którym jest ten obiekt
        /// </summary>
        private Poziom _poziom;

        /// <summary>
        /// Hierarchia w której jest ten obiekt
        /// </summary>
        private Hierarchia _hierarchia;

        /// <summary>
        /// Informacja czy ten element ma załadowane dzieci w węźle
        /// </summary>
        private bool _zaladowanoDzieci = false;

        /// <summary>
        /// Informacja czy ten element jest zbyt liczny i trzeba maksymalnie rozsądnie się ograniczyć z pobieraniem dzieci, bo to za dużo
        /// </summary>
        private bool _zaDuzoDzieci = false;

        #endregion

        #region Konstruktory

        /// <summary>
        /// Domyślny konstruktor
        /// </summary>
        public Obiekt() { }

        /// <summary>
        /// A member node; it keeps its level and hierarchy, and the flags record whether children
        /// have been loaded and whether there are too many to fetch.
        /// </summary>
        public Obiekt(string nazwa) : base(nazwa) { }

        #endregion

        #region Własności

        /// <summary>
        /// Poziom w którym jest ten obiekt
        /// </summary>       
        public Poziom Poziom
        {
            // Not set by the constructors; PobierzSciezke reads the hierarchy from non-root nodes,
            // so it must be assigned before registering such a node.
            get { return _poziom; }
            set { _poziom = value; }
        }

        /// <summary>
        /// Hierarchia w której jest ten obiekt
        /// </summary>
        public Hierarchia Hierarchia
        {
            get { return _hierarchia; }
            set { _hierarchia = value; }
        }
        /// <summary>
        /// Informacja czy ten element ma załadowane dzieci w węźle
        /// </summary>
        public bool ZaladowanoDzieci
        {
            get { return _zaladowanoDzieci; }
            set { _zaladowanoDzieci = value; }
        }

        /// <summary>
        /// Informacja czy ten element jest zbyt liczny i trzeba maksymalnie rozsądnie się ograniczyć z pobieraniem dzieci, bo to za dużo
        /// </summary>
        public bool ZaDuzoDzieci
        {
            // Set when the children are too many; callers should then restrict fetching children
            // instead of loading them all.
            get { return _zaDuzoDzieci; }
            set { _zaDuzoDzieci = value; }
        }

        #endregion
    }

}
