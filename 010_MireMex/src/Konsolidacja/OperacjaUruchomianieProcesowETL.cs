/*
 * Runs a named plugin's consolidation step. Execution scans the loaded plugins for the one whose
 * name matches the action, loads the action's stored XML into a serializer document, and passes
 * that document to the plugin. Failures are not thrown to the caller; they are recorded as text in
 * OpisBledu, which stays null on success. Instances are built only through Deserialize, which
 * first deserializes the action.
 */
using System;
using AkcjeKonsolidacji.Akcje;
using AkcjeKonsolidacji;
using Lib.Serializer;
using System.Xml;
using MireMex.Plugins;

namespace MireMex.Konsolidacja
{
    class OperacjaUruchomianieProcesowETL : IOperacja
    {
        AkcjaUruchomianieProcesowETL akcja;
        string opisBledu;

        #region IOperacja Members

        public string OpisBledu
        {
            get { return opisBledu; }
        }

        #endregion

        OperacjaUruchomianieProcesowETL(Akcja _akcja)
        {
            // The cast throws InvalidCastException if any other Akcja subtype is passed.
            akcja = (AkcjaUruchomianieProcesowETL)_akcja;
            opisBledu = null;
        }

        #region IOperacja Members

        public bool SprawdzPoprawnosc()
        {
            return true;
        }

        public void Wykonaj()
        {
            try
            {
                // Entries whose Instance is null are skipped; the first matching name runs and the
                // method returns, so later entries with the same name never run.
                foreach (WtyczkaInfo wtyczkaInfo in MenadzerWtyczek.Instance.ListaWtyczek.Values)
                    if (wtyczkaInfo.Instance != null)
                        if (wtyczkaInfo.Instance.NazwaWtyczki == akcja.NazwaWtyczki)
                        {
                            XmlSerializer doc = new XmlSerializer();
                            doc.LoadXml(akcja.XmlWtyczki);
                            // The document's first child node is passed as the root the plugin
                            // reads from.
                            wtyczkaInfo.Instance.WykonajKonsolidacje(doc, doc.ChildNodes[0]);
                            return;
                        }

                // Reached only when no loaded plugin has a matching name.
                opisBledu = "Nie znaleziono wtyczki o nazwie '" + akcja.NazwaWtyczki + "'";
            }
            catch (Exception ex)
            {
                // Any exception, including one thrown inside the plugin, is kept with its source
                // and stack trace.
                opisBledu = ex.Message + "\n" + ex.Source + "\n" + ex.StackTrace;
            }
        }

        public void Zakoncz()
        {
        }

        #endregion

        public static IOperacja Deserialize(XmlSerializer doc, XmlNode node)
        {
            return new OperacjaUruchomianieProcesowETL(AkcjaUruchomianieProcesowETL.Deserialize(doc, node));
        }
    }
}
