/*
 * Shows, for each combination of dimension attribute values found in the data table, the highest
 * stored version, and lets the user raise the version of the rows they tick. The constructor
 * builds one filter control and one tree column per attribute, walking each configured attribute's
 * hierarchy from top to bottom. OdswierzListeWersji then queries the server and fills the tree
 * with InstancjaWersji nodes that pass the filters. The header check box and the row check boxes
 * keep each other in step, and bPodniesWersje_Click writes new version numbers through model-built
 * queries before reloading the list. Versions are kept as integers and shown either as they are or
 * divided by ten, depending on the model's numbering mode.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using Lib;
using System.Globalization;
using Aga.Controls.Tree;
using Aga.Controls.Tree.NodeControls;
using MireMex.Kontrolki;
using MireMex.Model;
using MireMex.Model.Serwery;
using Serwery;

namespace MireMex.Dialogs
{
    using SerwerDanychMsSQL = MireMex.Model.Serwery.SerwerDanychMsSQL;
    public partial class WersjonowanieGlobalne : Form
    {
        /// <summary>
        /// Source of the attribute definitions, the numbering mode, the data server connection and
        /// the queries that reset and raise versions.
        /// </summary>
        private readonly Model.Model _model;

        /// <summary>
        /// Fixed pixel widths of the first two tree columns; the attribute columns share whatever
        /// width is left.
        /// </summary>
        private const int SzerokoscKolumnyZCheckBoxem = 27;
        private const int SzerokoscKolumnyZWersja = 45;

        /// <summary>
        /// Attributes that already have a column and a filter, in column order; it lets attributes
        /// shared by several hierarchies appear only once.
        /// </summary>
        private readonly List<AtrybutWymiaru> _listaAtrybutowWKolumnach = new List<AtrybutWymiaru>();

        public WersjonowanieGlobalne(Model.Model model)
        {
            this.InitializeComponent();

            this._model = model;
            this.tvListaWersji.ShowLines = false;
            this.tvListaWersji.ShowPlusMinus = false;
            this.tvListaWersji.FullRowSelect = true;

            // Column 0 holds the row check box bound to InstancjaWersji.Selected and column 1 the
            // version text; UstalSzerokoscKolumn relies on these two coming first.
            TreeColumn columnSelected = new TreeColumn("", 10);
            this.tvListaWersji.Columns.Add(columnSelected);
            NodeCheckBox tncSelected = new NodeCheckBox { ParentColumn = columnSelected, DataPropertyName = "Selected" };
            tncSelected.CheckStateChanged += this.tnCheckBox_CheckStateChanged;
            this.tvListaWersji.NodeControls.Add(tncSelected);

            TreeColumn columnVersion = new TreeColumn(MenadzerJezykow.Instance.GetMsg(this, "Wersja"), 10);
            this.tvListaWersji.Columns.Add(columnVersion);
            NodeTextBox columnNodeVersion = new NodeTextBox { ParentColumn = columnVersion, EditEnabled = false, DataPropertyName = "WersjaStr" };
            this.tvListaWersji.NodeControls.Add(columnNodeVersion);

            // Each configured attribute is first climbed to the top of its hierarchy, then every
            // level from there down gets a column, so columns follow parent-to-child order. Levels
            // already added by an earlier hierarchy are skipped, but the walk still continues to
            // their children.
            foreach (string nazwaAtrybutu in model.AtrybutyWymiarowWWersjonowaniuMiar)
            {
                AtrybutWymiaru temp = model.ZnajdzAtrybutWymiaruPoNazwieSQL(nazwaAtrybutu);
                // Unknown names are skipped here, whereas OdswierzListeWersji returns without
                // loading rows when it meets one.
                if (temp == null) continue;
                for (; temp.AtrybutNadrzedny != null; temp = temp.AtrybutNadrzedny) ;

                while (temp != null)
                {
                    if (this._listaAtrybutowWKolumnach.Contains(temp))
                    {
                        temp = temp.AtrybutPodrzedny;
                        continue;
                    }

                    this._listaAtrybutowWKolumnach.Add(temp);

                    // Each filter is added to pFiltry in the same order as its column, which
                    // UstalSzerokoscKolumn needs to line the filters up above their columns.
                    var kontrola = new szWersjonowanieGlobalneFiltr(model, temp);
                    this.pFiltry.Controls.Add(kontrola);
                    // Values are loaded before the handler is attached, so this first load cannot
                    // reach f_OnFilterChanged.
                    kontrola.OdswiezListeWartosci();
                    kontrola.OnFilterChanged += this.f_OnFilterChanged;

                    TreeColumn column = new TreeColumn(temp.Nazwa, 10);
                    this.tvListaWersji.Columns.Add(column);
                    // Virtual mode makes the tree ask tnAtrybut_ValueNeeded for each cell.
                    // DataPropertyName is the attribute's SQL name, which is also the column alias
                    // in the query built by OdswierzListeWersji, so it serves as the key into the
                    // row's values.
                    NodeTextBox columnNode = new NodeTextBox { ParentColumn = column, DataPropertyName = temp.NazwaSQL, EditEnabled = false, VirtualMode = true };
                    columnNode.ValueNeeded += this.tnAtrybut_ValueNeeded;
                    this.tvListaWersji.NodeControls.Add(columnNode);

                    temp = temp.AtrybutPodrzedny;
                }
            }

            // Ustalanie aktywności kontrolek
            UstalAktywnoscKontrolek();
            // Ustalanie szerokości kolumn listy wersji
            UstalSzerokoscKolumn();
            // Odświeżenie listy wersji
            OdswierzListeWersji();
        }

        /// <summary>
        /// Ticks the header check box only when every row is ticked, and also when the list is
        /// empty, since the loop then finds nothing unticked.
        /// </summary>
        private void tnCheckBox_CheckStateChanged(object sender, TreePathEventArgs e)
        {
            bool selected = true;
            TreeModel model = (TreeModel)this.tvListaWersji.Model;
            foreach (InstancjaWersji element in model.Nodes)
                if (!element.Selected)
                {
                    selected = false;
                    break;
                }

            // The header handler is detached while its state is set; otherwise setting Checked
            // would run cbZaznaczWszystkieAtrybuty_CheckedChanged and overwrite every row, so
            // unticking one row would untick them all.
            this.cbZaznaczWszystkieAtrybuty.CheckedChanged -= this.cbZaznaczWszystkieAtrybuty_CheckedChanged;
            this.cbZaznaczWszystkieAtrybuty.Checked = selected;
            this.cbZaznaczWszystkieAtrybuty.CheckedChanged += this.cbZaznaczWszystkieAtrybuty_CheckedChanged;
        }

        /// <summary>
        /// Any filter change rebuilds the list from the server, which also resets row ticks to the
        /// header check box state.
        /// </summary>
        private void f_OnFilterChanged()
        {
            this.OdswierzListeWersji();
        }

        private void tvListaWersji_Resize(object sender, EventArgs e)
        {
            // Ustalanie szerokości kolumn listy wersji
            UstalSzerokoscKolumn();
        }

        /// <summary>
        /// Looks up the column's SQL name in the row's values; when the key is missing the cell is
        /// left without a value.
        /// </summary>
        private void tnAtrybut_ValueNeeded(object sender, NodeControlValueEventArgs e)
        {
            if (sender is NodeTextBox && e.Node.Tag is InstancjaWersji)
            {
                NodeTextBox rzadAktualny = (NodeTextBox)sender;
                InstancjaWersji wersjaAktualna = (InstancjaWersji)e.Node.Tag;

                if (wersjaAktualna.WartosciAtrybutow.ContainsKey(rzadAktualny.DataPropertyName))
                    e.Value = wersjaAktualna.WartosciAtrybutow[rzadAktualny.DataPropertyName];
            }
        }

        private void UstalSzerokoscKolumn()
        {
            // Usable width is the control width less 2 px on each side and 17 px for the vertical
            // scroll bar.
            int iloscpx = this.tvListaWersji.Width - 2 - 2 - 17; // 2 z lewej, 2 z prawej, 17 szerokosc scrollsbar'a
            // Integer division gives each attribute column an equal share, and the pixels it drops
            // go to the version column. Example: width 411 gives 390 usable, 390 - 27 - 45 = 318,
            // and with four attribute columns each gets 79, leaving 2 px, so the version column
            // becomes 47.
            int szerokoscAtrybutow = (iloscpx - SzerokoscKolumnyZCheckBoxem - SzerokoscKolumnyZWersja) / (this.tvListaWersji.Columns.Count - 2);
            int iloscpxAktualnaKolumna = iloscpx - SzerokoscKolumnyZCheckBoxem - SzerokoscKolumnyZWersja - szerokoscAtrybutow * (this.tvListaWersji.Columns.Count - 2);

            int i = 0;
            foreach (TreeColumn column in this.tvListaWersji.Columns)
            {
                if (i == 0) column.Width = SzerokoscKolumnyZCheckBoxem;
                else if (i == 1) column.Width = SzerokoscKolumnyZWersja + iloscpxAktualnaKolumna;
                else column.Width = szerokoscAtrybutow;
                i++;
            }

            // FILTRY SZEROKOSC
            int lewa = 27 + SzerokoscKolumnyZWersja + iloscpxAktualnaKolumna + 2;
            // Filters start after the check box width (written as the literal 27), the widened
            // version column and 2 px. Each is inset 1 px and made 3 px narrower than its column,
            // then the start moves one attribute width right. The header check box in pFiltry is
            // passed over by the type test.
            foreach (Control control in this.pFiltry.Controls)
                if (control is szWersjonowanieGlobalneFiltr)
                {
                    control.Top = 0;
                    control.Left = lewa + 1;
                    control.Width = szerokoscAtrybutow - 3;
                    lewa = lewa + szerokoscAtrybutow;
                }
        }

        #region CLASS InstancjaWersji

        /// <summary>
        /// One tree row: a distinct combination of attribute values with the maximum version found
        /// for it.
        /// </summary>
        private class InstancjaWersji : Aga.Controls.Tree.Node
        {
            private bool _selected;
            /// <summary>
            /// Raw integer version; in tenths mode 23 stands for 2.3.
            /// </summary>
            private int _wersja;
            private string _wersjaStr;
            private Dictionary<string, string> _wartosciAtrybutow;

            public bool Selected { get { return this._selected; } set { this._selected = value; } }
            public int Wersja { get { return this._wersja; } set { this._wersja = value; } }
            public string WersjaStr { private get { return _wersjaStr; } set { this._wersjaStr = value; } }
            /// <summary>
            /// Keys are the query's column names, that is each attribute's SQL name plus "wersja";
            /// the same dictionary is passed to the model when building the update queries.
            /// </summary>
            public Dictionary<string, string> WartosciAtrybutow { get { return this._wartosciAtrybutow; } private set { this._wartosciAtrybutow = value; } }

            public InstancjaWersji(int wersja, string wersjaStr, Dictionary<string, string> wartosciAtrybutow)
            {
                this.Selected = false;
                this.Wersja = wersja;
                this.WersjaStr = wersjaStr;
                this.WartosciAtrybutow = wartosciAtrybutow;
            }
        }

        #endregion

        /// <summary>
        /// Rebuilds the tree from the server: one grouped query returns the maximum version per
        /// attribute combination, rows are filtered in memory, and the new model replaces the old
        /// one, so earlier row ticks are lost.
        /// </summary>
        private void OdswierzListeWersji()
        {
            TreeModel model = new TreeModel();

            // Uses an open connection or opens one; if neither works the empty model is still
            // assigned, so the list is cleared without a message.
            if (this._model.SerwerDanych.Polaczony(this._model.NazwaSQLBazy) || this._model.SerwerDanych.Polacz(this._model.NazwaSQLBazy))
            {
                string poleZWersja = "max([_wersja]) as wersja";
                string poleZWersjaGroupBy = "";
                string poleOrderBy = "";
                string tabela = "[_dane] d";

                List<AtrybutWymiaru> atrybutyPrzetworzone = new List<AtrybutWymiaru>();
                int joinSeq = 0;
                foreach (string nazwaAtrybutu in this._model.AtrybutyWymiarowWWersjonowaniuMiar)
                {
                    AtrybutWymiaru temp = this._model.ZnajdzAtrybutWymiaruPoNazwieSQL(nazwaAtrybutu);
                    // A name that cannot be resolved ends the method here, before the tree model
                    // is assigned, so the previous list stays visible.
                    if (temp == null) return;

                    // Each hierarchy is joined from its leaf upward, since the data table holds
                    // the leaf key and each level holds its parent's key. A chain whose leaf was
                    // already processed is skipped.
                    temp = temp.Leaf;
                    if (atrybutyPrzetworzone.Contains(temp)) continue;

                    joinSeq++;
                    string poleOrderByTemp = "";
                    int seqAtrybutu = 0;
                    for (; temp != null; temp = temp.AtrybutNadrzedny)
                    {
                        seqAtrybutu++;
                        // Aliases are a<hierarchy>_<level>; level 1 joins to d and each later
                        // level to the alias before it. Example: for leaf C with parents B and A,
                        // the joins are d to a1_1 (C), a1_1 to a1_2 (B) and a1_2 to a1_3 (A).
                        string joinedTableShort = "a" + joinSeq + "_" + seqAtrybutu;
                        string joinedLastTableShort = seqAtrybutu == 1 ? "d" : "a" + joinSeq + "_" + (seqAtrybutu - 1);

                        poleZWersja = poleZWersja + ", " + joinedTableShort + ".wartosc as " + temp.NazwaSQL;
                        // SQL Server gets a flat join list; for other servers every join is
                        // wrapped in parentheses, nesting the previous joins inside.
                        if (this._model.SerwerDanych is SerwerDanychMsSQL)
                            tabela = tabela + " inner join [" + temp.NazwaSQL + "] " + joinedTableShort
                                + " on " + joinedLastTableShort + ".[_" + temp.NazwaSQL + "_id] = " + joinedTableShort + ".id";
                        else
                            tabela = "(" + tabela + " inner join [" + temp.NazwaSQL + "] " + joinedTableShort
                                + " on " + joinedLastTableShort + ".[_" + temp.NazwaSQL + "_id] = " + joinedTableShort + ".id)";
                       
                        poleZWersjaGroupBy = poleZWersjaGroupBy + (poleZWersjaGroupBy == "" ? "" : ", ") + joinedTableShort + ".wartosc";
                        // Prepending reverses the chain, so for the example above the order is
                        // a1_3, a1_2, a1_1, top level first; hierarchies then follow one after
                        // another in configured order.
                        poleOrderByTemp = joinedTableShort + ".wartosc" + (poleOrderByTemp == "" ? "" : ", ") + poleOrderByTemp;
                        atrybutyPrzetworzone.Add(temp);
                    }
                    poleOrderBy = poleOrderBy + (poleOrderBy == "" ? "" : ", ") + poleOrderByTemp;
                }

                string zapytanie = "select " + poleZWersja + " from " + tabela + " group by " + poleZWersjaGroupBy + " order by " + poleOrderBy;
                
                DataSet wyniki = this._model.SerwerDanych.ExecuteQuery(zapytanie);

                int najwyzszaWersja = 0;

                // Only a single result table with at least one row is read; anything else,
                // including a null result, produces the no-data warning.
                if (wyniki != null && wyniki.Tables.Count == 1 && wyniki.Tables[0].Rows.Count > 0)
                {
                    bool wyswietlnoCokolwek = false;
                    foreach (DataRow row in wyniki.Tables[0].Rows)
                    {
                        Dictionary<string, string> wartosciAtrybutow = new Dictionary<string, string>();

                        // Every result column, including "wersja", becomes a string entry keyed by
                        // column name.
                        foreach (DataColumn column in wyniki.Tables[0].Columns) wartosciAtrybutow.Add(column.ColumnName, Conv.ToString(row[column.ColumnName]));

                        bool wyswietlacMimoWszystkoZcFiltrem = true;
                        // A row is kept only if, for each filter whose attribute is in the row and
                        // whose value list is not null, the row's value equals one of those
                        // values; a null list leaves that attribute unrestricted.
                        foreach (Control control in this.pFiltry.Controls)
                            if (control is szWersjonowanieGlobalneFiltr)
                            {
                                var filtr = (szWersjonowanieGlobalneFiltr)control;

                                if (!wartosciAtrybutow.ContainsKey(filtr.AtrybutWymiaru.NazwaSQL)) continue;
                                if (filtr.WartosciAtrybutuWymiaru != null)
                                {
                                    bool znalazlo = false;
                                    string biezacy = wartosciAtrybutow[filtr.AtrybutWymiaru.NazwaSQL];
                                    foreach (WartoscAtrybutuWymiaru item in filtr.WartosciAtrybutuWymiaru)
                                        if (item.Wartosc == biezacy)
                                        {
                                            znalazlo = true;
                                            break;
                                        }
                                    if (!znalazlo)
                                    {
                                        wyswietlacMimoWszystkoZcFiltrem = false;
                                        break;
                                    }
                                }
                            }

                        if (wyswietlacMimoWszystkoZcFiltrem)
                        {
                            wyswietlnoCokolwek = true;
                            int wersja = Conv.ToInt32(row["wersja"]);
                            // In tenths mode the stored integer is divided by ten and any comma
                            // from the culture's decimal separator becomes a dot, so 23 shows as
                            // "2.3".
                            string wersjaStr = this._model.RodzajNumerowaniaWersjonowaniaMiar == RodzajNumerowaniaWersjonowaniaMiar.LiczbyNaturalne ? wersja.ToString(CultureInfo.InvariantCulture) : Conv.ToString(Math.Round(wersja / 10.0, 1)).Replace(",", ".");
                            // New rows take their tick from the header check box, so with it
                            // ticked all reloaded rows stay ticked.
                            model.Nodes.Add(new InstancjaWersji(wersja, wersjaStr, wartosciAtrybutow) { Selected = this.cbZaznaczWszystkieAtrybuty.Checked });
                            // The text box ends up holding the display string of the highest
                            // version among the rows shown; since the tracker starts at 0, it is
                            // not changed when no shown version is above 0.
                            if (najwyzszaWersja < wersja)
                            {
                                this.tbNumerWersji.Text = wersjaStr;
                                najwyzszaWersja = wersja;
                            }
                        }
                    }

                    if (!wyswietlnoCokolwek)
                        Komunikaty.ShowWarning(MenadzerJezykow.Instance.GetMsg(this, "KomunikatNieZnalezionoDanych"));
                }
                else
                {
                    Komunikaty.ShowWarning(MenadzerJezykow.Instance.GetMsg(this, "KomunikatNieZnalezionoDanych"));
                }
                this._model.SerwerDanych.Rozlacz();
            }

            this.tvListaWersji.Model = model;
           
        }

        /// <summary>
        /// The version number box is editable only when a specific version is to be set.
        /// </summary>
        private void UstalAktywnoscKontrolek()
        {
            this.tbNumerWersji.Enabled = this.rbTaSamaWersja.Checked;
        }

        /// <summary>
        /// Closes with DialogResult.OK whether or not any versions were changed.
        /// </summary>
        private void bAnuluj_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// For each ticked row whose target is above its current version, runs the model's reset
        /// query and then its raise query, updates the row, and afterwards reloads the whole list.
        /// </summary>
        private void bPodniesWersje_Click(object sender, EventArgs e)
        {
            int nowaWersja = int.MinValue;
            // In natural numbers mode dots and commas are stripped before conversion, so "1.000"
            // is read as 1000.
            if (this.rbTaSamaWersja.Checked)
            {
                // In tenths mode the text is read as a decimal and scaled, so "2.3" becomes 23 and
                // "2" becomes 20, the tenths form used when storing.
                // Int32.MinValue is treated as an entry that could not be parsed.
                if (this._model.RodzajNumerowaniaWersjonowaniaMiar == RodzajNumerowaniaWersjonowaniaMiar.LiczbyNaturalne)
                    nowaWersja = Conv.ToInt32(this.tbNumerWersji.Text.Replace(".", "").Replace(",", ""));
                else
                {
                    double wartosc;
                    if (double.TryParse(this.tbNumerWersji.Text.Replace(",", "."), NumberStyles.Float, CultureInfo.InvariantCulture, out wartosc))
                        nowaWersja = (int)Math.Round(wartosc * 10);
                }
                if (nowaWersja == Int32.MinValue)
                {
                    Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "KomunikatNrWersjiNiepoprawnaWartosc"), null);
                    return;
                }
            }

            if (this._model.SerwerDanych.Polaczony(this._model.NazwaSQLBazy) || this._model.SerwerDanych.Polacz(this._model.NazwaSQLBazy))
            {
                TreeModel model = (TreeModel)this.tvListaWersji.Model;

                foreach (InstancjaWersji instancjaWersji in model.Nodes)
                    if (instancjaWersji.Selected)
                    {
                        // In one-higher mode the target is worked out per row, so rows at versions
                        // 3 and 7 become 4 and 8.
                        if (this.rbJednaWersjaWyzej.Checked) nowaWersja = instancjaWersji.Wersja + 1;
                        // A target not above the row's current version skips the row without a
                        // message; with a fixed target of 5, rows already at 5 or 6 are left as
                        // they are.
                        if (nowaWersja > instancjaWersji.Wersja)
                        {
                            // The reset query runs before the raise query for the same attribute
                            // values; both get the row's value dictionary, and the raise query
                            // also gets the old version.
                            string zapytanieResetujace = this._model.UtworzZapytanieResetujaceAktualnaWersje(instancjaWersji.WartosciAtrybutow);
                            this._model.SerwerDanych.ExecuteNonQuery(zapytanieResetujace);
                            string zapytanieNumerujace = this._model.UtworzZapytaniePodniesNumerWersji(instancjaWersji.WartosciAtrybutow, nowaWersja, instancjaWersji.Wersja);
                            this._model.SerwerDanych.ExecuteNonQuery(zapytanieNumerujace);
                            instancjaWersji.Wersja = nowaWersja;
                            instancjaWersji.WersjaStr = this._model.RodzajNumerowaniaWersjonowaniaMiar == RodzajNumerowaniaWersjonowaniaMiar.LiczbyNaturalne ? (nowaWersja).ToString(CultureInfo.InvariantCulture) : Conv.ToString(Math.Round(nowaWersja / 10.0, 1)).Replace(",", ".");
                        }
                    }
                this._model.SerwerDanych.Rozlacz();
                // Redraws the updated row texts at once; the reload below then replaces them with
                // fresh server data.
                this.tvListaWersji.Refresh();
            }
            else Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "KomunikatNieUdaloSieNawiazacPolaczenia"), null);

            // Runs even when connecting failed, so the list is reloaded, with a new connection
            // attempt, in both cases.
            this.OdswierzListeWersji();
        }

        /// <summary>
        /// Copies the header state to every row and redraws so the row check boxes show it.
        /// </summary>
        private void cbZaznaczWszystkieAtrybuty_CheckedChanged(object sender, EventArgs e)
        {
            TreeModel model = (TreeModel)this.tvListaWersji.Model;
            foreach (object item in model.Nodes) ((InstancjaWersji)item).Selected = this.cbZaznaczWszystkieAtrybuty.Checked;
            this.tvListaWersji.Refresh();
        }

        /// <summary>
        /// Both radio handlers only recompute whether the version box is enabled; switching the
        /// option raises both.
        /// </summary>
        private void rbJednaWersjaWyzej_CheckedChanged(object sender, EventArgs e)
        {
            UstalAktywnoscKontrolek();
        }

        private void rbTaSamaWersja_CheckedChanged(object sender, EventArgs e)
        {
            UstalAktywnoscKontrolek();
        }
    }
}
