/*
 * Scans the plugin folder under the install path and keeps one shared registry of plugin
 * descriptions, built once when Instance is first read. The private constructor reads each
 * subfolder's wtyczka.config, loads any listed required assemblies, and stores a WtyczkaInfo under
 * a generated id. Pobierz looks up an entry by the name reported by its loaded Instance.
 * WykonajAkcje uses that lookup to pass an action id on to the plugin.
 */
#region

using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Lib;
using LogObjects = Lib.LogObjects;
using Lib.Serializer;
using MireMex.Managers;

#endregion


namespace MireMex.Plugins
{
    /// <summary>
    ///     Klasa zarządzająca wtyczkami
    /// </summary>
    public class MenadzerWtyczek : MultilangClass
    {
        #region Pola
        private static MenadzerWtyczek instance = null;
        /// <summary>
        /// The folder path is built once, when the class is first used, by plain concatenation onto
        /// Sciezki.InstallPath.
        /// </summary>
        private static string katalogWtyczek = Sciezki.InstallPath + @"Wtyczki\";
        #endregion


        #region Właściwości
        public static MenadzerWtyczek Instance
        {
            get
            {
                // The registry is created on first read, so the folder scan runs then, and never
                // again through this property.
                if (instance == null)
                    instance = new MenadzerWtyczek();

                return instance;
            }
        }

        /// <summary>
        /// Replacing the dictionary here changes what Pobierz, PobierzWszystkie and WykonajAkcje
        /// see, because they all read this field.
        /// </summary>
        public Dictionary<string, WtyczkaInfo> ListaWtyczek
        {
            get
            {
                return listaWtyczek;
            }
            set
            {
                listaWtyczek = value;
            }
        }
        private Dictionary<string, WtyczkaInfo> listaWtyczek;
        #endregion


        #region Konstruktory
        /// <summary>
        ///     Tworzy nowy obiekt MenadzerWtyczek
        /// </summary>
        private MenadzerWtyczek()
        {
            ZaladujListeWtyczek();
        }
        #endregion


        #region Metody prywatne
        /// <summary>
        ///     Metoda odczytuje wtyczki znajdujące się w katalogu Wtyczki wraz z ich metadaniami
        /// </summary>
        private void ZaladujListeWtyczek()
        {
            // The dictionary is created before the try, so it is never null, even when the folder
            // is missing or listing it fails.
            listaWtyczek = new Dictionary<string, WtyczkaInfo>();
            try
            {
                if (Directory.Exists(katalogWtyczek))
                {
                    string[] listaKatalogow = Directory.GetDirectories(katalogWtyczek);

                    foreach (string katalog in listaKatalogow)
                    {
                        // Subfolders without wtyczka.config are skipped without any log entry.
                        if (File.Exists(katalog + @"\wtyczka.config"))
                        {
                            try
                            {
                                // Odczytanie konfiguracji wtyczki z pliku XML
                                XmlSerializer serializer = new XmlSerializer();
                                serializer.Load(katalog + @"\wtyczka.config");

                                XmlNode wtyczkaNode = serializer.ChildNodes[0];

                                // A tag that is missing from the config leaves its default. A
                                // missing plikdll stays null, and the null is concatenated as
                                // empty, so the DLL path becomes the folder plus a trailing
                                // backslash.
                                string @plikDll = null;
                                string klasa = null;
                                bool posiadaWstazke = false;
                                bool pokazNaZakladceExelFina = false;

                                foreach (XmlNode node in wtyczkaNode.ChildNodes)
                                {
                                    // Tag names are compared in lower case, so the config's tag
                                    // casing does not matter. Unknown tags are ignored.
                                    switch (node.Name.ToLower())
                                    {
                                        case "plikdll":
                                            plikDll = node.InnerText;
                                            break;
                                        case "klasa":
                                            klasa = node.InnerText;
                                            break;
                                        case "posiadaobslugeribbona":
                                            // The flag is true only for the text "tak" in any
                                            // casing. Any other text gives false.
                                            posiadaWstazke = node.InnerText.ToLower() == "tak";
                                            break;
                                        case "pokaznazakladcexelfina":
                                            pokazNaZakladceExelFina = node.InnerText.ToLower() == "tak";
                                            break;

                                        case "wymaganepliki":
                                            foreach (XmlNode node2 in node.ChildNodes)
                                            {
                                                if (node2.Name.ToLower() == "plik")
                                                {
                                                    string plikWymagany = node2.InnerText;
                                                    try
                                                    {
                                                        // Each required file is loaded by its path relative
                                                        // to the install path, then loaded again by its full
                                                        // assembly name. A failure is only logged, and the
                                                        // plugin is still registered.
                                                        System.Reflection.Assembly asm = System.Reflection.Assembly.LoadFile(Sciezki.InstallPath + plikWymagany);
                                                        System.Reflection.Assembly.Load(asm.FullName);
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        Log.Add(this.GetType(), LogObjects.Kategoria.Error, "Nie udało się załadować pliku wymaganego przez wtyczkę: " + plikWymagany, ex);
                                                    }
                                            
                                                }
                                            }
                                            break;
                                    }
                                }

                                // Ids follow the number of plugins added so far. For example, the
                                // first successful plugin gets "X0" and the next gets "X1". Failed
                                // folders add nothing, so the ids stay contiguous.
                                string id = "X" + listaWtyczek.Count.ToString();

                                WtyczkaInfo info = new WtyczkaInfo(id, posiadaWstazke, pokazNaZakladceExelFina, katalog, katalog + @"\" + plikDll, klasa);


                                listaWtyczek.Add(id, info);
                            }
                            catch (Exception ex)
                            {
                                // A failure for one folder is logged and shown to the user. The
                                // loop then goes on to the next folder.
                                Log.Add(this.GetType(), LogObjects.Kategoria.Error, "Wystąpił błąd podczas odczytywania wtyczki z katalogu: " + katalog, ex);
                                Komunikaty.ShowError(Lang("WystapilBladPodczasOdczytywaniaWtyczkiZKatalogu", katalog), ex);
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An error outside a single folder is only logged. Plugins added before it stay in
                // the list.
                Log.Add(this.GetType(), LogObjects.Kategoria.Error, "Wystąpił błąd podczas odczytywania listy wtyczek", ex);
            }
        }

        public WtyczkaInfo Pobierz(string nazwa)
        {
            // Throws when nazwa is null. WykonajAkcje checks for null before calling this.
            nazwa = nazwa.ToLower();

            foreach (WtyczkaInfo info in listaWtyczek.Values)
            {
                // Entries whose Instance is null can never match. The name comparison ignores
                // case, and the first match in dictionary order is returned.
                if (info.Instance != null && info.Instance.NazwaWtyczki.ToLower() == nazwa)
                {
                    return info;
                }
            }
            return null;
        }

        public List<WtyczkaInfo> PobierzWszystkie()
        {
            // Returns a new list, so adding to it or removing from it leaves the registry
            // unchanged. The WtyczkaInfo objects are still shared.
            return new List<WtyczkaInfo>(listaWtyczek.Values);
        }

        public void WykonajAkcje(string nazwaWtyczki, string idAkcji)
        {
            if (nazwaWtyczki == null || idAkcji == null)
                return;

            // An unknown name, or a plugin with no Instance, makes this call do nothing.
            WtyczkaInfo wtyczka = Pobierz(nazwaWtyczki);

            if (wtyczka == null)
                return;

            if (wtyczka.Instance != null)
                wtyczka.Instance.WykonajAkcje(idAkcji);
        }
        #endregion
    }
}
