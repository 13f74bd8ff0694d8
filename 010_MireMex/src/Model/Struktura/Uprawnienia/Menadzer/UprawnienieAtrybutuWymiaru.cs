using System;
using System.Collections.Generic;

namespace MireMex.Model.Struktura.Uprawnienia.Menadzer
{
    /// <summary>
    /// Holds the set of dimension attribute value identifiers a role may see; a value absent from
    /// the list is treated as not allowed.
    /// </summary>
    public class UprawnienieAtrybutuWymiaru
    {
        /// <summary>
        /// Identyfikatory dozwolonych wartoœci
        /// </summary>
        private List<int> uprawnienia;

        /// <summary>
        /// Zwraca czy dana warotœæ jest dozwolona
        /// </summary>
        /// <param name="identyfikatorWartosci"></param>
        /// <returns></returns>
        public bool this[int identyfikatorWartosci]
        {
            get
            {
                // Linear search over the list, so each lookup costs time proportional to the
                // number of granted values.
                return uprawnienia.Contains(identyfikatorWartosci);
            }
        }

        
        /// <summary>
        /// Tworzy obiekt uprawnienia atrybutu wymiaru
        /// </summary>
        public UprawnienieAtrybutuWymiaru()
        {
            uprawnienia = new List<int>();
        }

        /// <summary>
        /// Daje uprawnienie dla wartoœci
        /// </summary>
        /// <param name="identyfikatorWartosci"></param>
        public void DodajUprawnienie(int identyfikatorWartosci)
        {
            // Adding the same identifier twice leaves the list unchanged, so it never holds
            // duplicates and Count equals the number of distinct values.
            if (!uprawnienia.Contains(identyfikatorWartosci)) uprawnienia.Add(identyfikatorWartosci);
        }

        /// <summary>
        /// Sprawdza czy istaniej jakiekolwiek uprawnienie
        /// </summary>
        /// <returns></returns>
        public bool PosiadaUprawnienie()
        {
            // An empty list means no value of this attribute is granted at all.
            return uprawnienia.Count > 0;
        }
    }
}
