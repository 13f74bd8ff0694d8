using System;
using System.Collections.Generic;
using System.Security.Principal;
using System.Data;
using System.Windows.Forms;
using Lib;
using MireMex.Model.Serwery;

namespace MireMex.Model.Struktura.Uprawnienia.Menadzer
{
    public class MenadzerAutentykacji
    {
        private static MenadzerAutentykacji instance;
        /// <summary>
        /// Keyed by server, then by model database name. Each pair holds at most one signed-in
        /// user.
        /// </summary>
        private Dictionary<ISerwerDanych, Dictionary<String, AutentykacjaUzytkownik>> autentykacje;
        private string lastError = null;
        /// <summary>
        /// Zmienna przechowująca informacje o ewentualnym błędzie wystąpiönym podczas autentykacji 
        /// </summary>
        public string LastError { get { return lastError; } }
        /// <summary>
        /// Referencja do unikalnej instancji menadżera autentykacji - (property realizuje wzorzec "singleton")
        /// </summary>
        public static MenadzerAutentykacji Instance
        {
            get
            {
                if (instance == null)
                    instance = new MenadzerAutentykacji();
                return instance;
            }
        }

        #region Konstruktor singletona menadżera autentykacji
        private MenadzerAutentykacji()
        {
            autentykacje = new Dictionary<ISerwerDanych, Dictionary<String, AutentykacjaUzytkownik>>();
        }
        #endregion

        #region Metody prywatne - autoryzacja użytkownika na serwerach danych
        /// <summary>
        /// Prywatna metoda znajdująca użytkownika o odpowiedniej grupie z bazy modelu na serwerze
        /// </summary>
        private AutentykacjaUzytkownik ZnajdzUzytkownika(ISerwerDanych _serwerDanych, String _nazwaSQLBazyModelu, DataRow row)
        {
            // The row must contain grupaId, grupaTyp, grupaNazwa, id, imie, nazwisko, login and
            // haslo. The grupaTyp number is cast directly to TypGrupy.
            AutentykacjaGrupa grupa = new AutentykacjaGrupa(Conv.ToInt32(row["grupaId"]), (TypGrupy)Conv.ToInt32(row["grupaTyp"]), Conv.ToString(row["grupaNazwa"]));
            AutentykacjaUzytkownik uzytkownik = new AutentykacjaUzytkownik(Conv.ToInt32(row["id"]), Conv.ToString(row["imie"]), Conv.ToString(row["nazwisko"]), Conv.ToString(row["login"]), Conv.ToString(row["haslo"]), grupa);

            if (!autentykacje.ContainsKey(_serwerDanych))
                autentykacje.Add(_serwerDanych, new Dictionary<string, AutentykacjaUzytkownik>());

            if (!autentykacje[_serwerDanych].ContainsKey(_nazwaSQLBazyModelu))
                autentykacje[_serwerDanych].Remove(_nazwaSQLBazyModelu);

            autentykacje[_serwerDanych].Add(_nazwaSQLBazyModelu, uzytkownik);
            return uzytkownik;

        }
        #endregion

        /// <summary>
        /// Metoda autentykujaca użytkownika na określonym serwerze dla określonej bazy modelu
        /// </summary>
        /// <param name="_serwerDanych">Serwer danych na którym ma zostać przeprowadzona autoryzacja</param>
        /// <param name="_nazwaSQLBazyModelu">Nazwa bazy danych na serwerze danych w której zapisane są uprawnienia użytkowników dostępnych w systemie</param>
        /// <returns>Zwraca obiekt klasy AutentykacjaUzytkownik</returns>
        public AutentykacjaUzytkownik PobierzUzytkownika(ISerwerDanych _serwerDanych, String _nazwaSQLBazyModelu)
        {
            // czyścimy obsługę błędów z poprzednich prób autentykacji
            lastError = null;

            // na poczatek szukamy po innych serwerach czy nie ma autentykacji dla nich takiej samej
            foreach (ISerwerDanych serwer in autentykacje.Keys)
            {
                // A cached user is reused for any stored server for which Porownaj returns true,
                // even if it is a different key object. In that case no connection or dialog
                // happens.
                if (serwer.Porownaj(_serwerDanych) && autentykacje[serwer].ContainsKey(_nazwaSQLBazyModelu))
                    return autentykacje[serwer][_nazwaSQLBazyModelu];
            }

            // jeżeli nie ma serwera w słowniku słowników lub użytkownik nie jest dopisany do uprawnionych użytkowników bazy danych
            if ((!autentykacje.ContainsKey(_serwerDanych) || !autentykacje[_serwerDanych].ContainsKey(_nazwaSQLBazyModelu) || autentykacje[_serwerDanych][_nazwaSQLBazyModelu] == null))
            {
                // An Access server connects to the model database itself, while an SQL server
                // connects to the "MireMex" database. Polacz runs only when Polaczony
                // returns false.
                if ((_serwerDanych is SerwerDanychMsAccess && (_serwerDanych.Polaczony(_nazwaSQLBazyModelu) || _serwerDanych.Polacz(_nazwaSQLBazyModelu))) ||
                    (_serwerDanych is SerwerDanychMsSQL && (_serwerDanych.Polaczony("MireMex") || _serwerDanych.Polacz("MireMex"))))
                {

                    String nazwa = WindowsIdentity.GetCurrent().Name;
                    if (nazwa != null)
                    {
                        // First try: the Windows account name in lower case, with an empty
                        // password.
                        DataRow row = _serwerDanych.Instance.UprawnieniaModelu_PobierzUzytkownika(_nazwaSQLBazyModelu, nazwa.ToLower(), "");
                        if (row != null)
                            return ZnajdzUzytkownika(_serwerDanych, _nazwaSQLBazyModelu, row);
                    }

                    // jeżeli nie ma użytkownika odpowiadającego zalogowanemu w oknie uwierzytelnienia - należy zapytać się użytkownika o login i hasło - jak będzie potrzeba
                    global::Serwery.InputLoginIHaslo okno = new global::Serwery.InputLoginIHaslo();
                    okno.Text += " \"" + _serwerDanych.NazwaSerwera + "\", model \"" + _nazwaSQLBazyModelu + "\"";
                    // The dialog reopens after every failed login. Only closing it with a result
                    // other than OK ends the loop.
                    while (okno.ShowDialog() == DialogResult.OK)
                    {
                        DataRow row = _serwerDanych.Instance.UprawnieniaModelu_PobierzUzytkownika(_nazwaSQLBazyModelu, okno.Login, okno.Haslo);
                        if (row != null)
                            return ZnajdzUzytkownika(_serwerDanych, _nazwaSQLBazyModelu, row);
                    }
                    // Reached only when the user cancels the dialog. A failed lookup never sets
                    // this on its own.
                    lastError = "Użytkownik nie podał loginu oraz hasła";
                    return null;
                }
                // Set when neither the existing connection nor a new connection attempt succeeds.
                lastError = "Nie udało się nawiązać połączenia z serwerem \"" + _serwerDanych.NazwaSerwera + "\"";
                return null;
            }
            // jezeli taki serwer istnieje - lub jest polaczony i jezeli jest uzytkownik na nim i jest autoryzacja ok - zwróc go
            else
                return autentykacje[_serwerDanych][_nazwaSQLBazyModelu];
        }

        /// <summary>
        /// Replaces the cache, so the next PobierzUzytkownika checks the Windows account again and
        /// may show the dialog.
        /// </summary>
        internal void WyczyscUzytkownikow()
        {
            autentykacje = new Dictionary<ISerwerDanych, Dictionary<string, AutentykacjaUzytkownik>>();
        }
    }
}
