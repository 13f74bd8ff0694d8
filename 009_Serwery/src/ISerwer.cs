using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.Odbc;

using Microsoft.AnalysisServices.AdomdClient;

namespace Serwery {
    /// <summary>
    /// Publiczne właściwości i metody wszystkich serwerów.
    /// </summary>
    public interface ISerwer {
        String NazwaSerwera { get; set; }
        void Aktualizuj(ISerwer serwer);
        /// <summary>
        /// True when the settings of both servers match. SerwerKostekLocalCube compares only the
        /// location.
        /// </summary>
        Boolean Porownaj(ISerwer serwer);
        ISerwer Klonuj();
        /// <summary>
        /// Must be callable when no connection is open; SerwerKostekLocalCube then simply returns.
        /// </summary>
        void Rozlacz();
    }

    /// <summary>
    /// Publiczne właściwości i metody serwerów danych.
    /// </summary>
    public interface ISerwerDanych : ISerwer {
        /// <summary>
        /// Sprawdza czy połączenie z serwerem o zadanej nazwie bazy jest możliwe.
        /// </summary>
        /// <returns>Zwraca true jeżeli połączenie zostało nawiązane.</returns>
        bool TestujPolaczenie();

        /// <summary>
        /// Sprawdza czy połączenie z serwerem o zadanej nazwie bazy jest możliwe.
        /// </summary>
        /// <returns>Zwraca true jeżeli połączenie zostało nawiązane.</returns>
        bool TestujPolaczenie(string bazaDanych);


        /// <summary>
        /// Otwiera połączenie dla zadanej bazy danych.
        /// </summary>
        /// <param name="bazaDanych">Nazwa bazy, z którą ma nawiązac ponownie połączenie.</param>
        /// <returns>Zwraca true jeżeli połączenie zostało nawiązane.</returns>
        bool Polacz(string bazaDanych);
        /// <summary>
        /// Sprawdza status połączenia dla bazy podanej w parametrze.
        /// </summary>
        /// <returns>Zwraca True gdy jest połączenie z serwerem i dla zadanej bazy.</returns>
        bool Polaczony(string bazaDanych);

        /// <summary>
        /// Wykonuje zapytanie typu ExecuteNonQuery.
        /// </summary>
        /// <param name="commandSQL">Treść zapytania w SQL.</param>
        /// <returns>Zwraca ilość rekordów zmienionych przez zapytanie.</returns>
        int ExecuteNonQuery(string commandSQL);
        /// <summary>
        /// Wykonuje zapytanie typu ExecuteScalar.
        /// </summary>
        /// <param name="commandSQL">Treść zapytania w SQL.</param>
        /// <returns>Zwraca wynik zapytania.</returns>
        object ExecuteScalar(string commandSQL);

        DataSet ExecuteQuery(string commandSQL);
        DataTable ExecuteQueryTable(string commandSQL);

        /// <summary>
        /// Sprawdza czy serwer będzie wyświetlał komunikaty o błędach pochodzących od serwera danych.
        /// </summary>
        /// <returns>Zwraca true gdy taka opcja jest aktywna.</returns>
        bool WyswietlajBledySQL();
    }

    /// <summary>
    /// Publiczne właściwości i metody serwerów kostki.
    /// </summary>
    public interface ISerwerKostek : ISerwer
    {
        /// <summary>
        /// Null while no connection is open, and again after Rozlacz.
        /// </summary>
        AdomdConnection Connection { get; }
        /// <summary>
        /// In SerwerKostekLocalCube this is empty rather than null when no error is recorded, and
        /// it is reset by each Execute call.
        /// </summary>
        string OpisOstatniegoBledu { get; }
        bool TestujPolaczenie();
        /// <summary>
        /// SerwerKostekLocalCube returns true at once when it is already connected, without
        /// switching catalogue.
        /// </summary>
        bool Polacz(string nazwaHurtowni, bool plikLokalnyMusiIstniec, bool robRevert);
        bool Polacz(string nazwaHurtowni, bool plikLokalnyMusiIstniec);
        bool Polacz(string nazwaHurtowni);
        bool Polacz();
        bool Polaczony();
        void Rozlacz(bool robRevert);
        /// <summary>
        /// Returns success as a bool, while ISerwerDanych.ExecuteNonQuery returns an int with the
        /// same parameter list. A class implementing both interfaces therefore needs an explicit
        /// implementation for one of them.
        /// </summary>
        bool ExecuteNonQuery(string commandXML);
        /// <summary>
        /// A failed query returns the exception message instead of throwing.
        /// </summary>
        Object ExecuteScalar(string commandMDX);
    }

    /// <summary>
    /// Typ autoryzacji SQL
    /// </summary>
    [Serializable]
    public enum TypAutoryzacjiSQL {
        /// <summary>
        /// Autoryzacja za pomocą serwera SQL
        /// </summary>
        taAutoryzacjaSQL = 1,
        /// <summary>
        /// Autoryzacja windows
        /// </summary>
        taAutoryzacjaWidows = 2,
        /// <summary>
        /// W chwili tworzenia nowego panelu pytaj o metode autoryzacji
        /// </summary>
        taAutoryzacjaZPytaniem = 3
    }
    /// <summary>
    /// Typ autoryzacji OLAP
    /// </summary>
    [Serializable]
    public enum TypAutoryzacjiOLAP
    {
        /// <summary>
        /// Autoryzacja windows
        /// </summary>
        taAutoryzacjaWidows = 1,
        /// <summary>
        /// Inny użytkownik
        /// </summary>
        taInnyUzytkownik = 2,
        /// <summary>
        /// W chwili tworzenia nowego panelu pytaj o metode autoryzacji
        /// </summary>
        taAutoryzacjaZPytaniem = 3
    }

    /// <summary>
    /// Typ serwera danych (MsSQL, Access).
    /// </summary>
    public enum TypSerweraDanych {
        /// <summary>
        /// No explicit values, so MsSQL is 0 and is the default of an unset field.
        /// </summary>
        MsSQL,
        Access
    }

    /// <summary>
    /// Typ serwera kostek (AnalysisSErvices, LocalCube).
    /// </summary>
    public enum TypSerweraKostek {
        /// <summary>
        /// AnalysisServices is 0 and so is the default; LocalCube is 1.
        /// </summary>
        AnalysisServices,
        LocalCube
    }
}
