/*
 * Runs a consolidation step that publishes each workbook listed in the action. Validation first
 * checks that every listed file exists. Execution then takes the files in turn: it opens each one,
 * reads its workbook data, shows a progress dialog on its own thread and hands the workbook's
 * publication elements to the publishing manager. Failures leave a message in OpisBledu, and
 * during execution they also throw, so processing stops at the first bad location while earlier
 * ones stay published.
 */
using System;
using System.Xml;
using Lib.Serializer;
using AkcjeKonsolidacji.Akcje;
using AkcjeKonsolidacji;
using MireMex.Managers;
using System.IO;
using MireMex.Model.Publikacja;
using System.Threading;

namespace MireMex.Konsolidacja
{
    public class OperacjaPublikujSkoroszyt : MultilangClass, IOperacja
    {
        AkcjaPublikujSkoroszyt akcja;
        string opisBledu;

        public string OpisBledu
        {
            get { return opisBledu; }
        }

        /// <summary>
        /// Private, so instances come only from Deserialize; the cast throws InvalidCastException
        /// if the action is of another type.
        /// </summary>
        private OperacjaPublikujSkoroszyt(Akcja _akcja)
        {
            akcja = (AkcjaPublikujSkoroszyt)_akcja;
            opisBledu = null;
        }


        /// <summary>
        /// Stops at the first missing file and reports its path; a full pass clears any earlier
        /// message.
        /// </summary>
        public bool SprawdzPoprawnosc()
        {
            foreach (string zrodlo in akcja.Lokalizacje)
            {
                if (!File.Exists(zrodlo))
                {
                    opisBledu = Lang("NieZnalezionoSkoroszytuONazwie", new object[] { zrodlo });
                    return false;
                }
            }

            opisBledu = null;
            return true;
        }

        public void Wykonaj()
        {
            foreach (string zrodlo in akcja.Lokalizacje)
            {
                if (ModulStartowy.Connector.OpenWorkBookIfNotOpened(zrodlo, true))
                {
                    object workbook = ModulStartowy.Connector.GetActiveWorkBook();
                    if (workbook == null)
                    {
                        opisBledu = "Nie udało się pobranie aktywnego skoroszytu (po otwarciu pliku z lokalizacji " + zrodlo + ")";
                        throw new Exception(opisBledu);
                    }

                    Model.DaneSkoroszytu.DaneSkoroszytu daneSkoroszytu = MenadzerDanychSkoroszytu.Instance.Odczytaj(workbook);
                    if (daneSkoroszytu == null)
                    {
                        opisBledu = "Nie udało się odczytanie danych skoroszytu (po otwarciu pliku z lokalizacji " + zrodlo + ")";
                        throw new Exception(opisBledu);
                    }


                    PostepPublikacji pp = new PostepPublikacji();
                    pp.ZamknijNaKoniec = true;
                    // The dialog runs on a separate thread so this thread goes straight on to
                    // Publikuj, which receives the same pp object to report progress.
                    Thread formThread = new Thread(new ParameterizedThreadStart(PostepPublikacji.ShowDialog));
                    formThread.Start(pp);

                    MenadzerPublikacji.Publikuj(workbook, daneSkoroszytu.ListaElementowPublikacji, pp);
                }
                else
                {
                    opisBledu = "Nie udało się otworzenie skoroszytu. Lokalizacja skoroszytu: " + zrodlo;
                    throw new Exception(opisBledu);
                }
            }
        }

        public void Zakoncz()
        {
        }

        public static IOperacja Deserialize(XmlSerializer doc, XmlNode node)
        {
            return new OperacjaPublikujSkoroszyt(AkcjaPublikujSkoroszyt.Deserialize(doc, node));
        }
    }
}
