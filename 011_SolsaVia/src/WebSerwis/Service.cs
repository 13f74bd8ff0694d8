using System.Web.Services;
using System.Web.Services.Protocols;

namespace SolsaVia.WebSerwis
{
    /// <summary>
    /// Klient usługi sieciowej konsolidacji; adres z ustawień programu.
    /// </summary>
    [WebServiceBinding(Name = "ServiceSoap", Namespace = "http://tempuri.org/")]
    public class Service : SoapHttpClientProtocol
    {
        public Service()
        {
            Url = Properties.Settings.Default.SolsaVia_localhost_Service;
        }

        [SoapDocumentMethod("http://tempuri.org/HelloWorld", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/")]
        public string HelloWorld()
        {
            return (string)Invoke("HelloWorld", new object[0])[0];
        }
    }
}
