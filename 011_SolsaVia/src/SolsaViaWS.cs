/*
 * Lazily builds one shared web service client for the process, with its proxy chosen from
 * application settings, and checks whether the service answers. The first read of WebSerwis
 * creates the client and later reads return the same instance. Ping calls HelloWorld through that
 * client and turns the outcome into a boolean.
 */
using System;
using System.Windows.Forms;
using System.Configuration;
using System.Net;

namespace SolsaVia
{
    internal static class SolsaViaWS
    {
        private static WebSerwis.Service _webSerwis;
        public static WebSerwis.Service WebSerwis
        {
            get
            {
                // The client is built only on first read, so proxy settings changed after that
                // have no effect until restart.
                if (_webSerwis == null)
                {
                    // A non-blank WebProxyAddress selects an explicit proxy that bypasses local
                    // addresses; otherwise the system proxy is used.
                    if (ConfigurationManager.AppSettings["WebProxyAddress"] != null && ConfigurationManager.AppSettings["WebProxyAddress"].Trim() != "")
                    {
                        WebProxy webProxy;
                        // A missing or blank user name falls back to the current user's default
                        // network credentials.
                        if ((ConfigurationManager.AppSettings["WebProxyUserName"] ?? "").Trim() != "")
                            webProxy = new WebProxy(ConfigurationManager.AppSettings["WebProxyAddress"], true, new string[]{}
                                , new System.Net.NetworkCredential(ConfigurationManager.AppSettings["WebProxyUserName"], ConfigurationManager.AppSettings["WebProxyUserPassword"]));
                        else
                            webProxy = new WebProxy(ConfigurationManager.AppSettings["WebProxyAddress"], true, new string[]{}
                                , CredentialCache.DefaultNetworkCredentials);

                        _webSerwis = new WebSerwis.Service();
                        _webSerwis.Proxy = webProxy;
                    }
                    else
                    {
                        //proxy to skonfigurowane w programie Internet Explorer
                        _webSerwis = new WebSerwis.Service();
                        _webSerwis.Proxy = WebRequest.GetSystemWebProxy();
                        _webSerwis.UseDefaultCredentials = true;
                    }
                }
                return _webSerwis;
            }
        }
        public static Boolean Ping()
        {
            try
            {
                SolsaViaWS.WebSerwis.HelloWorld();
                return true;
            }
            catch
            {
                // Any exception, including proxy or authentication failures, reports the service
                // as unreachable.
                return false;
            }
        }
    }
}
