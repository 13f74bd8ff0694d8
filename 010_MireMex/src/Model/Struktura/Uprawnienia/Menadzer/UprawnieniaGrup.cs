/*
 * Loads a one-minute snapshot of model permissions from a data server. The constructor connects,
 * reads the dimension attribute identifiers by name, then builds one UprawnieniaGrupy per group
 * and fills in its measure read and write flags. Attribute-value permissions are not read here;
 * each group's UprawnieniaAtrybutowWymiaru fetches them on first lookup. Przedawnione reports when
 * the snapshot has outlived its minute, and the indexer returns a group's permissions or throws
 * for an unknown group.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Lib;
using MireMex.Model.Serwery;

namespace MireMex.Model.Struktura.Uprawnienia.Menadzer
{
    public class UprawnieniaGrup
    {
        readonly DateTime _wazneDo;
        readonly Dictionary<String, Int32> _identyfikatoryAtrybutowWymiaru;
        readonly Dictionary<String, UprawnieniaGrupy> _uprawnienia;

        #region Właściwości
        /// <summary>
        /// Właściwość zwracająca listę identyfikatorów atrybutów wymiarów
        /// </summary>
        public Dictionary<String, Int32> IdentyfikatoryAtrybutowWymiaru
        {
            get { return _identyfikatoryAtrybutowWymiaru; }
        }
        #endregion

        #region Indexers
        /// <summary>
        /// Uprawnienia grupy.
        /// </summary>
        /// <param name="nazwaGrupy">Nazwa grupy</param>
        /// <returns>Uprawnienia dla danej grupy.</returns>
        public UprawnieniaGrupy this[string nazwaGrupy]
        {
            get
            {
                // An unknown name throws, and so does every name when the connection failed and no
                // groups were loaded.
                if (!_uprawnienia.ContainsKey(nazwaGrupy))
                    throw new Exception("System uprawnień modelu nie posiada zdefiniowanej grupy o podanej nazwie: " + nazwaGrupy);

                return _uprawnienia[nazwaGrupy];
            }
        }
        #endregion

        #region Przedawnienie
        /// <summary>
        /// Właściwość informującą, czy dane uprawnień nadają się do użycia, czy już są przedawnione
        /// </summary>
        public bool Przedawnione
        {
            // Compares local time; for example, a snapshot built at 10:00:00 reports expired from
            // just after 10:01:00.
            get { return (System.DateTime.Now > _wazneDo); }
        }
        #endregion

        #region Konstruktor
        /// <summary>
        /// Konstruktor klasy UprawnieniaGrup. Odpowiada za załadowanie wszystkich potrzebnych uprawnień jak i wstępne przygotowanie zmiennych dynamicznych.
        /// </summary>
        public UprawnieniaGrup(ISerwerDanych serwerDanych, string nazwaSqlBazyDanych)
        {
            _wazneDo = System.DateTime.Now.AddMinutes(1);
            _identyfikatoryAtrybutowWymiaru = new Dictionary<string, Int32>();
            _uprawnienia = new Dictionary<string, UprawnieniaGrupy>();

            // Access servers connect by the database name and SQL Server by a fixed name; any
            // other server type never connects, leaving both dictionaries empty.
            bool polaczono = false;
            if (serwerDanych is Serwery.SerwerDanychMsAccess)
                polaczono = serwerDanych.Polaczony(nazwaSqlBazyDanych) || serwerDanych.Polacz(nazwaSqlBazyDanych);
            else
                if (serwerDanych is Serwery.SerwerDanychMsSQL)
                    polaczono = serwerDanych.Polaczony("MireMex") || serwerDanych.Polacz("MireMex");

            if (polaczono)
            {
                DataTable tabela = serwerDanych.Instance.UprawnieniaModelu_PobierzAtrybutyWymiarow(nazwaSqlBazyDanych);
                if (tabela != null)
                {
                    foreach (DataRow wiersz in tabela.Rows)
                        _identyfikatoryAtrybutowWymiaru.Add(Conv.ToString(wiersz["nazwa"]), Conv.ToInt32(wiersz["id"]));
                }

                tabela = serwerDanych.Instance.UprawnieniaModelu_PobierzGrupy(nazwaSqlBazyDanych);
                if (tabela != null)
                {
                    foreach (DataRow wiersz in tabela.Rows)
                    {
                        UprawnieniaGrupy ug = new UprawnieniaGrupy(serwerDanych, nazwaSqlBazyDanych, Conv.ToString(wiersz["nazwa"]));
                        DataTable tabela2 = serwerDanych.Instance.UprawnieniaModelu_PobierzUprawnieniaDoMiar(nazwaSqlBazyDanych, Conv.ToString(wiersz["nazwa"]));
                        if (tabela2 != null)
                        {
                            foreach (DataRow wiersz2 in tabela2.Rows)
                                ug.UprawnieniaMiar[Conv.ToString(wiersz2["miara"])].UstalWartosci(Conv.ToInt32(wiersz2["odczyt"]) == 1, Conv.ToInt32(wiersz2["zapis"]) == 1);
                        }
                        // A repeated group name throws here, after its measure rows have already
                        // been read.
                        _uprawnienia.Add(Conv.ToString(wiersz["nazwa"]), ug);
                    }
                }
            }
        }
        #endregion
    }
}
