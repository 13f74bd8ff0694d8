/*
 * Sends a registration to a web service. Rejestruj connects through Polacz, fetches the data of
 * the application coded "Ixdavel" as an XML string and parses it with Aplikacja to get its id. It
 * then submits the chosen options and contact details under that id, parses the XML reply with
 * Response, and returns either the reply's comment or "Error". Both parsers swallow every failure
 * and keep their defaults, so bad service output shows up as an Id of 0 or an error reply, never
 * as an exception. Proxy and URL settings come from MenadzerAppConfig on each connection.
 */
using System;
using System.Net;
using System.Xml;
using Lib;
using Registry.AktualizatorWebService;
using IManagerJezykow = Lib.IManagerJezykow;

namespace Registry
{
    public class MenadzerWebService
    {
        private static readonly IManagerJezykow Lang = MenadzerJezykow.ForClass(MenadzerJezykow.Project.Registry, typeof(MenadzerWebService));

        #region XML Parser
        /// <summary>
        /// Parses an aplikacja XML document into id, name, code and version. On empty input, a
        /// missing element or any exception the fields keep their defaults: Id 0 and null strings.
        /// </summary>
        private class Aplikacja
        {
            private readonly Int32 _id;
            private readonly String _nazwa;
            private readonly String _kod;
            private readonly String _wersja;

            public Int32 Id
            {
                get { return _id; }
            }
            public String Nazwa
            {
                get { return _nazwa; }
            }
            public String Kod
            {
                get { return _kod; }
            }
            public String Wersja
            {
                get { return _wersja; }
            }

            public Aplikacja(String xml)
            {
                if (xml == null || xml.Trim() == "")
                    return;
                try
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.LoadXml(xml);

                    XmlNode idNode = xmlDoc.SelectSingleNode(@"/aplikacja/id");
                    XmlNode nazwaNode = xmlDoc.SelectSingleNode(@"/aplikacja/nazwa");
                    XmlNode kodNode = xmlDoc.SelectSingleNode(@"/aplikacja/kod");
                    XmlNode wersjaNode = xmlDoc.SelectSingleNode(@"/aplikacja/wersja");

                    // All four elements must be present, otherwise nothing is assigned. Rejestruj
                    // still sends the resulting Id of 0.
                    if (idNode == null || nazwaNode == null || kodNode == null || wersjaNode == null)
                        return;

                    _id = Conv.ToInt32(idNode.InnerText);
                    _nazwa = nazwaNode.InnerText;
                    _kod = kodNode.InnerText;
                    _wersja = wersjaNode.InnerText;
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Parses the service's reply into a type and a comment. It starts as Blad with a localized
        /// parse-failure message that embeds the raw xml, so an empty, malformed or incomplete
        /// reply reads as an error.
        /// </summary>
        private class Response
        {
            private readonly ResponseType _responseType;
            private readonly String _comment;

            public ResponseType ResponseType
            {
                get { return _responseType; }
            }
            public String Comment
            {
                get { return _comment; }
            }

            public Response(String xml)
            {
                _responseType = ResponseType.Blad;
                _comment = Lang.GetMsg("NieUdaloSieSparsowanieOdpowiedzi", new object[] { xml });
                if (xml == null || xml.Trim() == "")
                    return;

                try
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.LoadXml(xml);

                    XmlNode responseTypeNode = xmlDoc.SelectSingleNode(@"/response/responseType");
                    XmlNode commentNode = xmlDoc.SelectSingleNode(@"/response/comment");

                    if (responseTypeNode == null || commentNode == null)
                        return;

                    // Enum.Parse accepts the names "OK" and "Blad" or numeric strings such as "0".
                    // An unknown value throws and is swallowed before the comment is read, so the
                    // result stays Blad with the default message.
                    _responseType = (ResponseType)Enum.Parse(typeof(ResponseType), responseTypeNode.InnerText);
                    _comment = commentNode.InnerText;
                }
                catch
                {
                }
            }
        }
        private enum ResponseType
        {
            OK = 0,
            Blad = 1
        }
        #endregion

        #region Singleton
        private static MenadzerWebService _instance;
        public static MenadzerWebService Instance
        {
            get { return _instance ?? (_instance = new MenadzerWebService()); }
        }

        private MenadzerWebService()
        {
        }
        #endregion

        /// <summary>
        /// Returns "Error" for any Blad reply, including replies that failed to parse, and
        /// otherwise returns the comment text the service sent back.
        /// </summary>
        public string Rejestruj(int[] listaOpcji, string email, string imie, string nazwisko, string firma, string telefon)
        {
            var service = Polacz();
            if (service == null) return null;
            // If the application data cannot be parsed, aplikacja.Id is 0 and the registration
            // below is still sent with it.
            var aplikacja = new Aplikacja(service.PobierzDaneAplikacji("Ixdavel"));
            var response = new Response(service.Rejestruj(aplikacja.Id, listaOpcji, email, imie, nazwisko, firma, telefon));
            return response.ResponseType == ResponseType.Blad ? "Error" : response.Comment;
        }

        /// <summary>
        /// With a non-blank WebProxyAddress, builds an explicit proxy that bypasses local addresses
        /// and has an empty bypass list. It adds a NetworkCredential from the user name and
        /// password keys only when WebProxyUserName is non-blank. Otherwise it uses the system
        /// proxy with default credentials.
        /// </summary>
        private Service Polacz()
        {
            Service ws = MenadzerAppConfig.Instance["WebProxyAddress"] != null && MenadzerAppConfig.Instance["WebProxyAddress"].Trim() != "" ?
                         new Service { Proxy = (MenadzerAppConfig.Instance["WebProxyUserName"] ?? "").Trim() != "" ?
                                               new WebProxy(MenadzerAppConfig.Instance["WebProxyAddress"], true, new String[] { }, new NetworkCredential(MenadzerAppConfig.Instance["WebProxyUserName"], MenadzerAppConfig.Instance["WebProxyUserPassword"])) :
                                               new WebProxy(MenadzerAppConfig.Instance["WebProxyAddress"], true) }
                             :
                         new Service { Proxy = WebRequest.GetSystemWebProxy(), UseDefaultCredentials = true };

            // The endpoint comes from the IxdavelAktualizatorURL key and is read on every
            // connection.
            ws.Url = MenadzerAppConfig.Instance["IxdavelAktualizatorURL"];

            return ws;
        }
    }
}
