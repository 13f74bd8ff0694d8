/*
 * Describes one publishing job for a workbook: target folder, file name, mode, versioning, output
 * format, the content-stripping flags, and which sheets or area to publish.
 * UtworzSciezkePublikacji builds the target path in two forms. One keeps a placeholder token such
 * as {RRRRMMDD} for display; the other appends the current local date or time. SprawdzPoprawnosc
 * checks the dated form against the file system and leaves any failure reason in OpisBledu. Static
 * helpers turn the enums into localized labels from Lang and back, with unmatched text falling to
 * a default value. Serialize and Deserialize store the fields as child nodes, keeping the mode
 * only by name and resolving it again from the configured mode list.
 */
using System.Collections.Generic;
using System.IO;
using Lib;
using Lib.Serializer;
using MireMex.Managers;

namespace MireMex.Model.Publikacja
{
    public class ElementPublikacji : IXmlSerializable
    {
        /// <summary>
        /// Message source for this class. Every label and error text below is looked up here by
        /// key, so the label-to-enum conversions compare against whatever text it returns.
        /// </summary>
        public static readonly IManagerJezykow Lang = MenadzerJezykow.ForClass(typeof(ElementPublikacji));

        /// <summary>
        /// Set only by SprawdzPoprawnosc: the reason for the last failed check, or null after a
        /// passing check and before any check has run.
        /// </summary>
        private string opisBledu;
        public string OpisBledu { get { return opisBledu; } }

        private string nazwaPliku;
        public string NazwaPliku { get { return nazwaPliku; } set{ nazwaPliku = value;} }

        private string lokalizacjaDocelowa;
        public string LokalizacjaDocelowa { get { return lokalizacjaDocelowa; } set {lokalizacjaDocelowa = value;} }

        private TrybPublikacji trybPublikacji;
        public TrybPublikacji TrybPublikacji { get { return trybPublikacji; } set { trybPublikacji = value; } }

        private Wersjonowanie wersjonowanie;
        public Wersjonowanie Wersjonowanie { get { return wersjonowanie; } set { wersjonowanie = value; } }

        private FormatPublikacji formatPublikacji;
        public FormatPublikacji FormatPublikacji { get { return formatPublikacji; } set { formatPublikacji = value; } }

        private bool usunKomentarze;
        public bool UsunKomentarze { get { return usunKomentarze; } set { usunKomentarze = value; } }

        private bool usunObiektyVB;
        public bool UsunObiektyVB { get { return usunObiektyVB; } set { usunObiektyVB = value; } }

        private bool tnijLaczaWewnatrzskoroszytowe;
        public bool TnijLaczaWewnatrzskoroszytowe { get { return tnijLaczaWewnatrzskoroszytowe; } set { tnijLaczaWewnatrzskoroszytowe = value; } }

        private bool tnijLaczaMiedzyskoroszytowe;
        public bool TnijLaczaMiedzyskoroszytowe { get { return tnijLaczaMiedzyskoroszytowe; } set { tnijLaczaMiedzyskoroszytowe = value; } }

        private bool usunUkryte;
        public bool UsunUkryte { get { return usunUkryte; } set { usunUkryte = value; } }

        private bool usunFunkcje;
        public bool UsunFunkcje { get { return usunFunkcje; } set { usunFunkcje = value; } }

        private bool tylkoWartosci;
        public bool TylkoWartosci { get { return tylkoWartosci; } set { tylkoWartosci = value; } }

        private bool publikujCalySkoroszyt;
        public bool PublikujCalySkoroszyt { get { return publikujCalySkoroszyt; } set { publikujCalySkoroszyt = value; } }

        private bool wlaczony = true;
        public bool Wlaczony { get { return wlaczony; } set { wlaczony = value; } }

        private ObszarPublikacji obszarPublikacji;
        public ObszarPublikacji ObszarPublikacji { get { return obszarPublikacji; } set { obszarPublikacji = value; } }

        /// <summary>
        /// Sheet names to publish. It may be null, in which case Serialize leaves it out and
        /// ZawartoscString shows empty text.
        /// </summary>
        private List<string> arkusze;
        public List<string> Arkusze { get { return arkusze; } set { arkusze = value; } }

