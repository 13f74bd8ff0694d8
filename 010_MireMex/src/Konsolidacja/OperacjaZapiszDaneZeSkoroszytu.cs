/*
 * Runs a consolidation step that saves data from one workbook into the models selected in the
 * action. Validation checks that the file exists, opens it, reads its mappings and requires every
 * selected model to match one of them. Execution reopens the workbook if needed and saves each
 * mapped model the action contains, in mapping order. Any failure sets OpisBledu, and execution
 * also throws, so saving stops at the first model that fails while models saved before it stay
 * saved.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Lib.Serializer;
using AkcjeKonsolidacji.Akcje;
using AkcjeKonsolidacji;
using MireMex.Managers;
using System.IO;

namespace MireMex.Konsolidacja
{
    public class OperacjaZapiszDaneZeSkoroszytu : MultilangClass, IOperacja
    {
        AkcjaZapiszDaneZeSkoroszytu akcja;
        string opisBledu;

        public string OpisBledu
        {
            get { return opisBledu; }
        }

        private OperacjaZapiszDaneZeSkoroszytu(Akcja _akcja)
        {
            // The cast throws InvalidCastException when Deserialize yields another action type.
            akcja = (AkcjaZapiszDaneZeSkoroszytu)_akcja;
            opisBledu = null;
        }


        public bool SprawdzPoprawnosc()
        {
            if (File.Exists(akcja.Lokalizacja))
            {
                // Validation itself opens the workbook when it is not already open.
                if (ModulStartowy.Connector.OpenWorkBookIfNotOpened(akcja.Lokalizacja, true))
                {

                    object workbook = ModulStartowy.Connector.GetActiveWorkBook();
                    Model.DaneSkoroszytu.DaneSkoroszytu daneSkoroszytu = MenadzerDanychSkoroszytu.Instance.Odczytaj(workbook, true);

                    // Mappings are turned into LokalizacjaModelu values built the same way as in
                    // Wykonaj, so the selected models can be compared with Porownaj.
                    List<LokalizacjaModelu> listaModeli = new List<LokalizacjaModelu>();
                    foreach (Model.DaneSkoroszytu.ZmapowanyMireMex zmapowanyMireMex in daneSkoroszytu.ListaMapowan)
                        listaModeli.Add(new LokalizacjaModelu(zmapowanyMireMex.SerwerDanych, zmapowanyMireMex.IdentyfikatorSwiataZmiennych, zmapowanyMireMex.NazwaSwiataZmiennych));

                    // Each selected model is searched for linearly; for example, three selected
                    // models and five mappings cost up to fifteen comparisons. The first model
                    // with no match ends validation, with its identifier and server name in the
                    // message.
                    foreach(LokalizacjaModelu lokalizacjaModelu in akcja.WybraneModele)
                    {
                        bool znaleziony = false;
                        foreach(LokalizacjaModelu lm in listaModeli)
                            if(lm.Porownaj(lokalizacjaModelu))
                            {
                                znaleziony = true;
                                break;
                            }

                        if(!znaleziony)
                        {
                            opisBledu = Lang("SkoroszytNieJestZmapowanyNaModel", new object[] { akcja.Lokalizacja, lokalizacjaModelu.IdentyfikatorModelu, lokalizacjaModelu.SerwerDanych.NazwaSerwera });
                            return false;
                        }
                    }

                    opisBledu = null;
                    return true;
                }
                else
                {
                    opisBledu = Lang("NieUdaloSieOtworzycSkoroszytuONazwie", new object[] { akcja.Lokalizacja });
                    return false;
                }
            }
            else
            {
                opisBledu = Lang("NieZnalezionoSkoroszytuONazwie", new object[] { akcja.Lokalizacja });
                return false;
            }
        }

        /// <summary>
        /// Unlike validation, a missing active workbook or unreadable workbook data is reported by
        /// throwing.
        /// </summary>
        public void Wykonaj()
        {
            bool sukces = true;
            if (ModulStartowy.Connector.OpenWorkBookIfNotOpened(akcja.Lokalizacja, true))
            {
                object workbook = ModulStartowy.Connector.GetActiveWorkBook();
                if (workbook == null)
                {
                    opisBledu = "Nie udało się pobranie aktywnego skoroszytu (po otwarciu pliku z lokalizacji " + akcja.Lokalizacja + ")";
                    throw new Exception(opisBledu);
                }

                Model.DaneSkoroszytu.DaneSkoroszytu daneSkoroszytu = MenadzerDanychSkoroszytu.Instance.Odczytaj(workbook, true);
                if (daneSkoroszytu == null)
                {
                    opisBledu = "Nie udało się odczytanie danych skoroszytu (po otwarciu pliku z lokalizacji " + akcja.Lokalizacja + ")";
                    throw new Exception(opisBledu);
                }

                foreach (Model.DaneSkoroszytu.ZmapowanyMireMex zmapowanyMireMex in daneSkoroszytu.ListaMapowan)
                {
                    LokalizacjaModelu lokalizacjaModelu = new LokalizacjaModelu(zmapowanyMireMex.SerwerDanych, zmapowanyMireMex.IdentyfikatorSwiataZmiennych, zmapowanyMireMex.NazwaSwiataZmiennych);

                    // Mappings whose model the action does not contain are skipped without any
                    // save.
                    if (akcja.Contains(lokalizacjaModelu))
                    {
                        Dialogs.ZapisywanieDanych.WynikZapisywaniaDanych wynik = new Dialogs.ZapisywanieDanych.WynikZapisywaniaDanych(zmapowanyMireMex);
                        // The save reports its outcome through wynik rather than through a return
                        // value.
                        Dialogs.ZapisywanieDanych.ZapiszDaneModelu(null, null, workbook, null, daneSkoroszytu, zmapowanyMireMex, wynik);
                        // A model counts as saved only if the save completed and left no invalid
                        // and no warning cells; for example, a completed save with zero invalid
                        // cells but two warnings gives false and throws below.
                        sukces = sukces && wynik.ZapisZakonczonyPoprawnie && wynik.KomorkiNiepoprawne.Count == 0 && wynik.KomorkiOstrzezenia.Count == 0;

                        if (!sukces)
                        {
                            opisBledu = "Nie udało się zapisać danych do modelu (nazwa świata zmiennych: " + zmapowanyMireMex.NazwaSwiataZmiennych + ", identyfikator: " + zmapowanyMireMex.IdentyfikatorSwiataZmiennych + ")";
                            throw new Exception(opisBledu);
                        }
                    }
                }
            }
            else
            {
                opisBledu = Lang("NieZnalezionoSkoroszytuONazwie", new object[] { akcja.Lokalizacja });
                throw new Exception(opisBledu);
            }
        }

        public void Zakoncz()
        {
        }

        public static IOperacja Deserialize(XmlSerializer doc, XmlNode node)
        {
            return new OperacjaZapiszDaneZeSkoroszytu(AkcjaZapiszDaneZeSkoroszytu.Deserialize(doc, node));
        }
    }
}
