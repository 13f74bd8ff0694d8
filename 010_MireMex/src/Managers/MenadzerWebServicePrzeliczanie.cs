/*
 * Lazily created singleton that forwards requests to the IxdavelWebService proxy. Each public call
 * builds a fresh proxy and passes it through UstalDanePolaczenia, which applies the configured
 * address, timeout and credentials before the service is called. PobierzRozmiarPaczki asks for the
 * package size, and WyslijZapytania sends a batch of queries in one array. Exceptions thrown by
 * the service call are written to the log, and a sentinel value is returned in their place.
 */
using System;
using System.Collections.Generic;

using MireMex.Kontrolki;
using MireMex.Model;

namespace MireMex.Managers
{
    public class MenadzerWebServicePrzeliczanie
    {
        /// <summary>
        /// Set on first access to Instancja; the private constructor means no other instance can be
        /// created.
        /// </summary>
        private static MenadzerWebServicePrzeliczanie instancja;

        public static MenadzerWebServicePrzeliczanie Instancja
        {
            get
            {
                if (instancja == null)
                    instancja = new MenadzerWebServicePrzeliczanie();
                return instancja;
            }
        }

        private MenadzerWebServicePrzeliczanie() { }

        /// <summary>
        /// Configure web service.
        /// </summary>
        private bool UstalDanePolaczenia(IxdavelWS.IxdavelWebService ws)
        {
            // An empty or malformed address returns false before the proxy is touched, so callers
            // skip the service call entirely.
            string adres = MenadzerKonfiguracji.Instance.WebServiceConfig.Adres;

            if (string.IsNullOrEmpty(adres) ||
                !Uri.IsWellFormedUriString(adres, UriKind.RelativeOrAbsolute))
                return false;

            ws.Url = adres;

            ws.Timeout = MenadzerKonfiguracji.Instance.WebServiceConfig.TimeOut;

            // Windows mode uses the current user's default credentials. Prompt mode shows a login
            // dialog, and cancelling it returns false. SQL mode splits the configured login into
            // user and domain and pairs it with the configured password. Any other value leaves
            // the credentials unset but still returns true.
            switch (MenadzerKonfiguracji.Instance.WebServiceConfig.TypAutoryzacji)
            {
                case Serwery.TypAutoryzacjiSQL.taAutoryzacjaWidows:
                    ws.Credentials = System.Net.CredentialCache.DefaultCredentials;
                    break;
                case Serwery.TypAutoryzacjiSQL.taAutoryzacjaZPytaniem:
                    Serwery.InputLoginIHaslo form = new Serwery.InputLoginIHaslo("Wprowadź login i hasło do WebService");
                    if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    ws.Credentials = new System.Net.NetworkCredential(form.Login, form.Haslo);
                    else
                        return false;
                    break;
                case Serwery.TypAutoryzacjiSQL.taAutoryzacjaSQL:
                    string user, domain;
                    KonfiguratorWebService.RozdzielDomene
                        (MenadzerKonfiguracji.Instance.WebServiceConfig.Login,
                        out user, out domain);
                    ws.Credentials = new System.Net.NetworkCredential(
                        user,
                        MenadzerKonfiguracji.Instance.WebServiceConfig.Haslo,
                        domain
                        );
                    break;
            }
            return true;
        }


        public int PobierzRozmiarPaczki()
        {
            IxdavelWS.IxdavelWebService ws = new IxdavelWS.IxdavelWebService();
            // int.MinValue is returned when the configuration is rejected or the call throws, so
            // callers can tell it apart from a real size.
            int odpowiedz = int.MinValue;

            try
            {
                if (UstalDanePolaczenia(ws))
                    odpowiedz = ws.getPackSize();
            }
            catch (Exception ex)
            {
                Lib.Log.Add(this.GetType(), Lib.LogObjects.Kategoria.Error,
                     "Nie powiodło się pobieranie odpowiedzi z WebService. Treść błędu: " + ex.ToString());
            }

            return odpowiedz;
        }



        /// <summary>
        /// Wysyła zapytanie na serwer, przy założeniu że wszystkie będą na ten sam Server i Catalog.
        /// </summary>
        public string[] WyslijZapytania(char typZapytan, string connStr, List<string> zapytania)
        {
            IxdavelWS.IxdavelWebService ws = new IxdavelWS.IxdavelWebService();
            
            // A null result here means the address is invalid or the login dialog was cancelled;
            // the catch below can also yield null.
            if (!UstalDanePolaczenia(ws))
                return null;

            // One extra slot is needed because element 0 is a header, not a query.
            string[] zapytaniaTab = new string[zapytania.Count + 1];

            // The query type character is glued directly onto the connection string, so 'Q' and
            // "Server=x" give "QServer=x".
            zapytaniaTab[0] = typZapytan + connStr;

            for (int i = 1; i <= zapytania.Count; i++)
            {
                // Each query gets a "." prefix. For example, queries "A" and "B" give ["Q<conn>",
                // ".A", ".B"].
                zapytaniaTab[i] = "." + zapytania[i - 1];
            }

            string[] odpowiedz = null;
            try
            {
                odpowiedz = ws.Zapytania(zapytaniaTab);
            }
            catch (Exception ex)
            {
                // The failure is logged and not rethrown, so the caller receives null.
                Lib.Log.Add(this.GetType(), Lib.LogObjects.Kategoria.Error, 
                    "Nie powiodło się pobieranie odpowiedzi z WebService. Treść błędu: "+ex.ToString());
            }

            return odpowiedz;
        }
    }
}
