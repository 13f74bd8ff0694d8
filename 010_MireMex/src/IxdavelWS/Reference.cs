using System;
using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace MireMex.IxdavelWS
{
    /// <summary>
    /// Klient SOAP usługi przekazującej zapytania do serwerów klienta (document/literal, SOAP 1.1); adres, czas oczekiwania i poświadczenia ustawia wywołujący (WebServiceConfig).
    /// </summary>
    [WebServiceBinding(Name = "IxdavelWebServiceSoap", Namespace = "http://tempuri.org/")]
    public class IxdavelWebService : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("http://tempuri.org/getPackSize")]
        public int getPackSize()
        {
            return (int)Invoke("getPackSize", new object[0])[0];
        }

        [SoapDocumentMethod("http://tempuri.org/Zapytania")]
        public string[] Zapytania(string[] zapytania)
        {
            return (string[])Invoke("Zapytania", new object[] { zapytania })[0];
        }
    }

    /// <summary>
    /// Results of the service's asynchronous calls, as the *CompletedEventHandler delegates take them.
    /// </summary>
    public class WynikOperacjiEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;
        public WynikOperacjiEventArgs(object[] results, Exception error, bool cancelled, object userState) : base(error, cancelled, userState) { this.results = results; }
        public object Result { get { RaiseExceptionIfNecessary(); return results[0]; } }
    }

    public class ZapytaniaCompletedEventArgs : WynikOperacjiEventArgs { public ZapytaniaCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public class getPackSizeCompletedEventArgs : WynikOperacjiEventArgs { public getPackSizeCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public class testLoginCompletedEventArgs : WynikOperacjiEventArgs { public testLoginCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public class testMdxSelectCompletedEventArgs : WynikOperacjiEventArgs { public testMdxSelectCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public class testUserNameCompletedEventArgs : WynikOperacjiEventArgs { public testUserNameCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public class testWorkbookLinkCompletedEventArgs : WynikOperacjiEventArgs { public testWorkbookLinkCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
}
