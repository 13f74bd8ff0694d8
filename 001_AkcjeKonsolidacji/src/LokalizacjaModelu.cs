/*
 * Identifies a model by its data server and integer model number, with a display name, and writes
 * and reads these as XML children. On load, the "typSerwera" attribute of the "serwerDanych" node
 * picks the server's concrete type. An unknown type leaves the server null; ToString allows for
 * that, Porownaj does not.
 */
using System.Xml;

using System.Windows.Forms;

using Lib.Serializer;
using Lib;


namespace AkcjeKonsolidacji
{
    public class LokalizacjaModelu : IXmlSerializable
    {
        Serwery.ISerwerDanych _serwerDanych;
        int _identyfikatorModelu;       
        string _nazwaModelu;

        public Serwery.ISerwerDanych SerwerDanych { get { return _serwerDanych; } set { _serwerDanych = value; } }
        public int IdentyfikatorModelu { get { return _identyfikatorModelu; } set { _identyfikatorModelu = value; } }
        public string NazwaModelu { get { return _nazwaModelu; } set { _nazwaModelu = value; } }

        public LokalizacjaModelu(Serwery.ISerwerDanych serwerDanych, int identyfikatorModelu, string nazwaModelu)
        {
            _serwerDanych = serwerDanych;
            _identyfikatorModelu = identyfikatorModelu;
            _nazwaModelu = nazwaModelu;
        }

        public void Serialize(XmlSerializer doc, XmlNode node)
        {
            doc.CreateNode(node, "serwerDanych", _serwerDanych);
            doc.CreateNode(node, "identyfikatorModelu", _identyfikatorModelu);
            doc.CreateNode(node, "nazwaModelu", _nazwaModelu);
        }

        /// <summary>
        /// Several type names map to each server kind, so XML written under any of them still
        /// loads; each goes to either the MsSQL or the MsAccess reader.
        /// </summary>
        public static Serwery.ISerwerDanych DeserializeSerwerDanych(XmlSerializer doc, XmlNode node)
        {
            // Non-element nodes have no attribute collection, so they give null.
            if (node.Attributes == null) return null;
            
            switch (node.Attributes["typSerwera"].Value)
            {
                case "MireMex.Model.SerwerDanychMsSQL":
                case "MireMex.Model.Serwery.SerwerDanychMsSQL":
                case "Serwery.SerwerDanychMsSQL":
                    return Serwery.SerwerDanychMsSQL.Deserialize(null, doc, node);
                case "MireMex.Model.SerwerDanychMsAccess":
                case "MireMex.Model.Serwery.SerwerDanychMsAccess":
                case "Serwery.SerwerDanychMsAccess":
                    return Serwery.SerwerDanychMsAccess.Deserialize(null, doc, node);
            }
            return null;
            
        }

        public static LokalizacjaModelu Deserialize(XmlSerializer doc, XmlNode node) 
        {
            return new LokalizacjaModelu(
                DeserializeSerwerDanych(doc, doc.GetChild(node, "serwerDanych")),
                doc.GetAsInt(node, "identyfikatorModelu"),
                doc.GetAsString(node, "nazwaModelu"));
        }

        /// <summary>
        /// Equal when the server's own Porownaj agrees and the model numbers match; names are
        /// ignored. Needs a non-null server on this instance.
        /// </summary>
        public bool Porownaj(LokalizacjaModelu lm)
        {
            return _serwerDanych.Porownaj(lm.SerwerDanych) && _identyfikatorModelu == lm.IdentyfikatorModelu;
        }
        /// <summary>
        /// Gives only the name if the server is null, which happens when its type was not recognised on load.
        /// </summary>
        public override string ToString()
        {
            if (_serwerDanych == null) return _nazwaModelu;
            return _nazwaModelu + " na " + _serwerDanych.NazwaSerwera;
        }
    }
}