        /// <summary>
        /// Path with the versioning placeholder kept as literal text, so it does not depend on the
        /// clock: folder C:\Pub, name Plik, Data versioning and XLSX give
        /// C:\Pub\Plik{RRRRMMDD}.xlsx.
        /// </summary>
        public string SciezkaPublikacji
        {
            get
            {
                return UtworzSciezkePublikacji(lokalizacjaDocelowa, nazwaPliku, wersjonowanie, formatPublikacji,false);
            }
        }

        /// <summary>
        /// Path with the current local date or time appended instead of the placeholder. The clock
        /// is read on every get, so two reads can differ once the minute or day changes.
        /// </summary>
        public string SciezkaPublikacjiZamienioneZnaczniki
        {
            get
            {
                return UtworzSciezkePublikacji(lokalizacjaDocelowa, nazwaPliku, wersjonowanie, formatPublikacji, true);
            }
        }

        /// <summary>
        /// The whole-workbook label wins over the sheet list even when sheets are set; otherwise
        /// names are joined with "; ", so A and B give "A; B".
        /// </summary>
        public string ZawartoscString
        {
            get
            {
                if (publikujCalySkoroszyt) return Lang.GetMsg("CalySkoroszyt");
                return this.arkusze == null ? "" : string.Join("; ", this.arkusze.ToArray());
            }
        }

        public string TrybPublikacjiString
        {
            get
            {
                // Gives empty text when no mode is set, which Deserialize allows when the stored
                // mode name is not found.
                return this.trybPublikacji == null ? "" : this.trybPublikacji.Nazwa;
            }
        }

        /// <summary>
        /// Stores every argument as given, with no checks or copies, so the sheet list reference is
        /// shared with the caller. Deserialize passes its booleans by position, so the order
        /// tylkoWartosci then usunFunkcje here must stay in step with it.
        /// </summary>
        public ElementPublikacji(string nazwaPliku, string lokalizacjaDocelowa, TrybPublikacji trybPublikacji, Wersjonowanie wersjonowanie,
            FormatPublikacji formatPublikacji, bool usunKomentarze, bool usunObiektyVB, bool tnijLaczaWewnatrzskoroszytowe, bool tnijLaczaMiedzyskoroszytowe, bool usunUkryte,
            bool tylkoWartosci, bool usunFunkcje, bool publikujCalySkoroszyt, bool wlaczony, ObszarPublikacji obszarPublikacji, List<string> arkusze)
        {
            this.nazwaPliku = nazwaPliku;
            this.lokalizacjaDocelowa = lokalizacjaDocelowa;
            this.trybPublikacji = trybPublikacji;
            this.wersjonowanie = wersjonowanie;
            this.formatPublikacji = formatPublikacji;
            this.usunKomentarze = usunKomentarze;
            this.usunObiektyVB = usunObiektyVB;
            this.tnijLaczaWewnatrzskoroszytowe = tnijLaczaWewnatrzskoroszytowe;
            this.tnijLaczaMiedzyskoroszytowe = tnijLaczaMiedzyskoroszytowe;
            this.usunUkryte = usunUkryte;
            this.usunFunkcje = usunFunkcje;
            this.tylkoWartosci = tylkoWartosci;
            this.publikujCalySkoroszyt = publikujCalySkoroszyt;
            this.wlaczony = wlaczony;
            this.obszarPublikacji = obszarPublikacji;
            this.arkusze = arkusze;
        }

        /// <summary>
        /// The folder must exist, and then the target file must not exist yet. The folder is
        /// checked first because File.Exists is false for any file in a missing folder, so that
        /// case would otherwise pass.
        /// </summary>
        public bool SprawdzPoprawnosc()
        {
            if (!Directory.Exists(lokalizacjaDocelowa))
            {
                opisBledu = Lang.GetMsg("LokalizacjaDocelowaNieIstnieje", lokalizacjaDocelowa);
                return false;
            }
            // Checks the dated form, not the placeholder form. With Brak versioning both forms are
            // the plain name plus extension.
            string sciezkaPlikuDocelowego = SciezkaPublikacjiZamienioneZnaczniki;
            if (File.Exists(sciezkaPlikuDocelowego))
            {
                opisBledu = Lang.GetMsg("PlikDocelowyIstnieje", sciezkaPlikuDocelowego);
                return false;
            }
            // Cleared so a passing check does not keep the text of an earlier failure.
            opisBledu = null;
            return true;
        }

