using System;
using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace MireMex.AktualizatorWebService
{
    /// <summary>
    /// Klient SOAP serwisu aktualizacji i rejestracji (document/literal, SOAP 1.1); adres ustawia wywołujący (IxdavelAktualizatorURL).
    /// </summary>
    [WebServiceBinding(Name = "ServiceSoap", Namespace = "http://tempuri.org/")]
    public class Service : SoapHttpClientProtocol
    {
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

        [SoapDocumentMethod("http://tempuri.org/Licencja_PobierzOpcje")]
        public string Licencja_PobierzOpcje(int aplikacja_id, string licencja_klucz)
        {
            return (string)Invoke("Licencja_PobierzOpcje", new object[] { aplikacja_id, licencja_klucz })[0];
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

    public class Aktualizator_CzyDostepnaAktualizacjaCompletedEventArgs : WynikOperacjiEventArgs { public Aktualizator_CzyDostepnaAktualizacjaCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public class Aktualizator_PobierzCzescPlikuCompletedEventArgs : WynikOperacjiEventArgs { public Aktualizator_PobierzCzescPlikuCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public class Aktualizator_PobierzRozmiarPlikuCompletedEventArgs : WynikOperacjiEventArgs { public Aktualizator_PobierzRozmiarPlikuCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public class LicencjaOpcja_PobierzCzescPlikuCompletedEventArgs : WynikOperacjiEventArgs { public LicencjaOpcja_PobierzCzescPlikuCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public class LicencjaOpcja_PobierzPlikiCompletedEventArgs : WynikOperacjiEventArgs { public LicencjaOpcja_PobierzPlikiCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public class LicencjaOpcja_PobierzRozmiarPlikowCompletedEventArgs : WynikOperacjiEventArgs { public LicencjaOpcja_PobierzRozmiarPlikowCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public class Licencja_PobierzOpcjeCompletedEventArgs : WynikOperacjiEventArgs { public Licencja_PobierzOpcjeCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public class PobierzDaneAplikacjiCompletedEventArgs : WynikOperacjiEventArgs { public PobierzDaneAplikacjiCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public class RejestrujCompletedEventArgs : WynikOperacjiEventArgs { public RejestrujCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public class RejestrujUruchomienieCompletedEventArgs : WynikOperacjiEventArgs { public RejestrujUruchomienieCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public class RejestrujUruchomienieNewCompletedEventArgs : WynikOperacjiEventArgs { public RejestrujUruchomienieNewCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public class RejestrujWylaczenieCompletedEventArgs : WynikOperacjiEventArgs { public RejestrujWylaczenieCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public class RejestrujWylaczenieNewCompletedEventArgs : WynikOperacjiEventArgs { public RejestrujWylaczenieNewCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
}
