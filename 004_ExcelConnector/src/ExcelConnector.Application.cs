/*
 * Wraps a running Excel application object, reached late-bound through the reflection helpers by
 * member name, and gives the rest of the connector one place to drive it. It builds the custom
 * Excel 2003 command-bar menu from the registration state and the licence feature flags. It reads
 * and sets calculation mode, alerts, screen updating and the default folder. It finds and rewrites
 * pivot tables tagged with "OLAP|" or "MODEL|" prefixes, and detects cell-edit mode from the
 * Enabled state of a command-bar control. The methods share the _application, _connectorType,
 * _licencja, _excel2003MenuBar and _trybPracyComboBox fields, so _application must be assigned
 * before any call. Almost every method catches exceptions, passes them to LogError and then
 * returns false, null or nothing, so callers see a failed COM call as a neutral result rather than
 * an exception.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Lib;
using Licencja;
using MyReflection = Lib.Reflection;

namespace ExcelConnector
{
    public partial class ExcelConnector : IAppEvents, ICommandBarButtonEvents, ICommandBarComboBoxEvents
    {
        // tworzenie menu specyficznych komend dla programu IXDAVELPower/Pal ADV/Viewer
        private void CreateMenuExcel2003(bool ixdavelZarejestrowany, bool saWtyczki)
        {
            // control always holds the menu currently being filled: each
            // CreateMenuExcel2003_NewSubMenu call replaces it, so every item added afterwards goes
            // into that newest submenu until the next replacement.
            object controls, control;
            // The menu bar is built only on the first call and kept in _excel2003MenuBar; later
            // calls reuse the same bar and append the items again after the existing ones.
            if (_excel2003MenuBar == null)
            {
                // tworzenie menu i dodanie komend
                _excel2003MenuBar = CreateMenuExcel2003_NewMenu();
                // The new bar is also recorded in _excel2003MenuItems, next to the field that
                // keeps the live reference.
                _excel2003MenuItems.Add(_excel2003MenuBar);
            }
            else
            {
                // ukrycie poprzednio dodanego menu
                controls = MyReflection.GetProperty(_excel2003MenuBar, "Controls");
                // On reuse, only the control at index 1 (Office collections count from 1) is made
                // invisible, and only when the bar has at least one control; other existing
                // controls keep their state.
                if (Convert.ToInt32(MyReflection.GetProperty(controls, "Count")) > 0)
                {
                    // GetItem with the integer 1 takes the first control of the bar's Controls
                    // collection.
                    control = MyReflection.GetItem(controls, 1);
                    MyReflection.SetProperty(control, "Visible", false);
                }
            }
            // When the program is not registered, the whole feature menu is skipped and only the
            // single Register item is added, in the else branch below.
            if (ixdavelZarejestrowany)
            {
                // program ixdavel powerpal został zarejestrowany
                CreateMenuExcel2003_NewItem(_excel2003MenuBar, PoleceniaMenu.WlasciwosciSkoroszytu, @"&Właściwości skoroszytów...", false, "Alt+F3", Resource.excel2003_menu_ikona_wlasciwosci_skoroszytow, Resource.excel2003_mask_menu_ikona_wlasciwosci_skoroszytow, true);
                // tworzenie komend specyficznych wersji
                if (_licencja.FeatureKonsollidacja)
                {
                    // konsolidacja: Pal ADV, Pal EXP, Pal PRO
                    CreateMenuExcel2003_NewItem(_excel2003MenuBar, PoleceniaMenu.Konsolidacja, @"Konso&lidacja...", false, "", Resource.excel2003_menu_ikona_konsolidacja, Resource.excel2003_mask_menu_ikona_konsolidacja, false);
                }
                // The boolean passed here and the fourth argument of NewItem are handed straight
                // to the helpers; each submenu below picks its own value, and some values depend
                // on which earlier submenus exist.
                control = CreateMenuExcel2003_NewSubMenu(_excel2003MenuBar, @"&Odśwież", false);
                CreateMenuExcel2003_NewItem(control, PoleceniaMenu.PrzeliczOdswiezArkusz, @"&Arkusz", false, "Ctrl+F9", Resource.excel2003_menu_ikona_odswiez_arkusz, Resource.excel2003_mask_menu_ikona_odswiez_arkusz, true);
                CreateMenuExcel2003_NewItem(control, PoleceniaMenu.PrzeliczOdswiezSkoroszyt, @"&Skoroszyt", false, "Ctrl+Shift+F9", Resource.excel2003_menu_ikona_odswiez_skoroszyt, Resource.excel2003_mask_menu_ikona_odswiez_skoroszyt, true);
                CreateMenuExcel2003_NewItem(control, PoleceniaMenu.PrzeliczOdswiezWszystko, @"&Wszystko", false, "Ctrl+Shift+A", Resource.excel2003_menu_ikona_odswiez_wszystko, Resource.excel2003_mask_menu_ikona_odswiez_wszystko, true);
                // The submenu is created when either flag is set, but its contents follow each
                // flag separately; with only FeatureWyczyscBuforSchematowKostek set, it holds just
                // the cube-cache item.
                if (_licencja.FeatureWyczyscBufor || _licencja.FeatureWyczyscBuforSchematowKostek)
                {
                    // wszystkie wersje poza Viewerem
                    control = CreateMenuExcel2003_NewSubMenu(_excel2003MenuBar, @"Wyczyść &bufor", true);
                    // Both query-cache items hang on the same flag, so they always appear or
                    // disappear together.
                    if (_licencja.FeatureWyczyscBufor)
                    {
                        CreateMenuExcel2003_NewItem(control, PoleceniaMenu.WyczyscBuforZapytan, @"Wyczyść &bufor", false, "Ctrl+Shift+B", Resource.excel2003_menu_ikona_wyczysc_bufor, Resource.excel2003_mask_menu_ikona_wyczysc_bufor, true);
                        CreateMenuExcel2003_NewItem(control, PoleceniaMenu.WyczyscBuforExcela, "Wyczyść bufor excela", false, "", Resource.excel2003_menu_ikona_wyczysc_bufor_excela, Resource.excel2003_mask_menu_ikona_wyczysc_bufor_excela, true);
                    }
                    if (_licencja.FeatureWyczyscBuforSchematowKostek)
                    {
                        CreateMenuExcel2003_NewItem(control, PoleceniaMenu.WyczyscBuforSchematowKostek, @"Wyczyść bufor &kostek", false, "", Resource.excel2003_menu_ikona_wyczysc_bufor_kostek, Resource.excel2003_mask_menu_ikona_wyczysc_bufor_kostek, true);
                    }
                }
                CreateMenuExcel2003_NewItem(_excel2003MenuBar, PoleceniaMenu.Konfiguracja, @"Ko&nfigurator trybów pracy...", false, "", Resource.excel2003_menu_ikona_konfiguracja, Resource.excel2003_mask_menu_ikona_konfiguracja, true);
                // Each licence-gated block below adds a whole submenu or skips it completely; a
                // missing feature leaves no empty submenu behind.
                if (_licencja.FeatureZapiszDane)
                {
                    // zapisywanie danych: Pal ADV, Pal EXP, Pal PRO
                    control = CreateMenuExcel2003_NewSubMenu(_excel2003MenuBar, @"&Zapisywanie danych", true);
                    CreateMenuExcel2003_NewItem(control, PoleceniaMenu.Zapisz_Arkusz, @"Zapisz &arkusz", false, "", Resource.excel2003_menu_ikona_zapisz_arkusz, Resource.excel2003_mask_menu_ikona_zapisz_arkusz, true);
                    CreateMenuExcel2003_NewItem(control, PoleceniaMenu.Zapisz_Skoroszyt, @"Zapisz &skoroszyt", false, "", Resource.excel2003_menu_ikona_zapisz_skoroszyt, Resource.excel2003_mask_menu_ikona_zapisz_skoroszyt, true);
                    CreateMenuExcel2003_NewItem(control, PoleceniaMenu.Zapisz_Pliki, @"Zapisz &wszystko", false, "", Resource.excel2003_menu_ikona_zapisz_wszystko, Resource.excel2003_mask_menu_ikona_zapisz_wszystko, true);
                }
                if (_licencja.FeaturePobierzDane)
                {
                    // odczytywanie danych: wszystkie wersje poza Viewerem
                    control = CreateMenuExcel2003_NewSubMenu(_excel2003MenuBar, @"&Odczytywanie danych", false);
                    CreateMenuExcel2003_NewItem(control, PoleceniaMenu.PobierzDane_Skoroszyt, @"Pobierz dane do skoroszytu ze wszystkich model&i", false, "", Resource.excel2003_menu_ikona_odczyta_skoroszyt, Resource.excel2003_mask_menu_ikona_odczyta_skoroszyt, true);
                    CreateMenuExcel2003_NewItem(control, PoleceniaMenu.PobierzDane_Pliki, @"Pobierz dane do wszystkich &skoroszytów", false, "", Resource.excel2003_menu_ikona_odczytaj_pliki, Resource.excel2003_mask_menu_ikona_odczytaj_pliki, true);
                    CreateMenuExcel2003_NewItem(control, PoleceniaMenu.PobierzDane_Model, @"Pobierz dane do skoroszytu z jednego &modelu", false, "", Resource.excel2003_menu_ikona_odczytaj_arkusz, Resource.excel2003_mask_menu_ikona_odczytaj_arkusz, true);
                }
                // One submenu serves both the local-cube and the AS-cube flags, and its two items
                // are added whatever the mix of those two flags.
                if (_licencja.FeatureAktualizujKostkiLokalne || _licencja.FeatureAktualizujKostkiAS)
                {
                    // aktualizowanie kostek: wszystkie wersje poza Viewerem
                    control = CreateMenuExcel2003_NewSubMenu(_excel2003MenuBar, @"&Aktualizowanie kostek", false);
                    CreateMenuExcel2003_NewItem(control, PoleceniaMenu.ProcesowanieKostki_Skoroszyt, @"Aktualizuj kostki &skoroszytu", false, "", Resource.excel2003_menu_ikona_aktualizuj_kostki_skoroszytu, Resource.excel2003_mask_menu_ikona_aktualizuj_kostki_skoroszytu, true);
                    CreateMenuExcel2003_NewItem(control, PoleceniaMenu.ProcesowanieKostki_Model, @"Aktualizuj kostki &modeli", false, "", Resource.excel2003_menu_ikona_aktualizuj_kostki_modeli, Resource.excel2003_mask_menu_ikona_aktualizuj_kostki_modeli, true);
                }
                // Starts true and becomes false only after the report-wizard submenu is built. The
                // data-sources item then receives the opposite flag, so exactly one of the two
                // carries true. Example: no report feature licensed gives Źródła true; any report
                // feature gives the submenu true and Źródła false.
                var pierwszyWElemencieMenuKreatorRaportow = true;
                // Any one of the four report features is enough to create the submenu; the item
                // checks below then decide which of its entries are added.
                if ( _licencja.FeatureWstawRaportTabeliPrzestawnej || _licencja.FeatureZamienTabeleNaRaport || _licencja.FeatureZamienTabeleNaRaportZMIARA || _licencja.FeatureZamienTabeleNaPlan)
                {
                    // kreator raportów: wszystkie wersje poza Viewerem
                    control = CreateMenuExcel2003_NewSubMenu(_excel2003MenuBar, @"Kreator &raportów", true);
                    if (_licencja.FeatureWstawRaportTabeliPrzestawnej)
                    {
                        CreateMenuExcel2003_NewItem(control, PoleceniaMenu.KreatorRaportowWstawTabele, @"&Wstaw tabelę przestawną...", false, "Ctrl+Shift+W", Resource.excel2003_menu_ikona_wstaw_tabele_przestawna, Resource.excel2003_mask_menu_ikona_wstaw_tabele_przestawna, true);
                    }
                    if (_licencja.FeatureZamienTabeleNaRaport)
                    {
                        CreateMenuExcel2003_NewItem(control, PoleceniaMenu.KreatorRaportowZmienTabeleNaRaport, @"Zamień tabelę na &raport", false, "", Resource.excel2003_menu_ikona_zmien_tabele_na_raport, Resource.excel2003_mask_menu_ikona_zmien_tabele_na_raport, true);
                    }
                    if (_licencja.FeatureZamienTabeleNaRaportZMIARA)
                    {
                        CreateMenuExcel2003_NewItem(control, PoleceniaMenu.KreatorRaportowZmienTabeleNaRaportZMIARA, @"Zamień tabelę na raport (&ZMIARA)", false, "", Resource.excel2003_menu_ikona_zmien_tabele_na_raport, Resource.excel2003_mask_menu_ikona_zmien_tabele_na_raport, true);
                    }
                    if (_licencja.FeatureZamienTabeleNaPlan)
                    {
                        CreateMenuExcel2003_NewItem(control, PoleceniaMenu.KreatorRaportowZmienTabeleNaPlan, @"Zamień tabelę na &plan", false, "", Resource.excel2003_menu_ikona_zmien_tabele_na_plan, Resource.excel2003_mask_menu_ikona_zmien_tabele_na_plan, true);
                    }
                    pierwszyWElemencieMenuKreatorRaportow = false;
                }
                // Passes pierwszyWElemencieMenuKreatorRaportow, which holds true here only when
                // the report-wizard block above was skipped.
                CreateMenuExcel2003_NewItem(_excel2003MenuBar, PoleceniaMenu.Zrodla, @"Źró&dła danych...", pierwszyWElemencieMenuKreatorRaportow, "Ctrl+Shift+D", Resource.excel2003_menu_ikona_zrodla_danych, Resource.excel2003_mask_menu_ikona_zrodla_danych, true);
                // The Filters submenu and both of its items are added for every registered
                // licence, with no feature check.
                control = CreateMenuExcel2003_NewSubMenu(_excel2003MenuBar, @"F&iltry", false);
                CreateMenuExcel2003_NewItem(control, PoleceniaMenu.FiltryBelka, @"Filtry na belce", false, "Ctrl+Shift+I", Resource.excel2003_menu_ikona_filtry, Resource.excel2003_mask_menu_ikona_filtry, true);
                CreateMenuExcel2003_NewItem(control, PoleceniaMenu.FiltryArkusz, @"Filtry w arkuszu", false, "", Resource.excel2003_menu_ikona_filtry_arkusz, Resource.excel2003_mask_menu_ikona_filtry_arkusz, true);
                if (_licencja.FeaturePublikuj)
                {   // publikowanie: wszystkie wersje poza Viewerem
                    CreateMenuExcel2003_NewItem(_excel2003MenuBar, PoleceniaMenu.Publikuj, @"P&ublikuj...", false, "Ctrl+Shift+U", Resource.excel2003_menu_ikona_publikuj, Resource.excel2003_mask_menu_ikona_publikuj, true);
                }
                control = CreateMenuExcel2003_NewSubMenu(_excel2003MenuBar, @"Funkcje", false);
                // The worksheet-function items pass null for both icon and mask, unlike every
                // other item in this menu.
                CreateMenuExcel2003_NewItem(control, PoleceniaMenu.FunkcjaFk, @"FK", false, "", null, null, true);
                CreateMenuExcel2003_NewItem(control, PoleceniaMenu.FunkcjaFkd, @"FKD", false, "", null, null, true);
                // Within the Funkcje submenu only MIARA passes true as the fourth argument; FK and
                // FKD before it and the other five after it pass false.
                CreateMenuExcel2003_NewItem(control, PoleceniaMenu.FunkcjaMiara, @"MIARA", true, "", null, null, true);
                CreateMenuExcel2003_NewItem(control, PoleceniaMenu.FunkcjaMiaraX, @"MIARAX", false, "", null, null, true);
                CreateMenuExcel2003_NewItem(control, PoleceniaMenu.FunkcjaMiaraE, @"MIARAE", false, "", null, null, true);
                CreateMenuExcel2003_NewItem(control, PoleceniaMenu.FunkcjaZMiara, @"ZMIARA", false, "", null, null, true);
                CreateMenuExcel2003_NewItem(control, PoleceniaMenu.FunkcjaOMiara, @"OMIARA", false, "", null, null, true);
                CreateMenuExcel2003_NewItem(control, PoleceniaMenu.FunkcjaElement, @"ELEMENT", false, "", null, null, true);

                // Architekt modeli, Mapowanie modelii -- wszystkie wersje poza Viewerem
                if (_licencja.FeatureArchitektModeli)
                {
                    // The submenu and both of its items all pass true for the flag argument.
                    control = CreateMenuExcel2003_NewSubMenu(_excel2003MenuBar, @"Architekt &modeli...", true);
                    CreateMenuExcel2003_NewItem(control, PoleceniaMenu.TworzenieModelu, @"Architekt &modeli...", true, "Ctrl+Shift+M", Resource.excel2003_menu_ikona_architekt_modeli, Resource.excel2003_mask_menu_ikona_architekt_modeli, true);
                    CreateMenuExcel2003_NewItem(control, PoleceniaMenu.MapowanieModelu, @"Ma&powanie modeli...", true, "", Resource.excel2003_menu_ikona_mapowanie_modeli, Resource.excel2003_mask_menu_ikona_mapowanie_modeli, true);
                }
                // Asystent importu, Asystent importu FK -- wszystkie wersje poza Viewerem
                if (_licencja.FeatureAsystentImportu)
                {
                    // Passes true only when the architect submenu above was not created. The two
                    // blocks therefore follow the same pattern as the report wizard and data
                    // sources: when only import is licensed, its submenu gets true; when both are
                    // licensed, it gets false.
                    control = CreateMenuExcel2003_NewSubMenu(_excel2003MenuBar, @"A&systent importu", !_licencja.FeatureArchitektModeli);
                    CreateMenuExcel2003_NewItem(control, PoleceniaMenu.AsystentImportu, @"&Asystent importu", false, "", Resource.excel2003_menu_ikona_asystent_importu, Resource.excel2003_mask_menu_ikona_asystent_importu, true);
                    CreateMenuExcel2003_NewItem(control, PoleceniaMenu.AsystentImportu_FK, @"&Asystent importu FK", false, "", Resource.excel2003_menu_ikona_asystent_importu_fk, Resource.excel2003_mask_menu_ikona_asystent_importu_fk, true);
                }
                // Konfiguracja Ixdavel, Komunikaty, Wtyczki, Pomoc, Przewodnik, O programie
                CreateMenuExcel2003_NewItem(_excel2003MenuBar, PoleceniaMenu.Opcje, @"Konfiguracja &Ixdavel...", true, "", Resource.excel2003_menu_ikona_konfiguracja, Resource.excel2003_mask_menu_ikona_konfiguracja, true);
                CreateMenuExcel2003_NewItem(_excel2003MenuBar, PoleceniaMenu.OknoKomunikatow, @"&Komunikaty...", false, "Ctrl+Shift+K", Resource.excel2003_menu_ikona_komunikaty, Resource.excel2003_mask_menu_ikona_komunikaty, true);
                // The plug-ins item depends only on the saWtyczki argument and not on any licence
                // flag.
                if (saWtyczki) // Wtyczki
                    CreateMenuExcel2003_NewItem(_excel2003MenuBar, PoleceniaMenu.Wtyczki, @"W&tyczki...", true, "", Resource.excel2003_menu_ikona_wtyczka, Resource.excel2003_mask_menu_ikona_wtyczka, true);
                // Help and Guide share the same icon resources inside this submenu.
                control = CreateMenuExcel2003_NewSubMenu(_excel2003MenuBar, @"&Pomoc...", true);
                CreateMenuExcel2003_NewItem(control, PoleceniaMenu.Pomoc, @"&Pomoc...", false, "Shift+F1", Resource.excel2003_menu_ikona_pomoc, Resource.excel2003_mask_menu_ikona_pomoc, true);
                CreateMenuExcel2003_NewItem(control, PoleceniaMenu.Przewodnik, @"P&rzewodnik...", false, "", Resource.excel2003_menu_ikona_pomoc, Resource.excel2003_mask_menu_ikona_pomoc, true);
                CreateMenuExcel2003_NewItem(_excel2003MenuBar, PoleceniaMenu.OProgramie, @"O pro&gramie...", false, "", Resource.excel2003_menu_ikona_o_programie, Resource.excel2003_mask_menu_ikona_o_programie, true);
            }
            else
            {
                // The unregistered menu consists of this one entry on top of whatever the bar
                // already held.
                CreateMenuExcel2003_NewItem(_excel2003MenuBar, PoleceniaMenu.Zarejestruj, @"&Zarejestruj...", false, "", Resource.excel2003_menu_ikona_zarejestruj, Resource.excel2003_mask_menu_ikona_zarejestruj, true);
            }
        }

        // ustawia wyłączenie przerywania wykonywania obliczeń
        public void SetCalculateCannotBeStopped()
        {
            // There is no null check on _application here, so a missing application object
            // surfaces as an exception that is only logged.
            try
            {
                // Writes 0 to Excel's CalculationInterruptKey property on the application object.
                MyReflection.SetProperty(_application, "CalculationInterruptKey", 0);
            }
            catch (Exception ex)
            {
                LogError("SetCalculateCannotBeStopped()", ex);
            }
        }

        // ustawia tryb obliczeń Pal ADV
        public void SetCalculateManual(bool set)
        {
            try
            {
                // Counts the open workbooks before touching Calculation. With none open, the
                // method returns without a write and leaves the mode unchanged.
                object workbooks = MyReflection.GetProperty(_application, "Workbooks");
                var count = MyReflection.GetProperty(workbooks, "Count");
                // The (int) cast unboxes the COM result directly; a value of another boxed type
                // throws InvalidCastException, which the catch below logs.
                if ((int)count == 0) // podczas wykonywania QuitExcel
                    return;
                // true selects manual and false selects automatic; this method never chooses
                // semiautomatic.
                MyReflection.SetProperty(_application, "Calculation", set ? Calculation.XlCalculationManual : Calculation.XlCalculationAutomatic);
            }
            catch (Exception ex)
            {
                LogError("SetCalculateManual()", ex);
            }
        }

        // przliczenie tabeli w aktywnym arkuszu lub skupienia
        public bool Calculate()
        {
            // Calculate, CalculateFull and CalculateFullRebuild differ only in the Excel method
            // name invoked. Each returns false for a missing application or a failed call, and
            // true otherwise.
            if (_application == null) return false;
            try
            {
                MyReflection.InvokeMethod(_application, "Calculate");
                return true;
            }
            catch (Exception ex)
            {
                LogError("Calculate()", ex);
                return false;
            }
        }
        // przliczenie tabeli we wszystkich arkuszach skoroszytu
        public bool CalculateFull()
        {
            if (_application == null) return false;
            try
            {
                MyReflection.InvokeMethod(_application, "CalculateFull");
                return true;
            }
            catch (Exception ex)
            {
                LogError("CalculateFull()", ex);
                return false;
            }
        }
        // przliczenie tabeli we wszystkich arkuszach i skoroszytach
        public bool CalculateFullRebuild()
        {
            if (_application == null) return false;
            try
            {
                MyReflection.InvokeMethod(_application, "CalculateFullRebuild");
                return true;
            }
            catch (Exception ex)
            {
                LogError("CalculateFullRebuild()", ex);
                return false;
            }
        }
        // określa funkcję klawisza
        public void SetKey(string key, string function)
        {
            try
            {
                // Calls Excel's OnKey with the key string and the procedure name exactly as given;
                // any failure, including a null _application, is only logged.
                MyReflection.InvokeMethod(_application, "OnKey", key, function);
            }
            catch (Exception ex)
            {
                LogError("SetKey()", ex);
            }
        }
        // pobiera tryb obliczeń "automatic" lub "manual" lub "semiautomatic"
        public string GetCalculationMode()
        {
            // Maps the numeric Calculation value to one of three lowercase strings. A missing
            // application, an unmapped value and a failed read all return null, so the caller
            // cannot tell them apart.
            if (_application == null) return null;
            try
            {
                // pobranie aktualnego trybu obliczeń
                object mode = MyReflection.GetProperty(_application, "Calculation");
                // Each comparison unboxes the property as int; a non-int result throws and ends in
                // the catch, which returns null.
                if ((int)mode == (int)Calculation.XlCalculationManual)
                {
                    return "manual";
                }
                if ((int)mode == (int)Calculation.XlCalculationSemiautomatic)
                {
                    return "semiautomatic";
                }
                if ((int)mode == (int)Calculation.XlCalculationAutomatic)
                {
                    return "automatic";
                }
                return null;	// error
            }
            catch (Exception ex)
            {
                LogError("GetCalculationMode()", ex);
                return null;
            }
        }
        // ustawia tryb obliczeń
        public void SetCalculationMode(string mode)
        {
            // With no application object the call does nothing and logs nothing.
            if (_application == null) return;
            try
            {
                // pobranie aktualnej wartości obliczeń
                object calcMode = MyReflection.GetProperty(_application, "Calculation");
                // Writes only when the requested mode differs from the current one, and mode must
                // match "manual", "semiautomatic" or "automatic" exactly, case included. Example:
                // current manual with "automatic" reaches the third branch and sets automatic;
                // current manual with "manual" fails all three tests, so nothing is written. Any
                // other string is ignored.
                if ((int)calcMode != (int)Calculation.XlCalculationManual && mode == "manual")
                    MyReflection.SetProperty(_application, "Calculation", Calculation.XlCalculationManual);
                else if ((int)calcMode != (int)Calculation.XlCalculationSemiautomatic && mode == "semiautomatic")
                    MyReflection.SetProperty(_application, "Calculation", Calculation.XlCalculationSemiautomatic);
                else if ((int)calcMode != (int)Calculation.XlCalculationAutomatic && mode == "automatic")
                    MyReflection.SetProperty(_application, "Calculation", Calculation.XlCalculationAutomatic);
            }
            catch (Exception ex)
            {
                LogError("SetCalculationMode()", ex);
            }
        }
        // informuje czy komunikaty ostrzegawcze są wyświetlane
        public bool GetDisplayAlerts()
        {
            try
            {
                // Unlike the neighbouring methods, a missing application is thrown into its own
                // catch, so this case is logged and then reported as false.
                if (_application == null) throw new Exception("Aplikacja nie zainicjalizowana!");
                // The COM value goes through Convert.ToBoolean, so any convertible value is
                // accepted, not only a boxed bool.
                return Convert.ToBoolean(MyReflection.GetProperty(_application, "DisplayAlerts"));
            }
            catch (Exception ex)
            {
                LogError("GetDisplayAlerts()", ex);
                return false;
            }
        }
        // włącza/wyłącza komunikaty ostrzegawcze o nadpisywaniu danych
        public void SetDisplayAlerts(bool value)
        {
            if (_application == null) return;
            try
            {
                // The value is written even if it already matches the current setting.
                MyReflection.SetProperty(_application, "DisplayAlerts", value);
            }
            catch (Exception ex)
            {
                LogError("SetDisplayAlerts()", ex);
            }
        }
        /// <summary>
        /// Zwraca domyślne rozszerzenie pliku XLS-a edytowanego przez program.
        /// </summary>
        public string GetDefaultExtension()
        {
            // Always ".xlsm", whatever _connectorType is, while GetDefaultFileFormat below does
            // vary by type.
            return ".xlsm";
        }
        // zwraca domyślny format pliku excelowego
        public object GetDefaultFileFormat()
        {
            // Returns a boxed int: 52 for Excel2007, Excel2010, Excel2013 and Excel2016, and 39
            // for Excel2003 and for any other connector type through the default branch.
            switch (_connectorType)
            {
                case ConnectorType.Excel2003:
                    return 39;
                case ConnectorType.Excel2007:
                case ConnectorType.Excel2010:
                case ConnectorType.Excel2013:
                case ConnectorType.Excel2016:
                    return 52;
                default:
                    return 39;
            }
        }
        public void CloseApp()
        {
            try
            {
                // If Quit throws, the catch runs before _application is cleared, so the field
                // still points at the application afterwards.
                MyReflection.InvokeMethod(_application, "Quit");
                _application = null;
                // Once the last managed reference is dropped, a forced collection followed by
                // waiting for finalizers lets the runtime release its COM wrappers now rather than
                // at some later collection.
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            catch (Exception ex)
            {
                LogError("CloseApp()", ex);
            }
        }
        // zwraca domyślny katalog otwierania/zapisywania plków
        public string GetDefaultOpenSaveFileDir()
        {
            if (_application == null) return null;
            try
            {
                // Convert.ToString turns a null property value into an empty string, so null comes
                // back only for a missing application or a failed call.
                return Convert.ToString(MyReflection.GetProperty(_application, "DefaultFilePath"));
            }
            catch (Exception ex)
            {
                LogError("GetDefaultOpenSaveFileDir()", ex);
                return null;
            }
        }
        // ustawia domyślny katalog otwierania/zapisywania plków
        public void SetDefaultOpenSaveFileDir(string value)
        {
            if (_application == null) return;
            try
            {
                // The value is passed to Excel unchanged; nothing here validates the path.
                MyReflection.SetProperty(_application, "DefaultFilePath", value);
            }
            catch (Exception ex)
            {
                LogError("SetDefaultOpenSaveFileDir()", ex);
            }
        }
        // wyłącza obliczenie przed zapisem wszystkich skoroszytów
        public void DisableCalculateBeforeSave()
        {
            try
            {
                // Turns off CalculateBeforeSave only when at least one workbook is open; with none
                // open, nothing is written.
                object workbooks = MyReflection.GetProperty(_application, "Workbooks");
                var count = MyReflection.GetProperty(workbooks, "Count");
                // Unlike SetCalculateManual, the count goes through Conv.ToInt32 here instead of a
                // direct (int) cast.
                if (Conv.ToInt32(count) > 0)
                    MyReflection.SetProperty(_application, "CalculateBeforeSave", false);
            }
            catch (Exception ex)
            {
                LogError("DisableCalculateBeforeSave()", ex);
            }
        }
        // ustawia tryb pracy dla wszystkich okien
        public void UstawTrybPracy(int index)
        {
            // Acts only for the Excel 2003 connector and only once the mode combo box exists; for
            // every other connector type, or before the box is created, the call is a silent
            // no-op.
            if (_connectorType == ConnectorType.Excel2003 && _trybPracyComboBox != null)
            {
                try
                {
                    // Selecting an entry through ListIndex on the combo box is how the mode is
                    // applied; index is passed through without a range check.
                    MyReflection.SetProperty(_trybPracyComboBox, "ListIndex", index);
                }
                catch (Exception ex)
                {
                    LogError("UstawTrybPracy()", ex);
                }
            }
        }
        // zwraca listę tabel przestawnych skoroszytu
        public List<InformacjaOTabeliPrzestawnej> PobierzTabelePrzestawneSkoroszytu(object workbook)
        {
            // The list is created first, so callers always get a list: empty for a null workbook,
            // and partly filled if an error stops the scan.
            var lista = new List<InformacjaOTabeliPrzestawnej>();
            if (workbook == null) return lista;

            try
            {
                var worksheets = MyReflection.GetProperty(workbook, "Worksheets");
                var sheetsCount = Convert.ToInt32(MyReflection.GetProperty(worksheets, "Count"));
                // Sheets are walked by 1-based index up to the Count read once before the loop.
                for (var iSheet = 1; iSheet <= sheetsCount; iSheet++)
                {
                    var worksheet = MyReflection.GetItem(worksheets, iSheet);
                    // The number of pivot tables on a sheet is never read. Indexes 1, 2, 3… are
                    // probed until PivotTables(i) throws, and that exception ends the loop.
                    // Example: a sheet with two pivot tables succeeds at 1 and 2 and stops at 3; a
                    // sheet with none stops at 1.
                    var iPivot = 1;
                    var continueWhile = true;
                    while (continueWhile)
                    {
                        object pivotTable = null;
                        try
                        {
                            pivotTable = MyReflection.InvokeMethod(worksheet, "PivotTables", iPivot);
                        }
                        catch (Exception)
                        {
                            // Swallowing this exception is what ends the loop normally; any other
                            // exception reaches the outer catch and ends the whole scan.
                            continueWhile = false;
                        }
                        if (continueWhile)
                        {
                            // Tag and CacheIndex are read before the null test on the next line.
                            var tag = Convert.ToString(MyReflection.GetProperty(pivotTable, "Tag"));
                            var cacheIndex = Convert.ToInt32(MyReflection.GetProperty(pivotTable, "CacheIndex"));
                            // Only pivot tables whose Tag starts with "OLAP|" or "MODEL|" are
                            // collected; all others are passed over without a log entry.
                            if (pivotTable != null && (tag.StartsWith("OLAP|") || tag.StartsWith("MODEL|")))
                            {
                                // The cache is looked up by the table's CacheIndex in the
                                // workbook's PivotCaches, so tables that share a cache report the
                                // same connection and command.
                                var pivotCaches = MyReflection.InvokeMethod(workbook, "PivotCaches");
                                var pivotCache = MyReflection.InvokeMethod(pivotCaches, "Item", cacheIndex);
                                var connection = MyReflection.GetProperty(pivotCache, "Connection");
                                var commandText = MyReflection.GetProperty(pivotCache, "CommandText");
                                var commandType = MyReflection.GetProperty(pivotCache, "CommandType");
                                // The fourth and fifth constructor arguments are always empty
                                // strings here. The live pivot table object is stored as well,
                                // which AktualizujTabelePrzestawneSkoroszytu later writes through.
                                lista.Add(new InformacjaOTabeliPrzestawnej(pivotTable, tag, cacheIndex, "", "", connection.ToString(), commandText.ToString(), commandType));
                            }
                        }
                        // Also runs after the failed probe, but the loop condition is already
                        // false by then.
                        iPivot++;
                    }
                }
            }
            catch (Exception ex)
            {
                // An error in one sheet stops the scan of every later sheet; tables found before
                // the error stay in the returned list.
                LogError("PobierzTabelePrzestawneSkoroszytu()", ex);
            }

            return lista;
        }
        // zwraca tabelę przestawną skoroszytu o podanym tagu
        public InformacjaOTabeliPrzestawnej PobierzTabelePrzestawnaSkoroszytu(object workbook, string tag)
        {
            // Same probing walk as PobierzTabelePrzestawneSkoroszytu, but it stops at the first
            // match instead of collecting.
            if (workbook == null) return null;

            try
            {
                var worksheets = MyReflection.GetProperty(workbook, "Worksheets");
                var sheetsCount = Convert.ToInt32(MyReflection.GetProperty(worksheets, "Count"));
                for (var iSheet = 1; iSheet <= sheetsCount; iSheet++)
                {
                    var worksheet = MyReflection.GetItem(worksheets, iSheet);
                    var iPivot = 1;
                    var continueWhile = true;
                    while (continueWhile)
                    {
                        object pivotTable = null;
                        try
                        {
                            pivotTable = MyReflection.InvokeMethod(worksheet, "PivotTables", iPivot);
                        }
                        catch (Exception)
                        {
                            continueWhile = false;
                        }
                        if (continueWhile)
                        {
                            var tagP = Convert.ToString(MyReflection.GetProperty(pivotTable, "Tag"));
                            var cacheIndex = Convert.ToInt32(MyReflection.GetProperty(pivotTable, "CacheIndex"));
                            // Besides matching tag exactly, the tag must also carry one of the two
                            // prefixes, so a table with an unprefixed tag is never returned even
                            // if the tags are equal. The first match in sheet order, then pivot
                            // order, wins.
                            if (pivotTable != null && (tagP.StartsWith("OLAP|") || tagP.StartsWith("MODEL|")) && tagP == tag)
                            {
                                var pivotCaches = MyReflection.InvokeMethod(workbook, "PivotCaches");
                                var pivotCache = MyReflection.InvokeMethod(pivotCaches, "Item", cacheIndex);
                                var connection = MyReflection.GetProperty(pivotCache, "Connection");
                                var commandText = MyReflection.GetProperty(pivotCache, "CommandText");
                                var commandType = MyReflection.GetProperty(pivotCache, "CommandType");
                                return new InformacjaOTabeliPrzestawnej(pivotTable, tagP, cacheIndex, "", "", connection.ToString(), commandText.ToString(), commandType);
                            }
                        }
                        iPivot++;
                    }
                }
            }
            catch (Exception ex)
            {
                LogError("PobierzTabelePrzestawnaSkoroszytu()", ex);
            }

            // Reached when no table matched, when the workbook held no sheets, or after a logged
            // error.
            return null;
        }
        // aktualizuje listę tabel przestawnych skoroszytu
        public void AktualizujTabelePrzestawneSkoroszytu(object workbook, List<InformacjaOTabeliPrzestawnej> lista)
        {
            // A null lista is not checked; the foreach then throws, and the catch below logs it.
            if (workbook == null) return;

            try
            {
                foreach (var informacja in lista)
                {
                    var pivotTable = informacja.PivotTable;
                    // The cache index is read again from the live table instead of using the value
                    // saved in the entry.
                    var cacheIndex = Convert.ToInt32(MyReflection.GetProperty(pivotTable, "CacheIndex"));
                    var pivotCaches = MyReflection.InvokeMethod(workbook, "PivotCaches");
                    var pivotCache = MyReflection.InvokeMethod(pivotCaches, "Item", cacheIndex);
                    // New connection and command text go into the cache, and the tag goes onto the
                    // table, before Refresh runs, so the refresh uses the new source.
                    // MakeConnection is invoked last, after the refresh.
                    MyReflection.SetProperty(pivotCache, "Connection", informacja.ConnectionString);
                    MyReflection.SetProperty(pivotCache, "CommandText", informacja.CommandText);
                    MyReflection.SetProperty(pivotTable, "Tag", informacja.Tag);
                    // SavePassword is set to true on every updated cache, whatever its earlier
                    // value.
                    MyReflection.SetProperty(pivotCache, "SavePassword", true);
                    MyReflection.InvokeMethod(pivotCache, "Refresh");
                    MyReflection.InvokeMethod(pivotCache, "MakeConnection");
                }
            }
            catch (Exception ex)
            {
                // A failure on one entry stops the loop, so later entries are left untouched while
                // earlier ones stay updated.
                LogError("AktualizujTabelePrzestawneSkoroszytu()", ex);
            }
        }
        // włącza/wyłącza odświeżanie ekranu
        public void ScreenUpdating(bool value)
        {
            try
            {
                // A missing application or a failed write is only logged; the caller cannot tell
                // whether screen updating changed.
                MyReflection.SetProperty(_application, "ScreenUpdating", value);
            }
            catch (Exception ex)
            {
                LogError("ScreenUpdating()", ex);
            }
        }
        // sprawdza czy w Excelu jest włączony tryb edytowania komórki
        public bool IsInEditMode()
        {
            try
            {
                // Retries forever while Excel rejects calls with a message containing
                // RPC_E_SERVERCALL_RETRYLATER, waiting 100 ms between tries; there is no retry
                // limit. Any other COMException is rethrown to the outer handler.
                while (true)
                {
                    try
                    {
                        // A null at any step (command bars, the "Worksheet Menu Bar", or the found
                        // control) is taken to mean edit mode and returns true.
                        object commandBars = MyReflection.GetProperty(_application, "CommandBars");
                        if (commandBars == null)
                            return true;
                        object worksheetMenuBar = MyReflection.GetItem(commandBars, "Worksheet Menu Bar");
                        if (worksheetMenuBar == null)
                            return true;
                        // Searches that bar for a button with control id 18; the final true is
                        // FindControl's recursive-search argument.
                        object findControl = MyReflection.InvokeMethod(worksheetMenuBar, "FindControl", (int)MsoControlType.MsoControlButton, 18, System.Type.Missing, System.Type.Missing, true);
                        if (findControl == null)
                            return true;
                        var enabled = Convert.ToBoolean(MyReflection.GetProperty(findControl, "Enabled"));
                        // A disabled control is read as edit mode, and an enabled one falls
                        // through to break and the final false.
                        if (!enabled)
                            return true;
                        break;
                    }
                    catch (COMException exc)
                    {
                        if (exc.Message.Contains("RPC_E_SERVERCALL_RETRYLATER"))
                        {
                            Thread.Sleep(100);
                            continue;
                        }
                        else
                            throw;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any non-retry failure is shown to the user in message boxes, first the exception
                // and then its inner exception if present, and then logged. The method still
                // returns false, so an error reads as "not editing".
                MessageBox.Show(ex.ToString());
                if (ex.InnerException != null) MessageBox.Show(ex.InnerException.ToString());
                LogError("IsInEditMode()", ex);
            }
            return false;
        }
        // negacja funkcji IsInEditMode()
        public bool NotInEditMode()
        {
            // Because errors in IsInEditMode come back as false, this returns true in that case.
            return !IsInEditMode();
        }
        // zwraca obiekt pasków menu
        public object GetCommandBars()
        {
            try
            {
                // Returns the raw CommandBars object, or null when the read fails, including when
                // _application is null.
                return MyReflection.GetProperty(_application, "CommandBars");
            }
            catch (Exception ex)
            {
                LogError("GetCommandBars()", ex);
                return null;
            }
        }
    }

}
