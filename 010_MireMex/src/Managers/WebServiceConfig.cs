/*
 * Carries the settings for reaching a web service (address, availability flag, authorization type,
 * login, password and timeout) and round-trips them through XML attributes. Serialize writes every
 * field as an attribute. Deserialize is an instance method that ignores the current object's
 * fields and builds a fresh instance from a node, filling gaps with defaults.
 */
using System;
using Lib.Serializer;
using System.Xml;
using Lib;
using Serwery;

namespace MireMex.Managers
{
    /// <summary>
    /// Definiuje konfigurację WebSerwisu.
    /// </summary>
    public class WebServiceConfig : IXmlSerializable
    {
        #region Zmienne
        private string adres;
        private bool dostepny;

        private TypAutoryzacjiSQL typAutoryzacji;
        private string login;
        private string haslo;
        private int timeout;
        #endregion
        #region Properties

        public string Adres
        {
            get { return adres; }
            set { adres = value; }
        }

        public bool Dostepny
        {
            get { return dostepny; }
            set { dostepny = value; }
        }

        public TypAutoryzacjiSQL TypAutoryzacji
        {
            get { return typAutoryzacji; }
            set { typAutoryzacji = value; }
        }

        public string Login
        {
            get { return login; }
            set { login = value; }
        }
        public string Haslo
        {
            get { return haslo; }
            set { haslo = value; }
        }

        public int TimeOut
        {
            get { return timeout; }
            set { timeout = value; }
        }

        #endregion
        #region Konstruktor

        public WebServiceConfig() { }

        /// <summary>
        /// Konstruktor wypełnia klasę wartościami wejściowymi
        /// </summary>
        public WebServiceConfig(string adres, bool dostepny, TypAutoryzacjiSQL typAutoryzacji, string login,
                                string haslo, int timeout)
        {
            this.adres = adres;
            this.dostepny = dostepny;
            this.typAutoryzacji = typAutoryzacji;
            this.login = login;
            this.haslo = haslo;
            this.timeout = timeout;
        }
        #endregion Konstruktor

        #region Implementacja IXmlSerializable
        public void Serialize(XmlSerializer doc, XmlNode node)
        {
            doc.CreateAttribute(node, "Adres", adres);
            doc.CreateAttribute(node, "Dostepny", dostepny ? "yes" : "no");
            // The enum is stored by member name, so renaming a TypAutoryzacjiSQL member makes
            // older files fail Enum.Parse in Deserialize and fall back to an empty config.
            doc.CreateAttribute(node, "TypAutoryzacji", System.Enum.GetName(typeof(TypAutoryzacjiSQL), typAutoryzacji));
            doc.CreateAttribute(node, "Login", login);
            doc.CreateAttribute(node, "Haslo", haslo);
            doc.CreateAttribute(node, "TimeOut", Lib.Conv.ToString(timeout));
        }

        public WebServiceConfig Deserialize(System.Xml.XmlNode n)
        {
            try
            {
                // A missing TimeOut attribute gives 600000 ms; a stored 60000 is then raised to
                // 600000 below, while any other stored value is kept as is.
                int timeOut = n.Attributes["TimeOut"] != null ? Lib.Conv.ToInt32(n.Attributes["TimeOut"].Value, false, 600000) : 600000;
                //Okreslenie na nowo TimeOut'a dla WebSerwisow o starej wartosc = 60000 ms
                        if (timeOut == 60000)
                    {
                            timeOut = 600000; //Nowa wartosc =  600000 ms 
                     }
                // Adres, Dostepny and TypAutoryzacji are required: if any is absent or the type
                // name is unknown, the exception lands in the catch below; Login and Haslo default
                // to empty strings.
                return new WebServiceConfig(n.Attributes["Adres"].Value,
                    "yes" == n.Attributes["Dostepny"].Value,
                    (TypAutoryzacjiSQL)System.Enum.Parse(typeof(TypAutoryzacjiSQL), n.Attributes["TypAutoryzacji"].Value),
                    n.Attributes["Login"] != null ? n.Attributes["Login"].Value : "",
                    n.Attributes["Haslo"] != null ? n.Attributes["Haslo"].Value : "",
                        timeOut);
            }
            catch
            {
                // Any failure yields a config built by the default constructor: null address and
                // credentials, not available, timeout 0 and the enum's zero value.
                return new WebServiceConfig();
            }
        }
        #endregion
    }
}
