/*
 * A WinForms user control that loads the Wymiar definitions stored in the "MireMex" database and
 * shows them in a TreeViewAdv as chains of AtrybutWymiaru levels, optionally with their
 * WartoscAtrybutuWymiaru values. It lets the user add, edit, delete and import levels and values.
 * Every edit changes the in-memory lists wymiaryWspolne and listaWartosci and appends matching
 * operations to the shared ListaOperacjiWW.Instance.Operacje queue. Init must run before any
 * handler, since it sets serwerDanych and both lists. Saving runs the queue, rewrites the stored
 * definitions and deletes each model's _dane rows that no longer join to the shared tables.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using ExcelConnector;

using Lib;

using Aga.Controls;
using Aga.Controls.Tree;
using Aga.Controls.Tree.NodeControls;

using MireMex.Dialogs;
using MireMex.Kontrolki;
using MireMex.Model;
using MireMex.Model.Serwery;
using MireMex.Model.Struktura.KreatorBazyDanych;
using MireMex.Model.Struktura.KreatorBazyDanych.Operacje;
using Msg = Lib.Komunikaty;

namespace MireMex.Model.Struktura.Wymiary
{
    public class EdytorWymiarowWspolnych : UserControl
    {
        /// <summary>
        /// bwDrzewo_Usun_Click collects each deleted attribute here. bZapisz_Click_OLD walks each
        /// entry from its Leaf up to the entry itself, drops the stored table of every level on the
        /// way, and then empties the list.
        /// </summary>
        List<AtrybutWymiaru> listaAtrybutowWymiarowDoUsuniecia = new List<AtrybutWymiaru>();
        /// <summary>
        /// Root level of the in-memory value tree: only values with no parent value are kept here.
        /// Lower-level values live in the WartosciAtrybutuWymiaruPodrzedne list of their parent
        /// value, so any lookup has to descend from this list, as
        /// PobierzListeWartosciAtrybutuWymiaru does.
        /// </summary>
        private List<WartoscAtrybutuWymiaru> listaWartosci;
        /// <summary>
        /// Dirty flag. Every accepted edit sets it to true, and Init and a completed save reset it
        /// to false. Inline renames set it as soon as editing starts, even if the edit is later
        /// cancelled.
        /// </summary>
        public bool wprowadzonoZmiany = false;
        /// <summary>
        /// Chooses between a tree that shows only attribute levels and a tree in which each
        /// attribute node also holds its value nodes. The choice reaches every OdswiezGalezie and
        /// Aktualizuj call as a bool and decides which value-editing buttons are enabled.
        /// </summary>
        private enum DisplayContext { ObiektyWymiaruWidoczne, ObiektyWymiaruNiewidoczne };        

        /// <summary>
        /// Starts as ObiektyWymiaruNiewidoczne in the constructor and changes only in the two
        /// view-switching click handlers, each of which rebuilds the whole tree.
        /// </summary>
        private DisplayContext displayContext;
        private ISerwerDanych serwerDanych;
        /// <summary>
        /// The Wymiar objects that form the tree roots, in display order. UtworzDrzewoWymiarow
        /// rebuilds the tree from this list, the name checks scan it, and saving writes every entry
        /// back. Removing a root node must also remove its Wymiar here, or the next save writes it
        /// again.
        /// </summary>
        private List<Wymiar> wymiaryWspolne;

        private System.ComponentModel.IContainer components = null;
        private Panel panel2;
        private szButton bwDrzewo_Usun;
        private szButton bwDrzewo_DodajGlowny;
        private szButton bwDrzewo_Wlasciwosci;
        private szButton bwDrzewo_DodajPodrzedny;
        private TreeViewAdv tvWymiary;
        private NodeIcon nodeIcon1;
        private NodeTextBox nodeTextBox1;
        private NodeIcon nodeIcon2;
        private szButton bwDrzewoBezObiektow;
        private szButton bwDrzewoZObiektami;
        private szButton bwDrzewo_ObiektWymiaru_Usun;
        private szButton bwDrzewo_ObiektWymiaru_Dodaj;
        private szButton bwDrzewo_ObiektWymiaru_Importuj;
        private TreeColumn treeColumn1;
        private TreeColumn treeColumn2;
        private Panel pIkonyEdycjiAtrybutow;
        private Panel pIkonyEdycjiObiektow;
        private szButton bwDrzewo_DodajWymiarCzasu;
        private Button bZapisz;
        private Panel panel1;
        private System.Windows.Forms.ToolTip toolTip;
        private SearchTextBox tbSzukaj;
        private szButton szListaOperacji;

        /// <summary>
        /// Public access to the root value list. UsunZDrzewaWartosciAtrybutowWymiarowBledneTypy
        /// starts from this list when it is called without a parent value.
        /// </summary>
        public List<WartoscAtrybutuWymiaru> ListaWartosci { get { return listaWartosci; } set { listaWartosci = value; } }
        /// <summary>
        /// Resolves the attribute node behind the current selection. If an attribute node is
        /// selected, that node is returned. If a value node directly under an attribute node is
        /// selected, its parent's tag is returned. With no selection or any other node kind the
        /// result is null, so callers that dereference it assume one of the first two cases.
        /// </summary>
        public WymiarWspolnyNode CurrentWymiarWspolnyNode
        {
            get
            {
                if (tvWymiary.CurrentNode != null)
                {
                    if (tvWymiary.CurrentNode.Tag is WymiarWspolnyNode) return (WymiarWspolnyNode)tvWymiary.CurrentNode.Tag;
                    else if (tvWymiary.CurrentNode.Tag is ObiektWymiaruNode && tvWymiary.CurrentNode.Parent.Tag is WymiarWspolnyNode) return (WymiarWspolnyNode)tvWymiary.CurrentNode.Parent.Tag;
                }
                return null;
            }
        }
        /// <summary>
        /// Returns the selected value node, or null when nothing is selected or an attribute node
        /// is selected.
        /// </summary>
        public ObiektWymiaruNode CurrentObiektWymiaruNode{
            get
            {
                if (tvWymiary.CurrentNode != null && tvWymiary.CurrentNode.Tag is ObiektWymiaruNode) return (ObiektWymiaruNode)tvWymiary.CurrentNode.Tag;
                else return null;
            }
        }
        public bool WprowadzonoZmiany { get { return wprowadzonoZmiany; } }

        /// <summary>
        /// Builds the controls and applies the MenadzerJezykow translations. It then replaces the
        /// column headers, the tooltip title and every button tooltip with localized messages,
        /// overwriting the texts set in InitializeComponent. The server and both lists stay unset
        /// until Init runs.
        /// </summary>
        public EdytorWymiarowWspolnych()
        {
            InitializeComponent();
            MenadzerJezykow.Instance.ApplyForControl(this);
            toolTip.ToolTipTitle = MenadzerJezykow.Instance.GetMsg(this, "tooltip_Informacja");
            treeColumn1.Header = MenadzerJezykow.Instance.GetMsg(this, "treeColumn1");
            treeColumn2.Header = MenadzerJezykow.Instance.GetMsg(this, "treeColumn2");
            toolTip.SetToolTip(bwDrzewo_DodajGlowny, MenadzerJezykow.Instance.GetMsg(this, "tooltip_0"));
            toolTip.SetToolTip(bwDrzewo_DodajPodrzedny, MenadzerJezykow.Instance.GetMsg(this, "tooltip_1"));
            toolTip.SetToolTip(bwDrzewo_Usun, MenadzerJezykow.Instance.GetMsg(this, "tooltip_2"));
            toolTip.SetToolTip(bwDrzewo_Wlasciwosci, MenadzerJezykow.Instance.GetMsg(this, "tooltip_3"));
            toolTip.SetToolTip(bwDrzewo_DodajWymiarCzasu, MenadzerJezykow.Instance.GetMsg(this, "tooltip_4"));
            toolTip.SetToolTip(bwDrzewo_ObiektWymiaru_Dodaj, MenadzerJezykow.Instance.GetMsg(this, "tooltip_5"));
            toolTip.SetToolTip(bwDrzewo_ObiektWymiaru_Usun, MenadzerJezykow.Instance.GetMsg(this, "tooltip_6"));
            toolTip.SetToolTip(bwDrzewo_ObiektWymiaru_Importuj, MenadzerJezykow.Instance.GetMsg(this, "tooltip_7"));
            toolTip.SetToolTip(bwDrzewoBezObiektow, MenadzerJezykow.Instance.GetMsg(this, "tooltip_8"));
            toolTip.SetToolTip(bwDrzewoZObiektami, MenadzerJezykow.Instance.GetMsg(this, "tooltip_9"));
            // The tree starts without value nodes, and Init builds it in this mode unless a view
            // button is clicked first.
            displayContext = DisplayContext.ObiektyWymiaruNiewidoczne;
        }
        /// <summary>
        /// Must be called once before the user interacts, since every handler uses serwerDanych,
        /// wymiaryWspolne and listaWartosci. It loads the stored definitions and values while
        /// connected, then disconnects. After that it builds the tree fully expanded, refreshes the
        /// button states and clears the dirty flag.
        /// </summary>
        public void Init(ISerwerDanych _serwerDanych)
        {
            serwerDanych = _serwerDanych;
            wymiaryWspolne = new List<Wymiar>();
            listaWartosci = new List<WartoscAtrybutuWymiaru>();

            // Reuses an open "MireMex" connection or opens a new one. If neither works, both lists
            // stay empty and the tree below is built with no roots.
            if (serwerDanych.Polaczony("MireMex") || serwerDanych.Polacz("MireMex"))
            {
                //import listy wymiarów wspólnych z bazy danych
                DataTable dtWymiaryWspolne = serwerDanych.Instance.WymiaryWspolne_PobierzListeWymiarow();
                if (dtWymiaryWspolne != null)
                {
                    Wymiar wymiar;
                    foreach (DataRow dr in dtWymiaryWspolne.Rows)
                    {
                        // The "dane" column holds a serialized Wymiar. Every loaded Wymiar is
                        // flagged Wspolny. Any row whose "iloscUzyc" converts to a nonzero number
                        // marks its Wymiar Zablokowany, and the handlers then block structural
                        // edits, deletion and the renaming of stored values for it.
                        wymiar = Wymiar.Deserialize(dr["dane"].ToString());
                        wymiar.Wspolny = true;
                        if (Lib.Conv.ToInt32(dr["iloscUzyc"]) != 0) wymiar.Zablokowany = true;
                        wymiaryWspolne.Add(wymiar);
                    }
                }

                //import listy wartości atrybutów wymiarów
                OdtworzListeWartosciAtrybutowWymiarow(listaWartosci, null, null);

                // Disconnects only after the value tree has been rebuilt from the server. That
                // rebuild walks every loaded Wymiar from its root level, so the definitions must
                // be loaded first.
                serwerDanych.Rozlacz();
            }
            
            //tworzenie drzewa wymiarów
            UtworzDrzewoWymiarow(serwerDanych, displayContext);
            tvWymiary.ExpandAll();

            // Called directly so that edit permissions and button states match the initial
            // selection without waiting for the user to change it.
            tvWymiary_SelectionChanged(tvWymiary, new EventArgs());
            
            //po otwarciu narzędzi nie ma wprowadzonych zmian
            wprowadzonoZmiany = false;
        }
        
        #region drzewo wymiarów

        /// <summary>
        /// Adds a new root Wymiar from the DodajWymiar dialog. Nothing changes unless the dialog
        /// returns OK and reports DodajNowyWymiar, and both the Wymiar SQL name and its first
        /// level's SQL name pass NazwaAtrybutuUnikalna. That check shows its own error when it
        /// fails.
        /// </summary>
        private void bwDrzewo_DodajGlowny_Click(object sender, EventArgs e)
        {
            DodajWymiar dodajWymiar = new DodajWymiar(null, false);
            if (dodajWymiar.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if (dodajWymiar.DodajNowyWymiar)
                {
                    Wymiar wymiar = dodajWymiar.UtworzNowyWymiar();
                    if (NazwaAtrybutuUnikalna(wymiar.NazwaSQL) && NazwaAtrybutuUnikalna(wymiar.AtrybutWymiaru.NazwaSQL))
                    {
                        wymiar.Wspolny = true;
                        wymiaryWspolne.Add(wymiar);
                        // WspolnyOpublikowany false marks the level as not yet written, and saving
                        // sets it back to true. aw then walks the new chain from the root through
                        // AtrybutPodrzedny and queues one AtrybutWymiaru_Dodaj per level with its
                        // parent's SQL name, null for the root, so parents are queued before
                        // children. For a chain A→B the queue gets (null, A) and then (A, B).
                        AtrybutWymiaru aw = wymiar.AtrybutWymiaru;
                        aw.WspolnyOpublikowany = false;
                        WymiarWspolnyNode wwNode = new WymiarWspolnyNode(this, wymiar, aw);
                        ((TreeModel)tvWymiary.Model).Nodes.Add(wwNode);
                        ZaznaczWezel(wwNode, true);

                        //dodaj nowe operacje
                        while (aw != null)
                        {
                            if (dodajWymiar.DodajNowyWymiar)
                            {
                                ListaOperacjiWW.Instance.Operacje.Add(new AtrybutWymiaru_Dodaj(aw.AtrybutNadrzedny == null ? null : aw.AtrybutNadrzedny.NazwaSQL, aw.NazwaSQL, aw.TypWartosci, false));
                            }

                            aw = aw.AtrybutPodrzedny;
                        }

                        // Builds the new root's child nodes in the current view mode, after its
                        // node has been added to the model and selected.
                        wwNode.OdswiezGalezie(displayContext == DisplayContext.ObiektyWymiaruWidoczne);

                        //wprowadzono zmiany
                        wprowadzonoZmiany = true;
                    }
                }
            }
        }
        /// <summary>
        /// Adds one child level under the selected attribute node. It assumes a current node
        /// exists; the Insert key path checks this before calling.
        /// </summary>
        private void bwDrzewo_DodajPodrzedny_Click(object sender, EventArgs e)
        {
            if (tvWymiary.CurrentNode.Tag is WymiarWspolnyNode)
            {
                WymiarWspolnyNode wwNode = (WymiarWspolnyNode)tvWymiary.CurrentNode.Tag;
                
                // Time dimensions and locked dimensions get no new levels; the handler returns
                // without a message.
                if (wwNode.Wymiar.WymiarCzasu || wwNode.Wymiar.Zablokowany) return;

                // Each level may have at most one AtrybutPodrzedny, so only the current leaf of
                // the chain can take a child. For any other level an error is shown.
                if (wwNode.AtrybutWymiaru.AtrybutPodrzedny == null)
                {
                    AtrybutWymiaru aw = wwNode.AtrybutWymiaru;

                    MireMex.Dialogs.DodajEdytujAtrybutWymiaru dodajAtrybutWymiaru = new MireMex.Dialogs.DodajEdytujAtrybutWymiaru(aw.Wymiar);
                    if (dodajAtrybutWymiaru.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        if (NazwaAtrybutuUnikalna(dodajAtrybutWymiaru.AtrybutWymiaru.NazwaSQL))
                        {
                            dodajAtrybutWymiaru.AtrybutWymiaru.WspolnyOpublikowany = false;
                            // Links the new level to its parent in both directions, marks it
                            // unpublished and queues its creation under the parent's SQL name, all
                            // before any tree node exists for it.
                            dodajAtrybutWymiaru.AtrybutWymiaru.AtrybutNadrzedny = aw;
                            aw.AtrybutPodrzedny = dodajAtrybutWymiaru.AtrybutWymiaru;
                            ListaOperacjiWW.Instance.Operacje.Add(new AtrybutWymiaru_Dodaj(aw.NazwaSQL, dodajAtrybutWymiaru.AtrybutWymiaru.NazwaSQL, dodajAtrybutWymiaru.AtrybutWymiaru.TypWartosci, false));
                            WymiarWspolnyNode wwNodePodrzedny;
                            // In value view the selected attribute node's children are value
                            // nodes, and the new level must appear under each of them. Each value
                            // node gets its own WymiarWspolnyNode for the new level, holding one
                            // placeholder value node whose Wartosc is null and whose numeric
                            // arguments are int.MinValue. Only the node created last is refreshed
                            // and selected.
                            if (wwNode.Nodes.Count > 0)
                            {
                                wwNodePodrzedny = null;
                                foreach (ObiektWymiaruNode owNode in wwNode.Nodes)
                                {
                                    wwNodePodrzedny = new WymiarWspolnyNode(this, dodajAtrybutWymiaru.AtrybutWymiaru.Wymiar, dodajAtrybutWymiaru.AtrybutWymiaru);
                                    ObiektWymiaruNode owNodePodrzedny = new ObiektWymiaruNode(new WartoscAtrybutuWymiaru(null, dodajAtrybutWymiaru.AtrybutWymiaru.NazwaSQL, TypWartosci.twLiczba, int.MinValue, null, int.MinValue, false));
                                    wwNodePodrzedny.Nodes.Add(owNodePodrzedny);
                                    owNode.Nodes.Add(wwNodePodrzedny);
                                }
                                if (wwNodePodrzedny != null) wwNodePodrzedny.OdswiezGalezie(displayContext == DisplayContext.ObiektyWymiaruWidoczne);
                                ZaznaczWezel(wwNodePodrzedny, true);
                            }
                            else
                            {
                                // In the structure-only view the new level hangs directly under
                                // the selected node, which is expanded so the new level is
                                // visible.
                                wwNodePodrzedny = new WymiarWspolnyNode(this, dodajAtrybutWymiaru.AtrybutWymiaru.Wymiar, dodajAtrybutWymiaru.AtrybutWymiaru);
                                wwNode.Nodes.Add(wwNodePodrzedny);
                                wwNode.AdvNode.Expand();
                                wwNodePodrzedny.OdswiezGalezie(displayContext == DisplayContext.ObiektyWymiaruWidoczne);
                                ZaznaczWezel(wwNodePodrzedny, true);
                            }

                            //wprowadzono zmiany
                            wprowadzonoZmiany = true;
                        }
                    }
                }
                else Msg.ShowError(MenadzerJezykow.Instance.GetMsg(this, "MozeBycTylkoJedenPodrzednyAtrybut"));
            }
        }
        /// <summary>
        /// Deletes the selected level together with every level below it, or the whole Wymiar when
        /// a root node is selected. One AtrybutWymiaru_Usun is queued per removed level. A null
        /// sender skips the confirmation; bwDrzewo_Wlasciwosci_Click relies on this when a time
        /// dimension changes kind.
        /// </summary>
        private void bwDrzewo_Usun_Click(object sender, EventArgs e)
        {
            if (tvWymiary.CurrentNode.Tag is WymiarWspolnyNode)
            {
                // In a time dimension only the top level can be deleted, and in a locked dimension
                // nothing can. Both cases return without a message.
                WymiarWspolnyNode wwNode = (WymiarWspolnyNode)tvWymiary.CurrentNode.Tag;

                //sprawdź czy nie jest wymiarem czasu
                if (wwNode.Wymiar.WymiarCzasu && wwNode.AtrybutWymiaru.AtrybutNadrzedny != null) return;
                if (wwNode.Wymiar.Zablokowany) return;
                
                if (sender == null || Msg.ShowQuestionYesNo(MenadzerJezykow.Instance.GetMsg(this, "CzyUsunacWymiar")) == System.Windows.Forms.DialogResult.Yes)
                {                    
                    // Recorded here for bZapisz_Click_OLD, which drops the tables of this level
                    // and everything below it.
                    listaAtrybutowWymiarowDoUsuniecia.Add(wwNode.AtrybutWymiaru);
                    AtrybutWymiaru aw;
                    // The parent's type tells which case applies. An attribute parent means a
                    // lower level in the structure view. A value-node parent means a lower level
                    // in the value view. No parent node means a root.
                    if (wwNode.Parent is WymiarWspolnyNode)
                    {
                        // Each branch queues removals bottom-up. aw starts at the chain's Leaf and
                        // climbs through AtrybutNadrzedny until it reaches the deleted level, and
                        // then the deleted level itself is queued. For a chain A→B→C with B
                        // deleted, the queue gets (B, C) and then (A, B), so a child is removed
                        // before its parent.
                        aw = wwNode.Wymiar.Leaf;
                        while (wwNode.AtrybutWymiaru.NazwaSQL != aw.NazwaSQL && aw != null)
                        {
                            ListaOperacjiWW.Instance.Operacje.Add(new AtrybutWymiaru_Usun(aw.AtrybutNadrzedny == null ? null : aw.AtrybutNadrzedny.NazwaSQL, aw.NazwaSQL));
                            aw = aw.AtrybutNadrzedny;
                        }
                        ListaOperacjiWW.Instance.Operacje.Add(new AtrybutWymiaru_Usun(wwNode.AtrybutWymiaru.AtrybutNadrzedny == null ? null : wwNode.AtrybutWymiaru.AtrybutNadrzedny.NazwaSQL, wwNode.AtrybutWymiaru.NazwaSQL));
                        ZaznaczWezel(wwNode.Parent, true);
                        // The parent was selected first, so the selection moves off this node
                        // before the node is detached from its level and removed.
                        wwNode.AtrybutWymiaru = null;
                        wwNode.Parent.Nodes.Remove(wwNode);
                    }
                    else if (wwNode.Parent is ObiektWymiaruNode)
                    {
                        aw = wwNode.Wymiar.Leaf;
                        while (wwNode.AtrybutWymiaru.NazwaSQL != aw.NazwaSQL && aw != null)
                        {
                            ListaOperacjiWW.Instance.Operacje.Add(new AtrybutWymiaru_Usun(aw.AtrybutNadrzedny == null ? null : aw.AtrybutNadrzedny.NazwaSQL, aw.NazwaSQL));
                            aw = aw.AtrybutNadrzedny;
                        }
                        ListaOperacjiWW.Instance.Operacje.Add(new AtrybutWymiaru_Usun(wwNode.AtrybutWymiaru.AtrybutNadrzedny == null ? null : wwNode.AtrybutWymiaru.AtrybutNadrzedny.NazwaSQL, wwNode.AtrybutWymiaru.NazwaSQL));
                        wwNode.AtrybutWymiaru = null;
                        // In the value view the deleted level appears once under every sibling
                        // value node. So instead of removing a single node, every value node under
                        // the grandparent attribute loses all its children.
                        ZaznaczWezel(wwNode.Parent.Parent, true);
                        foreach (ObiektWymiaruNode owNode in wwNode.Parent.Parent.Nodes) owNode.Nodes.Clear();
                    }
                    else
                    {
                        aw = wwNode.Wymiar.Leaf;
                        while (wwNode.AtrybutWymiaru.NazwaSQL != aw.NazwaSQL && aw != null)
                        {
                            ListaOperacjiWW.Instance.Operacje.Add(new AtrybutWymiaru_Usun(aw.AtrybutNadrzedny == null ? null : aw.AtrybutNadrzedny.NazwaSQL, aw.NazwaSQL));
                            aw = aw.AtrybutNadrzedny;
                        }
                        // For a root, the removal targets the Wymiar's first level. A neighbour is
                        // selected before the node leaves the model. The Wymiar is also dropped
                        // from wymiaryWspolne, so the save no longer writes it.
                        ListaOperacjiWW.Instance.Operacje.Add(new AtrybutWymiaru_Usun(wwNode.Wymiar.AtrybutWymiaru.AtrybutNadrzedny == null ? null : wwNode.Wymiar.AtrybutWymiaru.AtrybutNadrzedny.NazwaSQL, wwNode.Wymiar.AtrybutWymiaru.NazwaSQL));
                        if (wwNode.PreviousNode != null) ZaznaczWezel(wwNode.PreviousNode, true);
                        else if (wwNode.NextNode != null) ZaznaczWezel(wwNode.NextNode, true);
                        ((TreeModel)tvWymiary.Model).Nodes.Remove(wwNode);
                        wymiaryWspolne.Remove(wwNode.Wymiar);
                    }
                    //wprowadzono zmiany
                    wprowadzonoZmiany = true;
                }
            }
        }
        /// <summary>
        /// Edits whatever is selected. For attribute nodes a dialog opens: DodajEdytujWymiarCzasu
        /// for time dimensions, DodajEdytujAtrybutWymiaru for lower levels and EdytujWymiar for
        /// roots. A selected value node starts inline renaming instead. Every accepted change sets
        /// the dirty flag.
        /// </summary>
        private void bwDrzewo_Wlasciwosci_Click(object sender, EventArgs e)
        {
            if (tvWymiary.CurrentNode != null && tvWymiary.CurrentNode.Tag is WymiarWspolnyNode)
            {
                // Locked non-time dimensions cannot be edited at all. Time dimensions can be
                // edited only from their top node, whether locked or not, and the locked case is
                // restricted further below.
                WymiarWspolnyNode wwNode = (WymiarWspolnyNode)tvWymiary.CurrentNode.Tag;
                
                //sprawdź czy nie jest wymiarem czasu
                if (!wwNode.Wymiar.WymiarCzasu && wwNode.Wymiar.Zablokowany) return;
                if (wwNode.Wymiar.WymiarCzasu &&  (wwNode.Parent is WymiarWspolnyNode || wwNode.Parent is ObiektWymiaruNode)) return;

                if (wwNode.Wymiar.WymiarCzasu)
                {
                    // Collects the SQL names of every level of every other Wymiar for the dialog;
                    // the edited Wymiar is skipped through Equals.
                    List<string> nazwaSqlAtrybutow = new List<string>();
                    foreach (Wymiar wymiar in wymiaryWspolne)
                    {
                        if (!wymiar.Equals(wwNode.Wymiar))
                        {
                            for (AtrybutWymiaru aw = wymiar.AtrybutWymiaru; aw != null; aw = aw.AtrybutPodrzedny)
                            {
                                nazwaSqlAtrybutow.Add(aw.NazwaSQL);
                            }
                        }
                    }
                    
                    DodajEdytujWymiarCzasu dodajEdytujWymiar = new DodajEdytujWymiarCzasu(nazwaSqlAtrybutow, wwNode.Wymiar, false);
                    if (dodajEdytujWymiar.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        // A locked time dimension keeps its kind and may only widen its range:
                        // DataOd must not move later and DataDo must not move earlier. Narrowing
                        // either end shows an error and keeps the old range. Otherwise the range
                        // is stored and the dialog regenerates the values into listaWartosci,
                        // using a throwaway operation list.
                        if (wwNode.Wymiar.Zablokowany)
                        {
                            if (dodajEdytujWymiar.Rodzaj != wwNode.Wymiar.RodzajWymiaruCzasu)
                            {
                                Msg.ShowError(MenadzerJezykow.Instance.GetMsg(this, "NieMoznaZmienicRodzaju"));
                                return;
                            }
                            if (dodajEdytujWymiar.DataOd > wwNode.Wymiar.WymiarCzasuOd || dodajEdytujWymiar.DataDo < wwNode.Wymiar.WymiarCzasuDo)
                            {
                                Msg.ShowError(MenadzerJezykow.Instance.GetMsg(this, "NieMoznaZawerzycPrzedzialu"));
                                return;
                            }
                            wwNode.Wymiar.WymiarCzasuOd = dodajEdytujWymiar.DataOd;
                            wwNode.Wymiar.WymiarCzasuDo = dodajEdytujWymiar.DataDo;
                            dodajEdytujWymiar.DodajWartosciAtrybutowWymiarowWspolnych(new List<IOperacja>(), listaWartosci);
                            if (displayContext == DisplayContext.ObiektyWymiaruWidoczne) wwNode.OdswiezGalezie(true);

                            //wprowadzono zmiany
                            wprowadzonoZmiany = true;
                        }
                        else
                        {
                            // For an unlocked time dimension with a new kind, the whole Wymiar is
                            // deleted through bwDrzewo_Usun_Click, with a null sender and so no
                            // prompt. A new Wymiar built by the dialog is then added, with its
                            // values, to the list and to the tree model.
                            if (dodajEdytujWymiar.Rodzaj != wwNode.Wymiar.RodzajWymiaruCzasu)
                            {
                                bwDrzewo_Usun_Click(null, new EventArgs());
                                dodajEdytujWymiar.DodajWartosciAtrybutowWymiarowWspolnych(new List<IOperacja>(), listaWartosci);
                                wymiaryWspolne.Add(dodajEdytujWymiar.DodajDoDrzewaWymiarowWspolnych(null, (TreeModel)tvWymiary.Model, displayContext == DisplayContext.ObiektyWymiaruWidoczne));
                            }
                            else
                            {
                                //zmian nazwy wymiaru
                                wwNode.Wymiar.Nazwa = dodajEdytujWymiar.NazwaWymiaru;
                                // The SQL name is derived from the new display name through
                                // Model.KonwertujNaNazweSQL.
                                wwNode.Wymiar.NazwaSQL = Model.KonwertujNaNazweSQL(wwNode.Wymiar.Nazwa);

                                //zmiana nazw poziomów wymiaru czasu
                                List<IOperacja> listaOperacji = new List<IOperacja>();
                                // i indexes dodajEdytujWymiar.NazwyPoziomow in step with the walk
                                // down the node chain, so that list must hold at least one name
                                // per level. The top node gets entry 0, its child entry 1, and so
                                // on.
                                int i = 0;
                                List<string> nazwaPoziomow = dodajEdytujWymiar.NazwyPoziomow;
                                WymiarWspolnyNode wwNode2 = wwNode;
                                while (wwNode2 != null)
                                {
                                    // Only levels whose converted name differs are changed. Each
                                    // change queues an AtrybutWymiaru_Edytuj that carries the
                                    // parent's SQL name, the SQL names of all levels below, the
                                    // old and new SQL names, and the unchanged value type twice.
                                    // The level and its node text are then renamed.
                                    if (wwNode2.AtrybutWymiaru.NazwaSQL != Model.KonwertujNaNazweSQL(nazwaPoziomow[i]))
                                    {
                                        List<string> nazwaAtrybutow = new List<string>();
                                        for (AtrybutWymiaru aw = wwNode2.AtrybutWymiaru.AtrybutPodrzedny; aw != null; aw = aw.AtrybutPodrzedny)
                                        {
                                            nazwaAtrybutow.Add(aw.NazwaSQL);
                                        }
                                        listaOperacji.Add(new AtrybutWymiaru_Edytuj(wwNode2.AtrybutWymiaru.AtrybutNadrzedny != null ? wwNode2.AtrybutWymiaru.AtrybutNadrzedny.NazwaSQL : null, nazwaAtrybutow, wwNode2.AtrybutWymiaru.NazwaSQL, Model.KonwertujNaNazweSQL(nazwaPoziomow[i]), wwNode2.AtrybutWymiaru.TypWartosci, wwNode2.AtrybutWymiaru.TypWartosci, wwNode2.AtrybutWymiaru.CzyJestMiesiacemWWymiarzeCzasu));
                                        wwNode2.AtrybutWymiaru.Nazwa = nazwaPoziomow[i];
                                        wwNode2.AtrybutWymiaru.NazwaSQL = Model.KonwertujNaNazweSQL(nazwaPoziomow[i]);
                                        wwNode2.AtrybutWymiaru.WidocznyJakoWiecejPolWKostce = dodajEdytujWymiar.WidocznyJakoWiecejPolWKostce;
                                        wwNode2.Text = nazwaPoziomow[i];
                                    }

                                    // Steps to the next level. In the structure view the first
                                    // child is the next attribute node. In the value view the
                                    // first child is a value node, and that node's first child is
                                    // the next attribute node. Anything else yields null and ends
                                    // the loop. Only the first value branch is followed.
                                    wwNode2 = wwNode2.Nodes.Count > 0 ? ((wwNode2.Nodes[0] is WymiarWspolnyNode) ? (WymiarWspolnyNode)wwNode2.Nodes[0] : (wwNode2.Nodes[0].Nodes.Count > 0 ? ((wwNode2.Nodes[0].Nodes[0] is WymiarWspolnyNode) ? (WymiarWspolnyNode)wwNode2.Nodes[0].Nodes[0] : (WymiarWspolnyNode)null) : (WymiarWspolnyNode)null)) : (WymiarWspolnyNode)null;
                                    i++;
                                }
                                // The queued renames go to the dialog together with listaWartosci.
                                // The branch refresh and the date range update follow.
                                dodajEdytujWymiar.DodajWartosciAtrybutowWymiarowWspolnych(listaOperacji, listaWartosci);
                                if (displayContext == DisplayContext.ObiektyWymiaruWidoczne) wwNode.OdswiezGalezie(true);

                                wwNode.Wymiar.WymiarCzasuOd = dodajEdytujWymiar.DataOd;
                                wwNode.Wymiar.WymiarCzasuDo = dodajEdytujWymiar.DataDo;
                            }

                            //wprowadzono zmiany
                            wprowadzonoZmiany = true;
                        }
                        // In the value view the whole tree is rebuilt by invoking the value-view
                        // button's handler, so the nodes reflect the edited Wymiar.
                        if (displayContext == DisplayContext.ObiektyWymiaruWidoczne) bwDrzewoZObiektami_Click(bwDrzewoZObiektami, new EventArgs());
                    }
                }
                else
                {
                    // In the value view an attribute node sits under a value node, so its
                    // grandparent is the real parent level. An attribute parent means a lower
                    // level, edited with DodajEdytujAtrybutWymiaru. No attribute parent means the
                    // root, edited as a whole Wymiar with EdytujWymiar. Both paths mark the level
                    // unpublished.
                    Node nadrzedny = wwNode.Parent is ObiektWymiaruNode ? wwNode.Parent.Parent : wwNode.Parent;
                    if (nadrzedny is WymiarWspolnyNode)
                    {
                        MireMex.Dialogs.DodajEdytujAtrybutWymiaru dodajAtrybutWymiaru = new MireMex.Dialogs.DodajEdytujAtrybutWymiaru(wwNode.AtrybutWymiaru);
                        if (dodajAtrybutWymiaru.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            wwNode.Aktualizuj(dodajAtrybutWymiaru.AtrybutWymiaru, displayContext == DisplayContext.ObiektyWymiaruWidoczne);
                            wwNode.AtrybutWymiaru.WspolnyOpublikowany = false;
                            tvWymiary.Refresh();

                            //wprowadzono zmiany
                            wprowadzonoZmiany = true;
                        }
                    }
                    else
                    {
                        EdytujWymiar edytujWymiar = new EdytujWymiar(wwNode.Wymiar);
                        if (edytujWymiar.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            wwNode.Aktualizuj(edytujWymiar.Wymiar, displayContext == DisplayContext.ObiektyWymiaruWidoczne);
                            wwNode.AtrybutWymiaru.WspolnyOpublikowany = false;
                            tvWymiary.Refresh();

                            //wprowadzono zmiany
                            wprowadzonoZmiany = true;
                        }
                    }
                }
            }
            else
            {
                // A value node is selected, so the name column (NodeControls[1]) is edited inline.
                // The rules match tvWymiary_SelectionChanged: stored values (Identyfikator > 0) of
                // locked dimensions, all values of time dimensions, and placeholder nodes with a
                // null Wartosc cannot be renamed.
                if (tvWymiary.CurrentNode != null)
                {
                    if (CurrentObiektWymiaruNode != null && ((CurrentWymiarWspolnyNode.Wymiar.Zablokowany && CurrentObiektWymiaruNode.WartoscAtrybutuWymiaru.Identyfikator > 0) || CurrentWymiarWspolnyNode.Wymiar.WymiarCzasu || CurrentObiektWymiaruNode.WartoscAtrybutuWymiaru.Wartosc == null)) return;
                    NodeTextBox ntb = (NodeTextBox)tvWymiary.NodeControls[1];
                    ntb.EditEnabled = true;
                    ntb.BeginEdit();
                    ntb.EditEnabled = false;
                    // Set when editing starts, whether or not the new text is accepted.
                    wprowadzonoZmiany = true;
                }
            }
        }

        /// <summary>
        /// Adds a new time dimension. The lowercased SQL names of every level of every existing
        /// Wymiar are passed to the dialog. On OK the dialog builds the Wymiar and its nodes in the
        /// tree model, and generates its values into listaWartosci with a throwaway operation list.
        /// </summary>
        private void bwDrzewo_DodajWymiarCzasu_Click(object sender, EventArgs e)
        {
            List<string> nazwaSqlAtrybutow = new List<string>();
            foreach (Wymiar wymiar in wymiaryWspolne)
            {
                for (AtrybutWymiaru aw = wymiar.AtrybutWymiaru; aw != null; aw = aw.AtrybutPodrzedny)
                {
                    nazwaSqlAtrybutow.Add(aw.NazwaSQL.ToLower());
                }
            }
            
            DodajEdytujWymiarCzasu dodajWymiar = new DodajEdytujWymiarCzasu(nazwaSqlAtrybutow);
            if (dodajWymiar.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                wymiaryWspolne.Add(dodajWymiar.DodajDoDrzewaWymiarowWspolnych(this, (TreeModel)tvWymiary.Model, displayContext == DisplayContext.ObiektyWymiaruWidoczne));
                dodajWymiar.DodajWartosciAtrybutowWymiarowWspolnych(new List<IOperacja>(), listaWartosci);

                //wprowadzono zmiany
                wprowadzonoZmiany = true;
            }
        }

        #endregion
        #region obiekty wymiarów
        
        /// <summary>
        /// Adds one value typed by the user, under the selected attribute node or under the
        /// attribute of the selected value node. This works only in the value view and returns
        /// early for time dimensions.
        /// </summary>
        private void bwDrzewo_ObiektWymiaru_Dodaj_Click(object sender, EventArgs e)
        {
            if (displayContext != DisplayContext.ObiektyWymiaruWidoczne)
            {
                Msg.ShowError(MenadzerJezykow.Instance.GetMsg(this, "DodawanieWartosciTylkoWWidokuWartosci"));
                return;
            }
            
            if (tvWymiary.CurrentNode != null && (tvWymiary.CurrentNode.Tag is WymiarWspolnyNode || tvWymiary.CurrentNode.Tag is ObiektWymiaruNode))
            {
                WymiarWspolnyNode wwNode = tvWymiary.CurrentNode.Tag is WymiarWspolnyNode ? (WymiarWspolnyNode)tvWymiary.CurrentNode.Tag : (WymiarWspolnyNode)tvWymiary.CurrentNode.Parent.Tag;
                if (wwNode.Wymiar.WymiarCzasu) return;

                // A level below a placeholder parent (Wartosc null) gets no values until that
                // parent value is real, because a new value links to its parent value.
                if (wwNode.Parent is ObiektWymiaruNode && ((ObiektWymiaruNode)(wwNode.Parent)).WartoscAtrybutuWymiaru.Wartosc == null)
                {
                    Msg.ShowError(MenadzerJezykow.Instance.GetMsg(this, "NalezyZdefiniowacListeWartosciNadrzednego"));
                    return;
                }

                List<string> listaAkceptowanychtypow = new List<string>();
                // Existing values of this level are lowercased so that duplicates are caught
                // regardless of case: with "Abc" present, "ABC" is rejected. Placeholders are
                // skipped.
                foreach (ObiektWymiaruNode owNode in wwNode.Nodes) if (owNode.WartoscAtrybutuWymiaru.Wartosc != null) listaAkceptowanychtypow.Add(owNode.WartoscAtrybutuWymiaru.Wartosc.ToLower());

                MireMex.Dialogs.InputForm inputForm = new MireMex.Dialogs.InputForm(MenadzerJezykow.Instance.GetMsg(this, "PodajWartosc"));
                if (inputForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The input must first pass the level's type test and then be new. The inner
                    // else reports a duplicate and the outer else reports a type mismatch.
                    if (wwNode.AtrybutWymiaru.TestujWartosc(inputForm.Value, true))
                        if (!listaAkceptowanychtypow.Contains(inputForm.Value.ToLower()))
                        {
                            DodajWartoscAtrybutuWymiaru(wwNode, inputForm.Value);

                            //wprowadzono zmiany
                            wprowadzonoZmiany = true;
                        }
                        else Msg.ShowError(MenadzerJezykow.Instance.GetMsg(this, "AtrybutPosiadaTakaWartosc"));
                    else Msg.ShowError(MenadzerJezykow.Instance.GetMsg(this, "WartoscNiezgodnaZTypem"));
                }
            }
            else Msg.ShowError(MenadzerJezykow.Instance.GetMsg(this, "AbyDodacNalezyWskazacWezelWymiaru"));
        }
        /// <summary>
        /// Deletes the selected value and its whole value subtree from the in-memory tree, and
        /// queues the deletion through DodajOperacjeUsunieciaWartosciAtrybutuWymiaru. Time
        /// dimension values, stored values of locked dimensions and placeholders cannot be deleted.
        /// </summary>
        private void bwDrzewo_ObiektWymiaru_Usun_Click(object sender, EventArgs e)
        {
            if (tvWymiary.CurrentNode != null && tvWymiary.CurrentNode.Tag is ObiektWymiaruNode)
            {
                ObiektWymiaruNode owNode = (ObiektWymiaruNode)tvWymiary.CurrentNode.Tag;
                string wartosc = owNode.WartoscAtrybutuWymiaru.Wartosc;
                // A value node's parent is taken to be its attribute node.
                WymiarWspolnyNode wwNode = (WymiarWspolnyNode)owNode.Parent;

                if (wwNode.Wymiar.WymiarCzasu || (wwNode.Wymiar.Zablokowany && owNode.WartoscAtrybutuWymiaru.Identyfikator > 0)) return;

                if (owNode.WartoscAtrybutuWymiaru.Wartosc != null)
                {
                    owNode = null;
                    // The node is looked up again among its siblings by exact Wartosc, and the
                    // first match is the one deleted.
                    foreach (ObiektWymiaruNode owNodeTemp in wwNode.Nodes)
                        if (owNodeTemp.WartoscAtrybutuWymiaru.Wartosc == wartosc)
                        {
                            owNode = owNodeTemp;
                            break;
                        }
                    if (owNode != null)
                    {
                        // Detaches the value from the value tree: from its parent value's child
                        // list, or from the root list when it has no parent.
                        if (owNode.WartoscAtrybutuWymiaru.WartoscAtrybutuWymiaruNadrzedna == null) listaWartosci.Remove(owNode.WartoscAtrybutuWymiaru);
                        else owNode.WartoscAtrybutuWymiaru.WartoscAtrybutuWymiaruNadrzedna.WartosciAtrybutuWymiaruPodrzedne.Remove(owNode.WartoscAtrybutuWymiaru);
                        owNode.WartoscAtrybutuWymiaru.DodajOperacjeUsunieciaWartosciAtrybutuWymiaru();
                        // If siblings remain, the node is removed and a neighbour is selected. The
                        // last value is instead turned into a placeholder: its Wartosc becomes
                        // null, its children are cleared and the child level branch is rebuilt.
                        // This keeps a value node in place for lower levels to hang on.
                        if (wwNode.Nodes.Count > 1)
                        {
                            if (owNode.PreviousNode != null) ZaznaczWezel(owNode.PreviousNode, true);
                            else if (owNode.NextNode != null) ZaznaczWezel(owNode.NextNode, true);
                            wwNode.Nodes.Remove(owNode);
                        }
                        else
                        {
                            owNode.WartoscAtrybutuWymiaru.Wartosc = null;
                            owNode.WartoscAtrybutuWymiaru.WartosciAtrybutuWymiaruPodrzedne.Clear();
                            if (owNode.Nodes.Count > 0) ((WymiarWspolnyNode)(owNode.Nodes[0])).OdswiezGalezie(displayContext == DisplayContext.ObiektyWymiaruWidoczne);
                            tvWymiary.Refresh();
                            ZaznaczWezel(wwNode.Nodes[0], true);
                        }

                        //wprowadzono zmiany
                        wprowadzonoZmiany = true;
                    }
                }
                else Msg.ShowError(MenadzerJezykow.Instance.GetMsg(this, "NieMoznaUsunacWezla"));
            }
            else Msg.ShowError(MenadzerJezykow.Instance.GetMsg(this, "AbyUsunacObiektNalezyWskazacWezelWartosciWymiaru"));
        }
        /// <summary>
        /// Imports the values returned by ModulStartowy.Connector.GetValueListFromCurrentSelection
        /// under the selected level. Null items are skipped, and each accepted value is added
        /// through DodajWartoscAtrybutuWymiaru. This works only in the value view.
        /// </summary>
        private void bwDrzewo_ObiektWymiaru_Importuj_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            tvWymiary.BeginUpdate();
            // Set when any non-null item fails the type test or repeats a value already present.
            // One warning is then shown at the end instead of one message per item.
            bool stemp = false;
            if (displayContext != DisplayContext.ObiektyWymiaruWidoczne)
            {
                Msg.ShowError(MenadzerJezykow.Instance.GetMsg(this, "DodawanieWartosciTylkoWWidokuWartosci"));
            }
            else
            {
                if (tvWymiary.CurrentNode != null && (tvWymiary.CurrentNode.Tag is WymiarWspolnyNode || tvWymiary.CurrentNode.Tag is ObiektWymiaruNode))
                {
                    WymiarWspolnyNode wwNode = tvWymiary.CurrentNode.Tag is WymiarWspolnyNode ? (WymiarWspolnyNode)tvWymiary.CurrentNode.Tag : (WymiarWspolnyNode)tvWymiary.CurrentNode.Parent.Tag;
                    // Starts with the current values, lowercased. Each accepted import is
                    // appended, so duplicates inside the imported list are caught too: importing
                    // "a" and then "A" adds "a" and flags "A".
                    List<string> listaAkceptowanychtypow = new List<string>();
                    foreach (Node node in wwNode.Nodes)
                    {
                        ObiektWymiaruNode owNode = (ObiektWymiaruNode)node;
                        if (owNode.WartoscAtrybutuWymiaru.Wartosc != null) listaAkceptowanychtypow.Add(owNode.WartoscAtrybutuWymiaru.Wartosc.ToLower());
                    }
                    List<object> wartosci = ModulStartowy.Connector.GetValueListFromCurrentSelection();
                    // A level under a value node needs a real parent value. With a placeholder
                    // parent, the error is shown once per non-null item and nothing is added.
                    if (wwNode.Parent is ObiektWymiaruNode)
                    {
                        foreach (object wartosc in wartosci)
                        {
                            if (wartosc != null)
                            {
                                ObiektWymiaruNode owNode = (ObiektWymiaruNode)wwNode.Parent;
                                if (owNode.WartoscAtrybutuWymiaru.Wartosc != null)
                                {
                                    if (wwNode.AtrybutWymiaru.TestujWartosc(wartosc, false) && !listaAkceptowanychtypow.Contains(Conv.ToString(wartosc).ToLower()))
                                    {
                                        DodajWartoscAtrybutuWymiaru(wwNode, Conv.ToString(wartosc));
                                        listaAkceptowanychtypow.Add(Conv.ToString(wartosc).ToLower());

                                        //wprowadzono zmiany
                                        wprowadzonoZmiany = true;
                                    }
                                    else stemp = true;
                                }
                                else Msg.ShowError(MenadzerJezykow.Instance.GetMsg(this, "NalezyZdefiniowacListeWartosciNadrzednego"));
                            }
                        }
                        // Expands every value node of this level so the imported entries and their
                        // branches are visible.
                        foreach (Node node in wwNode.Nodes)
                        {
                            node.AdvNode.ExpandAll();
                        }
                    }
                    else
                    {
                        foreach (object wartosc in wartosci)
                        {
                            if (wartosc != null)
                            {
                                if (wwNode.AtrybutWymiaru.TestujWartosc(wartosc, false) && !listaAkceptowanychtypow.Contains(Conv.ToString(wartosc).ToLower()))
                                {
                                    DodajWartoscAtrybutuWymiaru(wwNode, Conv.ToString(wartosc));
                                    listaAkceptowanychtypow.Add(Conv.ToString(wartosc).ToLower());

                                    //wprowadzono zmiany
                                    wprowadzonoZmiany = true;
                                }
                                else stemp = true;
                            }
                        }
                        foreach (Node node in wwNode.Nodes)
                        {
                            node.AdvNode.ExpandAll();
                        }
                    }
                }
                else Msg.ShowError(MenadzerJezykow.Instance.GetMsg(this, "AbyDodacNalezyWskazacWezelWymiaru"));
                tvWymiary.EndUpdate();
                Cursor.Current = Cursors.Default;
                if (stemp) Msg.ShowWarning(MenadzerJezykow.Instance.GetMsg(this, "NieWszystkoZaimportowano"));
            }
        }

        #endregion

        #region widok
        
        /// <summary>
        /// Switches to the structure-only view. The tree is rebuilt from wymiaryWspolne and
        /// expanded, permissions are refreshed, this button is shown as active by making it opaque,
        /// and the value-editing panel is hidden.
        /// </summary>
        private void bwDrzewoBezObiektow_Click(object sender, EventArgs e)
        {
            displayContext = DisplayContext.ObiektyWymiaruNiewidoczne;
            UtworzDrzewoWymiarow(serwerDanych, displayContext);
            tvWymiary.ExpandAll();
            tvWymiary_SelectionChanged(this.tvWymiary, new EventArgs());
            bwDrzewoBezObiektow.Transparent = false;
            bwDrzewoZObiektami.Transparent = true;
            pIkonyEdycjiObiektow.Visible = false;
        }
        /// <summary>
        /// Switches to the value view, the only mode in which values can be added, imported or
        /// deleted. The tree is rebuilt with value nodes, this button is shown as active and the
        /// value-editing panel becomes visible.
        /// </summary>
        private void bwDrzewoZObiektami_Click(object sender, EventArgs e)
        {
            displayContext = DisplayContext.ObiektyWymiaruWidoczne;
            UtworzDrzewoWymiarow(serwerDanych, displayContext);
            tvWymiary.ExpandAll();
            tvWymiary_SelectionChanged(this.tvWymiary, new EventArgs());
            bwDrzewoBezObiektow.Transparent = true;
            bwDrzewoZObiektami.Transparent = false;
            pIkonyEdycjiObiektow.Visible = true;
        }

        #endregion

        #region drzewo
        
        #region zdarzenia

        #region myszka

        //aktywacja pola tekstowego do edycji nazwy
        private void tvWymiary_NodeMouseDoubleClick(object sender, TreeNodeAdvMouseEventArgs e)
        {
            // Only a double-click on the name column (NodeControls[1]) opens editing. The clicked
            // node is selected first because bwDrzewo_Wlasciwosci_Click works on the current node.
            if (e.Control.Equals(tvWymiary.NodeControls[1]))
            {
                tvWymiary.SelectedNode = e.Node;
                this.bwDrzewo_Wlasciwosci_Click(this.tvWymiary, new EventArgs());
            }
        }

        #endregion

        /// <summary>
        /// The value-type column is fixed at 75 pixels and the name column takes the rest minus 4
        /// pixels. A 447-pixel tree therefore gets a 368-pixel name column.
        /// </summary>
        private void tvWymiary_Resize(object sender, EventArgs e)
        {
            tvWymiary.Columns[0].Width = tvWymiary.Width - 75 - 4;
            tvWymiary.Columns[1].Width = 75;
        }        
        /// <summary>
        /// Decides whether inline editing in the name column is allowed for the new selection. A
        /// value node cannot be edited if it is a stored value (Identyfikator &gt; 0) of a locked
        /// dimension, belongs to a time dimension, or is a placeholder. An attribute node can be
        /// edited only if its dimension is neither locked nor a time dimension.
        /// </summary>
        private void tvWymiary_SelectionChanged(object sender, EventArgs e)
        {
            if (CurrentObiektWymiaruNode != null) ((NodeTextBox)tvWymiary.NodeControls[1]).EditEnabled = (!CurrentWymiarWspolnyNode.Wymiar.Zablokowany || CurrentObiektWymiaruNode.WartoscAtrybutuWymiaru.Identyfikator <= 0) && !CurrentWymiarWspolnyNode.Wymiar.WymiarCzasu && CurrentObiektWymiaruNode.WartoscAtrybutuWymiaru.Wartosc != null;
            else ((NodeTextBox)tvWymiary.NodeControls[1]).EditEnabled = CurrentWymiarWspolnyNode != null && !CurrentWymiarWspolnyNode.Wymiar.Zablokowany && !CurrentWymiarWspolnyNode.Wymiar.WymiarCzasu;

            AktualizujAktywnoscIkon();
        }
        /// <summary>
        /// Keyboard shortcuts: Delete removes, Insert adds and F2 renames. Delete and Insert act on
        /// the level when an attribute node is selected and on values otherwise; each else binds to
        /// the inner if.
        /// </summary>
        private void tvWymiary_KeyDown(object sender, KeyEventArgs e)
        {
            if (tvWymiary.CurrentNode == null) return;
            if (e.KeyCode == Keys.Delete) if (tvWymiary.CurrentNode.Tag is WymiarWspolnyNode) bwDrzewo_Usun_Click(tvWymiary, new EventArgs());
                else bwDrzewo_ObiektWymiaru_Usun_Click(tvWymiary, new EventArgs());
            if (e.KeyCode == Keys.Insert) if (tvWymiary.CurrentNode.Tag is WymiarWspolnyNode) bwDrzewo_DodajPodrzedny_Click(tvWymiary, new EventArgs());
                else bwDrzewo_ObiektWymiaru_Dodaj_Click(tvWymiary, new EventArgs());
            if (e.KeyCode == Keys.F2)
            {
                if (CurrentObiektWymiaruNode != null)
                {
                    // F2 follows the same rules as tvWymiary_SelectionChanged. A blocked rename
                    // returns before the editor opens and before the dirty flag is set.
                    if ((CurrentWymiarWspolnyNode.Wymiar.Zablokowany && CurrentObiektWymiaruNode.WartoscAtrybutuWymiaru.Identyfikator > 0) || CurrentWymiarWspolnyNode.Wymiar.WymiarCzasu || CurrentObiektWymiaruNode.WartoscAtrybutuWymiaru.Wartosc == null) return;
                }
                else
                {
                    if ((CurrentWymiarWspolnyNode.Wymiar.Zablokowany || CurrentWymiarWspolnyNode.Wymiar.WymiarCzasu)) return;
                }
                NodeTextBox ntb = (NodeTextBox)tvWymiary.NodeControls[1];
                ntb.EditEnabled = true;
                ntb.BeginEdit();
                ntb.EditEnabled = false;
                wprowadzonoZmiany = true;
            }
        }        

        #endregion

        /// <summary>
        /// Enables the toolbar buttons for the current selection. Adding a root is always allowed.
        /// The level buttons follow the selected attribute node, and the value buttons can be
        /// active only in the value view.
        /// </summary>
        private void AktualizujAktywnoscIkon()
        {
            bwDrzewo_DodajGlowny.Enabled = true;

            if (tvWymiary.SelectedNode != null && tvWymiary.SelectedNode.Tag is WymiarWspolnyNode)
            {
                WymiarWspolnyNode wwNode = (WymiarWspolnyNode)tvWymiary.SelectedNode.Tag;
                // Adding a level needs a non-time, unlocked dimension and a node that is the
                // current leaf of its chain. Deleting needs an unlocked dimension and, for a time
                // dimension, the top level. Editing is allowed for unlocked non-time levels and
                // for the top level of any time dimension.
                bwDrzewo_DodajPodrzedny.Enabled = !wwNode.Wymiar.WymiarCzasu && wwNode.AtrybutWymiaru.AtrybutPodrzedny == null && !((WymiarWspolnyNode)tvWymiary.SelectedNode.Tag).Wymiar.Zablokowany;
                bwDrzewo_Usun.Enabled = (!wwNode.Wymiar.WymiarCzasu || wwNode.AtrybutWymiaru.AtrybutNadrzedny == null) && !((WymiarWspolnyNode)tvWymiary.SelectedNode.Tag).Wymiar.Zablokowany;
                bwDrzewo_Wlasciwosci.Enabled = (!wwNode.Wymiar.WymiarCzasu && !((WymiarWspolnyNode)tvWymiary.SelectedNode.Tag).Wymiar.Zablokowany) || wwNode.Wymiar.WymiarCzasu && wwNode.AtrybutWymiaru.AtrybutNadrzedny == null;
            }
            else
            {
                bwDrzewo_DodajPodrzedny.Enabled = false;
                bwDrzewo_Usun.Enabled = false;
                // With a value node selected, only the edit button stays enabled among the level
                // buttons; it starts an inline rename.
                bwDrzewo_Wlasciwosci.Enabled = tvWymiary.SelectedNode != null && tvWymiary.SelectedNode.Tag is ObiektWymiaruNode;
            }

            if (displayContext == DisplayContext.ObiektyWymiaruWidoczne)
            {
                if (tvWymiary.SelectedNode != null && tvWymiary.SelectedNode.Tag is WymiarWspolnyNode)
                {
                    WymiarWspolnyNode wwNode = tvWymiary.SelectedNode != null ? (WymiarWspolnyNode)tvWymiary.SelectedNode.Tag : null;
                    bwDrzewo_ObiektWymiaru_Dodaj.Enabled = wwNode != null && !wwNode.Wymiar.WymiarCzasu;
                    bwDrzewo_ObiektWymiaru_Importuj.Enabled = wwNode != null && !wwNode.Wymiar.WymiarCzasu;
                    if (!wwNode.Wymiar.Zablokowany) bwDrzewo_ObiektWymiaru_Usun.Enabled = false;

                }
                else if (tvWymiary.SelectedNode != null && tvWymiary.SelectedNode.Tag is ObiektWymiaruNode)
                {
                    // The tag of a value node's parent is cast to its attribute node. Add and
                    // import are then enabled unless that dimension is a time dimension.
                    WymiarWspolnyNode wwNode = tvWymiary.SelectedNode.Parent != null ? (WymiarWspolnyNode)tvWymiary.SelectedNode.Parent.Tag : null;
                    bwDrzewo_ObiektWymiaru_Dodaj.Enabled = wwNode != null && !wwNode.Wymiar.WymiarCzasu;
                    bwDrzewo_ObiektWymiaru_Importuj.Enabled = wwNode != null && !wwNode.Wymiar.WymiarCzasu;
                    if (!wwNode.Wymiar.Zablokowany) bwDrzewo_ObiektWymiaru_Usun.Enabled = wwNode != null && !wwNode.Wymiar.WymiarCzasu;
                }
                else
                {
                    bwDrzewo_ObiektWymiaru_Dodaj.Enabled = false;
                    bwDrzewo_ObiektWymiaru_Importuj.Enabled = false;
                    bwDrzewo_ObiektWymiaru_Usun.Enabled = false;
                }
            }
            else
            {
                bwDrzewo_ObiektWymiaru_Dodaj.Enabled = false;
                bwDrzewo_ObiektWymiaru_Importuj.Enabled = false;
                bwDrzewo_ObiektWymiaru_Usun.Enabled = false;
            }
        }        

        #endregion

        #region edycja w drzewie

        /// <summary>
        /// Creates a value for wn's level and attaches it to the in-memory tree and to the
        /// operation queue. The new value gets Identyfikator int.MinValue, which marks it as not
        /// yet stored. Its SkladnikHierarchii path is the chain of levels and parent values above
        /// wn plus the new value itself, and this path goes into WartoscAtrybutuWymiaru_Dodaj.
        /// </summary>
        private void DodajWartoscAtrybutuWymiaru(WymiarWspolnyNode wn, string wartosc)
        {
            WartoscAtrybutuWymiaru wa = new WartoscAtrybutuWymiaru(null, wn.AtrybutWymiaru.NazwaSQL, wn.AtrybutWymiaru.TypWartosci, int.MinValue, wartosc, int.MinValue, wn.AtrybutWymiaru.Wymiar.WymiarCzasu);
            List<SkladnikHierarchii> listaSkladnikow = SkladnikHierarchii.PrzeksztalcWymiarNodeNaListeSkladnikowHierarchii(wn);
            listaSkladnikow.Add(new SkladnikHierarchii(wa));
            
            // Under a value node, the new value is linked in both directions to that parent value.
            // At the top level it joins listaWartosci instead.
            if(wn.Parent is ObiektWymiaruNode) 
            {
                ObiektWymiaruNode nadrzedny = (ObiektWymiaruNode)wn.Parent;
                wa.WartoscAtrybutuWymiaruNadrzedna = nadrzedny.WartoscAtrybutuWymiaru;
                nadrzedny.WartoscAtrybutuWymiaru.WartosciAtrybutuWymiaruPodrzedne.Add(wa);
                ListaOperacjiWW.Instance.Operacje.Add(new WartoscAtrybutuWymiaru_Dodaj(listaSkladnikow));
            }
            else
            {
                listaWartosci.Add(wa);
                ListaOperacjiWW.Instance.Operacje.Add(new WartoscAtrybutuWymiaru_Dodaj(listaSkladnikow));
            }
            
            // Rebuilds wn's children and selects its last child node.
            wn.OdswiezGalezie(displayContext == DisplayContext.ObiektyWymiaruWidoczne);
            ZaznaczWezel(wn.Nodes[wn.Nodes.Count - 1], true);
        }

        /// <summary>
        /// Replaces the whole tree with a new TreeModel holding one root per Wymiar in
        /// wymiaryWspolne, each filling its branch according to context. Selection and expansion
        /// are lost, so callers expand the tree and refresh the button states afterwards.
        /// </summary>
        private void UtworzDrzewoWymiarow(ISerwerDanych serwerDanych, DisplayContext context)
        {
            TreeModel tm = new TreeModel();
            WymiarWspolnyNode rootNode;
            foreach (Wymiar wymiar in wymiaryWspolne)
            {
                rootNode = new WymiarWspolnyNode(this, wymiar, wymiar.AtrybutWymiaru);
                tm.Nodes.Add(rootNode);
                rootNode.OdswiezGalezie(context == DisplayContext.ObiektyWymiaruWidoczne);
            }
            tvWymiary.Model = null;
            tvWymiary.Model = tm;
        }

        #region zapis na serwer danych

        /// <summary>
        /// Saves in two phases. First the queued operations run behind a progress window, and then
        /// the queue is emptied. Then, connected to "MireMex", the stored definitions are wiped and
        /// rewritten from wymiaryWspolne. Finally, in every model, the _dane rows of each shared
        /// Wymiar that no longer join to the shared tables are deleted.
        /// </summary>
        private void bZapisz_Click(object sender, EventArgs e)
        {
            PostepOperacji postepOperacji = new PostepOperacji();
            try
            {

                postepOperacji.Opis = "Zapisywanie zmian";
                postepOperacji.Minimum = 0;
                // The progress range covers the queued operations: 12 queued operations give a
                // range of 0 to 12.
                postepOperacji.Maximum = ListaOperacjiWW.Instance.Operacje.Count;
                postepOperacji.Value = 0;
                postepOperacji.Show();
                postepOperacji.Invalidate(true);
                // Lets the window paint before the long-running work blocks the UI thread.
                Application.DoEvents();

                IKreatorBazyDanych kreatorBazyDanych = null;
                // The creator type depends on the server type.
                if (serwerDanych is SerwerDanychMsSQL) kreatorBazyDanych = new KreatorBazyDanychMsSQL("MireMex", (SerwerDanychMsSQL)serwerDanych, false);
                else if (serwerDanych is SerwerDanychMsAccess) kreatorBazyDanych = new KreatorBazyDanychMsAccess("MireMex", (SerwerDanychMsAccess)serwerDanych, false);

                kreatorBazyDanych.WykonajOperacje(null, ListaOperacjiWW.Instance.Operacje, postepOperacji);

                // The queue is emptied only after WykonajOperacje returns. If that call throws,
                // the exception leaves the method after finally has closed the window, and the
                // queue and the dirty flag keep their state.
                ListaOperacjiWW.Instance.Operacje.Clear();
            }
            catch { throw; }
            finally { if (postepOperacji != null) { postepOperacji.Close(); postepOperacji.Dispose(); } }

            Cursor.Current = Cursors.WaitCursor;
            if (serwerDanych.Polaczony("MireMex") || serwerDanych.Polacz("MireMex"))
            {
                // Old identifiers, keyed by Nazwa, are read before the wipe. This lets each
                // rewritten Wymiar with an unchanged Nazwa pass its old id and its new id to
                // WymiaryWspolne_AktualizujBlokadeWymiarow.
                Dictionary<string, int> dotychczasoweIdentyfikatory = serwerDanych.Instance.WymiaryWspolne_PobierzDotychczasoweIdentyfikatory();

                serwerDanych.Instance.WymiaryWspolne_WyczyscDaneWymiarowWspolnych();

                foreach (Wymiar wymiar in wymiaryWspolne)
                {
                    int id = serwerDanych.Instance.WymiaryWspolne_ZapiszDaneWymiaruWspolnego(wymiar);
                    if (dotychczasoweIdentyfikatory.ContainsKey(wymiar.Nazwa)) serwerDanych.Instance.WymiaryWspolne_AktualizujBlokadeWymiarow(dotychczasoweIdentyfikatory[wymiar.Nazwa], id);

                    // Every level is marked published and its data is written under the new Wymiar
                    // id, root level first.
                    AtrybutWymiaru aw = wymiar.AtrybutWymiaru;
                    while (aw != null)
                    {
                        if (!aw.WspolnyOpublikowany)
                        {
                            aw.WspolnyOpublikowany = true;
                        }
                        serwerDanych.Instance.AtrybutWymiaruWspolnego_ZapiszDane(id, aw);
                        aw = aw.AtrybutPodrzedny;
                    }
                }

                if (serwerDanych is SerwerDanychMsSQL)
                {
                    SerwerDanychMsSQL sds = (SerwerDanychMsSQL)serwerDanych;
                    List<ModelInfo> listaModeli = MenadzerModelu.Instance.PobierzListeModeli(serwerDanych, false, true);
                    foreach (ModelInfo mi in listaModeli)
                    {
                        // Each model is loaded, and only its Wymiar entries flagged Wspolny are
                        // cleaned. The query runs on the model's own connection, which is opened
                        // and closed once per Wymiar.
                        Model model = MenadzerModelu.Instance.PobierzModel(serwerDanych, mi.Identyfikator);
                        foreach (Wymiar wym in model.Wymiary)
                        {
                            Wymiar wymiar = wym;
                            if (wymiar.Wspolny)
                            {
                                //usuń wszystkie wiersze z tabeli _dane modelu nie pasujące do jakiegoś wiersza w tabelach wymiarów wspólnych w bazie głównej
                                AtrybutWymiaru aw = wymiar.AtrybutWymiaru;
                                // Builds the join chain of shared dimension tables from the root
                                // attribute down to the leaf, each step wrapping the previous
                                // text. For a two-level dimension kraj → miasto, the loop turns
                                // "[MireMex].dbo.[_ww_kraj]" into "[MireMex].dbo.[_ww_miasto]
                                // inner join [MireMex].dbo.[_ww_kraj] on [_ww_miasto].[_kraj_id]
                                // = [_ww_kraj].[id]", and aw ends on miasto.
                                string dane = string.Format("[{0}].dbo.[_ww_{1}]", "MireMex", aw.NazwaSQL);
                                while (aw.AtrybutPodrzedny != null)
                                {
                                    dane = string.Format("[{0}].dbo.[_ww_{1}] inner join " + dane + " on [_ww_{1}].[_{2}_id] = [_ww_{2}].[id]", "MireMex", aw.AtrybutPodrzedny.NazwaSQL, aw.NazwaSQL);
                                    aw = aw.AtrybutPodrzedny;
                                }
                                // The join is closed onto _dane through the leaf level, where aw
                                // ended. For the kraj→miasto chain the query becomes "delete from
                                // [_dane] where [_miasto_id] not in (select [_miasto_id] from
                                // [_dane] inner join …)". This removes rows whose leaf id has no
                                // complete path up to the root in the shared tables.
                                dane = string.Format("[_dane] inner join " + dane + " on [_dane].[_{0}_id] = [_ww_{0}].[id]", aw.NazwaSQL);

                                string query = string.Format("delete from [_dane] where [_{0}_id] not in (select [_{0}_id] from {1})", aw.NazwaSQL, dane);

                                if (model.SerwerDanych.Polaczony(model.NazwaSQLBazy) || model.SerwerDanych.Polacz(model.NazwaSQLBazy))
                                {
                                    model.SerwerDanych.ExecuteNonQuery(query);

                                    model.SerwerDanych.Rozlacz();
                                }
                            }
                        }
                    }
                }

                // The same cleanup for Access. Tables are qualified with sdma.Lokalizacja instead
                // of a database and schema, and every join is wrapped in parentheses, which Access
                // SQL requires for nested joins.
                if (serwerDanych is SerwerDanychMsAccess)
                {
                    SerwerDanychMsAccess sdma = (SerwerDanychMsAccess)serwerDanych;
                    List<ModelInfo> listaModeli = MenadzerModelu.Instance.PobierzListeModeli(serwerDanych, false, true);
                    foreach (ModelInfo mi in listaModeli)
                    {
                        Model model = MenadzerModelu.Instance.PobierzModel(serwerDanych, mi.Identyfikator);
                        foreach (Wymiar wym in model.Wymiary)
                        {
                            Wymiar wymiar = wym;
                            if (wymiar.Wspolny)
                            {
                                //usuń wszystkie wiersze z tabeli _dane modelu nie pasujące do jakiegoś wiersza w tabelach wymiarów wspólnych w bazie głównej
                                AtrybutWymiaru aw = wymiar.AtrybutWymiaru;
                                string dane = string.Format("[{0}].[_ww_{1}]", sdma.Lokalizacja, aw.NazwaSQL);
                                while (aw.AtrybutPodrzedny != null)
                                {
                                    dane = string.Format("([{0}].[_ww_{1}] inner join " + dane + " on [_ww_{1}].[_{2}_id] = [_ww_{2}].[id])", sdma.Lokalizacja, aw.AtrybutPodrzedny.NazwaSQL, aw.NazwaSQL);
                                    aw = aw.AtrybutPodrzedny;
                                }
                                dane = string.Format("[_dane] inner join " + dane + " on [_dane].[_{0}_id] = [_ww_{0}].[id]", aw.NazwaSQL);

                                string query = string.Format("delete from [_dane] where [_{0}_id] not in (select [_{0}_id] from {1})", aw.NazwaSQL, dane);

                                if (model.SerwerDanych.Polaczony(model.NazwaSQLBazy) || model.SerwerDanych.Polacz(model.NazwaSQLBazy))
                                {
                                    model.SerwerDanych.ExecuteNonQuery(query);

                                    model.SerwerDanych.Rozlacz();
                                }
                            }
                        }
                    }
                }

                // Closes the main connection and clears the dirty flag. If connecting failed, the
                // flag stays as it was.
                serwerDanych.Rozlacz();

                //wprowadzono zmiany
                wprowadzonoZmiany = false;
            }
            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Writes the editor state directly instead of replaying the queue. It drops the tables of
        /// deleted levels, wipes and rewrites the definitions, creates tables for unpublished
        /// levels, and publishes all values recursively through PublikujWartosciAtrybutuWymiaru. It
        /// then runs the same _dane cleanup as bZapisz_Click.
        /// </summary>
        private void bZapisz_Click_OLD(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            if (serwerDanych.Polaczony("MireMex") || serwerDanych.Polacz("MireMex"))
            {
                foreach (AtrybutWymiaru atrybutWymiaru in listaAtrybutowWymiarowDoUsuniecia)
                {
                    // Drops tables bottom-up, from the Leaf to the deleted level itself. For A→B→C
                    // with B deleted, it drops C and then B.
                    AtrybutWymiaru aw = atrybutWymiaru.Leaf;
                    while (aw != atrybutWymiaru.AtrybutNadrzedny)
                    {
                        serwerDanych.Instance.AtrybutWymiaruWspolnego_UsunTabele(aw);
                        aw = aw.AtrybutNadrzedny;
                    }
                }
                listaAtrybutowWymiarowDoUsuniecia.Clear();

                Dictionary<string, int> dotychczasoweIdentyfikatory = serwerDanych.Instance.WymiaryWspolne_PobierzDotychczasoweIdentyfikatory();

                serwerDanych.Instance.WymiaryWspolne_WyczyscDaneWymiarowWspolnych();

                foreach (Wymiar wymiar in wymiaryWspolne)
                {
                    int id = serwerDanych.Instance.WymiaryWspolne_ZapiszDaneWymiaruWspolnego(wymiar);
                    if (dotychczasoweIdentyfikatory.ContainsKey(wymiar.Nazwa)) serwerDanych.Instance.WymiaryWspolne_AktualizujBlokadeWymiarow(dotychczasoweIdentyfikatory[wymiar.Nazwa], id);

                    AtrybutWymiaru aw = wymiar.AtrybutWymiaru;
                    while (aw != null)
                    {
                        if (!aw.WspolnyOpublikowany)
                        {
                            // A level's table is created before its first write and the level is
                            // then marked published, so later runs only write its data.
                            serwerDanych.Instance.AtrybutWymiaruWspolnego_UtworzTabele(aw);
                            aw.WspolnyOpublikowany = true;
                        }
                        serwerDanych.Instance.AtrybutWymiaruWspolnego_ZapiszDane(id, aw);
                        aw = aw.AtrybutPodrzedny;
                    }
                }
                
                foreach (Wymiar wymiar in wymiaryWspolne)
                {
                    // Each Wymiar is published starting from its root level, with empty parent
                    // lists.
                    PublikujWartosciAtrybutuWymiaru(wymiar.AtrybutWymiaru, new List<KeyValuePair<AtrybutWymiaru, string>>(), new List<KeyValuePair<AtrybutWymiaru, int>>(), wymiar.WymiarCzasu);
                }

                if (serwerDanych is SerwerDanychMsSQL)
                {
                    SerwerDanychMsSQL sds = (SerwerDanychMsSQL)serwerDanych;
                    List<ModelInfo> listaModeli = MenadzerModelu.Instance.PobierzListeModeli(serwerDanych, false, true);
                    foreach (ModelInfo mi in listaModeli)
                    {
                        Model model = MenadzerModelu.Instance.PobierzModel(serwerDanych, mi.Identyfikator);
                        foreach (Wymiar wym in model.Wymiary)
                        {
                            Wymiar wymiar = wym;
                            if (wymiar.Wspolny)
                            {
                                //usuń wszystkie wiersze z tabeli _dane modelu nie pasujące do jakiegoś wiersza w tabelach wymiarów wspólnych w bazie głównej
                                AtrybutWymiaru aw = wymiar.AtrybutWymiaru;
                                string dane = string.Format("[{0}].dbo.[_ww_{1}]", "MireMex", aw.NazwaSQL);
                                while (aw.AtrybutPodrzedny != null)
                                {
                                    dane = string.Format("[{0}].dbo.[_ww_{1}] inner join " + dane + " on [_ww_{1}].[_{2}_id] = [_ww_{2}].[id]", "MireMex", aw.AtrybutPodrzedny.NazwaSQL, aw.NazwaSQL);
                                    aw = aw.AtrybutPodrzedny;
                                }
                                dane = string.Format("[_dane] inner join " + dane + " on [_dane].[_{0}_id] = [_ww_{0}].[id]", aw.NazwaSQL);

                                string query = string.Format("delete from [_dane] where [_{0}_id] not in (select [_{0}_id] from {1})", aw.NazwaSQL, dane);
                                
                                if (model.SerwerDanych.Polaczony(model.NazwaSQLBazy) || model.SerwerDanych.Polacz(model.NazwaSQLBazy))
                                {
                                    model.SerwerDanych.ExecuteNonQuery(query);
                                    
                                    model.SerwerDanych.Rozlacz();
                                }
                            }
                        }
                    }
                }

                if (serwerDanych is SerwerDanychMsAccess)
                {
                    SerwerDanychMsAccess sdma = (SerwerDanychMsAccess)serwerDanych;
                    List<ModelInfo> listaModeli = MenadzerModelu.Instance.PobierzListeModeli(serwerDanych, false, true);
                    foreach (ModelInfo mi in listaModeli)
                    {
                        Model model = MenadzerModelu.Instance.PobierzModel(serwerDanych, mi.Identyfikator);
                        foreach (Wymiar wym in model.Wymiary)
                        {
                            Wymiar wymiar = wym;
                            if (wymiar.Wspolny)
                            {
                                //usuń wszystkie wiersze z tabeli _dane modelu nie pasujące do jakiegoś wiersza w tabelach wymiarów wspólnych w bazie głównej
                                AtrybutWymiaru aw = wymiar.AtrybutWymiaru;
                                string dane = string.Format("[{0}].[_ww_{1}]", sdma.Lokalizacja, aw.NazwaSQL);
                                while (aw.AtrybutPodrzedny != null)
                                {
                                    dane = string.Format("([{0}].[_ww_{1}] inner join " + dane + " on [_ww_{1}].[_{2}_id] = [_ww_{2}].[id])", sdma.Lokalizacja, aw.AtrybutPodrzedny.NazwaSQL, aw.NazwaSQL);
                                    aw = aw.AtrybutPodrzedny;
                                }
                                dane = string.Format("[_dane] inner join " + dane + " on [_dane].[_{0}_id] = [_ww_{0}].[id]", aw.NazwaSQL);

                                string query = string.Format("delete from [_dane] where [_{0}_id] not in (select [_{0}_id] from {1})", aw.NazwaSQL, dane);
                                
                                if (model.SerwerDanych.Polaczony(model.NazwaSQLBazy) || model.SerwerDanych.Polacz(model.NazwaSQLBazy))
                                {
                                    model.SerwerDanych.ExecuteNonQuery(query);

                                    model.SerwerDanych.Rozlacz();
                                }
                            }
                        }
                    }
                }

                serwerDanych.Rozlacz();
                
                //wprowadzono zmiany
                wprowadzonoZmiany = false;
            }
            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Synchronizes one level under one parent path with the server, then recurses into the
        /// child level once per value. wartosciNadrzedne locates the local values in the tree.
        /// identyfikatoryNadrzedne holds the server ids along the same path, and its last entry is
        /// the direct parent.
        /// </summary>
        private void PublikujWartosciAtrybutuWymiaru(AtrybutWymiaru atrybutWymiaru, List<KeyValuePair<AtrybutWymiaru, string>> wartosciNadrzedne, List<KeyValuePair<AtrybutWymiaru, int>> identyfikatoryNadrzedne, bool wymiarCzasu)
        {
            List<WartoscAtrybutuWymiaru> listaWartosci = PobierzListeWartosciAtrybutuWymiaru(atrybutWymiaru, wartosciNadrzedne);
            List<int> obecneIdentyfikatory = new List<int>();
            foreach (WartoscAtrybutuWymiaru wa in listaWartosci)
            {
                // int.MinValue marks values that were never stored, so only stored ids count as
                // still present.
                if (wa.Identyfikator != int.MinValue) obecneIdentyfikatory.Add(wa.Identyfikator);
            }
            // At the root there is no parent, so int.MinValue is passed as the parent id.
            int identyfkatorNadrzedny = identyfikatoryNadrzedne.Count > 0 ? identyfikatoryNadrzedne[identyfikatoryNadrzedne.Count - 1].Value : int.MinValue;
            Dictionary<int, string> dotychczasoweIdentyfikatory = serwerDanych.Instance.AtrybutWymiaruWspolnego_PobierzWartosci(atrybutWymiaru.NazwaSQL, atrybutWymiaru.AtrybutNadrzedny != null ? atrybutWymiaru.AtrybutNadrzedny.NazwaSQL : null, identyfkatorNadrzedny);

            //usuń stare wartości
            foreach (int id in dotychczasoweIdentyfikatory.Keys)
            {
                // Server values that are missing locally are deleted together with their subtrees.
                // For time dimensions every stored value is deleted and then added again below.
                if (!obecneIdentyfikatory.Contains(id) || atrybutWymiaru.Wymiar.WymiarCzasu)
                    UsunWartoscAtrybutuWymiaru(atrybutWymiaru, id, identyfkatorNadrzedny);
            }

            //dodaj nowe wartości
            foreach (WartoscAtrybutuWymiaru wa in listaWartosci)
            {
                // Time values are added again with their current id and KolejnoscSortowania, and
                // the returned id is kept.
                if (atrybutWymiaru.Wymiar.WymiarCzasu)
                {
                    wa.Identyfikator = serwerDanych.Instance.AtrybutWymiaruWspolnego_DodajWartoscWymiaruCzasu(atrybutWymiaru.NazwaSQL, atrybutWymiaru.TypWartosci.ToString(), wa.Identyfikator, wa.Wartosc, wa.WartoscAtrybutuWymiaruNadrzedna != null ? wa.WartoscAtrybutuWymiaruNadrzedna.NazwaSQLAtrybutWymiaru : null, wa.WartoscAtrybutuWymiaruNadrzedna != null ? wa.WartoscAtrybutuWymiaruNadrzedna.Identyfikator : int.MinValue, wa.KolejnoscSortowania);
                }
                else
                {
                    // A new non-time value first looks for an equal stored value under the same
                    // parent and reuses its id; only when none exists is it inserted. Values that
                    // are already stored are updated in place.
                    if (wa.Identyfikator == int.MinValue)
                    {
                        wa.Identyfikator = serwerDanych.Instance.AtrybutWymiaruWspolnego_CzyWartoscIstnieje(atrybutWymiaru.NazwaSQL, atrybutWymiaru.TypWartosci.ToString(), wa.Wartosc, wa.WartoscAtrybutuWymiaruNadrzedna != null ? wa.WartoscAtrybutuWymiaruNadrzedna.NazwaSQLAtrybutWymiaru : null, wa.WartoscAtrybutuWymiaruNadrzedna != null ? wa.WartoscAtrybutuWymiaruNadrzedna.Identyfikator : int.MinValue);
                        if (wa.Identyfikator == int.MinValue) wa.Identyfikator = serwerDanych.Instance.AtrybutWymiaruWspolnego_DodajWartosc(atrybutWymiaru.NazwaSQL, atrybutWymiaru.TypWartosci.ToString(), wa.Wartosc, wa.WartoscAtrybutuWymiaruNadrzedna != null ? wa.WartoscAtrybutuWymiaruNadrzedna.NazwaSQLAtrybutWymiaru : null, wa.WartoscAtrybutuWymiaruNadrzedna != null ? wa.WartoscAtrybutuWymiaruNadrzedna.Identyfikator : int.MinValue);
                    }
                    else serwerDanych.Instance.AtrybutWymiaruWspolnego_EdytujWartosc(atrybutWymiaru.NazwaSQL, atrybutWymiaru.TypWartosci.ToString(), wa.Identyfikator, wa.Wartosc, wa.WartoscAtrybutuWymiaruNadrzedna != null ? wa.WartoscAtrybutuWymiaruNadrzedna.NazwaSQLAtrybutWymiaru : null, wa.WartoscAtrybutuWymiaruNadrzedna != null ? wa.WartoscAtrybutuWymiaruNadrzedna.Identyfikator : int.MinValue);
                }
            }

            //publikuj dzieci
            if (atrybutWymiaru.AtrybutPodrzedny != null)
            {
                // The path lists are copied for each value, so each sibling recursion extends its
                // own copy. Values "x" and "y" of level A lead to calls with [(A,"x")] and
                // [(A,"y")].
                foreach (WartoscAtrybutuWymiaru wa in listaWartosci)
                {
                    List<KeyValuePair<AtrybutWymiaru, string>> nowWartosciNadrzedne = new List<KeyValuePair<AtrybutWymiaru, string>>();
                    List<KeyValuePair<AtrybutWymiaru, int>> nowIdentyfikatoryNadrzedne = new List<KeyValuePair<AtrybutWymiaru, int>>();

                    nowWartosciNadrzedne.AddRange(wartosciNadrzedne.ToArray());
                    nowIdentyfikatoryNadrzedne.AddRange(identyfikatoryNadrzedne.ToArray());

                    nowWartosciNadrzedne.Add(new KeyValuePair<AtrybutWymiaru, string>(atrybutWymiaru, wa.Wartosc));
                    nowIdentyfikatoryNadrzedne.Add(new KeyValuePair<AtrybutWymiaru, int>(atrybutWymiaru, wa.Identyfikator));

                    PublikujWartosciAtrybutuWymiaru(atrybutWymiaru.AtrybutPodrzedny, nowWartosciNadrzedne, nowIdentyfikatoryNadrzedne, wymiarCzasu);
                }
            }
        }
        /// <summary>
        /// Deletes stored values of a level, children first. With a concrete identifier, only that
        /// value is deleted. With int.MinValue, every value of the level under
        /// identyfikatorNadrzedny is fetched and deleted, or every value of the level when there is
        /// no parent.
        /// </summary>
        private void UsunWartoscAtrybutuWymiaru(AtrybutWymiaru atrybutWymiaru, int identyfikator, int identyfikatorNadrzedny)
        {
            List<int> listaIdentyfikatorow = new List<int>();
            if (identyfikator == int.MinValue)
            {
                Dictionary<int, string> dotychczasoweIdentyfikatory = serwerDanych.Instance.AtrybutWymiaruWspolnego_PobierzWartosci(atrybutWymiaru.NazwaSQL, atrybutWymiaru.AtrybutNadrzedny == null || identyfikatorNadrzedny == int.MinValue ? null : atrybutWymiaru.AtrybutNadrzedny.NazwaSQL, atrybutWymiaru.AtrybutNadrzedny == null || identyfikatorNadrzedny == int.MinValue ? int.MinValue : identyfikatorNadrzedny);
                foreach (int id in dotychczasoweIdentyfikatory.Keys) listaIdentyfikatorow.Add(id);
            }
            else listaIdentyfikatorow.Add(identyfikator);

            foreach (int id in listaIdentyfikatorow)
            {
                // The recursion removes all child-level values under this id before the value
                // itself is removed.
                if (atrybutWymiaru.AtrybutPodrzedny != null) UsunWartoscAtrybutuWymiaru(atrybutWymiaru.AtrybutPodrzedny, int.MinValue, id);

                serwerDanych.Instance.AtrybutWymiaruWspolnego_UsunWartosci(atrybutWymiaru.NazwaSQL, id, atrybutWymiaru.AtrybutNadrzedny != null ? atrybutWymiaru.AtrybutNadrzedny.NazwaSQL : null, atrybutWymiaru.AtrybutNadrzedny != null ? identyfikatorNadrzedny : int.MinValue);
            }
        }


        /// <summary>
        /// Rebuilds the value tree from the server, depth first. The top call passes a null level
        /// and starts once per Wymiar at its root level. Deeper calls receive the parent value
        /// whose stored children are to be loaded.
        /// </summary>
        private void OdtworzListeWartosciAtrybutowWymiarow(List<WartoscAtrybutuWymiaru> listaWartosci, WartoscAtrybutuWymiaru wartoscNadrzedna, AtrybutWymiaru atrybutWymiaru)
        {
            if (atrybutWymiaru == null)
            {
                listaWartosci = new List<WartoscAtrybutuWymiaru>();
                foreach (Wymiar wymiar in wymiaryWspolne) OdtworzListeWartosciAtrybutowWymiarow(listaWartosci, null, wymiar.AtrybutWymiaru);
            }
            else
            {
                // Values are fetched by the level's SQL name and filtered to the parent value's id
                // when there is a parent.
                Dictionary<int, string> dotychczasoweIdentyfikatory = serwerDanych.Instance.AtrybutWymiaruWspolnego_PobierzWartosci(atrybutWymiaru.NazwaSQL, wartoscNadrzedna == null ? null : wartoscNadrzedna.NazwaSQLAtrybutWymiaru, wartoscNadrzedna == null ? int.MinValue : wartoscNadrzedna.Identyfikator);
                foreach (int id in dotychczasoweIdentyfikatory.Keys)
                {
                    // The last two decimal digits of the id (1207 gives 7) are passed as the sixth
                    // constructor argument, but only for a level with
                    // CzyJestMiesiacemWWymiarzeCzasu set; other levels get int.MinValue.
                    int miesiac = id % 100;
                    WartoscAtrybutuWymiaru wartoscAtrybutuWymiaru = new WartoscAtrybutuWymiaru(null, atrybutWymiaru.NazwaSQL, atrybutWymiaru.TypWartosci, id, dotychczasoweIdentyfikatory[id], atrybutWymiaru.CzyJestMiesiacemWWymiarzeCzasu ? miesiac : int.MinValue, atrybutWymiaru.Wymiar.WymiarCzasu);
                    // Children are loaded before the value is linked to its parent, so the server
                    // is read depth first.
                    if (atrybutWymiaru.AtrybutPodrzedny != null) OdtworzListeWartosciAtrybutowWymiarow(listaWartosci, wartoscAtrybutuWymiaru, atrybutWymiaru.AtrybutPodrzedny);
                    // Values with a parent join that parent's child list; top-level values go into
                    // the listaWartosci field.
                    if (wartoscNadrzedna != null)
                    {
                        wartoscAtrybutuWymiaru.WartoscAtrybutuWymiaruNadrzedna = wartoscNadrzedna;
                        wartoscNadrzedna.WartosciAtrybutuWymiaruPodrzedne.Add(wartoscAtrybutuWymiaru);
                    }
                    else this.listaWartosci.Add(wartoscAtrybutuWymiaru);
                }
            }
        }

        #endregion

        /// <summary>
        /// Checks a candidate SQL name. First its format is checked through
        /// Model.CzyNazwaSQLPoprawna, then it is compared with every Wymiar's NazwaSQL and every
        /// level's NazwaSQL across all dimensions. The comparison is exact and case-sensitive. On
        /// failure the method shows the matching error itself and returns false, so callers simply
        /// stop.
        /// </summary>
        private bool NazwaAtrybutuUnikalna(string nazwaSQL)
        {
            if (!Model.CzyNazwaSQLPoprawna(nazwaSQL))
            {
                Msg.ShowError(MenadzerJezykow.Instance.GetMsg(this, "NazwaAtrybutuBledna"));
                return false;
            }
            foreach (Wymiar wymiar in wymiaryWspolne)
            {
                if (wymiar.NazwaSQL == nazwaSQL)
                {
                    Msg.ShowError(MenadzerJezykow.Instance.GetMsg(this, "NazwaAtrybutuNieunikalna"));
                    return false;
                }
                for (AtrybutWymiaru aw = wymiar.AtrybutWymiaru; aw != null; aw = aw.AtrybutPodrzedny)
                {
                    if (aw.NazwaSQL == nazwaSQL)
                    {
                        Msg.ShowError(MenadzerJezykow.Instance.GetMsg(this, "NazwaAtrybutuNieunikalna"));
                        return false;
                    }
                }
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Finds the local value list for one level. wartosciNadrzedne is the path from the root as
        /// (level, value) pairs. Each step searches the current list for a value of that level that
        /// matches ignoring case and outer spaces, then descends into its children. A missing step
        /// returns a new empty list.
        /// </summary>
        public List<WartoscAtrybutuWymiaru> PobierzListeWartosciAtrybutuWymiaru(AtrybutWymiaru atrybutWymiaru, List<KeyValuePair<AtrybutWymiaru, string>> wartosciNadrzedne)
        {
            WartoscAtrybutuWymiaru wartoscAktualnieRozwazana = null; //ostatnia wykryta wartość w liśćie wartości nadrzędnych podanych w parametrze wartosciNadrzedne
            List<WartoscAtrybutuWymiaru> listaWartosciAtrybutuWymiaru = this.listaWartosci; //aktualnie rozważany obszar w drzewie wartości atrybutów wymiarów wspólnych

            if (wartosciNadrzedne != null)
            {
                foreach (KeyValuePair<AtrybutWymiaru, string> wartoscNadrzedna in wartosciNadrzedne)
                {
                    bool znaleziono = false;
                    foreach (WartoscAtrybutuWymiaru wa in listaWartosciAtrybutuWymiaru)
                    {
                        // If several values match one step, the last one wins because the loop
                        // does not stop at the first.
                        if (wa.NazwaSQLAtrybutWymiaru == wartoscNadrzedna.Key.NazwaSQL && wa.Wartosc.ToLower().Trim() == wartoscNadrzedna.Value.ToLower().Trim())
                        {
                            znaleziono = true;
                            wartoscAktualnieRozwazana = wa;
                            listaWartosciAtrybutuWymiaru = wa.WartosciAtrybutuWymiaruPodrzedne;
                        }
                    }
                    if (!znaleziono) return new List<WartoscAtrybutuWymiaru>();
                }
            }
            
            // When the path matched, the parent value's own child list is returned, not a copy, so
            // changes to it change the tree. With a null or empty path, a new list of the root
            // values belonging to atrybutWymiaru is returned.
            if (wartoscAktualnieRozwazana != null) return wartoscAktualnieRozwazana.WartosciAtrybutuWymiaruPodrzedne;
            else
            {
                listaWartosciAtrybutuWymiaru = new List<WartoscAtrybutuWymiaru>();
                foreach (WartoscAtrybutuWymiaru wa in this.listaWartosci)
                {
                    if (wa.NazwaSQLAtrybutWymiaru == atrybutWymiaru.NazwaSQL) listaWartosciAtrybutuWymiaru.Add(wa);
                }
                return listaWartosciAtrybutuWymiaru;
            }
        }
        /// <summary>
        /// Builds the path for PobierzListeWartosciAtrybutuWymiaru from the tree, and returns null
        /// in the structure view, where there are no value nodes. Climbing alternates value node
        /// and attribute node, inserting at the front so the path runs root first. For C under
        /// value "x" of B, which is under value "y" of A, the path is [(A,"y"),(B,"x")].
        /// </summary>
        public List<WartoscAtrybutuWymiaru> PobierzListeWartosciAtrybutuWymiaru(WymiarWspolnyNode node)
        {
            if (displayContext == DisplayContext.ObiektyWymiaruNiewidoczne)
            {
                return null;
            }
            else
            {
                AtrybutWymiaru atrybutWymiaru = node.AtrybutWymiaru;
                List<KeyValuePair<AtrybutWymiaru, string>> wartosciNadrzedne = new List<KeyValuePair<AtrybutWymiaru, string>>();
                while (node.Parent != null && node.Parent.Parent != null && node.Parent.Parent is WymiarWspolnyNode)
                {
                    WymiarWspolnyNode nadrzedny = (WymiarWspolnyNode)node.Parent.Parent;
                    WartoscAtrybutuWymiaru wa = ((ObiektWymiaruNode)node.Parent).WartoscAtrybutuWymiaru;

                    wartosciNadrzedne.Insert(0, new KeyValuePair<AtrybutWymiaru, string>(nadrzedny.AtrybutWymiaru, wa.Wartosc));
                    node = nadrzedny;
                }
                return PobierzListeWartosciAtrybutuWymiaru(atrybutWymiaru, wartosciNadrzedne);
            }
        }
        /// <summary>
        /// Removes from the value tree, at any depth, every value of level aw whose TypWartosci
        /// differs from aw's current type; a removed value takes its children with it. A null
        /// parent starts the walk at the root list.
        /// </summary>
        public void UsunZDrzewaWartosciAtrybutowWymiarowBledneTypy(WartoscAtrybutuWymiaru wartoscNadrzedna, AtrybutWymiaru aw)
        {
            List<WartoscAtrybutuWymiaru> listaWartosciAtrybutuWymiaru = wartoscNadrzedna != null ? wartoscNadrzedna.WartosciAtrybutuWymiaruPodrzedne : ListaWartosci;
            List<WartoscAtrybutuWymiaru> listaWartosciAtrybutuWymiaruDoUsuniecia = new List<WartoscAtrybutuWymiaru>();

            foreach (WartoscAtrybutuWymiaru wa in listaWartosciAtrybutuWymiaru)
            {
                if (aw.NazwaSQL == wa.NazwaSQLAtrybutWymiaru && aw.TypWartosci != wa.TypWartosci) listaWartosciAtrybutuWymiaruDoUsuniecia.Add(wa);
            }
            // Matches are gathered first and removed afterwards, because a List cannot be changed
            // while it is being enumerated.
            foreach (WartoscAtrybutuWymiaru wa in listaWartosciAtrybutuWymiaruDoUsuniecia)
            {
                listaWartosciAtrybutuWymiaru.Remove(wa);
            }
            // The remaining values are then searched recursively.
            foreach (WartoscAtrybutuWymiaru wa in listaWartosciAtrybutuWymiaru)
            {
                UsunZDrzewaWartosciAtrybutowWymiarowBledneTypy(wa, aw);
            }
        }

        #region szukaj w drzewie
        /// <summary>
        /// Searches as the text changes. A first pass over the whole tree looks for an exact match
        /// of the lowercased, trimmed node name. If nothing matched, a second pass accepts
        /// substrings. The first hit in depth-first order is selected.
        /// </summary>
        private void tbSzukaj_OnTextChanged()
        {
            string searchString = tbSzukaj.Text.ToLower().Trim();
            TreeModel tm = (TreeModel)tvWymiary.Model;
            bool osiagnietoMetode = false;

            foreach (Node node in tm.Nodes)
            {
                if (tbSzukaj_Szukaj(node, searchString, true))
                {
                    osiagnietoMetode = true;
                    break;
                }
            }
            if (!osiagnietoMetode)
            {
                foreach (Node node in tm.Nodes)
                {
                    if (tbSzukaj_Szukaj(node, searchString, false))
                    {
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Continues the search after the selected node: first its descendants, then the following
        /// siblings of the node and of each ancestor, all with exact matching. If nothing matches,
        /// the same order is repeated with the sibling walk accepting substrings. The search does
        /// not go back to nodes before the selection.
        /// </summary>
        private void tbSzukaj_OnSearchNext()
        {
            string searchString = tbSzukaj.Text.ToLower().Trim();

            if (tvWymiary.SelectedNode != null)
            {
                Node currentNode = (Node)tvWymiary.SelectedNode.Tag;

                if (currentNode != null)
                {
                    foreach (Node node in currentNode.Nodes)
                    {
                        if (tbSzukaj_Szukaj(node, searchString, true)) return;
                    }
                    while (currentNode != null)
                    {
                        Node node = currentNode.NextNode;
                        while (node != null)
                        {
                            if (tbSzukaj_Szukaj(node, searchString, true)) return;
                            node = node.NextNode;
                        }
                        currentNode = currentNode.Parent;
                    }

                    currentNode = (Node)tvWymiary.SelectedNode.Tag;
                    foreach (Node node in currentNode.Nodes)
                    {
                        if (tbSzukaj_Szukaj(node, searchString, true)) return;
                    }
                    while (currentNode != null)
                    {
                        Node node = currentNode.NextNode;
                        while (node != null)
                        {
                            if (tbSzukaj_Szukaj(node, searchString, false)) return;
                            node = node.NextNode;
                        }
                        currentNode = currentNode.Parent;
                    }
                }
            }
        }
        /// <summary>
        /// Tests the node and then its descendants in pre-order. Value nodes compare their Nazwa
        /// and other nodes their Text. dokladnie chooses whole-string equality or containment, and
        /// with containment an empty search string matches the first node tested. The first hit is
        /// selected, and returning true stops every caller.
        /// </summary>
        private bool tbSzukaj_Szukaj(Node node, string serachString, bool dokladnie)
        {
            if (node is ObiektWymiaruNode)
            {
                ObiektWymiaruNode owNode = (ObiektWymiaruNode)node;
                if ((dokladnie && owNode.Nazwa.ToLower().Trim() == serachString) || (!dokladnie && owNode.Nazwa.ToLower().Trim().Contains(serachString)))
                {
                    tvWymiary.SelectedNode = node.AdvNode;
                    return true;
                }
            }
            else
            {
                if ((dokladnie && node.Text.ToLower().Trim() == serachString) || (!dokladnie && node.Text.ToLower().Trim().Contains(serachString)))
                {
                    tvWymiary.SelectedNode = node.AdvNode;
                    return true;
                }
            }
            foreach (Node n in node.Nodes) if (tbSzukaj_Szukaj(n, serachString, dokladnie)) return true;
            return false;
        }
        #endregion

        /// <summary>
        /// Selects a node through its AdvNode and optionally expands its whole subtree.
        /// </summary>
        private void ZaznaczWezel(Node node, bool expandAll)
        {
            tvWymiary.SelectedNode = node.AdvNode;
            if (expandAll) node.AdvNode.ExpandAll();
        }
        /// <summary>
        /// Selects the first node with the given Nazwa, searching the roots in order and each root
        /// depth first.
        /// </summary>
        private void ZaznaczWezel(string nazwa, bool obiektWymiaru, bool expandAll)
        {
            TreeModel tm = (TreeModel)tvWymiary.Model;
            foreach (Node node in tm.Nodes) if (ZaznaczWezel(node, nazwa, obiektWymiaru, expandAll)) return;
        }
        private bool ZaznaczWezel(Node node, string nazwa, bool obiektWymiaru, bool expandAll)
        {
            // && binds tighter than ||, so there are two alternatives: a value node with that
            // Nazwa when obiektWymiaru is set, or a WymiarNode with that Nazwa when it is not.
            if (obiektWymiaru && node is ObiektWymiaruNode && ((ObiektWymiaruNode)node).Nazwa == nazwa || !obiektWymiaru && node is WymiarNode && ((WymiarNode)node).Nazwa == nazwa)
            {
                tvWymiary.SelectedNode = node.AdvNode;
                if (expandAll) node.AdvNode.ExpandAll();
                return true;
            }
            else
            {
                foreach (Node n in node.Nodes) if (ZaznaczWezel(n, nazwa, obiektWymiaru, expandAll)) return true;
                return false;
            }
        }

        /// <summary>
        /// Only a left click with Shift held on this button shows the ListaOperacjiWW window with
        /// the queued operations.
        /// </summary>
        private void szListaOperacji_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
                if ((ModifierKeys & Keys.Shift) == Keys.Shift)
                {
                    ListaOperacjiWW.Instance.Show();
                }
        }

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The handlers address controls by index. NodeControls[1] is nodeTextBox1, the editable
        /// name column bound to "Nazwa", placed between the icon bound to "Ikona" and the
        /// value-type icon bound to "TypWartosciIkona". Columns[0] and Columns[1] are sized in
        /// tvWymiary_Resize. Adding or reordering these controls shifts those indexes.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.treeColumn1 = new Aga.Controls.Tree.TreeColumn();
            this.treeColumn2 = new Aga.Controls.Tree.TreeColumn();
            this.panel2 = new System.Windows.Forms.Panel();
            this.szListaOperacji = new MireMex.Kontrolki.szButton();
            this.tbSzukaj = new MireMex.Kontrolki.SearchTextBox();
            this.pIkonyEdycjiObiektow = new System.Windows.Forms.Panel();
            this.bwDrzewo_ObiektWymiaru_Usun = new MireMex.Kontrolki.szButton();
            this.bwDrzewo_ObiektWymiaru_Importuj = new MireMex.Kontrolki.szButton();
            this.bwDrzewo_ObiektWymiaru_Dodaj = new MireMex.Kontrolki.szButton();
            this.bwDrzewoBezObiektow = new MireMex.Kontrolki.szButton();
            this.bwDrzewoZObiektami = new MireMex.Kontrolki.szButton();
            this.pIkonyEdycjiAtrybutow = new System.Windows.Forms.Panel();
            this.bwDrzewo_DodajWymiarCzasu = new MireMex.Kontrolki.szButton();
            this.bwDrzewo_DodajGlowny = new MireMex.Kontrolki.szButton();
            this.bwDrzewo_DodajPodrzedny = new MireMex.Kontrolki.szButton();
            this.bwDrzewo_Wlasciwosci = new MireMex.Kontrolki.szButton();
            this.bwDrzewo_Usun = new MireMex.Kontrolki.szButton();
            this.bZapisz = new System.Windows.Forms.Button();
            this.tvWymiary = new Aga.Controls.Tree.TreeViewAdv();
            this.nodeIcon1 = new Aga.Controls.Tree.NodeControls.NodeIcon();
            this.nodeTextBox1 = new Aga.Controls.Tree.NodeControls.NodeTextBox();
            this.nodeIcon2 = new Aga.Controls.Tree.NodeControls.NodeIcon();
            this.panel1 = new System.Windows.Forms.Panel();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.panel2.SuspendLayout();
            this.pIkonyEdycjiObiektow.SuspendLayout();
            this.pIkonyEdycjiAtrybutow.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeColumn1
            // 
            this.treeColumn1.Header = "Nazwa wymiaru";
            this.treeColumn1.SortOrder = System.Windows.Forms.SortOrder.None;
            this.treeColumn1.TooltipText = null;
            this.treeColumn1.Width = 200;
            // 
            // treeColumn2
            // 
            this.treeColumn2.Header = "Typ wartości";
            this.treeColumn2.SortOrder = System.Windows.Forms.SortOrder.None;
            this.treeColumn2.TooltipText = null;
            this.treeColumn2.Width = 100;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(219, 230, 244);
            this.panel2.Controls.Add(this.szListaOperacji);
            this.panel2.Controls.Add(this.tbSzukaj);
            this.panel2.Controls.Add(this.pIkonyEdycjiObiektow);
            this.panel2.Controls.Add(this.bwDrzewoBezObiektow);
            this.panel2.Controls.Add(this.bwDrzewoZObiektami);
            this.panel2.Controls.Add(this.pIkonyEdycjiAtrybutow);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(447, 34);
            this.panel2.TabIndex = 55;
            // 
            // szListaOperacji
            // 
            this.szListaOperacji.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.szListaOperacji.BackColor = System.Drawing.Color.Black;
            this.szListaOperacji.BackgroundImageInactive = null;
            this.szListaOperacji.Location = new System.Drawing.Point(279, 3);
            this.szListaOperacji.MaximumSize = new System.Drawing.Size(999999, 21);
            this.szListaOperacji.MinimumSize = new System.Drawing.Size(1, 21);
            this.szListaOperacji.Name = "szListaOperacji";
            this.szListaOperacji.Size = new System.Drawing.Size(21, 21);
            this.szListaOperacji.TabIndex = 63;
            this.szListaOperacji.Transparent = true;
            this.szListaOperacji.MouseDown += new System.Windows.Forms.MouseEventHandler(this.szListaOperacji_MouseDown);
            // 
            // tbSzukaj
            // 
            this.tbSzukaj.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.tbSzukaj.BackColor = System.Drawing.Color.White;
            this.tbSzukaj.Location = new System.Drawing.Point(362, 5);
            this.tbSzukaj.Name = "tbSzukaj";
            this.tbSzukaj.Size = new System.Drawing.Size(82, 18);
            this.tbSzukaj.TabIndex = 62;
            this.tbSzukaj.OnTextChanged += new MireMex.Kontrolki.SearchTextBox.OnTextChangedDelegate(this.tbSzukaj_OnTextChanged);
            this.tbSzukaj.OnSearchNext += new MireMex.Kontrolki.SearchTextBox.OnSearchNextDelegate(this.tbSzukaj_OnSearchNext);
            // 
            // pIkonyEdycjiObiektow
            // 
            this.pIkonyEdycjiObiektow.Controls.Add(this.bwDrzewo_ObiektWymiaru_Usun);
            this.pIkonyEdycjiObiektow.Controls.Add(this.bwDrzewo_ObiektWymiaru_Importuj);
            this.pIkonyEdycjiObiektow.Controls.Add(this.bwDrzewo_ObiektWymiaru_Dodaj);
            this.pIkonyEdycjiObiektow.Location = new System.Drawing.Point(147, 0);
            this.pIkonyEdycjiObiektow.Name = "pIkonyEdycjiObiektow";
            this.pIkonyEdycjiObiektow.Size = new System.Drawing.Size(99, 34);
            this.pIkonyEdycjiObiektow.TabIndex = 56;
            this.pIkonyEdycjiObiektow.Visible = false;
            // 
            // bwDrzewo_ObiektWymiaru_Usun
            // 
            this.bwDrzewo_ObiektWymiaru_Usun.BackColor = System.Drawing.Color.Black;
            this.bwDrzewo_ObiektWymiaru_Usun.BackgroundImage = MireMex.Properties.Resources.obiekt_wymiaru_usun;
            this.bwDrzewo_ObiektWymiaru_Usun.BackgroundImageInactive = MireMex.Properties.Resources.obiekt_wymiaru_usun_nieaktywny;
            this.bwDrzewo_ObiektWymiaru_Usun.Location = new System.Drawing.Point(31, 3);
            this.bwDrzewo_ObiektWymiaru_Usun.MaximumSize = new System.Drawing.Size(999999, 23);
            this.bwDrzewo_ObiektWymiaru_Usun.MinimumSize = new System.Drawing.Size(1, 23);
            this.bwDrzewo_ObiektWymiaru_Usun.Name = "bwDrzewo_ObiektWymiaru_Usun";
            this.bwDrzewo_ObiektWymiaru_Usun.Size = new System.Drawing.Size(22, 23);
            this.bwDrzewo_ObiektWymiaru_Usun.TabIndex = 54;
            this.toolTip.SetToolTip(this.bwDrzewo_ObiektWymiaru_Usun, "usuń element atrybutu");
            this.bwDrzewo_ObiektWymiaru_Usun.Transparent = true;
            this.bwDrzewo_ObiektWymiaru_Usun.Click += new System.EventHandler(this.bwDrzewo_ObiektWymiaru_Usun_Click);
            // 
            // bwDrzewo_ObiektWymiaru_Importuj
            // 
            this.bwDrzewo_ObiektWymiaru_Importuj.BackColor = System.Drawing.Color.Black;
            this.bwDrzewo_ObiektWymiaru_Importuj.BackgroundImage = MireMex.Properties.Resources.obiekt_wymiaru_importuj;
            this.bwDrzewo_ObiektWymiaru_Importuj.BackgroundImageInactive = MireMex.Properties.Resources.obiekt_wymiaru_importuj_nieaktywny;
            this.bwDrzewo_ObiektWymiaru_Importuj.Location = new System.Drawing.Point(59, 3);
            this.bwDrzewo_ObiektWymiaru_Importuj.MaximumSize = new System.Drawing.Size(999999, 23);
            this.bwDrzewo_ObiektWymiaru_Importuj.MinimumSize = new System.Drawing.Size(1, 23);
            this.bwDrzewo_ObiektWymiaru_Importuj.Name = "bwDrzewo_ObiektWymiaru_Importuj";
            this.bwDrzewo_ObiektWymiaru_Importuj.Size = new System.Drawing.Size(22, 23);
            this.bwDrzewo_ObiektWymiaru_Importuj.TabIndex = 55;
            this.toolTip.SetToolTip(this.bwDrzewo_ObiektWymiaru_Importuj, "importuj");
            this.bwDrzewo_ObiektWymiaru_Importuj.Transparent = true;
            this.bwDrzewo_ObiektWymiaru_Importuj.Click += new System.EventHandler(this.bwDrzewo_ObiektWymiaru_Importuj_Click);
            // 
            // bwDrzewo_ObiektWymiaru_Dodaj
            // 
            this.bwDrzewo_ObiektWymiaru_Dodaj.BackColor = System.Drawing.Color.Black;
            this.bwDrzewo_ObiektWymiaru_Dodaj.BackgroundImage = MireMex.Properties.Resources.obiekt_wymiaru_dodaj;
            this.bwDrzewo_ObiektWymiaru_Dodaj.BackgroundImageInactive = MireMex.Properties.Resources.obiekt_wymiaru_dodaj_nieaktywny;
            this.bwDrzewo_ObiektWymiaru_Dodaj.Location = new System.Drawing.Point(3, 3);
            this.bwDrzewo_ObiektWymiaru_Dodaj.MaximumSize = new System.Drawing.Size(999999, 23);
            this.bwDrzewo_ObiektWymiaru_Dodaj.MinimumSize = new System.Drawing.Size(1, 23);
            this.bwDrzewo_ObiektWymiaru_Dodaj.Name = "bwDrzewo_ObiektWymiaru_Dodaj";
            this.bwDrzewo_ObiektWymiaru_Dodaj.Size = new System.Drawing.Size(22, 23);
            this.bwDrzewo_ObiektWymiaru_Dodaj.TabIndex = 53;
            this.toolTip.SetToolTip(this.bwDrzewo_ObiektWymiaru_Dodaj, "dodaj element atrybutu");
            this.bwDrzewo_ObiektWymiaru_Dodaj.Transparent = true;
            this.bwDrzewo_ObiektWymiaru_Dodaj.Click += new System.EventHandler(this.bwDrzewo_ObiektWymiaru_Dodaj_Click);
            // 
            // bwDrzewoBezObiektow
            // 
            this.bwDrzewoBezObiektow.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.bwDrzewoBezObiektow.BackColor = System.Drawing.Color.Black;
            this.bwDrzewoBezObiektow.BackgroundImage = MireMex.Properties.Resources.ikona_drzewo_wymiarow_bez_obiektow;
            this.bwDrzewoBezObiektow.BackgroundImageInactive = MireMex.Properties.Resources.ikona_drzewo_wymiarow_bez_obiektow_nieaktywny;
            this.bwDrzewoBezObiektow.Location = new System.Drawing.Point(306, 3);
            this.bwDrzewoBezObiektow.MaximumSize = new System.Drawing.Size(999999, 23);
            this.bwDrzewoBezObiektow.MinimumSize = new System.Drawing.Size(1, 23);
            this.bwDrzewoBezObiektow.Name = "bwDrzewoBezObiektow";
            this.bwDrzewoBezObiektow.Size = new System.Drawing.Size(22, 23);
            this.bwDrzewoBezObiektow.TabIndex = 51;
            this.toolTip.SetToolTip(this.bwDrzewoBezObiektow, "widok drzewa bez elementów");
            this.bwDrzewoBezObiektow.Transparent = false;
            this.bwDrzewoBezObiektow.Click += new System.EventHandler(this.bwDrzewoBezObiektow_Click);
            // 
            // bwDrzewoZObiektami
            // 
            this.bwDrzewoZObiektami.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.bwDrzewoZObiektami.BackColor = System.Drawing.Color.Black;
            this.bwDrzewoZObiektami.BackgroundImage = MireMex.Properties.Resources.ikona_drzewo_wymiarow_z_obiektami;
            this.bwDrzewoZObiektami.BackgroundImageInactive = MireMex.Properties.Resources.ikona_drzewo_wymiarow_z_obiektami_nieaktywny;
            this.bwDrzewoZObiektami.Location = new System.Drawing.Point(334, 3);
            this.bwDrzewoZObiektami.MaximumSize = new System.Drawing.Size(999999, 23);
            this.bwDrzewoZObiektami.MinimumSize = new System.Drawing.Size(1, 23);
            this.bwDrzewoZObiektami.Name = "bwDrzewoZObiektami";
            this.bwDrzewoZObiektami.Size = new System.Drawing.Size(22, 23);
            this.bwDrzewoZObiektami.TabIndex = 52;
            this.toolTip.SetToolTip(this.bwDrzewoZObiektami, "widok drzewa z elementami");
            this.bwDrzewoZObiektami.Transparent = true;
            this.bwDrzewoZObiektami.Click += new System.EventHandler(this.bwDrzewoZObiektami_Click);
            // 
            // pIkonyEdycjiAtrybutow
            // 
            this.pIkonyEdycjiAtrybutow.Controls.Add(this.bwDrzewo_DodajWymiarCzasu);
            this.pIkonyEdycjiAtrybutow.Controls.Add(this.bwDrzewo_DodajGlowny);
            this.pIkonyEdycjiAtrybutow.Controls.Add(this.bwDrzewo_DodajPodrzedny);
            this.pIkonyEdycjiAtrybutow.Controls.Add(this.bwDrzewo_Wlasciwosci);
            this.pIkonyEdycjiAtrybutow.Controls.Add(this.bwDrzewo_Usun);
            this.pIkonyEdycjiAtrybutow.Location = new System.Drawing.Point(0, 0);
            this.pIkonyEdycjiAtrybutow.Name = "pIkonyEdycjiAtrybutow";
            this.pIkonyEdycjiAtrybutow.Size = new System.Drawing.Size(141, 34);
            this.pIkonyEdycjiAtrybutow.TabIndex = 57;
            // 
            // bwDrzewo_DodajWymiarCzasu
            // 
            this.bwDrzewo_DodajWymiarCzasu.BackColor = System.Drawing.Color.Black;
            this.bwDrzewo_DodajWymiarCzasu.BackgroundImage = MireMex.Properties.Resources.clock;
            this.bwDrzewo_DodajWymiarCzasu.BackgroundImageInactive = MireMex.Properties.Resources.clock_nieaktywny;
            this.bwDrzewo_DodajWymiarCzasu.Location = new System.Drawing.Point(115, 3);
            this.bwDrzewo_DodajWymiarCzasu.MaximumSize = new System.Drawing.Size(999999, 23);
            this.bwDrzewo_DodajWymiarCzasu.MinimumSize = new System.Drawing.Size(1, 23);
            this.bwDrzewo_DodajWymiarCzasu.Name = "bwDrzewo_DodajWymiarCzasu";
            this.bwDrzewo_DodajWymiarCzasu.Size = new System.Drawing.Size(22, 23);
            this.bwDrzewo_DodajWymiarCzasu.TabIndex = 51;
            this.toolTip.SetToolTip(this.bwDrzewo_DodajWymiarCzasu, "dodaj wymiar czasu");
            this.bwDrzewo_DodajWymiarCzasu.Transparent = true;
            this.bwDrzewo_DodajWymiarCzasu.Click += new System.EventHandler(this.bwDrzewo_DodajWymiarCzasu_Click);
            // 
            // bwDrzewo_DodajGlowny
            // 
            this.bwDrzewo_DodajGlowny.BackColor = System.Drawing.Color.Black;
            this.bwDrzewo_DodajGlowny.BackgroundImage = MireMex.Properties.Resources.poziom_dodaj_glowny;
            this.bwDrzewo_DodajGlowny.BackgroundImageInactive = MireMex.Properties.Resources.poziom_dodaj_glowny_nieaktywny;
            this.bwDrzewo_DodajGlowny.Location = new System.Drawing.Point(3, 3);
            this.bwDrzewo_DodajGlowny.MaximumSize = new System.Drawing.Size(999999, 23);
            this.bwDrzewo_DodajGlowny.MinimumSize = new System.Drawing.Size(1, 23);
            this.bwDrzewo_DodajGlowny.Name = "bwDrzewo_DodajGlowny";
            this.bwDrzewo_DodajGlowny.Size = new System.Drawing.Size(22, 23);
            this.bwDrzewo_DodajGlowny.TabIndex = 45;
            this.toolTip.SetToolTip(this.bwDrzewo_DodajGlowny, "dodaj wymiar");
            this.bwDrzewo_DodajGlowny.Transparent = true;
            this.bwDrzewo_DodajGlowny.Click += new System.EventHandler(this.bwDrzewo_DodajGlowny_Click);
            // 
            // bwDrzewo_DodajPodrzedny
            // 
            this.bwDrzewo_DodajPodrzedny.BackColor = System.Drawing.Color.Black;
            this.bwDrzewo_DodajPodrzedny.BackgroundImage = MireMex.Properties.Resources.poziom_dodaj_podrzedny;
            this.bwDrzewo_DodajPodrzedny.BackgroundImageInactive = MireMex.Properties.Resources.poziom_dodaj_podrzedny_nieaktywny;
            this.bwDrzewo_DodajPodrzedny.Location = new System.Drawing.Point(31, 3);
            this.bwDrzewo_DodajPodrzedny.MaximumSize = new System.Drawing.Size(999999, 23);
            this.bwDrzewo_DodajPodrzedny.MinimumSize = new System.Drawing.Size(1, 23);
            this.bwDrzewo_DodajPodrzedny.Name = "bwDrzewo_DodajPodrzedny";
            this.bwDrzewo_DodajPodrzedny.Size = new System.Drawing.Size(22, 23);
            this.bwDrzewo_DodajPodrzedny.TabIndex = 48;
            this.toolTip.SetToolTip(this.bwDrzewo_DodajPodrzedny, "dodaj  atrybut wymiaru");
            this.bwDrzewo_DodajPodrzedny.Transparent = true;
            this.bwDrzewo_DodajPodrzedny.Click += new System.EventHandler(this.bwDrzewo_DodajPodrzedny_Click);
            // 
            // bwDrzewo_Wlasciwosci
            // 
            this.bwDrzewo_Wlasciwosci.BackColor = System.Drawing.Color.Black;
            this.bwDrzewo_Wlasciwosci.BackgroundImage = MireMex.Properties.Resources.poziom_wlasciwosci;
            this.bwDrzewo_Wlasciwosci.BackgroundImageInactive = MireMex.Properties.Resources.poziom_wlasciwosci_nieaktywny;
            this.bwDrzewo_Wlasciwosci.Location = new System.Drawing.Point(87, 3);
            this.bwDrzewo_Wlasciwosci.MaximumSize = new System.Drawing.Size(999999, 23);
            this.bwDrzewo_Wlasciwosci.MinimumSize = new System.Drawing.Size(1, 23);
            this.bwDrzewo_Wlasciwosci.Name = "bwDrzewo_Wlasciwosci";
            this.bwDrzewo_Wlasciwosci.Size = new System.Drawing.Size(22, 23);
            this.bwDrzewo_Wlasciwosci.TabIndex = 49;
            this.toolTip.SetToolTip(this.bwDrzewo_Wlasciwosci, "edytuj");
            this.bwDrzewo_Wlasciwosci.Transparent = true;
            this.bwDrzewo_Wlasciwosci.Click += new System.EventHandler(this.bwDrzewo_Wlasciwosci_Click);
            // 
            // bwDrzewo_Usun
            // 
            this.bwDrzewo_Usun.BackColor = System.Drawing.Color.Black;
            this.bwDrzewo_Usun.BackgroundImage = MireMex.Properties.Resources.poziom_usun;
            this.bwDrzewo_Usun.BackgroundImageInactive = MireMex.Properties.Resources.poziom_usun_nieaktywny;
            this.bwDrzewo_Usun.Location = new System.Drawing.Point(59, 3);
            this.bwDrzewo_Usun.MaximumSize = new System.Drawing.Size(999999, 23);
            this.bwDrzewo_Usun.MinimumSize = new System.Drawing.Size(1, 23);
            this.bwDrzewo_Usun.Name = "bwDrzewo_Usun";
            this.bwDrzewo_Usun.Size = new System.Drawing.Size(22, 23);
            this.bwDrzewo_Usun.TabIndex = 50;
            this.toolTip.SetToolTip(this.bwDrzewo_Usun, "usuń wymiar/atrybut");
            this.bwDrzewo_Usun.Transparent = true;
            this.bwDrzewo_Usun.Click += new System.EventHandler(this.bwDrzewo_Usun_Click);
            // 
            // bZapisz
            // 
            this.bZapisz.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.bZapisz.BackgroundImage = MireMex.Properties.Resources.ikona_konsolidacja_zapisz;
            this.bZapisz.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bZapisz.Location = new System.Drawing.Point(344, 3);
            this.bZapisz.Name = "bZapisz";
            this.bZapisz.Padding = new System.Windows.Forms.Padding(16, 0, 0, 0);
            this.bZapisz.Size = new System.Drawing.Size(100, 26);
            this.bZapisz.TabIndex = 58;
            this.bZapisz.Text = "Zapisz";
            this.bZapisz.UseVisualStyleBackColor = true;
            this.bZapisz.Click += new System.EventHandler(this.bZapisz_Click);
            // 
            // tvWymiary
            // 
            this.tvWymiary.BackColor = System.Drawing.SystemColors.Window;
            this.tvWymiary.Columns.Add(this.treeColumn1);
            this.tvWymiary.Columns.Add(this.treeColumn2);
            this.tvWymiary.CurrentNode = null;
            this.tvWymiary.Cursor = System.Windows.Forms.Cursors.Default;
            this.tvWymiary.DefaultToolTipProvider = null;
            this.tvWymiary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvWymiary.DragDropMarkColor = System.Drawing.Color.Black;
            this.tvWymiary.LineColor = System.Drawing.SystemColors.ControlDark;
            this.tvWymiary.Location = new System.Drawing.Point(0, 34);
            this.tvWymiary.Model = null;
            this.tvWymiary.Name = "tvWymiary";
            this.tvWymiary.NodeControls.Add(this.nodeIcon1);
            this.tvWymiary.NodeControls.Add(this.nodeTextBox1);
            this.tvWymiary.NodeControls.Add(this.nodeIcon2);
            this.tvWymiary.SelectedNode = null;
            this.tvWymiary.Size = new System.Drawing.Size(447, 440);
            this.tvWymiary.TabIndex = 56;
            this.tvWymiary.Text = "treeViewAdv1";
            this.tvWymiary.UseColumns = true;
            this.tvWymiary.NodeMouseDoubleClick += new System.EventHandler<Aga.Controls.Tree.TreeNodeAdvMouseEventArgs>(this.tvWymiary_NodeMouseDoubleClick);
            this.tvWymiary.SelectionChanged += new System.EventHandler(this.tvWymiary_SelectionChanged);
            this.tvWymiary.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tvWymiary_KeyDown);
            this.tvWymiary.Resize += new System.EventHandler(this.tvWymiary_Resize);
            // 
            // nodeIcon1
            // 
            this.nodeIcon1.DataPropertyName = "Ikona";
            this.nodeIcon1.LeftMargin = 1;
            this.nodeIcon1.ParentColumn = this.treeColumn1;
            // 
            // nodeTextBox1
            // 
            this.nodeTextBox1.DataPropertyName = "Nazwa";
            this.nodeTextBox1.IncrementalSearchEnabled = true;
            this.nodeTextBox1.LeftMargin = 3;
            this.nodeTextBox1.ParentColumn = this.treeColumn1;
            // 
            // nodeIcon2
            // 
            this.nodeIcon2.DataPropertyName = "TypWartosciIkona";
            this.nodeIcon2.LeftMargin = 1;
            this.nodeIcon2.ParentColumn = this.treeColumn2;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.bZapisz);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 474);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(447, 31);
            this.panel1.TabIndex = 57;
            // 
            // toolTip
            // 
            this.toolTip.IsBalloon = true;
            this.toolTip.ShowAlways = true;
            this.toolTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.toolTip.ToolTipTitle = "Informacja";
            // 
            // EdytorWymiarowWspolnych
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(209, 223, 240);
            this.Controls.Add(this.tvWymiary);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Name = "EdytorWymiarowWspolnych";
            this.Size = new System.Drawing.Size(447, 505);
            this.panel2.ResumeLayout(false);
            this.pIkonyEdycjiObiektow.ResumeLayout(false);
            this.pIkonyEdycjiAtrybutow.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
