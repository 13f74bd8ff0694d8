/*
 * Runs an iterative recalculation step of a consolidation for a workbook given by a file path and
 * a mapping key. For each set of dimension values, it writes the values into the mapped cells,
 * reads model data into the workbook and saves the listed sheets back to the model.
 * SprawdzPoprawnosc checks the preconditions and returns false with OpisBledu set. Wykonaj repeats
 * its own checks and throws an exception carrying the same description. Instances are created only
 * through Deserialize, because the constructor is private.
 */
using System;

using System.Collections.Generic;
using MireMex.Managers;
using MireMex.Model;
using System.IO;

namespace MireMex.Konsolidacja {
  class OperacjaPrzeliczanieIteracyjne : MultilangClass, IOperacja {
    /// <summary>
    /// Set once in the constructor; the cast throws if the action passed in is of another type.
    /// </summary>
    AkcjeKonsolidacji.Akcje.AkcjaPrzeliczanieIteracyjne akcja;
    /// <summary>
    /// Null means no error is recorded; every false result or exception sets it first.
    /// </summary>
    private string opisBledu;

    public string OpisBledu {
      get { return opisBledu; }
    }

    private OperacjaPrzeliczanieIteracyjne(AkcjeKonsolidacji.Akcja _akcja) {
      akcja = (AkcjeKonsolidacji.Akcje.AkcjaPrzeliczanieIteracyjne)_akcja;
      opisBledu = null;
    }

    /// <summary>
    /// Checks in order: the file exists, the workbook opens, a mapping with the key exists, the
    /// mapping points at the action's server and model, and a mapped cell uses the attribute's SQL
    /// name. Opening the workbook is a side effect that the method does not undo.
    /// </summary>
    public bool SprawdzPoprawnosc() {
      if (File.Exists(akcja.Lokalizacja)) {
        if (ModulStartowy.Connector.OpenWorkBookIfNotOpened(akcja.Lokalizacja, true)) {
          // Relies on the opened, or already open, workbook being the active one.
          object oWorkBook = ModulStartowy.Connector.GetActiveWorkBook();
          Model.DaneSkoroszytu.DaneSkoroszytu ds = Managers.MenadzerDanychSkoroszytu.Instance.Odczytaj(oWorkBook, true);

          Model.DaneSkoroszytu.ZmapowanyMireMex zmapowanyMireMex = ds.PobierzZmapowanyMireMex(akcja.UnikalnyKluczMapowania);
          if (zmapowanyMireMex != null) {

            if (akcja.LokalizacjaModelu.SerwerDanych.Porownaj(zmapowanyMireMex.SerwerDanych) && akcja.LokalizacjaModelu.IdentyfikatorModelu == zmapowanyMireMex.IdentyfikatorSwiataZmiennych) {

              bool bFound = false;
              // Only the starting attribute is checked here, not the parent attributes that
              // Wykonaj later walks.
              foreach (string sLokalizacja in zmapowanyMireMex.ListaAtrybutowWymiarow.Keys) if (zmapowanyMireMex.ListaAtrybutowWymiarow[sLokalizacja].NazwaSQLAtrybutuWymiaru == akcja.NazwaSQLAtrybutuWymiaru) { bFound = true; break; }
              if (bFound) {
                this.opisBledu = null;
                return true;

              } else {
                this.opisBledu = Lang("BrakAtrybutuWymiaruLubNieJestOnGlobalny", new object[] { akcja.NazwaSQLAtrybutuWymiaru });
                return false;
              }


            } else {
              this.opisBledu = Lang("MapowanieOPodanymKluczuNaInnyModel", new object[] { akcja.UnikalnyKluczMapowania });
              return false;
            }
          } else {
            this.opisBledu = Lang("BrakMapowaniaOPodanymUnikalnymKluczu", new object[] { akcja.UnikalnyKluczMapowania });
            return false;
          }

        } else {
          this.opisBledu = Lang("NieUdaloSieOtworzycSkoroszytuONazwie", new object[] { akcja.Lokalizacja });
          return false;
        }
      } else {
        this.opisBledu = Lang("NieZnalezionoSkoroszytuONazwie", new object[] { akcja.Lokalizacja });
        return false;
      }
    }

