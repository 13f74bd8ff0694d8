using System;
using Lib.Serializer;

namespace MireMex.Model
{
    /// <summary>
    /// Reference to an OLAP cube: the server that holds it and how it is processed.
    /// </summary>
    [Serializable]
    public class KostkaOLAP : IXmlSerializable
    {
        private Serwery.ISerwerKostek _serwerKostek;
        /// <summary>
        /// Serwer przechowujący kostkę
        /// </summary>
        public Serwery.ISerwerKostek SerwerKostek {
            get { return _serwerKostek; }
            set { _serwerKostek = value; }
        }

        private TypProcesowaniaKostki _typProcesowaniaKostki;
        /// <summary>
        /// Typ procesowania kostki
        /// </summary>
        public TypProcesowaniaKostki TypProcesowaniaKostki
        {
            get { return _typProcesowaniaKostki; }
            set { _typProcesowaniaKostki = value; }
        }

        /// <summary>
        /// Tworzy nową instancję kostki OLAP
        /// </summary>
        /// <param name="serwerKostek">serwer kostek, na którym składowana jest kostka</param>
        /// <param name="typProcesowaniaKostki">typ procesowania kostki</param>
        public KostkaOLAP(Serwery.ISerwerKostek serwerKostek, TypProcesowaniaKostki typProcesowaniaKostki)
        {
            _serwerKostek = serwerKostek;
            _typProcesowaniaKostki = typProcesowaniaKostki;
        }

        /// <summary>
        /// Serializuje kostkę OLAP
        /// </summary>
        /// <param name="doc">dokument xml, do którego dodawana jest informacja o kostce</param>
        /// <param name="node">node w dokumencie xml, do którego dodawane są pola</param>
        public void Serialize(XmlSerializer doc, System.Xml.XmlNode node)
        {
            doc.CreateNode(node, "typProcesowaniaKostki", _typProcesowaniaKostki);
            doc.CreateNode(node, "serwerKostek", _serwerKostek);
        }

        /// <summary>
        /// Deserializuje kostkę OLAP
        /// </summary>
        /// <param name="doc">dokument xml z plikiem kostki OLAP</param>
        /// <param name="node">node dokumentu xml, z której rekonstruowany jest plik kostki OLAP</param>
        /// <returns>kostka OLAP</returns>
        public static KostkaOLAP Deserialize(object parentObject, XmlSerializer doc, System.Xml.XmlNode node)
        {
            // Returns null for missing input or an empty node, so callers must handle a cube that
            // is not there.
            if (doc == null || node == null) return null;
            if (node.ChildNodes.Count == 0) return null;

            // The processing type is read by name; an unknown or missing name throws.
            var nodeOLAP = new KostkaOLAP(null, (TypProcesowaniaKostki) Enum.Parse(typeof (TypProcesowaniaKostki), doc.GetAsString(node, "typProcesowaniaKostki")));
            System.Xml.XmlNode nodeSerwer = doc.GetChild(node, "serwerKostek");
            // With no attributes the cube is returned without a server, so SerwerKostek stays
            // null.
            if (nodeSerwer.Attributes == null) return nodeOLAP;
            string nameSpace = nodeSerwer.Attributes["typSerwera"].Value;

            // Several names per server type are accepted so that XML written under older
            // namespaces still loads; an unknown name leaves the server null.
            switch (nameSpace)
            {
                case "MireMex.Model.SerwerKostekAnalysisServices":
                case "MireMex.Model.Serwery.SerwerKostekAnalysisServices":
                case "Serwery.SerwerKostekAnalysisServices":
                    nodeOLAP.SerwerKostek = Serwery.SerwerKostekAnalysisServices.Deserialize(null, doc, nodeSerwer);
                    break;
                case "MireMex.Model.SerwerKostekLocalCube":
                case "MireMex.Model.Serwery.SerwerKostekLocalCube":
                case "Serwery.SerwerKostekLocalCube":
                    nodeOLAP.SerwerKostek = Serwery.SerwerKostekLocalCube.Deserialize(null, doc, nodeSerwer);
                    break;
            }
            return nodeOLAP;
        }

        /// <summary>
        /// Throws when no server is set, which Deserialize allows.
        /// </summary>
        public KostkaOLAP Klonuj() {
            return new KostkaOLAP(_serwerKostek.Klonuj(), _typProcesowaniaKostki);
        }
    }
}
