/*
 * Loads a database's table and column metadata from a data server once, in the constructor, into a
 * list of Tabela objects with typed Kolumna entries. Lookups then run over that in-memory list,
 * either by table name through the indexer or by a referenced table name through
 * ZnajdzTabeleReferujaca. Schema changes made on the server after construction are not seen.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Lib;
using MireMex.Model.Serwery;
using System.Data.SqlClient;

namespace MireMex.Model.Struktura.KreatorBazyDanych.Obiekty
{
    public class BazaDanych
    {
        private readonly string _nazwaSQLBazyModelu;
        private readonly ISerwerDanych _serwerDanych;
        private readonly List<Tabela> _tabele;

        public string NazwaSQLBazyModelu
        {
            get { return _nazwaSQLBazyModelu; }
        }

        public ISerwerDanych SerwerDanych
        {
            get { return _serwerDanych; }
        }

        public List<Tabela> Tabele
        {
            get { return _tabele; }
        }

        public Tabela this[string nazwaSQLTabeli]
        {
            get {
                // Both sides are lowercased, so the lookup is case-insensitive and the first
                // matching table wins; a null name throws here.
                nazwaSQLTabeli = nazwaSQLTabeli.ToLower(); 
                if (_tabele == null) return null; else
                foreach (Tabela tabela in _tabele) if (tabela.Nazwa.ToLower() == nazwaSQLTabeli) return tabela;return null;
            }
        }

        /// <summary>
        /// Codes from the DATA_TYPE column mapped to value types; a code not listed, such as 11,
        /// falls back to twLiczba in the constructor.
        /// </summary>
        private readonly Dictionary<int, TypWartosci> _mapowanieTypowWartosci = new Dictionary<int, TypWartosci>()
                                                                                    {
                                                                                        {5, TypWartosci.twLiczbaZmiennoprzecinkowa},
                                                                                        {3, TypWartosci.twLiczba},
                                                                                        {130, TypWartosci.twTekst},
                                                                                        {6, TypWartosci.twMoneta},
                                                                                        {7, TypWartosci.twData}
                                                                                    };   

        public BazaDanych(string nazwaSQLBazyModelu, ISerwerDanych serwerDanych)
        {
            _nazwaSQLBazyModelu = nazwaSQLBazyModelu;
            _serwerDanych = serwerDanych;
            _tabele = new List<Tabela>();
            DataTable TABLES;DataTable COLUMNS;
            // TABLES rows give TABLE_NAME, and COLUMNS rows give TABLE_NAME, COLUMN_NAME,
            // DATA_TYPE and IS_NULLABLE.
            serwerDanych.Instance.Struktura_Odczytaj(nazwaSQLBazyModelu, out TABLES, out COLUMNS);
            
            // If either result is null or empty, no tables are added and the list stays empty
            // rather than null.
            if (TABLES!=null && TABLES.Rows.Count>0)
                if (COLUMNS!=null && COLUMNS.Rows.Count > 0)

            foreach(DataRow tableRow in TABLES.Rows)
            {
               string nazwaTabeli=Conv.ToString(tableRow["TABLE_NAME"]);
               List<Kolumna>  kolumny=new List<Kolumna>();
               // Every column row is scanned for each table with an exact, case-sensitive name
               // match; for example, a row with DATA_TYPE 130 becomes a twTekst Kolumna.
               foreach(DataRow colRow in COLUMNS.Rows)
                   if (Conv.ToString(colRow["TABLE_NAME"]) == nazwaTabeli)
                   {
                       int typZBazy = Conv.ToInt32(colRow["DATA_TYPE"]);
                       TypWartosci typwartosci = _mapowanieTypowWartosci.ContainsKey(typZBazy)
                                           ? _mapowanieTypowWartosci[typZBazy]
                                           : TypWartosci.twLiczba;

                       Kolumna k = new Kolumna(Conv.ToString(colRow["COLUMN_NAME"]), typwartosci, Conv.ToBoolean(colRow["IS_NULLABLE"]));
                       kolumny.Add(k);
                   }
               
               Tabela tabela=new Tabela(nazwaTabeli, kolumny);
               _tabele.Add(tabela);
            }
            
         }

       

        public Tabela ZnajdzTabeleReferujaca(string nazwaSQLTabelReferencyjnej)
            {
                // The argument is lowercased but Contains compares exactly, so a match needs the
                // referenced list to hold that lowercase form; the first table found is returned,
                // else null.
                nazwaSQLTabelReferencyjnej = nazwaSQLTabelReferencyjnej.ToLower();
                foreach (Tabela tabela in _tabele)
                    if (tabela.ListaTabelReferencyjnych().Contains(nazwaSQLTabelReferencyjnej))
                        return tabela;
                return null;
            }
    }
}
