using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Lib;
using MireMex.Model.Struktura.Wymiary;
using System.Drawing;
using System.ComponentModel;

namespace MireMex.Model.Struktura.Miary
{
    /// <summary>
    /// Modal dialog: bAnuluj and CancelButton close it with Cancel, while the add button sets
    /// DialogResult itself after checking the name.
    /// </summary>
    public class DodajEdytujMiareNarastajaca : Form
    {
        /// <summary>
        /// Measure passed to the edit constructor, null when adding; it is the first argument of
        /// the SQL-name uniqueness check in bDodajMiareKalkulowana_Click.
        /// </summary>
        private Measure edytowanaMiara;

        /// <summary>
        /// Working measure: a new one when adding, or a Clone of the edited one.
        /// cbAgregowanyWymiar_SelectedIndexChanged reads its Model, so it must be assigned before
        /// any dimension can be selected.
        /// </summary>
        private Measure miara;
        private Label lDostepneMiary;
        private Panel panel1;
        private Button bAnuluj;
        private Button bDodajMiareKalkulowana;
        private Label lNazwaMiary;
        private TextBox tbNazwaMiary;
        private Label lFormulaWyliczeniowa;
        private TextBox tbFormula;
        private Kontrolki.CollapsiblePanel collapsiblePanel1;
        private Panel panel2;
        private TextBox tbOpisMiary;
        private Label lOpisMiary;
        private CheckBox cbOdPoczatku;
        private ComboBox cbPoziomAgregacji;
        private Label lPoziomAgregacji;
        private ComboBox cbAgregowanyWymiar;
        private Label lAgregowanyWymiar;
        private ComboBox cbWybierzMiare;