        /// <summary>
        /// Maps a format to its localized label. XLS and any value not listed get the FormatXLS
        /// label.
        /// </summary>
        public static string FormatNaString(FormatPublikacji format)
        {
            switch (format)
            {
                case FormatPublikacji.XLSX:
                    return Lang.GetMsg("FormatXLSX");
                case FormatPublikacji.XLSM:
                    return Lang.GetMsg("FormatXLSM");
                case FormatPublikacji.HTML:
                    return Lang.GetMsg("FormatHTML");
                default:
                    return Lang.GetMsg("FormatXLS");
            }
        }

        /// <summary>
        /// Extension with its leading dot, appended last by UtworzSciezkePublikacji. XLS and any
        /// unlisted value give .xls.
        /// </summary>
        public static string RozszerzenieFormatu(FormatPublikacji format)
        {
            switch (format)
            {
                case FormatPublikacji.XLSX:
                    return ".xlsx";
                case FormatPublikacji.XLSM:
                    return ".xlsm";
                case FormatPublikacji.HTML:
                    return ".html";
                default:
                    return ".xls";
            }
        }

        /// <summary>
        /// Reverse of FormatNaString, using exact case-sensitive comparison. Any text matching none
        /// of the three labels, including the XLS label itself, gives XLS.
        /// </summary>
        public static FormatPublikacji StringNaFormat(string nazwa)
        {
            if (nazwa == Lang.GetMsg("FormatXLSX")) return FormatPublikacji.XLSX;
            if (nazwa == Lang.GetMsg("FormatXLSM")) return FormatPublikacji.XLSM;
            if (nazwa == Lang.GetMsg("FormatHTML")) return FormatPublikacji.HTML;
            return FormatPublikacji.XLS;
        }

        /// <summary>
        /// Only Wydruku has its own label; every other area value gets the ObszarWszystko label.
        /// </summary>
        public static string ObszarNaString(ObszarPublikacji obszar)
        {
            switch (obszar)
            {
                case ObszarPublikacji.Wydruku:
                    return Lang.GetMsg("ObszarWydruku");
                default:
                    return Lang.GetMsg("ObszarWszystko");
            }
        }

        /// <summary>
        /// Any text other than the exact ObszarWydruku label gives Wszystko. TrybPublikacji uses
        /// this pair to store its area as text.
        /// </summary>
        public static ObszarPublikacji StringNaObszar(string nazwa)
        {
            if (nazwa == Lang.GetMsg("ObszarWydruku")) return ObszarPublikacji.Wydruku;
            return ObszarPublikacji.Wszystko;
        }

        /// <summary>
        /// Data and DataGodzina have their own labels; Brak and any other value get the
        /// WersjonowanieBrak label.
        /// </summary>
        public static string WersjonowanieNaString(Wersjonowanie wersjonowanie)
        {
            switch (wersjonowanie)
            {
                case Wersjonowanie.Data:
                    return Lang.GetMsg("WersjonowanieData");
                case Wersjonowanie.DataGodzina:
                    return Lang.GetMsg("WersjonowanieDataGodzina");
                default:
                    return Lang.GetMsg("WersjonowanieBrak");
            }
        }

