/*
 * Keeps a single, lazily created object that talks to the updater web service and turns its XML
 * replies into typed values. Each public method gets a client from Polacz, looks up the
 * application record by a fixed code, then sends one request that carries that record's Id. The
 * nested classes parse the replies into typed values and swallow any parsing error, so their
 * fields keep their defaults. The registration methods show any server comment to the user, log
 * exceptions and rethrow them. The update check compares the publish date of each licensed option
 * with a date read from the add-in's registry key.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Data;
using System.Web;
using System.Net;
using Lib;
using MireMex.AktualizatorWebService;
using Microsoft.Win32;
using Licencja;
using Lib.LogObjects;

namespace MireMex.Managers
{
    /// <summary>
    /// Klasa pośrednicząca w komunikacji pomiędzy programem a aktualizatorem.
    /// </summary>
    public class MenadzerWebService
    {
        //############################ private ##################################

        private static MenadzerWebService instance;
        /// <summary>
        /// Created on first access and then reused for every later call, so all callers share one
        /// object.
        /// </summary>
        public static MenadzerWebService Instance
        {
            get
            {
                if (instance == null) instance = new MenadzerWebService();
                return instance;
            }
        }
        /// <summary>
        /// Private so that instances can only come from Instance.
        /// </summary>
        private MenadzerWebService()
        {

        }

        /// <summary>
        /// Member names must match the text of the responseType node exactly, because Response maps
        /// that text straight onto this enum.
        /// </summary>
        private enum ResponseType
        {
            OK,
            Blad
        }

        private class Response
        {
            private ResponseType responseType;
            private String comment;

            public ResponseType ResponseType
            {
                get { return responseType; }
            }

            public String Comment
            {
                get { return comment; }
            }

            /// <summary>
            /// Starts as Blad with a comment holding the raw reply. Both are replaced only when
            /// both nodes exist and the type text parses. For example, responseType "OK" with an
            /// empty comment gives OK and an empty Comment, and callers then show no message. Text
            /// such as "ok" makes Enum.Parse throw, and the catch leaves the Blad defaults in
            /// place.
            /// </summary>
            public Response(string xml)
            {
                responseType = ResponseType.Blad;
                comment = "Nie udało się sparsowanie odpowiedzi serwera. Treść odpowiedzi:\n\n" + xml;
                if (xml != null && xml.Trim() != "")
                {
                    try
                    {
                        XmlDocument xmlDocument = new XmlDocument();
                        // A null resolver means the document loads with no external resources
                        // fetched while parsing.
                        xmlDocument.XmlResolver = null;
                        xmlDocument.LoadXml(xml);

                        XmlNode responseTypeNode = xmlDocument.SelectSingleNode("/response/responseType");
                        XmlNode commentNode = xmlDocument.SelectSingleNode("/response/comment");

                        // Both nodes are required. If either one is missing, the defaults set
                        // above stay as they are.
                        if (responseTypeNode != null && commentNode != null)
                        {
                            responseType = (ResponseType)Enum.Parse(typeof(ResponseType), responseTypeNode.InnerText);
                            comment = commentNode.InnerText;
                        }
                    }
                    catch {}
                }
            }
        }

        private class Opcje
        {
            private List<Opcja> listaOpcji;

            public List<Opcja> ListaOpcji
            {
                get { return listaOpcji; }
            }

            /// <summary>
            /// Passing null gives an empty list, which SprawdzDostepnoscAktualizacji uses as an
            /// empty container. An exception thrown partway through keeps the options already
            /// added.
            /// </summary>
            public Opcje(string xml)
            {
                listaOpcji = new List<Opcja>();
                if (xml != null && xml.Trim() != "")
                {
                    try
                    {
                        XmlDocument xmlDocument = new XmlDocument();
                        xmlDocument.XmlResolver = null;
                        xmlDocument.LoadXml(xml);

                        XmlNode opcjeNode = xmlDocument.SelectSingleNode("/opcje");

                        if (opcjeNode != null)
                        {
                            foreach (XmlNode node in opcjeNode.ChildNodes)
                            {
                                // Each child element is reparsed on its own from its outer XML, so
                                // its paths must start at /opcja.
                                listaOpcji.Add(new Opcja(node.OuterXml));
                            }
                        }
                    }
                    catch { }
                }
            }
        }

        private class Opcja
        {
            private int id;
            private string nazwa;
            private DateTime dataPublikacji;

            public int Id
            {
                get { return id; }
            }

            public string Nazwa
            {
                get { return nazwa; }
            }

            public DateTime DataPublikacji
            {
                get { return dataPublikacji; }
                set { dataPublikacji = value; }
            }

            /// <summary>
            /// All three child nodes must exist. Otherwise Id stays 0, Nazwa stays null and
            /// DataPublikacji stays DateTime.MinValue. If a conversion throws, fields assigned
            /// before it keep their values.
            /// </summary>
            public Opcja(string xml)
            {
                if (xml != null && xml.Trim() != "")
                {
                    try
                    {
                        XmlDocument xmlDocument = new XmlDocument();
                        xmlDocument.XmlResolver = null;
                        xmlDocument.LoadXml(xml);

                        XmlNode idNode = xmlDocument.SelectSingleNode("/opcja/id");
                        XmlNode nazwaNode = xmlDocument.SelectSingleNode("/opcja/nazwa");
                        XmlNode dataPublikacjiNode = xmlDocument.SelectSingleNode("/opcja/data_publikacji");

                        if (idNode != null && nazwaNode != null && dataPublikacjiNode != null)
                        {
                            id = Conv.ToInt32(idNode.InnerText);
                            nazwa = nazwaNode.InnerText;
                            dataPublikacji = Conv.ToDateTime(dataPublikacjiNode.InnerText);
                        }
                    }
                    catch { }
                }
            }
        }

        private class Aplikacja
        {
            private int id;
            private string nazwa;
            private string kod;
            private string wersja;

            public int Id
            {
                get { return id; }
            }

            public string Nazwa
            {
                get { return nazwa; }
            }

            public string Kod
            {
                get { return kod; }
            }

            public string Wersja
            {
                get { return wersja; }
            }

            /// <summary>
            /// All four child nodes must exist. Otherwise Id stays 0 and the string properties stay
            /// null.
            /// </summary>
            public Aplikacja(string xml)
            {
                if (xml != null && xml.Trim() != "")
                {
                    try
                    {
                        XmlDocument xmlDocument = new XmlDocument();
                        xmlDocument.XmlResolver = null;
                        xmlDocument.LoadXml(xml);

                        XmlNode idNode = xmlDocument.SelectSingleNode("/aplikacja/id");
                        XmlNode nazwaNode = xmlDocument.SelectSingleNode("/aplikacja/nazwa");
                        XmlNode kodNode = xmlDocument.SelectSingleNode("/aplikacja/kod");
                        XmlNode wersjaNode = xmlDocument.SelectSingleNode("/aplikacja/wersja");

                        if (idNode != null && nazwaNode != null && kodNode != null && wersjaNode != null)
                        {
                            id = Conv.ToInt32(idNode.InnerText);
                            nazwa = nazwaNode.InnerText;
                            kod = kodNode.InnerText;
                            wersja = wersjaNode.InnerText;
                        }
                    }
                    catch { }
                }
            }
        }
        

        //########################## public ######################################

        /// <summary>
        /// Rejestruje użytkownika oraz wybrane opcje na serwerze aktualizatora
        /// </summary>
        /// <param name="listaOpcji">Kody komponentów do rejestracji</param>
        /// <param name="email">E-mail użytkownika</param>
        /// <param name="imie">Imię użytkownika</param>
        /// <param name="nazwisko">Nazwisko użytkownika</param>
        /// <param name="firma">Nazwa firmy</param>
        /// <param name="telefon">Telefon użytkownika</param>
        public bool Rejestruj(int[] listaOpcji, string email, string imie, string nazwisko, string firma, string telefon)
        {
            // Returns true only when the server reply says OK. Any exception is logged with this
            // method's name and rethrown, so callers have to handle it.
            try
            {
                Service service = Polacz();
                if (service != null)
                {
                    // The application record is fetched again on every call. If the reply does not
                    // parse, Id 0 is sent in the registration request.
                    Aplikacja aplikacja = new Aplikacja(service.PobierzDaneAplikacji("Ixdavel"));

                    Response response = new Response(service.Rejestruj(aplikacja.Id, listaOpcji, email, imie, nazwisko, firma, telefon));
                    // A non-empty server comment is shown even when the reply type is OK, so the
                    // server controls what the user sees.
                    if (response.Comment != null && response.Comment != "") Komunikaty.ShowInfo(response.Comment);
                    return response.ResponseType == ResponseType.OK;
                }
            }
            catch (Exception ex)
            {
                Log.Add(this.GetType(), Kategoria.Error, "Wystąpił błąd podczas wywoływania metody Rejestruj()", ex);
                throw;
            }
            return false;
        }

        /// <summary>
        /// Wywoływane w czasie rozruchu naszego programu
        /// </summary>
        public bool RejestrujUruchomienie(string licencja_klucz, string komputer_klucz, int? wersja_excela)
        {
            // Works like Rejestruj but reports a start-up through the New variant of the service
            // call. A null Excel version is passed on unchanged.
            try
            {
                Service service = Polacz();
                if (service != null)
                {
                    Aplikacja aplikacja = new Aplikacja(service.PobierzDaneAplikacji("Ixdavel"));

                    Response response = new Response(service.RejestrujUruchomienieNew(aplikacja.Id, licencja_klucz, komputer_klucz, wersja_excela));

                    // The comment is shown before the result is returned, so this message appears
                    // during start-up.
                    if (response.Comment != null && response.Comment != "") Komunikaty.ShowInfo(response.Comment);
                    return response.ResponseType == ResponseType.OK;
                }
            }
            catch (Exception ex)
            {
                Log.Add(this.GetType(), Kategoria.Error, "Wystąpił błąd podczas wywoływania metody RejestrujUruchomienie()", ex);
                throw;
            }
            return false;
        }

        /// <summary>
        /// Wywoływane w czasie wyłączania naszego programu
        /// </summary>
        public bool RejestrujWylaczenie(string licencja_klucz, string komputer_klucz, int? wersja_excela)
        {
            // The counterpart of RejestrujUruchomienie, called at shutdown with the same keys.
            try
            {
                Service service = Polacz();
                if (service != null)
                {
                    Aplikacja aplikacja = new Aplikacja(service.PobierzDaneAplikacji("Ixdavel"));

                    Response response = new Response(service.RejestrujWylaczenieNew(aplikacja.Id, licencja_klucz, komputer_klucz, wersja_excela));
                    if (response.Comment != null && response.Comment != "") Komunikaty.ShowInfo(response.Comment);
                    return response.ResponseType == ResponseType.OK;
                }
            }
            catch (Exception ex)
            {
                Log.Add(this.GetType(), Kategoria.Error, "Wystąpił błąd podczas wywoływania metody RejestrujWylaczenie()", ex);
                throw;
            }
            return false;
        }

        /// <summary>
        /// Sprawdza na serwerze, czy dla opcji licencji istnieje nowsza wersja programu
        /// </summary>
        public bool SprawdzDostepnoscAktualizacji()
        {
            // Unlike the registration methods, this one has no try/catch, so service and registry
            // exceptions reach the caller without being logged here.
            Service service = Polacz();
            // An unregistered program never contacts the licence options endpoint and always gets
            // false.
            if (service != null && Licencja.MenadzerLicencji.Instance.Licencja.ProgramZarejestrowany)
            {
                Opcje opcjeDoAktualizacji = new Opcje(null);

                // 0. pobierz aplikację
                Aplikacja aplikacja = new Aplikacja(service.PobierzDaneAplikacji("Ixdavel"));

                // 1. pobierz opcje licencji
                Opcje listaOpcjiLicencji = new Opcje(service.Licencja_PobierzOpcje(aplikacja.Id, Licencja.MenadzerLicencji.Instance.Licencja.KluczRejestracyjny));

                // 2. poddaj każdą opcję licencji skanowaniu czy wymaga aktualizacji
                if (listaOpcjiLicencji != null)
                {
                    DateTime dataInstalacji;
                    foreach (Opcja item in listaOpcjiLicencji.ListaOpcji)
                    {
                        // Each option gets its own installed date, falling back to the general
                        // application date.
                        dataInstalacji = ZwrocDateSkladnikaAplikacji(item.Id);
                        // An option counts as outdated when its publish date is strictly later.
                        // For example, publish 2 March against installed 1 March adds it, while
                        // equal dates do not.
                        if (item.DataPublikacji > dataInstalacji) opcjeDoAktualizacji.ListaOpcji.Add(item);
                    }
                }
                // Only the count matters. The collected options are not returned.
                return (listaOpcjiLicencji != null && opcjeDoAktualizacji.ListaOpcji.Count > 0);
            }
            return false;
        }


        //############################ bebechy #####################################

        /// <summary>
        /// Tworzy połączenie z web servisem
        /// </summary>
        private Service Polacz()
        {
            Service service;
            // Proxy settings come from the app config. A blank or missing WebProxyAddress falls
            // through to the system proxy below.
            if (MenadzerAppConfig.Instance["WebProxyAddress"] != null && MenadzerAppConfig.Instance["WebProxyAddress"].Trim() != "")
            {
                WebProxy webProxy = null;
                // A configured user name means explicit credentials, with WebProxyUserPassword
                // paired to it. Otherwise the current user's default network credentials are used.
                // The true argument bypasses the proxy for local addresses, and the empty array
                // adds no other bypass entries.
                if (MenadzerAppConfig.Instance["WebProxyUserName"] != null && MenadzerAppConfig.Instance["WebProxyUserName"].Trim() != "")
                    webProxy = new WebProxy(MenadzerAppConfig.Instance["WebProxyAddress"], true, new String[] { }, new NetworkCredential(MenadzerAppConfig.Instance["WebProxyUserName"], MenadzerAppConfig.Instance["WebProxyUserPassword"]));
                else
                    webProxy = new WebProxy(MenadzerAppConfig.Instance["WebProxyAddress"], true, new String[] { }, CredentialCache.DefaultNetworkCredentials);

                service = new Service();
                service.Proxy = webProxy;
            }
            else
            {
                service = new Service();
                // The system proxy is combined with UseDefaultCredentials so that the current
                // Windows user is sent to the service.
                service.Proxy = WebRequest.GetSystemWebProxy();
                service.UseDefaultCredentials = true;
            }

            // The URL is set last on both branches, so the endpoint always comes from
            // IxdavelAktualizatorURL whichever proxy path was taken.
            service.Url = MenadzerAppConfig.Instance["IxdavelAktualizatorURL"];
            return service;
        }

        /// <summary>
        /// Zwraca datę składnika aplikacji zapisaną w rejestrze dla danej opcji,
        /// a w razie jej braku ogólną datę aplikacji
        /// </summary>
        private DateTime ZwrocDateSkladnikaAplikacji(int licencjaOpcja_id)
        {
            // The value name is built from the option id; id 7, for example, reads
            // AppOptionReleaseDate_7.
            string dataOpcji = PobierzWartoscRejestru("Aktualizator", "AppOptionReleaseDate_" + licencjaOpcja_id.ToString());
            // PobierzWartoscRejestru returns "" rather than null when nothing is stored, so the
            // empty test is the one that triggers the fallback to AppReleaseDate.
            if (dataOpcji == null || dataOpcji == "") dataOpcji = PobierzWartoscRejestru("Aktualizator", "AppReleaseDate");
            // When neither registry value exists, an empty string goes to Conv.ToDateTime with
            // DateTime.MaxValue. If that value comes back, no publish date can exceed it and the
            // option is not counted as outdated.
            return Conv.ToDateTime(dataOpcji, false, DateTime.MaxValue);
        }

        /// <summary>
        /// Pobiera wartość z klucza rejestru dodatku
        /// </summary>
        private string PobierzWartoscRejestru(string subKey, string key)
        {
            // A non-empty subKey becomes a nested path. "Aktualizator", for example, appends
            // \Aktualizator to the add-in key.
            if (subKey != "") subKey = "\\" + subKey;
            RegistryKey myRegistryKey = RegistryHelper.OpenLMSoftware(@"Microsoft\Office\Excel\Addins\IxdavelMireMex" + subKey, false);
            if (myRegistryKey != null)
            {
                object val = myRegistryKey.GetValue(key, null);
                // The stored object is converted to text through Conv. A missing key or value
                // yields "".
                if (val != null) return Conv.ToString(val);
            }
            return "";
        }

    }
}
