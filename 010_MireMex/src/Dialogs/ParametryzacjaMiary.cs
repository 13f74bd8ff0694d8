/*
 * Lets the user bind the dimension arguments of an =MIARA(...) worksheet formula to filters from
 * the supplied dictionary, then rebuilds the formula text. The constructor turns the filters into
 * two parallel lists: display names and FiltrWymiaru records. It then splits the formula into its
 * top-level arguments and creates one ParametryzacjaMiaryFiltr row per dimension/value pair,
 * starting at argument 2. Each row added later reserves two more argument slots. ZapiszFormule
 * reads every row back, writes the dimension and an XFILTR(...) call into that row's slots, and
 * stores the joined result, which NowaFormula exposes.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;

using Microsoft.AnalysisServices.AdomdClient;

using MireMex.Model;
using MireMex.BuforStruktury.Obiekty;

using Lib;

namespace MireMex.Dialogs
{
    /// <summary>
    /// Klasa formy przeznaczonej do parametryzowania funkcji MIARA
    /// </summary>
    public class ParametryzacjaMiary : System.Windows.Forms.Form
    {
        #region Składowe

        private const string SEPERATOR_PARSERA = "|";

        /// <summary>
        /// Struktura zawierająca informacje o właściwościach filtru przypisanego do funkcji MIARA
        /// </summary>
        public struct FiltrWymiaru
        {
            /// <summary>Name of field in dictionary table</summary>
            public string sNazwaFiltra;
            /// <summary>Dimension name</summary>
            public string sWymiar;
            /// <summary>Dimension unique name</summary>
            public string sUnikalnaNazwa;
            /// <summary>Dimension natural precision</summary>
            public int sPrecyzjaNatywna;
            /// <summary>Dimension precision level</summary>
            public string sPrecyzja;
            /// <summary>Dimension hierarchy</summary>
            public string sWarstwa;
            /// <summary>Selected value</summary>
            public string sWybrany;
        }

        /// <summary>
        /// Stays empty until ZapiszFormule produces a changed formula; NowaFormula falls back to
        /// the original text while it is empty.
        /// </summary>
        private string m_sStaraFormula = "";
        private string m_sNowaFormula = "";

        /// <summary>
        /// Number of argument slots the formula will have, including two for each row added with
        /// the Dodaj kolejny wymiar button; it starts equal to the parsed count.
        /// </summary>
        private int m_iIloscArgumentow = 0;
        /// <summary>
        /// Argument count parsed from the original formula; ZapiszFormule compares it with
        /// m_iIloscArgumentow to decide how many null slots to pad for added rows.
        /// </summary>
        private int m_iPierwotnaIloscArgumentow = 0;

        private object[] m_oFiltryDoMiary;
        /// <summary>
        /// Filter names offered in each row's list, in the same order as m_alFDM, plus one extra
        /// localized "Brak" entry at the end.
        /// </summary>
        private System.Collections.ArrayList m_alFiltryDoMiary;
        /// <summary>
        /// FiltrWymiaru records, one per plain filter and one per level of a multi-level filter;
        /// MapujFiltrDoWymiaru searches them.
        /// </summary>
        private System.Collections.ArrayList m_alFDM;
        /// <summary>
        /// Top-level arguments of the formula; each row covers a dimension at an even index from 2
        /// and its value or filter at the next index.
        /// </summary>
        private System.Collections.ArrayList m_alArgumenty;

        private System.Windows.Forms.Panel m_pnlStopka;
        private System.Windows.Forms.Panel m_pnlNaglowek;
        private System.Windows.Forms.Panel m_pnlLista;
        private System.Windows.Forms.Button m_btDodajWymiar;
        private System.Windows.Forms.Button m_btZastosuj;
        private System.Windows.Forms.Button m_btOK;
        private System.Windows.Forms.Button m_btAnuluj;
        private System.Windows.Forms.Label m_lbPrzesuniecie;
        private System.Windows.Forms.Label m_lbFiltry;
        private System.Windows.Forms.Label m_lbWymiar;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label m_lbOpisOkna;

        #endregion

        #region Konstruktor

        /// <summary>
        /// Default class constructor
        /// </summary>
        /// <param name="sFormula">Datum's function string</param>
        /// <param name="dictFiltry">Function's filters</param>
        public ParametryzacjaMiary(ref string sFormula, Dictionary<string, Filtr> dictFiltry)
        {
            // Translates only the controls that exist at this point; rows created later by
            // LadujWiersze or UstawWiersz are not passed through this call.
            InitializeComponent();
            MenadzerJezykow.Instance.ApplyForForm(this);

            // sFormula is only read; the edited text is returned through NowaFormula, not through
            // the ref parameter.
            this.m_sStaraFormula = sFormula;

            // Must run before LadujWiersze, which hands both filter lists to each row and matches
            // rows against m_alFDM.
            LadujFiltry(dictFiltry);

            // The function name includes the leading '=', so only a formula that starts with
            // "=MIARA(" yields arguments.
            this.m_alArgumenty = PobierzArgumentyFunkcji(sFormula, "=MIARA");

            LadujWiersze();
        }

        #endregion

        #region Zmienne

        /// <summary>
        /// Metoda zwraca nowa formułę
        /// </summary>
        public string NowaFormula
        {
            get { return ((this.m_sNowaFormula.Length > 0) ? this.m_sNowaFormula : this.m_sStaraFormula); }
        }

        #endregion
        
        #region Metody
            #region Metody itentyfikujące argumenty funkcji

        /// <summary>
        /// Metoda wyciągająca z formuły argumenty określonej funkcji 
        /// </summary>
        /// <param name="sFormula">Formuła zawierająca funkcję MIARA</param>
        /// <param name="sFunkcja">Nazwa funkcji</param>
        /// <returns>ArrayList zawierający dane na temat parametryzowanej funkcji</returns>
        private ArrayList PobierzArgumentyFunkcji(string sFormula, string sFunkcja)
        {
            int iLenFun = sFunkcja.Length;
            string sArgumenty = "";
            ArrayList alArgumenty = new ArrayList();

            // The name must sit at position 0 of the trimmed formula and be followed by '(';
            // anything else leaves sArgumenty empty, and the method returns an empty list.
            if (sFormula.Trim().IndexOf(sFunkcja, 0) == 0 && sFormula[iLenFun] == '(')
                sArgumenty = sFormula.Trim().Substring(iLenFun + 1);

            if (sArgumenty.Trim().Length > 0)
            {
                // The text must end with the closing ')' of MIARA, because RozdzielArgumenty drops
                // the final character of the last argument.
                if (sArgumenty[sArgumenty.Length - 1] == ')')
                {
                    // Splitting happens at every separator outside quotes, so a nested call like
                    // XFILTR("f"<sep>2) is first cut into "XFILTR("f"" and "2)"; the loop below
                    // rejoins such pieces.
                    alArgumenty = this.RozdzielArgumenty(sArgumenty, '"', global::Ixdavel.BI.SEPARATOR_PARAMETROW_FORMULY, sArgumenty.Length);
                    // Uwzględnienie zagłębień
                    for (int ii = 0; ii < alArgumenty.Count; ++ii)
                    {
                        // A positive balance means this piece opens parentheses that later pieces
                        // close. Trace for pieces ["X(a", "b", "c)"]: the level is 1, so sArg gets
                        // "X(a" and j moves to "b" (level still 1). sArg then gets "b" and j moves
                        // to "c)" (level 0), and the loop stops. "c)" is appended, giving one
                        // argument, and two entries are removed.
                        int iPoziom = this.PobierzPoziom(alArgumenty[ii].ToString());
                        if (iPoziom > 0)
                        {
                            string sArg = "";
                            int j = ii;
                            // Every opened parenthesis must be closed within the list; otherwise j
                            // runs past the last entry and the ArrayList indexer throws.
                            while (iPoziom > 0)
                            {
                                if (sArg.Length > 0) sArg += global::Ixdavel.BI.SEPARATOR_PARAMETROW_FORMULY;
                                sArg += alArgumenty[j];
                                ++j;
                                iPoziom += this.PobierzPoziom(alArgumenty[j].ToString());
                            }

                            sArg += global::Ixdavel.BI.SEPARATOR_PARAMETROW_FORMULY.ToString() + alArgumenty[j];

                            alArgumenty[ii] = sArg;
                            if (j > ii)
                                alArgumenty.RemoveRange(ii + 1, j - ii);
                        }
                    }
                }
            }

            return alArgumenty;
        }

        /// <summary>
        /// Metoda dzieląca argumenty funkcji, ignorujące znaki separatora argumentów wchodzące w skład poszczególnych argumentów.
        /// </summary>
        /// <param name="sFormula">Formuła do pocięcia na podciągi</param> 
        /// <param name="cudzyslow">Znak cudzysłowu</param>
        /// <param name="separator">Separator argumentów</param>
        /// <param name="dlugosc">Parametr można użyć do wskazania miejsca, w którym funkcja ma zakończyć pracę nad podciągiem</param>
        /// <returns>Lista podciągów stanowiących odrębne argumenty funkcji</returns>
        private ArrayList RozdzielArgumenty(string sFormula, char cudzyslow, char separator, int dlugosc)
        {
            ArrayList alArgumenty = new ArrayList();
            string sArgument = "";
            bool czyWCudzyslowiu = false;
            int iPoz = 0;
            int i = 0;

            // A length of 0 means the whole string.
            if (dlugosc == 0)
                dlugosc = sFormula.Length;

            while (i < dlugosc)
            {
                // Each quote character flips the in-quotes state, so a separator inside a quoted
                // literal does not split it.
                if (sFormula[i] == cudzyslow)
                    czyWCudzyslowiu = !czyWCudzyslowiu;
                else if (sFormula[i] == separator && !czyWCudzyslowiu)
                {
                    sArgument = sFormula.Substring(iPoz, i - iPoz);
                    // Pieces are trimmed, so spaces around separators are lost.
                    alArgumenty.Add(sArgument.Trim());
                    iPoz = i + 1;
                }

                ++i;
            }

            // The final piece is cut one character short, dropping the closing ')' of the
            // enclosing call; for "A<sep>B)" the pieces are "A" and "B". A string ending right
            // after a separator adds no final piece.
            if (i != iPoz) // Ostatni argument
            {
                sArgument = sFormula.Substring(iPoz, i - iPoz - 1);
                alArgumenty.Add(sArgument.Trim());
            }

            return alArgumenty;
        }

        /// <summary>
        /// Metoda zwracająca, na którym zagłębieniu funkcji obecnie operujemy.
        /// </summary>
        /// <param name="sArgument">Wyznaczany w formule argument funkcji</param>
        /// <returns>Zagłębienie funkcji dla parametru</returns>
        private int PobierzPoziom(string sArgument)
        {
            // Returns the number of '(' minus the number of ')', e.g. 1 for "XFILTR("f"" and -1
            // for "2)"; PobierzArgumentyFunkcji sums these values to find where a nested call
            // ends.
            int iPoziom = 0;
            bool czyWCudzyslowiu = false;
            int i = 0;

            while (sArgument.Length > i)
            {
                if (!czyWCudzyslowiu)
                {
                    if (sArgument[i] == '(')
                        ++iPoziom;
                    else if (sArgument[i] == ')')
                        --iPoziom;
                    else if (sArgument[i] == '"')
                        czyWCudzyslowiu = true;
                }

                if (sArgument[i] == '"')
                    czyWCudzyslowiu = false;

                ++i;
            }

            return iPoziom;
        }
        #endregion

        #region Metody kolekcjujące dane

        /// <summary>
        /// Metoda wczytująca filtry z przekazanego słownika
        /// </summary>
        /// <param name="dictFiltry">Słownik filtrów z arkusza</param>
        private void LadujFiltry(System.Collections.Generic.Dictionary<string, Filtr> dictFiltry)
        {
            this.m_alFiltryDoMiary = new ArrayList();
            this.m_alFDM = new ArrayList();
            foreach (KeyValuePair<string, Filtr> kvFiltr in dictFiltry)
            {
                Filtr f = kvFiltr.Value;

                // A filter with several levels yields one entry per level, named "Filter:Level";
                // ZapiszFormule later turns the colon into an argument boundary.
                if(f.LiczbaPoziomow > 1) // Filtr CR
                {
                    int iIndWybrany = 0;
                    for (int i = 0; i < f.LiczbaPoziomow; ++i)
                    {
                        Poziom p = f.Poziomy[i];
                        FiltrWymiaru filtr = new FiltrWymiaru();
                       
                        filtr.sNazwaFiltra = f.Nazwa + ":" + p.Nazwa;
                        // Unique name normalised for matching: lowercased, "].[" replaced by '|'
                        // and brackets dropped, so "[Czas].[Rok]" becomes "czas|rok".
                        filtr.sWymiar = f.Wymiar.ToLower().Replace("].[", "|").Replace("[", "").Replace("]", "");
                        filtr.sUnikalnaNazwa = f.Wymiar;
                        filtr.sWarstwa = p.Nazwa;
                        // Selected values are read by level position, so WybraneWartosci needs at
                        // least one entry per level.
                        filtr.sWybrany = f.WybraneWartosci[iIndWybrany].NazwaWyswietlana;

                        this.m_alFDM.Add(filtr);
                        this.m_alFiltryDoMiary.Add(f.Nazwa + ":" + p.Nazwa);
                        ++iIndWybrany;
                    }
                }
                else // Filtr zwykły
                {
                    FiltrWymiaru filtr = new FiltrWymiaru();

                    filtr.sNazwaFiltra = f.Nazwa;
                    filtr.sWymiar = f.Wymiar.ToLower().Replace("].[", "|").Replace("[", "").Replace("]", "");
                    filtr.sUnikalnaNazwa = f.Wymiar;
                    filtr.sWarstwa = "";
                    // A plain filter with no selection stores an empty selected value.
                    filtr.sWybrany = (f.WybraneWartosci.Count > 0 ? f.WybraneWartosci[0].NazwaWyswietlana : "");

                    this.m_alFDM.Add(filtr);
                    this.m_alFiltryDoMiary.Add(f.Nazwa);
                }
            }

            // Added after all filters, so it is the last list entry and has no matching record in
            // m_alFDM.
            this.m_alFiltryDoMiary.Add(MenadzerJezykow.Instance.GetMsg(this, "Brak"));
        }

        #endregion

        #region Metody formatujące dane

        /// <summary>
        /// Metoda alokująca nowy wiersz kontrolki
        /// </summary>
        private void UstawWiersz()
        {
            // Reserves two slots (dimension and value) at the end of the argument list; with 6
            // arguments, the new row gets ArgumentMiary 6 and the count becomes 8.
            this.m_iIloscArgumentow += 2;

            MireMex.Kontrolki.ParametryzacjaMiaryFiltr piMiara = new MireMex.Kontrolki.ParametryzacjaMiaryFiltr();
            this.m_pnlLista.Controls.Add(piMiara);
            // Index 0 is docked last among Top-docked siblings, so each new row appears below the
            // existing ones.
            this.m_pnlLista.Controls.SetChildIndex(piMiara, 0);
            piMiara.ListaFiltrow = this.m_alFiltryDoMiary;
            piMiara.DaneFiltrow = this.m_alFDM;
            piMiara.NowyWymiar = true;
            piMiara.Dock = DockStyle.Top;
            piMiara.ArgumentMiary = this.m_iIloscArgumentow - 2;

            // Moves the offset column header horizontally to the row's offset position, keeping
            // its vertical position, so the header lines up with the rows.
            Point pLocation = new Point();
            pLocation.X = piMiara.PrzesuniecieLokalizacjaX;
            pLocation.Y = (this.m_lbPrzesuniecie.Location).Y;
            this.m_lbPrzesuniecie.Location = pLocation;
        }

        /// <summary>
        /// Metoda alokująca nowe wiersze kontrolki
        /// </summary>
        private void LadujWiersze()
        {
            this.m_iPierwotnaIloscArgumentow = this.m_alArgumenty.Count;
            this.m_iIloscArgumentow = this.m_alArgumenty.Count;

            // Przechodzimy od drugiego argumentu funkcji MIARA
            if (this.m_alArgumenty.Count > 1)
            {
                // Starts at index 2 and steps by 2 because each row covers a dimension argument
                // and the value argument after it; arguments 0 and 1 get no row.
                for (int i = 2; i < this.m_alArgumenty.Count; i += 2)
                {
                    MireMex.Kontrolki.ParametryzacjaMiaryFiltr piMiara = new MireMex.Kontrolki.ParametryzacjaMiaryFiltr();

                    // Only an argument whose first character is a quote is taken as a dimension
                    // name; quotes and brackets are stripped, so a quoted [Czas].[Rok] becomes
                    // Czas.Rok.
                    if (this.m_alArgumenty[i].ToString().Trim().IndexOf('"', 0, 1) == 0) // Sprawdzamy czy parametr jest wymiarem lub nie
                        piMiara.Wymiar = this.m_alArgumenty[i].ToString().Trim().Replace("\"", "").Replace("[", "").Replace("]", "");

                    piMiara.ListaFiltrow = this.m_alFiltryDoMiary;
                    piMiara.DaneFiltrow = this.m_alFDM;
                    piMiara.ArgumentMiary = i;
                    // Preselects the filter that matches this dimension before the row is added to
                    // the panel.
                    this.MapujFiltrDoWymiaru(piMiara);
                    this.m_pnlLista.Controls.Add(piMiara);
                    this.m_pnlLista.Controls.SetChildIndex(piMiara, 0);
                    piMiara.Dock = DockStyle.Top;

                    Point pLocation = new Point();
                    pLocation.X = piMiara.PrzesuniecieLokalizacjaX;
                    pLocation.Y = (this.m_lbPrzesuniecie.Location).Y;
                    this.m_lbPrzesuniecie.Location = pLocation;
                }
            }
        }

        /// <summary>
        /// Metoda mapująca filtry w odpowiednie wiersze kontrolki
        /// </summary>
        /// <param name="wiersz">Wiersz kontrolki zawierający dany filtr</param>
        private void MapujFiltrDoWymiaru(MireMex.Kontrolki.ParametryzacjaMiaryFiltr wiersz)
        {
            string sNazwaWymiaru = wiersz.Wymiar.ToLower();
            // Value kept when no filter matches the dimension.
            wiersz.FiltrMiary = "<brak>";

            foreach (FiltrWymiaru filtr in this.m_alFDM)
            {
                // Compares the lowercased dimension with five spellings of each filter, and the
                // first match in dictionary order wins; for example, Czas.Rok lowercased to
                // czas.rok matches the bracket-free unique name of [Czas].[Rok].
                if (filtr.sWymiar.ToLower() == sNazwaWymiaru ||
                    filtr.sUnikalnaNazwa.ToLower() == sNazwaWymiaru ||
                    filtr.sWarstwa.ToLower() == sNazwaWymiaru ||
                    filtr.sUnikalnaNazwa.ToLower().Replace("[", "").Replace("]", "") == sNazwaWymiaru ||
                    filtr.sWymiar.ToLower().Replace(".", "|") == sNazwaWymiaru)
                {
                    wiersz.FiltrMiary = filtr.sNazwaFiltra;
                    wiersz.WybranaPozycja = filtr.sWybrany;

                    return;
                }
            }
        }

        #endregion

        #region Obsługa zdarzeń

        private void m_btDodajWymiar_Click(object sender, System.EventArgs e)
        {
            this.UstawWiersz();

            // The Enabled state of Zastosuj serves as the pending-changes flag that the OK handler
            // reads.
            this.m_btZastosuj.Enabled = true;
        }

        private void m_btOK_Click(object sender, System.EventArgs e)
        {
            // Zastosuj starts enabled, so OK saves unless Zastosuj was clicked and no row has been
            // added since.
            if (this.m_btZastosuj.Enabled)
                this.ZapiszFormule();
            Close();
        }

        private void m_btAnuluj_Click(object sender, System.EventArgs e)
        {
            // Closing does not clear m_sNowaFormula, so changes already applied with Zastosuj
            // remain visible through NowaFormula.
            Close();
        }

        private void m_btZastosuj_Click(object sender, System.EventArgs e)
        {
            this.ZapiszFormule();
            this.m_btZastosuj.Enabled = false;
        }

        #endregion
        #region Zapis

        /// <summary>
        /// Metoda skłądająca formułę MIARA
        /// </summary>
        private void ZapiszFormule()
        {
            #region Inicjalizacja zmiennych

            bool czyOstatniArgument = false;
            bool czyZmodyfikowanoFormule = false;
            int ind = 0;
            string sFiltr = "";
            MireMex.Kontrolki.ParametryzacjaMiaryFiltr piWiersz;
            ArrayList alFunMiara = new ArrayList();

            // Works on a copy, so m_alArgumenty changes only when the formula actually changes.
            alFunMiara.AddRange(this.m_alArgumenty);

            // Pads the slots of added rows with null; 4 parsed arguments plus one added row give a
            // count of 6 and nulls at indices 4 and 5. The second condition prevents padding again
            // once an earlier save has stored the padded list in m_alArgumenty.
            if (this.m_iPierwotnaIloscArgumentow < this.m_iIloscArgumentow && alFunMiara.Count < this.m_iIloscArgumentow)
            {
                for (int ii = this.m_iPierwotnaIloscArgumentow; this.m_iIloscArgumentow > ii; ++ii)
                    alFunMiara.Add(null);
            }
            #endregion

            #region Składanie formuły

            for (int i = 0; i < this.m_pnlLista.Controls.Count; ++i) // Przechodzimy przez kolejne wiersze formuły
            {
                // Only row controls are processed, identified by their full type name.
                if (this.m_pnlLista.Controls[i].GetType().ToString() == "MireMex.Kontrolki.ParametryzacjaMiaryFiltr")
                {
                    piWiersz = (MireMex.Kontrolki.ParametryzacjaMiaryFiltr)this.m_pnlLista.Controls[i];
                    ind = piWiersz.ArgumentMiary;

                    if (piWiersz.CzyUstawionyFiltr) // Edytujemy formułę tylko w przypadku założenia filtru na wymiar
                    {
                        // Modyfikujemy nazwę wymiaru
                        if (piWiersz.WymiarPierwotnaNazwa.Length > 0)
                            alFunMiara[ind] = piWiersz.WymiarPierwotnaNazwa;
                        else
                            alFunMiara[ind] = "\"" + piWiersz.Wymiar + "\"";

                        // dodajemy filtr do argumentu
                        alFunMiara[ind + 1] = "XFILTR(";
                        // A level filter "Okres:Rok" becomes two quoted arguments, so the call
                        // reads XFILTR("Okres"<sep>"Rok".
                        sFiltr = piWiersz.Filtr.Trim().Replace(":", "\"" + global::Ixdavel.BI.SEPARATOR_PARAMETROW_FORMULY + "\"");
                        alFunMiara[ind + 1] = alFunMiara[ind + 1] + "\"" + sFiltr + "\"";

                        // Jeśli zdefiniowano przesunięcie to trzeba modyfikować argument
                        if (piWiersz.Przesuniecie != 0)
                        {
                            // The offset goes in the third XFILTR argument: a level filter already
                            // supplies two, while a plain filter gets an empty second one, e.g.
                            // XFILTR("Region"<sep><sep>1).
                            if (piWiersz.Filtr.IndexOf(':') > 0)
                                alFunMiara[ind + 1] = alFunMiara[ind + 1].ToString() + global::Ixdavel.BI.SEPARATOR_PARAMETROW_FORMULY + piWiersz.Przesuniecie + ")";
                            else
                                alFunMiara[ind + 1] = alFunMiara[ind + 1].ToString() + global::Ixdavel.BI.SEPARATOR_PARAMETROW_FORMULY + global::Ixdavel.BI.SEPARATOR_PARAMETROW_FORMULY + piWiersz.Przesuniecie + ")";
                        }
                        else
                            alFunMiara[ind + 1] = alFunMiara[ind + 1] + ")";

                        czyZmodyfikowanoFormule = true;
                    }
                    else
                    {
                        // A row without a filter turns a former XFILTR call back into the quoted
                        // value chosen in the row; other values are left unchanged.
                        if (alFunMiara[ind + 1] != null && alFunMiara[ind + 1].ToString().StartsWith("XFILTR("))
                        {
                            alFunMiara[ind + 1] = '"' + piWiersz.WybranaPozycja + '"';
                            czyZmodyfikowanoFormule = true;
                        }
                    }

                    // The closing ')' is added later only if some row's pair occupies the last two
                    // slots.
                    if (this.m_iIloscArgumentow == (ind + 2))
                        czyOstatniArgument = true;
                }
            }

            // Składanie funkcji MIARA z argumentów w tablicy
            // Identyfikujemy początek funkcji
            string sFormula = "=MIARA(";

            // When no row changed anything, m_sNowaFormula and m_alArgumenty keep their previous
            // values.
            if (czyZmodyfikowanoFormule)
            {
                foreach (string sArg in alFunMiara)
                {
                    // Null slots of added rows without a filter are skipped and add nothing to the
                    // formula.
                    if(sArg != null)
                        sFormula += sArg + global::Ixdavel.BI.SEPARATOR_PARAMETROW_FORMULY;
                }

                // Usuwamy ostatni znak jeśli to separator argumentów funkcji
                sFormula = sFormula.Substring(0, sFormula.Length - 1);

                // Jeśli jest to ostatni argument wymiaru, wstawiamy nawias zamykający
                if (czyOstatniArgument)
                    sFormula += ")";

                // The edited, padded list replaces the stored arguments, so the next save starts
                // from it.
                this.m_sNowaFormula = sFormula;
                this.m_alArgumenty.RemoveRange(0, this.m_alArgumenty.Count);
                this.m_alArgumenty.AddRange(alFunMiara);
            }

            #endregion
        }

        #endregion

        #endregion

        #region Inicjalizacja
        /// <summary>
        /// Metoda zwalniająca wszystkie używane zasoby
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// Metoda inicjalizacji
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParametryzacjaMiary));
            this.m_pnlStopka = new System.Windows.Forms.Panel();
            this.m_btZastosuj = new System.Windows.Forms.Button();
            this.m_btOK = new System.Windows.Forms.Button();
            this.m_btAnuluj = new System.Windows.Forms.Button();
            this.m_btDodajWymiar = new System.Windows.Forms.Button();
            this.m_pnlNaglowek = new System.Windows.Forms.Panel();
            this.m_lbOpisOkna = new System.Windows.Forms.Label();
            this.m_lbPrzesuniecie = new System.Windows.Forms.Label();
            this.m_lbFiltry = new System.Windows.Forms.Label();
            this.m_lbWymiar = new System.Windows.Forms.Label();
            this.m_pnlLista = new System.Windows.Forms.Panel();
            this.m_pnlStopka.SuspendLayout();
            this.m_pnlNaglowek.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_pnlStopka
            // 
            this.m_pnlStopka.Controls.Add(this.m_btZastosuj);
            this.m_pnlStopka.Controls.Add(this.m_btOK);
            this.m_pnlStopka.Controls.Add(this.m_btAnuluj);
            this.m_pnlStopka.Controls.Add(this.m_btDodajWymiar);
            this.m_pnlStopka.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_pnlStopka.Location = new System.Drawing.Point(0, 226);
            this.m_pnlStopka.Name = "m_pnlStopka";
            this.m_pnlStopka.Size = new System.Drawing.Size(493, 31);
            this.m_pnlStopka.TabIndex = 0;
            // 
            // m_btZastosuj
            // 
            this.m_btZastosuj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btZastosuj.Location = new System.Drawing.Point(384, 4);
            this.m_btZastosuj.Name = "m_btZastosuj";
            this.m_btZastosuj.Size = new System.Drawing.Size(100, 23);
            this.m_btZastosuj.TabIndex = 3;
            this.m_btZastosuj.Text = "Zastosuj";
            this.m_btZastosuj.UseVisualStyleBackColor = true;
            this.m_btZastosuj.Click += new System.EventHandler(this.m_btZastosuj_Click);
            // 
            // m_btOK
            // 
            this.m_btOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btOK.Location = new System.Drawing.Point(172, 4);
            this.m_btOK.Name = "m_btOK";
            this.m_btOK.Size = new System.Drawing.Size(100, 23);
            this.m_btOK.TabIndex = 2;
            this.m_btOK.Text = "OK";
            this.m_btOK.UseVisualStyleBackColor = true;
            this.m_btOK.Click += new System.EventHandler(this.m_btOK_Click);
            // 
            // m_btAnuluj
            // 
            this.m_btAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btAnuluj.Location = new System.Drawing.Point(278, 4);
            this.m_btAnuluj.Name = "m_btAnuluj";
            this.m_btAnuluj.Size = new System.Drawing.Size(100, 23);
            this.m_btAnuluj.TabIndex = 1;
            this.m_btAnuluj.Text = "Anuluj";
            this.m_btAnuluj.UseVisualStyleBackColor = true;
            this.m_btAnuluj.Click += new System.EventHandler(this.m_btAnuluj_Click);
            // 
            // m_btDodajWymiar
            // 
            this.m_btDodajWymiar.Location = new System.Drawing.Point(12, 4);
            this.m_btDodajWymiar.Name = "m_btDodajWymiar";
            this.m_btDodajWymiar.Size = new System.Drawing.Size(131, 23);
            this.m_btDodajWymiar.TabIndex = 0;
            this.m_btDodajWymiar.Text = "Dodaj kolejny wymiar";
            this.m_btDodajWymiar.UseVisualStyleBackColor = true;
            this.m_btDodajWymiar.Click += new System.EventHandler(this.m_btDodajWymiar_Click);
            // 
            // m_pnlNaglowek
            // 
            this.m_pnlNaglowek.Controls.Add(this.m_lbOpisOkna);
            this.m_pnlNaglowek.Controls.Add(this.m_lbPrzesuniecie);
            this.m_pnlNaglowek.Controls.Add(this.m_lbFiltry);
            this.m_pnlNaglowek.Controls.Add(this.m_lbWymiar);
            this.m_pnlNaglowek.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_pnlNaglowek.Location = new System.Drawing.Point(0, 0);
            this.m_pnlNaglowek.Name = "m_pnlNaglowek";
            this.m_pnlNaglowek.Size = new System.Drawing.Size(493, 64);
            this.m_pnlNaglowek.TabIndex = 1;
            // 
            // m_lbOpisOkna
            // 
            this.m_lbOpisOkna.AutoSize = true;
            this.m_lbOpisOkna.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.m_lbOpisOkna.Location = new System.Drawing.Point(4, 18);
            this.m_lbOpisOkna.Name = "m_lbOpisOkna";
            this.m_lbOpisOkna.Size = new System.Drawing.Size(349, 13);
            this.m_lbOpisOkna.TabIndex = 3;
            this.m_lbOpisOkna.Text = "Tutaj możesz sparametryzować wymiary filtrami znajdującymi się na belce";
            // 
            // m_lbPrzesuniecie
            // 
            this.m_lbPrzesuniecie.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lbPrzesuniecie.AutoSize = true;
            this.m_lbPrzesuniecie.Location = new System.Drawing.Point(411, 47);
            this.m_lbPrzesuniecie.Name = "m_lbPrzesuniecie";
            this.m_lbPrzesuniecie.Size = new System.Drawing.Size(73, 13);
            this.m_lbPrzesuniecie.TabIndex = 2;
            this.m_lbPrzesuniecie.Text = "Przesuń filtr o:";
            // 
            // m_lbFiltry
            // 
            this.m_lbFiltry.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lbFiltry.AutoSize = true;
            this.m_lbFiltry.Location = new System.Drawing.Point(234, 47);
            this.m_lbFiltry.Name = "m_lbFiltry";
            this.m_lbFiltry.Size = new System.Drawing.Size(82, 13);
            this.m_lbFiltry.TabIndex = 1;
            this.m_lbFiltry.Text = "Przypisane filtry:";
            // 
            // m_lbWymiar
            // 
            this.m_lbWymiar.AutoSize = true;
            this.m_lbWymiar.Location = new System.Drawing.Point(4, 47);
            this.m_lbWymiar.Name = "m_lbWymiar";
            this.m_lbWymiar.Size = new System.Drawing.Size(50, 13);
            this.m_lbWymiar.TabIndex = 0;
            this.m_lbWymiar.Text = "Wymiary:";
            // 
            // m_pnlLista
            // 
            this.m_pnlLista.AutoScroll = true;
            this.m_pnlLista.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_pnlLista.Location = new System.Drawing.Point(0, 64);
            this.m_pnlLista.Name = "m_pnlLista";
            this.m_pnlLista.Size = new System.Drawing.Size(493, 162);
            this.m_pnlLista.TabIndex = 2;
            // 
            // ParametryzacjaMiary
            // 
            this.AcceptButton = this.m_btOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_btAnuluj;
            this.ClientSize = new System.Drawing.Size(493, 257);
            this.Controls.Add(this.m_pnlLista);
            this.Controls.Add(this.m_pnlNaglowek);
            this.Controls.Add(this.m_pnlStopka);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(400, 38);
            this.Name = "ParametryzacjaMiary";
            this.Text = "Parametryzacja funkcji MIARA";
            this.m_pnlStopka.ResumeLayout(false);
            this.m_pnlNaglowek.ResumeLayout(false);
            this.m_pnlNaglowek.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
