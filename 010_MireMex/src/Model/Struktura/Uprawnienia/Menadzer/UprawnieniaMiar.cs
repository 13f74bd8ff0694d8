using System;
using System.Collections.Generic;
using Lib;
using MireMex.Model.Serwery;

namespace MireMex.Model.Struktura.Uprawnienia.Menadzer
{
    /// <summary>
    /// Klasa przechowująca uprawnienia grupy do miar.
    /// </summary>
    public class UprawnieniaMiar
    {
        #region Pola prywatne
        ISerwerDanych serwerDanych;
        string nazwaSQLBazyDanych;
        Dictionary<String, UprawnienieMiary> uprawnienia;
        #endregion

        #region Indexers
        /// <summary>
        /// Właściwość zwracająca informację o uprawnieniach do miary o podanej nazwie SQL miary
        /// </summary>
        /// <param name="nazwaSQLMiary">Nazwa SQL miary</param>
        /// <returns>Uprawnienia do miary</returns>
        public UprawnienieMiary this[string nazwaSQLMiary]
        {
            get
            {
                // An unknown measure gets a cached entry with no read and no write, so a lookup
                // never returns null and missing rows mean denied. Reading through the indexer
                // adds entries as a side effect.
                if (!uprawnienia.ContainsKey(nazwaSQLMiary))
                    uprawnienia.Add(nazwaSQLMiary, new UprawnienieMiary(false, false));

                return uprawnienia[nazwaSQLMiary];
            }
        }
        #endregion
        #region Konstruktor
        /// <summary>
        /// Konstruktor klasy UprawnieniaMiar
        /// </summary>
        /// <param name="_serwerDanych">Serwer danych, z którego odczytywane są uprawnienia</param>
        /// <param name="_nazwaSQLBazyDanych">Nazwa SQL bazy danych</param>
        public UprawnieniaMiar(ISerwerDanych _serwerDanych, string _nazwaSQLBazyDanych)
        {
            serwerDanych = _serwerDanych;
            nazwaSQLBazyDanych = _nazwaSQLBazyDanych;
            uprawnienia = new Dictionary<string, UprawnienieMiary>();
        }
        #endregion
    }
}
