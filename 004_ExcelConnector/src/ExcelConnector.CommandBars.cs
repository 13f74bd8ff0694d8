using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Lib;

namespace ExcelConnector
{
    public partial class ExcelConnector : IAppEvents, ICommandBarButtonEvents, ICommandBarComboBoxEvents
    {
        #region Menu i paski Excela 2003

        /// <summary>
        /// Zamienia obraz na obiekt obrazka przyjmowany przez Picture i Mask przycisku paska
        /// (i przez wstążkę dodatku).
        /// </summary>
        public class IkonaMenu : AxHost
        {
            private IkonaMenu() : base("") { }

            public static object Obraz(Image obraz)
            {
                return GetIPictureDispFromPicture(obraz);
            }
        }

        private void InstallAddins()
        {
            // Dodatki dodane w konstruktorze są włączane, żeby Excel wczytał ich funkcje.
            object addIns = Reflection.GetProperty(_application, "AddIns");
            Reflection.SetProperty(Reflection.GetItem(addIns, "Ixdavel.Skroty"), "Installed", true);
            Reflection.SetProperty(Reflection.GetItem(addIns, "Ixdavel.BI"), "Installed", true);
        }

        // pasek narzędzi z listą trybów pracy; tylko dla zarejestrowanego programu
        private void CreateToolBarExcel2003(bool ixdavelZarejestrowany)
        {
            if (!ixdavelZarejestrowany) return;
            try
            {
                object toolBar = Reflection.InvokeMethod(GetCommandBars(), "Add", "Ixdavel", 1, false, true);
                _trybPracyComboBox = Reflection.InvokeMethod(Reflection.GetProperty(toolBar, "Controls"), "Add", MsoControlType.MsoControlDropdown, System.Type.Missing, System.Type.Missing, System.Type.Missing, true);
                Reflection.SetProperty(_trybPracyComboBox, "Tag", PoleceniaMenu.TrybPracy.ToString());
                // Kolejność pozycji odpowiada numerom trybów pracy (ListIndex = tryb + 1).
                foreach (string tryb in new[] { "TrybPracy_Automatyczny", "TrybPracy_Reczny", "TrybPracy_BezBufora", "TrybPracy_Wlasny", "TrybPracy_Polautomatyczny" })
                    Reflection.InvokeMethod(_trybPracyComboBox, "AddItem", Lang.GetMsg(tryb), System.Type.Missing);
                AdviseEvents(typeof(ICommandBarComboBoxEvents), _trybPracyComboBox, _commandBarComboBoxEventsCookie, ref _connectionPointCommandBarComboBoxEvents);
                Reflection.SetProperty(toolBar, "Visible", true);
            }
            catch (Exception ex)
            {
                LogError("CreateToolBarExcel2003()", ex);
            }
        }

        private object CreateMenuExcel2003_NewMenu()
        {
            object menuBar = Reflection.GetItem(GetCommandBars(), "Worksheet Menu Bar");
            object menu = Reflection.InvokeMethod(Reflection.GetProperty(menuBar, "Controls"), "Add", MsoControlType.MsoControlPopup, System.Type.Missing, System.Type.Missing, System.Type.Missing, true);
            Reflection.SetProperty(menu, "Caption", "&Ixdavel");
            Reflection.SetProperty(menu, "Visible", true);
            return menu;
        }

        private object CreateMenuExcel2003_NewSubMenu(object menu, string caption, bool beginGroup)
        {
            object subMenu = Reflection.InvokeMethod(Reflection.GetProperty(menu, "Controls"), "Add", MsoControlType.MsoControlPopup, System.Type.Missing, System.Type.Missing, System.Type.Missing, true);
            Reflection.SetProperty(subMenu, "Caption", caption);
            Reflection.SetProperty(subMenu, "BeginGroup", beginGroup);
            return subMenu;
        }

        /// <summary>
        /// Dodaje pozycję polecenia do menu; nazwa polecenia staje się tagiem pozycji, po którym
        /// Click rozpoznaje polecenie.
        /// </summary>
        private void CreateMenuExcel2003_NewItem(object menu, PoleceniaMenu polecenie, string caption, bool beginGroup, string shortcut, Image icon, Image mask, bool enabled)
        {
            try
            {
                object item = Reflection.InvokeMethod(Reflection.GetProperty(menu, "Controls"), "Add", MsoControlType.MsoControlButton, System.Type.Missing, System.Type.Missing, System.Type.Missing, true);
                Reflection.SetProperty(item, "Tag", polecenie.ToString());
                Reflection.SetProperty(item, "Caption", caption);
                Reflection.SetProperty(item, "BeginGroup", beginGroup);
                Reflection.SetProperty(item, "ShortcutText", shortcut);
                Reflection.SetProperty(item, "Enabled", enabled);
                AdviseEvents(typeof(ICommandBarButtonEvents), item, _commandBarButtonEventsCookie, ref _connectionPointCommandBarButtonEvents);
                if (icon != null)
                {
                    Reflection.SetProperty(item, "Picture", IkonaMenu.Obraz(icon));
                    Reflection.SetProperty(item, "Mask", IkonaMenu.Obraz(mask));
                }
            }
            catch (Exception ex)
            {
                LogError("CreateMenuExcel2003_NewItem(" + polecenie + ")", ex);
            }
        }

