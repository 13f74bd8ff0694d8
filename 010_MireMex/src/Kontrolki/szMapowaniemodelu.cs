/*
 * Maps a business model onto cells of an Excel workbook. The user drags dimension attributes from
 * a tree onto a horizontal and a vertical pivot panel. The panels become a grid with merged
 * headers, where each data cell stands for one combination of measure, business-model object and
 * attribute values. OdczytajDaneSkoroszytu loads the saved mapping chosen in the combo box and
 * rebuilds both panels; PivotPanel_ItemsReorganized regenerates the grid from the panels;
 * BindujMapowania writes the Excel addresses of existing mappings back into grid cells. The
 * mapping buttons check the Excel selection against the grid selection, append Mapowanie objects
 * to model.ListaMapowan and colour the Excel cells, recording each cell's old colour per workbook
 * so ZresetujKolory can restore it. Init must run first, because every other method reads model
 * and drzewoWymiarow.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using Aga.Controls.Tree;
using Aga.Controls.Tree.NodeControls;

using Lib;
using Lib.LogObjects;
using ExcelConnector;
using System.Linq;
using MireMex.Kontrolki;

using MireMex.Managers;
using MireMex.Model;
using MireMex.Model.Struktura;
using MireMex.Model.Struktura.Wymiary;
using MireMex.Model.Struktura.Miary;
using MireMex.Model.Struktura.ModelBiznesowy;
using MireMex.Model.DaneSkoroszytu;

using Serwery;

namespace MireMex.Kontrolki
{
    /// <summary>
    /// Kontrolka do obsługi mapowania modelu na skoroszyt Excela.
    /// Prezentuje wymiary modelu oraz umożliwia na przenoszenie tych wymiarów na kontrkę tabeli przestawnej.
    /// 
    /// Kontrolka szMapowanieModelu jest częścią wykorzystywaną do konfiguracji modelu.
    /// </summary>
    public partial class szMapowanieModelu : UserControl
    {
        /// <summary>
        /// Set to true only at the end of a successful Init. If Init throws, it stays false.
        /// </summary>
        private bool initialized = false;

        /// <summary>
        /// Signature of the OnModified event, which receives the new value of the Modified flag.
        /// </summary>
        public delegate void OnModifiedDelegate(bool modified);
        /// <summary>
        /// Raised from the Modified setter on every assignment, including one that repeats the
        /// current value.
        /// </summary>
        public event OnModifiedDelegate OnModified;

        /// <summary>
        /// Model whose mapping lists this control edits in place. It is assigned in Init and read
        /// by nearly every handler.
        /// </summary>
        private Model.Model model;
        /// <summary>
        /// Tree built from the horizontal panel by PivotPanel_ItemsReorganized. The Idx of each
        /// node is the first grid column it spans, written by GenerateColumns.
        /// </summary>
        private Tree treeHorizontal;
        /// <summary>
        /// Tree built from the vertical panel. The Idx of each node is the first grid row it spans,
        /// written by GenerateRows.
        /// </summary>
        private Tree treeVertical;
        /// <summary>
        /// Saved mapping entry that is currently selected in cbListaMapowan. It is null for the
        /// entry at index 0, which stands for a mapping not yet saved.
        /// </summary>
        private ZmapowanyMireMex zmapowanyMireMex;
        /// <summary>
        /// Workbook whose stored data is read and written. It is set by OdczytajDaneSkoroszytu and
        /// passed again by OdswiezDaneSkoroszytu.
        /// </summary>
        private object workbook;
        /// <summary>
        /// Tree model of dimensions shown in tvWymiary. Its nodes are reset whenever workbook data
        /// is reloaded.
        /// </summary>
        private TreeModel drzewoWymiarow;

        /// <summary>
        /// Etykieta na której wyświetlana jest ilość zaznaczonych komórek na Excelu.
        /// </summary>
        public Label LExcelRozmiarZaznaczenia
        {
            get { return lExcelRozmiarZaznaczenia; }
            set { lExcelRozmiarZaznaczenia = value; }
        }
        /// <summary>
        /// Obrazek na którym wyświetlana jest informacja o zgodności zaznaczenia Excela z zaznaczeniem modelu.
        /// </summary>
        public PictureBox PBZaznaczenie
        {
            get { return pbZaznaczenie; }
            set { pbZaznaczenie = value; }
        }

        /// <summary>
        /// Tabela przestawna na której odwzorowane są mapowania
        /// </summary>
        public szStringGrid SGMapowanie
        {
            get { return sgMapowanie; }
            set { sgMapowanie = value; }
        }

        public bool Initialized
        {
            get { return initialized; }
        }

        private bool modified = false;
        /// <summary>
        /// Read by cbListaMapowan_SelectedIndexChanged to decide whether to offer saving. A few
        /// places assign the backing field directly so that OnModified is not raised.
        /// </summary>
        public bool Modified
        {
            get
            {
                return modified;
            }
            set
            {
                // The field is stored before the event fires, so handlers that read Modified see
                // the new value.
                this.modified = value;
                if (OnModified != null) OnModified(this.modified);
            }
        }

        /// <summary>
        /// Language manager bound to this control type. Because it is static, the nested
        /// PozycjaMapowania class can use it in ToString without holding a reference to the
        /// control.
        /// </summary>
        public static readonly Lib.IManagerJezykow Lang = Lib.MenadzerJezykow.ForControl(typeof(MireMex.Kontrolki.szMapowanieModelu));

        /// <summary>
        /// Słownik poprzednich kolorów komórek.
        /// </summary>
        private Dictionary<String, Dictionary<String, int>> poprzednieKoloryKomorek = new Dictionary<string, Dictionary<string, int>>();

        /// <summary>
        /// Constructor: creates the designer controls and then applies translations. The order
        /// matters, because the translation step needs the controls to exist.
        /// </summary>
        public szMapowanieModelu()
        {
            InitializeComponent();
            MenadzerJezykow.Instance.ApplyForControl(this);

            // Replaces the designer's fixed column headers with translated messages looked up by
            // key.
            this.treeColumn1.Header = MenadzerJezykow.Instance.GetMsg(this, "KolumnaNazwa");
            this.treeColumn2.Header = MenadzerJezykow.Instance.GetMsg(this, "KolumnaTypWartosci");
            this.treeColumn3.Header = MenadzerJezykow.Instance.GetMsg(this, "KolumnaMapowanie");
        }

        /// <summary>
        /// Inicjuje kontrolkę szMapowanieModelu oraz przekazywane są jej wszystkie zależności.
        /// </summary>
        /// <param name="_model">Model na podstawie którego prezentowane są wymiary w kontolkach</param>
        /// <param name="_drzewoWymiarow">Model drzewa który prezentuje wymiary modelu</param>
        /// <param name="_workbook">Instancja skoroszytu najaktywniejszego arkusza</param>
        public void Init(Model.Model _model, TreeModel _drzewoWymiarow, object _workbook)
        {
            // Restores any colours this control painted earlier in the active workbook, before a
            // new model or tree is bound.
            ZresetujKolory();

            // The three test buttons follow one configuration flag, so they are all shown or all
            // hidden together.
            bA.Visible = MenadzerKonfiguracji.Instance.Consts.Debug_PokazPrzyciskiTestowania;
            bW.Visible = MenadzerKonfiguracji.Instance.Consts.Debug_PokazPrzyciskiTestowania;
            bK.Visible = MenadzerKonfiguracji.Instance.Consts.Debug_PokazPrzyciskiTestowania;

            // The tree is bound outside the try block, so drzewoWymiarow is already set when
            // OdczytajDaneSkoroszytu resets its nodes further down.
            drzewoWymiarow = _drzewoWymiarow;
            tvWymiary.Model = _drzewoWymiarow;
            // Expands every node so the full attribute hierarchy is visible straight away.
            tvWymiary.ExpandAll();

            // Any exception thrown by the steps below is logged and shown to the user. In that
            // case initialized stays false and Modified is not reset.
            try
            {
                model = _model;
                // The condition is true when the model has no measure versioning, or has only
                // global versioning. In both cases the per-mapping version section is hidden.
                if (!model.PosiadaWersjonowanieMiar || (model.PosiadaWersjonowanieMiar && model.RodzajWersjonowaniaMiar == RodzajWersjonowaniaMiar.WersjonowanieGlobalne))
                {
                    lnWersja.Visible = false;
                    lWersja.Visible = false;
                    lWersjaAdresMapowanejKomorki.Visible = false;
                    tbWersjaAdresMapowanejKomorki.Visible = false;
                    bWersjaMapuj.Visible = false;
                    bWersjaWyczysc.Visible = false;

                    // The offset between the version button row and the dimension button row is
                    // computed before bWymiarMapuj.Top changes below. With the designer values 187
                    // and 142, the test buttons move down 45 and the tree grows by 45.
                    bK.Top += bWersjaMapuj.Top - bWymiarMapuj.Top;
                    bW.Top += bWersjaMapuj.Top - bWymiarMapuj.Top;
                    bA.Top += bWersjaMapuj.Top - bWymiarMapuj.Top;

                    // If the next two lines ran first, the offset would be zero and the tree would
                    // not grow into the space freed by the version section.
                    tvWymiary.Height += bWersjaMapuj.Top - bWymiarMapuj.Top;
                    bWymiarMapuj.Top = bWersjaMapuj.Top;
                    bWymiarWyczysc.Top = bWersjaWyczysc.Top;
                }

                // Both panels need the model before OdczytajDaneSkoroszytu adds elements to them.
                szPivotPanelVertical.Model = _model;
                szPivotPanelHorizontal.Model = _model;

                // Passing true also rebuilds the combo box of saved mappings and selects the first
                // saved one, if any exists.
                OdczytajDaneSkoroszytu(_workbook, true);
                // Changing Checked from false raises cbOznaczKolorem_CheckedChanged, which
                // repaints the mapped cells. On a later Init the box is already checked, so no
                // event fires.
                cbOznaczKolorem.Checked = true;
                initialized = true;
                // Marks the freshly loaded state as unmodified and notifies listeners through
                // OnModified.
                this.Modified = false;
            }
            catch (Exception ex)
            {
                Log.Add(this.GetType(), Kategoria.Error, MenadzerJezykow.Instance.GetMsg(this,"BladInicjowaniaOkna"), ex);
                Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "BladInicjowaniaOkna"), ex);
            }
        }

        /// <summary>
        /// Restores the original background colours of every cell this control painted in the
        /// active workbook.
        /// </summary>
        public void Deactivate()
        {
            ZresetujKolory();
        }

        /// <summary>
        /// Writes the Excel address of each saved mapping into its grid cell. For each mapping, it
        /// descends treeHorizontal and then treeVertical one level at a time. A measure level is
        /// matched by name, a model level by business object, and a dimension level by attribute
        /// value. The walk stops at a leaf or on the first failed match. Grid Idx values and merge
        /// flags must already exist, so this runs only after GenerateColumns and GenerateRows.
        /// </summary>
        private void BindujMapowania()
        {
            if (model.ListaMapowan == null) return;
            // Counts dimension elements on both panels. With one on the horizontal panel and two
            // on the vertical one, the count is 3, and any mapping holding another number of
            // attribute values is skipped.
            int iloscSekcji = 0;
            foreach (szPivotPanelElement elem in szPivotPanelHorizontal.Controls) if (elem.IsWymiarNode) iloscSekcji++;
            foreach (szPivotPanelElement elem in szPivotPanelVertical.Controls) if (elem.IsWymiarNode) iloscSekcji++;

            foreach (Mapowanie mapowanie in model.ListaMapowan)
            {
                if (mapowanie.WartosciAtrybutowWymiarow.Count != iloscSekcji) continue;

                // Skips a mapping that has no measure. When a business model is in use, it also
                // skips a mapping with no object, or whose object has sub-objects.
                if (mapowanie.Miara == null) continue;
                if (!model.ModelBiznesowyNiewykorzystywany && mapowanie.ModelBiznesowyObiekt == null) continue;
                if (!model.ModelBiznesowyNiewykorzystywany && mapowanie.ModelBiznesowyObiekt.ObiektyPodrzedne.Count > 0) continue;

                // Counts dimension levels matched in both walks. Grid cells are filled only when
                // this equals the mapping's attribute count.
                int znidentyfikowaneKomorki = 0;

                int poziomySzukanyIndeksNode = -1, pionowySzukanyIndeksNode = -1;

                // Header row depth reached in the horizontal walk. It is the row index used when
                // checking merged header cells.
                int poziomyIndeksEtykiety = 0;
                Tree pNode = treeHorizontal;
                while (pNode != null && pNode.Nodes.Count > 0)
                {
                    // Every child at one level comes from the same panel element, so the first
                    // child's Tag identifies what kind of level this is.
                    szPivotPanelElement elem = (szPivotPanelElement)pNode.Nodes[0].Tag;
                    if (elem.IsMiara)
                    {
                        bool znalezionoElement = false;
                        // A measure level is matched by comparing node text with the measure name.
                        // If nothing matches, pNode becomes null, which ends the walk.
                        foreach (Tree n in pNode.Nodes) if (n.Text == mapowanie.Miara.Nazwa) { pNode = n; znalezionoElement = true; break; }
                        if (!znalezionoElement) pNode = null;

                        poziomyIndeksEtykiety++;
                    }
                    else if (elem.IsModel)
                    {
                        // When the business model is unused, this level has a single node, which
                        // is taken without comparing anything.
                        if (model.ModelBiznesowyNiewykorzystywany)
                        {
                            pNode = (Tree)pNode.Nodes[0];
                        }
                        else
                        {
                            bool znalezionoElement = false;
                            foreach (Tree n in pNode.Nodes) if (n.ModelBiznesowyObiekt.Equals(mapowanie.ModelBiznesowyObiekt)) { pNode = n; znalezionoElement = true; break; }
                            if (!znalezionoElement) pNode = null;
                        }

                        poziomyIndeksEtykiety++;
                    }
                    else
                    {
                        #region wymiary
                        try
                        {
                            if (elem.IsWymiarNode)
                            {
                                // Looks up this level's attribute among the mapping's keys. If
                                // several keys are equal, the last one wins.
                                string wartoscAtrybutu = null;
                                foreach (AtrybutWymiaru ea in mapowanie.WartosciAtrybutowWymiarow.Keys)
                                {
                                    AtrybutWymiaru aw = ea;
                                    if (elem.AsAtrybutWymiaru.Equals(aw)) wartoscAtrybutu = mapowanie.WartosciAtrybutowWymiarow[aw];
                                }
                                // A leading "=" is removed so that a stored value compares equal
                                // to the plain text held by the node.
                                if (wartoscAtrybutu.StartsWith("=")) wartoscAtrybutu = wartoscAtrybutu.Substring(1);


                                bool znalezionoElement = false;
                                foreach (Tree n in pNode.Nodes)
                                {
                                    // Only a node whose header cell starts a merged block is
                                    // considered. The horizontal header is indexed as [column Idx,
                                    // header row].
                                    if (!sgMapowanie.Cells[n.Idx, poziomyIndeksEtykiety].MergeStart) continue;
                                    if (n.Value == wartoscAtrybutu) { pNode = n; znalezionoElement = true; znidentyfikowaneKomorki++; break; }
                                }
                                if (!znalezionoElement) pNode = null;

                                poziomyIndeksEtykiety++;
                                // Skips to the next level straight away, so the dimension branch
                                // needs no further code after this.
                                continue;
                            }
                        }
                        catch (Exception ex)
                        {
                            // An exception while matching dimensions shows an error and abandons
                            // the whole binding, leaving later mappings unbound.
                            Komunikaty.ShowError("Wystąpił błąd podczas odczytywania mapowań", ex);
                            return;
                        }
                        #endregion
                    }
                }

                // The vertical walk mirrors the horizontal one and continues the same count of
                // matched dimension levels.
                int pionowyIndeksEtykiety = 0;
                Tree nNode = treeVertical;
                while (nNode != null && nNode.Nodes.Count > 0)
                {
                    szPivotPanelElement elem = (szPivotPanelElement)nNode.Nodes[0].Tag;
                    if (elem.IsMiara)
                    {
                        bool znalezionoElement = false;
                        foreach (Tree n in nNode.Nodes) if (n.Text == mapowanie.Miara.Nazwa) { nNode = n; znalezionoElement = true; break; }
                        if (!znalezionoElement) nNode = null;

                        pionowyIndeksEtykiety++;
                    }
                    else if (elem.IsModel)
                    {
                        if (model.ModelBiznesowyNiewykorzystywany)
                        {
                            nNode = (Tree)nNode.Nodes[0];
                        }
                        else
                        {
                            bool znalezionoElement = false;
                            // A node without a business object is skipped here, so Equals is
                            // called only on an existing object.
                            foreach (Tree n in nNode.Nodes) if (n.ModelBiznesowyObiekt != null && n.ModelBiznesowyObiekt.Equals(mapowanie.ModelBiznesowyObiekt)) { nNode = n; znalezionoElement = true; break; }
                            if (!znalezionoElement) nNode = null;
                        }

                        pionowyIndeksEtykiety++;
                    }
                    else
                    {
                        #region wymiary
                        try
                        {
                            if (elem.IsWymiarNode)
                            {
                                string wartoscAtrybutu = null;
                                foreach (AtrybutWymiaru ea in mapowanie.WartosciAtrybutowWymiarow.Keys)
                                {
                                    AtrybutWymiaru aw = ea;
                                    if (elem.AsAtrybutWymiaru.Equals(aw)) wartoscAtrybutu = mapowanie.WartosciAtrybutowWymiarow[aw];
                                }
                                if (wartoscAtrybutu.StartsWith("=")) wartoscAtrybutu = wartoscAtrybutu.Substring(1);


                                bool znalezionoElement = false;
                                foreach (Tree n in nNode.Nodes)
                                {
                                    // For row headers the indices are swapped: the header column
                                    // is the depth and the row is the node Idx.
                                    if (!sgMapowanie.Cells[pionowyIndeksEtykiety, n.Idx].MergeStart) continue;
                                    if (n.Value == wartoscAtrybutu) { nNode = n; znalezionoElement = true; znidentyfikowaneKomorki++; break; }
                                }
                                if (!znalezionoElement) nNode = null;

                                pionowyIndeksEtykiety++;
                                continue;
                            }
                        }
                        catch (Exception ex)
                        {
                            Komunikaty.ShowError("Wystąpił błąd podczas odczytywania mapowań", ex);
                            return;
                        }
                        #endregion
                    }
                }

                // A failed walk, or one ending on a non-leaf, gives -1. An empty tree uses the
                // first data column. For example, with FixedCols 2 and a matched leaf of Idx 5,
                // the column is 5.
                poziomySzukanyIndeksNode = (pNode == null || pNode.Nodes.Count != 0) ? -1 : (treeHorizontal.Nodes.Count == 0 ? sgMapowanie.FixedCols : pNode.Idx);
                // Same rule for rows: FixedRows when the vertical tree is empty, otherwise the Idx
                // of the matched leaf.
                pionowySzukanyIndeksNode = (nNode == null || nNode.Nodes.Count != 0) ? -1 : (treeVertical.Nodes.Count == 0 ? sgMapowanie.FixedRows : nNode.Idx);

                // The address is written only when both a column and a row were found and every
                // attribute value of the mapping was matched.
                if (poziomySzukanyIndeksNode != -1 && pionowySzukanyIndeksNode != -1 && znidentyfikowaneKomorki == mapowanie.WartosciAtrybutowWymiarow.Count)
                    sgMapowanie.Cells[poziomySzukanyIndeksNode, pionowySzukanyIndeksNode].Text = mapowanie.AdresKomorki.AsCanonicalAddress;
            }
        }

        /// <summary>
        /// Comparison used to merge Excel areas horizontally: by start column, then by start row.
        /// An area at column 1 therefore sorts before one at column 3, whatever their rows.
        /// </summary>
        private static int PorownajZakresyExcela_SortowanieWPoziomie(ExcelArea a, ExcelArea b)
        {
            if (a.StartColumn > b.StartColumn) return 1;
            else if (a.StartColumn == b.StartColumn)
            {
                if (a.StartRow > b.StartRow) return 1;
                else if (a.StartRow == b.StartRow) return 0;
                else return -1;
            }
            else return -1;
        }
        /// <summary>
        /// Comparison used to merge Excel areas vertically: by start row, then by start column.
        /// Areas are consumed from top to bottom.
        /// </summary>
        private static int PorownajZakresyExcela_SortowanieWPionie(ExcelArea a, ExcelArea b)
        {
            if (a.StartRow > b.StartRow) return 1;
            else if (a.StartRow == b.StartRow)
            {
                if (a.StartColumn > b.StartColumn) return 1;
                else if (a.StartColumn == b.StartColumn) return 0;
                else return -1;
            }
            else return -1;
        }

        /// <summary>
        /// Walks the attribute chain of each top-level dimension from its root attribute through
        /// AtrybutPodrzedny, and returns the first attribute with the given name, or null.
        /// </summary>
        private AtrybutWymiaru ZnajdzAtrybutWymiaruPoNazwie(TreeModel model, string nazwaAtrybutu)
        {
            foreach (WymiarNode wymiar in model.Nodes)
            {
                for (AtrybutWymiaru atrybut = wymiar.Wymiar.AtrybutWymiaru; atrybut != null; atrybut = atrybut.AtrybutPodrzedny)
                {
                    if (atrybut.Nazwa == nazwaAtrybutu) return atrybut;
                }
            }
            return null;
        }
        /// <summary>
        /// Depth-first search of the business-model tree by name. With a null start node, it tries
        /// each root in turn and returns the first node whose Nazwa matches.
        /// </summary>
        private ModelBiznesowyNode ZnajdzModelNodePoWartosci(TreeModel treeModelModel, ModelBiznesowyNode modelNode, string nazwaModelu)
        {
            if (modelNode == null)
            {
                foreach (Node n in treeModelModel.Nodes)
                {
                    ModelBiznesowyNode child = (ModelBiznesowyNode)n;
                    ModelBiznesowyNode retval = ZnajdzModelNodePoWartosci(treeModelModel, child, nazwaModelu);
                    if (retval != null) return retval;
                }
            }

            // The node itself is checked before its children, so a matching parent wins over a
            // matching descendant.
            if (modelNode.Nazwa == nazwaModelu) return modelNode;
            else
            {
                foreach (Node n in modelNode.Nodes)
                {
                    ModelBiznesowyNode child = (ModelBiznesowyNode)n;
                    ModelBiznesowyNode retval = ZnajdzModelNodePoWartosci(treeModelModel, child, nazwaModelu);
                    if (retval != null) return retval;
                }

                return null;
            }
        }
        /// <summary>
        /// With a null start node, it restarts from the first root. Otherwise it checks only the
        /// direct children of the given node by name and does not descend further.
        /// </summary>
        private MiaraNode ZnajdzMiaraNodePoWartosci(TreeModel treeModelMiara, MiaraNode miaraNode, string nazwaMiary)
        {
            if (miaraNode == null) return ZnajdzMiaraNodePoWartosci(treeModelMiara, (MiaraNode)treeModelMiara.Nodes[0], nazwaMiary);
            else
            {
                foreach (MiaraNode miara in miaraNode.Nodes) if (miara.Nazwa == nazwaMiary) return miara;
                return null;
            }
        }

        /// <summary>
        /// Returns the deepest node whose Idx equals index. Children are searched before the node
        /// itself, so a leaf wins over the parent that shares its Idx. A child is skipped when the
        /// next sibling's Idx is still below index. For example, with children at Idx 2 and 4 and
        /// index 5, the first child is skipped.
        /// </summary>
        private Tree ZnajdzTreeNodePoIndeksie(Tree tree, int index)
        {
            if (tree.Nodes.Count > 0)
            {
                for (int i = 0; i < tree.Nodes.Count; i++)
                {
                    if (i < tree.Nodes.Count - 1 && ((Tree)tree.Nodes[i + 1]).Idx < index) continue;
                    Tree retval = ZnajdzTreeNodePoIndeksie((Tree)tree.Nodes[i], index);
                    if (retval != null) return retval;
                }
            }

            if (tree.Idx == index) return tree;
            else return null;
        }

        /// <summary>
        /// Lays out column headers. Each child spans as many columns as it has leaves, gets a
        /// merged header cell at row depth, and recurses with its own start column. For example,
        /// with fixedCols 1, children with 2 and 3 leaves cover columns 1–2 and 3–5.
        /// </summary>
        private void GenerateColumns(int depth, int fixedCols, Tree tree)
        {
            int i = 0;
            foreach (Tree t in tree.Nodes)
            {
                int count = t.LeafCount();

                sgMapowanie.Cells[fixedCols + i, depth].Text = t.Value;
                // The attribute-value object is kept in the header cell's Tag. bWyczysc_Click
                // later clears its Wartosc through this reference.
                if (t.WartoscAtrybutuWymiaru != null) sgMapowanie.Cells[fixedCols + i, depth].Tag = t.WartoscAtrybutuWymiaru;
                sgMapowanie.MergeCells(fixedCols + i, depth, fixedCols + i + count - 1, depth);

                // A grayed node greys every column beneath it. The mapping handlers skip grayed
                // cells.
                if (t.Grayed)
                    for (int j = fixedCols + i; j < fixedCols + i + count; j++)
                        sgMapowanie.Columns[j].Grayed = true;

                // Idx is stored here. BindujMapowania and ZnajdzTreeNodePoIndeksie rely on it to
                // turn nodes into grid columns.
                t.Idx = fixedCols + i;
                GenerateColumns(depth + 1, fixedCols + i, t);
                i += count;
            }
        }
        /// <summary>
        /// Row counterpart of GenerateColumns. Each child spans as many rows as it has leaves, and
        /// its header sits in the fixed column given by depth.
        /// </summary>
        private void GenerateRows(int depth, int fixedRows, Tree tree)
        {
            int i = 0;
            foreach (Tree t in tree.Nodes)
            {
                int count = t.LeafCount();

                sgMapowanie.Cells[depth, fixedRows + i].Text = t.Value;
                if (t.WartoscAtrybutuWymiaru != null) sgMapowanie.Cells[depth, fixedRows + i].Tag = t.WartoscAtrybutuWymiaru;
                sgMapowanie.MergeCells(depth, fixedRows + i, depth, fixedRows + i + count - 1);

                if (t.Grayed)
                    for (int j = fixedRows + i; j < fixedRows + i + count; j++)
                        sgMapowanie.Rows[j].Grayed = true;

                t.Idx = fixedRows + i;
                GenerateRows(depth + 1, fixedRows + i, t);
                i += count;
            }
        }

        /// <summary>
        /// Builds a Mapowanie for grid cell (x, y). It finds the nodes at column x and row y, then
        /// climbs each up to the root, which is recognised by a null Tag. Along the way it collects
        /// the business object, each dimension attribute with the node text as its value, and the
        /// measure.
        /// </summary>
        private Mapowanie UtworzMapowanieKomorki(int x, int y, string nazwaKomorki, ExcelAddress adresKomorki)
        {
            Tree nodeX = ZnajdzTreeNodePoIndeksie(treeHorizontal, x);
            Tree nodeY = ZnajdzTreeNodePoIndeksie(treeVertical, y);

            // Name and address are passed through. PobierzMapowaniekomorki passes null for both,
            // because it only needs the coordinates for comparison.
            Mapowanie retval = new Mapowanie(nazwaKomorki, adresKomorki);

            int pom = (sgMapowanie.FixedRows - 1);
            while (nodeX != null && nodeX.Tag != null)
            {
                szPivotPanelElement node = (szPivotPanelElement)nodeX.Tag;
                if (node.IsModel)
                    retval.ModelBiznesowyObiekt = nodeX.ModelBiznesowyObiekt;
                else if (node.IsWymiarNode)
                    retval.WartosciAtrybutowWymiarow.Add(node.AsAtrybutWymiaru, nodeX.Text);
                else if (node.IsMiara)
                {
                    // A measures element keeps its list of measures in Tag. The measure whose name
                    // equals the node text is taken.
                    List<Measure> miary = (List<Measure>)node.Tag;
                    foreach (Measure miara in miary)
                        if (miara.Nazwa == nodeX.Text)
                        {
                            retval.Miara = miara;
                            break;
                        }
                }
                // Climbing to the parent adds the coordinates of every outer header level.
                nodeX = (Tree)nodeX.Parent;

                pom--;
            }

            pom = ((sgMapowanie.FixedCols) - 1);
            // The vertical node is climbed the same way, so one Mapowanie combines coordinates
            // from both axes.
            while (nodeY != null && nodeY.Tag != null)
            {
                szPivotPanelElement node = (szPivotPanelElement)nodeY.Tag;
                if (node.IsModel)
                    retval.ModelBiznesowyObiekt = nodeY.ModelBiznesowyObiekt;
                else if (node.IsWymiarNode)
                {
                    retval.WartosciAtrybutowWymiarow.Add(node.AsAtrybutWymiaru, nodeY.Text);
                }
                else if (node.IsMiara)
                {
                    List<Measure> miary = (List<Measure>)node.Tag;
                    foreach (Measure miara in miary)
                        if (miara.Nazwa == nodeY.Text)
                        {
                            retval.Miara = miara;
                            break;
                        }
                }
                nodeY = (Tree)nodeY.Parent;

                pom--;
            }

            return retval;
        }

        /// <summary>
        /// Finds the saved mapping already attached to grid cell (x, y). It builds a probe from the
        /// cell, then looks for a mapping with the same measure and the same business object (when
        /// the probe has one). The mapping must also hold the same number of attribute values, each
        /// matched by key and value. It returns the first such mapping, or null.
        /// </summary>
        private Mapowanie PobierzMapowaniekomorki(int x, int y)
        {
            Mapowanie podczasMapowania = UtworzMapowanieKomorki(x, y, null, null);
            if (model.ListaMapowan != null)
            {
                foreach (Mapowanie m in model.ListaMapowan)
                {
                    if (m.Miara == null) continue;
                    // When the probe carries a business object but the candidate does not, the
                    // candidate is skipped before its object could be compared.
                    if (m.ModelBiznesowyObiekt == null && podczasMapowania.ModelBiznesowyObiekt != null) continue;
                    if (!m.Miara.Equals(podczasMapowania.Miara)) continue;
                    if (podczasMapowania.ModelBiznesowyObiekt != null && !m.ModelBiznesowyObiekt.Equals(podczasMapowania.ModelBiznesowyObiekt)) continue;
                    if (!(m.WartosciAtrybutowWymiarow.Count == podczasMapowania.WartosciAtrybutowWymiarow.Count)) continue;

                    bool jakosc = true;
                    foreach (AtrybutWymiaru aw1 in m.WartosciAtrybutowWymiarow.Keys)
                    {
                        bool jakoscLokalna = false;
                        foreach (AtrybutWymiaru aw2 in podczasMapowania.WartosciAtrybutowWymiarow.Keys)
                            if (aw1.Equals(aw2) && m.WartosciAtrybutowWymiarow[aw1] == podczasMapowania.WartosciAtrybutowWymiarow[aw2])
                                jakoscLokalna = true;
                        // Once any attribute fails to match, jakosc stays false. For example, keys
                        // A=1 and B=2 against a probe with A=1 and B=3 give false.
                        jakosc = jakosc == false ? false : jakoscLokalna;
                    }
                    if (jakosc) return m;
                }
            }
            return null;
        }

        /// <summary>
        /// Clears the mapped address and the pivot-table flag of a dimension node and of all its
        /// descendants, recursively.
        /// </summary>
        private void ResetujWezelDrzewaWymiarow(WymiarNode wn)
        {
            wn.AdresZmapowanejKomorki = "";
            wn.NalezyDoTabeliPrzestawnej = false;

            foreach (WymiarNode wnChild in wn.Nodes) this.ResetujWezelDrzewaWymiarow(wnChild);
        }

        /// <summary>
        /// Splits the tree width as half minus 24, then a quarter, then a quarter. At a width of
        /// 400 this gives 176, 100 and 100.
        /// </summary>
        private void tvWymiary_Resize(object sender, EventArgs e)
        {
            tvWymiary.Columns[0].Width = Convert.ToInt32(Math.Round(tvWymiary.Width * 0.5)) - 24;
            tvWymiary.Columns[1].Width = Convert.ToInt32(Math.Round(tvWymiary.Width * 0.25));
            tvWymiary.Columns[2].Width = Convert.ToInt32(Math.Round(tvWymiary.Width * 0.25));
        }
        /// <summary>
        /// Starts a copy drag of the tree item. The pivot panels receive it as a TreeNodeAdv in
        /// PivotPanel_OnAllowDrop.
        /// </summary>
        private void tvWymiary_ItemDrag(object sender, ItemDragEventArgs e)
        {
            DoDragDrop(e.Item, DragDropEffects.Copy);
        }

        /// <summary>
        /// Dropping a pivot panel element back onto the tree removes it from the panel it came
        /// from. The format is recognised by the element's full type name.
        /// </summary>
        private void tvWymiary_DragDrop(object sender, DragEventArgs e)
        {
            string[] formats = e.Data.GetFormats();
            foreach (string f in formats)
            {
                if (f == "MireMex.Kontrolki.szPivotPanelElement")
                {
                    szPivotPanelElement elem = (szPivotPanelElement)e.Data.GetData("MireMex.Kontrolki.szPivotPanelElement");
                    szPivotPanel parent = (szPivotPanel)elem.Parent;
                    parent.UsunKontrolke(model, elem);

                    tvWymiary.Refresh();
                }
            }
        }

        /// <summary>
        /// Only dimension elements get the Move effect. Measures and model elements keep the
        /// default effect, so they cannot be dropped here.
        /// </summary>
        private void tvWymiary_DragEnter(object sender, DragEventArgs e)
        {
            string[] formats = e.Data.GetFormats();
            foreach (string f in formats)
            {
                if (f == "MireMex.Kontrolki.szPivotPanelElement")
                {
                    szPivotPanelElement elem = (szPivotPanelElement)e.Data.GetData("MireMex.Kontrolki.szPivotPanelElement");
                    if (elem.IsWymiarNode) e.Effect = DragDropEffects.Move;
                }
            }
        }

        /// <summary>
        /// Validates a drop onto a pivot panel and returns the reason in error. A TreeNodeAdv is a
        /// new attribute coming from the tree; a dimension szPivotPanelElement is a move between or
        /// within panels. New attributes face extra checks first. Both kinds then face the
        /// hierarchy ordering and conflict checks. Anything else is accepted.
        /// </summary>
        private bool PivotPanel_OnAllowDrop(object sender, object item, int index, out string error)
        {
            error = null;

            if (item is TreeNodeAdv)
            {
                WymiarNode element = (WymiarNode)((TreeNodeAdv)item).Tag;

                List<string> wartosciAtrybutow = new List<string>();
                // An attribute with no defined values would produce an empty header, so the drop
                // is refused.
                model.ZbierzWartosciAtrybutuWymiaru(wartosciAtrybutow, element.AtrybutWymiaru, null);
                if (wartosciAtrybutow.Count == 0)
                {
                    error = "Ten atrybut nie posiada żadnego elementu. Przed przeniesieniem go na tabelę przestawną należy zdefiniować listę elementów atrybutu w oknie projektowania modelu";
                    return false;
                }

                // The same attribute cannot appear twice, checked on both panels.
                foreach (szPivotPanelElement control in szPivotPanelHorizontal.Controls)
                {
                    if (control.IsWymiarNode && control.Tag.Equals(element))
                    {
                        error = "Ten atrybut został już przeniesiony na kolumny tabeli przestawnej";
                        return false;
                    }
                }

                foreach (szPivotPanelElement control in szPivotPanelVertical.Controls)
                {
                    if (control.IsWymiarNode && control.Tag.Equals(element))
                    {
                        error = "Ten atrybut został już przeniesiony na wiersze tabeli przestawnej";
                        return false;
                    }
                }

                if (model.PosiadaWersjonowanieMiar)
                {
                    // Walks the whole hierarchy from its leaf upwards. If any attribute of the
                    // same dimension is used in measure versioning, the drop is blocked.
                    for (AtrybutWymiaru atrybutSezonu = element.Wymiar.Leaf; atrybutSezonu != null; atrybutSezonu = atrybutSezonu.AtrybutNadrzedny)
                    {
                        if (model.AtrybutyWymiarowWWersjonowaniuMiar.Contains(atrybutSezonu.NazwaSQL))
                        {
                            error = "Atrybut został użyty w wersjonowaniu miar. Nie można go przenieść na tabelę przestawną";
                            return false;
                        }
                    }
                }
            }

            if ((item is TreeNodeAdv) || (item is szPivotPanelElement && ((szPivotPanelElement)item).IsWymiarNode))
            {
                WymiarNode element;
                if (item is TreeNodeAdv) element = (WymiarNode)((TreeNodeAdv)item).Tag;
                else element = ((szPivotPanelElement)item).AsWymiarNode;

                szPivotPanel targetPanel = (szPivotPanel)sender;

                // Positions before index must not hold a descendant of the dropped attribute. For
                // example, with parent A and child B, dropping A at index 1 while B is at index 0
                // fails here.
                if (element.AtrybutWymiaru.AtrybutPodrzedny != null)
                {
                    //sprawdz czy poprzednikiem atrybutu jest jakiś z podrzednych atrybutow
                    for (int i = 0; i < index; i++)
                    {
                        szPivotPanelElement node = (szPivotPanelElement)targetPanel.Controls[i];

                        if (node.IsWymiarNode && !node.Tag.Equals(element))
                        {
                            AtrybutWymiaru temp = element.AtrybutWymiaru;
                            while (temp.AtrybutPodrzedny != null)
                            {
                                temp = temp.AtrybutPodrzedny;
                                if (temp.Equals(node.AsAtrybutWymiaru))
                                {
                                    error = "Nie można przenieść atrybutu w to miejsce, gdyż znalazły by się przed nim jego atrybuty podrzędne";
                                    return false;
                                }
                            }
                        }
                    }
                }

                // Positions at or after index must not hold an ancestor. Dropping B before A in
                // the same panel fails here.
                for (int i = index; i < targetPanel.Controls.Count; i++)
                {
                    szPivotPanelElement node = (szPivotPanelElement)targetPanel.Controls[i];

                    if (node.IsWymiarNode && !node.Tag.Equals(element))
                    {
                        AtrybutWymiaru temp = element.AtrybutWymiaru;
                        while (temp.AtrybutNadrzedny != null)
                        {
                            temp = temp.AtrybutNadrzedny;
                            if (temp.Equals(node.AsAtrybutWymiaru))
                            {
                                error = "Nie można przenieść atrybutu w to miejsce, gdyż znalazły by się za nim jego atrybuty nadrzędne";
                                return false;
                            }
                        }
                    }
                }

                // The panel that is not the drop target.
                szPivotPanel sourcePanel = targetPanel.Equals(szPivotPanelHorizontal) ? szPivotPanelVertical : szPivotPanelHorizontal;
                bool konfliktHierarchii = false;

                foreach (szPivotPanelElement node in sourcePanel.Controls)
                {
                    if (node.Type != szPivotPanelElement.PivotPanelElementType.ppetWymiar) continue;
                    // A conflict is any attribute of the same hierarchy on the other panel,
                    // matched by NazwaSQL. The dropped attribute itself is excluded, which lets an
                    // element be moved from the other panel while it is still listed there.
                    for (AtrybutWymiaru temp = element.AtrybutWymiaru.Leaf; temp != null; temp = temp.AtrybutNadrzedny)
                    {
                        if ((temp.NazwaSQL == node.AsAtrybutWymiaru.NazwaSQL) && (temp.NazwaSQL != element.AtrybutWymiaru.NazwaSQL))
                        {
                            konfliktHierarchii = true;
                            break;
                        }
                    }
                    if (konfliktHierarchii) break;
                }
                if (konfliktHierarchii)
                {
                    // The message names the other side of the table: rows when dropping onto
                    // columns, and columns when dropping onto rows.
                    string miejsceTabeli = (targetPanel.Equals(szPivotPanelHorizontal) ? "wierszach" : "kolumnach");
                    error = "Nie można przenieść atrybutu w to miejsce, gdyż inne atrybuty tej samej hierarchi znajdują się już w " + miejsceTabeli + " tabeli przestawnej";
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Called after a user drop: it regenerates the grid and marks the control modified.
        /// Loading paths call PivotPanel_ItemsReorganized directly so that Modified is not set.
        /// </summary>
        private void PivotPanel_ItemsReorganizedByDropDown()
        {
            PivotPanel_ItemsReorganized();
            this.Modified = true;
        }

        /// <summary>
        /// Regenerates the mapping grid from the two panels. It first checks that, in each panel,
        /// every dimension's ancestor attributes sit earlier in that panel. If they do, it builds
        /// the trees, sizes the grid, writes the headers and binds the existing mappings. If not,
        /// it hides the grid and shows a message.
        /// </summary>
        private void PivotPanel_ItemsReorganized()
        {
            Cursor.Current = Cursors.WaitCursor;

            tvWymiary.Refresh();

            sgMapowanie.BeginUpdate();

            #region sprawdzenie poprawności listy atrybutów
            bool horizontalPoprawny = true;
            // Scans from the last element back to the first. For each ancestor of a dimension
            // attribute, it looks for the same NazwaSQL at earlier positions.
            for (int i = szPivotPanelHorizontal.Controls.Count - 1; i > -1; i--)
            {
                szPivotPanelElement child = (szPivotPanelElement)szPivotPanelHorizontal.Controls[i];

                switch (child.Type)
                {
                    case szPivotPanelElement.PivotPanelElementType.ppetMiary: break;
                    case szPivotPanelElement.PivotPanelElementType.ppetModel: break;
                    case szPivotPanelElement.PivotPanelElementType.ppetWymiar:
                        AtrybutWymiaru temp = child.AsAtrybutWymiaru.AtrybutNadrzedny;
                        while (temp != null)
                        {
                            bool jakosc = false;
                            for (int j = i - 1; j > -1; j--)
                            {
                                szPivotPanelElement child2 = (szPivotPanelElement)szPivotPanelHorizontal.Controls[j];
                                if (child2.Type == szPivotPanelElement.PivotPanelElementType.ppetWymiar && child2.AsAtrybutWymiaru.NazwaSQL == temp.NazwaSQL) jakosc = true;
                            }
                            if (!jakosc)
                            {
                                // A single missing ancestor invalidates the whole panel and ends
                                // the scan.
                                horizontalPoprawny = false;
                                break;
                            }

                            temp = temp.AtrybutNadrzedny;
                        }
                        break;
                }
                if (!horizontalPoprawny)
                {
                    break;
                }
            }

            bool verticalPoprawny = true;
            // Same ordering check for the vertical panel.
            for (int i = szPivotPanelVertical.Controls.Count - 1; i > -1; i--)
            {
                szPivotPanelElement child = (szPivotPanelElement)szPivotPanelVertical.Controls[i];

                switch (child.Type)
                {
                    case szPivotPanelElement.PivotPanelElementType.ppetMiary: break;
                    case szPivotPanelElement.PivotPanelElementType.ppetModel: break;
                    case szPivotPanelElement.PivotPanelElementType.ppetWymiar:
                        AtrybutWymiaru temp = child.AsAtrybutWymiaru.AtrybutNadrzedny;
                        while (temp != null)
                        {
                            bool jakosc = false;
                            for (int j = i - 1; j > -1; j--)
                            {
                                szPivotPanelElement child2 = (szPivotPanelElement)szPivotPanelVertical.Controls[j];
                                if (child2.Type == szPivotPanelElement.PivotPanelElementType.ppetWymiar && child2.AsAtrybutWymiaru.NazwaSQL == temp.NazwaSQL) jakosc = true;
                            }
                            if (!jakosc)
                            {
                                verticalPoprawny = false;
                                break;
                            }

                            temp = temp.AtrybutNadrzedny;
                        }
                        break;
                }
                if (!verticalPoprawny)
                {
                    break;
                }
            }
            #endregion

            if (horizontalPoprawny && verticalPoprawny)
            {
                //generowanie tebli przestawnej
                lTrwaGenerowanieTabeli.Text = MenadzerJezykow.Instance.GetMsg(this, "TrwaGenerowanie");
                // The placeholder label is shown and the grid hidden, and Refresh repaints at once
                // so the label is visible during generation.
                lTrwaGenerowanieTabeli.Visible = true;
                sgMapowanie.Visible = false;
                this.Refresh();

                treeHorizontal = szPivotPanelHorizontal.GetPivotPanelValues();
                treeVertical = szPivotPanelVertical.GetPivotPanelValues();


                // Row headers take one fixed column per vertical level, and column headers one
                // fixed row per horizontal level. For example, horizontal depth 2 with 6 leaves
                // and vertical depth 1 with 4 leaves give a grid of 7 columns by 6 rows.
                int fixedCols = treeVertical.Depth();
                int fixedRows = treeHorizontal.Depth();

                sgMapowanie.FixedCols = fixedCols;
                sgMapowanie.FixedRows = fixedRows;
                sgMapowanie.Initialize(treeHorizontal.LeafCount() + fixedCols, treeVertical.LeafCount() + fixedRows, 60, 16);

                // Headers must be generated before BindujMapowania, because they assign the node
                // Idx values and create the merged cells it checks.
                GenerateColumns(0, fixedCols, treeHorizontal);
                GenerateRows(0, fixedRows, treeVertical);

                sgMapowanie.EndUpdate();

                sgMapowanie.Visible = true;
                // Existing mappings are bound only after the new layout is complete and visible.
                BindujMapowania();
            }
            else
            {
                // An invalid order leaves the grid hidden and replaces the placeholder text with a
                // message.
                lTrwaGenerowanieTabeli.Text = MenadzerJezykow.Instance.GetMsg(this, "BrakListyWartosciWymiaru");
                lTrwaGenerowanieTabeli.Visible = true;
                sgMapowanie.Visible = false;
                this.Refresh();
            }

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Maps the selected tree attribute to one Excel cell outside the pivot table. It is
        /// refused when no node is selected, when the attribute is on a panel, or when it is
        /// already mapped. A type mismatch or a value outside the list only produces a warning; the
        /// mapping is still added.
        /// </summary>
        private void bWymiarMapuj_Click(object sender, EventArgs e)
        {
            if (tvWymiary.SelectedNode == null)
            {
                Lib.Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "NalezyWskazacWymiar"));
                return;
            }

            WymiarNode wn = (WymiarNode)tvWymiary.SelectedNode.Tag;
            if (wn.NalezyDoTabeliPrzestawnej)
            {
                Lib.Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "WymiarNalezyDoTP"));
                return;
            }
            if (wn.AdresZmapowanejKomorki != "")
            {
                Lib.Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "WymiarZostalZmapowany"));
                return;
            }

            List<ExcelArea> selectedCells = ModulStartowy.Connector.GetSelectedAreas();
            // Requires exactly one selected area with at least one row and one column.
            if (selectedCells.Count != 1 || selectedCells[0].Columns == 0 || selectedCells[0].Rows == 0)
            {
                Lib.Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "TrzebaZaznaczycJednaKomorke"));
                return;
            }

            // Reads the cell value so it can be checked against the attribute type. A null or
            // Type.Missing value counts as a mismatch.
            object ochcialbymobejrzectenkodlubtojeszczetrzebaprzemyslec = ModulStartowy.Connector.GetValue(selectedCells[0].AsExcelAddress);
            if (wn.AtrybutWymiaru.TypWartosci == TypWartosci.twLiczbaZmiennoprzecinkowa || wn.AtrybutWymiaru.TypWartosci == TypWartosci.twLiczba ||
                wn.AtrybutWymiaru.TypWartosci == TypWartosci.twMoneta)
            {
                // Floating-point and currency types are checked with Double.TryParse, and integers
                // with Int32.TryParse, each on the value's ToString.
                if (wn.AtrybutWymiaru.TypWartosci == TypWartosci.twLiczbaZmiennoprzecinkowa)
                {
                    double nn;
                    if (ochcialbymobejrzectenkodlubtojeszczetrzebaprzemyslec == null || ochcialbymobejrzectenkodlubtojeszczetrzebaprzemyslec == Type.Missing ||
                        !Double.TryParse(ochcialbymobejrzectenkodlubtojeszczetrzebaprzemyslec.ToString(), out nn))
                        Lib.Komunikaty.ShowWarning(MenadzerJezykow.Instance.GetMsg(this, "NiezgodnyTypWymiaruLiczbaZmiennoprzecinkowa"));
                }
                else if (wn.AtrybutWymiaru.TypWartosci == TypWartosci.twLiczba)
                {
                    int pp;
                    if (ochcialbymobejrzectenkodlubtojeszczetrzebaprzemyslec == null || ochcialbymobejrzectenkodlubtojeszczetrzebaprzemyslec == Type.Missing ||
                        !Int32.TryParse(ochcialbymobejrzectenkodlubtojeszczetrzebaprzemyslec.ToString(), out pp))
                        Lib.Komunikaty.ShowWarning(MenadzerJezykow.Instance.GetMsg(this, "NiezgodnyTypWymiaruLiczbaCalkowita"));
                }
                else
                {
                    double jj;
                    if (ochcialbymobejrzectenkodlubtojeszczetrzebaprzemyslec == null || ochcialbymobejrzectenkodlubtojeszczetrzebaprzemyslec == Type.Missing ||
                     !Double.TryParse(ochcialbymobejrzectenkodlubtojeszczetrzebaprzemyslec.ToString(), out jj))
                        Lib.Komunikaty.ShowWarning(MenadzerJezykow.Instance.GetMsg(this, "NiezgodnyTypWymiaruMoneta"));

                }
            }

            // Checked only for attributes restricted to a defined list, and only when the cell
            // holds a value.
            if (wn.AtrybutWymiaru.OgraniczWartosciDoZdefiniowanejListy && ochcialbymobejrzectenkodlubtojeszczetrzebaprzemyslec != null &&
                ochcialbymobejrzectenkodlubtojeszczetrzebaprzemyslec != Type.Missing)
            {
                List<string> wartosci = new List<string>();
                model.ZbierzWartosciAtrybutuWymiaru(wartosci, wn.AtrybutWymiaru, null);
                if (!wartosci.Contains(ochcialbymobejrzectenkodlubtojeszczetrzebaprzemyslec.ToString()))
                    Lib.Komunikaty.ShowWarning(MenadzerJezykow.Instance.GetMsg(this, "WartoscWymiaruSpozaListy"));
            }

            // Registers the mapping, then paints the cell with the dimension colour, using its
            // R1C1 address as the colour-record key.
            model.ListaMapowanAtrybutowWymiarow.Add(new MapowanieAtrybutuWymiaru(selectedCells[0].AsExcelAddress, wn.AtrybutWymiaru));
            this.NadajKolory(selectedCells[0].AsExcelAddress.AsCanonicalAddressR1C1, true);

            // Refresh lets the tree show the new mapped address.
            tvWymiary.Refresh();

            this.Modified = true;
            return;
        }

        /// <summary>
        /// Removes the single-cell mapping of the selected attribute. Attributes placed on a pivot
        /// panel are left untouched, yet Modified is still set.
        /// </summary>
        private void bWymiarWyczysc_Click(object sender, EventArgs e)
        {
            if (tvWymiary.SelectedNode == null)
            {
                Lib.Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "NalezyWskazacWymiar"));
                return;
            }

            WymiarNode wn = (WymiarNode)tvWymiary.SelectedNode.Tag;
            if (!wn.NalezyDoTabeliPrzestawnej)
            {
                // The node keeps its address in A1 canonical form, but colours are recorded by
                // R1C1 address, so the address is decoded and converted first.
                ExcelAddress ea = new ExcelAddress(ModulStartowy.Connector.RCNames);
                ea.DecodeCanonicalAddress(wn.AdresZmapowanejKomorki);
                ZresetujKolory(ea.AsCanonicalAddressR1C1);

                wn.AtrybutWymiaru.WyczyscMapowanie();
                tvWymiary.Refresh();
            }

            this.Modified = true;
            return;
        }

        /// <summary>
        /// Maps the Excel selection onto the selected data cells of the grid, one mapping per cell.
        /// It first registers a change to the current saved mapping in the workbook data, even if
        /// validation then fails. Several Excel areas are joined along the configured direction and
        /// must together match the grid selection. Cells already mapped cause a refusal. Grayed
        /// cells and cells under an empty header are skipped, and a warning is shown for the
        /// skipped ones.
        /// </summary>
        private void bMapuj_Click(object sender, EventArgs e)
        {
            if (zmapowanyMireMex != null)
            {
                DaneSkoroszytu dsz = MenadzerDanychSkoroszytu.Instance.Odczytaj(workbook);
                dsz.RejestrujModyfikacjeMapowaniaSwiataZmiennych(zmapowanyMireMex.HashSwiataZmiennych);
                dsz.Zapisz(workbook);
            }

            Cursor.Current = Cursors.WaitCursor;

            List<ExcelArea> selectedAreas = ModulStartowy.Connector.GetSelectedAreas();
            if (selectedAreas.Count == 0)
            {
                Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "NalezyZaznaczycJedenObszar"));
                Cursor.Current = Cursors.Default;
                return;
            }

            // A selection in a header section maps nothing but still marks the control modified.
            if (sgMapowanie.SelectedSection != szStringGrid.SelectionSection.data)
            {
                this.Modified = true;
                Cursor.Current = Cursors.Default;
                return;
            }

            if (selectedAreas.Count > 1)
            {
                int zaznaczonaIloscWierszyExcela = 0, zaznaczonaIloscKolumnExcela = 0;
                // Joining horizontally needs equal heights and sums the widths. Areas of 2×3 and
                // 1×3 (columns×rows) give 3 columns by 3 rows, so the grid selection must be 3
                // wide and 3 high.
                if (MenadzerKonfiguracji.Instance.Consts.KierunekScalaniaZaznaczonychZakresow == ConstsClass.KierunkiScalaniaZaznaczonychZakresow.Poziomo)
                {
                    zaznaczonaIloscWierszyExcela = selectedAreas[0].Rows;
                    foreach (ExcelArea ea in selectedAreas)
                    {
                        zaznaczonaIloscKolumnExcela += ea.Columns;
                        if (ea.Rows != zaznaczonaIloscWierszyExcela)
                        {
                            Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "MuszaBycTeSameWysokosci"));
                            Cursor.Current = Cursors.Default;
                            return;
                        }
                    }
                }
                else
                {
                    // Joining vertically needs equal widths and sums the heights.
                    zaznaczonaIloscKolumnExcela = selectedAreas[0].Columns;
                    foreach (ExcelArea ea in selectedAreas)
                    {
                        zaznaczonaIloscWierszyExcela += ea.Rows;
                        if (ea.Columns != zaznaczonaIloscKolumnExcela)
                        {
                            Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "MuszaBycTeSameSzerokosci"));
                            Cursor.Current = Cursors.Default;
                            return;
                        }
                    }
                }

                if (zaznaczonaIloscKolumnExcela != sgMapowanie.Selection.Width)
                {
                    Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "MuszaBycTeSameWymiary"));
                    Cursor.Current = Cursors.Default;
                    return;
                }
                if (zaznaczonaIloscWierszyExcela != sgMapowanie.Selection.Height)
                {
                    Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "MuszaBycTeSameWymiary"));
                    Cursor.Current = Cursors.Default;
                    return;
                }

                // The check for existing mappings runs before anything is added, so a refused
                // attempt leaves the model unchanged.
                for (int x = 0; x < zaznaczonaIloscKolumnExcela; x++)
                {
                    for (int y = 0; y < zaznaczonaIloscWierszyExcela; y++)
                    {
                        if (this.PobierzMapowaniekomorki(sgMapowanie.Selection.Normalized.SX + x, sgMapowanie.Selection.Normalized.SY + y) != null)
                        {
                            Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "KomorkiJuzZmapowane"));
                            Cursor.Current = Cursors.Default;
                            return;
                        }
                    }
                }

                if (MenadzerKonfiguracji.Instance.Consts.KierunekScalaniaZaznaczonychZakresow == ConstsClass.KierunkiScalaniaZaznaczonychZakresow.Poziomo)
                {
                    // Sorting puts the areas left to right, so consecutive areas fill consecutive
                    // grid columns.
                    selectedAreas.Sort(PorownajZakresyExcela_SortowanieWPoziomie);

                    int columnNo = 0;
                    bool zamapowalemWszystko = true;
                    for (int i = 0; i < selectedAreas.Count; i++)
                    {
                        ExcelArea ea = selectedAreas[i];
                        for (int x = 0; x < ea.Columns; x++)
                            for (int y = 0; y < ea.Rows; y++)
                            {
                                // columnNo is the sum of the widths of earlier areas. With a first
                                // area 2 columns wide, the second area starts at grid column SX +
                                // 2.
                                if (sgMapowanie.Cells[sgMapowanie.Selection.Normalized.SX + x + columnNo, sgMapowanie.Selection.Normalized.SY + y].Grayed)
                                    continue;
                                bool petla = true;

                                // Every row header (fixed columns) and every column header (fixed
                                // rows) over the cell must have non-empty merged-start text.
                                for (int i2 = 0; i2 < sgMapowanie.FixedCols; i2++)
                                    if (sgMapowanie.Cells[i2, sgMapowanie.Selection.Normalized.SY + y].MergeStartCell.Text == "") petla = false;
                                for (int i2 = 0; i2 < sgMapowanie.FixedRows; i2++)
                                    if (sgMapowanie.Cells[sgMapowanie.Selection.Normalized.SX + x + columnNo, i2].MergeStartCell.Text == "") petla = false;

                                if (!petla)
                                {
                                    zamapowalemWszystko = false;
                                    continue;
                                }

                                // The Excel cell keeps its own area's sheet and start position;
                                // only the grid side uses columnNo.
                                ExcelAddress adresKomorki = new ExcelAddress(ModulStartowy.Connector.RCNames, ea.Worksheet, ea.StartRow + y, ea.StartColumn + x);
                                model.ListaMapowan.Add(UtworzMapowanieKomorki(sgMapowanie.Selection.Normalized.SX + x + columnNo, sgMapowanie.Selection.Normalized.SY + y, null, adresKomorki));
                                this.NadajKolory(adresKomorki.AsCanonicalAddressR1C1, false);
                            }
                        columnNo += ea.Columns;
                    }

                    if (!zamapowalemWszystko) Komunikaty.ShowWarning(MenadzerJezykow.Instance.GetMsg(this, "NieWszystkoZmapowano"));
                }
                else
                {
                    // Sorting puts the areas top to bottom, and rowNo shifts each area down past
                    // the rows of earlier areas.
                    selectedAreas.Sort(PorownajZakresyExcela_SortowanieWPionie);

                    int rowNo = 0;
                    bool zamapowalemWszystko = true;
                    for (int i = 0; i < selectedAreas.Count; i++)
                    {
                        ExcelArea ea = selectedAreas[i];
                        for (int x = 0; x < ea.Columns; x++)
                            for (int y = 0; y < ea.Rows; y++)
                            {
                                if (sgMapowanie.Cells[sgMapowanie.Selection.Normalized.SX + x, sgMapowanie.Selection.Normalized.SY + y + rowNo].Grayed)
                                    continue;

                                bool petla = true;

                                for (int i2 = 0; i2 < sgMapowanie.FixedCols; i2++)
                                    if (sgMapowanie.Cells[i2, sgMapowanie.Selection.Normalized.SY + y + rowNo].MergeStartCell.Text == "") petla = false;
                                for (int i2 = 0; i2 < sgMapowanie.FixedRows; i2++)
                                    if (sgMapowanie.Cells[sgMapowanie.Selection.Normalized.SX + x, i2].MergeStartCell.Text == "") petla = false;

                                if (!petla)
                                {
                                    zamapowalemWszystko = false;
                                    continue;
                                }


                                ExcelAddress adresKomorki = new ExcelAddress(ModulStartowy.Connector.RCNames, ea.Worksheet, ea.StartRow + y, ea.StartColumn + x);
                                model.ListaMapowan.Add(UtworzMapowanieKomorki(sgMapowanie.Selection.Normalized.SX + x, sgMapowanie.Selection.Normalized.SY + y + rowNo, null, adresKomorki));
                                this.NadajKolory(adresKomorki.AsCanonicalAddressR1C1, false);
                            }
                        rowNo += ea.Rows;
                    }

                    if (!zamapowalemWszystko) Komunikaty.ShowWarning(MenadzerJezykow.Instance.GetMsg(this, "NieWszystkoZmapowano"));
                }

                // Writes the new addresses into the grid cells.
                BindujMapowania();
            }

            else
            {
                // A single area must match the grid selection exactly, width and height.
                if (selectedAreas[0].Columns != sgMapowanie.Selection.Width)
                {
                    Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "MuszaBycTeSameWymiary"));
                    Cursor.Current = Cursors.Default;
                    return;
                }
                if (selectedAreas[0].Rows != sgMapowanie.Selection.Height)
                {
                    Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "MuszaBycTeSameWymiary"));
                    Cursor.Current = Cursors.Default;
                    return;
                }

                for (int x = 0; x < selectedAreas[0].Columns; x++)
                {
                    for (int y = 0; y < selectedAreas[0].Rows; y++)
                    {
                        if (this.PobierzMapowaniekomorki(sgMapowanie.Selection.Normalized.SX + x, sgMapowanie.Selection.Normalized.SY + y) != null)
                        {
                            Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "KomorkiJuzZmapowane"));
                            Cursor.Current = Cursors.Default;
                            return;
                        }
                    }
                }

                // Same per-cell rules as the multi-area branch, with Excel and grid offsets equal.
                bool zamapowalemWszystko = true;
                for (int x = 0; x < selectedAreas[0].Columns; x++)
                    for (int y = 0; y < selectedAreas[0].Rows; y++)
                    {
                        if (sgMapowanie.Cells[sgMapowanie.Selection.Normalized.SX + x, sgMapowanie.Selection.Normalized.SY + y].Grayed)
                            continue;

                        bool petla = true;

                        for (int i2 = 0; i2 < sgMapowanie.FixedCols; i2++)
                            if (sgMapowanie.Cells[i2, sgMapowanie.Selection.Normalized.SY + y].MergeStartCell.Text == "") petla = false;
                        for (int i2 = 0; i2 < sgMapowanie.FixedRows; i2++)
                            if (sgMapowanie.Cells[sgMapowanie.Selection.Normalized.SX + x, i2].MergeStartCell.Text == "") petla = false;

                        if (!petla)
                        {
                            zamapowalemWszystko = false;
                            continue;
                        }

                        ExcelAddress ea = new ExcelAddress(ModulStartowy.Connector.RCNames, selectedAreas[0].Worksheet, selectedAreas[0].StartRow + y, selectedAreas[0].StartColumn + x);
                        model.ListaMapowan.Add(UtworzMapowanieKomorki(sgMapowanie.Selection.Normalized.SX + x, sgMapowanie.Selection.Normalized.SY + y, null, ea));
                        this.NadajKolory(ea.AsCanonicalAddressR1C1, false);
                    }
                if (!zamapowalemWszystko) Komunikaty.ShowWarning(MenadzerJezykow.Instance.GetMsg(this, "NieWszystkoZmapowano"));
                BindujMapowania();
            }

            this.Modified = true;
            Cursor.Current = Cursors.Default;

            return;
        }

        /// <summary>
        /// Clears mappings according to the selected grid section. In the data section, it removes
        /// the mappings of the selected cells. In a column or row header, it also clears the header
        /// value and removes every mapping in that whole column or row. It restores the Excel
        /// colours of removed cells and regenerates the grid after header changes.
        /// </summary>
        private void bWyczysc_Click(object sender, EventArgs e)
        {
            if (zmapowanyMireMex != null)
            {
                DaneSkoroszytu dsz = MenadzerDanychSkoroszytu.Instance.Odczytaj(workbook);
                dsz.RejestrujModyfikacjeMapowaniaSwiataZmiennych(zmapowanyMireMex.HashSwiataZmiennych);
                dsz.Zapisz(workbook);
            }

            // int.MinValue in the selection marks that nothing is selected.
            if (sgMapowanie.Selection.Normalized.SX == int.MinValue || sgMapowanie.Selection.Normalized.SY == int.MinValue) return;
            Cursor.Current = Cursors.WaitCursor;
            for (int i = sgMapowanie.Selection.Width, j = sgMapowanie.Selection.Height, x = 0; x < i; x++)
            {
                for (int y = 0; y < j; y++)
                {
                    switch (sgMapowanie.SelectedSection)
                    {
                        case szStringGrid.SelectionSection.data:
                            Mapowanie mapowanie = PobierzMapowaniekomorki(sgMapowanie.Selection.Normalized.SX + x, sgMapowanie.Selection.Normalized.SY + y);
                            if (mapowanie != null)
                            {
                                model.ListaMapowan.Remove(mapowanie);
                                sgMapowanie.Cells[sgMapowanie.Selection.Normalized.SX + x, sgMapowanie.Selection.Normalized.SY + y].Text = "";
                                this.ZresetujKolory(mapowanie.AdresKomorki.AsCanonicalAddressR1C1);
                            }
                            break;
                        case szStringGrid.SelectionSection.columnHeader:
                            szStringGrid.Cell cell = sgMapowanie.Cells[sgMapowanie.Selection.Normalized.SX + x, sgMapowanie.Selection.Normalized.SY + y];
                            cell.Text = null;
                            // Clearing Wartosc on the tagged attribute-value object changes the
                            // stored header value, not just the grid text.
                            if (cell.Tag != null) cell.Tag.Wartosc = null;
                            // Scans every data row below the fixed rows, so mappings in this
                            // column outside the selection are removed too.
                            for (int j2 = sgMapowanie.FixedRows; j2 < sgMapowanie.Rows.Length; j2++)
                            {
                                mapowanie = PobierzMapowaniekomorki(sgMapowanie.Selection.Normalized.SX + x, j2);
                                if (mapowanie != null)
                                {
                                    model.ListaMapowan.Remove(mapowanie);
                                    sgMapowanie.Cells[sgMapowanie.Selection.Normalized.SX + x, j2].Text = "";
                                    this.ZresetujKolory(mapowanie.AdresKomorki.AsCanonicalAddressR1C1);
                                }
                            }
                            break;
                        case szStringGrid.SelectionSection.rowHeader:
                            cell = sgMapowanie.Cells[sgMapowanie.Selection.Normalized.SX + x, sgMapowanie.Selection.Normalized.SY + y];
                            cell.Text = null;
                            if (cell.Tag != null) cell.Tag.Wartosc = null;
                            for (int i2 = sgMapowanie.FixedCols; i2 < sgMapowanie.Columns.Length; i2++)
                            {
                                mapowanie = PobierzMapowaniekomorki(i2, sgMapowanie.Selection.Normalized.SY + y);
                                if (mapowanie != null)
                                {
                                    model.ListaMapowan.Remove(mapowanie);
                                    sgMapowanie.Cells[i2, sgMapowanie.Selection.Normalized.SY + y].Text = "";
                                    this.ZresetujKolory(mapowanie.AdresKomorki.AsCanonicalAddressR1C1);
                                }
                            }
                            break;
                    }
                }
            }
            // Header values have changed, so the grid is regenerated. Data-section clearing edits
            // cells in place instead.
            if (sgMapowanie.SelectedSection != szStringGrid.SelectionSection.data) PivotPanel_ItemsReorganized();
            this.Modified = true;
            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// The context-menu item runs the same handler as the Mapuj button.
        /// </summary>
        private void sgcmMapuj_Click(object sender, EventArgs e)
        {
            this.bMapuj_Click(bMapuj, new EventArgs());
        }
        /// <summary>
        /// The context-menu item runs the same handler as the Wyczyść button.
        /// </summary>
        private void sgcmWyczyscMapowanie_Click(object sender, EventArgs e)
        {
            this.bWyczysc_Click(bWyczysc, new EventArgs());
        }
        /// <summary>
        /// Sizes every grid column to fit its content.
        /// </summary>
        private void sgcmDopasujSzerokoscKolumn_Click(object sender, EventArgs e)
        {
            sgMapowanie.FitAllColumns();
        }

        /// <summary>
        /// Sizes every grid row to fit its content.
        /// </summary>
        private void sgcmDopasujSzerokoscWierszy_Click(object sender, EventArgs e)
        {
            sgMapowanie.FitAllRows();
        }
        /// <summary>
        /// Reloads the control from the workbook. It first clears both panels, the tree's mapping
        /// flags and the model's mapping lists. If the stored data is valid for the model, it
        /// restores the mappings, both panels and the version cell address. Panels that end up
        /// empty get default measures and model elements. The grid is then regenerated and the
        /// cells repainted. Pass _uaktualnijListeMapowan as true to rebuild the combo box from the
        /// stored entries.
        /// </summary>
        public void OdczytajDaneSkoroszytu(object _workbook, bool _uaktualnijListeMapowan)
        {
            workbook = _workbook;

            szPivotPanelVertical.Controls.Clear();
            szPivotPanelHorizontal.Controls.Clear();

            foreach (WymiarNode wn in drzewoWymiarow.Nodes)
                ResetujWezelDrzewaWymiarow(wn);


            model.ListaMapowan.Clear();
            model.ListaMapowanAtrybutowWymiarow.Clear();

            if (_uaktualnijListeMapowan)
            {
                cbListaMapowan.Items.Clear();
                // Index 0 always holds an entry with no saved mapping, standing for a new mapping.
                cbListaMapowan.Items.Add(new PozycjaMapowania(0, null));
            }

            if (workbook != null)
            {
                DaneSkoroszytu dane = MenadzerDanychSkoroszytu.Instance.Odczytaj(workbook, true);

                if (_uaktualnijListeMapowan)
                {
                    int idx = 1;
                    // Only entries for this model's identifier and data server are listed,
                    // numbered from 1.
                    foreach (ZmapowanyMireMex zsz in dane.ListaMapowan) if (zsz.IdentyfikatorSwiataZmiennych == model.Identyfikator && zsz.SerwerDanych.Porownaj(model.SerwerDanych))
                        {
                            cbListaMapowan.Items.Add(new PozycjaMapowania(idx, zsz));
                            idx++;
                        }

                    // The handler is detached while the index is set in code, so this does not
                    // trigger a save prompt or a recursive reload.
                    cbListaMapowan.SelectedIndexChanged -= this.cbListaMapowan_SelectedIndexChanged;
                    cbListaMapowan.SelectedIndex = cbListaMapowan.Items.Count > 1 ? 1 : 0;
                    szUsunMapowanie.Enabled = cbListaMapowan.SelectedIndex > 0;
                    cbListaMapowan.SelectedIndexChanged += this.cbListaMapowan_SelectedIndexChanged;

                    // Stays null when no saved entry exists and index 0 is selected.
                    zmapowanyMireMex = ((PozycjaMapowania)cbListaMapowan.SelectedItem).Zsz;
                }

                if (dane.CzySkoroszytPoprawnieZmapowanyNaModel(zmapowanyMireMex, model))
                {
                    dane.OdtworzMapowaniaModelu(zmapowanyMireMex, model);
                    dane.OdtworzPivotPanel(zmapowanyMireMex, model, drzewoWymiarow, szPivotPanelHorizontal, OrientacjaPivotPanela.Pozioma);
                    dane.OdtworzPivotPanel(zmapowanyMireMex, model, drzewoWymiarow, szPivotPanelVertical, OrientacjaPivotPanela.Pionowa);

                    if (zmapowanyMireMex != null && model.PosiadaWersjonowanieMiar)
                    {
                        // The version cell is the attribute mapping whose SQL name is "wersja",
                        // the same name that bWersjaMapuj_Click creates.
                        foreach (string key in zmapowanyMireMex.ListaAtrybutowWymiarow.Keys)
                            if (zmapowanyMireMex.ListaAtrybutowWymiarow[key].NazwaSQLAtrybutuWymiaru == "wersja") tbWersjaAdresMapowanejKomorki.Text = zmapowanyMireMex.ListaAtrybutowWymiarow[key].AdresKomorki.AsCanonicalAddress;
                    }

                }
            }

            // With both panels empty, measures go to the horizontal panel and, when the business
            // model is used, the model element goes to the vertical panel.
            if (szPivotPanelVertical.Controls.Count == 0 && szPivotPanelHorizontal.Controls.Count == 0)
            {
                szPivotPanelElement elementMiar = new szPivotPanelElement(szPivotPanelElement.PivotPanelElementType.ppetMiary, MenadzerJezykow.Instance.GetMsg(this, "Miary"), model.MiaryFizyczne);
                szPivotPanelHorizontal.DodajKontrolke(model, 0, elementMiar, false);

                if (!model.ModelBiznesowyNiewykorzystywany)
                {
                    szPivotPanelElement elementModelu = new szPivotPanelElement(szPivotPanelElement.PivotPanelElementType.ppetModel, MenadzerJezykow.Instance.GetMsg(this, "Model"), model.ModelBiznesowy);
                    szPivotPanelVertical.DodajKontrolke(model, 0, elementModelu, false);
                }
            }
            else
            {
                if (szPivotPanelVertical.Controls.Count == 0)
                {
                    // A measures element on the horizontal panel means the model element is
                    // missing, and a model element means measures are missing. When both or
                    // neither are present, nothing is added.
                    bool czyMaZPionowej = false, czyMaZPoziomej = false;
                    foreach (szPivotPanelElement elem in szPivotPanelHorizontal.Controls)
                    {
                        switch (elem.Type)
                        {
                            case szPivotPanelElement.PivotPanelElementType.ppetMiary: czyMaZPoziomej = true; break;
                            case szPivotPanelElement.PivotPanelElementType.ppetModel: czyMaZPionowej = true; break;
                        }
                    }

                    szPivotPanelElement nowyElement = null;
                    if (czyMaZPoziomej && !czyMaZPionowej) nowyElement = new szPivotPanelElement(szPivotPanelElement.PivotPanelElementType.ppetModel, MenadzerJezykow.Instance.GetMsg(this, "Model"), model.ModelBiznesowy);
                    if (czyMaZPionowej && !czyMaZPoziomej) nowyElement = new szPivotPanelElement(szPivotPanelElement.PivotPanelElementType.ppetMiary, MenadzerJezykow.Instance.GetMsg(this, "Miary"), model.MiaryFizyczne);
                    // A model element is added only when the business model is in use. A measures
                    // element is always added once chosen.
                    if (nowyElement != null && (nowyElement.Type == szPivotPanelElement.PivotPanelElementType.ppetMiary || !model.ModelBiznesowyNiewykorzystywany))
                    {
                        szPivotPanelVertical.DodajKontrolke(model, 0, nowyElement, false);
                        nowyElement.RefreshFilter();
                    }
                }
                if (szPivotPanelHorizontal.Controls.Count == 0)
                {
                    bool czyMaZPionowej = false, czyMaZPoziomej = false;
                    foreach (szPivotPanelElement elem in szPivotPanelVertical.Controls)
                    {
                        switch (elem.Type)
                        {
                            case szPivotPanelElement.PivotPanelElementType.ppetMiary: czyMaZPoziomej = true; break;
                            case szPivotPanelElement.PivotPanelElementType.ppetModel: czyMaZPionowej = true; break;
                        }
                    }

                    szPivotPanelElement nowyElement = null;
                    // Mirror case: the horizontal panel is empty, so whatever the vertical panel
                    // lacks is added horizontally. For example, a vertical panel holding only the
                    // model element gets measures added at position 0.
                    if (czyMaZPoziomej && !czyMaZPionowej) nowyElement = new szPivotPanelElement(szPivotPanelElement.PivotPanelElementType.ppetModel, MenadzerJezykow.Instance.GetMsg(this, "Model"), model.ModelBiznesowy);
                    if (czyMaZPionowej && !czyMaZPoziomej) nowyElement = new szPivotPanelElement(szPivotPanelElement.PivotPanelElementType.ppetMiary, MenadzerJezykow.Instance.GetMsg(this, "Miary"), model.MiaryFizyczne);
                    if (nowyElement != null && (nowyElement.Type == szPivotPanelElement.PivotPanelElementType.ppetMiary || !model.ModelBiznesowyNiewykorzystywany))
                    {
                        szPivotPanelHorizontal.DodajKontrolke(model, 0, nowyElement, false);
                        nowyElement.RefreshFilter();
                    }
                }
            }

            // Regenerates the grid without marking the control modified.
            this.PivotPanel_ItemsReorganized();

            if (cbOznaczKolorem.Checked)
            {
                // Stored colours are restored before painting, so every recorded original colour
                // belongs to the newly loaded mappings.
                this.ZresetujKolory();
                this.NadajKolory();
            }

            // Assigns the field directly, so no OnModified event is raised for the reload.
            modified = false;
        }
        /// <summary>
        /// Saves the model's mappings and both panels into the workbook's data. If Excel calculates
        /// automatically, it is switched to manual for the write and back afterwards. When the
        /// current entry was new, the saved entry is appended to the combo box, numbered by its
        /// position. Pass _nieZmieniajAktywnegoMapowania as true to keep the combo's current
        /// selection.
        /// </summary>
        public void ZapiszDaneDoSkoroszytu(bool _nieZmieniajAktywnegoMapowania)
        {
            if (workbook != null)
            {
                if (MenadzerKonfiguracji.Instance.Consts.AktywnyTrybPracy.ObliczanieMSExcel == TrybyPracyClass.ObliczanieMSExcelEnum.Automatyczne) ModulStartowy.Connector.SetCalculateManual(true);

                bool czyTrzebaDodacNowyWpisDoListyMapowan = (zmapowanyMireMex == null);

                DaneSkoroszytu dane = MenadzerDanychSkoroszytu.Instance.Odczytaj(workbook);
                // Returns the stored entry, so a new mapping gets its entry here and later saves
                // update it.
                zmapowanyMireMex = dane.DodajMapowaniaModelu(zmapowanyMireMex, model);
                dane.DodajPivotPanel(model, szPivotPanelHorizontal, OrientacjaPivotPanela.Pozioma);
                dane.DodajPivotPanel(model, szPivotPanelVertical, OrientacjaPivotPanela.Pionowa);
                dane.Zapisz(workbook);

                if (MenadzerKonfiguracji.Instance.Consts.AktywnyTrybPracy.ObliczanieMSExcel == TrybyPracyClass.ObliczanieMSExcelEnum.Automatyczne) ModulStartowy.Connector.SetCalculateManual(false);

                if (czyTrzebaDodacNowyWpisDoListyMapowan)
                {
                    // The new item's number equals the item count before adding, so it continues
                    // the numbering after the existing entries.
                    cbListaMapowan.Items.Add(new PozycjaMapowania(cbListaMapowan.Items.Count, zmapowanyMireMex));

                    if (!_nieZmieniajAktywnegoMapowania)
                    {
                        // The handler is detached so that selecting the new item in code does not
                        // reload the workbook data.
                        cbListaMapowan.SelectedIndexChanged -= this.cbListaMapowan_SelectedIndexChanged;
                        cbListaMapowan.SelectedIndex = cbListaMapowan.Items.Count - 1;
                        szUsunMapowanie.Enabled = cbListaMapowan.SelectedIndex > 0;
                        cbListaMapowan.SelectedIndexChanged += this.cbListaMapowan_SelectedIndexChanged;
                    }
                }

                this.Modified = false;
            }
        }
        /// <summary>
        /// Refreshes the workbook data held by the manager, then runs a full Init. Init resets
        /// colours and rebuilds the combo box and panels.
        /// </summary>
        public void OdswiezDaneSkoroszytu()
        {
            if (workbook != null)
            {
                MenadzerDanychSkoroszytu.Instance.Odswiez(workbook);
                this.Init(model, drzewoWymiarow, workbook);
            }
        }
        /// <summary>
        /// Compares the grid selection with the Excel selection and shows the result as an icon.
        /// The label text shows height first, then width. Excel areas are joined the same way as in
        /// bMapuj_Click.
        /// </summary>
        private void sgMapowanie_OnSelectionChanged()
        {
            lModelRozmiarZaznaczenia.Text = Convert.ToString(sgMapowanie.RealSelectionHeight) + "x" + Convert.ToString(sgMapowanie.RealSelectionWidth);

            int excelSelectionWidth = 0;
            int excelSelectionHeight = 0;

            List<ExcelArea> selectedCells = ModulStartowy.Connector.GetSelectedAreas();
            if (MenadzerKonfiguracji.Instance.Consts.KierunekScalaniaZaznaczonychZakresow == ConstsClass.KierunkiScalaniaZaznaczonychZakresow.Poziomo)
            {
                excelSelectionHeight = (selectedCells[0]).Rows;
                foreach (ExcelArea ea in selectedCells)
                {
                    excelSelectionWidth += ea.Columns;
                    // int.MinValue marks areas of unequal height that cannot be joined, and the
                    // icon is then hidden.
                    if (ea.Rows != excelSelectionHeight) excelSelectionHeight = int.MinValue;
                }
            }
            else
            {
                excelSelectionWidth = (selectedCells[0]).Columns;
                foreach (ExcelArea ea in selectedCells)
                {
                    excelSelectionHeight += ea.Rows;
                    if (ea.Columns != excelSelectionWidth) excelSelectionWidth = int.MinValue;
                }
            }

            if (excelSelectionWidth != int.MinValue && excelSelectionHeight != int.MinValue)
            {
                int excelIlosc = excelSelectionWidth * excelSelectionHeight;
                int modelIlosc = sgMapowanie.RealSelectionWidth * sgMapowanie.RealSelectionHeight;

                if (excelSelectionWidth != sgMapowanie.RealSelectionWidth || excelSelectionHeight != sgMapowanie.RealSelectionHeight)
                {
                    // Unequal shapes get one of three images: more Excel cells, fewer Excel cells,
                    // or the same count. An Excel 2×3 against a grid 3×2 has 6 cells each and gets
                    // the cancel image.
                    if (modelIlosc < excelIlosc) pbZaznaczenie.Image = global::MireMex.Properties.Resources.zaznacz_wiecej;
                    else if (modelIlosc > excelIlosc) pbZaznaczenie.Image = global::MireMex.Properties.Resources.zaznacz_mniej;
                    else pbZaznaczenie.Image = global::MireMex.Properties.Resources.cancel;
                    pbZaznaczenie.Visible = true;
                }
                else
                {
                    pbZaznaczenie.Image = global::MireMex.Properties.Resources.accept;
                    pbZaznaczenie.Visible = true;
                }
            }
            else pbZaznaczenie.Visible = false;
        }

        /// <summary>
        /// Always restores the original colours first, then repaints only while the box is checked.
        /// </summary>
        private void cbOznaczKolorem_CheckedChanged(object sender, EventArgs e)
        {
            this.ZresetujKolory();
            if (cbOznaczKolorem.Checked) this.NadajKolory();
        }
        /// <summary>
        /// Restores every colour recorded for the active workbook, keyed by its full name, and
        /// empties the record. It does nothing when there is no active workbook or name.
        /// </summary>
        public void ZresetujKolory()
        {
            object workbook = ModulStartowy.Connector.GetActiveWorkBook();
            string workBookFullName = ModulStartowy.Connector.GetWorkBookFullName(workbook);
            if (workbook == null || workBookFullName == null) return;

            if (poprzednieKoloryKomorek.ContainsKey(workBookFullName))
            {
                foreach (String ea in poprzednieKoloryKomorek[workBookFullName].Keys)
                    ModulStartowy.Connector.SetBackgroundColor(new ExcelAddress(ModulStartowy.Connector.RCNames, ea), (int)poprzednieKoloryKomorek[workBookFullName][ea], false);
                poprzednieKoloryKomorek[workBookFullName].Clear();
            }

        }
        /// <summary>
        /// Restores one cell and removes it from the record. This happens only while colouring is
        /// on and the address was recorded.
        /// </summary>
        private void ZresetujKolory(string ea)
        {
            object workbook = ModulStartowy.Connector.GetActiveWorkBook();
            string workBookFullName = ModulStartowy.Connector.GetWorkBookFullName(workbook);
            if (workbook == null || workBookFullName == null) return;

            if (poprzednieKoloryKomorek.ContainsKey(workBookFullName) && cbOznaczKolorem.Checked)
                if (poprzednieKoloryKomorek[workBookFullName].ContainsKey(ea))
                {
                    ModulStartowy.Connector.SetBackgroundColor(new ExcelAddress(ModulStartowy.Connector.RCNames, ea), (int)poprzednieKoloryKomorek[workBookFullName][ea], false);
                    poprzednieKoloryKomorek[workBookFullName].Remove(ea);
                }
        }
        /// <summary>
        /// Paints one cell, with the dimension colour when wymiar is true and the data colour
        /// otherwise. The original colour is recorded only the first time, so repeated painting
        /// never replaces it. An address that is already recorded is left as it is.
        /// </summary>
        private void NadajKolory(string ea, bool wymiar)
        {
            object workbook = ModulStartowy.Connector.GetActiveWorkBook();
            string workBookFullName = ModulStartowy.Connector.GetWorkBookFullName(workbook);
            if (workbook == null || workBookFullName == null) return;

            if (this.cbOznaczKolorem.Checked)
            {
                if (!poprzednieKoloryKomorek.ContainsKey(workBookFullName))
                    poprzednieKoloryKomorek.Add(workBookFullName, new Dictionary<string, int>());

                if (!poprzednieKoloryKomorek[workBookFullName].ContainsKey(ea))
                {
                    poprzednieKoloryKomorek[workBookFullName].Add(ea, ModulStartowy.Connector.GetBackgroundColor(new ExcelAddress(ModulStartowy.Connector.RCNames, ea), false));
                    if (wymiar) ModulStartowy.Connector.SetBackgroundColor(new ExcelAddress(ModulStartowy.Connector.RCNames, ea), 0xD0D0FF, false);
                    else ModulStartowy.Connector.SetBackgroundColor(new ExcelAddress(ModulStartowy.Connector.RCNames, ea), 0xD0FFFF, false);
                }
            }
        }
        /// <summary>
        /// Paints every attribute mapping and every cell mapping of the model. Unlike the
        /// single-cell overload, it does not check the checkbox, and it repaints cells that are
        /// already recorded. It records an original colour only when one is missing.
        /// </summary>
        private void NadajKolory()
        {
            object workbook = ModulStartowy.Connector.GetActiveWorkBook();
            string workBookFullName = ModulStartowy.Connector.GetWorkBookFullName(workbook);
            if (workbook == null || workBookFullName == null) return;

            if (!poprzednieKoloryKomorek.ContainsKey(workBookFullName))
                poprzednieKoloryKomorek.Add(workBookFullName, new Dictionary<string, int>());


            foreach (MapowanieAtrybutuWymiaru maw in this.model.ListaMapowanAtrybutowWymiarow)
            {
                if (!poprzednieKoloryKomorek[workBookFullName].ContainsKey(maw.AdresKomorki.AsCanonicalAddressR1C1))
                    poprzednieKoloryKomorek[workBookFullName].Add(maw.AdresKomorki.AsCanonicalAddressR1C1, ModulStartowy.Connector.GetBackgroundColor(maw.AdresKomorki, false));
                // Attribute mappings use the same colour as NadajKolory(ea, true), and cell
                // mappings below use the same colour as NadajKolory(ea, false).
                ModulStartowy.Connector.SetBackgroundColor(maw.AdresKomorki, 0xD0D0FF, false);
            }

            foreach (Mapowanie m in this.model.ListaMapowan)
            {
                if (!poprzednieKoloryKomorek[workBookFullName].ContainsKey(m.AdresKomorki.AsCanonicalAddressR1C1))
                    poprzednieKoloryKomorek[workBookFullName].Add(m.AdresKomorki.AsCanonicalAddressR1C1, ModulStartowy.Connector.GetBackgroundColor(m.AdresKomorki, false));
                ModulStartowy.Connector.SetBackgroundColor(m.AdresKomorki, 0xD0FFFF, false);
            }
        }

        private void szDodajMapowanie_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// After confirmation, deletes the current saved mapping. It removes the workbook names of
        /// all its mapped cells and attribute cells, removes the entry from the stored data and
        /// saves it. It then drops the combo item, returns to the new-mapping entry and renumbers
        /// the remaining items. Only the first entry matching this mapping's identifier and data
        /// server is handled.
        /// </summary>
        private void szUsunMapowanie_Click(object sender, EventArgs e)
        {
            DialogResult dr = Komunikaty.ShowQuestionYesNo(MenadzerJezykow.Instance.GetMsg(this, "CzyUsunacMapowanie"));
            if (dr == DialogResult.Yes)
            {
                DaneSkoroszytu dsz = MenadzerDanychSkoroszytu.Instance.Odczytaj(workbook);

                foreach (ZmapowanyMireMex zsz in dsz.ListaMapowan)
                    if (zmapowanyMireMex.IdentyfikatorSwiataZmiennych == zsz.IdentyfikatorSwiataZmiennych && zmapowanyMireMex.SerwerDanych.Porownaj(zsz.SerwerDanych))
                    {
                        // Clearing the field first means the index change below does not ask
                        // whether to save changes.
                        this.modified = false;

                        List<string> adresyDoUsuniecia = new List<string>();
                        foreach (ZmapowanaKomorka zk in zsz.ListaKomorek.Values) adresyDoUsuniecia.Add(zk.HashKomorki);
                        foreach (ZmapowanyAtrybutWymiaru zaw in zsz.ListaAtrybutowWymiarow.Values) adresyDoUsuniecia.Add(zaw.HashKomorki);

                        // The cell hashes from both lists are deleted in one call, as workbook
                        // names.
                        ModulStartowy.Connector.Names_Delete(workbook, adresyDoUsuniecia);

                        dsz.UsunZmapowanyMireMex(zsz.HashSwiataZmiennych);
                        dsz.Zapisz(workbook);

                        cbListaMapowan.Items.Remove(cbListaMapowan.SelectedItem);
                        // The handler is still attached, so selecting index 0 reloads the workbook
                        // data for a new mapping.
                        cbListaMapowan.SelectedIndex = 0;

                        //Numeracja mapowań
                        int j = 0;
                        // Renumbering keeps the labels consecutive. Removing entry 2 of 0–3 leaves
                        // 0, 1 and 2.
                        foreach (PozycjaMapowania pm in cbListaMapowan.Items) pm.Idx = j++;

                        //odświeżenie potrzebne do zmiany nazewnictwa na liście
                        for (int i = 0; i < cbListaMapowan.Items.Count; i++) cbListaMapowan.Items[i] = cbListaMapowan.Items[i];

                        this.tbWersjaAdresMapowanejKomorki.Text = "";
                        return;
                    }
            }
        }

        /// <summary>
        /// Offers to save pending changes, then switches to the chosen entry and reloads without
        /// rebuilding the combo box. The save runs while zmapowanyMireMex still holds the previous
        /// entry, so the changes go to the mapping being left.
        /// </summary>
        private void cbListaMapowan_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.Modified)
            {
                DialogResult dr = Komunikaty.ShowQuestionYesNo(MenadzerJezykow.Instance.GetMsg(this, "CzyZapisacZmiany"));
                // Passing true keeps the user's new selection instead of jumping to a newly added
                // item.
                if (dr == DialogResult.Yes) ZapiszDaneDoSkoroszytu(true);
            }

            szUsunMapowanie.Enabled = cbListaMapowan.SelectedIndex > 0;
            zmapowanyMireMex = ((PozycjaMapowania)cbListaMapowan.SelectedItem).Zsz;
            tbWersjaAdresMapowanejKomorki.Text = "";

            this.OdczytajDaneSkoroszytu(workbook, false);
        }

        /// <summary>
        /// Maps the version attribute to one Excel cell. It is refused while a version cell is
        /// already shown. A non-integer value only produces a warning.
        /// </summary>
        private void bWersjaMapuj_Click(object sender, EventArgs e)
        {
            List<ExcelArea> selectedCells = ModulStartowy.Connector.GetSelectedAreas();
            if (selectedCells.Count != 1 || selectedCells[0].Columns == 0 || selectedCells[0].Rows == 0)
            {
                Lib.Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "TrzebaZaznaczycJednaKomorke"));
                return;
            }
            if (tbWersjaAdresMapowanejKomorki.Text != "")
            {
                Lib.Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "WymiarZostalZmapowany"));
                return;
            }

            object excelValue = ModulStartowy.Connector.GetValue(selectedCells[0].AsExcelAddress);
            int nn;
            if (excelValue == null || excelValue == Type.Missing || !Int32.TryParse(excelValue.ToString(), out nn))
                Lib.Komunikaty.ShowWarning(MenadzerJezykow.Instance.GetMsg(this, "NiezgodnyTypWymiaruLiczbaCalkowita"));

            // Creates an integer attribute named "wersja". That name is what bWersjaWyczysc_Click
            // and OdczytajDaneSkoroszytu look for.
            this.model.ListaMapowanAtrybutowWymiarow.Add(new MapowanieAtrybutuWymiaru(selectedCells[0].AsExcelAddress, new AtrybutWymiaru(model, null, "wersja", TypWartosci.twLiczba, false, false)));
            this.NadajKolory(selectedCells[0].AsExcelAddress.AsCanonicalAddressR1C1, true);
            // The text box shows the A1 form, while colours are keyed by the R1C1 form.
            tbWersjaAdresMapowanejKomorki.Text = selectedCells[0].AsExcelAddress.AsCanonicalAddress;

            this.Modified = true;

            return;
        }

        /// <summary>
        /// Removes the first "wersja" attribute mapping and restores its colour. The break right
        /// after Remove ends the enumeration, so the loop never continues over the changed list.
        /// </summary>
        private void bWersjaWyczysc_Click(object sender, EventArgs e)
        {
            foreach (MapowanieAtrybutuWymiaru maw in this.model.ListaMapowanAtrybutowWymiarow) if (maw.AtrybutWymiaru.NazwaSQL == "wersja")
                {
                    this.ZresetujKolory(maw.AdresKomorki.AsCanonicalAddressR1C1);
                    this.model.ListaMapowanAtrybutowWymiarow.Remove(maw);
                    break;
                }
            tbWersjaAdresMapowanejKomorki.Text = "";
            this.Modified = true;
        }

        /// <summary>
        /// Searches the dimension tree after each text change, ignoring case and surrounding
        /// spaces. An exact name match anywhere wins; otherwise the first node containing the text
        /// is selected. The local model variable shadows the field and refers to the tree model.
        /// </summary>
        private void tbSzukaj_OnTextChanged()
        {
            string searchString = this.tbSzukaj.Text.ToLower().Trim();
            TreeModel model = (TreeModel)this.tvWymiary.Model;
            bool znaleziono = false;
            foreach (Node node in model.Nodes)
            {
                if (tbSzukaj_Szukaj(node, searchString, true)) { znaleziono = true; break; }
            }
            if (!znaleziono)
            {
                foreach (Node node in model.Nodes)
                {
                    if (tbSzukaj_Szukaj(node, searchString, false)) { break; }
                }
            }
        }
        /// <summary>
        /// Finds the next match after the selected node. It searches the node's descendants, then
        /// the following siblings of the node and of each ancestor, using exact matching. If that
        /// fails, it repeats the pass, still exact among the descendants but substring among the
        /// siblings. There is no wrap-around to the start of the tree.
        /// </summary>
        private void tbSzukaj_OnSearchNext()
        {
            string searchString = this.tbSzukaj.Text.ToLower().Trim();
            if (this.tvWymiary.SelectedNode != null)
            {
                Node currentNode = (Node)this.tvWymiary.SelectedNode.Tag;
                if (currentNode != null)
                {
                    foreach (Node node in currentNode.Nodes)
                    {
                        if (tbSzukaj_Szukaj(node, searchString, true)) return;
                    }
                    // Moving up through the parents and taking each one's following siblings
                    // visits the rest of the tree in order, after the current position.
                    for (Node node = currentNode; node != null; node = node.Parent)
                    {
                        Node next = node.NextNode;
                        while (next != null)
                        {
                            if (tbSzukaj_Szukaj(next, searchString, true)) return;
                            next = next.NextNode;
                        }
                    }

                    currentNode = (Node)this.tvWymiary.SelectedNode.Tag;
                    foreach (Node node in currentNode.Nodes)
                    {
                        if (tbSzukaj_Szukaj(node, searchString, true)) return;
                    }
                    for (Node node = currentNode; node != null; node = node.Parent)
                    {
                        Node next = node.NextNode;
                        while (next != null)
                        {
                            if (tbSzukaj_Szukaj(next, searchString, false)) return;
                            next = next.NextNode;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Depth-first search that checks a node before its children. The first match is selected
        /// in tvWymiary and ends the search.
        /// </summary>
        private bool tbSzukaj_Szukaj(Node node, string serachString, bool dokladnie)
        {
            if ((dokladnie && node.Text.ToLower().Trim() == serachString) || (!dokladnie && node.Text.ToLower().Trim().Contains(serachString)))
            {
                this.tvWymiary.SelectedNode = node.AdvNode;
                return true;
            }
            else
            {
                foreach (Node n in node.Nodes) if (tbSzukaj_Szukaj(n, serachString, dokladnie)) return true;
                return false;
            }
        }

        /// <summary>
        /// Appends the selected tree attribute as a dimension element at the end of the vertical
        /// panel.
        /// </summary>
        private void bW_Click(object sender, EventArgs e)
        {
            if (this.tvWymiary.SelectedNode == null) return;
            WymiarNode wn = (WymiarNode)this.tvWymiary.SelectedNode.Tag;


            szPivotPanelElement newElement = new szPivotPanelElement(szPivotPanelElement.PivotPanelElementType.ppetWymiar, wn.AtrybutWymiaru.Nazwa, wn);
            szPivotPanelVertical.DodajKontrolke(model, szPivotPanelVertical.Controls.Count, newElement, true);
        }
        /// <summary>
        /// Appends the selected tree attribute as a dimension element at the end of the horizontal
        /// panel.
        /// </summary>
        private void bK_Click(object sender, EventArgs e)
        {
            if (this.tvWymiary.SelectedNode == null) return;
            WymiarNode wn = (WymiarNode)this.tvWymiary.SelectedNode.Tag;

            szPivotPanelElement newElement = new szPivotPanelElement(szPivotPanelElement.PivotPanelElementType.ppetWymiar, wn.AtrybutWymiaru.Nazwa, wn);
            this.szPivotPanelHorizontal.DodajKontrolke(model, this.szPivotPanelHorizontal.Controls.Count, newElement, true);
        }
        /// <summary>
        /// Selects every cell of the mapping grid.
        /// </summary>
        private void bA_Click(object sender, EventArgs e)
        {
            this.sgMapowanie.SelectAll();
        }

        /// <summary>
        /// Pozycja na liście mapowań skoroszytu.
        /// </summary>
        private class PozycjaMapowania
        {
            /// <summary>
            /// Display number; 0 marks the new-mapping entry.
            /// </summary>
            private int idx;
            /// <summary>
            /// Saved entry, or null for the new-mapping entry.
            /// </summary>
            private ZmapowanyMireMex zsz;

            /// <summary>
            /// Settable so the list can be renumbered after an entry is deleted.
            /// </summary>
            public int Idx
            {
                get { return idx; }
                set { idx = value; }
            }

            public ZmapowanyMireMex Zsz
            {
                get { return zsz; }
            }

            public PozycjaMapowania(int _idx, ZmapowanyMireMex _zsz)
            {
                idx = _idx;
                zsz = _zsz;
            }

            public override string ToString()
            {
                // Index 0 shows the translated "Nowe" text. Other items show the "Mapowanie" text
                // followed by the number, so index 2 shows that text with "2" appended.
                return idx == 0 ? szMapowanieModelu.Lang.GetMsg("Nowe") : szMapowanieModelu.Lang.GetMsg("Mapowanie") + idx;
            }
        }

    }
}
