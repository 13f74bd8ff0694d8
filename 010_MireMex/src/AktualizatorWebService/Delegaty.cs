using System.CodeDom.Compiler;

namespace MireMex.AktualizatorWebService
{
    [GeneratedCode("System.Web.Services", "4.0.30319.36366")]
    public delegate void Aktualizator_CzyDostepnaAktualizacjaCompletedEventHandler(object sender, Aktualizator_CzyDostepnaAktualizacjaCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.0.30319.36366")]
    public delegate void Aktualizator_PobierzCzescPlikuCompletedEventHandler(object sender, Aktualizator_PobierzCzescPlikuCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.0.30319.36366")]
    public delegate void Aktualizator_PobierzRozmiarPlikuCompletedEventHandler(object sender, Aktualizator_PobierzRozmiarPlikuCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.0.30319.36366")]
    public delegate void LicencjaOpcja_PobierzCzescPlikuCompletedEventHandler(object sender, LicencjaOpcja_PobierzCzescPlikuCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.0.30319.36366")]
    public delegate void LicencjaOpcja_PobierzPlikiCompletedEventHandler(object sender, LicencjaOpcja_PobierzPlikiCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.0.30319.36366")]
    public delegate void LicencjaOpcja_PobierzRozmiarPlikowCompletedEventHandler(object sender, LicencjaOpcja_PobierzRozmiarPlikowCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.0.30319.36366")]
    public delegate void Licencja_PobierzOpcjeCompletedEventHandler(object sender, Licencja_PobierzOpcjeCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.0.30319.36366")]
    public delegate void PobierzDaneAplikacjiCompletedEventHandler(object sender, PobierzDaneAplikacjiCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.0.30319.36366")]
    public delegate void RejestrujCompletedEventHandler(object sender, RejestrujCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.0.30319.36366")]
    public delegate void RejestrujUruchomienieCompletedEventHandler(object sender, RejestrujUruchomienieCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.0.30319.36366")]
    public delegate void RejestrujUruchomienieNewCompletedEventHandler(object sender, RejestrujUruchomienieNewCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.0.30319.36366")]
    public delegate void RejestrujWylaczenieCompletedEventHandler(object sender, RejestrujWylaczenieCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.0.30319.36366")]
    public delegate void RejestrujWylaczenieNewCompletedEventHandler(object sender, RejestrujWylaczenieNewCompletedEventArgs e);
}
