/*
 * Closes the workbook at the path held in its action. SprawdzPoprawnosc checks that the file
 * exists and, if not, stores a localized error message built from the path. Wykonaj hands the path
 * to Connector. Instances are built only through Deserialize.
 */
using MireMex.Managers;
using AkcjeKonsolidacji.Akcje;
using AkcjeKonsolidacji;
using static MireMex.ModulStartowy;
using Lib.Serializer;
using System.Xml;

namespace MireMex.Konsolidacja
{
    class OperacjaZamknijSkoroszyt : MultilangClass, IOperacja
    {
        AkcjaZamknijSkoroszyt akcja;
        string opisBledu;

        #region IOperacja Members

        public string OpisBledu
        {
            get { return opisBledu; }
        }

        #endregion

        OperacjaZamknijSkoroszyt(Akcja _akcja)
        {
            akcja = (AkcjaZamknijSkoroszyt)_akcja;
            opisBledu = null;
        }

        #region IOperacja Members

        public bool SprawdzPoprawnosc()
        {
            // Only the file's presence on disk is checked here.
            if (System.IO.File.Exists(akcja.Lokalizacja) == false)
            {
                opisBledu = Lang("NieZnalezionoSkoroszytuONazwie", akcja.Lokalizacja);
                return false;
            }
            else
                return true;
        }

        public void Wykonaj()
        {
            // Wykonaj neither repeats the existence check nor catches exceptions, so any error
            // from Connector reaches the caller and OpisBledu is not set.
            Connector.CloseWorkBookIfOpened(akcja.Lokalizacja);
        }

        public void Zakoncz()
        {
        }

        #endregion

        public static IOperacja Deserialize(XmlSerializer doc, XmlNode node)
        {
            return new OperacjaZamknijSkoroszyt(AkcjaZamknijSkoroszyt.Deserialize(doc, node));
        }
    }
}
