/*
 * Command-line tool that drives an Excel add-in's registration, load state and usage reporting.
 * Main handles every argument in order, lower-cased and trimmed, so several switches can run in
 * one call and unknown words are ignored. /on and /off set LoadBehavior to 3 or 2, both in the
 * user's Configuration.xml and in the add-in's registry key. /rejestracjaklucza reads the stored
 * AppKey, validates it, checks reuse through MenadzerRejestru and stamps Hash1/Hash2. /reginfo
 * prints the VXBEAL values, and /naprawrejestr clears Excel's disabled-items list and re-enables
 * the add-in.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Windows.Forms;
using Lib;
using Registry.AktualizatorWebService;
using System.Xml;
using Licencja;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;

namespace Registry
{
    class Program
    {
        /// <summary>
        /// Główna metoda programu obsługująca parametry wywołania programu
        /// </summary>
        static void Main(string[] args)
        {
            // The web-service switches read positions 1 to 3 of the whole args array, so they must
            // come first. For "/rejestracjauruchomienia x y 5" the loop also visits x, y and 5,
            // which match no case and do nothing.
            foreach (string a in args)
            {
                switch (a.ToLower().Trim())
                {
                    /// klucz konfiguracyjny otwierający okno rejestracji, z którego ma być pobrany klucz aktywacyjny
                    case "/rejestracja":
                        new Rejestracja().ShowDialog();
                        break;
                    /// klucz konfiguracyjny służący do włączania funkcjonalności Ixdavel Świat zmiennych
                    case "/on":
                        On();
                        break;
                    /// klucz konfiguracyjny służący do wyłączania funkcjonalności Ixdavel Świat zmiennych
                    case "/off":
                        Off();
                        break;
                    /// klucz konfiguracyjny służący do sprawdzenia, czy klucz aktywacyjny aplikacji został zaakceptowany i rejestruje go. Pilnuje również, aby dany klucz został użyty tylko raz na danym komputerze(jeżeli wykryta zostanie próba powtórnego użycia nieprawidłowego klucza, usuwana jest zawartość rejestru, w którym aplikacja główna przechowuje swój klucz)
                    case "/rejestracjaklucza":
                        RejestracjaKlucza();
                        break;
                    /// klucz konfiguracyjny służący do rejestrowania daty i czasu uruchomienia aplikacji Ixdavel Świat Zmiennych przy użyciu WebService
                    case "/rejestracjauruchomienia":
                        RejestracjaUruchomienia(args);
                        break;
                    /// klucz konfiguracyjny służący do rejestrowania daty i czasu wyłączenia aplikacji Ixdavel Świat Zmiennych przy użyciu WebService
                    case "/rejestracjawylaczenia":
                        RejestracjaWylaczenia(args);
                        break;

                    // Diagnostic dump of the activation values, and repair of Excel's disabled
                    // add-in state.
                    case "/reginfo":
                        RegInfo();
                        break;
                    case "/naprawrejestr":
                        RemoveResiliency();
                        break;
                }
            }
        }

        /// <summary>
        /// Prywatna metoda służąca do zapisu logów do plików tekstowych
        /// </summary>
        private static void LogujTekst(string text, params object[] pars)
        {
            // Appends one line to Ixdavel\startup_log.txt in the user's Personal folder, creating
            // the folder first. String.Format is applied only when parameters are given, so
            // exception text containing braces is written verbatim.
            string sciezka = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"Ixdavel\startup_log.txt");
            if (sciezka != string.Empty)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(sciezka));
                File.AppendAllText(sciezka, (pars == null || pars.Length == 0) ? text : String.Format(text, pars));
                File.AppendAllText(sciezka, Environment.NewLine);
            }
            else
            {
                MessageBox.Show(@"_startupLog empty");
            }
        }



        private static void RejestracjaUruchomienia(string[] args)
        {
            try
            {
                // Needs at least four arguments: args[1] and args[2] are passed as strings and
                // args[3] is converted to an integer, with the first service argument fixed at 1.
                // With fewer arguments nothing happens. A non-numeric args[3] or a failing service
                // call is logged, not thrown.
                if (args.Length >= 4)
                {
                    Service webService = new Service();
                    webService.RejestrujUruchomienieNew(1, args[1], args[2], Convert.ToInt32(args[3]));
                }
            }
            catch (Exception ex)
            {
                LogujTekst(ex.ToString());
            }
        }

        /// <summary>
        /// Same argument layout and error handling as RejestracjaUruchomienia, but calls the
        /// shutdown-reporting service method.
        /// </summary>
        private static void RejestracjaWylaczenia(string[] args)
        {
            try
            {
                if (args.Length >= 4)
                {
                    Service webService = new Service();
                    webService.RejestrujWylaczenieNew(1, args[1], args[2], Convert.ToInt32(args[3]));
                }
            }
            catch (Exception ex)
            {
                LogujTekst(ex.ToString());
            }
        }

        /// <summary>
        /// Prywatna, pomocnicza metoda służąca do włączania funkcjonalności aplikacji Ixdavel Świat Zmiennych
        /// </summary>
        private static void On()
        {
            /// Włączenie z menu Excela
            if (System.IO.File.Exists(Sciezki.UserData + @"Ixdavel\Configuration.xml"))
            {
                // If the LoadBehavior element is absent, a new one is created and appended under
                // the KonfiguracjaIxdavelArchitekt root before being set to 3.
                XmlDocument doc = new XmlDocument();
                doc.Load(Sciezki.UserData + @"Ixdavel\Configuration.xml");
                XmlNode node = doc.SelectSingleNode("/KonfiguracjaIxdavelArchitekt/LoadBehavior");
                if (node == null)
                {
                    XmlNode newElem = doc.CreateNode(XmlNodeType.Element, "LoadBehavior", "");
                    node = doc.SelectSingleNode("/KonfiguracjaIxdavelArchitekt");
                    if (node != null)
                        node.AppendChild(newElem);
                    node = newElem;
                }
                node.InnerText = "3";
                doc.Save(Sciezki.UserData + @"Ixdavel\Configuration.xml");
            }

            /// włączenie w rejestrze, ponieważ taka sytuacja wynika z tego, że przy zupełnym braku pliku konfiguracyjnego użytkownika
            /// nie ma dostępu do niego i z tego powodu dodatek się nie włącza...
            RegistryKey office = RegistryHelper.OpenLMSoftware(@"Microsoft\Office\Excel\Addins\IxdavelMireMex", true);
            // The registry value is written as an integer. If the add-in key cannot be opened, the
            // method returns after any file change already saved.
            if (office == null)
                return;
            office.SetValue("LoadBehavior", 3);
            office.Close();
        }

        /// <summary>
        /// Prywatna, pomocnicza metoda służąca do wyłączania funkcjonalności aplikacji Ixdavel Świat Zmiennych
        /// </summary>
        private static void Off()
        {
            /// Wyłączenie z menu Excela
            if (System.IO.File.Exists(Sciezki.UserData + @"Ixdavel\Configuration.xml"))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(Sciezki.UserData + @"Ixdavel\Configuration.xml");
                // Unlike On, an absent LoadBehavior element is not created. The file is still
                // loaded and saved back.
                XmlNode node = doc.SelectSingleNode(@"/KonfiguracjaIxdavelArchitekt/LoadBehavior");
                if (node != null)
                    node.InnerText = "2"; ;
                doc.Save(Sciezki.UserData + @"Ixdavel\Configuration.xml");
            }

            /// wyłączenie w rejestrze, ponieważ tak jak w przypadku włączania taka sytuacja wynika z tego, że przy zupełnym braku pliku konfiguracyjnego użytkownika
            /// nie ma dostępu do niego i z tego powodu dodatek się nie włącza...
            RegistryKey office = RegistryHelper.OpenLMSoftware(@"Microsoft\Office\Excel\Addins\IxdavelMireMex", true);
            // Mirrors On: writes 2 to the add-in's registry key, and returns without a message if
            // the key cannot be opened.
            if (office == null)
                return;
            office.SetValue("LoadBehavior", 2);
            office.Close();
        }


        /// <summary>
        /// An empty AppKey, or one that NowyKluczRejestracyjny rejects, ends the method before
        /// Save. The reuse check and timestamps run only when LicencjaDoDnia is set, that is, not
        /// DateTime.MinValue. A reused key also returns before Save, so the licence is saved only
        /// when the key is accepted.
        /// </summary>
        public static void RejestracjaKlucza()
        {
            string klucz = PobierzWartoscRejestru("Aktualizator", "AppKey");
            if (String.IsNullOrEmpty(klucz))
                return;
            if (!MenadzerLicencji.Instance.Licencja.NowyKluczRejestracyjny(klucz))
                return;
            if (MenadzerLicencji.Instance.Licencja.LicencjaDoDnia != DateTime.MinValue)
            { 
                if (MenadzerRejestru.CzyKluczBylUzywany(klucz))
                    return;

                RegistryKey vxbealKey = RegistryHelper.OpenLMSoftware(@"VXBEAL", true);
                if (vxbealKey != null)
                {
                    // Hash1 and Hash2 both receive the same encoded current date and time, built
                    // as short date, a space and short time in the current culture's format.
                    string h2b = MenadzerLicencji.Encode(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString());
                    vxbealKey.SetValue("Hash1", h2b, RegistryValueKind.String);
                    vxbealKey.SetValue("Hash2", h2b, RegistryValueKind.String);
                }
            }
            MenadzerLicencji.Instance.Save();
        }

        private static void RegInfo()
        {
            // Opens VXBEAL read-only and prints each value that exists: Hash1 and Hash2 decoded,
            // and Hash3 deserialized back into the list of used keys.
            RegistryKey vxbealKey = RegistryHelper.OpenLMSoftware(@"VXBEAL", false);
            if (vxbealKey == null)
                return;
            object o;
            o = vxbealKey.GetValue("Hash1");
            if (o != null)
            {
                Console.WriteLine("Hash1: " + MenadzerLicencji.Decode(o.ToString()));
            }
            o = vxbealKey.GetValue("Hash2");
            if (o != null)
            {
                Console.WriteLine("Hash2: " + MenadzerLicencji.Decode(o.ToString()));
            }
            o = vxbealKey.GetValue("Hash3");
            if (o != null)
            {
                Console.WriteLine("Lista użytych kluczy:");
                using (MemoryStream memStream = new MemoryStream((byte[]) o))
                {
                    BinaryFormatter binFormatter = new BinaryFormatter();
                    List<string> list = (List<string>)binFormatter.Deserialize(memStream);
                    foreach (string l in list)
                        Console.WriteLine(l);
                }
            }
        }

        /// <summary>
        /// Prywatna metoda w celu skorzystania z klucza aplikacji Menadzera Rejestru
        /// </summary>
        private static string PobierzWartoscRejestru(string subKey, string key)
        {
            // Returns "" when the key is missing, the value is missing, or reading fails after the
            // error is shown, so callers only need to test for an empty string.
            if (subKey != "")
                subKey = @"\" + subKey;
            RegistryKey office = RegistryHelper.OpenLMSoftware(@"Microsoft\Office\Excel\Addins\IxdavelMireMex" + subKey, false);
            if (office != null)
            {
                object o = null;
                try
                {
                    o = office.GetValue(key, null);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("PobierzWartoscRejestru. " + ex.ToString());
                }
                if (o != null)
                {
                    return o.ToString();
                }
                else
                {
                    return "";
                }
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Office settings under current-user software are processed first, then those under
        /// local-machine software. The restart message is shown whether or not anything was
        /// changed.
        /// </summary>
        private static void RemoveResiliency()
        {
            RemoveResiliencySoftware(RegistryHelper.OpenCUSoftware(@"Microsoft\Office", true));
            RemoveResiliencySoftware(RegistryHelper.OpenLMSoftware(@"Microsoft\Office", true));
            MessageBox.Show("Zmiany zostały wprowadzone. Konieczne jest ponowne uruchomienie programu Excel.", "Informacja", MessageBoxButtons.OK);
        }

        private static void RemoveResiliencySoftware(RegistryKey softwareKey)
        {
            // Subkey names like "16.0" match the version pattern. For each match,
            // Excel\Resiliency\DisabledItems is opened writable and every value in it is deleted.
            // The keys along the path are opened read-only, and only the final one gets write
            // access.
            Regex regExVer = new Regex(@"^[0-9]+\.[0-9]+$");
            if (softwareKey != null)
            {
                string[] subKeyNames =
                    softwareKey.GetSubKeyNames();
                foreach (string officeVersionKey in subKeyNames)
                {
                    if (regExVer.IsMatch(officeVersionKey))
                    {
                        RegistryKey officeVersion = softwareKey.OpenSubKey(officeVersionKey);
                        if (officeVersion != null)
                        {
                            RegistryKey excel = officeVersion.OpenSubKey("Excel");
                            if (excel != null)
                            {
                                RegistryKey resiliency = excel.OpenSubKey("Resiliency");
                                if (resiliency != null)
                                {
                                    RegistryKey disabledItems = resiliency.OpenSubKey("DisabledItems",
                                                                                      RegistryKeyPermissionCheck.
                                                                                          ReadWriteSubTree);
                                    if (disabledItems != null)
                                    {
                                        string[] disabledItemKeys = disabledItems.GetValueNames();
                                        foreach (string disabledItemKey in disabledItemKeys)
                                            disabledItems.DeleteValue(disabledItemKey);
                                    }
                                }
                            }
                        }
                    }
                    // A direct "Excel" subkey never matches the version pattern, so the two
                    // branches do not overlap. Here Excel\Addins\IxdavelMireMex gets LoadBehavior
                    // set to DWord 3, the same value /on writes.
                    if(string.Equals(officeVersionKey, "Excel", StringComparison.OrdinalIgnoreCase))
                    {

                        RegistryKey excel = softwareKey.OpenSubKey(officeVersionKey);
                        if (excel != null)
                        {
                            RegistryKey addins = excel.OpenSubKey("Addins");
                            if (addins!= null)
                            {
                                RegistryKey ixdavelMireMex = addins.OpenSubKey("IxdavelMireMex",
                                                                                   RegistryKeyPermissionCheck.
                                                                                       ReadWriteSubTree);
                                if (ixdavelMireMex != null)
                                {
                                    ixdavelMireMex.SetValue("LoadBehavior", 3,
                                                                  RegistryValueKind.DWord);
                                }
                            }
                        }                    
                    }
                }
            }
        }
    }
}
