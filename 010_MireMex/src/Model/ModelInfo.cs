/*
 * Carries the summary of one model: its data server, identifier, name, published and OLAP-cube
 * flags, and user description. It is written and read through Lib.Serializer. Deserialize chooses
 * the data-server implementation from the typSerwera attribute of the serwerDanych node and
 * accepts three spellings of each server type name.
 */
using System;
using MireMex.Model.Serwery;
using Lib.Serializer;
using System.Xml;

namespace MireMex.Model
{
    /// <summary>
    /// Przechowuje informacje o modelu
    /// </summary>
    [Serializable]
    public class ModelInfo : IXmlSerializable
    {
        private ISerwerDanych _serwerDanych;
        private int _identyfikator;
        private string _nazwa;
        private bool _opublikowany;
        private bool _kostkaOLAP;
        private string _opisUzytkownika;

        public ISerwerDanych SerwerDanych
        {
            get { return _serwerDanych; }
            set { _serwerDanych = value; }
        }
        public int Identyfikator
        {
            get { return _identyfikator; }
            set { _identyfikator = value; }
        }
        public string Nazwa
        {
            get { return _nazwa; }
            set { _nazwa = value; }
        }
        public bool Opublikowany
        {
            get { return _opublikowany; }
            set { _opublikowany = value; }
        }
        public bool KostkaOLAP
        {
            get { return _kostkaOLAP; }
            set { _kostkaOLAP = value; }
        }
        public string OpisUzytkownika
        {
            get { return _opisUzytkownika; }
            set { _opisUzytkownika = value; }
        }

        public ModelInfo(ISerwerDanych serwerDanych, int identyfikator, string nazwa, bool opublikowany, bool kostkaOLAP, string opisUzytkownika)
        {
            _serwerDanych = serwerDanych;
            _identyfikator = identyfikator;
            _nazwa = nazwa;
            _opublikowany = opublikowany;
            _kostkaOLAP = kostkaOLAP;
            _opisUzytkownika = opisUzytkownika;
        }

        /// <summary>
        /// Leaves every field at its default; used where a ModelInfo is built without data.
        /// </summary>
        public ModelInfo()
        {
        }

        public override string ToString()
        {
            return _nazwa;
        }

        #region IXmlSerializable Members

        /// <summary>
        /// Explicit interface implementation, so it is reachable only through an IXmlSerializable
        /// reference; it writes the child names that Deserialize reads.
        /// </summary>
        void IXmlSerializable.Serialize(XmlSerializer doc, XmlNode node)
        {
            doc.CreateNode(node, "serwerDanych", _serwerDanych);
            doc.CreateNode(node, "identyfikator", _identyfikator);
            doc.CreateNode(node, "nazwa", _nazwa);
            doc.CreateNode(node, "opublikowany", _opublikowany);
            doc.CreateNode(node, "kostkaOLAP", _kostkaOLAP);
            doc.CreateNode(node, "opisUzytkownika", _opisUzytkownika);
        }

        /// <summary>
        /// Returns null when doc or node is null or the serwerDanych child is missing. An
        /// unrecognised typSerwera value still produces a ModelInfo, with SerwerDanych null.
        /// </summary>
        public static ModelInfo Deserialize(object parentObject, XmlSerializer doc, XmlNode node)
        {
            if (doc == null || node == null)
                return null;
            ISerwerDanych sd = null;
            XmlNode serwerDanych = doc.GetChild(node, "serwerDanych");
            if (serwerDanych == null)
            {
                return null;
            }
            if (serwerDanych.Attributes != null)
            {
                // The three names in each group map to the same server class, and the server is
                // deserialized with a null parent object.
                switch (serwerDanych.Attributes["typSerwera"].Value)
                {
                    case "MireMex.Model.SerwerDanychMsSQL":
                    case "MireMex.Model.Serwery.SerwerDanychMsSQL":
                    case "Serwery.SerwerDanychMsSQL":
                        sd = SerwerDanychMsSQL.Deserialize(null, doc, serwerDanych);
                        break;
                    case "MireMex.Model.SerwerDanychMsAccess":
                    case "MireMex.Model.Serwery.SerwerDanychMsAccess":
                    case "Serwery.SerwerDanychMsAccess":
                        sd = SerwerDanychMsAccess.Deserialize(null, doc, serwerDanych);
                        break;
                }
            }
            // The remaining fields come from the child nodes written by Serialize.
            return new ModelInfo(sd, doc.GetAsInt(node, "identyfikator"), doc.GetAsString(node, "nazwa"), doc.GetAsBool(node, "opublikowany"), doc.GetAsBool(node, "kostkaOLAP"), doc.GetAsString(node, "opisUzytkownika"));
        }

        #endregion
    }
}
