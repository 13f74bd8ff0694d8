/*
 * Data-manager contract whose methods return integer identifiers, DataTable or DataRow sets, or
 * bool flags, grouped by name prefixes such as WymiaryWspolne_, AtrybutWymiaruWspolnego_ and
 * UprawnieniaModelu_. Most methods take the target SQL database name as a string on each call. Its
 * SerwerDanych property returns the local ISerwerDanych, whose Instance property returns an
 * IMenadzerDanych, so the server and the manager can reach each other.
 */
using System.Collections.Generic;
using System.Data;
using Serwery;
using MireMex.Model.Zrodla;
using MireMex.Model.Struktura;

namespace MireMex.Model.Serwery
{
    public interface IMenadzerDanych
    {
        /// <summary>
        /// This resolves to MireMex.Model.Serwery.ISerwerDanych, not the global Serwery one,
        /// because the enclosing namespace is searched before the using directives.
        /// </summary>
        ISerwerDanych SerwerDanych { get; }

        /// <summary>
        /// Takes the value as a string together with its TypWartosci member, a parent attribute
        /// name and int id, and three bool switches, and returns an int.
        /// </summary>
        int PobierzIdentyfikatorPozycjiAtrybutuWymiaru(bool musiIstniec, string nazwaSQLBazyModelu, string nazwaSQL, string wartosc, TypWartosci typWartosci, string nazwaAtrybutuNadrzednego, int identyfikatorAtrybutuNadrzednego, bool wymiarWspolny, bool modelPosiadaKontroleUprawnien);
        int PobierzIdentyfikatorObiektuModeluBiznesowego(Model model, string wartoscObiektuModeluBiznesowego, bool tylkoJesliNajnizszyWHierarchii);
        List<int> PobierzIdentyfikatoryTabeli(Model model, string nazwaTabeli);
        bool CzyObiektDanychIstnieje(string nazwaBazyDanych, string nazwaTabeli);

        bool UsunDanePowiazane(Model model, Dictionary<string, int> listaIdentyfikatorow);
        void PoprawAktualnoscWymiaruWersja(string nazwaSQLBazyModelu, Dictionary<string, int> identyfikatoryAtrybutowPowiazanych);
        /// <summary>
        /// Pairs with OdczytywanieDanych_OdczytajWiersz: both locate a row by the same model and
        /// attribute-to-int dictionary, whose keys cannot repeat. The write passes several measure
        /// values in one Measure-to-object map and returns bool; the read returns a single measure
        /// as object, which the caller must cast.
        /// </summary>
        bool ZapisywanieDanych_ZapiszWiersz(Model model, Dictionary<AtrybutWymiaru, int> atrybutyWymiarow, int identyfikatorObiektuModelu, Dictionary<Measure, object> miary);
        object OdczytywanieDanych_OdczytajWiersz(Model model, Dictionary<AtrybutWymiaru, int> atrybutyWymiarow, int identyfikatorModelu, Measure miara);

        System.Data.DataTable PobierzModel(int modelID);
        int ZapiszModel(Model model);
        bool UsunModel(Model model);
        /// <summary>
        /// Takes an ISerwerDanych argument of its own, separate from the SerwerDanych property, so
        /// the server can differ from the one this manager exposes.
        /// </summary>
        List<ModelInfo> PobierzListeModeli(ISerwerDanych serwerDanych);
        bool NazwaModeluUnikalna(string nazwaSQL, int wykluczonyModelId);

        int ZapiszProjektImportu(int id, int modelId, string nazwa, string opis, string katalog, string dane);
        DataTable PobierzListeProjektowImportu(int modelId);
        DataRow PobierzDaneProjektuImportu(int projektImportuId);
        void UsunProjektImportu(int projektImportuId);

        Dictionary<string, int> WymiaryWspolne_PobierzDotychczasoweIdentyfikatory();
        void WymiaryWspolne_AktualizujBlokadeWymiarow(int oldID, int newID);
        void WymiaryWspolne_WyczyscDaneWymiarowWspolnych();
        int WymiaryWspolne_ZapiszDaneWymiaruWspolnego(Wymiar w);
        DataTable WymiaryWspolne_PobierzListeAtrybutowWymiarow();
        DataTable WymiaryWspolne_PobierzListeWymiarow();

