/*
 * Holds the add-in's working-mode settings: buffer kind, Excel calculation mode, pivot table and
 * chart refresh flags, and web service use. These settings are persisted through the Lib XML
 * serializer. Serialize writes each property to a child node named after it, and the static
 * Deserialize rebuilds an instance from those same node names. Zastosuj pushes the settings into
 * Excel through ModulStartowy.Connector and then refreshes the ribbon. When asked, it first
 * disconnects the cube servers of every loaded workbook's sources and of the configured source
 * list.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using Lib.Serializer;
using MireMex.IxdavelWS;
using MireMex.Model.Zrodla;
using MireMex.Model.Serwery;

namespace MireMex.Managers
{
    public class TrybyPracyClass : IXmlSerializable
    {
        public enum RodzajBuforaEnum
        {
            Automatyczny,
            Reczny,
            Brak
        }

        public enum ObliczanieMSExcelEnum
        {
            Automatyczne,
            Reczne
        }

        private RodzajBuforaEnum rodzajBufora;
        public RodzajBuforaEnum RodzajBufora
        {
            get { return rodzajBufora; }
            set { rodzajBufora = value; }
        }

        private ObliczanieMSExcelEnum obliczanieMSExcel;
        public ObliczanieMSExcelEnum ObliczanieMSExcel
        {
            get { return obliczanieMSExcel; }
            set { obliczanieMSExcel = value; }
        }

        private bool odswiezTabelePrzestawne;
        public bool OdswiezTabelePrzestawne
        {
            get { return odswiezTabelePrzestawne; }
            set { odswiezTabelePrzestawne = value; }
        }

        private bool odswiezajWykresy;
        public bool OdswiezajWykresy
        {
            get { return odswiezajWykresy; }
            set { odswiezajWykresy = value; }
        }

        private bool uzyjWebService;
        public bool UzyjWebService
        {
            get { return uzyjWebService; }
            set { uzyjWebService = value; }
        }

        /// <summary>
        /// Defaults are automatic buffering and calculation with both refresh flags off;
        /// uzyjWebService keeps the bool default of false.
        /// </summary>
        public TrybyPracyClass() 
        {
            rodzajBufora = RodzajBuforaEnum.Automatyczny;
            obliczanieMSExcel = ObliczanieMSExcelEnum.Automatyczne;
            odswiezTabelePrzestawne = false;
            odswiezajWykresy = false;
        }

        public TrybyPracyClass(
            RodzajBuforaEnum _rodzajBufora,
            ObliczanieMSExcelEnum _obliczanieMSExcel,
            bool _odswiezTabelePrzestawne, bool _odswiezajWykresy,
            bool _uzyjWebService)
        {
            rodzajBufora = _rodzajBufora;
            obliczanieMSExcel = _obliczanieMSExcel;
            odswiezTabelePrzestawne = _odswiezTabelePrzestawne;
            odswiezajWykresy = _odswiezajWykresy;
            uzyjWebService = _uzyjWebService;
        }


        /// <summary>
        /// Passing true drops open cube connections before the modes are applied.
        /// </summary>
        public void Zastosuj(bool zamknijPolaczenia = false)
        {
            if (zamknijPolaczenia)
            {
                foreach (Model.DaneSkoroszytu.DaneSkoroszytu daneSkor in MenadzerDanychSkoroszytu.Instance.DaneSkoroszytow)
                {
                    foreach(IZrodlo zrodlo in daneSkor.ListaZrodel.Values)
                    {
                        // Only local cube and Analysis Services servers are disconnected; sources
                        // on any other server type are left as they are.
                        if (zrodlo.Serwer is SerwerKostekLocalCube)
                            ((SerwerKostekLocalCube)zrodlo.Serwer).Rozlacz();

                        if (zrodlo.Serwer is SerwerKostekAnalysisServices)
                            ((SerwerKostekAnalysisServices)zrodlo.Serwer).Rozlacz();
                    }
                }

                // Sources held in the configuration's ListaZrodel2 are disconnected the same way
                // as each workbook's sources.
                foreach (IZrodlo zrodloAnalizy in MenadzerKonfiguracji.Instance.ListaZrodel2.Values)
                {
                    if (zrodloAnalizy.Serwer is SerwerKostekLocalCube)
                        ((SerwerKostekLocalCube)zrodloAnalizy.Serwer).Rozlacz();

                    if (zrodloAnalizy.Serwer is SerwerKostekAnalysisServices)
                        ((SerwerKostekAnalysisServices)zrodloAnalizy.Serwer).Rozlacz();
                }
            }

            // Manual calculation is switched on only for Reczne; Automatyczne turns it off.
            ModulStartowy.Connector.SetCalculateManual(ObliczanieMSExcel == ObliczanieMSExcelEnum.Reczne);
            // The connector receives the configured active mode shifted by one, so a stored 0 is
            // sent as 1.
            ModulStartowy.Connector.UstawTrybPracy(MenadzerKonfiguracji.Instance.Consts.AktywnyTrybPracy_Get + 1);
            ModulStartowy.RibbonRefresh();
        }

        #region IXmlSerializable Members

        /// <summary>
        /// The node names written here must match the ones Deserialize reads, or the saved settings
        /// will not round-trip.
        /// </summary>
        void IXmlSerializable.Serialize(XmlSerializer doc, XmlNode node)
        {
            doc.CreateNode(node, "RodzajBufora", RodzajBufora);    
            doc.CreateNode(node, "ObliczanieMSExcel", ObliczanieMSExcel);
            doc.CreateNode(node, "OdswiezTabelePrzestawne", OdswiezTabelePrzestawne);
            doc.CreateNode(node, "OdswiezajWykresy", OdswiezajWykresy);
            doc.CreateNode(node, "UzyjWebService", UzyjWebService);
        }

        /// <summary>
        /// A null doc or node yields default settings. Otherwise, both enums are parsed by their
        /// stored names with Enum.Parse, which throws if a name is missing or unknown. The three
        /// flags are read with GetAsBool.
        /// </summary>
        public static TrybyPracyClass Deserialize(object parentObject, XmlSerializer doc, XmlNode node)
        {
            if (doc == null || node == null)
                return new TrybyPracyClass();
                return new TrybyPracyClass(
                (RodzajBuforaEnum)Enum.Parse(typeof(RodzajBuforaEnum), doc.GetAsString(node, "RodzajBufora")),
                (ObliczanieMSExcelEnum)Enum.Parse(typeof(ObliczanieMSExcelEnum), doc.GetAsString(node, "ObliczanieMSExcel")),
                doc.GetAsBool(node, "OdswiezTabelePrzestawne"),
                doc.GetAsBool(node, "OdswiezajWykresy"),
                doc.GetAsBool(node, "UzyjWebService")
                );
        }
        #endregion
    }
}