        /// <summary>
        /// Reading copies the name, its SQL form, the description and the formula from the
        /// textboxes into the working measure first, so the result reflects what is on screen;
        /// setting replaces the working measure and pushes its values into the textboxes.
        /// </summary>
        public Measure Miara
        {
            get
            {
                BindujZpowrotem();
                return miara;
            }
            set
            {
                miara = value; 
                Binduj();
            }
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Tworzenie nowej miary
        /// </summary>
        public DodajEdytujMiareNarastajaca(Model _model)
        {
            InitializeComponent();
            MenadzerJezykow.Instance.ApplyForForm(this);
            miara = new Measure(_model,TypWartosci.twMoneta, TypAgregacjiMiary.Sum, "","", 
                             true, true, "", true);
            cbWybierzMiare.Items.AddRange(_model.Miary.ToArray());
            cbAgregowanyWymiar.Items.AddRange(_model.Wymiary.ToArray());
            // Runs a formula build with nothing selected; ZbudujFormuleWyliczeniowa returns an
            // empty string when no measure or dimension is chosen, so tbFormula starts empty and
            // the add button stays disabled.
            cbPoziomAgregacji_SelectedIndexChanged(null, null);
            Binduj();
        }
        /// <summary>
        /// Edytuje miarę narastającą
        /// </summary>
        public DodajEdytujMiareNarastajaca(Measure _miara)
        {
            InitializeComponent();
            MenadzerJezykow.Instance.ApplyForForm(this);
            edytowanaMiara = _miara;
            // The clone is what the form edits; edytowanaMiara is kept only for the uniqueness
            // check.
            miara = (Measure)_miara.Clone();
            

            // BeginUpdate only pauses redrawing; selecting items below still raises
            // SelectedIndexChanged, and those handlers refill the level list and rebuild the
            // formula.
            cbWybierzMiare.BeginUpdate();
            cbAgregowanyWymiar.BeginUpdate();
            cbPoziomAgregacji.BeginUpdate();

            cbWybierzMiare.Items.AddRange(_miara.Model.Miary.ToArray());
            cbAgregowanyWymiar.Items.AddRange(_miara.Model.Wymiary.ToArray());
            // Nothing is selected yet, so this call returns at once without touching the level
            // list.
            cbAgregowanyWymiar_SelectedIndexChanged(null, null);

            string tmpmiara, tmpwymiar, tmppoziom;
            bool tmpodpoczatku;
            // If the formula has no readable leading comment, the combo boxes stay unselected and
            // only the stored formula text is shown.
            if (WczytajDaneZKomentarzaFormuly(_miara.FormulaWyliczeniowa, out tmpmiara, out tmpwymiar, out tmppoziom, out tmpodpoczatku))
            {
                //Znajdź ustawioną miarę
                if (tmpmiara != null)
                    foreach (object o in cbWybierzMiare.Items)
                    {
                        // If several measures share the stored name, the last one in the list ends
                        // up selected.
                        if (o is Measure && ((Measure)o).Nazwa == tmpmiara)
                            cbWybierzMiare.SelectedItem = o;
                    }

                //Znajdź ustawiony wymiar
                if (tmpwymiar != null)
                    foreach (object o in cbAgregowanyWymiar.Items)
                    {
                        // Selecting the dimension fires cbAgregowanyWymiar_SelectedIndexChanged,
                        // which refills cbPoziomAgregacji; the level search below relies on that
                        // refill having already happened.
                        if (o is Wymiar && ((Wymiar)o).Nazwa == tmpwymiar)
                            cbAgregowanyWymiar.SelectedItem = o;
                    }
                //Znajdź ustawiony poziom
                if (tmppoziom != null)
                    foreach (object o in cbPoziomAgregacji.Items)
                    {
                        // Covers a non-hierarchical dimension, whose level list holds the other
                        // Wymiar objects.
                        if (o is Wymiar && ((Wymiar)o).Nazwa == tmppoziom)
                            cbPoziomAgregacji.SelectedItem = o;
                    }
                // Covers a hierarchical dimension, whose level list holds attribute names as
                // strings. A stored name naming the lowest attribute is never found, because that
                // attribute is removed from the list.
                if (WybranyWymiarAgregowany() != null
                    && WybranyWymiarAgregowany().WymiarHierarchiczny
                    && cbPoziomAgregacji.Items.Contains(tmppoziom))
                    cbPoziomAgregacji.SelectedItem = tmppoziom;

                // When this changes the flag it fires cbOdPoczatku_CheckedChanged, which updates
                // the level list's enabled state and rebuilds the formula.
                cbOdPoczatku.Checked = tmpodpoczatku;
            }
            cbWybierzMiare.EndUpdate();
            cbAgregowanyWymiar.EndUpdate();
            cbPoziomAgregacji.EndUpdate();

            // Binduj writes the name first, which rebuilds the formula from the selections, and
            // then writes the stored formula, so the saved text is what ends up displayed.
            Binduj();
        }

        /// <summary>
        /// Bindowanie
        /// </summary>
        private void Binduj()
        {
            // Each assignment fires TextChanged: the name triggers ZbudujFormule and the formula
            // triggers the button-state update, so the formula must be written after the name to
            // keep the measure's own text.
            tbNazwaMiary.Text = miara.Nazwa;
            tbOpisMiary.Text = miara.OpisUzytkownika;
            tbFormula.Text = miara.FormulaWyliczeniowa;
        }
        private void BindujZpowrotem()
        {
            // NazwaSQL is derived here from the display name through Model.KonwertujNaNazweSQL
            // rather than edited separately.
            miara.Nazwa = tbNazwaMiary.Text;
            miara.NazwaSQL = Model.KonwertujNaNazweSQL(tbNazwaMiary.Text);
            miara.OpisUzytkownika = tbOpisMiary.Text;
            miara.FormulaWyliczeniowa = tbFormula.Text;
        }

        /// <summary>
        /// Shared TextChanged handler for the name and formula boxes. A name change rebuilds the
        /// formula, because the hierarchical templates embed the measure's own name; when that
        /// changes the formula text, this handler runs again with tbFormula as sender and sets the
        /// button state. The button is enabled only when both trimmed texts are non-empty.
        /// </summary>
        private void UstalAktywnoscKontrolek(object sender, EventArgs e)
        {
            // A null sender skips the cast and only refreshes the button state.
            if (sender != null && ((TextBox)sender).Name == "tbNazwaMiary")
            {
                ZbudujFormule();
            }
            else
                bDodajMiareKalkulowana.Enabled = tbNazwaMiary.Text.Trim() != "" && tbFormula.Text.Trim() != "";
        }
        /// <summary>
        /// A measure and an aggregated dimension must be selected, since their names are read
        /// directly. The third field is the selected Wymiar's name for a flat dimension, or the
        /// selected level string otherwise.
        /// </summary>
        private string UtworzKomentarz()
        {
            return UtworzKomentarz(WybranaMiara().Nazwa, 
                WybranyWymiarAgregowany().Nazwa, 
                WybranyWymiarPoziom() != null ? WybranyWymiarPoziom().Nazwa : WybranyPoziom(),
                cbOdPoczatku.Checked);
        }
        private static string UtworzKomentarz(string nazwaMiaryWyliczonej, string nazwaWymiaru1, string nazwaWymiaru2, bool odPoczatku)
        {
            return "/*" + nazwaMiaryWyliczonej + ";" + nazwaWymiaru1 + ";" + nazwaWymiaru2 + ";" + odPoczatku + "*/\r\n";
        }
        /// <summary>
        /// Odczytuje miarę wyliczoną, wymiar agregowany, nazwę poziomu agregacji i czy od początku jest wyliczona formuła
        /// </summary>
        /// <param name="nazwaMiary">[OUT]</param>
        /// <param name="nazwaWymiaru1">[OUT]</param>
        /// <param name="nazwaWymiaru2">[OUT]</param>
        /// <param name="odPoczatku">[OUT]</param>
        /// <returns>False jeśli się nie udało odczytać lub komentarz nie istnieje, true jeśli się powiodło</returns>
        public static bool WczytajDaneZKomentarzaFormuly(string formula, out string nazwaMiary, out string nazwaWymiaru1, out string nazwaWymiaru2, out bool odPoczatku)
        {
            try
            {
                int poczKomentarza = formula.IndexOf("/*");
                int koniecKomentarza = formula.IndexOf("*/");
                if (poczKomentarza >= 0)
                    poczKomentarza=poczKomentarza + 2;    //Pomiń /*
                string komentarz = formula.Substring(poczKomentarza, koniecKomentarza - poczKomentarza);

                // Fewer than four fields throw on indexing and return false, and extra fields are
                // ignored. A name containing a semicolon shifts every later field.
                string[] tb = komentarz.Split(';');
                nazwaMiary = tb[0];
                nazwaWymiaru1 = tb[1];
                nazwaWymiaru2 = tb[2];
                // Reads back the text written by concatenating a bool in UtworzKomentarz; any
                // exception from the conversion also returns false.
                odPoczatku = Conv.ToBoolean(tb[3]);

                return true;
            }
            catch
            {
            }
            // All out values are reset on failure, so fields assigned before an exception are not
            // returned.
            nazwaWymiaru2 = nazwaWymiaru1 = nazwaMiary = null; 
            odPoczatku = false;
            return false;
        }

        /// <summary>
        /// Czyta z formuły komentarz, ustala nazwę miary narastającej i
        /// odtwarza formułę 
        /// </summary>
        public static void ZmienNazweMiaryNarastajacej(Measure miara)
        {
            // Measures not flagged Narastajaca are left untouched.
            if (!miara.Narastajaca)
                return;
            Model model = miara.Model;
            string tmpmiara, tmpwymiar, tmppoziom;
            bool tmpodpoczatku;
            if (WczytajDaneZKomentarzaFormuly(miara.FormulaWyliczeniowa,
                out tmpmiara, out tmpwymiar, out tmppoziom, out tmpodpoczatku))
            {
                Measure miaraWyliczona = null;
                // Each lookup keeps the last model entry with a matching name; a name no longer in
                // the model leaves the variable null.
                foreach (Measure m in model.Miary)
                    if (m.Nazwa == tmpmiara)
                        miaraWyliczona = m;
                Wymiar wymiarAgregowany = null;
                foreach (Wymiar wym in model.Wymiary)
                {
                    if (wym.Nazwa == tmpwymiar)
                        wymiarAgregowany = wym;
                }
                Wymiar wymiarPoziom = null;
                // Only a flat dimension takes the third field as a second dimension; for a
                // hierarchical one it stays a level name, passed on as tmppoziom.
                if (wymiarAgregowany != null && !wymiarAgregowany.WymiarHierarchiczny)
                {
                    foreach (Wymiar wym in model.Wymiary)
                    {
                        if (wym.Nazwa == tmppoziom)
                            wymiarPoziom = wym;
                    }
                }
                // Passes the measure's current name as the self-referenced calculated member, so
                // after a rename the formula points at the new name.
                string f=ZbudujFormuleWyliczeniowa(miaraWyliczona, wymiarAgregowany, wymiarPoziom, tmppoziom,
                    miara.Nazwa, tmpodpoczatku);
                // An empty result, for example when the source measure or dimension was not found,
                // leaves the old formula in place.
                if (!String.IsNullOrEmpty(f))
                    miara.FormulaWyliczeniowa = f;
            }
        }

        /// <summary>
        /// Zwraca sformatowaną formułę lub pusty string jeśli odpowiednie parametry nie są odpowiednie
        /// </summary>
        public static string ZbudujFormuleWyliczeniowa( 
            Measure wybranaMiara, Wymiar wybranyWymiar1, Wymiar wybranyWymiar2,
            string nazwaPoziomu, string nazwaMiaryWyliczonej, bool odPoczatku)
        {
                                    
            // An empty result for no measure, no dimension, a second dimension with the same name
            // as the first, or an empty computed name makes ZbudujFormule show no formula, which
            // disables the add button.
            if (wybranaMiara == null || 
                wybranyWymiar1 == null ||
                (wybranyWymiar2 != null && wybranyWymiar1.Nazwa == wybranyWymiar2.Nazwa) ||
                nazwaMiaryWyliczonej == "")
                return "";

            string nazwaMiary ="[Measures].[" + wybranaMiara.Nazwa +"]";

            // Example: source "Sales" becomes [Measures].[Sales]. The computed name is wrapped the
            // same way because the hierarchical templates refer back to the measure being defined.
            nazwaMiaryWyliczonej = "[Measures].[" + nazwaMiaryWyliczonej + "]";
            
            string formuła=null;


            if (wybranyWymiar1.WymiarHierarchiczny)
            {
                //Określ pierwszy poziom hierarchii
                string wymiar = wybranyWymiar1.NazwaSQL;

                string nazwaHierarchii = "";
                string najnizszyPoziom = "";
                string firstchild = "";
                bool pierwszy = true;
                bool nazwaPoziomuZnaleziona = false;


                // Walks from the top attribute down through AtrybutPodrzedny, collecting the
                // attribute names joined by " - ", one .FIRSTCHILD per level, the lowest level's
                // name and the total level count.
                AtrybutWymiaru attr = wybranyWymiar1.AtrybutWymiaru;
                int numerPoziomu = 0;
                int numerPoziomuDoNazwaPoziomu = 0;
                int poziomów = 0;
                
                //Zbierz nazwę hierarchii
                while (attr != null)
                {
                    if (!pierwszy)
                        nazwaHierarchii += " - ";
                    else
                        pierwszy = false;
                    nazwaHierarchii += attr.Nazwa;
                    firstchild += ".FIRSTCHILD";
                    najnizszyPoziom = attr.Nazwa;
                    // numerPoziomu counts levels down to and including the one named nazwaPoziomu;
                    // when no name matches, it ends equal to the total count.
                    if (!nazwaPoziomuZnaleziona)
                    {
                        
                        if (attr.Nazwa == nazwaPoziomu)
                           nazwaPoziomuZnaleziona = true; 
                        numerPoziomu++;
                    }
                    attr = attr.AtrybutPodrzedny;
                    poziomów++;
                }
                //Przeliczenie na numer poziomu od góry - numeracja od 1
                numerPoziomuDoNazwaPoziomu = numerPoziomu;
                // Example: with the chain Year, Quarter, Month and nazwaPoziomu Year, numerPoziomu
                // ends at 1, so numerPoziomuDoNazwaPoziomu is 1 and numerPoziomu becomes 3 - 1 =
                // 2, the number of levels below the chosen one.
                numerPoziomu = poziomów - numerPoziomu;


                // Replaces the top-down path with a climb of numerPoziomu parents followed by as
                // many first children. With 2, i=0 gives .PARENT.FIRSTCHILD and i=1 gives
                // .PARENT.PARENT.FIRSTCHILD.FIRSTCHILD. When no level is given, the full path from
                // the top is kept.
                if (nazwaPoziomu != null && !odPoczatku)
                {   //FirstChild od wybranego poziomu w górę
                    firstchild = "";
                    for (int i = 0; i < numerPoziomu; i++)
                        firstchild =  ".PARENT" + firstchild + ".FIRSTCHILD";
                }
                //Czas na ustalenie parametrów
                nazwaHierarchii = "[" +  wymiar + "].[" + nazwaHierarchii + "]";
                // From the start: at the lowest level it sums the source measure from the first
                // leaf under [All] to the current member, and at (All) it takes the plain measure.
                // At any other level it takes the computed measure at the last child, so a parent
                // shows the running total of its last descendant.
                if (odPoczatku)
                {   //Zbuduj formu od początku
                    formuła = formulaHierOdPocz.
                        Replace("{najnizszyPoziom}", najnizszyPoziom).
                        Replace("{firstchild}", firstchild).
                        Replace("{nazwaHierarchii}", nazwaHierarchii).
                        Replace("{nazwaMiary}", nazwaMiary).
                        Replace("{nazwaMiaryWyliczonej}", nazwaMiaryWyliczonej);
                }
                else
                {   //Zbuduj formułę od poziomu
                    // From a level: the leaf sum starts at the first leaf under the current
                    // member's ancestor at the chosen level. Members whose LEVEL_NUMBER is below
                    // the chosen level's position counted from 1 get the plain measure; the rest
                    // take the computed measure of their last child.
                    formuła = formulaHierOdPoziomu.
                        Replace("{najnizszyPoziom}", najnizszyPoziom).
                        Replace("{firstchild}", firstchild).
                        Replace("{nazwaHierarchii}", nazwaHierarchii).
                        Replace("{nazwaMiary}", nazwaMiary).
                        Replace("{nazwaMiaryWyliczonej}", nazwaMiaryWyliczonej).
                        Replace("{numerPoziomu}", numerPoziomuDoNazwaPoziomu.ToString());
                        
                }




            }
            else
            {   //Wybrany wymiar nie jest hierarchiczny
                // Flat dimensions are addressed by their display name twice, as [Name].[Name], and
                // these templates do not use the computed measure's name.
                string wymiar1 = "[" + wybranyWymiar1.Nazwa + "].[" + wybranyWymiar1.Nazwa + "]";
                

                if (wybranyWymiar2 != null)
                {   //Zbuduj na dwóch wymiarach
                    string wymiar2 = "[" + wybranyWymiar2.Nazwa + "].[" + wybranyWymiar2.Nazwa + "]";
                    if (odPoczatku)
                    {   //Od początku
                        // From the start, for a pair of members: the total of all earlier dim1
                        // members over the whole of dim2 (0 when there is no previous member),
                        // plus dim2 summed from its first member to the current one. At dim2 All
                        // it is dim1's running sum, and at dim1 All the plain measure.
                        formuła = formulaWymiaryOdPocz.
                            Replace("{wymiar1}", wymiar1).
                            Replace("{wymiar2}", wymiar2).
                            Replace("{nazwaMiary}", nazwaMiary);
                    }
                    else
                    {   //Od poziomu
                        // From a level: the running sum over dim2 restarts for each dim1 member,
                        // and at dim2 All it is that member's own total.
                        formuła = formulaWymiaryOdPoziomu.
                            Replace("{wymiar1}", wymiar1).
                            Replace("{wymiar2}", wymiar2).
                            Replace("{nazwaMiary}", nazwaMiary);
                    }
                }
                else
                {   //Zbuduj na jednym wymiarze
                    // A single dimension gives a running sum from its first member to the current
                    // one and the grand total at All; odPoczatku does not change this template.
                    formuła = formulaWymiaryTylkoJeden.
                            Replace("{wymiar1}", wymiar1).
                            Replace("{nazwaMiary}", nazwaMiary);
                }

            }
            
            // The comment takes the second dimension's name when there is one, otherwise the level
            // name, which may be null and then leaves the third field empty.
            if (!String.IsNullOrEmpty(formuła))
            {
                return 
                    UtworzKomentarz(wybranaMiara.Nazwa, wybranyWymiar1.Nazwa, wybranyWymiar2 != null ? wybranyWymiar2.Nazwa : nazwaPoziomu, odPoczatku) +
                    formuła;
            }
            else
                return "";
        }
        /// <summary>
        /// Placeholders are filled with String.Replace. {nazwaMiary} and {nazwaMiaryWyliczonej}
        /// cannot clash, because the first needs a closing brace right after the name.
        /// </summary>
        private static string formulaHierOdPocz =
            @"
            iif(
                {nazwaHierarchii}.CURRENTMEMBER.LEVEL.NAME = '{najnizszyPoziom}'
                , SUM(
                    {nazwaHierarchii}.[All]{firstchild} 
                    : {nazwaHierarchii}.CURRENTMEMBER
                    , {nazwaMiary}
                )
                , iif(
                    {nazwaHierarchii}.CURRENTMEMBER.LEVEL.NAME = '(All)',
                    SUM({nazwaHierarchii}.CURRENTMEMBER, {nazwaMiary}),
                    SUM({nazwaHierarchii}.CURRENTMEMBER.LASTCHILD, {nazwaMiaryWyliczonej})
                )
            )
        ";

        /// <summary>
        /// {numerPoziomu} receives the chosen level's position counted from the top attribute
        /// starting at 1.
        /// </summary>
        private static string formulaHierOdPoziomu =
            @"
            iif(
                {nazwaHierarchii}.CURRENTMEMBER.LEVEL.NAME = '{najnizszyPoziom}'
                , SUM(
                    {nazwaHierarchii}.CURRENTMEMBER{firstchild}
                    : {nazwaHierarchii}.CURRENTMEMBER
                    , {nazwaMiary}
                )
                , IIF(
                    {nazwaHierarchii}.CURRENTMEMBER.LEVEL_NUMBER < {numerPoziomu},
                    SUM({nazwaHierarchii}.CURRENTMEMBER, {nazwaMiary}),
                    SUM({nazwaHierarchii}.CURRENTMEMBER.LASTCHILD, {nazwaMiaryWyliczonej})
                )
            )
        ";

        /// <summary>
        /// Inside {{wymiar2}.[All]} only the inner placeholder is replaced, so the outer braces
        /// remain a set, for example {[Region].[Region].[All]}, crossed with the earlier dim1
        /// range.
        /// </summary>
        private static string formulaWymiaryOdPocz =
            @"
            iif(
                {wymiar1}.CURRENTMEMBER.NAME <> 'All'
                , iif(
                    {wymiar2}.CURRENTMEMBER.NAME <> 'All'
                    , 
                    iif(
                        ISEMPTY({wymiar1}.CURRENTMEMBER.PREVMEMBER)
                        , 0
                        , sum(
                            {({wymiar1}.[All].FIRSTCHILD 
                            : {wymiar1}.CURRENTMEMBER.PREVMEMBER)
                            } * {{wymiar2}.[All]}
                            , {nazwaMiary}
                        )
                    )
                    + sum(
                        {wymiar2}.[All].FIRSTCHILD 
                        : {wymiar2}.CURRENTMEMBER
                        , {nazwaMiary}
                    ) 
                    , sum(
                        {wymiar1}.[All].FIRSTCHILD : {wymiar1}.CURRENTMEMBER
                        , {nazwaMiary}
                    )
                )
                , {nazwaMiary}
            )
        ";

        /// <summary>
        /// Unlike the from-the-start template, nothing is carried over from earlier dim1 members.
        /// </summary>
        private static string formulaWymiaryOdPoziomu =
            @"
            iif(
                {wymiar1}.CURRENTMEMBER.NAME <> 'All'
                , iif(
                    {wymiar2}.CURRENTMEMBER.NAME <> 'All'
                    , sum(
                        {wymiar2}.[All].FIRSTCHILD 
                        : {wymiar2}.CURRENTMEMBER
                        , {nazwaMiary}
                    ) 
                    , sum(
                        {wymiar1}.CURRENTMEMBER
                        , {nazwaMiary}
                    )
                )
                , {nazwaMiary}
            )
        ";
        /// <summary>
        /// Used whether or not odPoczatku is set, whenever no second dimension is chosen.
        /// </summary>
        private static string formulaWymiaryTylkoJeden =
            @"
            iif(
                {wymiar1}.CURRENTMEMBER.NAME <> 'All'
                , sum(
                        {wymiar1}.[All].FIRSTCHILD 
                        : {wymiar1}.CURRENTMEMBER
                        , {nazwaMiary}
                )
                , sum ( {wymiar1}.[All]
                        , {nazwaMiary}
                ) 
            )
        ";
        private Measure WybranaMiara()
        {return cbWybierzMiare.SelectedItem as Measure;}
        private Wymiar WybranyWymiarAgregowany()
        { return cbAgregowanyWymiar.SelectedItem as Wymiar; }
        /// <summary>
        /// The level list holds either Wymiar objects or strings, so at most one of this helper and
        /// WybranyPoziom returns non-null; each returns null when nothing is selected.
        /// </summary>
        private Wymiar WybranyWymiarPoziom()
        { return cbPoziomAgregacji.SelectedItem as Wymiar; }
        private string WybranyPoziom()
        { return cbPoziomAgregacji.SelectedItem as string; }
        private void cbWybierzMiare_SelectedIndexChanged(object sender, EventArgs e)
        {
            ZbudujFormule();
        }
        private void cbAgregowanyWymiar_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The list holds only Wymiar items, so the cast either succeeds or gives null when the
            // selection is cleared.
            Wymiar w = (Wymiar)cbAgregowanyWymiar.SelectedItem;
            if (w == null)
                return;
            cbPoziomAgregacji.BeginUpdate();
            // Clearing drops any earlier level choice; the formula rebuilt at the end sees no
            // level selected.
            cbPoziomAgregacji.Items.Clear();
            if (w.WymiarHierarchiczny)
            {
                AtrybutWymiaru attr = w.AtrybutWymiaru;
                while (attr != null)
                {
                    cbPoziomAgregacji.Items.Add(attr.Nazwa);
                    attr = attr.AtrybutPodrzedny;
                }
                // The lowest attribute is removed, so only a level with children can be chosen:
                // Year, Quarter, Month offers Year and Quarter.
                if (cbPoziomAgregacji.Items.Count > 0)
                    cbPoziomAgregacji.Items.RemoveAt(cbPoziomAgregacji.Items.Count - 1);
                if (cbOdPoczatku.Checked)
                    cbPoziomAgregacji.Enabled = false;
            }
            else
            {
                // For a flat dimension, the second choice is any other non-hierarchical dimension
                // of the model, compared by name.
                foreach (Wymiar wymiar in miara.Model.Wymiary)
                    if (wymiar.Nazwa != w.Nazwa && !wymiar.WymiarHierarchiczny)
                        cbPoziomAgregacji.Items.Add(wymiar);
            }
            // The list ends enabled whenever it has entries and disabled when it is empty.
            cbPoziomAgregacji.Enabled = !(cbPoziomAgregacji.Items.Count == 0);
            cbPoziomAgregacji.EndUpdate();
            ZbudujFormule();
        }
        private void cbPoziomAgregacji_SelectedIndexChanged(object sender, EventArgs e)
        {
            ZbudujFormule();
        }
        private void cbOdPoczatku_CheckedChanged(object sender, EventArgs e)
        {
            // For a hierarchical dimension counted from the start, formulaHierOdPocz does not use
            // the level, which only goes into the leading comment, so the list is disabled.
            if (cbOdPoczatku.Checked
                && WybranyWymiarAgregowany() != null
                && WybranyWymiarAgregowany().WymiarHierarchiczny)
                cbPoziomAgregacji.Enabled = false;
            else
                cbPoziomAgregacji.Enabled = true;
            ZbudujFormule();
        }
        private void ZbudujFormule()
        {
            Measure wybranaMiara = WybranaMiara();
            Wymiar wybranyWymiar = WybranyWymiarAgregowany();
            Wymiar wybranyWymiar2 = WybranyWymiarPoziom();
            string nazwaPoziomu = WybranyPoziom();
            // The name is trimmed, so a name of only spaces counts as empty and produces no
            // formula.
            string nazwaMiaryWyliczonej = tbNazwaMiary.Text.Trim();
            tbFormula.Text =
                ZbudujFormuleWyliczeniowa(wybranaMiara, wybranyWymiar, wybranyWymiar2, nazwaPoziomu,
                nazwaMiaryWyliczonej, cbOdPoczatku.Checked);

        }


