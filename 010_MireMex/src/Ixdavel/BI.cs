/*
 * Reads or writes one measure value in a data model, called over COM with a source name, a measure
 * name, a business-model object and up to 30 argument pairs. Arguments that arrive as COM objects
 * are resolved through the connector, and each name is checked against buffered model data. When
 * the model uses permission control, the user and group permissions are loaded. The UPDATE, SELECT
 * and trigger-check queries are then built by the class's other methods. A value is written only
 * when the arguments address every dimension attribute, using UPDATE if a write trigger exists and
 * INSERT if not, after which the affected buffer entries are cleared; in all other cases the
 * SELECT result is returned, and errors are returned as values from ZMIARA_ZwrocBlad rather than
 * thrown.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Text;
using MireMex.Managers;
using MireMex.Model.Struktura.Uprawnienia.Menadzer;
using System.Threading;
using System.Security.Cryptography;
using Licencja;
using Lib;
using Serwery;
using System.Runtime.InteropServices;
using MireMex;
using System.Windows.Forms;


namespace Ixdavel
{
  [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual), Guid("2DC74D47-5BD7-4eb1-8339-9BF32C6CEB4F")]
  public partial class BI
  {
    const string SEPERATOR_KOLEKCJI = ">";
    static char separator_parametrow_formuly;
    /// <summary>
    /// Static, so one list is shared by every BI instance in the process.
    /// </summary>
    static List<string> listaFunkcji;
    static ParameterizedThreadStart ay;

    /// <summary>
    /// Argument pairs are read positionally: a wN slot with a matching oN is an attribute name with
    /// its value, and a wN slot with no oN is the value to write. Scanning stops at the first empty
    /// wN, so pairs after a gap are ignored.
    /// </summary>
    public object ZMIARA([Optional] object zrodlo, object miara, object model_biznesowy, [Optional] object w1, [Optional] object o1,
                                                                               [Optional] object w2, [Optional] object o2,
                                                                               [Optional] object w3, [Optional] object o3,
                                                                               [Optional] object w4, [Optional] object o4,
                                                                               [Optional] object w5, [Optional] object o5,
                                                                               [Optional] object w6, [Optional] object o6,
                                                                               [Optional] object w7, [Optional] object o7,
                                                                               [Optional] object w8, [Optional] object o8,
                                                                               [Optional] object w9, [Optional] object o9,
                                                                               [Optional] object w10, [Optional] object o10,
                                                                               [Optional] object w11, [Optional] object o11,
                                                                               [Optional] object w12, [Optional] object o12,
                                                                               [Optional] object w13, [Optional] object o13,
                                                                               [Optional] object w14, [Optional] object o14,
                                                                               [Optional] object w15, [Optional] object o15,
                                                                               [Optional] object w16, [Optional] object o16,
                                                                               [Optional] object w17, [Optional] object o17,
                                                                               [Optional] object w18, [Optional] object o18,
                                                                               [Optional] object w19, [Optional] object o19,
                                                                               [Optional] object w20, [Optional] object o20,
                                                                               [Optional] object w21, [Optional] object o21,
                                                                               [Optional] object w22, [Optional] object o22,
                                                                               [Optional] object w23, [Optional] object o23,
                                                                               [Optional] object w24, [Optional] object o24,
                                                                               [Optional] object w25, [Optional] object o25,
                                                                               [Optional] object w26, [Optional] object o26,
                                                                               [Optional] object w27, [Optional] object o27,
                                                                               [Optional] object w28, [Optional] object o28,
                                                                               [Optional] object w29, [Optional] object o29,
                                                                               [Optional] object w30, [Optional] object o30)
    {
      // This exit comes before the licence check, so while the flag is set every call returns null
      // without touching the server.
      if (NIE_PRZELICZAJ_NICZEGO) return null;
      // ZMIARA_ZwrocBlad turns the localized message into the return value, so the caller gets the
      // error in place of a number.
      if (!Licencja.MenadzerLicencji.Instance.Licencja.FeatureFunkcjaZMIARA) return ZMIARA_ZwrocBlad(Lang.GetMsg("FunkcjaNiedostepna"));

      //ustalenie nazwy zrodla danych
      if (zrodlo == null || zrodlo.ToString().Trim() == "") return ZMIARA_ZwrocBlad(Lang.GetMsg("NiePodanoNazwyZrodla"));
      // "__ComObject" is the runtime type name of a COM wrapper. Such an argument is turned into
      // its value through the connector and checked for blank again, because the resolved value
      // may be empty.
      if (zrodlo.GetType().Name == "__ComObject")
      {
        // After this call zrodlo holds the resolved value rather than the COM object, and
        // everything below uses that value.
        zrodlo = ModulStartowy.Connector.PodajWartoscParametru(zrodlo);
        if (zrodlo == null || zrodlo.ToString().Trim() == "") return ZMIARA_ZwrocBlad(Lang.GetMsg("NiePodanoNazwyZrodla"));
      }

      //ustalenie nazwy miary
      if (miara == null || miara.ToString().Trim() == "") return ZMIARA_ZwrocBlad(Lang.GetMsg("NiePodanoNazwyMiary"));
      // Same resolution as for the source name: a COM argument is replaced by its value and then
      // checked for blank again.
      if (miara.GetType().Name == "__ComObject")
      {
        miara = ModulStartowy.Connector.PodajWartoscParametru(miara);
        if (miara == null || miara.ToString().Trim() == "") return ZMIARA_ZwrocBlad(Lang.GetMsg("NiePodanoNazwyMiary"));
      }

      //ustalenie nazwy obiektu modelu biznesowego
      if (model_biznesowy.GetType().Name == "__ComObject")
      {
        // The resolved value replaces the COM object before the pipe handling below.
        model_biznesowy = ModulStartowy.Connector.PodajWartoscParametru(model_biznesowy);
      }

      string model_biznesowy_str = model_biznesowy.ToString();
      // Only the text after the last pipe is kept, so "A|B|C" becomes "C"; text without a pipe is
      // used unchanged.
      if (model_biznesowy_str.Contains("|"))
        model_biznesowy = model_biznesowy_str.Substring(model_biznesowy_str.LastIndexOf("|") + 1);

      // The source name selects the source model from configuration; that model supplies the
      // connection, server and catalog used by every later query.
      MireMex.Model.Zrodla.ZrodloModel zrodloModel = MireMex.Managers.MenadzerKonfiguracji.Instance.PobierzZrodloModelSkoroszytu(zrodlo.ToString());
      if (zrodloModel == null) return ZMIARA_ZwrocBlad(Lang.GetMsg("NieUdaloSieOdczytacModeluDlaPodanegoZrodla"));

      //posortuj otrzymane parametry atrybutów
      object[] listaAtrybutowValue = new object[] { w1, w2, w3, w4, w5, w6, w7, w8, w9, w10, w11, w12, w13, w14, w15, w16, w17, w18, w19, w20, w21, w22, w23, w24, w25, w26, w27, w28, w29, w30 };
      // The two arrays are index-aligned with w1..w30 and o1..o30, so slot i of each array
      // describes the same argument pair.
      object[] listaAtrybutowName = new object[] { o1, o2, o3, o4, o5, o6, o7, o8, o9, o10, o11, o12, o13, o14, o15, o16, o17, o18, o19, o20, o21, o22, o23, o24, o25, o26, o27, o28, o29, o30 };
      // Stays Missing.Value for a plain read and is set only by a w slot that has no partner,
      // which is what switches the method into write mode.
      object wartosc = Missing.Value;

      object blad;
      // RozbijHierarchie receives the arrays themselves, so any change it makes to them is seen by
      // the loops below. A non-null blad is returned to the caller unchanged.
      RozbijHierarchie(listaAtrybutowValue, listaAtrybutowName, out blad);
      if (blad != null) return blad;

      //odczytanie z serwera danych informacji o modelu z którego pochodzi badany raport
      MireMex.Ixdavel.Bufor.PozycjaBuforaModel daneModelu = MireMex.Ixdavel.Przeliczanie.Instance.Bufor.PobierzDaneModelu(zrodloModel);
      // Model data comes through the calculation buffer, so repeated calls for the same source can
      // reuse it.
      if (daneModelu == null) return ZMIARA_ZwrocBlad(Lang.GetMsg("NieUdaloSieOdczytacDanychModeluDlaPodanegoZrodla", zrodloModel.NazwaZrodla));

      //Sprawdzenie czy dana miara w modelu istnieje
      if (!daneModelu.ListaMiar.ContainsKey(miara.ToString().ToLower())) return ZMIARA_ZwrocBlad(Lang.GetMsg("ModelNieZawieraMiaryNazwa", miara));
      // Measure keys are looked up in lower case. A measure must exist in the model, and
      // calculated measures are rejected because they have no stored value to read or write here.
      if (daneModelu.ListaMiarKalkulowanych.ContainsKey(miara.ToString().ToLower())) return ZMIARA_ZwrocBlad(Lang.GetMsg("MiaraJestMiaraKalkulowana", miara));

      //sprawdzenie czy dany obiekt modelu biznesowego występuje
      if (!daneModelu.ModelBiznesowyNiewykorzystany)
        if (!daneModelu.ListaObiektowModeluBiznesowego.ContainsKey(Conv.ToString(model_biznesowy)))
          return ZMIARA_ZwrocBlad(Lang.GetMsg("ModelNieZawieraElementuModeluBiznesowegoONazwie", model_biznesowy));

      //określenie listy atrybutów występujących w przekazanej hierarchii
      bool czyAtrybutWersja = false;
      // Parallel to the argument slots; a slot stays null when it holds the value to write or lies
      // past the last argument.
      MireMex.Model.AtrybutWymiaru[] tabelaAtrybutowWymiaru = new MireMex.Model.AtrybutWymiaru[30];
      int iloscAtrybutow = 0;
      for (int iterator = 0; iterator < 30; iterator++)
      {
        // The first missing w ends the scan, so trailing optional arguments cost nothing.
        if (listaAtrybutowValue[iterator] == Missing.Value) break;
        if (listaAtrybutowValue[iterator] == Missing.Value) continue;

        // A value without a partner name is taken as the value to write; if several such slots
        // appear, the last one wins.
        if (listaAtrybutowName[iterator] == Missing.Value)
        {
          wartosc = listaAtrybutowValue[iterator].GetType().Name == "__ComObject" ? ModulStartowy.Connector.PodajWartoscParametru(listaAtrybutowValue[iterator]) : listaAtrybutowValue[iterator];
        }
        else
        {
          // The w entry is used as the attribute name, trimmed and lower-cased to match the
          // dictionary keys.
          string nazwa = (listaAtrybutowValue[iterator].GetType().Name == "__ComObject" ? ModulStartowy.Connector.PodajWartoscParametru(listaAtrybutowValue[iterator]).Trim().ToLower() : listaAtrybutowValue[iterator].ToString().Trim().ToLower());

          // "wersja" is accepted only for models with measure versioning, and passing it is
          // recorded because it changes the write condition further down.
          if (daneModelu.PosiadaWersjonowanieMiar && nazwa == "wersja")
          {
            czyAtrybutWersja = true;
            tabelaAtrybutowWymiaru[iterator] = daneModelu.ListaAtrybutowWymiaru["wersja"];
          }
          else
          {
            //sprawdzenie czy dany atrybut występuje 
            if (!daneModelu.ListaAtrybutowWymiaru.ContainsKey(nazwa)) return ZMIARA_ZwrocBlad(Lang.GetMsg("ModelNieZawieraAtrybutuWymiaruONazwie", nazwa));
            tabelaAtrybutowWymiaru[iterator] = daneModelu.ListaAtrybutowWymiaru[nazwa];
          }

          // Counts only named attributes; the write check compares this count with the model's
          // attribute count.
          iloscAtrybutow++;
        }
      }

      //utworzenie hierarchii atrybutów w postaci posortowanego rosnąco słownika
      List<MireMex.Model.AtrybutWymiaru> listaAtrybutowRosnaca = new List<MireMex.Model.AtrybutWymiaru>();
      // Builds a list in which an attribute is dropped when another given attribute is superior to
      // it, and an attribute that is superior to one already listed takes that one's place at the
      // end of the list.
      foreach (MireMex.Model.AtrybutWymiaru atrybutWymiaru in tabelaAtrybutowWymiaru)
      {
        MireMex.Model.AtrybutWymiaru aw = atrybutWymiaru;
        // The walk stops at the first null slot, including a slot that held the value to write.
        if (aw == null) break;

        // Attributes without a dimension are never added on their own.
        bool dodaj = aw.Wymiar != null;
        foreach (MireMex.Model.AtrybutWymiaru aw2 in listaAtrybutowRosnaca)
        {
          //jesli atrybut aw jest nadrzędny i znajduje się już w hierarchi, to należy umieścić go na samym dole
          if (aw.JestNadrzednymWzgledemAtrybutu(aw2))
          {
            // Removing inside the foreach is followed at once by break, so the enumerator is not
            // advanced after the list changes.
            listaAtrybutowRosnaca.Remove(aw2);
            listaAtrybutowRosnaca.Add(aw);
            dodaj = false;
            break;
          }
          else if (aw2.JestNadrzednymWzgledemAtrybutu(aw))
          {
            // A subordinate attribute adds nothing when its superior is already listed.
            dodaj = false;
            break;
          }
        }

        //jesli atrubut nie ma wymiaru oraz nie znajduje się już na liście w hierarchii
        if (dodaj) listaAtrybutowRosnaca.Add(aw);
      }

      //Autentykacja - sprawdzenie czy dany model/wymiary korzysta z modułu uprawnień oraz czy zalogowany użytkownik posiada uprawnienia do pracy z danym modelem
      //ustawienie grupy oraz uprawnienia grupy do przetwarzania miary
      MireMex.Model.Struktura.Uprawnienia.Menadzer.AutentykacjaUzytkownik uzytkownik = null;
      MireMex.Model.Struktura.Uprawnienia.Menadzer.UprawnieniaGrup uprawnieniaGrup = null;
      // Without permission control, uzytkownik and uprawnieniaGrup stay null, and the permission
      // checks below are skipped by the same flag.
      if (daneModelu.PosiadaKontroleUprawnien)
      {
        // The user is looked up for the source's data server and catalog.
        uzytkownik = MenadzerAutentykacji.Instance.PobierzUzytkownika(zrodloModel.SerwerDanych, zrodloModel.SerwerDanych_Katalog);
        if (uzytkownik == null)
        {
          // Returns the authentication manager's own error object when there is one, so the caller
          // sees the specific cause.
          if (MenadzerAutentykacji.Instance.LastError != null) return MenadzerAutentykacji.Instance.LastError;
          return ZMIARA_ZwrocBlad(Lang.GetMsg("BlednaAutentykacja"));
        }

        // Group permissions are keyed by group name and then by measure, as the write and read
        // checks below show.
        uprawnieniaGrup = MenadzerUprawnien.Instance.PobierzUprawnienia(zrodloModel.SerwerDanych, zrodloModel.SerwerDanych_Katalog);
      }

      //utworzenie zapytania UPDATE
      StringBuilder sbUPDATE = new StringBuilder();
      // The UPDATE text is built on every call, even for reads, and any error from building it
      // ends the call before a query runs.
      blad = UtworzZapytanieUPDATE(zrodloModel, daneModelu, miara,
        tabelaAtrybutowWymiaru, listaAtrybutowValue, listaAtrybutowName,
        uzytkownik, uprawnieniaGrup, listaAtrybutowRosnaca, model_biznesowy, wartosc, out sbUPDATE);
      if (blad != null) return blad;

      //utworzenie zapytania SELECT
      StringBuilder sb = new StringBuilder();
      StringBuilder sb_trigger = new StringBuilder();
      // Builds the read query and, in sb_trigger, a scalar query that answers whether a write
      // trigger exists; both texts also serve as buffer keys after a write.
      blad = UtworzZapytanieSELECT(zrodloModel, daneModelu, miara,
        tabelaAtrybutowWymiaru, listaAtrybutowValue, listaAtrybutowName,
        uzytkownik, uprawnieniaGrup, listaAtrybutowRosnaca, model_biznesowy, out sb, out sb_trigger);
      if (blad != null) return blad;


      //sprawdzenie czy podana została wartość
      if (wartosc != Missing.Value)
      {
        //próba modyfikacji danej źródłowej
        if (daneModelu.ListaAtrybutowWymiaru.Count == iloscAtrybutow
          || (daneModelu.ListaAtrybutowWymiaru.Count == iloscAtrybutow + 1 && !czyAtrybutWersja
              && daneModelu.ListaAtrybutowWymiaru.ContainsKey("wersja")))
        {
          // Writing is allowed only when every dimension attribute was given, or all but "wersja"
          // when the model has it and it was not passed. For example, with four attributes
          // including "wersja", three given without it pass because 4 == 3 + 1.
          if (daneModelu.PosiadaKontroleUprawnien && !uprawnieniaGrup[uzytkownik.Grupa.Nazwa].UprawnieniaMiar[daneModelu.ListaMiar[miara.ToString().ToLower()]].Zapis) 
            return ZMIARA_ZwrocBlad(Lang.GetMsg("BrakUprawnienDoZapisuTejMiary", miara.ToString()));

          // Conv.ToInt32 with a default of int.MinValue makes a null or non-numeric answer count
          // as no trigger, which leads to the INSERT path.
          object data = MireMex.Ixdavel.Przeliczanie.Instance.WykonajZapytanie(MireMex.Ixdavel.Bufor.PozycjaBufora.TypZapytania.SQL_IMMEDIATE_SCALAR, zrodloModel, sb_trigger.ToString());

          if (Conv.ToInt32(data, false, int.MinValue) == 1)
          { //istniej trigger zapisu danych

            // With a trigger present, the write goes through the prepared UPDATE and no INSERT is
            // built.
            MireMex.Ixdavel.Przeliczanie.Instance.WykonajZapytanieUpdate(zrodloModel, sbUPDATE.ToString());

            // @@rowcount reports the rows affected by the previous statement in the same session.
            object iloscZmienionych = MireMex.Ixdavel.Przeliczanie.Instance.WykonajZapytanie(MireMex.Ixdavel.Bufor.PozycjaBufora.TypZapytania.SQL_IMMEDIATE_SCALAR, zrodloModel, "select @@rowcount");
            // Zero changed rows on a versioned model is reported to the user as a message, and the
            // call still returns the written value.
            if (Conv.ToInt32(iloscZmienionych) == 0 && daneModelu.PosiadaWersjonowanieMiar)
              Lib.Komunikaty.ShowInfo("Nie udało się zapisanie danych - upewnij się, iż zapisujesz dane na poprawną (aktualną) wersję.");

          } //istnieje trigger zapisu danych

          else
          {//proba zapisu danej źródłowej

            // The full model is needed to walk every dimension, including dimensions the arguments
            // did not name.
            MireMex.Model.Model model = zrodloModel.PobierzModel();

            //---- wpisz dane do tabeli słownikowej wymiarów - w razie potrzeby ----

            Dictionary<string, int> tabelaIdentyfikatorowAktualizowanych = new Dictionary<string, int>();

            //sprawdzenie czy połączono z serwerem danych
            if (zrodloModel.SerwerDanych.Polaczony("MireMex") || zrodloModel.SerwerDanych.Polacz("MireMex"))
            {
              //przejscie po wszystkich wymiarach modelu
              foreach (MireMex.Model.Wymiar wymiar in model.Wymiary)
              {
                // int.MinValue marks that there is no parent yet when the top attribute of a
                // dimension is resolved.
                int identyfikatorWyzszy = int.MinValue;
                MireMex.Model.AtrybutWymiaru awPrzed = null;
                MireMex.Model.AtrybutWymiaru aw = wymiar.AtrybutWymiaru;
                // Walks each dimension from its top attribute down through AtrybutPodrzedny,
                // passing each level's id as the parent of the next.
                while(aw != null)
                {
                  //szukaj wartości w hierarchii obecnego wymiaru
                  string wartoscDlaWymiaru = null;
                  // If several slots name the same SQL column, the last match supplies the value;
                  // a level that nobody named is looked up with null.
                  for (int iterator = 0; iterator < 30; iterator++)
                  {
                    if (listaAtrybutowValue[iterator] == Missing.Value) break;
                    if (listaAtrybutowName[iterator] == Missing.Value) break;
                    //sprawdz czy nazwa atrybutu zgadza się z szukanym atrybutem
                    if (tabelaAtrybutowWymiaru[iterator].NazwaSQL == aw.NazwaSQL)
                      wartoscDlaWymiaru = ModulStartowy.Connector.PodajWartoscParametru(listaAtrybutowName[iterator]);
                  }

                  //odczyt wartości atrybutu wymiaru w bazie danych

                  int id = zrodloModel.SerwerDanych.Instance.PobierzIdentyfikatorPozycjiAtrybutuWymiaru(
                    aw.OgraniczWartosciDoZdefiniowanejListy,
                    zrodloModel.SerwerDanych_Katalog,
                    aw.NazwaSQL,
                    wartoscDlaWymiaru,
                    aw.TypWartosci,
                    awPrzed != null ? awPrzed.NazwaSQL : null, identyfikatorWyzszy,
                    aw.Wymiar.Wspolny, daneModelu.PosiadaKontroleUprawnien);
                  
                  // int.MinValue is the server's failure marker, and it aborts the write before
                  // any INSERT is run.
                  if (id == int.MinValue)
                    return ZMIARA_ZwrocBlad(Lang.GetMsg("DlaAtrybutuWymiaruONazwieNieUdaloSiePobracIndentyfikatoraWartosci", aw.Nazwa));

                  awPrzed = aw;
                  identyfikatorWyzszy = id;

                  //pobierz id danej wartości
                  if (aw.AtrybutPodrzedny == null)
                  {
                    // Only the lowest level's id is stored, keyed by its SQL name, for use by the
                    // INSERT builder.
                    tabelaIdentyfikatorowAktualizowanych.Add(aw.NazwaSQL, id);
                    break;
                  }
                  else aw = aw.AtrybutPodrzedny;
                }
              }
            }

            //---- ustaliobiektu modelu biznoesowego ----

            int idObiektuModeluBiznesowego = int.MinValue;
            // The business-model object id is resolved only for models that use it; otherwise it
            // stays int.MinValue.
            if (!model.ModelBiznesowyNiewykorzystywany)
            {
              //sprawdzenie czy połączono z serwerem danych
              if (model.SerwerDanych.Polaczony("MireMex") || model.SerwerDanych.Polacz("MireMex"))
              {
                // The final true argument is passed along with the model and the object name.
                idObiektuModeluBiznesowego = model.SerwerDanych.Instance.PobierzIdentyfikatorObiektuModeluBiznesowego(model, model_biznesowy.ToString(), true);
                if (idObiektuModeluBiznesowego == int.MinValue)
                  return ZMIARA_ZwrocBlad(Lang.GetMsg("DlaObiektuModeluBiznesowegoNieUdaloSiePobracIndentyfikatora", model_biznesowy));
              }
            }

            //---- utworzenie zapytania INSERT INTO ----

            Dictionary<string, int> tabelaIdentyfikatorowAktualizowanych2 = new Dictionary<string, int>();
            StringBuilder sb_insert = new StringBuilder();
            // Receives the leaf ids and the business-model id, plus a second, empty dictionary
            // that is later passed to the version update.
            blad = UtworzZapytanieINSERT(zrodloModel, daneModelu, miara,
              tabelaAtrybutowWymiaru, listaAtrybutowValue, listaAtrybutowName,
              uzytkownik, uprawnieniaGrup, listaAtrybutowRosnaca, wartosc, tabelaIdentyfikatorowAktualizowanych, tabelaIdentyfikatorowAktualizowanych2, idObiektuModeluBiznesowego,
              out sb_insert);
            if (blad != null) return blad;

            // Runs as an immediate non-query, so the INSERT is sent straight to the server.
            MireMex.Ixdavel.Przeliczanie.Instance.WykonajZapytanie(MireMex.Ixdavel.Bufor.PozycjaBufora.TypZapytania.SQL_IMMEDIATE_NONQUERY, zrodloModel, sb_insert.ToString());

            // On versioned models, the second dictionary from the INSERT step is passed on to
            // update the currency of version entries.
            if (daneModelu.PosiadaWersjonowanieMiar)
              MireMex.Model.MenadzerModelu.Instance.PoprawAktualnoscWymiaruWersja(zrodloModel.SerwerDanych, zrodloModel.SerwerDanych_Katalog, tabelaIdentyfikatorowAktualizowanych2);
          } //zapis danej źródłowej

          // Buffer entries are keyed by the MD5 of the connection string plus the query text, so
          // clearing both keys drops the cached SELECT and trigger answers from before the write.
          MireMex.Ixdavel.Przeliczanie.Instance.Bufor.WyczyscBufor(MireMex.Ixdavel.Przeliczanie.Instance.Bufor.GetMD5(zrodloModel.ConnectionString + sb.ToString()));
          MireMex.Ixdavel.Przeliczanie.Instance.Bufor.WyczyscBufor(MireMex.Ixdavel.Przeliczanie.Instance.Bufor.GetMD5(zrodloModel.ConnectionString + sb_trigger.ToString()));

          // Returns the written value as a double when it converts; text such as "abc" is returned
          // as it was given.
          try { return Convert.ToDouble(wartosc); }
          catch (FormatException) { return wartosc; }
          catch (InvalidCastException) { return wartosc; }
        }
        else
        {//komórka zawiera wartość zagregowaną - zapis niemożliwy
          // After the message, control falls through to the read below, so the cell still shows
          // the aggregated value.
          Lib.Komunikaty.ShowError(Lang.GetMsg("KomorkaZawieraWartoscZagregowana"));
        }
      } //wartosc != Missing.Value

      //próba odczytu danej - select from

      if (daneModelu.PosiadaKontroleUprawnien && !uprawnieniaGrup[uzytkownik.Grupa.Nazwa].UprawnieniaMiar[daneModelu.ListaMiar[miara.ToString().ToLower()]].Odczyt)
        return ZMIARA_ZwrocBlad(Lang.GetMsg("BrakUprawnienDoOdczytu", miara.ToString()));

      // The SQL query type goes through the buffer, so an identical query on the same connection
      // can be answered without another round trip.
      object dane = MireMex.Ixdavel.Przeliczanie.Instance.WykonajZapytanie(MireMex.Ixdavel.Bufor.PozycjaBufora.TypZapytania.SQL, zrodloModel, sb.ToString());
      // Null and DBNull are both reported as missing data or an error, never returned as an empty
      // value.
      if (dane == null || dane == DBNull.Value) return ZMIARA_ZwrocBlad(Lang.GetMsg("BrakDanychLubWystapilBlad"));
      return dane;
    }
  }
}
