/*
 * Runs an application self-update in a WinForms window. Once no process with the watched name is
 * running, it asks a web service for the application's data and its licensed components. It queues
 * each component whose server publication time is later than the time stored in the registry, then
 * installs it. The nested classes turn the service's XML replies into plain objects and fall back
 * to empty or default values on malformed input instead of throwing. WykonajAktualizacje drives
 * the sequence: backup of the install folder, COM unregistration, chunked download into temp files
 * per component, move into place, launch of flagged files, then COM registration and registry
 * updates. The methods share the progress bar, the status labels and the service and aplikacja
 * fields, so they run in that order on the UI thread, with Application.DoEvents keeping the window
 * responsive and letting Cancel set its flag mid-download.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Security.Policy;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using Lib;

namespace Aktualizator
{
    /// <summary>
    /// Formatka programu
    /// </summary>
    public class Aktualizator : Form
    {
        /// <summary>
        /// Member names must match the responseType element text exactly, because Response parses
        /// it with a case-sensitive Enum.Parse; any other text leaves the reply as Blad.
        /// </summary>
        private enum ResponseType
        {
            OK,
            Blad
        }
        /// <summary>
        /// Read by bAnuluj_Click: while true, a Cancel click only sets wcisnietoAnuluj and the
        /// download loop stops itself; while false, Cancel closes the form.
        /// </summary>
        private bool trwaPobieraniePlikow = false; //true podczas pobierania plików
        /// <summary>
        /// Checked by PobieraniePlikow before each chunk request; reset to false when a download
        /// starts and again when it ends or fails.
        /// </summary>
        private bool wcisnietoAnuluj = false; //true, gdy użytkownik wciśnie anuluj
        /// <summary>
        /// Set in WykonajAktualizacje; its Id is sent with every later service call, so the helper
        /// methods assume it is already filled.
        /// </summary>
        private Aplikacja aplikacja = null; //pobrana aplikacja z web serwisu
        /// <summary>
        /// Built in WykonajAktualizacje with its proxy and URL;
        /// PobierzListePlikowDoZaktualizowania, PobierzWielkoscAktualizacji and PobieraniePlikow
        /// use it and assume it is set.
        /// </summary>
        private AktualizatorWebService.Service service = null; //wskazanie na web serwis

        /// <summary>
        /// Odpowiedź z web serwisu, gdy pobiera listę plików
        /// </summary>
        private class Response
        {
            private ResponseType responseType; //typ odpowiedzi: ok lub błąd
            private string comment; //treść odpowiedzi

            /// <summary>
            /// Typ odpowiedzi: ok lub błąd
            /// </summary>
            public ResponseType ResponseType
            {
                get { return responseType; }
            }

            /// <summary>
            /// Treść odpowiedzi
            /// </summary>
            public string Comment
            {
                get { return comment; }
            }

            /// <summary>
            /// Konstruktor obiektu, ustawia wartość na podstawie xml z web serwisu
            /// </summary>
            /// <param name="xml">XML z danymi dla obiektu</param>
            public Response(string xml)
            {
                // Starts as a failure whose text is the localized parse-failure message followed
                // by the raw reply, so a missing, empty or unparsable reply still reaches callers
                // as Blad with the received text attached. Only a document with both elements
                // replaces these values, and an unrecognized responseType text throws inside the
                // try and keeps both defaults.
                responseType = ResponseType.Blad;
                comment = MenadzerJezykow.Instance.GetMsg(MenadzerJezykow.Project.Aktualizator, GetType(), MenadzerJezykow.Typ.Class, "nie_udalo_sie_sparsowanie_odpowiedzi") + xml;
                if (xml != null && xml.Trim() != "")
                    try
                    {
                        XmlDocument document = new XmlDocument();
                        document.LoadXml(xml);
                        XmlNode _responseType = document.SelectSingleNode("/response/responseType");
                        XmlNode _comment = document.SelectSingleNode("/response/comment");
                        if (_responseType != null && _comment != null)
                        {
                            responseType = (ResponseType)Enum.Parse(typeof(ResponseType), _responseType.InnerText);
                            comment = _comment.InnerText;
                        }
                    }
                    catch { }
            }
        }

        /// <summary>
        /// Obiekt klasy Pliki przechowuje listę plików, które należy zaktualizować
        /// </summary>
        private class Pliki
        {
            private List<Plik> listaPlikow; //lista plików

            /// <summary>
            /// Lista plików
            /// </summary>
            public List<Plik> ListaPlikow
            {
                get { return listaPlikow; }
            }

            /// <summary>
            /// Konstruktor obiektu, ustaw atrybut na podstawie XML z danymi z web serwisu
            /// </summary>
            /// <param name="xml">XML z web serwisu z danymi dla obiektu</param>
            public Pliki(string xml)
            {
                // The list is created before parsing, so callers get an empty list, never null,
                // when the XML is empty or invalid. Every child node of the files element is
                // handed to Plik, which leaves its fields null or false when an expected element
                // is missing.
                listaPlikow = new List<Plik>();
                if (xml != null && xml.Trim() != "")
                    try
                    {
                        XmlDocument document = new XmlDocument();
                        document.LoadXml(xml);
                        XmlNode _files = document.SelectSingleNode("/files");
                        if (_files != null)
                            foreach (XmlNode n in _files.ChildNodes)
                                listaPlikow.Add(new Plik(n.OuterXml));
                    }
                    catch { }
            }
        }

        /// <summary>
        /// Obiekt klasy Plik przechowuje informacje o pliku, który należy zaktualizować
        /// </summary>
        private class Plik
        {
            private string hash; //suma kontrolna pliku służąca do wycinania z pliku właściwych bajtów
            private string localName; //nazwa pliku
            private string localFolder; //ścieżka do pliku (względna)
            private string serverPath; //ścieżka do pliku (absolutna, z serwera)
            private bool executeAfterDownload; //czy uruchomić plik po pobraniu
            private bool deleteAfterExecute; //czy skasować plik po uruchomieniu

            /// <summary>
            /// Suma kontrolna pliku służąca do wycinania z pliku właściwych bajtów
            /// </summary>
            public string Hash
            {
                get { return hash; }
            }

            /// <summary>
            /// Nazwa pliku
            /// </summary>
            public string LocalName
            {
                get { return localName; }
            }

            /// <summary>
            /// Ścieżka do pliku (względna)
            /// </summary>
            public string LocalFolder
            {
                get { return localFolder; }
            }

            /// <summary>
            /// Ścieżka do pliku (absolutna, z serwera)
            /// </summary>
            public string ServerPath
            {
                get { return serverPath; }
            }

            /// <summary>
            /// Czy uruchomić plik po pobraniu
            /// </summary>
            public bool ExecuteAfterDownload
            {
                get { return executeAfterDownload; }
            }

            /// <summary>
            /// Czy skasować plik po uruchomieniu
            /// </summary>
            public bool DeleteAfterExecute
            {
                get { return deleteAfterExecute; }
            }

            /// <summary>
            /// Konstruktor obiektu, ustaw atrybuty na podstawie XML z danymi z web serwisu
            /// </summary>
            /// <param name="xml">XML z web serwisu z danymi dla obiektu</param>
            public Plik(string xml)
            {
                // All six elements must be present for any field to be set; otherwise the object
                // keeps null strings and false flags. If Conv.ToBoolean throws, the exception is
                // swallowed after the four string fields have already been assigned.
                if (xml != null && xml.Trim() != "")
                    try
                    {
                        XmlDocument document = new XmlDocument();
                        document.LoadXml(xml);
                        XmlNode _hash = document.SelectSingleNode("/file/hash");
                        XmlNode _localName = document.SelectSingleNode("/file/localName");
                        XmlNode _localFolder = document.SelectSingleNode("/file/localFolder");
                        XmlNode _serverPath = document.SelectSingleNode("/file/serverPath");
                        XmlNode _executeAfterDownload = document.SelectSingleNode("/file/executeAfterDownload");
                        XmlNode _deleteAfterExecute = document.SelectSingleNode("/file/deleteAfterExecute");
                        if (_hash != null && _localName != null && _localFolder != null && _serverPath != null && _executeAfterDownload != null && _deleteAfterExecute != null)
                        {
                            hash = _hash.InnerText;
                            localName = _localName.InnerText;
                            localFolder = _localFolder.InnerText;
                            serverPath = _serverPath.InnerText;
                            executeAfterDownload = Conv.ToBoolean(_executeAfterDownload.InnerText);
                            deleteAfterExecute = Conv.ToBoolean(_deleteAfterExecute.InnerText);
                        }
                    }
                    catch { }
            }
        }

        /// <summary>
        /// Obiekt klasy Opcje przechowuje listę opcji
        /// </summary>
        private class Opcje
        {
            private List<Opcja> listaOpcji; //lista opcji

            /// <summary>
            /// Lista opcji
            /// </summary>
            public List<Opcja> ListaOpcji
            {
                get { return listaOpcji; }
            }

            /// <summary>
            /// Konstruktor obiektu, ustaw atrybut na podstawie XML z danymi z web serwisu
            /// </summary>
            /// <param name="xml">XML z web serwisu z danymi dla obiektu</param>
            public Opcje(string xml)
            {
                // Same pattern as Pliki: an empty list on null, blank or malformed XML, and one
                // Opcja per child node of the opcje element.
                listaOpcji = new List<Opcja>();
                if (xml != null && xml.Trim() != "")
                    try
                    {
                        XmlDocument document = new XmlDocument();
                        document.LoadXml(xml);
                        XmlNode _opcje = document.SelectSingleNode("/opcje");
                        if (_opcje != null)
                            foreach (XmlNode n in _opcje.ChildNodes)
                                listaOpcji.Add(new Opcja(n.OuterXml));
                    }
                    catch { }
            }
        }

        /// <summary>
        /// Obiekt klasy Opcja przechowuje informacje o opcji (składniku aplikacji)
        /// </summary>
        private class Opcja
        {
            private int id; //id
            private string nazwa; //nazwa
            private DateTime dataPublikacji; //Data publikacji

            /// <summary>
            /// Id
            /// </summary>
            public int Id
            {
                get { return id; }
            }

            /// <summary>
            /// Nazwa
            /// </summary>
            public string Nazwa
            {
                get { return nazwa; }
            }

            /// <summary>
            /// Data publikacji
            /// </summary>
            public DateTime DataPublikacji
            {
                get { return dataPublikacji; }
                // The setter lets WykonajAktualizacje replace the server's publication time with
                // the local one for queued components.
                set { dataPublikacji = value; }
            }

            /// <summary>
            /// Konstruktor obiektu, ustaw atrybut na podstawie XML z danymi z web serwisu
            /// </summary>
            /// <param name="xml">XML z web serwisu z danymi dla obiektu</param>
            public Opcja(string xml)
            {
                // Fields are set only when all three elements exist; if Conv.ToDateTime fails, the
                // exception is swallowed with id and nazwa already assigned.
                if (xml != null && xml.Trim() != "")
                    try
                    {
                        XmlDocument document = new XmlDocument();
                        document.LoadXml(xml);
                        XmlNode _id = document.SelectSingleNode("/opcja/id");
                        XmlNode _nazwa = document.SelectSingleNode("/opcja/nazwa");
                        XmlNode _dataPublikacji = document.SelectSingleNode("/opcja/data_publikacji");
                        if (_id != null && _nazwa != null && _dataPublikacji != null)
                        {
                            id = Conv.ToInt32(_id.InnerText);
                            nazwa = _nazwa.InnerText;
                            dataPublikacji = Conv.ToDateTime(_dataPublikacji.InnerText);
                        }
                    }
                    catch { }
            }
        }

        /// <summary>
        /// Obiekt klasy Aplikacja przechowuje informacje o aplikacji
        /// </summary>
        private class Aplikacja
        {
            private int id; //id aplikacji
            private string nazwa; //nazwa aplikacji
            private string kod; //kod aplikacji
            private string wersja; //wersja aplikacji

            /// <summary>
            /// Id aplikacji
            /// </summary>
            public int Id
            {
                get { return id; }
            }

            /// <summary>
            /// Nazwa aplikacji
            /// </summary>
            public string Nazwa
            {
                get { return nazwa; }
            }

            /// <summary>
            /// Kod aplikacji
            /// </summary>
            public string Kod
            {
                get { return kod; }
            }

            /// <summary>
            /// Wersja aplikacji
            /// </summary>
            public string Wersja
            {
                get { return wersja; }
            }

            /// <summary>
            /// Konstruktor obiektu, ustaw atrybuty na podstawie XML z danymi z web serwisu
            /// </summary>
            /// <param name="xml">XML z web serwisu z danymi dla obiektu</param>
            public Aplikacja(string xml)
            {
                // Fields are set only when id, nazwa, kod and wersja all exist.
                // WykonajAktualizacje inspects Id to decide whether the reply carried application
                // data, and later writes Wersja to the registry as AppVersion.
                if (xml != null && xml.Trim() != "")
                    try
                    {
                        XmlDocument document = new XmlDocument();
                        document.LoadXml(xml);
                        XmlNode _id = document.SelectSingleNode("/aplikacja/id");
                        XmlNode _nazwa = document.SelectSingleNode("/aplikacja/nazwa");
                        XmlNode _kod = document.SelectSingleNode("/aplikacja/kod");
                        XmlNode _wersja = document.SelectSingleNode("/aplikacja/wersja");
                        if (_id != null && _nazwa != null && _kod != null && _wersja != null)
                        {
                            id = Conv.ToInt32(_id.InnerText);
                            nazwa = _nazwa.InnerText;
                            kod = _kod.InnerText;
                            wersja = _wersja.InnerText;
                        }
                    }
                    catch { }
            }
        }

        private Label lOpisOperacji;
        private ProgressBar pbPostepOperacji;
        private Button bAnuluj;
        private Button bPowtorz;
        private PictureBox pictureBox1;
        private Label lNazwaAplikacji;
        private Label lKluczWartosc;
        private Label lStronaWWW;
        private Label lEmail;
        private LinkLabel lStronaWWWAdres;
        private LinkLabel lEmailAdres;
        private Timer tWait;
        private Label lRozmiarOperacji;
        private Label lKlucz;
        private Label lWersja;
        private Label lWersjaWartosc;

        //zwraca ścieżkę do aplikacji
        private string installPath = null;
        private string InstallPath
        {
            get
            {
                // Resolved once and then cached. It tries the InstallPath value under the
                // configured application registry key, then the directory of the running
                // executable, then a third fallback branch. The registry and executable values get
                // a trailing backslash so callers can append a folder and name directly, as in
                // InstallPath + "bin\\" + "a.dll".
                if (installPath == null)
                {
                    RegistryKey key = RegistryHelper.OpenLMSoftware(ConfigurationManager.AppSettings["ApplicationRegistryKey"], false);
                    if (key != null)
                    {
                        object value = key.GetValue("InstallPath", null, RegistryValueOptions.None);
                        if (value != null)
                        {
                            installPath = value.ToString();
                            installPath = installPath.EndsWith("\\") ? installPath : installPath + "\\";
                        }
                    }
                    if (installPath == null || installPath.Trim() == "")
                    {
                        installPath = Path.GetDirectoryName(Application.ExecutablePath);
                        if (installPath != null)
                            installPath = installPath.EndsWith("\\") ? installPath : installPath + "\\";
                    }
                    if (installPath == null || installPath.Trim() == "")
                    {
                        installPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                        if (installPath != null)
                        {
                            installPath = installPath.EndsWith("\\") ? installPath : installPath + "\\";
                            installPath = "IxdavelBI\\";
                        }
                    }
                }
                return installPath;
            }
        }

        /// <summary>
        /// Konstruktor formatki
        /// </summary>
        public Aktualizator()
        {
            InitializeComponent();
            // Runs after InitializeComponent so every control already exists when the form is
            // handed to the language manager.
            MenadzerJezykow.Instance.ApplyForForm(MenadzerJezykow.Project.Aktualizator, this);
        }

        ///<summary>
        /// Zwraca tesk komunikatu dla danego klucza w formatce
        ///</summary>
        public string LangMsg(string id)
        {
            // Every user-facing status and error string of the update flow is looked up by key
            // through this method.
            return MenadzerJezykow.Instance.GetMsg(MenadzerJezykow.Project.Aktualizator, this, id);
        }

        /// <summary>
        /// Zdarzenie wykonywane w momencie, gdy okno zostanie poprawnie załadowane
        /// Pobiera wersję oraz klucz rejstracyjny
        /// Wyszukuje dane o witrynie z rejstru
        /// Uruchamia bezpośrednio autoupdate
        /// </summary>
        private void Aktualizator_Shown(object sender, EventArgs e)
        {
            // The version comes from the installed assembly's informational version, falling back
            // to "3.1"; the key is the registry value AppKey.
            lWersjaWartosc.Text = PobierzWersjeAplikacji(null); //pobranie wersji
            lKluczWartosc.Text = PobierzWartoscRejestru("Aktualizator", "AppKey"); //pobranie klucza

            //wyszukuje adresu witryny
            lStronaWWWAdres.Text = PobierzWartoscRejestru("Aktualizator", "AppWWW");
            // PobierzWartoscRejestru returns "" when the value is missing, so an absent AppWWW
            // hides both the link and its caption.
            if (lStronaWWWAdres.Text == null || lStronaWWWAdres.Text == "")
            {
                lStronaWWWAdres.Visible = false;
                lStronaWWW.Visible = false;
            }

            //wyszukuje adresu wsparcia
            lEmailAdres.Text = PobierzWartoscRejestru("Aktualizator", "AppSupport");
            // Same rule for AppSupport: no value hides the support link and its caption.
            if (lEmailAdres.Text == null || lEmailAdres.Text == "")
            {
                lEmailAdres.Visible = false;
                lEmail.Visible = false;
            }

            // The update does not start here: each timer Tick runs SprawdzCzyExcelWylaczony, which
            // calls WykonajAktualizacje only once no process with the watched name remains.
            tWait.Enabled = true; //uruchamia wykonywanie autoupdate przy pomocy Timera
        }

        /// <summary>
        /// Procedura realizuje przeprowadzenie procesu autoupdate
        /// </summary>
        private void WykonajAktualizacje()
        {
            // Everything runs on the UI thread. The outer catch shows any exception that escapes
            // the step handlers, such as a FormatException from ZwrocDateSkladnikaAplikacji.
            try
            {
                string licencja_klucz = PobierzWartoscRejestru("Aktualizator", "AppKey");
                string regasmPath = GetRegAsmLocation();

                // Cancel stays disabled during the run except while chunks download and after an
                // error, info or completion message. This keeps the form from closing while files
                // are being replaced.
                bAnuluj.Text = LangMsg("Anuluj");
                bAnuluj.Enabled = false;
                pbPostepOperacji.Visible = false;

                //prezentuje wiadomość o braku klucza
                if (licencja_klucz == null || licencja_klucz == "")
                {
                    // An empty AppKey stops the run before any network access.
                    EndWithError(LangMsg("ProgramNiezarejestrowany"));
                    return; //przerwanie dalszej części aktualizacji
                }

                //tworzenie obiektu dostępu do web serwisu
                SetDescription(LangMsg("NawiazywaniePolaczeniaZSerwerem"), "");
                // A configured WebProxyAddress takes precedence. Explicit credentials are used
                // only when the user name is non-blank and a password entry exists; otherwise the
                // default credentials are used, and local addresses bypass the proxy in both
                // cases. Without the setting, the system proxy and default credentials are used.
                try
                {
                    //utworzenie web serwisu
                    if (ConfigurationManager.AppSettings["WebProxyAddress"] != null && ConfigurationManager.AppSettings["WebProxyAddress"].Trim() != "")
                    {
                        WebProxy wp = null;
                        if (ConfigurationManager.AppSettings["WebProxyUserName"] != null && ConfigurationManager.AppSettings["WebProxyUserPassword"] != null
                            && ConfigurationManager.AppSettings["WebProxyUserName"].Trim() != "")
                            wp = new WebProxy(ConfigurationManager.AppSettings["WebProxyAddress"], true, new string[] { }, new NetworkCredential(ConfigurationManager.AppSettings["WebProxyUserName"], ConfigurationManager.AppSettings["WebProxyUserPassword"]));
                        else
                            wp = new WebProxy(ConfigurationManager.AppSettings["WebProxyAddress"], true, new string[] { }, CredentialCache.DefaultCredentials);
                        service = new AktualizatorWebService.Service();
                        service.Proxy = wp;
                    }
                    else
                    {
                        service = new AktualizatorWebService.Service();
                        service.Proxy = WebRequest.GetSystemWebProxy();
                        service.UseDefaultCredentials = true;
                    }
                    // The endpoint comes from MenadzerAppConfig, not from ConfigurationManager
                    // like the proxy settings.
                    service.Url = MenadzerAppConfig.Instance["IxdavelAktualizatorURL"];
                }
                catch (Exception ex)
                {
                    EndWithError(LangMsg("NieUdaloSieNawiazacPolaczenia"), ex);
                    return; //przerwij dalejsze wykonywanie aktualizacji
                }

                //pobiera informację o aplikacji
                SetDescription(LangMsg("PobieranieInformacjiOAplikacji"), "");
                try
                {
                    // The registry value AppIdentity selects the application on the server.
                    aplikacja = new Aplikacja(service.PobierzDaneAplikacji(PobierzWartoscRejestru("Aktualizator", "AppIdentity")));
                    // An Id equal to Int32.MinValue is treated as no application data and sent to
                    // the catch below with its own message.
                    if (aplikacja.Id == Int32.MinValue) //jeśli nie uzyskano informacji o aplikacji
                        throw new Exception(LangMsg("SerwerAktualizacjiNieZwrocilInformacjiOAplikacji"));
                }
                catch (Exception ex)
                {
                    EndWithError(LangMsg("WystapilBladPodczasPobieraniaInformacjiOAplikacji"), ex);
                    return;
                }

                //sprawdza czy występują jakiekolwiek pliki
                SetDescription(LangMsg("SprawdzanieCzySaDostepneAktualizacje"), "");
                // Pre-assigned with an empty list so the variable is definitely assigned before
                // the try.
                Opcje _listaOpcji = new Opcje(null);
                try
                {
                    _listaOpcji = new Opcje(service.Licencja_PobierzOpcje(aplikacja.Id, licencja_klucz));
                    // An empty component list counts as a server error here. That differs from the
                    // later case where every component is already current, which ends with an info
                    // message.
                    if (_listaOpcji == null || _listaOpcji.ListaOpcji.Count == 0)
                        throw new Exception(LangMsg("SerwerAktualizacjiNieZwrocilPoprawnejListySkladnikowDoZaktualizowania")); //przerwanie dalszej części aktualizacji
                }
                catch (Exception ex)
                {
                    EndWithError(LangMsg("WystapilBladPodczasSprawdzaniaDostepnosciAktualizacji"), ex);
                    return;
                }

                SetDescription(LangMsg("AnalizowanieListySkladnikowDoZaktualizowania"), "");
                Opcje _listaOpcjiDoPobrania = new Opcje(null);
                // A component is queued only when the server's publication time is strictly later
                // than the local one from ZwrocDateSkladnikaAplikacji; equal or earlier times are
                // skipped.
                foreach (Opcja l in _listaOpcji.ListaOpcji)
                {
                    DateTime option_data_publikacji = ZwrocDateSkladnikaAplikacji(l.Id);
                    if (l.DataPublikacji > option_data_publikacji)
                    {
                        // Overwrites the queued component's date with the local value; the
                        // registry date is written separately, only after every component
                        // succeeds.
                        l.DataPublikacji = option_data_publikacji;
                        _listaOpcjiDoPobrania.ListaOpcji.Add(l);
                    }
                }
                // Nothing is newer on the server, so the run ends with an info message and the
                // retry button shown but disabled.
                if (_listaOpcjiDoPobrania.ListaOpcji.Count == 0)
                {
                    EndWithInfo(LangMsg("BrakDostepnychAktualizacji"));
                    return;
                }

                //tworzy katalog tymczasowy służący do wykonania kopi zapasowej aplikacji
                string copyFolder = null;
                SetDescription(LangMsg("TworzenieKataloguDlaWykonaniaKopiiZapasowejAplikacji"), "");
                try
                {
                    // Random names are regenerated until one does not exist, so an existing folder
                    // is never reused for the backup.
                    copyFolder = Path.GetTempPath() + Path.GetRandomFileName();
                    while (Directory.Exists(copyFolder))
                        copyFolder = Path.GetTempPath() + Path.GetRandomFileName();
                    Directory.CreateDirectory(copyFolder);
                }
                catch (Exception ex)
                {
                    EndWithError(LangMsg("NieUdaloSieUtworzenieTymczasowegoKataloguDlaKopiiZapasowej"), ex);
                    return;
                }

                //wykonuje kopię zapasową aplikacji
                SetDescription(LangMsg("WykonywanieKopiiZapasowejAplikacji"), "");
                try
                {
                    // The whole install folder is copied before COM unregistration or any file
                    // change. Every later failure can then copy it back over InstallPath.
                    CopyDirectory(InstallPath, copyFolder);
                }
                catch (Exception ex)
                {
                    EndWithError(LangMsg("NieUdaloSiUtworzenieKopiiZapasowej"), ex);
                    return;
                }
                // COM servers are unregistered before their files are replaced. COMRegister below
                // runs on both the success and failure paths, after any rollback.
                COMUnregister(regasmPath);

                //iteracja po zatwierdzonych opcjach do pobrania.
                bool _dowloadSucceeded = true;
                // Components are processed in server order. The first failure sets
                // _dowloadSucceeded to false and breaks the loop, so no component's date is
                // recorded in the registry.
                foreach (Opcja _opcja in _listaOpcjiDoPobrania.ListaOpcji)
                {
                    //tworzy katalog tymczasowy służący do przekazania plików do zaktualizowania
                    string tempFolder = UtworzFolderTymczasowy();
                    // UtworzFolderTymczasowy has already reported the error.
                    if (tempFolder == null)
                    {
                        _dowloadSucceeded = false;
                        break;
                    }

                    //pobiera informacje o plikach do zaktualizowania
                    Pliki listaPlikow = PobierzListePlikowDoZaktualizowania(_opcja.Id, licencja_klucz);
                    // null means the service call threw; an empty list is handled in the else
                    // branch below.
                    if (listaPlikow == null)
                    {
                        _dowloadSucceeded = false;
                        break;
                    }

                    //jeżeli wystąpiły jakieś pliki do pobrania
                    if (listaPlikow.ListaPlikow.Count > 0)
                    {
                        //właściwe ustawienie paska postępu
                        pbPostepOperacji.Visible = true;
                        pbPostepOperacji.Minimum = 0;
                        // Maximum is the server-reported total byte size for this component, e.g.
                        // 20480. A 0, whether reported by the server or returned after a failure
                        // in PobierzWielkoscAktualizacji, stops the loop.
                        pbPostepOperacji.Maximum = PobierzWielkoscAktualizacji(_opcja.Id, licencja_klucz);
                        pbPostepOperacji.Value = 0;

                        //o ile w ogóle wystąpiły jakieś informacje o plikach do pobrania
                        if (pbPostepOperacji.Maximum == 0)
                        {
                            _dowloadSucceeded = false;
                            break;
                        }

                        //pobieranie plików do katalogu tymczasowego
                        if (!PobieraniePlikow(tempFolder, listaPlikow, _opcja, licencja_klucz))
                        {
                            // Download happens before any install file changes, so only the temp
                            // folder is cleared here, with no rollback.
                            _dowloadSucceeded = false;
                            WyczyscFolderTymczasowy(tempFolder);
                            break; //wychodzi z metody
                        }
                        // The runtime version the assembly targets is read before and after the
                        // move so the two can be compared.
                        string oldDllVersion = PobierzWersjeDLL(null); //pobiera wersję DLL
                        //przenoszenie plików z katalogu tymczasowego do katalogu właściwego aplikacji
                        if (!PrzenoszeniePlikow(tempFolder, listaPlikow))
                        {
                            _dowloadSucceeded = false;
                            // A move failure may have replaced some files already, so the backup
                            // is copied back over the install folder.
                            CopyDirectory(copyFolder, InstallPath); //wycofuje wprowadzone zmiany
                            WyczyscFolderTymczasowy(tempFolder);
                            break; //wychodzi z metody
                        }
                        // If the targeted runtime changed while light-version mode is on and the
                        // user lacks administrator rights, the move is reverted from the backup.
                        string newDllVersion = PobierzWersjeDLL(null); //pobiera wersję DLL
                        //jeżeli zmianie uległa wersja DLL-ki, wymagane są uprawnienia administratora
                        if (oldDllVersion != newDllVersion && UseLightVersion() && !Admin())
                        {
                            // The message box blocks until dismissed; the rollback and cleanup run
                            // afterwards.
                            MessageBox.Show(LangMsg("DoPrzeprowadzeniaTejAktualizacjiKonieczneSUprawnieniaAdministratora"), LangMsg("Blad"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            _dowloadSucceeded = false;
                            CopyDirectory(copyFolder, InstallPath); //wycofuje wprowadzone zmiany
                            WyczyscFolderTymczasowy(tempFolder);
                            break; //wychodzi z metody
                        }

                        //uruchamianie plików przeznaczonych do uruchomienia po zaktualizowaniu
                        if (!UruchamianiePlikow(tempFolder, listaPlikow))
                        {
                            _dowloadSucceeded = false;
                            // Programs launched by UruchamianiePlikow may already have run; only
                            // the files are restored from the backup.
                            CopyDirectory(copyFolder, InstallPath); //wycofuje wprowadzone zmiany
                            WyczyscFolderTymczasowy(tempFolder);
                            break; //wychodzi z metody
                        }

                        //kasowanie folderów tymczasowych
                        WyczyscFolderTymczasowy(tempFolder);
                    }
                    else
                    {
                        // A component with no files is treated as an error, not as nothing to do.
                        _dowloadSucceeded = false;
                        EndWithError(LangMsg("NieUdaloSiePobranieListyPlikowDoZaktualizowaniaSerwerZwrocilPustaListe"));
                        break; //wychodzi, jeśli nie było żadnych plików do pobrania
                    }
                }

                //jeżeli wszystkie pliki zostały pobrane poprawnie
                if (_dowloadSucceeded)
                {
                    // Dates use DateTime.Now in the same pattern that ZwrocDateSkladnikaAplikacji
                    // parses, so the next run compares server times against the moment of this
                    // install.
                    foreach (Opcja _opcja in _listaOpcjiDoPobrania.ListaOpcji)
                        ZapiszWartoscRejestru("Aktualizator", "AppOptionReleaseDate_" + _opcja.Id.ToString(), DateTime.Now.ToString("yyyy-MM-dd H:mm:ss"));
                }

                // COM servers are re-registered whatever the outcome, and the backup folder is
                // then deleted.
                COMRegister(regasmPath);
                WyczyscFolderTymczasowy(copyFolder);
                // On failure AppVersion is not updated, and Cancel is re-enabled so the window can
                // be closed.
                if (!_dowloadSucceeded)
                {
                    bAnuluj.Enabled = true; //po niepowodzeniu okno da się zamknąć
                    return;
                }

                //zapisuje parametry aplikacji do rejestru
                ZapiszWartoscRejestru("Aktualizator", "AppVersion", aplikacja.Wersja);

                //aktualizuje pole, wyświetlające wartosć wersji
                lWersjaWartosc.Text = PobierzWersjeAplikacji(null);
                lKluczWartosc.Text = PobierzWartoscRejestru("Aktualizator", "AppKey");

                // Cancel gets the localized Zamknij text and is re-enabled; with no download
                // running, clicking it closes the form.
                SetDescription(LangMsg("Zakonczono"), "");
                bAnuluj.Text = LangMsg("Zamknij");
                bAnuluj.Enabled = true;
            }
            catch (Exception ex)
            {
                // Shows the message, stack trace and source joined without separators.
                MessageBox.Show(ex.Message + ex.StackTrace + ex.Source);
            }
        }

        /// <summary>
        /// Procedura wykonuje próbę utworzenia nowego katalogu tymczasowego na dysku
        /// 
        /// Zwraca nazwę utworzonego folderu lub null, jeżeli proces zakończył się niepowodzeniem
        /// </summary>
        private string UtworzFolderTymczasowy()
        {
            string tempFolder = null;
            try
            {
                // Random names are regenerated until one does not exist, so each component's
                // folder starts empty.
                tempFolder = Path.GetTempPath() + Path.GetRandomFileName();
                while (Directory.Exists(tempFolder))
                    tempFolder = Path.GetTempPath() + Path.GetRandomFileName();
                Directory.CreateDirectory(tempFolder);
                return tempFolder;
            }
            catch (Exception ex)
            {
                // The error is reported here, and null tells the caller to stop the component
                // loop.
                EndWithError(LangMsg("NieUdaloSieUtworzenieTymczasowegoKataloguDlaPobieranychPlikowAktualizacji"), ex);
                return null;
            }
        }

        /// <summary>
        /// Procedura wykonuje próbę pobrania listy plików z serwisu internetowego
        /// </summary>
        private Pliki PobierzListePlikowDoZaktualizowania(int licencjaOpcja_id, string licencja_klucz)
        {
            try
            {
                // Pliki swallows its own parse errors, so only a failing service call reaches the
                // catch and yields null.
                return new Pliki(service.LicencjaOpcja_PobierzPliki(aplikacja.Id, licencja_klucz, licencjaOpcja_id));
            }
            catch (Exception ex)
            {
                EndWithError(LangMsg("NieUdaloSiePobracListyPlikowKoniecznychDoZaktualizowania"), ex);
                return null;
            }
        }

        /// <summary>
        /// Procedura wykonuje próbę pobrania wielkości wszystkich plików do pobrania
        /// </summary>
        private int PobierzWielkoscAktualizacji(int licencjaOpcja_id, string licencja_klucz)
        {
            try
            {
                // The reply's comment carries the total byte count as decimal text, e.g. "20480"
                // gives 20480. A Blad reply shows its comment as the error, and non-numeric text
                // throws into the catch; both paths return 0.
                Response response = new Response(service.LicencjaOpcja_PobierzRozmiarPlikow(aplikacja.Id, licencja_klucz, licencjaOpcja_id));
                if (response.ResponseType == ResponseType.OK)
                    return Convert.ToInt32(response.Comment);
                else
                    EndWithError(response.Comment);
            }
            catch (Exception ex)
            {
                EndWithError(LangMsg("NieUdaloSiePobracWielkosciAktualizacji"), ex);
            }
            return 0;
        }

        /// <summary>
        /// Procedura wykonuje próbę pobrania wszystkich propozycje plików ke katalogu tymczasowego
        /// </summary>
        private bool PobieraniePlikow(string tempFolder, Pliki listaPlikow, Opcja licencjaOpcja, string licencja_klucz)
        {
            // pliki_seq numbers the files in list order and names each file's temp data.
            // PrzenoszeniePlikow counts the same way, so both must walk ListaPlikow in the same
            // order.
            int pliki_seq = 0;
            trwaPobieraniePlikow = true;
            wcisnietoAnuluj = false;
            // Cancel is enabled only for the download; the flag above makes bAnuluj_Click record a
            // cancel request instead of closing the form.
            bAnuluj.Enabled = true;
            foreach (Plik p in listaPlikow.ListaPlikow)
            {
                try
                {
                    // seq numbers the chunks of the current file, starting at 0 for every file.
                    int seq = 0;
                    bool petla = true;

                    //w pętli pobiera poszczególne części pliku
                    while (petla)
                    {
                        // The labels show kilobytes by integer division: Value 5120 and Maximum
                        // 20480 display as 5 and 20.
                        SetDescription(String.Format(LangMsg("PostepPobierania1"), licencjaOpcja.Nazwa, p.LocalName), String.Format(LangMsg("PostepPobierania2"), pbPostepOperacji.Value / 1024, pbPostepOperacji.Maximum / 1024));

                        //sprawdzam, czy nie wcisnięto w trakcie pobierania anuluj
                        if (wcisnietoAnuluj)
                            throw new Exception(LangMsg("UzytkownikAnulowalOperacje"));

                        //pobiera część pliku
                        byte[] bajty = service.LicencjaOpcja_PobierzCzescPliku(aplikacja.Id, licencja_klucz, licencjaOpcja.Id, p.Hash, seq);
                        // Each chunk is appended to a file whose path is the temp folder path
                        // followed directly by pliki_seq, e.g. a folder path ending "abc" and
                        // index 0 give a path ending "abc0". PrzenoszeniePlikow builds the same
                        // name.
                        if (bajty != null)
                        {
                            //dopisuje część pliku do pliku tymczasowego
                            FileStream fs = new FileStream(tempFolder + pliki_seq.ToString(), FileMode.Append);
                            fs.Write(bajty, 0, bajty.Length);
                            fs.Close();
                            fs.Dispose();
                        }
                        else
                        {
                            // A null reply on the first request means the server has no data for
                            // this file and is an error. On later requests it marks the end, e.g.
                            // chunks 0 and 1 with data and chunk 2 null give a two-chunk file.
                            if (seq == 0)
                                throw new Exception(LangMsg("SerwerAktualizacjiNieZwrocilDanychDlaTegoPliku"));
                            else
                                petla = false;
                        }

                        //ustawia progress
                        if (bajty != null && pbPostepOperacji.Maximum >= pbPostepOperacji.Value + bajty.Length)
                            pbPostepOperacji.Value += bajty.Length;

                        //odświeża
                        this.Invalidate();
                        // The bar grows only while it stays within Maximum, so receiving more
                        // bytes than the reported size stops it at full instead of throwing.
                        // DoEvents then processes pending clicks, so a Cancel click sets
                        // wcisnietoAnuluj and is seen at the top of the next iteration.
                        Application.DoEvents();

                        seq++;
                    }
                }
                catch (Exception ex)
                {
                    // A cancel is reported as info and any other exception as an error naming the
                    // file. Both return false, so the caller clears the temp folder without
                    // rollback.
                    if (wcisnietoAnuluj)
                        EndWithInfo(LangMsg("UzytkownikAnulowalPobieraniePlikow"));
                    else
                        EndWithError(String.Format(LangMsg("NieUdaloSieZapisacPlikuDoKataloguTymczasowego"), p.LocalName), ex);
                    // Same reset as on success, so Cancel clicks after this point close the form
                    // again.
                    trwaPobieraniePlikow = false;
                    wcisnietoAnuluj = false;
                    bAnuluj.Enabled = false;
                    pbPostepOperacji.Visible = false;
                    return false; //przerwij cały proces
                }
                // Advanced only after a file has been fully downloaded.
                pliki_seq++;
            }
            trwaPobieraniePlikow = false;
            wcisnietoAnuluj = false;
            bAnuluj.Enabled = false;
            pbPostepOperacji.Visible = false;
            return true;
        }

        /// <summary>
        /// Procedura wykonuje próbę przeniesienia plików z katalogu tymczasowego we właściwe
        /// miejsca na dysku
        /// </summary>
        private bool PrzenoszeniePlikow(string tempFolder, Pliki pliki)
        {
            // pliki_seq must follow the download order to find each file's temp data.
            int pliki_seq = 0;
            pbPostepOperacji.Minimum = 0;
            // The progress bar is reused as a file counter, e.g. 3 files give Maximum 3.
            pbPostepOperacji.Maximum = pliki.ListaPlikow.Count;
            pbPostepOperacji.Value = 0;
            foreach (Plik p in pliki.ListaPlikow)
            {
                // The status label names the file currently being installed.
                SetDescription(String.Format(LangMsg("InstalowaniePliku"), p.LocalName), ""); //ustawia opis przebiegu operacji

                //tworzy katalog na dysku
                try
                {
                    // Any target that resolves outside InstallPath is rejected before folders are
                    // created or files moved. The concatenation assumes LocalFolder is empty or
                    // ends with a backslash, as in "bin\\" plus "a.dll".
                    if (!LezyWKatalogu(InstallPath, InstallPath + p.LocalFolder + p.LocalName))
                    {
                        EndWithError(String.Format(LangMsg("NieUdaloSieUtworzycKataloguDlaPliku"), p.LocalFolder, p.LocalName));
                        return false;
                    }
                    // An empty or blank LocalFolder means the file goes directly into InstallPath,
                    // so no folders are created.
                    if (!(p.LocalFolder == null || p.LocalFolder.Trim() == ""))
                    {
                        // Empty segments are dropped, so "a\\\\b\\" yields "a" and "b", created
                        // one level at a time under InstallPath.
                        string[] lf = p.LocalFolder.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
                        string strPath = InstallPath;
                        for (int i = 0; i < lf.Length; i++)
                        {
                            if (!Directory.Exists(strPath + lf[i]))
                                Directory.CreateDirectory(strPath + lf[i]);

                            //PBI1-1450 - dodawanie uprawnien do podfolderow
                            try
                            {
                                // Every level, new or existing, gets an allow rule for read and
                                // execute for the Everyone group. The rule is inherited by
                                // subfolders only (ContainerInherit, not ObjectInherit), and
                                // failures are ignored so ACL problems never stop the install.
                                SecurityIdentifier everyoneSID = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                                NTAccount everyone = (NTAccount)everyoneSID.Translate(typeof(NTAccount));
                                DirectoryInfo di = new DirectoryInfo(strPath + lf[i]);
                                DirectorySecurity ds = di.GetAccessControl();
                                ds.AddAccessRule(new FileSystemAccessRule(everyone, FileSystemRights.ReadAndExecute, InheritanceFlags.ContainerInherit, PropagationFlags.None, AccessControlType.Allow));
                                di.SetAccessControl(ds);
                            }
                            catch
                            {
                            }

                            // The next level is built under the one just handled, e.g. "a" then
                            // "a\\b".
                            strPath = strPath + lf[i] + '\\';
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any folder creation error aborts this component with a message naming folder
                    // and file.
                    EndWithError(String.Format(LangMsg("NieUdaloSieUtworzycKataloguDlaPliku"), p.LocalFolder, p.LocalName), ex);
                    return false;
                }

                //przenosi plik
                try
                {
                    // File.Move does not overwrite, so an existing target is deleted first.
                    if (File.Exists(InstallPath + p.LocalFolder + p.LocalName))
                        File.Delete(InstallPath + p.LocalFolder + p.LocalName);
                    // The source is the temp data written under the same pliki_seq in
                    // PobieraniePlikow.
                    File.Move(tempFolder + pliki_seq.ToString(), InstallPath + p.LocalFolder + p.LocalName);
                    // Errors while setting the file's permissions are swallowed inside
                    // SetReadAndExecutePermission.
                    SetReadAndExecutePermission(InstallPath + p.LocalFolder + p.LocalName);
                }
                catch (Exception ex)
                {
                    EndWithError(String.Format(LangMsg("NieUdaloSiePrzeniescPlikuZKataloguTymczasowegoDoKatalogu"), p.LocalName, p.LocalFolder), ex);
                    return false;
                }
                // Advanced only after a successful move, keeping it aligned with the download
                // numbering.
                pliki_seq++;
                // The bar grows only while it stays within Maximum.
                if (pbPostepOperacji.Value < pbPostepOperacji.Maximum)
                    pbPostepOperacji.Value += 1;

                //odświeża
                this.Invalidate();
                Application.DoEvents();
            }
            return true;
        }

        /// <summary>
        /// Sprawdza, czy ścieżka po rozwinięciu leży wewnątrz podanego katalogu
        /// </summary>
        private static bool LezyWKatalogu(string katalog, string sciezka)
        {
            // GetFullPath resolves ".." and "." segments and relative parts. The trailing
            // backslash stops a sibling with the same prefix from matching, e.g. base "C:\\App\\"
            // does not accept "C:\\Application\\x.dll".
            string baza = Path.GetFullPath(katalog);
            if (!baza.EndsWith("\\"))
                baza += "\\";
            // The comparison ignores case. For example, InstallPath "C:\\App\\" with LocalFolder
            // "..\\" and name "x.exe" resolves to "C:\\x.exe" and returns false.
            return Path.GetFullPath(sciezka).StartsWith(baza, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Procedura wykonuje próbę uruchomienia plików, które mają zostać uruchomione
        /// </summary>
        private bool UruchamianiePlikow(string tempFolder, Pliki pliki)
        {
            // Maximum is the file count, and each file adds one whether or not it is launched.
            pbPostepOperacji.Minimum = 0;
            pbPostepOperacji.Maximum = pliki.ListaPlikow.Count;
            pbPostepOperacji.Value = 0;
            foreach (Plik p in pliki.ListaPlikow)
            {
                //jeżeli plik posiada znacznik do uruchomienia po pobraniu
                if (p.ExecuteAfterDownload)
                {
                    // The status label names the file about to be launched.
                    SetDescription(String.Format(LangMsg("UruchamianiePliku"), p.LocalName), ""); //ustawia opis przebiegu operacji

                    //uruchamia plik
                    if (p.ExecuteAfterDownload)
                    {
                        try
                        {
                            // Before launch, the same containment check runs plus an existence
                            // check; a missing file raises the PlikNieIstnieje message and fails
                            // the step.
                            if (LezyWKatalogu(InstallPath, InstallPath + p.LocalFolder + p.LocalName) && File.Exists(InstallPath + p.LocalFolder + p.LocalName))
                            {
                                Process process = new Process();
                                // The working directory is the file's own folder under
                                // InstallPath.
                                process.StartInfo.WorkingDirectory = InstallPath + p.LocalFolder;
                                process.StartInfo.FileName = InstallPath + p.LocalFolder + p.LocalName;
                                process.Start();
                                // WaitForExit blocks the UI thread until the launched program
                                // exits, so flagged files run one after another in list order.
                                process.WaitForExit();
                            }
                            else
                                throw new Exception(LangMsg("PlikNieIstnieje"));
                        }
                        catch (Exception ex)
                        {
                            EndWithError(String.Format(LangMsg("NieUdaloSieUruchomicPliku"), p.LocalName), ex);
                            return false;
                        }
                    }

                    //kasuje plik
                    if (p.ExecuteAfterDownload && p.DeleteAfterExecute)
                    {
                        try
                        {
                            if (File.Exists(InstallPath + p.LocalFolder + p.LocalName))
                                File.Delete(InstallPath + p.LocalFolder + p.LocalName);
                        }
                        catch
                        {
                            MessageBox.Show(String.Format(LangMsg("NieUdaloSieUsunacPliku"), p.LocalFolder + p.LocalName), LangMsg("Ostrzezenie"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }

                //ustawia progress bar
                pbPostepOperacji.Value += 1;

                //odświeża
                this.Invalidate();
                Application.DoEvents();
            }
            return true;
        }

        /// <summary>
        /// Procedura wykonuje próbę skasowania folderu tymczasowego, ewentualne wyjątki ignoruje
        /// </summary>
        private void WyczyscFolderTymczasowy(string tempFolder)
        {
            // The delete is recursive; errors such as locked files are ignored and leave the
            // folder behind.
            try { Directory.Delete(tempFolder, true); }
            catch { }
        }

        /// <summary>
        /// Zwraca datę komponentu
        /// 
        /// Data jest zapisywana w rejestrze w postaci ciągu tekstowego
        /// w formacie "rrrr-mm-dd h:mm:ss"; gdy brak daty komponentu, używana jest data wydania aplikacji
        /// </summary>
        private DateTime ZwrocDateSkladnikaAplikacji(Int32 licencjaOpcja_id)
        {
            // The value name carries the component id, e.g. id 7 reads AppOptionReleaseDate_7.
            string dateTimeString = PobierzWartoscRejestru("Aktualizator", "AppOptionReleaseDate_" + licencjaOpcja_id.ToString());
            // A component with no stored date falls back to the application-wide AppReleaseDate.
            if (dateTimeString == null || dateTimeString == "")
                dateTimeString = PobierzWartoscRejestru("Aktualizator", "AppReleaseDate");
            // The pattern uses a 24-hour hour without a leading zero and the pl-PL culture. If
            // neither registry value matches, it throws FormatException, which the outer catch in
            // WykonajAktualizacje displays.
            return DateTime.ParseExact(dateTimeString, "yyyy-MM-dd H:mm:ss", new CultureInfo("pl-PL", true));
        }

        /// <summary>
        /// Procedura wykonuje próbę pobrania z głównego klucza wartości z rejestru
        /// </summary>
        private string PobierzWartoscRejestru(string subKey, string key)
        {
            // A non-empty subKey is appended after a backslash, e.g. "Aktualizator" reads from the
            // configured application key plus "\\Aktualizator", opened read-only.
            if (subKey != "")
                subKey = "\\" + subKey;
            RegistryKey mykey = RegistryHelper.OpenLMSoftware(ConfigurationManager.AppSettings["ApplicationRegistryKey"] + subKey, false);
            if (mykey != null)
            {
                object result = null;
                try
                {
                    result = mykey.GetValue(key, null, RegistryValueOptions.None);
                }
                catch (Exception me)
                {
                    // A read error is shown in a message box and the method then returns "".
                    MessageBox.Show("PobierzWartoscRejestru. " + me.ToString());
                }
                if (result != null)
                {
                    return result.ToString();
                }
            }
            // A missing key or value gives "" rather than null, which is why callers test for "".
            return "";
        }

        /// <summary>
        /// Procedura wykonuje próbę zapisu do głównego klucza wartości w rejestrze
        /// </summary>
        private void ZapiszWartoscRejestru(string subKey, string key, string value)
        {
            if (subKey != "")
                subKey = "\\" + subKey;
            // Opened writable; if the key cannot be opened, nothing is written and no message
            // appears.
            RegistryKey mykey = RegistryHelper.OpenLMSoftware(ConfigurationManager.AppSettings["ApplicationRegistryKey"] + subKey, true);
            if (mykey != null)
                try
                {
                    // SetValue with a string stores a string value and creates the name if absent.
                    mykey.SetValue(key, value);
                }
                catch (Exception me)
                {
                    MessageBox.Show("ZapiszWartoscRejestru. " + key + "\\" + subKey + ": " + value + "\n" + me.ToString());
                }
        }

        /// <summary>
        /// Procedura zwraca atrybut wersji aplikacji
        /// </summary>
        private string PobierzWersjeAplikacji(string path)
        {
            // This default is returned when the file is missing, cannot be loaded, or has no
            // informational version attribute.
            string result = "3.1"; //domyślna - defaultowa - wersja
            if (string.IsNullOrEmpty(path))
                path = InstallPath + "MireMex.dll";
            if (File.Exists(path))
            {
                try
                {
                    // Loading from bytes means the loader does not hold the file by path, so the
                    // update can still replace it. Each call loads a further copy of the assembly
                    // into the process.
                    Assembly assembly = Assembly.Load(File.ReadAllBytes(path));
                    foreach (object o in assembly.GetCustomAttributes(false))
                    {
                        if (o is AssemblyInformationalVersionAttribute)
                        {
                            AssemblyInformationalVersionAttribute instance = (AssemblyInformationalVersionAttribute)o;
                            result = instance.InformationalVersion;
                        }
                    }
                }
                catch { }
            }
            return result;
        }

        /// <summary>
        /// Procedura zwraca atrybut wersji DLL aplikacji
        /// </summary>
        private string PobierzWersjeDLL(string path)
        {
            // This default is returned when the file is missing or cannot be loaded.
            string result = "v2.0.50727"; //domyślna - defaultowa - wersja .NET
            if (string.IsNullOrEmpty(path))
                path = InstallPath + "MireMex.dll";
            if (File.Exists(path))
            {
                try
                {
                    Assembly assembly = Assembly.Load(File.ReadAllBytes(path));
                    // ImageRuntimeVersion is the CLR version the assembly was built against, e.g.
                    // "v2.0.50727" or "v4.0.30319". WykonajAktualizacje compares the values from
                    // before and after the move.
                    result = assembly.ImageRuntimeVersion;
                }
                catch { }
            }
            return result;
        }

        private bool UseLightVersion()
        {
            // Only "true", in any letter case and with surrounding spaces, enables light-version
            // mode; a missing or any other value means false.
            if (MenadzerAppConfig.Instance["UseLightVersion"] == null) return false;
            return MenadzerAppConfig.Instance["UseLightVersion"].ToLower().Trim() == "true";
        }

        /// <summary>
        /// Ustawia plikowi uprawnienia odczytu i wykonania dla wszystkich użytkowników
        /// </summary>
        /// <param name="fileName"></param>
        private static void SetReadAndExecutePermission(string fileName)
        {
            try
            {
                // The Everyone SID is translated to its account name so the rule can be built with
                // an NTAccount.
                SecurityIdentifier everyoneSID = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                NTAccount everyone = (NTAccount)everyoneSID.Translate(typeof(NTAccount));
                FileInfo myfileInfo = new FileInfo(fileName);
                FileSecurity security = myfileInfo.GetAccessControl();
                // The rule carries no inheritance flags because it applies to a single file; any
                // failure is swallowed by the empty catch.
                FileSystemAccessRule rights = new FileSystemAccessRule(everyone, FileSystemRights.ReadAndExecute, AccessControlType.Allow);
                security.AddAccessRule(rights);
                myfileInfo.SetAccessControl(security);
            }
            catch { }
        }

        /// <summary>
        /// Wciśnięto przycisk ANULUJ
        /// </summary>
        private void bAnuluj_Click(object sender, EventArgs e)
        {
            // The request is always recorded. Outside a download, the click also stops the timer
            // so it cannot start the update, then closes the form.
            wcisnietoAnuluj = true;
            if (!trwaPobieraniePlikow)
            {
                tWait.Enabled = false;
                Close();
            }
        }

        /// <summary>
        /// Wciśnięto przycisk POWTÓŻ
        /// </summary>
        private void bPowtorz_Click(object sender, EventArgs e)
        {
            // Retry restarts from the waiting step, so the whole sequence, including building the
            // service, runs again.
            bPowtorz.Visible = false;
            tWait.Enabled = true;
        }

        /// <summary>
        /// Otwiera witrynę WWW
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The shell opens the registry value with its registered handler; Aktualizator_Shown
            // hides this link when the value is empty.
            System.Diagnostics.Process.Start(PobierzWartoscRejestru("Aktualizator", "AppWWW"));
        }

        /// <summary>
        /// Otwiera program poczty elektronicznej
        /// </summary>
        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Same for the support value, which the shell opens with whatever handler is
            // registered for it.
            System.Diagnostics.Process.Start(PobierzWartoscRejestru("Aktualizator", "AppSupport"));
        }

        /// <summary>
        /// Metoda ta jest uruchamiana cyklicznie przez Timer
        /// Sprawdza czy aplikacja Excel jest wciąż wykonywana
        /// Jeżeli nie - przechodzi do dalszego etapu
        /// </summary>
        private void SprawdzCzyExcelWylaczony(object sender, EventArgs e)
        {
            // The prompt is rewritten on every tick while the watched process is still running.
            SetDescription(LangMsg("JezeliChceszKontynuowacAktualizacjeWylaczProgramExcel"), "");
            try
            {
                // GetProcessesByName matches the process name without extension; zero matches lets
                // the update proceed.
                if (Process.GetProcessesByName("excel").GetLength(0) == 0)
                {
                    // The timer is disabled first because WykonajAktualizacje calls DoEvents,
                    // which would otherwise deliver further Tick events and start a second update
                    // inside the first.
                    tWait.Enabled = false;
                    WykonajAktualizacje();
                }
            }
            catch (Exception ex)
            {
                // Errors here are only shown; the timer keeps ticking and checks again.
                MessageBox.Show(ex.Message + ex.StackTrace);
            }
        }

        private string GetRegAsmLocation()
        {
            // RegAsm is expected inside the install folder, not taken from the framework
            // directory.
            return InstallPath + "RegAsm.exe";
        }

        /// <summary>
        /// Wykonuje kopię zapasową aplikacji
        /// Ścieżka Src - scieżka, z której ma nastąpić kopiowanie.
        /// Ścieżka Dst - kopiowanie rekursywne z "Src\*.*" do "Dst\*.*".
        /// Ścieżka Src musi wskazywać na istniejący katalog, np. C:\Dir
        /// Ścieżka Dst - katalog może nie istnieć.
        /// </summary>
        private void CopyDirectory(string Src, string Dst)
        {
            // Dst must be non-empty; a trailing separator is added so entry names can be appended.
            if (Dst[Dst.Length - 1] != Path.DirectorySeparatorChar)
                Dst += Path.DirectorySeparatorChar;
            if (!Directory.Exists(Dst))
                Directory.CreateDirectory(Dst);
            // Subfolders recurse and files overwrite existing copies. Example: Src "C:\\App"
            // holding "a.dll" and "bin\\b.dll", copied into "D:\\T", gives "D:\\T\\a.dll" and
            // "D:\\T\\bin\\b.dll".
            string[] fileEntries = Directory.GetFileSystemEntries(Src);
            foreach (string file in fileEntries)
                if (Directory.Exists(file))
                    CopyDirectory(file, Dst + Path.GetFileName(file));
                else
                    File.Copy(file, Dst + Path.GetFileName(file), true);
        }

        /// <summary>
        /// Long work runs on the UI thread, so Invalidate plus DoEvents repaint the labels right
        /// away instead of after the work ends.
        /// </summary>
        private void SetDescription(string text, string rozmiar = "")
        {
            lOpisOperacji.Text = text;
            lRozmiarOperacji.Text = rozmiar;
            this.Invalidate();
            Application.DoEvents();
        }

        private void EndWithError(string log, Exception ex = null)
        {
            // log_txt keeps the short message for the dialog, while log collects the messages,
            // stack traces and sources of the whole exception chain for the log.
            string log_txt = log;
            Exception _ex = ex;
            // Walks InnerException until null; with ex null, the log holds just the message.
            while (ex != null)
            {
                log = log + "\n\n" + ex.Message + ex.StackTrace + ex.Source;
                ex = ex.InnerException;
            }
            // The full chain goes to the log, and the dialog gets the short text plus the original
            // exception.
            MenadzerLogu.Instance.Add(log);
            Error.Show(log_txt, _ex);
            SetDescription(LangMsg("AktualizacjaZakonczylaSieNiepowodzeniem"), "");
            // Retry is shown and Cancel enabled so the user can try again or close after a
            // failure.
            bPowtorz.Visible = true;
            bAnuluj.Enabled = true;
        }

        private void EndWithInfo(string info)
        {
            // Retry is shown but disabled, so an info outcome such as no updates or a cancel can
            // only be closed.
            SetDescription(info, "");
            bPowtorz.Visible = true;
            bPowtorz.Enabled = false;
            bAnuluj.Enabled = true;
        }

        private void COMUnregister(String regAsmPath)
        {
            // Skipped entirely in light-version mode without administrator rights, matching the
            // check in WykonajAktualizacje.
            if (UseLightVersion() && !Admin()) return;

            if (regAsmPath != "")
            //unregister COM object
                for (int i = 0; ConfigurationManager.AppSettings["ComServer" + i.ToString()] != null; i++)
                {
                    // Entries ComServer0, ComServer1 and so on are read until the first missing
                    // index, e.g. 0 and 1 set and 2 missing gives two runs; a gap ends the loop.
                    // Each path is quoted and joined to InstallPath.
                    ProcessStartInfo startInfo = new ProcessStartInfo(regAsmPath, "\"" + InstallPath + ConfigurationManager.AppSettings["ComServer" + i.ToString()] + "\" " + "/unregister");
                    startInfo.CreateNoWindow = true;
                    startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    // Runs hidden and waits for each RegAsm call to finish before the next one.
                    Process process = Process.Start(startInfo);
                    process.WaitForExit();
                }
        }

        private void COMRegister(String regAsmPath)
        {
            if (UseLightVersion() && !Admin()) return;

            if (regAsmPath != "")
            //register COM object
                for (int i = 0; ConfigurationManager.AppSettings["ComServer" + i.ToString()] != null; i++)
                {
                    // /tlb exports and registers a type library, and /codebase records the
                    // assembly's file path in the registration.
                    ProcessStartInfo startInfo = new ProcessStartInfo(regAsmPath, "\"" + InstallPath + ConfigurationManager.AppSettings["ComServer" + i.ToString()] + "\" " + "/tlb /codebase");
                    startInfo.CreateNoWindow = true;
                    startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    Process process = Process.Start(startInfo);
                    process.WaitForExit();
                }
        }

        private Boolean Admin()
        {
            // Checks whether the current Windows identity is in the built-in Administrators role.
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            WindowsPrincipal principal = new WindowsPrincipal(identity);
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            // components holds the timer created in InitializeComponent, so disposing it releases
            // the timer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls with their initial texts and wires the Click,
        /// LinkClicked, Tick and Shown handlers. The timer is created disabled and only
        /// Aktualizator_Shown enables it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Aktualizator));
            this.lOpisOperacji = new System.Windows.Forms.Label();
            this.pbPostepOperacji = new System.Windows.Forms.ProgressBar();
            this.bAnuluj = new System.Windows.Forms.Button();
            this.bPowtorz = new System.Windows.Forms.Button();
            this.lNazwaAplikacji = new System.Windows.Forms.Label();
            this.lKluczWartosc = new System.Windows.Forms.Label();
            this.lStronaWWW = new System.Windows.Forms.Label();
            this.lEmail = new System.Windows.Forms.Label();
            this.lStronaWWWAdres = new System.Windows.Forms.LinkLabel();
            this.lEmailAdres = new System.Windows.Forms.LinkLabel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.tWait = new System.Windows.Forms.Timer(this.components);
            this.lRozmiarOperacji = new System.Windows.Forms.Label();
            this.lKlucz = new System.Windows.Forms.Label();
            this.lWersja = new System.Windows.Forms.Label();
            this.lWersjaWartosc = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // lOpisOperacji
            // 
            this.lOpisOperacji.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lOpisOperacji.AutoSize = true;
            this.lOpisOperacji.Location = new System.Drawing.Point(9, 107);
            this.lOpisOperacji.Name = "lOpisOperacji";
            this.lOpisOperacji.Size = new System.Drawing.Size(251, 13);
            this.lOpisOperacji.TabIndex = 0;
            this.lOpisOperacji.Text = "Nawiązywanie połączenia z serwerem aktualizacji...";
            // 
            // pbPostepOperacji
            // 
            this.pbPostepOperacji.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pbPostepOperacji.Enabled = false;
            this.pbPostepOperacji.Location = new System.Drawing.Point(12, 123);
            this.pbPostepOperacji.Name = "pbPostepOperacji";
            this.pbPostepOperacji.Size = new System.Drawing.Size(512, 23);
            this.pbPostepOperacji.TabIndex = 1;
            this.pbPostepOperacji.Visible = false;
            // 
            // bAnuluj
            // 
            this.bAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bAnuluj.Location = new System.Drawing.Point(449, 152);
            this.bAnuluj.Name = "bAnuluj";
            this.bAnuluj.Size = new System.Drawing.Size(75, 23);
            this.bAnuluj.TabIndex = 3;
            this.bAnuluj.Text = "Anuluj";
            this.bAnuluj.UseVisualStyleBackColor = true;
            this.bAnuluj.Click += new System.EventHandler(this.bAnuluj_Click);
            // 
            // bPowtorz
            // 
            this.bPowtorz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bPowtorz.Location = new System.Drawing.Point(368, 152);
            this.bPowtorz.Name = "bPowtorz";
            this.bPowtorz.Size = new System.Drawing.Size(75, 23);
            this.bPowtorz.TabIndex = 4;
            this.bPowtorz.Text = "Powtórz";
            this.bPowtorz.UseVisualStyleBackColor = true;
            this.bPowtorz.Visible = false;
            this.bPowtorz.Click += new System.EventHandler(this.bPowtorz_Click);
            // 
            // lNazwaAplikacji
            // 
            this.lNazwaAplikacji.AutoSize = true;
            this.lNazwaAplikacji.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lNazwaAplikacji.Location = new System.Drawing.Point(82, 12);
            this.lNazwaAplikacji.Name = "lNazwaAplikacji";
            this.lNazwaAplikacji.Size = new System.Drawing.Size(213, 18);
            this.lNazwaAplikacji.TabIndex = 6;
            this.lNazwaAplikacji.Text = "Ixdavel Business Intelligence";
            // 
            // lKluczWartosc
            // 
            this.lKluczWartosc.AutoSize = true;
            this.lKluczWartosc.Location = new System.Drawing.Point(190, 49);
            this.lKluczWartosc.Name = "lKluczWartosc";
            this.lKluczWartosc.Size = new System.Drawing.Size(112, 13);
            this.lKluczWartosc.TabIndex = 7;
            this.lKluczWartosc.Text = "0000-0000-0000-0000";
            // 
            // lStronaWWW
            // 
            this.lStronaWWW.AutoSize = true;
            this.lStronaWWW.Location = new System.Drawing.Point(82, 65);
            this.lStronaWWW.Name = "lStronaWWW";
            this.lStronaWWW.Size = new System.Drawing.Size(77, 13);
            this.lStronaWWW.TabIndex = 8;
            this.lStronaWWW.Text = "Strona WWW:";
            // 
            // lEmail
            // 
            this.lEmail.AutoSize = true;
            this.lEmail.Location = new System.Drawing.Point(82, 81);
            this.lEmail.Name = "lEmail";
            this.lEmail.Size = new System.Drawing.Size(55, 13);
            this.lEmail.TabIndex = 9;
            this.lEmail.Text = "Wsparcie:";
            // 
            // lStronaWWWAdres
            // 
            this.lStronaWWWAdres.AutoSize = true;
            this.lStronaWWWAdres.Location = new System.Drawing.Point(190, 65);
            this.lStronaWWWAdres.Name = "lStronaWWWAdres";
            this.lStronaWWWAdres.Size = new System.Drawing.Size(105, 13);
            this.lStronaWWWAdres.TabIndex = 10;
            this.lStronaWWWAdres.TabStop = true;
            this.lStronaWWWAdres.Text = "http://www.updates.example/";
            this.lStronaWWWAdres.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // lEmailAdres
            // 
            this.lEmailAdres.AutoSize = true;
            this.lEmailAdres.Location = new System.Drawing.Point(190, 81);
            this.lEmailAdres.Name = "lEmailAdres";
            this.lEmailAdres.Size = new System.Drawing.Size(95, 13);
            this.lEmailAdres.TabIndex = 11;
            this.lEmailAdres.TabStop = true;
            this.lEmailAdres.Text = "wsparcie@updates.example";
            this.lEmailAdres.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel2_LinkClicked);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(12, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(64, 64);
            this.pictureBox1.TabIndex = 5;
            this.pictureBox1.TabStop = false;
            // 
            // tWait
            // 
            this.tWait.Tick += new System.EventHandler(this.SprawdzCzyExcelWylaczony);
            // 
            // lRozmiarOperacji
            // 
            this.lRozmiarOperacji.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lRozmiarOperacji.Location = new System.Drawing.Point(273, 107);
            this.lRozmiarOperacji.Name = "lRozmiarOperacji";
            this.lRozmiarOperacji.Size = new System.Drawing.Size(251, 13);
            this.lRozmiarOperacji.TabIndex = 12;
            this.lRozmiarOperacji.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lKlucz
            // 
            this.lKlucz.AutoSize = true;
            this.lKlucz.Location = new System.Drawing.Point(82, 49);
            this.lKlucz.Name = "lKlucz";
            this.lKlucz.Size = new System.Drawing.Size(97, 13);
            this.lKlucz.TabIndex = 13;
            this.lKlucz.Text = "Klucz rejestracyjny:";
            // 
            // lWersja
            // 
            this.lWersja.AutoSize = true;
            this.lWersja.Location = new System.Drawing.Point(82, 33);
            this.lWersja.Name = "lWersja";
            this.lWersja.Size = new System.Drawing.Size(43, 13);
            this.lWersja.TabIndex = 14;
            this.lWersja.Text = "Wersja:";
            // 
            // lWersjaWartosc
            // 
            this.lWersjaWartosc.AutoSize = true;
            this.lWersjaWartosc.Location = new System.Drawing.Point(190, 33);
            this.lWersjaWartosc.Name = "lWersjaWartosc";
            this.lWersjaWartosc.Size = new System.Drawing.Size(22, 13);
            this.lWersjaWartosc.TabIndex = 15;
            this.lWersjaWartosc.Text = "3.1";
            // 
            // Aktualizator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(536, 187);
            this.Controls.Add(this.lWersjaWartosc);
            this.Controls.Add(this.lWersja);
            this.Controls.Add(this.lKlucz);
            this.Controls.Add(this.lEmailAdres);
            this.Controls.Add(this.lStronaWWWAdres);
            this.Controls.Add(this.lEmail);
            this.Controls.Add(this.lStronaWWW);
            this.Controls.Add(this.lKluczWartosc);
            this.Controls.Add(this.lNazwaAplikacji);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.bPowtorz);
            this.Controls.Add(this.bAnuluj);
            this.Controls.Add(this.pbPostepOperacji);
            this.Controls.Add(this.lOpisOperacji);
            this.Controls.Add(this.lRozmiarOperacji);
            this.Name = "Aktualizator";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Aktualizator aplikacji";
            this.Shown += new System.EventHandler(this.Aktualizator_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
