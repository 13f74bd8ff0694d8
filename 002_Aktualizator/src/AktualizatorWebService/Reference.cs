using System.Web.Services;
using System.Web.Services.Protocols;

namespace Aktualizator.AktualizatorWebService
{
    /// <summary>
    /// Klient SOAP serwisu aktualizacji (document/literal, SOAP 1.1); adres ustawia wywołujący (IxdavelAktualizatorURL).
    /// </summary>
    [WebServiceBinding(Name = "ServiceSoap", Namespace = "http://tempuri.org/")]
    public class Service : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("http://tempuri.org/PobierzDaneAplikacji")]
        public string PobierzDaneAplikacji(string kod)
        {
            return (string)Invoke("PobierzDaneAplikacji", new object[] { kod })[0];
        }

        [SoapDocumentMethod("http://tempuri.org/Licencja_PobierzOpcje")]
        public string Licencja_PobierzOpcje(int aplikacja_id, string licencja_klucz)
        {
            return (string)Invoke("Licencja_PobierzOpcje", new object[] { aplikacja_id, licencja_klucz })[0];
        }

        [SoapDocumentMethod("http://tempuri.org/LicencjaOpcja_PobierzPliki")]
        public string LicencjaOpcja_PobierzPliki(int aplikacja_id, string licencja_klucz, int licencjaOpcja_id)
        {
            return (string)Invoke("LicencjaOpcja_PobierzPliki", new object[] { aplikacja_id, licencja_klucz, licencjaOpcja_id })[0];
        }

        [SoapDocumentMethod("http://tempuri.org/LicencjaOpcja_PobierzRozmiarPlikow")]
        public string LicencjaOpcja_PobierzRozmiarPlikow(int aplikacja_id, string licencja_klucz, int licencjaOpcja_id)
        {
            return (string)Invoke("LicencjaOpcja_PobierzRozmiarPlikow", new object[] { aplikacja_id, licencja_klucz, licencjaOpcja_id })[0];
        }

        [SoapDocumentMethod("http://tempuri.org/LicencjaOpcja_PobierzCzescPliku")]
        public byte[] LicencjaOpcja_PobierzCzescPliku(int aplikacja_id, string licencja_klucz, int licencjaOpcja_id, string hash, int seq)
        {
            return (byte[])Invoke("LicencjaOpcja_PobierzCzescPliku", new object[] { aplikacja_id, licencja_klucz, licencjaOpcja_id, hash, seq })[0];
        }
    }
}