        /// <summary>
        /// Checks run in order and the first failing one wins. An invalid OLAP name closes the form
        /// with Cancel and no message. An invalid SQL name shows an error and keeps the form open.
        /// An empty SQL name or a duplicate closes it with Cancel after an error, and only a name
        /// passing every check closes it with OK.
        /// </summary>
        private void bDodajMiareKalkulowana_Click(object sender, EventArgs e)
        {
            // Computed from the untrimmed textbox text.
            string nazwaSQL = Model.KonwertujNaNazweSQL(tbNazwaMiary.Text);
            if (!Model.CzyNazwaOLAPPoprawna(tbNazwaMiary.Text))
            {
                DialogResult = DialogResult.Cancel;
            }
            else if (!Model.CzyNazwaSQLPoprawna(Model.KonwertujNaNazweSQL(tbNazwaMiary.Text)))
            {
                Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "NazwaMiarySQLNiepoprawna"));
            }
            else if (nazwaSQL.Length == 0)
            {
                Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "NazwaMiaryMusiZaczynacSieOdLitery"));
                DialogResult = DialogResult.Cancel;
            }
            else if (!miara.Model.CzyNazwaSQLMiaryUnikalna(edytowanaMiara, nazwaSQL))
            {
                Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "NazwaMiaryNieUnikalna"));
                DialogResult = DialogResult.Cancel;
            }
            else
                DialogResult = DialogResult.OK;
        }

        #region Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer-created components are disposed only on explicit disposal; the base form is
            // disposed in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DodajEdytujMiareNarastajaca));
            this.panel1 = new Panel();
            this.bAnuluj = new Button();
            this.bDodajMiareKalkulowana = new Button();
            this.lNazwaMiary = new Label();
            this.tbNazwaMiary = new TextBox();
            this.lFormulaWyliczeniowa = new Label();
            this.tbFormula = new TextBox();
            this.panel2 = new Panel();
            this.tbOpisMiary = new TextBox();
            this.lOpisMiary = new Label();
            this.collapsiblePanel1 = new MireMex.Kontrolki.CollapsiblePanel();
            this.cbOdPoczatku = new CheckBox();
            this.cbPoziomAgregacji = new ComboBox();
            this.lPoziomAgregacji = new Label();
            this.cbAgregowanyWymiar = new ComboBox();
            this.lAgregowanyWymiar = new Label();
            this.cbWybierzMiare = new ComboBox();
            this.lDostepneMiary = new Label();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.collapsiblePanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.bAnuluj);
            this.panel1.Controls.Add(this.bDodajMiareKalkulowana);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 354);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(549, 50);
            this.panel1.TabIndex = 1;
            // 
            // bAnuluj
            // 
            this.bAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bAnuluj.BackgroundImage = global::MireMex.Properties.Resources.cancel;
            this.bAnuluj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bAnuluj.Location = new System.Drawing.Point(437, 12);
            this.bAnuluj.Name = "bAnuluj";
            this.bAnuluj.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bAnuluj.Size = new System.Drawing.Size(100, 26);
            this.bAnuluj.TabIndex = 0;
            this.bAnuluj.Text = "Anuluj";
            this.bAnuluj.UseVisualStyleBackColor = true;
            // 
            // bDodajMiareKalkulowana
            // 
            this.bDodajMiareKalkulowana.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bDodajMiareKalkulowana.BackgroundImage = global::MireMex.Properties.Resources.accept;
            this.bDodajMiareKalkulowana.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bDodajMiareKalkulowana.Enabled = false;
            this.bDodajMiareKalkulowana.Location = new System.Drawing.Point(331, 12);
            this.bDodajMiareKalkulowana.Name = "bDodajMiareKalkulowana";
            this.bDodajMiareKalkulowana.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bDodajMiareKalkulowana.Size = new System.Drawing.Size(100, 26);
            this.bDodajMiareKalkulowana.TabIndex = 1;
            this.bDodajMiareKalkulowana.Text = "Dodaj";
            this.bDodajMiareKalkulowana.UseVisualStyleBackColor = true;
            this.bDodajMiareKalkulowana.Click += new System.EventHandler(this.bDodajMiareKalkulowana_Click);
            // 
            // lNazwaMiary
            // 
            this.lNazwaMiary.AutoSize = true;
            this.lNazwaMiary.BackColor = System.Drawing.Color.Transparent;
            this.lNazwaMiary.Location = new System.Drawing.Point(3, 3);
            this.lNazwaMiary.Name = "lNazwaMiary";
            this.lNazwaMiary.Size = new System.Drawing.Size(70, 13);
            this.lNazwaMiary.TabIndex = 24;
            this.lNazwaMiary.Text = "Nazwa miary:";
            // 
            // tbNazwaMiary
            // 
            this.tbNazwaMiary.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbNazwaMiary.Location = new System.Drawing.Point(6, 20);
            this.tbNazwaMiary.Name = "tbNazwaMiary";
            this.tbNazwaMiary.Size = new System.Drawing.Size(330, 20);
            this.tbNazwaMiary.TabIndex = 0;
            this.tbNazwaMiary.TextChanged += new System.EventHandler(this.UstalAktywnoscKontrolek);
            // 
            // lFormulaWyliczeniowa
            // 
            this.lFormulaWyliczeniowa.AutoSize = true;
            this.lFormulaWyliczeniowa.BackColor = System.Drawing.Color.Transparent;
            this.lFormulaWyliczeniowa.Location = new System.Drawing.Point(3, 198);
            this.lFormulaWyliczeniowa.Name = "lFormulaWyliczeniowa";
            this.lFormulaWyliczeniowa.Size = new System.Drawing.Size(114, 13);
            this.lFormulaWyliczeniowa.TabIndex = 25;
            this.lFormulaWyliczeniowa.Text = "Formuła wyliczeniowa:";
            // 
            // tbFormula
            // 
            this.tbFormula.AllowDrop = true;
            this.tbFormula.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbFormula.Enabled = false;
            this.tbFormula.HideSelection = false;
            this.tbFormula.Location = new System.Drawing.Point(6, 215);
            this.tbFormula.Multiline = true;
            this.tbFormula.Name = "tbFormula";
            this.tbFormula.Size = new System.Drawing.Size(330, 133);
            this.tbFormula.TabIndex = 2;
            this.tbFormula.TextChanged += new System.EventHandler(this.UstalAktywnoscKontrolek);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tbOpisMiary);
            this.panel2.Controls.Add(this.lOpisMiary);
            this.panel2.Controls.Add(this.lNazwaMiary);
            this.panel2.Controls.Add(this.tbNazwaMiary);
            this.panel2.Controls.Add(this.tbFormula);
            this.panel2.Controls.Add(this.lFormulaWyliczeniowa);
            this.panel2.Dock = DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(201, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(348, 354);
            this.panel2.TabIndex = 0;
            // 
            // tbOpisMiary
            // 
            this.tbOpisMiary.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbOpisMiary.Location = new System.Drawing.Point(6, 61);
            this.tbOpisMiary.Multiline = true;
            this.tbOpisMiary.Name = "tbOpisMiary";
            this.tbOpisMiary.Size = new System.Drawing.Size(330, 133);
            this.tbOpisMiary.TabIndex = 1;
            // 
            // lOpisMiary
            // 
            this.lOpisMiary.AutoSize = true;
            this.lOpisMiary.BackColor = System.Drawing.Color.Transparent;
            this.lOpisMiary.Location = new System.Drawing.Point(3, 44);
            this.lOpisMiary.Name = "lOpisMiary";
            this.lOpisMiary.Size = new System.Drawing.Size(58, 13);
            this.lOpisMiary.TabIndex = 28;
            this.lOpisMiary.Text = "Opis miary:";
            // 
            // collapsiblePanel1
            // 
            this.collapsiblePanel1.AllwaysExpandBelowSize = 14;
            this.collapsiblePanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(235)))), ((int)(((byte)(255)))));
            this.collapsiblePanel1.Collapsed = false;
            this.collapsiblePanel1.CollapseDirection = MireMex.Kontrolki.CollapsiblePanel.CollapseDirectionEnum.Left;
            this.collapsiblePanel1.CollapseType = MireMex.Kontrolki.CollapsiblePanel.CollapseTypeEnum.Drag;
            this.collapsiblePanel1.Controls.Add(this.cbOdPoczatku);
            this.collapsiblePanel1.Controls.Add(this.cbPoziomAgregacji);
            this.collapsiblePanel1.Controls.Add(this.lPoziomAgregacji);
            this.collapsiblePanel1.Controls.Add(this.cbAgregowanyWymiar);
            this.collapsiblePanel1.Controls.Add(this.lAgregowanyWymiar);
            this.collapsiblePanel1.Controls.Add(this.cbWybierzMiare);
            this.collapsiblePanel1.Controls.Add(this.lDostepneMiary);
            this.collapsiblePanel1.Dock = DockStyle.Left;
            this.collapsiblePanel1.ExpandedSize = 200;
            this.collapsiblePanel1.Location = new System.Drawing.Point(0, 0);
            this.collapsiblePanel1.MinimumCollapsedSize = 10;
            this.collapsiblePanel1.MinimumExpandedSize = 100;
            this.collapsiblePanel1.Name = "collapsiblePanel1";
            this.collapsiblePanel1.Size = new System.Drawing.Size(201, 354);
            this.collapsiblePanel1.TabIndex = 2;
            // 
            // cbOdPoczatku
            // 
            this.cbOdPoczatku.AutoSize = true;
            this.cbOdPoczatku.Location = new System.Drawing.Point(6, 137);
            this.cbOdPoczatku.Name = "cbOdPoczatku";
            this.cbOdPoczatku.Size = new System.Drawing.Size(85, 17);
            this.cbOdPoczatku.TabIndex = 2;
            this.cbOdPoczatku.Text = "od początku";
            this.cbOdPoczatku.UseVisualStyleBackColor = true;
            this.cbOdPoczatku.CheckedChanged += new System.EventHandler(this.cbOdPoczatku_CheckedChanged);
            // 
            // cbPoziomAgregacji
            // 
            this.cbPoziomAgregacji.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPoziomAgregacji.FormattingEnabled = true;
            this.cbPoziomAgregacji.Location = new System.Drawing.Point(6, 110);
            this.cbPoziomAgregacji.Name = "cbPoziomAgregacji";
            this.cbPoziomAgregacji.Size = new System.Drawing.Size(180, 21);
            this.cbPoziomAgregacji.TabIndex = 1;
            this.cbPoziomAgregacji.SelectedIndexChanged += new System.EventHandler(this.cbPoziomAgregacji_SelectedIndexChanged);
            // 
            // lPoziomAgregacji
            // 
            this.lPoziomAgregacji.AutoSize = true;
            this.lPoziomAgregacji.BackColor = System.Drawing.Color.Transparent;
            this.lPoziomAgregacji.Location = new System.Drawing.Point(3, 93);
            this.lPoziomAgregacji.Name = "lPoziomAgregacji";
            this.lPoziomAgregacji.Size = new System.Drawing.Size(130, 13);
            this.lPoziomAgregacji.TabIndex = 0;
            this.lPoziomAgregacji.Text = "Wybierz poziom agregacji:";
            // 
            // cbAgregowanyWymiar
            // 
            this.cbAgregowanyWymiar.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAgregowanyWymiar.FormattingEnabled = true;
            this.cbAgregowanyWymiar.Location = new System.Drawing.Point(6, 68);
            this.cbAgregowanyWymiar.Name = "cbAgregowanyWymiar";
            this.cbAgregowanyWymiar.Size = new System.Drawing.Size(180, 21);
            this.cbAgregowanyWymiar.TabIndex = 1;
            this.cbAgregowanyWymiar.SelectedIndexChanged += new System.EventHandler(this.cbAgregowanyWymiar_SelectedIndexChanged);
            // 
            // lAgregowanyWymiar
            // 
            this.lAgregowanyWymiar.AutoSize = true;
            this.lAgregowanyWymiar.BackColor = System.Drawing.Color.Transparent;
            this.lAgregowanyWymiar.Location = new System.Drawing.Point(3, 51);
            this.lAgregowanyWymiar.Name = "lAgregowanyWymiar";
            this.lAgregowanyWymiar.Size = new System.Drawing.Size(144, 13);
            this.lAgregowanyWymiar.TabIndex = 0;
            this.lAgregowanyWymiar.Text = "Wybierz agregowany wymiar:";
            // 
            // cbWybierzMiare
            // 
            this.cbWybierzMiare.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbWybierzMiare.FormattingEnabled = true;
            this.cbWybierzMiare.Location = new System.Drawing.Point(6, 26);
            this.cbWybierzMiare.Name = "cbWybierzMiare";
            this.cbWybierzMiare.Size = new System.Drawing.Size(180, 21);
            this.cbWybierzMiare.TabIndex = 1;
            this.cbWybierzMiare.SelectedIndexChanged += new System.EventHandler(this.cbWybierzMiare_SelectedIndexChanged);
            // 
            // lDostepneMiary
            // 
            this.lDostepneMiary.AutoSize = true;
            this.lDostepneMiary.BackColor = System.Drawing.Color.Transparent;
            this.lDostepneMiary.Location = new System.Drawing.Point(3, 9);
            this.lDostepneMiary.Name = "lDostepneMiary";
            this.lDostepneMiary.Size = new System.Drawing.Size(76, 13);
            this.lDostepneMiary.TabIndex = 0;
            this.lDostepneMiary.Text = "Wybierz miarę:";
            // 
            // DodajEdytujMiareNarastajaca
            // 
            this.AcceptButton = this.bDodajMiareKalkulowana;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.CancelButton = this.bAnuluj;
            this.ClientSize = new System.Drawing.Size(549, 404);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.collapsiblePanel1);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "DodajEdytujMiareNarastajaca";
            this.Text = "Dodaj miarę narastającą";
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.collapsiblePanel1.ResumeLayout(false);
            this.collapsiblePanel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
