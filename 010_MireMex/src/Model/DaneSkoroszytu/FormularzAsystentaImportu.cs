/*
 * Pairs a worksheet name with the ModelInfo mapped to it, and writes both to and reads both from
 * the child nodes NazwaArkusza and ZmapowanyModel.
 */
using Lib.Serializer;
using System.Xml;

namespace MireMex.Model.DaneSkoroszytu
{
    public class FormularzAsystentaImportu : IXmlSerializable
    {
        private string nazwaArkusza;
        private ModelInfo zmapowanyModel;

        public string NazwaArkusza
        {
            get
            {
                return nazwaArkusza;
            }
            set
            {
                nazwaArkusza = value;
            }
        }

        public ModelInfo ZmapowanyModel
        {
            get
            {
                return zmapowanyModel;
            }
            set
            {
                zmapowanyModel = value;
            }
        }

        public FormularzAsystentaImportu(string _nazwaArkusza, ModelInfo _zmapowanyModel)
        {
            nazwaArkusza = _nazwaArkusza;
            zmapowanyModel = _zmapowanyModel;
        }

        public void Serialize(XmlSerializer doc, XmlNode node)
        {
            doc.CreateNode(node, "NazwaArkusza", NazwaArkusza);
            doc.CreateNode(node, "ZmapowanyModel", ZmapowanyModel);
        }

        /// <summary>
        /// Reads back what Serialize wrote, finding the ZmapowanyModel child by name;
        /// ModelInfo.Deserialize receives no parent object.
        /// </summary>
        public static FormularzAsystentaImportu Deserialize(XmlSerializer doc, XmlNode node)
        {
            return 
            new FormularzAsystentaImportu
            (
                doc.GetAsString(node, "NazwaArkusza"),
                ModelInfo.Deserialize(null, doc, doc.GetChild(node, "ZmapowanyModel"))
            );
        }
    }
}
