using System;
using System.Collections.Generic;

namespace MireMex.BuforStruktury.Obiekty {
    /// <summary>
    /// Klasa odzwierciadlająca poziomy w związku
    /// </summary>
    [Serializable]
    public class Poziom : Baza {
        #region Zmienne

        /// <summary>
        /// lista obiektów zawierajace ten poziom
        /// </summary>
        private readonly List<Obiekt> _obiekty = new List<Obiekt>();

        /// <summary>
        /// Hierarchia zawierajaca poziom
        /// </summary>
        private Hierarchia _hierarchia;
        /// <summary>
        /// Informacja czy na tym poziomie jest za dużo obiektów i program w ramach bezpieczeństwa nie będzie ich pobierać (bo to pewnie tylko ten poziom i operacja się nie wykona)
        /// </summary>
        private bool _zaDuzoObiektow=false;

        #endregion

        #region Konstruktory
        
        /// <summary>
        /// Domyślny konstruktor
        /// </summary>
        public Poziom() { }

        /// <summary>
        /// A level of a hierarchy; the member list is fixed as an instance but its contents are
        /// filled from outside.
        /// </summary>
        public Poziom(string nazwa) : base(nazwa) { }

        #endregion

        #region Własności
        
        /// <summary>
        /// lista obiektów zawierajace ten poziom
        /// </summary>       
        public List<Obiekt> Obiekty
        {
            get { return _obiekty; }
        }

        /// <summary>
        /// Hierarchia zawierajaca poziom
        /// </summary>
        public Hierarchia Hierarchia
        {
            get { return _hierarchia; }
            set { _hierarchia = value; }
        }
        /// <summary>
        /// Informacja czy na tym poziomie jest za dużo obiektów i program w ramach bezpieczeństwa nie będzie ich pobierać (bo to pewnie tylko ten poziom i operacja się nie wykona)
        /// </summary>
        public bool ZaDuzoObiektow
        {
            // When true, the members of this level are not loaded, so Obiekty may stay empty even
            // though the level has members.
            get { return _zaDuzoObiektow; }
            set { _zaDuzoObiektow = value; }
        }

        #endregion
    }
}
