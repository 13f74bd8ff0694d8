using System.Collections.Generic;
using Lib;
using System.Data;
using MireMex.Model.Serwery;

namespace MireMex.Model.Struktura.Uprawnienia.Menadzer
{
    #region Uprawnienia atrybutów wymiarów
    /// <summary>
    /// Dynamiczny słownik przechowujący uprawnienia atrybutów wymiarów.
    /// Dane z kolumny "id" oznaczają identyfikatory wartości atrybutów wymiarów.
    /// </summary>
    public class UprawnieniaAtrybutowWymiaru
    {
        string nazwaGrupy;
        ISerwerDanych serwerDanych;
        string nazwaSQLBazyDanych;
        Dictionary<string, UprawnienieAtrybutuWymiaru> uprawnienia;

        #region Indexers
        /// <summary>
        /// Uprawnienia do poszczególnych wartości atrybutu wymiaru w ramach danej grupy.
        /// </summary>
        /// <param name="nazwaSQLAtrybutuWymiaru">Nazwa SQL atrybutu wymiaru.</param>
        /// <returns>Uprawnienia do poszczególnych wartości atrybutu wymiaru w ramach danej grupy.</returns>
		public UprawnienieAtrybutuWymiaru this[string nazwaSQLAtrybutuWymiaru]
        {
			get
            {
				// Loads lazily on first access for each attribute name.
				if (!uprawnienia.ContainsKey(nazwaSQLAtrybutuWymiaru))
                    OdczytajUprawnieniaAtrybutuWymiaru(nazwaSQLAtrybutuWymiaru);

				// If the connection fails, nothing is added and an empty permission set
				// is returned without being cached.
				UprawnienieAtrybutuWymiaru uprawnienie;
				if (!uprawnienia.TryGetValue(nazwaSQLAtrybutuWymiaru, out uprawnienie))
					return new UprawnienieAtrybutuWymiaru();
				return uprawnienie;
            }
        }
        #endregion

        #region Konstruktor
        /// <summary>
        /// Konstruktor klasy UprawnieniaAtrybutowWymiaru.
        /// </summary>
        /// <param name="_nazwaGrupy">Grupa, do której odczytane zostaną uprawnienia.</param>
        public UprawnieniaAtrybutowWymiaru(ISerwerDanych _serwerDanych, string _nazwaSQLBazyDanych, string _nazwaGrupy)
        {
            nazwaGrupy = _nazwaGrupy;
            serwerDanych = _serwerDanych;
            nazwaSQLBazyDanych = _nazwaSQLBazyDanych;
            uprawnienia = new Dictionary<string, UprawnienieAtrybutuWymiaru>();
        }
        #endregion

        /// <summary>
        /// Access databases connect under their own name. SQL Server connects under the fixed name
        /// "MireMex". Any other server type never connects.
        /// </summary>
        private void OdczytajUprawnieniaAtrybutuWymiaru(string nazwaSQLAtrybutuWymiaru)
        {
            bool polaczono = false;
            if(serwerDanych is Serwery.SerwerDanychMsAccess)
                polaczono = serwerDanych.Polaczony(nazwaSQLBazyDanych) || serwerDanych.Polacz(nazwaSQLBazyDanych);
            else
                if (serwerDanych is Serwery.SerwerDanychMsSQL)
                    polaczono = serwerDanych.Polaczony("MireMex") || serwerDanych.Polacz("MireMex");

            if (polaczono)
            {
                // The entry is added before the query, so a null result table leaves an empty
                // permission set cached for this attribute.
                uprawnienia.Add(nazwaSQLAtrybutuWymiaru, new UprawnienieAtrybutuWymiaru());
                DataTable tabela = serwerDanych.Instance.UprawnieniaModelu_PobierzUprawnieniaDoAtrybutuWymiaru(nazwaSQLBazyDanych, nazwaGrupy, nazwaSQLAtrybutuWymiaru);
                if (tabela != null)
                {
                    foreach (DataRow wiersz in tabela.Rows)
                    {
                        // Each row holds one permitted attribute value identifier, taken from the
                        // "id" column.
                        uprawnienia[nazwaSQLAtrybutuWymiaru].DodajUprawnienie(Conv.ToInt32(wiersz["id"]));
                    }
                }
            }
        }
    }
    #endregion
}
