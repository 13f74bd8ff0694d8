/*
 * Loads a consolidation script from an .xks file and runs it as a list of operations; the
 * operations defined here each wrap an action object from AkcjeKonsolidacji. PrzetworzSkoroszyt
 * closes the workbook the file came from, reads the file text and builds a Konsolidacja through
 * Deserialize. It then calls SprawdzPoprawnosc, Wykonaj and Zakoncz in that order, moving on only
 * while the previous phase reports no errors. Each phase walks all operations and gathers their
 * localized error texts in opisBledu, which is cleared at the start of every phase, so the list
 * describes only the last phase run. The operations below set OpisBledu before failing, and that
 * text is what the phase loops record.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Lib.Serializer;
using System.Xml;

using AkcjeKonsolidacji;
using MireMex.Managers;

using MireMex.Model.Serwery;
using MireMex.Model;

namespace MireMex.Konsolidacja
{
    public class Konsolidacja : MultilangClass
    {
        /// <summary>
        /// Error texts of the most recent phase, one per failing operation, in operation order;
        /// PrzetworzSkoroszyt joins them into its exception message.
        /// </summary>
        private List<string> opisyBledow;
        /// <summary>
        /// Operations in the order their akcja elements appear in the script; filled only by
        /// Deserialize, and every phase walks them in this order.
        /// </summary>
        private List<IOperacja> operacje;

        /// <summary>
        /// Returns the live list rather than a copy, so a caller holding it sees it cleared and
        /// refilled by the next phase.
        /// </summary>
        public List<string> OpisyBledow
        {
            get { return opisyBledow; }
        }

        public List<IOperacja> Operacje
        {
            get { return operacje; }
        }


        public Konsolidacja()
        {
            opisyBledow = new List<string>();
            operacje = new List<IOperacja>();
        }

        /// <summary>
        /// Asks every operation to validate itself without stopping at the first failure, so one
        /// call can report several problems. Each entry carries the operation's 1-based position: a
        /// failing third operation is reported with 3. Returns true only when no operation failed,
        /// so an empty operation list gives true.
        /// </summary>
        public Boolean SprawdzPoprawnosc()
        {
            opisyBledow.Clear();

            int licznikOperacji = 1;
            foreach (IOperacja operacja in operacje)
            {
                if (!operacja.SprawdzPoprawnosc())
                    opisyBledow.Add(Lang("Operacja", licznikOperacji, operacja.OpisBledu));

                licznikOperacji++;
            }

            return opisyBledow.Count == 0;
        }

        /// <summary>
        /// Runs the operations one after another. An exception from one is caught and recorded with
        /// its position and OpisBledu, and the remaining operations still run. The result is true
        /// only when none of them threw.
        /// </summary>
        public Boolean Wykonaj()
        {
            opisyBledow.Clear();

            int licznikOperacji = 1;
            foreach (IOperacja operacja in operacje)
            {
                try
                {
                    operacja.Wykonaj();
                }
                catch
                {
                    opisyBledow.Add(Lang("Operacja", licznikOperacji, operacja.OpisBledu));
                }

                licznikOperacji++;
            }

            return opisyBledow.Count == 0;
        }

        /// <summary>
        /// Follows the same pattern as Wykonaj for the closing step; the three operation classes
        /// defined in this file have empty Zakoncz bodies.
        /// </summary>
        public Boolean Zakoncz()
        {
            opisyBledow.Clear();

            int licznikOperacji = 1;
            foreach (IOperacja operacja in operacje)
            {
                try
                {
                    operacja.Zakoncz();
                }
                catch
                {
                    opisyBledow.Add(Lang("Operacja", licznikOperacji, operacja.OpisBledu));
                }

                licznikOperacji++;
            }

            return opisyBledow.Count == 0;
        }


        /// <summary>
        /// Returns false, leaving the exception null, when the workbook's full name cannot be
        /// obtained or does not end in .xks (compared case-insensitively). For an .xks workbook it
        /// returns true, meaning the workbook was handled as a script. Whether the script succeeded
        /// is shown only by wykonanaKonsolidacjaException, which is null on success and otherwise
        /// holds the wrapped failure.
        /// </summary>
        public Boolean PrzetworzSkoroszyt(object workbook, out Exception wykonanaKonsolidacjaException)
        {
            wykonanaKonsolidacjaException = null;

            string workbookFullName = null;
            // A failure inside the connector is swallowed, so an unknown name simply leads to
            // returning false.
            try
            {
                workbookFullName = ModulStartowy.Connector.GetWorkBookFullName(workbook);
            }
            catch 
            { }


            if (workbookFullName != null && workbookFullName.ToLower().EndsWith(".xks"))
            {
                Exception ex;

                // Every failure below is thrown as an Exception whose message names the file and
                // the step. It is then caught at the end of this block and handed out through the
                // out parameter instead of escaping.
                try
                {
                    
                    //** zamknięcie skoroszytu zawierającego tekst skryptu
                    try
                    {
                        // The workbook is closed without saving before the file is read, and the
                        // script text is taken from the file on disk, not from the open workbook.
                        ModulStartowy.Connector.CloseWorkbook(workbook, false);
                    }
                    catch (Exception exRef)
                    {
                        ex = exRef;
                        throw new Exception("Nie udało się zamknięcie skoroszytu zawierającego skrypt konsolidacji - lokalizacja skoroszytu: '" + workbookFullName + "'", ex);
                    }



                    //** pobranie pliku reprezentującego skrypt ze skoroszytu
                    string skryptXml ;
                    try
                    {
                        skryptXml = System.IO.File.ReadAllText(workbookFullName);
                    }
                    catch (Exception exRef)
                    {
                        ex = exRef;
                        throw new Exception("Nie udało się odczytanie zawartości pliku zawierającego skrypt konsolidacji - lokalizacja pliku: '" + workbookFullName + "'", ex);
                    }



                    //** parsowanie zawartości pliku xml, tworzącego skrypt konsolidacji
                    Konsolidacja skryptKonsolidacji;

                    try
                    {
                        // Deserialize returns null for a wrong root element or for a script with
                        // no recognized action, and the check below turns that null into an error;
                        // any exception it throws is wrapped here.
                        skryptKonsolidacji = Konsolidacja.Deserialize(skryptXml);
                    }
                    catch (Exception exRef)
                    {
                        ex = exRef;
                        throw new Exception("Nie udało się sparsowanie skryptu konsolidacji - lokalizacja pliku: '" + workbookFullName + "'", ex);
                    }

                    if (skryptKonsolidacji == null)
                    {
                        throw new Exception("Parsowanie skryptu konsolidacji dało w wyniku wartość NULL - lokalizacja pliku: '" + workbookFullName + "'");
                    }


                    //** sprawdzanie poprawności skryptu
                    if (skryptKonsolidacji.SprawdzPoprawnosc())
                    {
                        //** uruchomienie skryptu
                        if (skryptKonsolidacji.Wykonaj())
                        {
                            //** zakończenie skryptu
                            if (!skryptKonsolidacji.Zakoncz())
                            {
                                // The failed phase's error texts are joined, each followed by
                                // CRLF: two errors A and B give "A\r\nB\r\n".
                                string poleczoneOpisyBledow = "";
                                foreach(string opis in skryptKonsolidacji.opisyBledow)
                                {
                                    string o = opis;
                                    poleczoneOpisyBledow += o + "\r\n";
                                }

                                throw new Exception("Kończenie skryptu konsolidacji zakończyło się wykryciem następujących błędów:\r\n\r\n" + poleczoneOpisyBledow);
                            }
                        }
                        else
                        {
                            string poleczoneOpisyBledow = "";
                            foreach (string opis in skryptKonsolidacji.opisyBledow)
                            {
                                string o = opis;
                                poleczoneOpisyBledow += o + "\r\n";
                            }

                            throw new Exception("Wykonywanie skryptu konsolidacji zakończyło się wykryciem następujących błędów:\r\n\r\n" + poleczoneOpisyBledow);
                        }
                    }
                    else
                    {
                        string poleczoneOpisyBledow = "";
                        foreach (string opis in skryptKonsolidacji.opisyBledow)
                        {
                            string o = opis;
                            poleczoneOpisyBledow += o + "\r\n";
                        }

                        throw new Exception("Sprawdzanie poprawności skryptu konsolidacji zakończyło się wykryciem następujących błędów:\r\n\r\n" + poleczoneOpisyBledow);
                    }
                }
                catch (Exception ex2)
                {
                    // The caught exception becomes the result, and the method still returns true
                    // below.
                    ex = ex2;
                    wykonanaKonsolidacjaException = ex;
                }
                return true;

            }
            else
                return false;
        }

        /// <summary>
        /// Builds a Konsolidacja from script XML, turning each recognized akcja element into an
        /// operation through that operation class's Deserialize.
        /// </summary>
        public static Konsolidacja Deserialize(string xml)
        {
            XmlSerializer x = new XmlSerializer();
            x.XmlResolver = null;
            x.LoadXml(xml);

            // The document must have exactly one top-level node besides the XML declaration.
            List<XmlNode> wezlyGlowne = x.ChildNodes.Cast<XmlNode>().Where(n => n.NodeType != XmlNodeType.XmlDeclaration).ToList();
            if (wezlyGlowne.Count != 1) throw new Exception(""); ;

            XmlNode node = wezlyGlowne[0];

            // The comparison ignores case and surrounding spaces, so a root named konsolidacja is
            // also accepted; any other root gives null rather than an exception.
            if (node.Name.ToUpper().Trim() != "KONSOLIDACJA")
            {
                return null;
            }


            Konsolidacja result = new Konsolidacja();

            // Child nodes whose name is not akcja, in any letter case, are skipped.
            foreach (XmlNode akcjaNode in node.ChildNodes)
            {
                if (akcjaNode.Name.ToLower() == "akcja")
                {
                    IOperacja operacja = null;

                    // The typ attribute must match one of these full names exactly, including
                    // case. An unrecognized type leaves operacja null and the action is skipped,
                    // while an akcja element with no typ attribute ends deserialization with an
                    // exception.
                    switch (akcjaNode.Attributes["typ"].Value)
                    {
                        case "AkcjeKonsolidacji.Akcje.AkcjaPobierzDaneDoSkoroszytu":
                            operacja = OperacjaPobierzDaneDoSkoroszytu.Deserialize(x, akcjaNode);
                            break;
                        case "AkcjeKonsolidacji.Akcje.AkcjaPrzeliczanieIteracyjne":
                            operacja = OperacjaPrzeliczanieIteracyjne.Deserialize(x, akcjaNode);
                            break;
                        case "AkcjeKonsolidacji.Akcje.AkcjaPrzeliczKostkiXelfinowe":
                            operacja = OperacjaPrzeliczKostkiXelfinowe.Deserialize(x, akcjaNode);
                            break;
                        case "AkcjeKonsolidacji.Akcje.AkcjaPrzeliczSkoroszyt":
                            operacja = OperacjaPrzeliczSkoroszyt.Deserialize(x, akcjaNode);
                            break;
                        case "AkcjeKonsolidacji.Akcje.AkcjaPublikujSkoroszyt":
                            operacja = OperacjaPublikujSkoroszyt.Deserialize(x, akcjaNode);
                            break;
                        case "AkcjeKonsolidacji.Akcje.AkcjaUruchomianieProcesowETL":
                            operacja = OperacjaUruchomianieProcesowETL.Deserialize(x, akcjaNode);
                            break;
                        case "AkcjeKonsolidacji.Akcje.AkcjaZamknijSkoroszyt":
                            operacja = OperacjaZamknijSkoroszyt.Deserialize(x, akcjaNode);
                            break;
                        case "AkcjeKonsolidacji.Akcje.AkcjaZapiszDaneZeSkoroszytu":
                            operacja = OperacjaZapiszDaneZeSkoroszytu.Deserialize(x, akcjaNode);
                            break;
                    }

                    if (operacja != null)
                        result.operacje.Add(operacja);

                }

            }

            // A script with no usable operation yields null, which PrzetworzSkoroszyt reports as
            // an error.
            return result.operacje.Count > 0 ? result : null;
        }
    }

    /// <summary>
    /// For each model selected in its action, this operation checks that the model can be loaded,
    /// is published and has an OLAP cube. When it runs, it shows a ProcesowanieKostkiPostep dialog
    /// for each model.
    /// </summary>
    public class OperacjaPrzeliczKostkiXelfinowe : MultilangClass, IOperacja
    {
        private AkcjeKonsolidacji.Akcje.AkcjaPrzeliczKostkiXelfinowe akcja;
        private string opisBledu;

        public string OpisBledu
        {
            get { return opisBledu; }
        }

        /// <summary>
        /// The constructor is private, so instances come only from Deserialize; the cast requires
        /// the deserialized action to be of the matching type.
        /// </summary>
        private OperacjaPrzeliczKostkiXelfinowe(AkcjeKonsolidacji.Akcja _akcja)
        {
            akcja = (AkcjeKonsolidacji.Akcje.AkcjaPrzeliczKostkiXelfinowe)_akcja;
            opisBledu = null;
        }

        /// <summary>
        /// Stops at the first model that fails any of three checks, made in this order: loading
        /// from its expanded data server, publication, and a linked OLAP cube. The message names
        /// only that model. An empty selection passes.
        /// </summary>
        public bool SprawdzPoprawnosc()
        {
            foreach (AkcjeKonsolidacji.LokalizacjaModelu l in akcja.WybraneModele)
            {
                ISerwerDanych serwer = DBTools.ExpandSerwerDanych(l.SerwerDanych);
                Model.Model m = MenadzerModelu.Instance.PobierzModel(serwer,l.IdentyfikatorModelu);
                if (m == null)
                {
                    opisBledu = Lang("NieUdaloSieOdczytacModeluOIdentyfikatorzeZSerwera",
                        l.IdentyfikatorModelu, ((Serwery.ISerwer)l.SerwerDanych).NazwaSerwera);
                    return false;
                }

                if (!m.Opublikowany)
                {
                    opisBledu = Lang("ModelNieZostalJeszczeOpublikowany");
                    return false;
                }

                if (m.KostkaOLAP == null)
                {
                    opisBledu = Lang("ModelNiePosiadaPowiazanejZNimKostkiOLAP");
                    return false;
                }

            }
            return true;
        }

        /// <summary>
        /// Models are loaded again here instead of being reused from the check, and a model that
        /// cannot be loaded is skipped without recording an error.
        /// </summary>
        public void Wykonaj()
        {
            foreach (AkcjeKonsolidacji.LokalizacjaModelu l in akcja.WybraneModele)
            {
                ISerwerDanych serwer = DBTools.ExpandSerwerDanych(l.SerwerDanych);
                Model.Model m = MenadzerModelu.Instance.PobierzModel(serwer, l.IdentyfikatorModelu);
                if (m != null)
                {
                    MireMex.Dialogs.ProcesowanieKostkiPostep pp = new MireMex.Dialogs.ProcesowanieKostkiPostep(m);
                    pp.Show();
                }
            }
        }

        public void Zakoncz()
        {
 
        }

        /// <summary>
        /// Reads the action from the node through the action type's own Deserialize and wraps it.
        /// </summary>
        public static IOperacja Deserialize(XmlSerializer doc, XmlNode node)
        {
            return new OperacjaPrzeliczKostkiXelfinowe(
                AkcjeKonsolidacji.Akcje.AkcjaPrzeliczKostkiXelfinowe.Deserialize(doc, node)
            );
        }
    }


    /// <summary>
    /// This operation checks that a workbook file is mapped to all the selected models, and when it
    /// runs it reads those models' data for the workbook's matching mappings.
    /// </summary>
    public class OperacjaPobierzDaneDoSkoroszytu : MultilangClass, IOperacja
    {
        private AkcjeKonsolidacji.Akcje.AkcjaPobierzDaneDoSkoroszytu akcja;
        private string opisBledu;

        public string OpisBledu
        {
            get { return opisBledu; }
        }

        private OperacjaPobierzDaneDoSkoroszytu(AkcjeKonsolidacji.Akcja _akcja)
        {
            akcja = (AkcjeKonsolidacji.Akcje.AkcjaPobierzDaneDoSkoroszytu)_akcja;
            opisBledu = null;
        }

        /// <summary>
        /// Checks, in order, that the workbook file exists, that it is open or can be opened, and
        /// that each selected model matches one of the workbook's mappings. The workbook is already
        /// opened during validation, and the active workbook after opening is taken to be this one.
        /// </summary>
        public bool SprawdzPoprawnosc()
        {
            if (System.IO.File.Exists(akcja.Lokalizacja))
            {
                if (ModulStartowy.Connector.OpenWorkBookIfNotOpened(akcja.Lokalizacja, true))
                {
                    Object workboook = ModulStartowy.Connector.GetActiveWorkBook();

                    Model.DaneSkoroszytu.DaneSkoroszytu daneSkoroszytu = MenadzerDanychSkoroszytu.Instance.Odczytaj(workboook, true);

                    // Converts the workbook's mappings into model locations so they can be
                    // compared with the action's selected models through Porownaj.
                    List<AkcjeKonsolidacji.LokalizacjaModelu> modelePobrane = new List<AkcjeKonsolidacji.LokalizacjaModelu>();

                    foreach (MireMex.Model.DaneSkoroszytu.ZmapowanyMireMex sw in daneSkoroszytu.ListaMapowan)
                        modelePobrane.Add(new AkcjeKonsolidacji.LokalizacjaModelu((Serwery.ISerwerDanych)sw.SerwerDanych, sw.IdentyfikatorSwiataZmiennych, sw.NazwaSwiataZmiennych));

                    // Every selected model must be mapped; the first missing one stops validation
                    // with a message naming the file, the model and its server.
                    foreach (AkcjeKonsolidacji.LokalizacjaModelu model in akcja.WybraneModele)
                    {
                        bool znaleziono = false;
                        foreach (AkcjeKonsolidacji.LokalizacjaModelu modelPobranyDoSkoroszytu in modelePobrane)
                            if (modelPobranyDoSkoroszytu.Porownaj(model))
                            {
                                znaleziono = true;
                                break;
                            }
                        
                        if (!znaleziono)
                        {
                            opisBledu = Lang("SkoroszytNieJestZmapowanyNaModel", akcja.Lokalizacja, model.IdentyfikatorModelu, ((Serwery.ISerwer)model.SerwerDanych).NazwaSerwera);
                            return false;
                        }
                    }

                    opisBledu = null;
                    return true;
                }
                else
                    opisBledu = Lang("NieUdaloSieOtworzycSkoroszytuONazwie", akcja.Lokalizacja);
                // Reached only when opening failed, because the success branch returns above.
                return false;
            }
            else
            {
                opisBledu = Lang("NieZnalezionoSkoroszytuONazwie", akcja.Lokalizacja);
                return false;
            }
        }

        /// <summary>
        /// Opens the workbook if needed, reads its data and, for each mapping the action lists,
        /// reads that model's data through OdczytywanieDanych.OdczytajDaneModelu. The first failing
        /// read stops the loop. opisBledu is set before every throw so that Konsolidacja.Wykonaj
        /// can report it.
        /// </summary>
        public void Wykonaj()
        {
            bool odczytZakonczonyPoprawnie = true;
            bool odczytZostalZOstrzezeniami = false;
            if (ModulStartowy.Connector.OpenWorkBookIfNotOpened(akcja.Lokalizacja, true))
            {
                object skoroszyt = ModulStartowy.Connector.GetActiveWorkBook();
                if (skoroszyt == null)
                {
                    opisBledu = "Nie udało się pobranie aktywnego skoroszytu (po otwarciu pliku z lokalizacji " + akcja.Lokalizacja + ")";
                    throw new Exception(opisBledu);
                }
                // A single dictionary is passed to every OdczytajDaneModelu call made in this run,
                // so all mappings share it.
                Dictionary<string, string> zaladowanaStrukturaModeli = new Dictionary<string, string>();
                Model.DaneSkoroszytu.DaneSkoroszytu daneSkoroszytu;

                daneSkoroszytu = MenadzerDanychSkoroszytu.Instance.Odczytaj(skoroszyt, true);

                if (daneSkoroszytu == null)
                {
                    opisBledu = "Nie udało się odczytanie danych skoroszytu (po otwarciu pliku z lokalizacji " + akcja.Lokalizacja + ")";
                    throw new Exception(opisBledu);
                }

                foreach (Model.DaneSkoroszytu.ZmapowanyMireMex sw in daneSkoroszytu.ListaMapowan)
                {
                    AkcjeKonsolidacji.LokalizacjaModelu modelSkoroszytu =
                        new AkcjeKonsolidacji.LokalizacjaModelu((Serwery.ISerwerDanych)sw.SerwerDanych, sw.IdentyfikatorSwiataZmiennych, sw.NazwaSwiataZmiennych);

                    // Mappings that are not among the action's selected models are left untouched.
                    if (akcja.Contains(modelSkoroszytu))
                    {
                        Dialogs.OdczytywanieDanych.WynikOdczytywaniaDanych wynikOdczytywania = new MireMex.Dialogs.OdczytywanieDanych.WynikOdczytywaniaDanych(sw);

                        MireMex.Dialogs.OdczytywanieDanych.OdczytajDaneModelu(null, daneSkoroszytu, zaladowanaStrukturaModeli, skoroszyt, sw, wynikOdczytywania);
                        odczytZakonczonyPoprawnie = wynikOdczytywania.OdczytZakonczonyPoprawnie;
                        odczytZostalZOstrzezeniami = odczytZostalZOstrzezeniami || wynikOdczytywania.OdczytZakonczonyZOstrzezeniem;

                        if (!odczytZakonczonyPoprawnie)
                        {
                            opisBledu = "Nie udało się odczytać danych z modelu (nazwa świata zmiennych: " + sw.NazwaSwiataZmiennych + ", identyfikator: "+ sw.IdentyfikatorSwiataZmiennych + ")";
                            throw new Exception(opisBledu);
                        }
                    }
                }

            }
            else
            {
                opisBledu = Lang("NieZnalezionoSkoroszytuONazwie", akcja.Lokalizacja);
                throw new Exception(opisBledu);
            }
        }

        public void Zakoncz()
        {

        }

        /// <summary>
        /// Reads the action from the node through the action type's own Deserialize and wraps it.
        /// </summary>
        public static IOperacja Deserialize(XmlSerializer doc, XmlNode node)
        {
            return new OperacjaPobierzDaneDoSkoroszytu(
                AkcjeKonsolidacji.Akcje.AkcjaPobierzDaneDoSkoroszytu.Deserialize(doc, node)
            );
        }
    }

    /// <summary>
    /// This operation works on a list of workbook files: validation requires every file to exist,
    /// and execution opens each file in turn and then runs Ixdavel.Skroty.CTRL_F9_Job.
    /// </summary>
    public class OperacjaPrzeliczSkoroszyt : MultilangClass, IOperacja
    {
        private AkcjeKonsolidacji.Akcje.AkcjaPrzeliczSkoroszyt akcja;
        private string opisBledu;

        public string OpisBledu
        {
            get { return opisBledu; }
        }

        private OperacjaPrzeliczSkoroszyt(AkcjeKonsolidacji.Akcja _akcja)
        {
            akcja = (AkcjeKonsolidacji.Akcje.AkcjaPrzeliczSkoroszyt)_akcja;
            opisBledu = null;
        }


        /// <summary>
        /// Fails on the first missing file and names it; an empty list passes.
        /// </summary>
        public bool SprawdzPoprawnosc()
        {
            foreach (string l in akcja.Lokalizacje)
                if (!System.IO.File.Exists(l))
                {
                    opisBledu = Lang("NieZnalezionoSkoroszytuONazwie", l);
                    return false;
                }

            opisBledu = null;
            return true;
        }

        /// <summary>
        /// Files are handled in list order, and a new Skroty object is created for each one. When a
        /// file cannot be opened the loop ends with an exception, after the earlier files have
        /// already been processed.
        /// </summary>
        public void Wykonaj()
        {
            foreach (string l in akcja.Lokalizacje)
                if (ModulStartowy.Connector.OpenWorkBookIfNotOpened(l, true))
                {
                    global::Ixdavel.Skroty x = new global::Ixdavel.Skroty();
                    x.CTRL_F9_Job();
                }
                else
                {
                    opisBledu = "Nie udało się otworzenie skoroszytu. Lokalizacja skoroszytu: " + l;
                    throw new Exception(opisBledu);
                }
        }

        public void Zakoncz()
        {

        }


        /// <summary>
        /// Reads the action from the node through the action type's own Deserialize and wraps it.
        /// </summary>
        public static IOperacja Deserialize(XmlSerializer doc, XmlNode node)
        {
            return new OperacjaPrzeliczSkoroszyt(
                AkcjeKonsolidacji.Akcje.AkcjaPrzeliczSkoroszyt.Deserialize(doc, node)
            );
        }
    }
}