        void AtrybutWymiaruWspolnego_UsunTabele(AtrybutWymiaru atrybutWymiaru);
        void AtrybutWymiaruWspolnego_UtworzTabele(AtrybutWymiaru atrybutWymiaru);
        void AtrybutWymiaruWspolnego_ZapiszDane(int wspolnyWymiarId, AtrybutWymiaru atrybutWymiaru);
        /// <summary>
        /// These AtrybutWymiaruWspolnego_ value methods take the value type as a string rather than
        /// TypWartosci, so callers convert the enum themselves.
        /// </summary>
        int AtrybutWymiaruWspolnego_CzyWartoscIstnieje(string nazwaSQLAtrybutuWymiaru, string typWartosci, string wartosc, string nazwaSQLAtrybutuWymiaruNadrzednego, int identyfikatorAtrybutuWymiaruNadrzednego);
        int AtrybutWymiaruWspolnego_DodajWartosc(string nazwaSQLAtrybutuWymiaru, string typWartosci, string wartosc, string nazwaSQLAtrybutuWymiaruNadrzednego, int identyfikatorAtrybutuWymiaruNadrzednego);
        /// <summary>
        /// Differs from DodajWartosc by also taking a caller-supplied identifier and a sort-order
        /// int.
        /// </summary>
        int AtrybutWymiaruWspolnego_DodajWartoscWymiaruCzasu(string nazwaSQLAtrybutuWymiaru, string typWartosci, int identyfikator, string wartosc, string nazwaSQLAtrybutuWymiaruNadrzednego, int identyfikatorAtrybutuWymiaruNadrzednego, int kolejnoscSortowania);
        int AtrybutWymiaruWspolnego_EdytujWartosc(string nazwaSQLAtrybutuWymiaru, string typWartosci, int identyfikator, string wartosc, string nazwaSQLAtrybutuWymiaruNadrzednego, int identyfikatorAtrybutuWymiaruNadrzednego);
        /// <summary>
        /// The result is a Dictionary keyed by int, so each identifier appears at most once.
        /// </summary>
        Dictionary<int, string> AtrybutWymiaruWspolnego_PobierzWartosci(string nazwaSQLAtrybutuWymiaru, string nazwaSQLAtrybutuWymiaruNadrzednego, int identyfikatorAtrybutuWymiaruNadrzednego);

        DataTable AtrybutWymiaru_PobierzWartosci(string nazwaSQLBazy, string nazwaSQLAtrybutuWymiaru, bool atrybutWymiaruWspolnego);
        DataTable ModelBiznesowy_PobierzWartosci(string nazwaSQLBazy);

        void AtrybutWymiaruWspolnego_UsunWartosci(string nazwaSQLAtrybutuWymiaru, int identyfikator, string nazwaSQLAtrybutuWymiaruNadrzednego, int identyfikatorAtrybutuWymiaruNadrzednego);

        DataTable UprawnieniaModelu_PobierzGrupy(string nazwaSQLBazyModelu);
        DataTable UprawnieniaModelu_PobierzAtrybutyWymiarow(string nazwaSQLBazyModelu);
        DataTable UprawnieniaModelu_PobierzUzytkownikow(string nazwaSQLBazyModelu);
        DataRow UprawnieniaModelu_PobierzUzytkownika(string nazwaSQLBazyModelu, string login, string haslo);
        DataTable UprawnieniaModelu_PobierzUprawnieniaDoAtrybutuWymiaru(string nazwaSQLBazyModelu, string nazwaGrupy, string nazwaSQLAtrybutuWymiaru);
        DataTable UprawnieniaModelu_PobierzUprawnieniaDoMiar(string nazwaSQLBazyModelu, string nazwaGrupy);

        bool UprawnieniaModelu_PublikujTabeleUprawnien(string nazwaSQLBazyModelu);
        bool UprawnieniaModelu_WyczyscTabeleUprawnien(string nazwaSQLBazyModelu);
        bool UprawnieniaModelu_UsunTabeleUprawnien(string nazwaSQLBazyModelu);
        int UprawnieniaModelu_PublikujAtrybutWymiaru(string nazwaSQLBazyModelu, string nazwaSQLAtrybutuWymiaru);
        /// <summary>
        /// The group type is a plain int, so a TypGrupy member (BrakDostepu 0, Normalny 1,
        /// Architekt 2) must be cast, and the signature implies no range check.
        /// </summary>
        int UprawnieniaModelu_PublikujGrupe(string nazwaSQLBazyModelu, string nazwaGrupy, int typGrupy);
        int UprawnieniaModelu_PublikujMiare(string nazwaSQLBazyModelu, string nazwaMiary);
        int UprawnieniaModelu_PublikujUzytkownika(string nazwaSQLBazyModelu, int grupaId, string imie, string nazwisko, string login, string haslo);
        /// <summary>
        /// The group, attribute, value and measure arguments are ints, the same type the earlier
        /// Publikuj methods return.
        /// </summary>
        int UprawnieniaModelu_PublikujUprawnienieDoAtrybutuWymiaru(string nazwaSQLBazyModelu, int grupaId, int atrybutWymiaruId, int wartoscId);
        int UprawnieniaModelu_PublikujUprawnienieDoMiary(string nazwaSQLBazyModelu, int grupaId, int miaraId, bool odczyt, bool zapis);

        DataTable PrzygotujTabeleDoceloweImportuFK(string nazwaBazyDanych, string nazwaTabeliObroty, string nazwaTabeliTransakcje);
        void UsunBazeDanychImportuFK(string nazwaBazyDanych);

        /// <summary>
        /// Returns two tables through out parameters; any normal return must assign both, so
        /// callers need not initialise them first.
        /// </summary>
        void Struktura_Odczytaj(string nazwaSQLBazyModelu, out DataTable dtTabele, out DataTable dtKolumny);
    }
}