    /// <summary>
    /// Unlike SprawdzPoprawnosc, it does not compare the mapping's server and model with the
    /// action; it loads the model from the action's location and reports a mapping to another model
    /// when that model is not found.
    /// </summary>
    public void Wykonaj() {
      if (File.Exists(akcja.Lokalizacja)) {
        if (ModulStartowy.Connector.OpenWorkBookIfNotOpened(akcja.Lokalizacja, true)) {
          object oWorkBook = ModulStartowy.Connector.GetActiveWorkBook();
          if (oWorkBook == null) {
            this.opisBledu ="Nie udało się pobranie aktywnego skoroszytu (po otwarciu pliku z lokalizacji " + akcja.Lokalizacja + ")";
            throw new Exception(this.opisBledu);
          }
          Model.DaneSkoroszytu.DaneSkoroszytu ds = Managers.MenadzerDanychSkoroszytu.Instance.Odczytaj(oWorkBook, true);
          if (ds == null) {
            this.opisBledu = "Nie udało się odczytanie danych skoroszytu (po otwarciu pliku z lokalizacji " + akcja.Lokalizacja + ")";
            throw new Exception(this.opisBledu);
          }


          Model.DaneSkoroszytu.ZmapowanyMireMex zmapowanyMireMex = ds.PobierzZmapowanyMireMex(akcja.UnikalnyKluczMapowania);
          if (zmapowanyMireMex != null) {

            Model.Serwery.ISerwerDanych sd = Model.Serwery.DBTools.ExpandSerwerDanych(akcja.LokalizacjaModelu.SerwerDanych);
            Model.Model m = MenadzerModelu.Instance.PobierzModel(sd, akcja.LokalizacjaModelu.IdentyfikatorModelu);
            if (m != null) {
              AtrybutWymiaru atrybutWymiaru = m.ZnajdzAtrybutWymiaruPoNazwieSQL(akcja.NazwaSQLAtrybutuWymiaru);
              if (atrybutWymiaru != null) {
                // Each dictionary is one pass. Key 0 is the starting attribute, key 1 its parent,
                // and so on up the hierarchy.
                foreach (Dictionary<int, string> WartosciWymiarow in akcja.ListaWartosci) {
                  //najpierw zapisuję do arkusza formularza dane kolejnych wymiarów raportujących
                  int iNrWymiaruRaportujacego = 0;
                  AtrybutWymiaru atrybutWymiaruRaportujacego = atrybutWymiaru;
                  // With attributes A, then parent B, then parent C, and values {0:"x",1:"y"}, the
                  // cell for A gets "x" and the cell for B gets "y". The walk stops because key 2
                  // is missing. A gap in the keys ends the walk, and a level with no mapped cell
                  // is skipped but still advances the index.
                  while (atrybutWymiaruRaportujacego != null && WartosciWymiarow.ContainsKey(iNrWymiaruRaportujacego)) {
                    foreach (string sLokalizacja in zmapowanyMireMex.ListaAtrybutowWymiarow.Keys) {
                      if (zmapowanyMireMex.ListaAtrybutowWymiarow[sLokalizacja].NazwaSQLAtrybutuWymiaru == atrybutWymiaruRaportujacego.NazwaSQL) {
                        ModulStartowy.Connector.SetValue(oWorkBook, zmapowanyMireMex.ListaAtrybutowWymiarow[sLokalizacja].AdresKomorki, WartosciWymiarow[iNrWymiaruRaportujacego]);
                        break;
                      }
                    }
                    iNrWymiaruRaportujacego++;
                    atrybutWymiaruRaportujacego = atrybutWymiaruRaportujacego.AtrybutNadrzedny;
                  }

                  //następnie odczytuję dane z modelu
                  bool bOdczytaneDaneModeluPoprawnie = true;
                  bool bAktywneOstrzezenia = false;
                  // A fresh, empty parameter list is used on every pass.
                  Dictionary<string, string> ListaParametrowFormularza = new Dictionary<string, string>();
                  Dialogs.OdczytywanieDanych.WynikOdczytywaniaDanych wynik = new Dialogs.OdczytywanieDanych.WynikOdczytywaniaDanych(zmapowanyMireMex);
                  Dialogs.OdczytywanieDanych.OdczytajDaneModelu(null/*do okna statusu*/, ds, ListaParametrowFormularza, oWorkBook, zmapowanyMireMex, wynik);
                  bOdczytaneDaneModeluPoprawnie = bOdczytaneDaneModeluPoprawnie && wynik.OdczytZakonczonyPoprawnie;
                  bAktywneOstrzezenia = bAktywneOstrzezenia || wynik.OdczytZakonczonyZOstrzezeniem;

                  // A failed read aborts all remaining passes, while saves made in earlier passes
                  // stay in the model.
                  if (!bOdczytaneDaneModeluPoprawnie) {
                    this.opisBledu = "Nie udało się odczytać danych z modelu (nazwa świata zmiennych: " + zmapowanyMireMex.NazwaSwiataZmiennych + ", identyfikator: " + zmapowanyMireMex.IdentyfikatorSwiataZmiennych + ")";
                    throw new Exception(this.opisBledu);
                  }

                  foreach (string sNazwaArkusza in akcja.ListaZapisywanychArkuszy) {
                    object sheet = ModulStartowy.Connector.GetWorkSheetByName(oWorkBook, sNazwaArkusza);
                    // Sheets that are not found are skipped without an error.
                    if (sheet != null) {

                      bool bZapisZakonczonyPoprawnie = true;
                      Dialogs.ZapisywanieDanych.WynikZapisywaniaDanych wynikZapisuDoModelu = new Dialogs.ZapisywanieDanych.WynikZapisywaniaDanych(zmapowanyMireMex);
                      Dialogs.ZapisywanieDanych.ZapiszDaneModelu(null, null, oWorkBook, sheet, ds, zmapowanyMireMex, wynikZapisuDoModelu);

                      // A save counts as failed if even one cell is invalid or has a warning, so
                      // it is stricter than the read, which tolerates warnings.
                      bZapisZakonczonyPoprawnie = bZapisZakonczonyPoprawnie && wynikZapisuDoModelu.ZapisZakonczonyPoprawnie && wynikZapisuDoModelu.KomorkiNiepoprawne.Count == 0 && wynikZapisuDoModelu.KomorkiOstrzezenia.Count == 0;

                      if (!bZapisZakonczonyPoprawnie) {
                        this.opisBledu = "Nie udało się zapisać danych do modelu (nazwa świata zmiennych: " + zmapowanyMireMex.NazwaSwiataZmiennych + ", identyfikator: " + zmapowanyMireMex.IdentyfikatorSwiataZmiennych + ")";
                        throw new Exception(this.opisBledu);
                      }
                    }
                  }

                }

              } else {
                this.opisBledu = Lang("BrakAtrybutuWymiaruLubNieJestOnGlobalny", new object[] { akcja.NazwaSQLAtrybutuWymiaru });
                throw new Exception(this.opisBledu);
              }
            } else {
              this.opisBledu = Lang("MapowanieOPodanymKluczuNaInnyModel", new object[] { akcja.UnikalnyKluczMapowania });
              throw new Exception(this.opisBledu);
            }
          } else {
            this.opisBledu = Lang("BrakMapowaniaOPodanymUnikalnymKluczu", new object[] { akcja.UnikalnyKluczMapowania });
            throw new Exception(this.opisBledu);
          }

        } else {
          this.opisBledu = Lang("NieUdaloSieOtworzycSkoroszytuONazwie", new object[] { akcja.Lokalizacja });
          throw new Exception(this.opisBledu);
        }
      } else {
        this.opisBledu = Lang("NieZnalezionoSkoroszytuONazwie", new object[] { akcja.Lokalizacja });
        throw new Exception(this.opisBledu);
      }
    }

    /// <summary>
    /// Nothing is released here, so the workbook stays open after the operation.
    /// </summary>
    public void Zakoncz() {
    }

    /// <summary>
    /// The only way to build an instance: the node is turned into the action and handed to the
    /// private constructor.
    /// </summary>
    public static IOperacja Deserialize(Lib.Serializer.XmlSerializer doc, System.Xml.XmlNode node) {
      return new OperacjaPrzeliczanieIteracyjne(AkcjeKonsolidacji.Akcje.AkcjaPrzeliczanieIteracyjne.Deserialize(doc, node));
    }

  }
}