        private object CreateCommandBarPivotTableButton(string menuTag, string caption)
        {
            object mi = Reflection.InvokeMethod(Reflection.GetProperty(_cmdBarPivotTable, "Controls"), "Add", MsoControlType.MsoControlButton, System.Type.Missing, System.Type.Missing, 1, true);
            Reflection.SetProperty(mi, "Tag", menuTag);
            Reflection.SetProperty(mi, "Caption", caption);
            Reflection.SetProperty(mi, "Visible", true);
            AdviseEvents(typeof(ICommandBarButtonEvents), mi, _advisePivotTableMenuCookies);
            return mi;
        }

        public string Funkcje_PobierzTagObiektu(object obiekt)
        {
            return Convert.ToString(Reflection.GetProperty(obiekt, "Tag"));
        }

        #endregion

        #region Paski filtrów

        public object MenadzerFiltrow_UtworzPasek(string nazwa, bool tymczasowy)
        {
            try
            {
                return Reflection.InvokeMethod(GetCommandBars(), "Add", nazwa, 1, false, tymczasowy);
            }
            catch (Exception ex)
            {
                LogError("MenadzerFiltrow_UtworzPasek()", ex);
            }
            return null;
        }

        public object MenadzerFiltrow_ZnajdzPasekFiltru(string nazwa)
        {
            try
            {
                return Reflection.GetItem(GetCommandBars(), nazwa);
            }
            catch (Exception ex)
            {
                LogError("MenadzerFiltrow_ZnajdzPasekFiltru()", ex);
            }
            return null;
        }

        public object MenadzerFiltrow_PobierzPasekFiltru(object workbook, string nazwa)
        {
            return MenadzerFiltrow_ZnajdzPasekFiltru(nazwa);
        }

        // paski o nazwach predefiniowanych
        public object MenadzerFiltrow_PobierzPasekFiltru()
        {
            return MenadzerFiltrow_ZnajdzPasekFiltru("Filtry");
        }

        public object MenadzerFiltrow_PobierzPasekFiltruYBC()
        {
            return MenadzerFiltrow_ZnajdzPasekFiltru("YBC");
        }

        public void MenadzerFiltrow_UsunPasek(object pasek)
        {
            MenadzerFiltrow_UsunPrzyciskFiltrow(pasek);
        }

        public void MenadzerFiltrow_UsunPrzyciskFiltrow(object kontrolka)
        {
            try
            {
                if (kontrolka != null) Reflection.InvokeMethod(kontrolka, "Delete");
            }
            catch (Exception ex)
            {
                LogError("MenadzerFiltrow_UsunPrzyciskFiltrow()", ex);
            }
        }

        public void MenadzerFiltrow_UstawVisibleObiektu(object obiekt, bool visible)
        {
            Reflection.SetProperty(obiekt, "Visible", visible);
        }

        public int MenadzerFiltrow_PobierzIleControls(object pasek)
        {
            return Conv.ToInt32(Reflection.GetProperty(pasek, "Controls.Count"));
        }

        public int MenadzerFiltrow_IleKontrolekPaskaFiltru(string nazwaPaska)
        {
            object pasek = MenadzerFiltrow_ZnajdzPasekFiltru(nazwaPaska);
            return pasek == null ? 0 : MenadzerFiltrow_PobierzIleControls(pasek);
        }

        public object MenadzerFiltrow_PobierzControl(object pasek, int index)
        {
            try
            {
                return Reflection.GetItem(Reflection.GetProperty(pasek, "Controls"), index);
            }
            catch (Exception ex)
            {
                LogError("MenadzerFiltrow_PobierzControl()", ex);
            }
            return null;
        }

        public object MenadzerFiltrow_PobierzControlFiltru(object pasek, int index)
        {
            return MenadzerFiltrow_PobierzControl(pasek, index);
        }