        /// <summary>
        /// Literal placeholder text placed in the displayed path, not a DateTime format string.
        /// Brak gives an empty token, so the path gains nothing.
        /// </summary>
        public static string FormatWersjonowania(Wersjonowanie wersjonowanie)
        {
            switch (wersjonowanie)
            {
                case Wersjonowanie.Data:
                    return "{RRRRMMDD}";
                case Wersjonowanie.DataGodzina:
                    return "{RRRRMMDD_GGmm}";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Exact-match reverse of WersjonowanieNaString; unmatched text gives Brak.
        /// </summary>
        public static Wersjonowanie StringNaWersjonowanie(string nazwa)
        {
            if (nazwa == Lang.GetMsg("WersjonowanieData")) return Wersjonowanie.Data;
            if (nazwa == Lang.GetMsg("WersjonowanieDataGodzina")) return Wersjonowanie.DataGodzina;
            return Wersjonowanie.Brak;
        }

        /// <summary>
        /// Metoda dodaje na końcu nazwy pliku
        /// znaczniki wersjonowania, czyli części reprezentujące datę i czas w formacie RRRR-MM-DD_GGmm
        /// </summary>
        /// <param name="nazwa">nazwa pliku wynikowego</param>
        /// <param name="wersjonowanie">element wersjonowania do dodania</param>
        /// <returns>nazwa pliku poszerzona o przyrostek wersjonowania</returns>
        private static string DodajZnacznikiDatyGodziny(string nazwa, Wersjonowanie wersjonowanie)
        {
            // Appends local time from DateTime.Now directly after the name, with no separator.
            // DataGodzina uses yyyy-MM-dd_HHmm, while Data and any other non-Brak value use
            // yyyy-MM-dd.
            switch (wersjonowanie)
            {
                case Wersjonowanie.Brak:
                    return nazwa;
                case Wersjonowanie.DataGodzina:
                    return nazwa + System.DateTime.Now.ToString("yyyy-MM-dd_HHmm");
                default:
                    return nazwa + System.DateTime.Now.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Metoda zwraca pełną ścieżkę wynikową publikacji na podstawie jej założeń
        /// </summary>
        /// <param name="lokalizacja">miejsce docelowe</param>
        /// <param name="nazwa">nazwa pliku</param>
        /// <param name="wersjonowanie">element wersjonowania</param>
        /// <param name="format">format pliku</param>
        /// <param name="zamienZnacznikWersjonowania">czy zamienić znaczniki dat na ich wersje string</param>
        /// <returns>Pełna ścieżka publikacji. Tekst typu "C:\\Publikacja\\Plik.xlsx"</returns>
        public static string UtworzSciezkePublikacji(string lokalizacja, string nazwa, 
            Wersjonowanie wersjonowanie, FormatPublikacji format, bool zamienZnacznikWersjonowania)
        {
            // Both branches join folder and name first. The placeholder branch adds its token
            // after joining, and the dated branch adds the date to the name before joining, so
            // either way the suffix lands between the name and the extension.
            string sciezka = lokalizacja;
            if(!zamienZnacznikWersjonowania)
            {
                sciezka = ZlaczSciezki(sciezka, nazwa);
                sciezka += FormatWersjonowania(wersjonowanie);
            }
            else
                sciezka = ZlaczSciezki(sciezka, DodajZnacznikiDatyGodziny(nazwa, wersjonowanie));
            // The extension always comes last, after any version suffix.
            sciezka += RozszerzenieFormatu(format);
            return sciezka;
        }

        /// <summary>
        /// Adds a separator only when the folder does not already end with one. It uses a backslash
        /// if the folder contains any backslash and a forward slash otherwise: C:\Pub gives
        /// C:\Pub\Plik, /srv/pub gives /srv/pub/Plik, and a bare Pub gives Pub/Plik. The folder
        /// must not be null, since EndsWith is called on it.
        /// </summary>
        public static string ZlaczSciezki(string lokalizacja, string nazwaPliku)
        {
            if (lokalizacja.EndsWith("\\") || lokalizacja.EndsWith("/"))
                return lokalizacja + nazwaPliku;
            else
            {
                char sep = lokalizacja.Contains("\\")?'\\':'/';
                return lokalizacja + sep + nazwaPliku;
            }
        }

        /// <summary>
        /// Serializuje element publikacji
        /// </summary>
        /// <param name="doc">dokument xml, do którego dodawane są nowe pola</param>
        /// <param name="node">node w dokumencie xml, do którego dodawane są nowe pola</param>
        public void Serialize(XmlSerializer doc, System.Xml.XmlNode node)
        {
            // Each field becomes its own child node, under the same names Deserialize reads back.
            doc.CreateNode(node, "NazwaPliku", this.nazwaPliku);
            doc.CreateNode(node, "LokalizacjaDocelowa", this.lokalizacjaDocelowa);
            // Only the mode name is stored, not its flags; the element's own flags are written
            // separately below. An absent mode is written as empty text.
            doc.CreateNode(node, "TrybPublikacji", this.trybPublikacji == null ? "" : this.trybPublikacji.Nazwa);
            doc.CreateNode(node, "Wersjonowanie", this.wersjonowanie);
            doc.CreateNode(node, "FormatPublikacji", this.formatPublikacji);
            doc.CreateNode(node, "UsunKomentarze", this.usunKomentarze);
            doc.CreateNode(node, "UsunObiektyVB", this.usunObiektyVB);
            doc.CreateNode(node, "TnijLaczaWewnatrzskoroszytowe", this.tnijLaczaWewnatrzskoroszytowe);
            doc.CreateNode(node, "TnijLaczaMiedzyskoroszytowe", this.tnijLaczaMiedzyskoroszytowe);
            doc.CreateNode(node, "UsunUkryte", this.usunUkryte);
            doc.CreateNode(node, "UsunFunkcje", this.usunFunkcje);
            doc.CreateNode(node, "TylkoWartosci", this.tylkoWartosci);
            doc.CreateNode(node, "PublikujCalySkoroszyt", this.publikujCalySkoroszyt);
            doc.CreateNode(node, "Wlaczony", this.wlaczony);
            doc.CreateNode(node, "ObszarPublikacji", this.obszarPublikacji);
            // A null list writes no ListaArkuszy node, while an empty list writes an empty one.
            // Both read back as null, since Deserialize needs child nodes.
            if(this.arkusze != null)
            {
                System.Xml.XmlNode listaArkuszyNode = doc.CreateNode(node, "ListaArkuszy");
                foreach(string arkusz in arkusze)
                    doc.CreateNode(listaArkuszyNode, "Arkusz", arkusz);
            }
        }

        /// <summary>
        /// Deserializuje element publikacji
        /// </summary>
        /// <param name="doc">dokument xml z elementem publikacji</param>
        /// <param name="node">node dokumentu xml, z której rekonstruowany jest element publikacji</param>
        /// <returns>element publikacji</returns>
        public static ElementPublikacji Deserialize(XmlSerializer doc, System.Xml.XmlNode node)
        {
            // Stays null unless ListaArkuszy has at least one child, so an empty saved list comes
            // back as null.
            List<string> arkusze = null;
            System.Xml.XmlNode listaArkuszyNode = doc.GetChild(node, "ListaArkuszy");
            if(listaArkuszyNode != null && listaArkuszyNode.HasChildNodes)
            {
                arkusze = new List<string>();
                // Each child's text becomes one sheet name, whatever the child's element name is.
                foreach(System.Xml.XmlNode arkuszNode in listaArkuszyNode.ChildNodes)
                    arkusze.Add(arkuszNode.InnerText);
            }
            // The mode is looked up in the configuration's mode list using the lowercased stored
            // name, which is read twice. If no key matches, tryb stays null; the element's flags
            // are read independently, so they are unaffected.
            TrybPublikacji tryb = null;
            if (MenadzerKonfiguracji.Instance.ListaTrybowPublikacji.ContainsKey(doc.GetAsString(node, "TrybPublikacji").ToLower()))
                tryb = MenadzerKonfiguracji.Instance.ListaTrybowPublikacji[doc.GetAsString(node, "TrybPublikacji").ToLower()];
            // Arguments are positional and must follow the constructor order. Brak, HTML and
            // Wszystko are passed to GetAsEnum as the fallbacks for the three enum fields.
            return new ElementPublikacji(
                    doc.GetAsString(node,"NazwaPliku"),
                    doc.GetAsString(node,"LokalizacjaDocelowa"),
                    tryb,
                    doc.GetAsEnum<Wersjonowanie>(node, "Wersjonowanie", Wersjonowanie.Brak),
                    doc.GetAsEnum<FormatPublikacji>(node, "FormatPublikacji", FormatPublikacji.HTML),
                    doc.GetAsBool(node,"UsunKomentarze"),
                    doc.GetAsBool(node,"UsunObiektyVB"),
                    doc.GetAsBool(node,"TnijLaczaWewnatrzskoroszytowe"),
                    doc.GetAsBool(node,"TnijLaczaMiedzyskoroszytowe"),
                    doc.GetAsBool(node,"UsunUkryte"),
                    doc.GetAsBool(node,"TylkoWartosci"),
                    doc.GetAsBool(node,"UsunFunkcje"),
                    doc.GetAsBool(node,"PublikujCalySkoroszyt"),
                    doc.GetAsBool(node,"Wlaczony"),
                    doc.GetAsEnum<ObszarPublikacji>(node, "ObszarPublikacji", ObszarPublikacji.Wszystko),
                    arkusze
                );
        }
    }
}
