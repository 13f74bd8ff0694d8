using System.Web.Services;
using System.Web.Services.Protocols;

namespace Registry.AktualizatorWebService
{
    /// <summary>
    /// Klient SOAP serwisu aktualizacji i rejestracji (document/literal, SOAP 1.1).
    /// </summary>
    [WebServiceBinding(Name = "ServiceSoap", Namespace = "http://tempuri.org/")]
    public class Service : SoapHttpClientProtocol
    {
        public Service()
        {
            Url = Properties.Settings.Default.Registry_AktualizatorWebService_Service;
        }

        [SoapDocumentMethod("http://tempuri.org/PobierzDaneAplikacji")]
        public string PobierzDaneAplikacji(string kod)
        {
            return (string)Invoke("PobierzDaneAplikacji", new object[] { kod })[0];
        }

        [SoapDocumentMethod("http://tempuri.org/Rejestruj")]
        public string Rejestruj(int aplikacja_id, int[] listaOpcji, string email, string imie, string nazwisko, string firma, string telefon)
        {
            return (string)Invoke("Rejestruj", new object[] { aplikacja_id, listaOpcji, email, imie, nazwisko, firma, telefon })[0];
        }

        [SoapDocumentMethod("http://tempuri.org/RejestrujUruchomienieNew")]
        public string RejestrujUruchomienieNew(int aplikacja_id, string licencja_klucz, string komputer_klucz, int? wersja_excela)
        {
            return (string)Invoke("RejestrujUruchomienieNew", new object[] { aplikacja_id, licencja_klucz, komputer_klucz, wersja_excela })[0];
        }

        [SoapDocumentMethod("http://tempuri.org/RejestrujWylaczenieNew")]
        public string RejestrujWylaczenieNew(int aplikacja_id, string licencja_klucz, string komputer_klucz, int? wersja_excela)
        {
            return (string)Invoke("RejestrujWylaczenieNew", new object[] { aplikacja_id, licencja_klucz, komputer_klucz, wersja_excela })[0];
        }
    }
}