        public object MenadzerFiltrow_PobierzControlFiltru(string nazwaPaska, int index)
        {
            return MenadzerFiltrow_PobierzControl(MenadzerFiltrow_ZnajdzPasekFiltru(nazwaPaska), index);
        }

        public string MenadzerFiltrow_PobierzTagObiektu(object obiekt)
        {
            return Funkcje_PobierzTagObiektu(obiekt);
        }

        /// <summary>
        /// Tag listy filtru ma postać "nazwa|poziom"; dla innej kontrolki zwraca null.
        /// </summary>
        public object MenadzerFiltrow_ZnajdzDropDownTag(object kontrolka)
        {
            string tag = Funkcje_PobierzTagObiektu(kontrolka);
            return tag.Contains("|") ? tag : null;
        }

        public object MenadzerFiltrow_ZnajdzDropDown(object pasek, string tag)
        {
            try
            {
                return Reflection.InvokeMethod(pasek, "FindControl", System.Type.Missing, System.Type.Missing, tag, System.Type.Missing, System.Type.Missing);
            }
            catch (Exception ex)
            {
                LogError("MenadzerFiltrow_ZnajdzDropDown()", ex);
            }
            return null;
        }

        public object MenadzerFiltrow_UtworzControlDropDown(object pasek, string tag, bool tymczasowy, string caption)
        {
            try
            {
                object lista = Reflection.InvokeMethod(Reflection.GetProperty(pasek, "Controls"), "Add", MsoControlType.MsoControlDropdown, System.Type.Missing, System.Type.Missing, System.Type.Missing, tymczasowy);
                Reflection.SetProperty(lista, "Tag", tag);
                Reflection.SetProperty(lista, "Caption", caption);
                AdviseEvents(typeof(ICommandBarComboBoxEvents), lista, _commandBarComboBoxEventsCookie, ref _connectionPointCommandBarComboBoxEvents);
                return lista;
            }
            catch (Exception ex)
            {
                LogError("MenadzerFiltrow_UtworzControlDropDown()", ex);
            }
            return null;
        }

        public object MenadzerFiltrow_UtworzCommandBarButton(object pasek, string caption, bool tymczasowy, bool beginGroup, int style)
        {
            try
            {
                object przycisk = Reflection.InvokeMethod(Reflection.GetProperty(pasek, "Controls"), "Add", MsoControlType.MsoControlButton, System.Type.Missing, System.Type.Missing, System.Type.Missing, tymczasowy);
                Reflection.SetProperty(przycisk, "Caption", caption);
                Reflection.SetProperty(przycisk, "BeginGroup", beginGroup);
                Reflection.SetProperty(przycisk, "Style", style);
                return przycisk;
            }
            catch (Exception ex)
            {
                LogError("MenadzerFiltrow_UtworzCommandBarButton()", ex);
            }
            return null;
        }

        // czyści tekst listy
        public void MenadzerFiltrow_WyczyscKontrolke(object lista)
        {
            Reflection.SetProperty(lista, "Text", "");
        }

        // usuwa pozycje listy
        public void MenadzerFiltrow_WyczyscKontrolkeClear(object lista)
        {
            try
            {
                Reflection.InvokeMethod(lista, "Clear");
            }
            catch (Exception ex)
            {
                LogError("MenadzerFiltrow_WyczyscKontrolkeClear()", ex);
            }
        }

        public void MenadzerFiltrow_KontrolkaAddItem(object lista, string tekst)
        {
            try
            {
                Reflection.InvokeMethod(lista, "AddItem", tekst, System.Type.Missing);
            }
            catch (Exception ex)
            {
                LogError("MenadzerFiltrow_KontrolkaAddItem()", ex);
            }
        }

        public void MenadzerFiltrow_UstawListIndexObiektu(object lista, int index)
        {
            Reflection.SetProperty(lista, "ListIndex", index);
        }

        public int MenadzerFiltrow_PobierzListIndexObiektu(object lista)
        {
            return Conv.ToInt32(Reflection.GetProperty(lista, "ListIndex"));
        }

        #endregion

        #region Komórki i formuły

        public ExcelAddress PodajAdresKomorki(object komorka)
        {
            try
            {
                object worksheet = Reflection.GetProperty(komorka, "Worksheet");
                return new ExcelAddress(_rcNames, Convert.ToString(Reflection.GetProperty(worksheet, "Name")),
                    Convert.ToInt32(Reflection.GetProperty(komorka, "Row")), Convert.ToInt32(Reflection.GetProperty(komorka, "Column")));
            }
            catch (Exception ex)
            {
                LogError("PodajAdresKomorki()", ex);
            }
            return null;
        }

