/*
 * Describes one named FK import and saves it to and loads it from XML. It holds a name, an import
 * type, the ZrodloObroty and ZrodloTransakcje data sources, and an import project. The sources and
 * the project may be absent. Serialize writes these five values as child nodes. The static
 * Deserialize rebuilds each part from those nodes and picks each source class from that node's
 * typZrodla attribute. It takes the import type from the stored enum name, or works it out from
 * which parts were restored when that name is missing or cannot be parsed.
 */
using System;
using Lib.Serializer;
using System.Xml;
using MireMex.Model.Struktura;
using MireMex.Model.Struktura.Uprawnienia.Menadzer;

using Lib;
using Serwery;
using ExcelConnector;
using Microsoft.AnalysisServices.AdomdClient;

using MireMex.Dialogs;
using MireMex.Model.Zrodla;
using MireMex.Model.Serwery;

namespace MireMex.Model.AsystentImportu.ProjektImportu
{
    public class ImportFK : IXmlSerializable
    {
        private String nazwa;

        private TypImportuFK typImportu;

        private IZrodlo zrodloObroty;

        private IZrodlo zrodloTransakcje;

        private ProjektImportuFK projektImportu;


        public String Nazwa
        {
            get { return nazwa; }
            set { nazwa = value; }
        }

        public TypImportuFK TypImportu
        {
            get { return typImportu; }
            set { typImportu = value; }
        }

        public IZrodlo ZrodloObroty
        {
            get { return zrodloObroty; }
            set { zrodloObroty = value; }
        }

        public IZrodlo ZrodloTransakcje
        {
            get { return zrodloTransakcje; }
            set { zrodloTransakcje = value; }
        }

        public ProjektImportuFK ProjektImportu
        {
            get { return projektImportu; }
            set { projektImportu = value; }
        }


        /// <summary>
        /// Stores the arguments as given, with no checks. Deserialize passes null here for any
        /// source or project it could not restore.
        /// </summary>
        public ImportFK(String nazwa, TypImportuFK typImportu, IZrodlo zrodloObroty, IZrodlo zrodloTransakcje, ProjektImportuFK projektImportu)
        {
            this.nazwa = nazwa;
            this.typImportu = typImportu;
            this.zrodloObroty = zrodloObroty;
            this.zrodloTransakcje = zrodloTransakcje;
            this.projektImportu = projektImportu;
        }


        /// <summary>
        /// The name alone is the display text, so a null name gives a null string.
        /// </summary>
        public override String ToString()
        {
            return nazwa;
        }

        public void Serialize(XmlSerializer doc, XmlNode node)
        {
            doc.CreateNode(node, "nazwa", nazwa);
            doc.CreateNode(node, "typImportu", typImportu);
            doc.CreateNode(node, "zrodloObroty", zrodloObroty);
            doc.CreateNode(node, "zrodloTransakcje", zrodloTransakcje);
            doc.CreateNode(node, "projektImportu", projektImportu);
        }

        public static ImportFK Deserialize(object parentObject, XmlSerializer doc, XmlNode node)
        {
            // Stays null when the zrodloObroty node has no typZrodla attribute, or when the
            // attribute names a type not listed below. Every source deserializer is given null as
            // parentObject.
            IZrodlo zObroty = null;

            XmlNode nodeObroty = doc.GetChild(node, "zrodloObroty");
            if (nodeObroty.Attributes["typZrodla"] != null)
            {
                switch (nodeObroty.Attributes["typZrodla"].Value)
                {
                    // Each source class is accepted under two spellings, with and without the
                    // Zrodla namespace segment. Both spellings go to the same deserializer.
                    case "MireMex.Model.ZrodloDanych":
                    case "MireMex.Model.Zrodla.ZrodloDanych":
                        zObroty = Zrodla.ZrodloDanych.Deserialize(null, doc, nodeObroty);
                        break;
                    case "MireMex.Model.ZrodloKostek":
                    case "MireMex.Model.Zrodla.ZrodloKostek":
                        zObroty = ZrodloKostek.Deserialize(null, doc, nodeObroty);
                        break;
                    case "MireMex.Model.ZrodloModel":
                    case "MireMex.Model.Zrodla.ZrodloModel":
                        zObroty = ZrodloModel.Deserialize(null, doc, nodeObroty);
                        break;
                }
            }

            IZrodlo zTransakcje = null;

            // The transaction source is read by exactly the same rules as the turnover source
            // above, so a change to one switch has to be made in the other as well.
            XmlNode nodeTransakcje = doc.GetChild(node, "zrodloTransakcje");
            if (nodeTransakcje.Attributes["typZrodla"] != null)
            {
                switch (nodeTransakcje.Attributes["typZrodla"].Value)
                {
                    case "MireMex.Model.ZrodloDanych":
                    case "MireMex.Model.Zrodla.ZrodloDanych":
                        zTransakcje = Zrodla.ZrodloDanych.Deserialize(null, doc, nodeTransakcje);
                        break;
                    case "MireMex.Model.ZrodloKostek":
                    case "MireMex.Model.Zrodla.ZrodloKostek":
                        zTransakcje = ZrodloKostek.Deserialize(null, doc, nodeTransakcje);
                        break;
                    case "MireMex.Model.ZrodloModel":
                    case "MireMex.Model.Zrodla.ZrodloModel":
                        zTransakcje = ZrodloModel.Deserialize(null, doc, nodeTransakcje);
                        break;
                }
            }

            ProjektImportuFK projektImportu = ProjektImportuFK.Deserialize(null, doc, doc.GetChild(node, "projektImportu"));




            TypImportuFK typImportu = TypImportuFK.ImportDanychFK;    // obsługa starych formatów pliku
            // A stored name wins. If it is missing, or Enum.Parse throws on a name that is not a
            // member, strTyp is reset to null so the inference below runs instead.
            String strTyp = doc.GetAsString(node, "typImportu", null);
            if (strTyp != null)
            {
                try { typImportu = (TypImportuFK)Enum.Parse(typeof(TypImportuFK), strTyp); }
                catch { strTyp = null; }
            }
            if (strTyp == null)
            {
                // A restored project means a data import, and two restored sources mean linking.
                // Example: project plus both sources gives
                // ImportDanychFKOrazPowiazanieObrotowITransakcji, and the project alone gives
                // ImportDanychFK. A single source, or nothing at all, keeps the ImportDanychFK
                // default set above.
                bool importDanych = projektImportu != null;
                bool powiazanieObrotowTransakcji = zObroty != null && zTransakcje != null;

                if (importDanych && !powiazanieObrotowTransakcji)
                    typImportu = TypImportuFK.ImportDanychFK;
                else if (!importDanych && powiazanieObrotowTransakcji)
                    typImportu = TypImportuFK.PowiazanieObrotowITransakcji;
                else if (importDanych && powiazanieObrotowTransakcji)
                    typImportu = TypImportuFK.ImportDanychFKOrazPowiazanieObrotowITransakcji;
            }




            // The name is read last. The sources and the project passed here may be null.
            return new ImportFK(doc.GetAsString(node, "nazwa"), typImportu, zObroty, zTransakcje, projektImportu);
        }
    }
}
