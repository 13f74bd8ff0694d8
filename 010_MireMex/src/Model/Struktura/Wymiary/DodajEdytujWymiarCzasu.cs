/*
 * Dialog that collects a time-dimension definition and turns it into a Wymiar with a chain of
 * AtrybutWymiaru levels and a value for every period in a date range. The definition is a name,
 * one of five level layouts, a name per level, the range and two checkboxes. The constructor fills
 * the controls from an existing Wymiar or with the current year, ZmianaRodzaju enables only the
 * level boxes of the chosen layout, and bDodaj_Click validates names before closing with OK.
 * DodajDoDrzewaWymiarow or DodajDoDrzewaWymiarowWspolnych builds the dimension and its tree nodes,
 * and DodajWartosciAtrybutowWymiarow or DodajWartosciAtrybutowWymiarowWspolnych generates the
 * values. Each of these also appends operations to a singleton list: ListaOperacji when a Model is
 * given, ListaOperacjiWW when the model is null.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MireMex.Model.Struktura.KreatorBazyDanych.Operacje;

namespace MireMex.Model.Struktura.Wymiary
{
    public partial class DodajEdytujWymiarCzasu : Form
    {
        /// <summary>
        /// Names of attributes that already exist, compared by
        /// SprawdzCzyJuzJestAtrybutWymiaruONazwie after conversion to SQL form and lower case. An
        /// entry must already be lower-case SQL form to be matched.
        /// </summary>
        private List<String> listaIstniejacychAtrybutow;

        /// <summary>
        /// Shared constructor for both modes. A non-null w puts the dialog in edit mode and copies
        /// its settings into the controls. A null w leaves the designer defaults and sets the range
        /// to the current calendar year. blokujZmianyStrukturyWymiaru freezes everything that would
        /// change the level structure.
        /// </summary>
        public DodajEdytujWymiarCzasu(List<String> _listaIstniejacychAtrybutow, Wymiar w, bool blokujZmianyStrukturyWymiaru)
        {
            InitializeComponent();
            // Applies the language manager's texts to the form and its controls right after they
            // are created and before any value is set below.
            Lib.MenadzerJezykow.Instance.ApplyForForm(this);
            // The list is kept by reference and only read later, in the duplicate-name check run
            // on confirm.
            listaIstniejacychAtrybutow = _listaIstniejacychAtrybutow;
            if (w != null)
            {
                // Edit mode swaps the window title for the localized edit caption. The designer
                // caption is the one used when adding.
                Text = Lib.MenadzerJezykow.Instance.GetMsg(this, "EdytujWymiarCzasu");
                tbNazwaWymiaruCzasu.Text = w.Nazwa;
                // Exactly one of these five assignments is true for a known kind. If the stored
                // kind is none of them, every radio ends up unchecked and Rodzaj returns Brak.
                rbKlasyczny.Checked = w.RodzajWymiaruCzasu == Wymiar.RodzajWymiaruCzasuEnum.Klasyczny;
                rbFinansowy.Checked = w.RodzajWymiaruCzasu == Wymiar.RodzajWymiaruCzasuEnum.Finansowy;
                rbFinansowy2.Checked = w.RodzajWymiaruCzasu == Wymiar.RodzajWymiaruCzasuEnum.Finansowy2;
                rbLogistyczny.Checked = w.RodzajWymiaruCzasu == Wymiar.RodzajWymiaruCzasuEnum.Logistyczny;
                rbSprzedazowy.Checked = w.RodzajWymiaruCzasu == Wymiar.RodzajWymiaruCzasuEnum.Sprzedazowy;
                // Level names are read by walking AtrybutPodrzedny from the top attribute, one
                // step per level. The stored chain must be at least as deep as the layout expects,
                // or a null reference is hit.
                switch (w.RodzajWymiaruCzasu)
                {
                    case Wymiar.RodzajWymiaruCzasuEnum.Klasyczny:
                        // The top attribute holds the year level in every layout, so it always
                        // goes into the Rok box.
                        tb_RodzajKlasyczny_Rok.Text = w.AtrybutWymiaru.Nazwa;
                        // The second level of the classic layout is the month, one
                        // AtrybutPodrzedny below the year.
                        tb_RodzajKlasyczny_Miesiac.Text = w.AtrybutWymiaru.AtrybutPodrzedny.Nazwa;
                        tb_RodzajKlasyczny_Dzien.Text = w.AtrybutWymiaru.AtrybutPodrzedny.AtrybutPodrzedny.Nazwa;
                        break;
                    case Wymiar.RodzajWymiaruCzasuEnum.Finansowy:
                        tb_RodzajFinansowy_Rok.Text = w.AtrybutWymiaru.Nazwa;
                        tb_RodzajFinansowy_Miesiac.Text = w.AtrybutWymiaru.AtrybutPodrzedny.Nazwa;
                        break;
                    // In this layout the quarter sits between year and month, so the quarter name
                    // is one step down and the month name two steps down.
                    case Wymiar.RodzajWymiaruCzasuEnum.Finansowy2:
                        tb_RodzajFinansowy2_Rok.Text = w.AtrybutWymiaru.Nazwa;
                        tb_RodzajFinansowy2_Kwartal.Text = w.AtrybutWymiaru.AtrybutPodrzedny.Nazwa;
                        tb_RodzajFinansowy2_Miesiac.Text = w.AtrybutWymiaru.AtrybutPodrzedny.AtrybutPodrzedny.Nazwa;
                        break;
                    // The week layout has only two levels, year and week.
                    case Wymiar.RodzajWymiaruCzasuEnum.Logistyczny:
                        tb_RodzajLogistyczny_Rok.Text = w.AtrybutWymiaru.Nazwa;
                        tb_RodzajLogistyczny_Tydzien.Text = w.AtrybutWymiaru.AtrybutPodrzedny.Nazwa;
                        break;
                    // The four-level layout walks three steps down to reach the day attribute.
                    case Wymiar.RodzajWymiaruCzasuEnum.Sprzedazowy:
                        tb_RodzajSprzedazowy_Rok.Text = w.AtrybutWymiaru.Nazwa;
                        tb_RodzajSprzedazowy_Kwartal.Text = w.AtrybutWymiaru.AtrybutPodrzedny.Nazwa;
                        tb_RodzajSprzedazowy_Miesiac.Text = w.AtrybutWymiaru.AtrybutPodrzedny.AtrybutPodrzedny.Nazwa;
                        tb_RodzajSprzedazowy_Dzien.Text = w.AtrybutWymiaru.AtrybutPodrzedny.AtrybutPodrzedny.AtrybutPodrzedny.Nazwa;
                        break;
                }
                // DateTime.MinValue marks an unset range on the stored dimension. In that case the
                // picker shows today rather than year 1, and the same rule applies to the end date
                // below.
                dtpOd.Value = w.WymiarCzasuOd != DateTime.MinValue ? w.WymiarCzasuOd : DateTime.Now;
                dtpDo.Value = w.WymiarCzasuDo != DateTime.MinValue ? w.WymiarCzasuDo : DateTime.Now;
                cbWymiarNumeryczny.Checked = w.WymiarCzasuNumeryczny;
                // The "more fields" flag is read from the top attribute only. UtworzWymiar gives
                // every level the same value, so the top one stands for all.
                cbWiecejPol.Checked = w.AtrybutWymiaru.WidocznyJakoWiecejPolWKostce;
            }
            else
            {
                // A new dimension defaults to the whole current year. For 2024 the range would be
                // 2024-01-01 to 2024-12-31, built from the year number through
                // Lib.Conv.ToDateTime.
                dtpOd.Value = Lib.Conv.ToDateTime(DateTime.Now.Year.ToString() + "-01-01");
                dtpDo.Value = Lib.Conv.ToDateTime(DateTime.Now.Year.ToString() + "-12-31");
            }
            // Freezing disables the name box, all five layout radios and the numeric checkbox. The
            // date pickers and cbWiecejPol stay editable, so only the range and the "more fields"
            // flag can change.
            if (blokujZmianyStrukturyWymiaru)
            {
                tbNazwaWymiaruCzasu.Enabled = false;
                rbKlasyczny.Enabled = false;
                rbFinansowy.Enabled = false;
                rbFinansowy2.Enabled = false;
                rbLogistyczny.Enabled = false;
                rbSprzedazowy.Enabled = false;
                cbWymiarNumeryczny.Enabled = false;
            }
            // Runs the enable logic once by hand. Setting Checked to a value it already has raises
            // no CheckedChanged, and disabling the radios above happens after any events fired.
            // Without this call the level boxes could be out of step with the radio state.
            ZmianaRodzaju(this, new EventArgs());
        }

        //Dodaj wymiar
        public DodajEdytujWymiarCzasu(List<String> _listaIstniejacychAtrybutow)
            : this(_listaIstniejacychAtrybutow, null, false)
        {
            // Add-mode constructor: delegates with no dimension and no freeze, so every radio
            // stays enabled and the designer's default Klasyczny radio stays checked.
            ZmianaRodzaju(this, new EventArgs());
            // With an empty name this leaves bDodaj disabled until the user types a name. Only
            // tbNazwaWymiaruCzasu is wired to this handler in the designer.
            UaktualnijAktywnoscKontrolek(this, new EventArgs());
        }

        /// <summary>
        /// These properties read the controls at the moment they are called and cache nothing.
        /// </summary>
        public DateTime DataOd { get { return dtpOd.Value; } }
        public DateTime DataDo { get { return dtpDo.Value; } }
        /// <summary>
        /// When true, the generators below use the two-digit strings for months and quarters
        /// instead of localized names.
        /// </summary>
        public bool Numeryczny { get { return cbWymiarNumeryczny.Checked; } }
        /// <summary>
        /// Read by callers after confirmation; UtworzWymiar passes the same checkbox value into
        /// every level attribute.
        /// </summary>
        public bool WidocznyJakoWiecejPolWKostce { get { return cbWiecejPol.Checked; } }

        /// <summary>
        /// Localized month names, indexed by month minus one, so index 0 is January and index 11 is
        /// December. The instance initializer can call Lang because static fields are initialized
        /// before the first instance is built.
        /// </summary>
        private string[] nazwyMiesiecy = new string[]{
            Lang.GetMsg("Styczen"), Lang.GetMsg("Luty"), Lang.GetMsg("Marzec"), Lang.GetMsg("Kwiecien"), Lang.GetMsg("Maj"), Lang.GetMsg("Czerwiec"),
            Lang.GetMsg("Lipiec"), Lang.GetMsg("Sierpien"), Lang.GetMsg("Wrzesien"), Lang.GetMsg("Pazdziernik"), Lang.GetMsg("Listopad"), Lang.GetMsg("Grudzien")};
        /// <summary>
        /// Numeric month labels with a leading zero, indexed like nazwyMiesiecy. Month 3 maps to
        /// "03".
        /// </summary>
        private string[] nazwyMiesiecyNumeryczne = new string[] { "01", "02", "03", "04", "05", "06", "07", "08", "09", "10", "11", "12" };
        /// <summary>
        /// Localized quarter names, indexed by quarter minus one, so index 0 is the first quarter.
        /// </summary>
        private string[] nazwyKwartalow = new string[]{
                Lang.GetMsg("KwartalI"), Lang.GetMsg("KwartalII"), Lang.GetMsg("KwartalIII"), Lang.GetMsg("KwartalIV")};
        /// <summary>
        /// Numeric quarter labels, indexed like nazwyKwartalow. Quarter 2 maps to "02".
        /// </summary>
        private string[] nazwyKwartalowNumeryczne = new string[] { "01", "02", "03", "04" };

        /// <summary>
        /// Maps the radio buttons to the layout enum. Every switch in this class branches on this
        /// value, so the radio state alone decides which level boxes and loops are used.
        /// </summary>
        public Wymiar.RodzajWymiaruCzasuEnum Rodzaj
        {
            get
            {
                if (rbKlasyczny.Checked) return Wymiar.RodzajWymiaruCzasuEnum.Klasyczny;
                if (rbFinansowy.Checked) return Wymiar.RodzajWymiaruCzasuEnum.Finansowy;
                if (rbFinansowy2.Checked) return Wymiar.RodzajWymiaruCzasuEnum.Finansowy2;
                if (rbLogistyczny.Checked) return Wymiar.RodzajWymiaruCzasuEnum.Logistyczny;
                if (rbSprzedazowy.Checked) return Wymiar.RodzajWymiaruCzasuEnum.Sprzedazowy;
                // Reached only when no radio is checked, for example after editing a dimension of
                // an unknown kind. For Brak, every switch in this class does nothing,
                // NazwyPoziomow is empty and bDodaj_Click closes without checks.
                return Wymiar.RodzajWymiaruCzasuEnum.Brak;
            }
        }

        /// <summary>
        /// Returned as typed, untrimmed. bDodaj is enabled only when the trimmed text is non-empty.
        /// </summary>
        public string NazwaWymiaru
        {
            get { return tbNazwaWymiaruCzasu.Text; }
        }

        /// <summary>
        /// Builds a new list of the level names typed for the current layout on each read. A caller
        /// can change the returned list without affecting the form.
        /// </summary>
        public List<string> NazwyPoziomow
        {
            get
            {
                List<string> l = new List<string>();
                // Only the boxes of the selected layout are read. Text left in the other layouts'
                // boxes is ignored.
                switch (Rodzaj)
                {
                    case Wymiar.RodzajWymiaruCzasuEnum.Klasyczny:
                        l.Add(tb_RodzajKlasyczny_Rok.Text);
                        l.Add(tb_RodzajKlasyczny_Miesiac.Text);
                        l.Add(tb_RodzajKlasyczny_Dzien.Text);
                        break;
                    case Wymiar.RodzajWymiaruCzasuEnum.Finansowy:
                        l.Add(tb_RodzajFinansowy_Rok.Text);
                        l.Add(tb_RodzajFinansowy_Miesiac.Text);
                        break;
                    case Wymiar.RodzajWymiaruCzasuEnum.Finansowy2:
                        l.Add(tb_RodzajFinansowy2_Rok.Text);
                        l.Add(tb_RodzajFinansowy2_Miesiac.Text);
                        l.Add(tb_RodzajFinansowy2_Kwartal.Text);
                        break;
                    case Wymiar.RodzajWymiaruCzasuEnum.Logistyczny:
                        l.Add(tb_RodzajLogistyczny_Rok.Text);
                        l.Add(tb_RodzajLogistyczny_Tydzien.Text);
                        break;
                    case Wymiar.RodzajWymiaruCzasuEnum.Sprzedazowy:
                        l.Add(tb_RodzajSprzedazowy_Rok.Text);
                        l.Add(tb_RodzajSprzedazowy_Kwartal.Text);
                        l.Add(tb_RodzajSprzedazowy_Miesiac.Text);
                        l.Add(tb_RodzajSprzedazowy_Dzien.Text);
                        break;
                }
                return l;
            }
        }

        /// <summary>
        /// Creates the dimension in the given model and mirrors its level chain as a chain of
        /// WymiarNode objects under a new root in the tree model. UtworzWymiar also queues the
        /// attribute-creation operations into ListaOperacji, because model is not null here.
        /// </summary>
        public Wymiar DodajDoDrzewaWymiarow(Model model, Aga.Controls.Tree.TreeModel treeModel, bool obiektyWymiaruWidoczne)
        {
            Wymiar w = UtworzWymiar(model);
            // The dimension is registered in the model before any tree node refers to it.
            model.Wymiary.Add(w);
            AtrybutWymiaru aw2 = w.AtrybutWymiaru;
            // A dimension built here is not a published shared one, so the flag is cleared on the
            // top attribute only.
            aw2.WspolnyOpublikowany = false;
            // The root node represents the dimension together with its top level attribute.
            WymiarNode n = new WymiarNode(w, aw2);
            treeModel.Nodes.Add(n);
            // Keeps a reference to the root, because n moves down the chain in the loop.
            WymiarNode n2 = n;
            // One child node per lower level. Example: a classic layout gives root (year) with
            // child (month) with child (day).
            while (aw2.AtrybutPodrzedny != null)
            {
                aw2 = aw2.AtrybutPodrzedny;
                n.Nodes.Add(new WymiarNode(w, aw2));
                // Each node here gets exactly one child, so Nodes[0] is the node just added. The
                // next level is therefore attached below it rather than beside it.
                n = (WymiarNode)n.Nodes[0];
            }
            // The refresh starts from the root so the whole new branch is refreshed.
            if (obiektyWymiaruWidoczne) n2.OdswiezGalezie(true);
            return w;
        }

        /// <summary>
        /// Same as DodajDoDrzewaWymiarow but for the shared-dimensions editor. It builds the Wymiar
        /// without a model, so UtworzWymiar queues its operations into ListaOperacjiWW. It adds
        /// nothing to any Model.Wymiary list and uses WymiarWspolnyNode, which also carries the
        /// editor.
        /// </summary>
        public Wymiar DodajDoDrzewaWymiarowWspolnych(EdytorWymiarowWspolnych edytor, Aga.Controls.Tree.TreeModel treeModel, bool obiektyWymiaruWidoczne)
        {
            // A null model is what makes UtworzWymiar choose ListaOperacjiWW over ListaOperacji.
            Wymiar w = UtworzWymiar(null);
            AtrybutWymiaru aw2 = w.AtrybutWymiaru;
            aw2.WspolnyOpublikowany = false;
            // Root node of the shared dimension. As in the model version, every lower level
            // becomes the only child of the node above it.
            WymiarWspolnyNode n = new WymiarWspolnyNode(edytor, w, aw2);
            treeModel.Nodes.Add(n);
            WymiarWspolnyNode n2 = n;
            while (aw2.AtrybutPodrzedny != null)
            {
                aw2 = aw2.AtrybutPodrzedny;
                n.Nodes.Add(new WymiarWspolnyNode(edytor, w, aw2));
                // Nodes[0] is the node just added, because every node in this chain has one child.
                n = (WymiarWspolnyNode)n.Nodes[0];
            }
            if (obiektyWymiaruWidoczne) n2.OdswiezGalezie(true);
            return w;
        }

        /// <summary>
        /// Builds a Wymiar and its linked AtrybutWymiaru levels from the controls and queues one
        /// AtrybutWymiaru_Dodaj per level. A non-null model sends them to ListaOperacji, a null
        /// model to ListaOperacjiWW. For Brak the switch matches nothing, so the dimension is
        /// returned without a top attribute and nothing is queued.
        /// </summary>
        private Wymiar UtworzWymiar(Model model)
        {
            // The dimension takes its name, layout, date range and numeric flag straight from the
            // controls; the other arguments are fixed literals.
            Wymiar w = new Wymiar(model, tbNazwaWymiaruCzasu.Text, "", false, true, Rodzaj, dtpOd.Value, dtpDo.Value, cbWymiarNumeryczny.Checked);
            // Years, days and weeks are created as twLiczba and months and quarters as twTekst.
            // Month and quarter values can be localized names rather than numbers.
            switch (Rodzaj)
            {
                case Wymiar.RodzajWymiaruCzasuEnum.Klasyczny:
                    {
                        // Each level gets the checkbox's "more fields" value, so all levels of one
                        // dimension share it.
                        AtrybutWymiaru aw1 = new AtrybutWymiaru(model, w, tb_RodzajKlasyczny_Rok.Text, TypWartosci.twLiczba, true, cbWiecejPol.Checked);
                        AtrybutWymiaru aw2 = new AtrybutWymiaru(model, w, tb_RodzajKlasyczny_Miesiac.Text, TypWartosci.twTekst, true, cbWiecejPol.Checked);
                        AtrybutWymiaru aw3 = new AtrybutWymiaru(model, w, tb_RodzajKlasyczny_Dzien.Text, TypWartosci.twLiczba, true, cbWiecejPol.Checked);
                        // Links go both ways, parent to child through AtrybutPodrzedny and child
                        // to parent through AtrybutNadrzedny. The tree builders above walk the
                        // downward links.
                        aw1.AtrybutPodrzedny = aw2;
                        aw2.AtrybutNadrzedny = aw1;
                        aw2.AtrybutPodrzedny = aw3;
                        aw3.AtrybutNadrzedny = aw2;
                        w.AtrybutWymiaru = aw1;
                        if (model != null)
                        {
                            // Queue order matches the hierarchy. The top level has a null parent
                            // name, and each later operation names the level above it, so a parent
                            // is queued before its child.
                            ListaOperacji.Instance.Operacje.Add(new AtrybutWymiaru_Dodaj(null, aw1.NazwaSQL, aw1.TypWartosci, false));
                            // The last argument is true for the month level and false for the year
                            // and day levels. In every layout in this method, true appears only on
                            // the month attribute.
                            ListaOperacji.Instance.Operacje.Add(new AtrybutWymiaru_Dodaj(aw1.NazwaSQL, aw2.NazwaSQL, aw2.TypWartosci, true));
                            ListaOperacji.Instance.Operacje.Add(new AtrybutWymiaru_Dodaj(aw2.NazwaSQL, aw3.NazwaSQL, aw3.TypWartosci, false));
                        }
                        else
                        {
                            // Same three operations as above, sent to the shared-dimensions list
                            // because no model was given.
                            ListaOperacjiWW.Instance.Operacje.Add(new AtrybutWymiaru_Dodaj(null, aw1.NazwaSQL, aw1.TypWartosci, false));
                            ListaOperacjiWW.Instance.Operacje.Add(new AtrybutWymiaru_Dodaj(aw1.NazwaSQL, aw2.NazwaSQL, aw2.TypWartosci, true));
                            ListaOperacjiWW.Instance.Operacje.Add(new AtrybutWymiaru_Dodaj(aw2.NazwaSQL, aw3.NazwaSQL, aw3.TypWartosci, false));
                        }
                    }
                    break;
                case Wymiar.RodzajWymiaruCzasuEnum.Finansowy:
                    {
                        // Two levels: year as a number and month as text.
                        AtrybutWymiaru aw1 = new AtrybutWymiaru(model, w, tb_RodzajFinansowy_Rok.Text, TypWartosci.twLiczba, true, cbWiecejPol.Checked);
                        AtrybutWymiaru aw2 = new AtrybutWymiaru(model, w, tb_RodzajFinansowy_Miesiac.Text, TypWartosci.twTekst, true, cbWiecejPol.Checked);
                        // In this branch the operations are queued before the attributes are
                        // linked. The operation arguments use only names and types, not the links.
                        if (model != null)
                        {
                            ListaOperacji.Instance.Operacje.Add(new AtrybutWymiaru_Dodaj(null, aw1.NazwaSQL, aw1.TypWartosci, false));
                            ListaOperacji.Instance.Operacje.Add(new AtrybutWymiaru_Dodaj(aw1.NazwaSQL, aw2.NazwaSQL, aw2.TypWartosci, true));
                        }
                        else
                        {
                            ListaOperacjiWW.Instance.Operacje.Add(new AtrybutWymiaru_Dodaj(null, aw1.NazwaSQL, aw1.TypWartosci, false));
                            ListaOperacjiWW.Instance.Operacje.Add(new AtrybutWymiaru_Dodaj(aw1.NazwaSQL, aw2.NazwaSQL, aw2.TypWartosci, true));
                        }
                        // With only two levels, the month attribute is the bottom of the chain and
                        // keeps a null AtrybutPodrzedny.
                        aw1.AtrybutPodrzedny = aw2;
                        aw2.AtrybutNadrzedny = aw1;
                        w.AtrybutWymiaru = aw1;
                    }
                    break;
                case Wymiar.RodzajWymiaruCzasuEnum.Finansowy2:
                    {
                        // Three levels: year (number), quarter (text) and month (text), with the
                        // quarter between year and month.
                        AtrybutWymiaru aw1 = new AtrybutWymiaru(model, w, tb_RodzajFinansowy2_Rok.Text, TypWartosci.twLiczba, true, cbWiecejPol.Checked);
                        AtrybutWymiaru aw2 = new AtrybutWymiaru(model, w, tb_RodzajFinansowy2_Kwartal.Text, TypWartosci.twTekst, true, cbWiecejPol.Checked);
                        AtrybutWymiaru aw3 = new AtrybutWymiaru(model, w, tb_RodzajFinansowy2_Miesiac.Text, TypWartosci.twTekst, true, cbWiecejPol.Checked);
                        if (model != null)
                        {
                            ListaOperacji.Instance.Operacje.Add(new AtrybutWymiaru_Dodaj(null, aw1.NazwaSQL, aw1.TypWartosci, false));
                            // The quarter level passes false and the month level below passes
                            // true, matching the month-only pattern.
                            ListaOperacji.Instance.Operacje.Add(new AtrybutWymiaru_Dodaj(aw1.NazwaSQL, aw2.NazwaSQL, aw2.TypWartosci, false));
                            ListaOperacji.Instance.Operacje.Add(new AtrybutWymiaru_Dodaj(aw2.NazwaSQL, aw3.NazwaSQL, aw3.TypWartosci, true));
                        }
                        else
                        {
                            ListaOperacjiWW.Instance.Operacje.Add(new AtrybutWymiaru_Dodaj(null, aw1.NazwaSQL, aw1.TypWartosci, false));
                            ListaOperacjiWW.Instance.Operacje.Add(new AtrybutWymiaru_Dodaj(aw1.NazwaSQL, aw2.NazwaSQL, aw2.TypWartosci, false));
                            ListaOperacjiWW.Instance.Operacje.Add(new AtrybutWymiaru_Dodaj(aw2.NazwaSQL, aw3.NazwaSQL, aw3.TypWartosci, true));
                        }
                        // Links are set bottom-up, but the finished chain is the same: year to
                        // quarter to month.
                        aw2.AtrybutPodrzedny = aw3;
                        aw3.AtrybutNadrzedny = aw2;
                        aw1.AtrybutPodrzedny = aw2;
                        aw2.AtrybutNadrzedny = aw1;
                        w.AtrybutWymiaru = aw1;
                    }
                    break;
                case Wymiar.RodzajWymiaruCzasuEnum.Logistyczny:
                    {
                        // Two levels, both numeric: year and week number.
                        AtrybutWymiaru aw1 = new AtrybutWymiaru(model, w, tb_RodzajLogistyczny_Rok.Text, TypWartosci.twLiczba, true, cbWiecejPol.Checked);
                        AtrybutWymiaru aw2 = new AtrybutWymiaru(model, w, tb_RodzajLogistyczny_Tydzien.Text, TypWartosci.twLiczba, true, cbWiecejPol.Checked);
                        if (model != null)
                        {
                            ListaOperacji.Instance.Operacje.Add(new AtrybutWymiaru_Dodaj(null, aw1.NazwaSQL, aw1.TypWartosci, false));
                            // No level in the week layout is a month, so both operations pass
                            // false.
                            ListaOperacji.Instance.Operacje.Add(new AtrybutWymiaru_Dodaj(aw1.NazwaSQL, aw2.NazwaSQL, aw2.TypWartosci, false));
                        }
                        else
                        {
                            ListaOperacjiWW.Instance.Operacje.Add(new AtrybutWymiaru_Dodaj(null, aw1.NazwaSQL, aw1.TypWartosci, false));
                            ListaOperacjiWW.Instance.Operacje.Add(new AtrybutWymiaru_Dodaj(aw1.NazwaSQL, aw2.NazwaSQL, aw2.TypWartosci, false));
                        }
                        aw1.AtrybutPodrzedny = aw2;
                        aw2.AtrybutNadrzedny = aw1;
                        w.AtrybutWymiaru = aw1;
                    }
                    break;
                case Wymiar.RodzajWymiaruCzasuEnum.Sprzedazowy:
                    {
                        // Four levels: year (number), quarter (text), month (text) and day
                        // (number).
                        AtrybutWymiaru aw1 = new AtrybutWymiaru(model, w, tb_RodzajSprzedazowy_Rok.Text, TypWartosci.twLiczba, true, cbWiecejPol.Checked);
                        AtrybutWymiaru aw2 = new AtrybutWymiaru(model, w, tb_RodzajSprzedazowy_Kwartal.Text, TypWartosci.twTekst, true, cbWiecejPol.Checked);
                        AtrybutWymiaru aw3 = new AtrybutWymiaru(model, w, tb_RodzajSprzedazowy_Miesiac.Text, TypWartosci.twTekst, true, cbWiecejPol.Checked);
                        AtrybutWymiaru aw4 = new AtrybutWymiaru(model, w, tb_RodzajSprzedazowy_Dzien.Text, TypWartosci.twLiczba, true, cbWiecejPol.Checked);
                        // The chain is linked bottom-up before any operation is queued: month to
                        // day, quarter to month, then year to quarter.
                        aw3.AtrybutPodrzedny = aw4;
                        aw4.AtrybutNadrzedny = aw3;
                        aw2.AtrybutPodrzedny = aw3;
                        aw3.AtrybutNadrzedny = aw2;
                        aw1.AtrybutPodrzedny = aw2;
                        aw2.AtrybutNadrzedny = aw1;
                        if (model != null)
                        {
                            ListaOperacji.Instance.Operacje.Add(new AtrybutWymiaru_Dodaj(null, aw1.NazwaSQL, aw1.TypWartosci, false));
                            ListaOperacji.Instance.Operacje.Add(new AtrybutWymiaru_Dodaj(aw1.NazwaSQL, aw2.NazwaSQL, aw2.TypWartosci, false));
                            // The month level, third in this chain, is the one that passes true.
                            ListaOperacji.Instance.Operacje.Add(new AtrybutWymiaru_Dodaj(aw2.NazwaSQL, aw3.NazwaSQL, aw3.TypWartosci, true));
                            ListaOperacji.Instance.Operacje.Add(new AtrybutWymiaru_Dodaj(aw3.NazwaSQL, aw4.NazwaSQL, aw4.TypWartosci, false));
                        }
                        else
                        {
                            ListaOperacjiWW.Instance.Operacje.Add(new AtrybutWymiaru_Dodaj(null, aw1.NazwaSQL, aw1.TypWartosci, false));
                            ListaOperacjiWW.Instance.Operacje.Add(new AtrybutWymiaru_Dodaj(aw1.NazwaSQL, aw2.NazwaSQL, aw2.TypWartosci, false));
                            ListaOperacjiWW.Instance.Operacje.Add(new AtrybutWymiaru_Dodaj(aw2.NazwaSQL, aw3.NazwaSQL, aw3.TypWartosci, true));
                            ListaOperacjiWW.Instance.Operacje.Add(new AtrybutWymiaru_Dodaj(aw3.NazwaSQL, aw4.NazwaSQL, aw4.TypWartosci, false));
                        }
                        // The top attribute is what the tree builders and the edit constructor
                        // start from when walking the levels.
                        w.AtrybutWymiaru = aw1;
                    }
                    break;
            }
            // The caller gets the dimension with its top attribute set, or with none for Brak.
            return w;
        }

        /// <summary>
        /// Convenience overload that writes the generated year values into the model's own value
        /// list. It reads model.ListaWartosciAtrybutowWymiarow, so model must not be null here.
        /// </summary>
        public void DodajWartosciAtrybutowWymiarow(List<IOperacja> operacjeEdycjiAtrybutow, Model model)
        { DodajWartosciAtrybutowWymiarow(operacjeEdycjiAtrybutow, model, model.ListaWartosciAtrybutowWymiarow); }

        /// <summary>
        /// Generates the value tree for the chosen layout over the picker range and appends one
        /// top-level year value per year to listaWartosci. With a model, it first deletes the
        /// existing values of each level attribute, then queues the caller's attribute-edit
        /// operations, then one add operation per generated value. With a null model it only builds
        /// the in-memory tree.
        /// </summary>
        public void DodajWartosciAtrybutowWymiarow(List<IOperacja> operacjeEdycjiAtrybutow, Model model, List<WartoscAtrybutuWymiaru> listaWartosci)
        {
            switch (Rodzaj)
            {
                case Wymiar.RodzajWymiaruCzasuEnum.Klasyczny:
                    {
                        // Existing values are removed level by level from the bottom up (day,
                        // month, year), each attribute found by the SQL form of its typed name. A
                        // level with no matching attribute is skipped.
                        if (model != null)
                        {
                            AtrybutWymiaru aw = model.ZnajdzAtrybutWymiaruPoNazwieSQL(Model.KonwertujNaNazweSQL(tb_RodzajKlasyczny_Dzien.Text));
                            if (aw != null) model.UsunWartosciAtrybutuWymiaru(aw, null, true);
                            aw = model.ZnajdzAtrybutWymiaruPoNazwieSQL(Model.KonwertujNaNazweSQL(tb_RodzajKlasyczny_Miesiac.Text));
                            if (aw != null) model.UsunWartosciAtrybutuWymiaru(aw, null, true);
                            aw = model.ZnajdzAtrybutWymiaruPoNazwieSQL(Model.KonwertujNaNazweSQL(tb_RodzajKlasyczny_Rok.Text));
                            if (aw != null) model.UsunWartosciAtrybutuWymiaru(aw, null, true);
                            // The caller's edit operations go into the list after the deletions
                            // above and before any add operation below. That order keeps each new
                            // value after the structure changes it depends on.
                            foreach (IOperacja o in operacjeEdycjiAtrybutow) ListaOperacji.Instance.Operacje.Add(o);
                        }
                        // One year value per calendar year from the start year to the end year
                        // inclusive. If the start year is after the end year, nothing is
                        // generated.
                        for (int rok = dtpOd.Value.Year; rok <= dtpDo.Value.Year; rok++)
                        {
                            // A year value's numeric code is the year itself and its label is the
                            // year as text, for example 2024 with label "2024".
                            WartoscAtrybutuWymiaru wRok = new WartoscAtrybutuWymiaru(model, Model.KonwertujNaNazweSQL(tb_RodzajKlasyczny_Rok.Text), TypWartosci.twLiczba, rok, rok.ToString());
                            // Each add operation carries the full path from the year down to the
                            // new value. A year's path has one element.
                            if (model != null) ListaOperacji.Instance.Operacje.Add(new WartoscAtrybutuWymiaru_Dodaj(new List<SkladnikHierarchii>(new SkladnikHierarchii[]{new SkladnikHierarchii(wRok)})));
                            // Only the first and last years are clipped to the picker months.
                            // Example: 2023-11-20 to 2024-02-10 gives months 11–12 in 2023 and 1–2
                            // in 2024. If, within one year, the start month is after the end
                            // month, the year value is still created but has no months.
                            int poczatkowyMiesiac = rok == dtpOd.Value.Year ? dtpOd.Value.Month : 1; int koncowyMiesiac = rok == dtpDo.Value.Year ? dtpDo.Value.Month : 12;
                            for (int miesiac = poczatkowyMiesiac; miesiac <= koncowyMiesiac; miesiac++)
                            {
                                // Month code is 100 × year + month, so March 2024 is 202403. The
                                // label comes from the numeric or localized array, and the sort
                                // order passed is month − 1, so 0–11.
                                WartoscAtrybutuWymiaru wMiesiac = new WartoscAtrybutuWymiaru(model, Model.KonwertujNaNazweSQL(tb_RodzajKlasyczny_Miesiac.Text), TypWartosci.twTekst, 100 * rok + miesiac, cbWymiarNumeryczny.Checked ? nazwyMiesiecyNumeryczne[miesiac - 1] : nazwyMiesiecy[miesiac - 1], miesiac - 1);
                                // The month's add operation carries the year and month path plus
                                // the month's sort order.
                                if (model != null) ListaOperacji.Instance.Operacje.Add(new WartoscAtrybutuWymiaru_Dodaj(new List<SkladnikHierarchii>(new SkladnikHierarchii[]{new SkladnikHierarchii(wRok), new SkladnikHierarchii(wMiesiac)}),wMiesiac.KolejnoscSortowania));
                                // Days are clipped only in the start and end months; other months
                                // run from 1 to DaysInMonth. For 2023-11-20 to 2024-02-10,
                                // November 2023 gives days 20–30 and February 2024 gives days
                                // 1–10, while December gets all 31.
                                int poczatkowyDzien = rok != dtpOd.Value.Year || miesiac != dtpOd.Value.Month ? 1 : dtpOd.Value.Day; int koncowyDzien = rok != dtpDo.Value.Year || miesiac != dtpDo.Value.Month ? DateTime.DaysInMonth(rok, miesiac) : dtpDo.Value.Day;
                                for (int dzien = poczatkowyDzien; dzien <= koncowyDzien; dzien++)
                                {
                                    // Day code is 10000 × year + 100 × month + day. For 15 March
                                    // 2024 that is 20240315, and the label is "15".
                                    WartoscAtrybutuWymiaru wDzien = new WartoscAtrybutuWymiaru(model, Model.KonwertujNaNazweSQL(tb_RodzajKlasyczny_Dzien.Text), TypWartosci.twLiczba, 10000 * rok + 100 * miesiac + dzien, dzien.ToString());
                                    if (model != null) ListaOperacji.Instance.Operacje.Add(new WartoscAtrybutuWymiaru_Dodaj(new List<SkladnikHierarchii>(new SkladnikHierarchii[]{new SkladnikHierarchii(wRok), new SkladnikHierarchii(wMiesiac), new SkladnikHierarchii(wDzien)})));
                                    // Parent and child links are set by hand in both directions. A
                                    // year is added to listaWartosci only after its whole subtree
                                    // is built.
                                    wMiesiac.WartosciAtrybutuWymiaruPodrzedne.Add(wDzien);
                                    wDzien.WartoscAtrybutuWymiaruNadrzedna = wMiesiac;
                                }
                                wRok.WartosciAtrybutuWymiaruPodrzedne.Add(wMiesiac);
                                wMiesiac.WartoscAtrybutuWymiaruNadrzedna = wRok;
                            }
                            // Only year values go into listaWartosci. Months and days are
                            // reachable through WartosciAtrybutuWymiaruPodrzedne.
                            listaWartosci.Add(wRok);
                        }
                    }
                    break;
                // Same as the classic layout but stops at months: months are clipped to the range
                // in the first and last year, and there are no day values.
                case Wymiar.RodzajWymiaruCzasuEnum.Finansowy:
                    {
                        if (model != null)
                        {
                            AtrybutWymiaru aw = model.ZnajdzAtrybutWymiaruPoNazwieSQL(Model.KonwertujNaNazweSQL(tb_RodzajFinansowy_Miesiac.Text));
                            if (aw != null) model.UsunWartosciAtrybutuWymiaru(aw, null, true);
                            aw = model.ZnajdzAtrybutWymiaruPoNazwieSQL(Model.KonwertujNaNazweSQL(tb_RodzajFinansowy_Rok.Text));
                            if (aw != null) model.UsunWartosciAtrybutuWymiaru(aw, null, true);
                            foreach (IOperacja o in operacjeEdycjiAtrybutow) ListaOperacji.Instance.Operacje.Add(o);
                        }
                        // Year loop identical to the classic layout, from the start year to the
                        // end year inclusive.
                        for (int rok = dtpOd.Value.Year; rok <= dtpDo.Value.Year; rok++)
                        {
                            WartoscAtrybutuWymiaru wRok = new WartoscAtrybutuWymiaru(model, Model.KonwertujNaNazweSQL(tb_RodzajFinansowy_Rok.Text), TypWartosci.twLiczba, rok, rok.ToString());
                            if (model != null) ListaOperacji.Instance.Operacje.Add(new WartoscAtrybutuWymiaru_Dodaj(new List<SkladnikHierarchii>(new SkladnikHierarchii[]{new SkladnikHierarchii(wRok)})));
                            int poczatkowyMiesiac = rok == dtpOd.Value.Year ? dtpOd.Value.Month : 1; int koncowyMiesiac = rok == dtpDo.Value.Year ? dtpDo.Value.Month : 12;
                            for (int miesiac = poczatkowyMiesiac; miesiac <= koncowyMiesiac; miesiac++)
                            {
                                // Month codes and labels follow the classic rule, for example
                                // 202411 for November 2023... for November 2024 the code is
                                // 202411.
                                WartoscAtrybutuWymiaru wMiesiac = new WartoscAtrybutuWymiaru(model, Model.KonwertujNaNazweSQL(tb_RodzajFinansowy_Miesiac.Text), TypWartosci.twTekst, 100 * rok + miesiac, cbWymiarNumeryczny.Checked ? nazwyMiesiecyNumeryczne[miesiac - 1] : nazwyMiesiecy[miesiac - 1], miesiac - 1);
                                if (model != null) ListaOperacji.Instance.Operacje.Add(new WartoscAtrybutuWymiaru_Dodaj(new List<SkladnikHierarchii>(new SkladnikHierarchii[]{new SkladnikHierarchii(wRok), new SkladnikHierarchii(wMiesiac)}),wMiesiac.KolejnoscSortowania));
                                wRok.WartosciAtrybutuWymiaruPodrzedne.Add(wMiesiac);
                                wMiesiac.WartoscAtrybutuWymiaruNadrzedna = wRok;
                            }
                            listaWartosci.Add(wRok);
                        }
                    }
                    break;
                // Year, then quarter, then month. Quarters are clipped in the first and last year,
                // and months are clipped only in the boundary quarters.
                case Wymiar.RodzajWymiaruCzasuEnum.Finansowy2:
                    {
                        if (model != null)
                        {
                            AtrybutWymiaru aw = model.ZnajdzAtrybutWymiaruPoNazwieSQL(Model.KonwertujNaNazweSQL(tb_RodzajFinansowy2_Miesiac.Text));
                            if (aw != null) model.UsunWartosciAtrybutuWymiaru(aw, null, true);
                            aw = model.ZnajdzAtrybutWymiaruPoNazwieSQL(Model.KonwertujNaNazweSQL(tb_RodzajFinansowy2_Kwartal.Text));
                            if (aw != null) model.UsunWartosciAtrybutuWymiaru(aw, null, true);
                            aw = model.ZnajdzAtrybutWymiaruPoNazwieSQL(Model.KonwertujNaNazweSQL(tb_RodzajFinansowy2_Rok.Text));
                            if (aw != null) model.UsunWartosciAtrybutuWymiaru(aw, null, true);
                            foreach (IOperacja o in operacjeEdycjiAtrybutow) ListaOperacji.Instance.Operacje.Add(o);
                        }
                        for (int rok = dtpOd.Value.Year; rok <= dtpDo.Value.Year; rok++)
                        {
                            WartoscAtrybutuWymiaru wRok = new WartoscAtrybutuWymiaru(model, Model.KonwertujNaNazweSQL(tb_RodzajFinansowy2_Rok.Text), TypWartosci.twLiczba, rok, rok.ToString());
                            if (model != null) ListaOperacji.Instance.Operacje.Add(new WartoscAtrybutuWymiaru_Dodaj(new List<SkladnikHierarchii>(new SkladnikHierarchii[]{new SkladnikHierarchii(wRok)})));
                            // The quarter of a month is (month − 1) / 3 + 1 with integer division,
                            // so May gives 4 / 3 + 1 = 2 and December gives 11 / 3 + 1 = 4.
                            int poczatkowyKwartal = rok == dtpOd.Value.Year ? (dtpOd.Value.Month - 1) / 3 + 1 : 1; int koncowyKwartal = rok == dtpDo.Value.Year ? (dtpDo.Value.Month - 1) / 3 + 1 : 4;
                            for (int kwartal = poczatkowyKwartal; kwartal <= koncowyKwartal; kwartal++)
                            {
                                // Quarter code is 100 × year + quarter, so Q2 2024 is 202402. This
                                // constructor call passes no sort-order argument.
                                WartoscAtrybutuWymiaru wKwartal = new WartoscAtrybutuWymiaru(model, Model.KonwertujNaNazweSQL(tb_RodzajFinansowy2_Kwartal.Text), TypWartosci.twTekst, 100 * rok + kwartal, cbWymiarNumeryczny.Checked ? nazwyKwartalowNumeryczne[kwartal - 1] : nazwyKwartalow[kwartal - 1]);
                                if (model != null) ListaOperacji.Instance.Operacje.Add(new WartoscAtrybutuWymiaru_Dodaj(new List<SkladnikHierarchii>(new SkladnikHierarchii[]{new SkladnikHierarchii(wRok), new SkladnikHierarchii(wKwartal)})));
                                // A full quarter spans months 3 × (q − 1) + 1 to 3 × (q − 1) + 3,
                                // so Q2 is months 4–6. Only the starting quarter of the start year
                                // begins at the picker month, and only the ending quarter of the
                                // end year stops there. Example: a start in May 2024 gives 5–6 for
                                // Q2 and 7–9 for Q3.
                                int poczatkowyMiesiac = rok != dtpOd.Value.Year || kwartal != poczatkowyKwartal ? 3 * (kwartal - 1) + 1 : dtpOd.Value.Month; int koncowyMiesiac = rok != dtpDo.Value.Year || kwartal != koncowyKwartal ? 3 * (kwartal - 1) + 3 : dtpDo.Value.Month;
                                for (int miesiac = poczatkowyMiesiac; miesiac <= koncowyMiesiac; miesiac++)
                                {
                                    // Month code here includes the quarter: 10000 × year + 100 ×
                                    // quarter + month, so May 2024 is 20240205. The sort order is
                                    // still month − 1.
                                    WartoscAtrybutuWymiaru wMiesiac = new WartoscAtrybutuWymiaru(model, Model.KonwertujNaNazweSQL(tb_RodzajFinansowy2_Miesiac.Text), TypWartosci.twTekst, 10000 * rok + 100 * kwartal + miesiac, cbWymiarNumeryczny.Checked ? nazwyMiesiecyNumeryczne[miesiac - 1] : nazwyMiesiecy[miesiac - 1], miesiac - 1);
                                    if (model != null) ListaOperacji.Instance.Operacje.Add(new WartoscAtrybutuWymiaru_Dodaj(new List<SkladnikHierarchii>(new SkladnikHierarchii[] { new SkladnikHierarchii(wRok), new SkladnikHierarchii(wKwartal), new SkladnikHierarchii(wMiesiac) }), wMiesiac.KolejnoscSortowania));
                                    wKwartal.WartosciAtrybutuWymiaruPodrzedne.Add(wMiesiac);
                                    wMiesiac.WartoscAtrybutuWymiaruNadrzedna = wKwartal;
                                }
                                wRok.WartosciAtrybutuWymiaruPodrzedne.Add(wKwartal);
                                wKwartal.WartoscAtrybutuWymiaruNadrzedna = wRok;
                            }
                            listaWartosci.Add(wRok);
                        }
                    }
                    break;
                // Year and ISO-style week values. Week numbers come from the current culture's
                // calendar using first-four-day weeks that start on Monday.
                case Wymiar.RodzajWymiaruCzasuEnum.Logistyczny:
                    {
                        if (model != null)
                        {
                            AtrybutWymiaru aw = model.ZnajdzAtrybutWymiaruPoNazwieSQL(Model.KonwertujNaNazweSQL(tb_RodzajLogistyczny_Tydzien.Text));
                            if (aw != null) model.UsunWartosciAtrybutuWymiaru(aw, null, true);
                            aw = model.ZnajdzAtrybutWymiaruPoNazwieSQL(Model.KonwertujNaNazweSQL(tb_RodzajLogistyczny_Rok.Text));
                            if (aw != null) model.UsunWartosciAtrybutuWymiaru(aw, null, true);
                            foreach (IOperacja o in operacjeEdycjiAtrybutow) ListaOperacji.Instance.Operacje.Add(o);
                        }
                        for (int rok = dtpOd.Value.Year; rok <= dtpDo.Value.Year; rok++)
                        {
                            WartoscAtrybutuWymiaru wRok = new WartoscAtrybutuWymiaru(model, Model.KonwertujNaNazweSQL(tb_RodzajLogistyczny_Rok.Text), TypWartosci.twLiczba, rok, rok.ToString());
                            if (model != null) ListaOperacji.Instance.Operacje.Add(new WartoscAtrybutuWymiaru_Dodaj(new List<SkladnikHierarchii>(new SkladnikHierarchii[]{new SkladnikHierarchii(wRok)})));
                            // The week of the start date is computed once, outside any per-year
                            // condition, and used only while rok is the start year.
                            int tydzienOd = System.Globalization.CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(dtpOd.Value, System.Globalization.CalendarWeekRule.FirstFourDayWeek, System.DayOfWeek.Monday);
                            // A January start date that still counts as week 52 or 53 of the
                            // previous year starts at week 1 instead. Years after the start year
                            // begin at week 1. Every year before the end year runs up to week 53,
                            // and the end year stops at the week of the end date.
                            int pierwszyTydzien = rok == dtpOd.Value.Year ? (dtpOd.Value.Month == 1 && tydzienOd >= 52 ? 1 : tydzienOd) : 1; int ostatnieTydzien = rok == dtpDo.Value.Year ? System.Globalization.CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(dtpDo.Value, System.Globalization.CalendarWeekRule.FirstFourDayWeek, System.DayOfWeek.Monday) : 53;
                            for (int tydzien = pierwszyTydzien; tydzien <= ostatnieTydzien; tydzien++)
                            {
                                // Week code is 100 × year + week, so week 7 of 2024 is 202407, and
                                // the label is the week number.
                                WartoscAtrybutuWymiaru wTydzien = new WartoscAtrybutuWymiaru(model, Model.KonwertujNaNazweSQL(tb_RodzajLogistyczny_Tydzien.Text), TypWartosci.twLiczba, 100 * rok + tydzien, tydzien.ToString());
                                if (model != null) ListaOperacji.Instance.Operacje.Add(new WartoscAtrybutuWymiaru_Dodaj(new List<SkladnikHierarchii>(new SkladnikHierarchii[]{new SkladnikHierarchii(wRok), new SkladnikHierarchii(wTydzien)})));
                                wRok.WartosciAtrybutuWymiaruPodrzedne.Add(wTydzien);
                                wTydzien.WartoscAtrybutuWymiaruNadrzedna = wRok;
                            }
                            listaWartosci.Add(wRok);
                        }
                    }
                    break;
                // Four levels: the quarter and month clipping of Finansowy2 plus the day clipping
                // of the classic layout, applied inside each month.
                case Wymiar.RodzajWymiaruCzasuEnum.Sprzedazowy:
                    {
                        if (model != null)
                        {
                            AtrybutWymiaru aw = model.ZnajdzAtrybutWymiaruPoNazwieSQL(Model.KonwertujNaNazweSQL(tb_RodzajSprzedazowy_Dzien.Text));
                            if (aw != null) model.UsunWartosciAtrybutuWymiaru(aw, null, true);
                            aw = model.ZnajdzAtrybutWymiaruPoNazwieSQL(Model.KonwertujNaNazweSQL(tb_RodzajSprzedazowy_Miesiac.Text));
                            if (aw != null) model.UsunWartosciAtrybutuWymiaru(aw, null, true);
                            aw = model.ZnajdzAtrybutWymiaruPoNazwieSQL(Model.KonwertujNaNazweSQL(tb_RodzajSprzedazowy_Kwartal.Text));
                            if (aw != null) model.UsunWartosciAtrybutuWymiaru(aw, null, true);
                            aw = model.ZnajdzAtrybutWymiaruPoNazwieSQL(Model.KonwertujNaNazweSQL(tb_RodzajSprzedazowy_Rok.Text));
                            if (aw != null) model.UsunWartosciAtrybutuWymiaru(aw, null, true);
                            foreach (IOperacja o in operacjeEdycjiAtrybutow) ListaOperacji.Instance.Operacje.Add(o);
                        }
                        for (int rok = dtpOd.Value.Year; rok <= dtpDo.Value.Year; rok++)
                        {
                            WartoscAtrybutuWymiaru wRok = new WartoscAtrybutuWymiaru(model, Model.KonwertujNaNazweSQL(tb_RodzajSprzedazowy_Rok.Text), TypWartosci.twLiczba, rok, rok.ToString());
                            if (model != null) ListaOperacji.Instance.Operacje.Add(new WartoscAtrybutuWymiaru_Dodaj(new List<SkladnikHierarchii>(new SkladnikHierarchii[]{new SkladnikHierarchii(wRok)})));
                            // Same quarter formula as in Finansowy2. For a range of 2024-02-10 to
                            // 2024-08-05, quarters 1–3 are generated.
                            int poczatkowyKwartal = rok == dtpOd.Value.Year ? (dtpOd.Value.Month - 1) / 3 + 1 : 1; int koncowyKwartal = rok == dtpDo.Value.Year ? (dtpDo.Value.Month - 1) / 3 + 1 : 4;
                            for (int kwartal = poczatkowyKwartal; kwartal <= koncowyKwartal; kwartal++)
                            {
                                WartoscAtrybutuWymiaru wKwartal = new WartoscAtrybutuWymiaru(model, Model.KonwertujNaNazweSQL(tb_RodzajSprzedazowy_Kwartal.Text), TypWartosci.twTekst, 100 * rok + kwartal, cbWymiarNumeryczny.Checked ? nazwyKwartalowNumeryczne[kwartal - 1] : nazwyKwartalow[kwartal - 1]);
                                if (model != null) ListaOperacji.Instance.Operacje.Add(new WartoscAtrybutuWymiaru_Dodaj(new List<SkladnikHierarchii>(new SkladnikHierarchii[]{new SkladnikHierarchii(wRok), new SkladnikHierarchii(wKwartal)})));
                                // Same boundary-quarter rule: with that 2024-02-10 start, Q1 gives
                                // months 2–3, Q2 gives 4–6, and Q3 gives 7–8 because August is the
                                // end month.
                                int poczatkowyMiesiac = rok != dtpOd.Value.Year || kwartal != poczatkowyKwartal ? 3 * (kwartal - 1) + 1 : dtpOd.Value.Month; int koncowyMiesiac = rok != dtpDo.Value.Year || kwartal != koncowyKwartal ? 3 * (kwartal - 1) + 3 : dtpDo.Value.Month;
                                for (int miesiac = poczatkowyMiesiac; miesiac <= koncowyMiesiac; miesiac++)
                                {
                                    WartoscAtrybutuWymiaru wMiesiac = new WartoscAtrybutuWymiaru(model, Model.KonwertujNaNazweSQL(tb_RodzajSprzedazowy_Miesiac.Text), TypWartosci.twTekst, 10000 * rok + 100 * kwartal + miesiac, cbWymiarNumeryczny.Checked ? nazwyMiesiecyNumeryczne[miesiac - 1] : nazwyMiesiecy[miesiac - 1], miesiac - 1);
                                    if (model != null) ListaOperacji.Instance.Operacje.Add(new WartoscAtrybutuWymiaru_Dodaj(new List<SkladnikHierarchii>(new SkladnikHierarchii[] { new SkladnikHierarchii(wRok), new SkladnikHierarchii(wKwartal), new SkladnikHierarchii(wMiesiac) }), wMiesiac.KolejnoscSortowania));
                                    // Days are clipped only in the exact start and end months, as
                                    // in the classic layout.
                                    int poczatkowyDzien = rok != dtpOd.Value.Year || miesiac != dtpOd.Value.Month ? 1 : dtpOd.Value.Day; int koncowyDzien = rok != dtpDo.Value.Year || miesiac != dtpDo.Value.Month ? DateTime.DaysInMonth(rok, miesiac) : dtpDo.Value.Day;
                                    for (int dzien = poczatkowyDzien; dzien <= koncowyDzien; dzien++)
                                    {
                                        // Day code is 1000000 × year + 10000 × quarter + 100 ×
                                        // month + day. For 15 May 2024 that is 2024020515. The int
                                        // result stays in range for years up to 2147.
                                        WartoscAtrybutuWymiaru wDzien = new WartoscAtrybutuWymiaru(model, Model.KonwertujNaNazweSQL(tb_RodzajSprzedazowy_Dzien.Text), TypWartosci.twLiczba, 1000000 * rok + 10000 * kwartal + 100 * miesiac + dzien, dzien.ToString());
                                        if (model != null) ListaOperacji.Instance.Operacje.Add(new WartoscAtrybutuWymiaru_Dodaj(new List<SkladnikHierarchii>(new SkladnikHierarchii[]{new SkladnikHierarchii(wRok),new SkladnikHierarchii(wKwartal), new SkladnikHierarchii(wMiesiac), new SkladnikHierarchii(wDzien)})));
                                        wMiesiac.WartosciAtrybutuWymiaruPodrzedne.Add(wDzien);
                                        wDzien.WartoscAtrybutuWymiaruNadrzedna = wMiesiac;
                                    }
                                    wKwartal.WartosciAtrybutuWymiaruPodrzedne.Add(wMiesiac);
                                    wMiesiac.WartoscAtrybutuWymiaruNadrzedna = wKwartal;
                                }
                                wRok.WartosciAtrybutuWymiaruPodrzedne.Add(wKwartal);
                                wKwartal.WartoscAtrybutuWymiaruNadrzedna = wRok;
                            }
                            listaWartosci.Add(wRok);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Queues delete operations for a value and its whole subtree into ListaOperacjiWW.
        /// Children are handled before their parent, so for a year with twelve months each month's
        /// days are queued first, then the month, and the year last.
        /// </summary>
        public void UsunWartosciAtrybutowWymiarowWspolnych(WartoscAtrybutuWymiaru waw)
        {
            // The recursion runs over WartosciAtrybutuWymiaruPodrzedne, the same child lists the
            // generators fill.
            foreach (WartoscAtrybutuWymiaru waw2 in waw.WartosciAtrybutuWymiaruPodrzedne) UsunWartosciAtrybutowWymiarowWspolnych(waw2);
            // Each delete carries the value's hierarchy path as built by
            // SkladnikHierarchii.PrzeksztalcWartoscAtrybutuWymiaruNaListeSkladnikowHierarchii.
            ListaOperacjiWW.Instance.Operacje.Add(new WartoscAtrybutuWymiaru_Usun(SkladnikHierarchii.PrzeksztalcWartoscAtrybutuWymiaruNaListeSkladnikowHierarchii(waw)));
        }

        /// <summary>
        /// Shared-dimension version of the value generator. It queues deletes for every existing
        /// value in listaWartosci, empties that list, queues the caller's edit operations, then
        /// regenerates the values for the current layout and range. Every operation goes to
        /// ListaOperacjiWW and every value is built with a null model.
        /// </summary>
        public void DodajWartosciAtrybutowWymiarowWspolnych(List<IOperacja> operacjeEdycjiAtrybutow, List<WartoscAtrybutuWymiaru> listaWartosci)
        {
            // Deletes are queued from the list's current contents, so this must run before the
            // list is cleared on the next line.
            foreach (WartoscAtrybutuWymiaru waw in listaWartosci) UsunWartosciAtrybutowWymiarowWspolnych(waw);
            // After the clear, the list holds only the years generated below, and the caller's
            // list object is refilled in place.
            listaWartosci.Clear();
            // Edit operations are queued after the deletes and before the adds, the same order as
            // in the model-based generator.
            foreach (IOperacja o in operacjeEdycjiAtrybutow) ListaOperacjiWW.Instance.Operacje.Add(o);
            switch (Rodzaj)
            {
                case Wymiar.RodzajWymiaruCzasuEnum.Klasyczny:
                    {
                        // The loops below use the same clipping and code formulas as
                        // DodajWartosciAtrybutowWymiarow. Only the model argument and the target
                        // operation list differ.
                        for (int rok = dtpOd.Value.Year; rok <= dtpDo.Value.Year; rok++)
                        {
                            // A null model is passed to every value constructed in this method.
                            WartoscAtrybutuWymiaru wRok = new WartoscAtrybutuWymiaru(null, Model.KonwertujNaNazweSQL(tb_RodzajKlasyczny_Rok.Text), TypWartosci.twLiczba, rok, rok.ToString());
                            ListaOperacjiWW.Instance.Operacje.Add(new WartoscAtrybutuWymiaru_Dodaj(new List<SkladnikHierarchii>(new SkladnikHierarchii[] { new SkladnikHierarchii(wRok) })));
                            int poczatkowyMiesiac = rok == dtpOd.Value.Year ? dtpOd.Value.Month : 1; int koncowyMiesiac = rok == dtpDo.Value.Year ? dtpDo.Value.Month : 12;
                            for (int miesiac = poczatkowyMiesiac; miesiac <= koncowyMiesiac; miesiac++)
                            {
                                WartoscAtrybutuWymiaru wMiesiac = new WartoscAtrybutuWymiaru(null, Model.KonwertujNaNazweSQL(tb_RodzajKlasyczny_Miesiac.Text), TypWartosci.twTekst, 100 * rok + miesiac, cbWymiarNumeryczny.Checked ? nazwyMiesiecyNumeryczne[miesiac - 1] : nazwyMiesiecy[miesiac - 1], miesiac - 1);
                                // Here the month add operation receives the month number 1–12 as
                                // its last argument, where the model-based path passes
                                // wMiesiac.KolejnoscSortowania.
                                ListaOperacjiWW.Instance.Operacje.Add(new WartoscAtrybutuWymiaru_Dodaj(new List<SkladnikHierarchii>(new SkladnikHierarchii[] { new SkladnikHierarchii(wRok), new SkladnikHierarchii(wMiesiac) }),miesiac));
                                int poczatkowyDzien = rok != dtpOd.Value.Year || miesiac != dtpOd.Value.Month ? 1 : dtpOd.Value.Day; int koncowyDzien = rok != dtpDo.Value.Year || miesiac != dtpDo.Value.Month ? DateTime.DaysInMonth(rok, miesiac) : dtpDo.Value.Day;
                                for (int dzien = poczatkowyDzien; dzien <= koncowyDzien; dzien++)
                                {
                                    WartoscAtrybutuWymiaru wDzien = new WartoscAtrybutuWymiaru(null, Model.KonwertujNaNazweSQL(tb_RodzajKlasyczny_Dzien.Text), TypWartosci.twLiczba, 10000 * rok + 100 * miesiac + dzien, dzien.ToString());
                                    ListaOperacjiWW.Instance.Operacje.Add(new WartoscAtrybutuWymiaru_Dodaj(new List<SkladnikHierarchii>(new SkladnikHierarchii[] { new SkladnikHierarchii(wRok), new SkladnikHierarchii(wMiesiac), new SkladnikHierarchii(wDzien) })));
                                    wMiesiac.WartosciAtrybutuWymiaruPodrzedne.Add(wDzien);
                                    wDzien.WartoscAtrybutuWymiaruNadrzedna = wMiesiac;
                                }
                                wRok.WartosciAtrybutuWymiaruPodrzedne.Add(wMiesiac);
                                wMiesiac.WartoscAtrybutuWymiaruNadrzedna = wRok;
                            }
                            listaWartosci.Add(wRok);
                        }
                    }
                    break;
                case Wymiar.RodzajWymiaruCzasuEnum.Finansowy:
                    {
                        for (int rok = dtpOd.Value.Year; rok <= dtpDo.Value.Year; rok++)
                        {
                            WartoscAtrybutuWymiaru wRok = new WartoscAtrybutuWymiaru(null, Model.KonwertujNaNazweSQL(tb_RodzajFinansowy_Rok.Text), TypWartosci.twLiczba, rok, rok.ToString());
                            ListaOperacjiWW.Instance.Operacje.Add(new WartoscAtrybutuWymiaru_Dodaj(new List<SkladnikHierarchii>(new SkladnikHierarchii[] { new SkladnikHierarchii(wRok) })));
                            int poczatkowyMiesiac = rok == dtpOd.Value.Year ? dtpOd.Value.Month : 1; int koncowyMiesiac = rok == dtpDo.Value.Year ? dtpDo.Value.Month : 12;
                            for (int miesiac = poczatkowyMiesiac; miesiac <= koncowyMiesiac; miesiac++)
                            {
                                WartoscAtrybutuWymiaru wMiesiac = new WartoscAtrybutuWymiaru(null, Model.KonwertujNaNazweSQL(tb_RodzajFinansowy_Miesiac.Text), TypWartosci.twTekst, 100 * rok + miesiac, cbWymiarNumeryczny.Checked? nazwyMiesiecyNumeryczne[miesiac - 1] : nazwyMiesiecy[miesiac - 1], miesiac - 1);
                                // Same month-number argument as in the classic branch of this
                                // method.
                                ListaOperacjiWW.Instance.Operacje.Add(new WartoscAtrybutuWymiaru_Dodaj(new List<SkladnikHierarchii>(new SkladnikHierarchii[] { new SkladnikHierarchii(wRok), new SkladnikHierarchii(wMiesiac) }),miesiac));
                                wRok.WartosciAtrybutuWymiaruPodrzedne.Add(wMiesiac);
                                wMiesiac.WartoscAtrybutuWymiaruNadrzedna = wRok;
                            }
                            listaWartosci.Add(wRok);
                        }
                    }
                    break;
                case Wymiar.RodzajWymiaruCzasuEnum.Finansowy2:
                    {
                        for (int rok = dtpOd.Value.Year; rok <= dtpDo.Value.Year; rok++)
                        {
                            WartoscAtrybutuWymiaru wRok = new WartoscAtrybutuWymiaru(null, Model.KonwertujNaNazweSQL(tb_RodzajFinansowy2_Rok.Text), TypWartosci.twLiczba, rok, rok.ToString());
                            ListaOperacjiWW.Instance.Operacje.Add(new WartoscAtrybutuWymiaru_Dodaj(new List<SkladnikHierarchii>(new SkladnikHierarchii[] { new SkladnikHierarchii(wRok) })));
                            // Quarter range per year, with the same (month − 1) / 3 + 1 formula as
                            // the model-based Finansowy2 branch.
                            int poczatkowyKwartal = rok == dtpOd.Value.Year ? (dtpOd.Value.Month - 1) / 3 + 1 : 1; int koncowyKwartal = rok == dtpDo.Value.Year ? (dtpDo.Value.Month - 1) / 3 + 1 : 4;
                            for (int kwartal = poczatkowyKwartal; kwartal <= koncowyKwartal; kwartal++)
                            {
                                WartoscAtrybutuWymiaru wKwartal = new WartoscAtrybutuWymiaru(null, Model.KonwertujNaNazweSQL(tb_RodzajFinansowy2_Kwartal.Text), TypWartosci.twTekst, 100 * rok + kwartal, cbWymiarNumeryczny.Checked? nazwyKwartalowNumeryczne[kwartal - 1] : nazwyKwartalow[kwartal - 1]);
                                ListaOperacjiWW.Instance.Operacje.Add(new WartoscAtrybutuWymiaru_Dodaj(new List<SkladnikHierarchii>(new SkladnikHierarchii[] { new SkladnikHierarchii(wRok), new SkladnikHierarchii(wKwartal) })));
                                int poczatkowyMiesiac = rok != dtpOd.Value.Year || kwartal != poczatkowyKwartal ? 3 * (kwartal - 1) + 1 : dtpOd.Value.Month; int koncowyMiesiac = rok != dtpDo.Value.Year || kwartal != koncowyKwartal ? 3 * (kwartal - 1) + 3 : dtpDo.Value.Month;
                                for (int miesiac = poczatkowyMiesiac; miesiac <= koncowyMiesiac; miesiac++)
                                {
                                    WartoscAtrybutuWymiaru wMiesiac = new WartoscAtrybutuWymiaru(null, Model.KonwertujNaNazweSQL(tb_RodzajFinansowy2_Miesiac.Text), TypWartosci.twTekst, 10000 * rok + 100 * kwartal + miesiac, cbWymiarNumeryczny.Checked ? nazwyMiesiecyNumeryczne[miesiac - 1] : nazwyMiesiecy[miesiac - 1], miesiac - 1);
                                    // The month path has three parts (year, quarter, month), and
                                    // the month number goes in as the last argument.
                                    ListaOperacjiWW.Instance.Operacje.Add(new WartoscAtrybutuWymiaru_Dodaj(new List<SkladnikHierarchii>(new SkladnikHierarchii[] { new SkladnikHierarchii(wRok), new SkladnikHierarchii(wKwartal), new SkladnikHierarchii(wMiesiac) }), miesiac));
                                    wKwartal.WartosciAtrybutuWymiaruPodrzedne.Add(wMiesiac);
                                    wMiesiac.WartoscAtrybutuWymiaruNadrzedna = wKwartal;
                                }
                                wRok.WartosciAtrybutuWymiaruPodrzedne.Add(wKwartal);
                                wKwartal.WartoscAtrybutuWymiaruNadrzedna = wRok;
                            }
                            listaWartosci.Add(wRok);
                        }
                    }
                    break;
                case Wymiar.RodzajWymiaruCzasuEnum.Logistyczny:
                    {
                        for (int rok = dtpOd.Value.Year; rok <= dtpDo.Value.Year; rok++)
                        {
                            WartoscAtrybutuWymiaru wRok = new WartoscAtrybutuWymiaru(null, Model.KonwertujNaNazweSQL(tb_RodzajLogistyczny_Rok.Text), TypWartosci.twLiczba, rok, rok.ToString());
                            ListaOperacjiWW.Instance.Operacje.Add(new WartoscAtrybutuWymiaru_Dodaj(new List<SkladnikHierarchii>(new SkladnikHierarchii[] { new SkladnikHierarchii(wRok) })));
                            // Week of the start date under the current culture's calendar, with
                            // first-four-day weeks starting on Monday.
                            int tydzienOd = System.Globalization.CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(dtpOd.Value, System.Globalization.CalendarWeekRule.FirstFourDayWeek, System.DayOfWeek.Monday);
                            // Same week-range rule as the model-based branch: a January start date
                            // in week 52 or 53 starts at week 1, and years before the end year run
                            // up to week 53.
                            int pierwszyTydzien = rok == dtpOd.Value.Year ? (dtpOd.Value.Month == 1 && tydzienOd >= 52 ? 1 : tydzienOd) : 1; int ostatnieTydzien = rok == dtpDo.Value.Year ? System.Globalization.CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(dtpDo.Value, System.Globalization.CalendarWeekRule.FirstFourDayWeek, System.DayOfWeek.Monday) : 53;
                            for (int tydzien = pierwszyTydzien; tydzien <= ostatnieTydzien; tydzien++)
                            {
                                WartoscAtrybutuWymiaru wTydzien = new WartoscAtrybutuWymiaru(null, Model.KonwertujNaNazweSQL(tb_RodzajLogistyczny_Tydzien.Text), TypWartosci.twLiczba, 100 * rok + tydzien, tydzien.ToString());
                                ListaOperacjiWW.Instance.Operacje.Add(new WartoscAtrybutuWymiaru_Dodaj(new List<SkladnikHierarchii>(new SkladnikHierarchii[] { new SkladnikHierarchii(wRok), new SkladnikHierarchii(wTydzien) })));
                                wRok.WartosciAtrybutuWymiaruPodrzedne.Add(wTydzien);
                                wTydzien.WartoscAtrybutuWymiaruNadrzedna = wRok;
                            }
                            listaWartosci.Add(wRok);
                        }
                    }
                    break;
                case Wymiar.RodzajWymiaruCzasuEnum.Sprzedazowy:
                    {
                        // Year, quarter, month and day values for the shared dimension, built with
                        // the Sprzedazowy formulas.
                        for (int rok = dtpOd.Value.Year; rok <= dtpDo.Value.Year; rok++)
                        {
                            WartoscAtrybutuWymiaru wRok = new WartoscAtrybutuWymiaru(null, Model.KonwertujNaNazweSQL(tb_RodzajSprzedazowy_Rok.Text), TypWartosci.twLiczba, rok, rok.ToString());
                            ListaOperacjiWW.Instance.Operacje.Add(new WartoscAtrybutuWymiaru_Dodaj(new List<SkladnikHierarchii>(new SkladnikHierarchii[] { new SkladnikHierarchii(wRok) })));
                            int poczatkowyKwartal = rok == dtpOd.Value.Year ? (dtpOd.Value.Month - 1) / 3 + 1 : 1; int koncowyKwartal = rok == dtpDo.Value.Year ? (dtpDo.Value.Month - 1) / 3 + 1 : 4;
                            for (int kwartal = poczatkowyKwartal; kwartal <= koncowyKwartal; kwartal++)
                            {
                                WartoscAtrybutuWymiaru wKwartal = new WartoscAtrybutuWymiaru(null, Model.KonwertujNaNazweSQL(tb_RodzajSprzedazowy_Kwartal.Text), TypWartosci.twTekst, 100 * rok + kwartal, cbWymiarNumeryczny.Checked ? nazwyKwartalowNumeryczne[kwartal - 1] : nazwyKwartalow[kwartal - 1]);
                                ListaOperacjiWW.Instance.Operacje.Add(new WartoscAtrybutuWymiaru_Dodaj(new List<SkladnikHierarchii>(new SkladnikHierarchii[] { new SkladnikHierarchii(wRok), new SkladnikHierarchii(wKwartal) })));
                                int poczatkowyMiesiac = rok != dtpOd.Value.Year || kwartal != poczatkowyKwartal ? 3 * (kwartal - 1) + 1 : dtpOd.Value.Month; int koncowyMiesiac = rok != dtpDo.Value.Year || kwartal != koncowyKwartal ? 3 * (kwartal - 1) + 3 : dtpDo.Value.Month;
                                for (int miesiac = poczatkowyMiesiac; miesiac <= koncowyMiesiac; miesiac++)
                                {
                                    WartoscAtrybutuWymiaru wMiesiac = new WartoscAtrybutuWymiaru(null, Model.KonwertujNaNazweSQL(tb_RodzajSprzedazowy_Miesiac.Text), TypWartosci.twTekst, 10000 * rok + 100 * kwartal + miesiac, cbWymiarNumeryczny.Checked ? nazwyMiesiecyNumeryczne[miesiac - 1] : nazwyMiesiecy[miesiac - 1], miesiac - 1);
                                    ListaOperacjiWW.Instance.Operacje.Add(new WartoscAtrybutuWymiaru_Dodaj(new List<SkladnikHierarchii>(new SkladnikHierarchii[] { new SkladnikHierarchii(wRok), new SkladnikHierarchii(wKwartal), new SkladnikHierarchii(wMiesiac) }), miesiac));
                                    int poczatkowyDzien = rok != dtpOd.Value.Year || miesiac != dtpOd.Value.Month ? 1 : dtpOd.Value.Day; int koncowyDzien = rok != dtpDo.Value.Year || miesiac != dtpDo.Value.Month ? DateTime.DaysInMonth(rok, miesiac) : dtpDo.Value.Day;
                                    for (int dzien = poczatkowyDzien; dzien <= koncowyDzien; dzien++)
                                    {
                                        // Day code 1000000 × year + 10000 × quarter + 100 × month
                                        // + day, the same as in the model-based branch.
                                        WartoscAtrybutuWymiaru wDzien = new WartoscAtrybutuWymiaru(null, Model.KonwertujNaNazweSQL(tb_RodzajSprzedazowy_Dzien.Text), TypWartosci.twLiczba, 1000000 * rok + 10000 * kwartal + 100 * miesiac + dzien, dzien.ToString());
                                        ListaOperacjiWW.Instance.Operacje.Add(new WartoscAtrybutuWymiaru_Dodaj(new List<SkladnikHierarchii>(new SkladnikHierarchii[] { new SkladnikHierarchii(wRok), new SkladnikHierarchii(wKwartal), new SkladnikHierarchii(wMiesiac), new SkladnikHierarchii(wDzien) })));
                                        wMiesiac.WartosciAtrybutuWymiaruPodrzedne.Add(wDzien);
                                        wDzien.WartoscAtrybutuWymiaruNadrzedna = wMiesiac;
                                    }
                                    wKwartal.WartosciAtrybutuWymiaruPodrzedne.Add(wMiesiac);
                                    wMiesiac.WartoscAtrybutuWymiaruNadrzedna = wKwartal;
                                }
                                wRok.WartosciAtrybutuWymiaruPodrzedne.Add(wKwartal);
                                wKwartal.WartoscAtrybutuWymiaruNadrzedna = wRok;
                            }
                            listaWartosci.Add(wRok);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Enables bDodaj only when the trimmed dimension name is non-blank and each enabled level
        /// box is non-blank. Disabled boxes, which belong to unselected layouts or to a frozen
        /// dialog, are not checked. Each pair reads "disabled or filled".
        /// </summary>
        private void UaktualnijAktywnoscKontrolek(object sender, EventArgs e)
        {
            // With all level boxes disabled, as when the structure is frozen, the whole expression
            // reduces to the name check alone.
            bDodaj.Enabled = tbNazwaWymiaruCzasu.Text.Trim() != "" &&
                (!tb_RodzajKlasyczny_Rok.Enabled || tb_RodzajKlasyczny_Rok.Text.Trim() != "") &&
                (!tb_RodzajKlasyczny_Miesiac.Enabled || tb_RodzajKlasyczny_Miesiac.Text.Trim() != "") &&
                (!tb_RodzajKlasyczny_Dzien.Enabled || tb_RodzajKlasyczny_Dzien.Text.Trim() != "") &&
                (!tb_RodzajFinansowy_Rok.Enabled || tb_RodzajFinansowy_Rok.Text.Trim() != "") &&
                (!tb_RodzajFinansowy_Miesiac.Enabled || tb_RodzajFinansowy_Miesiac.Text.Trim() != "") &&
                (!tb_RodzajFinansowy2_Rok.Enabled || tb_RodzajFinansowy2_Rok.Text.Trim() != "") &&
                (!tb_RodzajFinansowy2_Kwartal.Enabled || tb_RodzajFinansowy2_Kwartal.Text.Trim() != "") &&
                (!tb_RodzajFinansowy2_Miesiac.Enabled || tb_RodzajFinansowy2_Miesiac.Text.Trim() != "") &&
                (!tb_RodzajLogistyczny_Rok.Enabled || tb_RodzajLogistyczny_Rok.Text.Trim() != "") &&
                (!tb_RodzajLogistyczny_Tydzien.Enabled || tb_RodzajLogistyczny_Tydzien.Text.Trim() != "") &&
                (!tb_RodzajSprzedazowy_Rok.Enabled || tb_RodzajSprzedazowy_Rok.Text.Trim() != "") &&
                (!tb_RodzajSprzedazowy_Kwartal.Enabled || tb_RodzajSprzedazowy_Kwartal.Text.Trim() != "") &&
                (!tb_RodzajSprzedazowy_Miesiac.Enabled || tb_RodzajSprzedazowy_Miesiac.Text.Trim() != "") &&
                (!tb_RodzajSprzedazowy_Dzien.Enabled || tb_RodzajSprzedazowy_Dzien.Text.Trim() != "");
        }

        /// <summary>
        /// Returns true and shows an error when the SQL form of a level name is already in the list
        /// of existing attributes. bDodaj_Click then stops before closing.
        /// </summary>
        private bool SprawdzCzyJuzJestAtrybutWymiaruONazwie(string nazwa)
        {
            // Lower-casing here makes the check case-insensitive only if the list entries are
            // lower case too, because List.Contains compares strings exactly.
            string nazwaSQL = Model.KonwertujNaNazweSQL(nazwa).ToLower();
            if (listaIstniejacychAtrybutow.Contains(nazwaSQL))
            {
                // The localized message is a format string, and the name as typed is put in its
                // placeholder.
                Lib.Komunikaty.ShowError(string.Format(Lib.MenadzerJezykow.Instance.GetMsg(this, "WymiarNieunikalny"), nazwa));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Joins the level names with " - " and rejects a result longer than 100 characters. For
        /// example, "Rok - Miesiąc - Dzień" is 21 characters and passes.
        /// </summary>
        private bool SprawdzCzyNazwaHierarchiZbytDluga(List<string> skladniki)
        {
            string hierarchia = "";
            // The separator goes only between parts, so a single name produces no dashes.
            foreach (string skladnik in skladniki) hierarchia += (hierarchia == "" ? "" : " - ") + skladnik;
            // The error is shown here, and the same length test is returned so the caller can
            // stop.
            if (hierarchia.Length > 100) Lib.Komunikaty.ShowError(Lib.MenadzerJezykow.Instance.GetMsg(this, "NazwaHierarchiiWymiaruZbytDluga"));
            return hierarchia.Length > 100;
        }
        
        /// <summary>
        /// Handler for all five radios' CheckedChanged, also called directly by the constructors.
        /// It enables only the level boxes of the checked layout, and only while that radio itself
        /// is enabled.
        /// </summary>
        private void ZmianaRodzaju(object sender, EventArgs e)
        {
            // With the radios disabled by the freeze option, every level box stays disabled even
            // for the checked layout, so level names cannot be edited.
            tb_RodzajKlasyczny_Rok.Enabled = rbKlasyczny.Checked && rbKlasyczny.Enabled;
            tb_RodzajKlasyczny_Miesiac.Enabled = rbKlasyczny.Checked && rbKlasyczny.Enabled;
            tb_RodzajKlasyczny_Dzien.Enabled = rbKlasyczny.Checked && rbKlasyczny.Enabled;
            tb_RodzajFinansowy_Rok.Enabled = rbFinansowy.Checked && rbFinansowy.Enabled;
            tb_RodzajFinansowy_Miesiac.Enabled = rbFinansowy.Checked && rbFinansowy.Enabled;
            tb_RodzajFinansowy2_Rok.Enabled = rbFinansowy2.Checked && rbFinansowy2.Enabled;
            tb_RodzajFinansowy2_Kwartal.Enabled = rbFinansowy2.Checked && rbFinansowy2.Enabled;
            tb_RodzajFinansowy2_Miesiac.Enabled = rbFinansowy2.Checked && rbFinansowy2.Enabled;
            tb_RodzajLogistyczny_Rok.Enabled = rbLogistyczny.Checked && rbLogistyczny.Enabled;
            tb_RodzajLogistyczny_Tydzien.Enabled = rbLogistyczny.Checked && rbLogistyczny.Enabled;
            tb_RodzajSprzedazowy_Rok.Enabled = rbSprzedazowy.Checked && rbSprzedazowy.Enabled;
            tb_RodzajSprzedazowy_Kwartal.Enabled = rbSprzedazowy.Checked && rbSprzedazowy.Enabled;
            tb_RodzajSprzedazowy_Miesiac.Enabled = rbSprzedazowy.Checked && rbSprzedazowy.Enabled;
            tb_RodzajSprzedazowy_Dzien.Enabled = rbSprzedazowy.Checked && rbSprzedazowy.Enabled;
        }

        /// <summary>
        /// Validates the chosen layout in a fixed order: duplicate level names, then total
        /// hierarchy length, then the OLAP validity of the dimension name and each level name. The
        /// first failure returns and leaves the dialog open. Passing all checks sets DialogResult
        /// to OK and closes.
        /// </summary>
        private void bDodaj_Click(object sender, EventArgs e)
        {
            // bDodaj has no designer DialogResult, so the dialog closes with OK only when this
            // method reaches its end.
            switch (Rodzaj)
            {
                case Wymiar.RodzajWymiaruCzasuEnum.Klasyczny:
                    // The || operator stops at the first duplicate, so at most one duplicate error
                    // is shown per click.
                    if (SprawdzCzyJuzJestAtrybutWymiaruONazwie(tb_RodzajKlasyczny_Rok.Text) || SprawdzCzyJuzJestAtrybutWymiaruONazwie(tb_RodzajKlasyczny_Miesiac.Text) || SprawdzCzyJuzJestAtrybutWymiaruONazwie(tb_RodzajKlasyczny_Dzien.Text)) return;
                    // The length check runs only after every level name has passed the duplicate
                    // check.
                    if (SprawdzCzyNazwaHierarchiZbytDluga(new List<string>(new string[]{tb_RodzajKlasyczny_Rok.Text,tb_RodzajKlasyczny_Miesiac.Text,tb_RodzajKlasyczny_Dzien.Text}))) return;
                    // Each Model.CzyNazwaOLAPPoprawna call returns false to stop the click, and
                    // the dimension name is checked before the level names.
                    if (!Model.CzyNazwaOLAPPoprawna(tbNazwaWymiaruCzasu.Text)) return;
                    if (!Model.CzyNazwaOLAPPoprawna(tb_RodzajKlasyczny_Rok.Text)) return;
                    if (!Model.CzyNazwaOLAPPoprawna(tb_RodzajKlasyczny_Miesiac.Text)) return;
                    if (!Model.CzyNazwaOLAPPoprawna(tb_RodzajKlasyczny_Dzien.Text)) return;
                    break;
                case Wymiar.RodzajWymiaruCzasuEnum.Finansowy:
                    if (SprawdzCzyJuzJestAtrybutWymiaruONazwie(tb_RodzajFinansowy_Rok.Text) || SprawdzCzyJuzJestAtrybutWymiaruONazwie(tb_RodzajFinansowy_Miesiac.Text)) return;
                    if (SprawdzCzyNazwaHierarchiZbytDluga(new List<string>(new string[] { tb_RodzajFinansowy_Rok.Text, tb_RodzajFinansowy_Miesiac.Text }))) return;
                    if (!Model.CzyNazwaOLAPPoprawna(tbNazwaWymiaruCzasu.Text)) return;
                    if (!Model.CzyNazwaOLAPPoprawna(tb_RodzajFinansowy_Rok.Text)) return;
                    if (!Model.CzyNazwaOLAPPoprawna(tb_RodzajFinansowy_Miesiac.Text)) return;
                    break;
                case Wymiar.RodzajWymiaruCzasuEnum.Finansowy2:
                    if (SprawdzCzyJuzJestAtrybutWymiaruONazwie(tb_RodzajFinansowy2_Rok.Text) || SprawdzCzyJuzJestAtrybutWymiaruONazwie(tb_RodzajFinansowy2_Kwartal.Text) || SprawdzCzyJuzJestAtrybutWymiaruONazwie(tb_RodzajFinansowy2_Miesiac.Text)) return;
                    if (SprawdzCzyNazwaHierarchiZbytDluga(new List<string>(new string[] { tb_RodzajFinansowy2_Rok.Text, tb_RodzajFinansowy2_Kwartal.Text, tb_RodzajFinansowy2_Miesiac.Text }))) return;
                    if (!Model.CzyNazwaOLAPPoprawna(tbNazwaWymiaruCzasu.Text)) return;
                    if (!Model.CzyNazwaOLAPPoprawna(tb_RodzajFinansowy2_Rok.Text)) return;
                    if (!Model.CzyNazwaOLAPPoprawna(tb_RodzajFinansowy2_Kwartal.Text)) return;
                    if (!Model.CzyNazwaOLAPPoprawna(tb_RodzajFinansowy2_Miesiac.Text)) return;
                    break;
                case Wymiar.RodzajWymiaruCzasuEnum.Logistyczny:
                    if (SprawdzCzyJuzJestAtrybutWymiaruONazwie(tb_RodzajLogistyczny_Rok.Text) || SprawdzCzyJuzJestAtrybutWymiaruONazwie(tb_RodzajLogistyczny_Tydzien.Text)) return;
                    if (SprawdzCzyNazwaHierarchiZbytDluga(new List<string>(new string[] { tb_RodzajLogistyczny_Rok.Text, tb_RodzajLogistyczny_Tydzien.Text }))) return;
                    if (!Model.CzyNazwaOLAPPoprawna(tbNazwaWymiaruCzasu.Text)) return;
                    if (!Model.CzyNazwaOLAPPoprawna(tb_RodzajLogistyczny_Rok.Text)) return;
                    if (!Model.CzyNazwaOLAPPoprawna(tb_RodzajLogistyczny_Tydzien.Text)) return;
                    break;
                case Wymiar.RodzajWymiaruCzasuEnum.Sprzedazowy:
                    if (SprawdzCzyJuzJestAtrybutWymiaruONazwie(tb_RodzajSprzedazowy_Rok.Text) || SprawdzCzyJuzJestAtrybutWymiaruONazwie(tb_RodzajSprzedazowy_Kwartal.Text) || SprawdzCzyJuzJestAtrybutWymiaruONazwie(tb_RodzajSprzedazowy_Miesiac.Text) || SprawdzCzyJuzJestAtrybutWymiaruONazwie(tb_RodzajSprzedazowy_Dzien.Text)) return;
                    if (SprawdzCzyNazwaHierarchiZbytDluga(new List<string>(new string[] { tb_RodzajSprzedazowy_Rok.Text, tb_RodzajSprzedazowy_Kwartal.Text, tb_RodzajSprzedazowy_Miesiac.Text, tb_RodzajSprzedazowy_Dzien.Text }))) return;
                    if (!Model.CzyNazwaOLAPPoprawna(tbNazwaWymiaruCzasu.Text)) return;
                    if (!Model.CzyNazwaOLAPPoprawna(tb_RodzajSprzedazowy_Rok.Text)) return;
                    if (!Model.CzyNazwaOLAPPoprawna(tb_RodzajSprzedazowy_Kwartal.Text)) return;
                    if (!Model.CzyNazwaOLAPPoprawna(tb_RodzajSprzedazowy_Miesiac.Text)) return;
                    if (!Model.CzyNazwaOLAPPoprawna(tb_RodzajSprzedazowy_Dzien.Text)) return;
                    break;
            }
            // Reached only when every check for the layout passed, or when Rodzaj is Brak and the
            // switch did nothing.
            DialogResult = DialogResult.OK; Close();
        }

        /// <summary>
        /// Dialog-scoped language accessor used by the month and quarter name arrays. As a static
        /// field it is ready before any instance field initializer runs.
        /// </summary>
        public static readonly Lib.IManagerJezykow Lang = Lib.MenadzerJezykow.ForDialog(typeof(DodajEdytujWymiarCzasu));
    }
}