        /// <summary>
        /// Zwraca adres komórki sAdres arkusza sArkusz (pusty sArkusz: aktywnego arkusza), a przy
        /// pustym sAdres - aktywnej komórki; bZewnetrzny dodaje do adresu skoroszyt i arkusz.
        /// Komórka trafia do oKomorka.
        /// </summary>
        public string PodajAdresKomorki(out object oKomorka, bool bZewnetrzny, string sArkusz, string sAdres)
        {
            oKomorka = null;
            try
            {
                if (sAdres == "")
                    oKomorka = Reflection.GetProperty(_application, "ActiveCell");
                else
                    oKomorka = Reflection.GetProperty(sArkusz == "" ? GetActiveWorkSheet() : GetWorkSheetByName(GetActiveWorkBook(), sArkusz), "Range", sAdres);
                return Convert.ToString(Reflection.GetProperty(oKomorka, "Address", System.Type.Missing, System.Type.Missing, (int)ReferenceStyle.XlA1, bZewnetrzny, System.Type.Missing));
            }
            catch (Exception ex)
            {
                LogError("PodajAdresKomorki()", ex);
            }
            return "";
        }

        /// <summary>
        /// Wpisuje formułę funkcji do aktywnej komórki i otwiera okno argumentów funkcji.
        /// </summary>
        public void WstawFunkcje(string formula)
        {
            try
            {
                object activeCell = Reflection.GetProperty(_application, "ActiveCell");
                Reflection.SetProperty(activeCell, "FormulaLocal", formula);
                Reflection.InvokeMethod(activeCell, "FunctionWizard");
            }
            catch (Exception ex)
            {
                LogError("WstawFunkcje()", ex);
            }
        }

        /// <summary>
        /// Buduje formułę =ELEMENT("źródło";"obiekt"[;0|1;adres...]). Trzeci parametr (0 - nie cała
        /// hierarchia) jest pomijany, gdy jest domyślny i nie ma elementów powiązanych.
        /// </summary>
        public string PrzygotujFormuleElement(string zrodlo, string obiekt, bool calaHierarchia, List<string> elementyPowiazane)
        {
            string formula = "=ELEMENT(\"" + zrodlo + "\"" + SeparatorParametrowFormuly + "\"" + obiekt + "\"";
            bool saPowiazane = elementyPowiazane != null && elementyPowiazane.Count > 0;
            if (!calaHierarchia || saPowiazane)
                formula += SeparatorParametrowFormuly + (calaHierarchia ? "1" : "0");
            if (saPowiazane)
                foreach (string adres in elementyPowiazane)
                    formula += SeparatorParametrowFormuly + adres;
            return formula + ")";
        }

        // oznacza komórki arkusza do ponownego przeliczenia (czyści wyniki zapamiętane przez Excela)
        public void ClearWorkshetBuffer(object worksheet)
        {
            try
            {
                Reflection.InvokeMethod(Reflection.GetProperty(worksheet, "UsedRange"), "Dirty");
            }
            catch (Exception ex)
            {
                LogError("ClearWorkshetBuffer()", ex);
            }
        }

        public void ClearWorkbookBuffer(object workbook)
        {
            foreach (object worksheet in GetWorksheets(workbook))
                if (GetWorkSheetType(worksheet) == SheetType.XlWorksheet)
                    ClearWorkshetBuffer(worksheet);
        }

        public void ClearApplicationBuffer()
        {
            foreach (object workbook in GetOpenedWorkBooks())
                ClearWorkbookBuffer(workbook);
        }

        public void SetBorder(object workbook, ExcelAddress address, BorderStyle style)
        {
            try
            {
                var worksheet = GetWorkSheetByName(workbook, address.Worksheet);
                if (worksheet == null) return;
                var range = Reflection.GetProperty(worksheet, "Range", address.RangeArray);
                Reflection.SetProperty(Reflection.GetProperty(range, "Borders"), "LineStyle", style);
            }
            catch (Exception ex)
            {
                LogError("SetBorder()", ex);
            }
        }

        public void SetBorder(object workbook, ExcelArea area, BorderStyle style)
        {
            try
            {
                var worksheet = GetWorkSheetByName(workbook, area.Worksheet);
                if (worksheet == null) return;
                var range = Reflection.GetProperty(worksheet, "Range", area.LeftTopAsLocalCanonicalAddress, area.RightBottomAsLocalCanonicalAddress);
                Reflection.SetProperty(Reflection.GetProperty(range, "Borders"), "LineStyle", style);
            }
            catch (Exception ex)
            {
                LogError("SetBorder()", ex);
            }
        }

        #endregion
    }
}
