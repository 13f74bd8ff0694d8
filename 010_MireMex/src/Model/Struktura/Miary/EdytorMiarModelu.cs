/*
 * Shows a model's measures as children of one root node in a tree and lets the user add plain,
 * calculated and cumulative measures, edit or delete them, find them by name and reorder them by
 * drag and drop. Init must run before any handler: it stores the model and builds the tree model
 * whose root children follow model.Miary in the same order. Button handlers open a dialog and, on
 * OK, change both model.Miary and the tree, some also queue an operation in ListaOperacji, raise
 * OnModified and recompute which buttons are enabled. Dropping a node rebuilds model.Miary from
 * the tree order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Aga.Controls.Tree;
using MireMex.Kontrolki;
using Lib;
using Aga.Controls.Tree.NodeControls;
using MireMex.Model.Struktura.KreatorBazyDanych.Operacje;

namespace MireMex.Model.Struktura.Miary
{
    public partial class EdytorMiarModelu : UserControl
    {
        /// <summary>
        /// Every raise in this control passes true, after an add, a delete or an edit path.
        /// </summary>
        public delegate void OnModifiedDelegate(bool modified);
        public event OnModifiedDelegate OnModified;

        /// <summary>
        /// Assigned in Init and read by every handler and by UstalAktywnoscKontrolek, so these fail
        /// before Init has run.
        /// </summary>
        private Model model;
        /// <summary>
        /// Index 0 holds the root MiaraNode, which has no measure. Its children are the measure
        /// nodes, kept in the same order as model.Miary.
        /// </summary>
        private TreeModel tmMiary;

        public TreeModel Miary { get { return tmMiary; } }

        public EdytorMiarModelu()
        {
            InitializeComponent();
            // Runs after InitializeComponent because the controls must exist. The tooltip texts
            // set below replace the ones set in the designer.
            MenadzerJezykow.Instance.ApplyForControl(this);

            toolTip.ToolTipTitle = MenadzerJezykow.Instance.GetMsg(this, "tooltip_Informacja");
            toolTip.SetToolTip(bmMiara_Dodaj, MenadzerJezykow.Instance.GetMsg(this, "tooltip_DodajMiare"));
            toolTip.SetToolTip(bmMiara_Usun, MenadzerJezykow.Instance.GetMsg(this, "tooltip_UsunMiare"));
            toolTip.SetToolTip(bmMiara_Wlasciwosci, MenadzerJezykow.Instance.GetMsg(this, "tooltip_EdytujMiare"));
            toolTip.SetToolTip(bmMiaraKalkulowana_Dodaj, MenadzerJezykow.Instance.GetMsg(this, "tooltip_MiaryKalkulowane"));
            toolTip.SetToolTip(bmMiaraNarastajaca_Dodaj, MenadzerJezykow.Instance.GetMsg(this, "tooltip_MiaryNarastajace"));
        }

        /// <summary>
        /// Each call creates a new tree model, so an earlier tree and its selection are dropped.
        /// </summary>
        public void Init(Model _model)
        {
            model = _model;

            tmMiary = new TreeModel();
            tvMiary.Model = tmMiary;
            // Measure nodes are told apart from this root by having a MiaraNode as parent, a test
            // that the handlers below use.
            tmMiary.Nodes.Add(new MiaraNode());
            foreach (Measure m in model.Miary) 
                tmMiary.Nodes[0].Nodes.Add(new MiaraNode(m));

            tvMiary.ExpandAll();

            // No node is selected yet, so delete and edit start disabled. Adding a calculated
            // measure is enabled only if the model already has measures.
            UstalAktywnoscKontrolek(this, new EventArgs());

            treeColumn1.Header = MenadzerJezykow.Instance.GetMsg(this, "NazwaMiary");
            treeColumn2.Header = MenadzerJezykow.Instance.GetMsg(this, "TypWartosci");
        }


        /// <summary>
        /// The same Miara object goes into model.Miary and into a new node appended under the root,
        /// so both lists keep the same order.
        /// </summary>
        private void bmMiara_Dodaj_Click(object sender, EventArgs e)
        {
            DodajEdytujMiare f = new DodajEdytujMiare(model);

            if (f.ShowDialog() == DialogResult.OK)
            {
                model.Miary.Add(f.Miara);
                tmMiary.Nodes[0].Nodes.Add(new MiaraNode(f.Miara));

                // The addition is recorded by the measure's SQL name and value type.
                ListaOperacji.Instance.Operacje.Add(new Miara_Dodaj(f.Miara.NazwaSQL, f.Miara.TypWartosci));
                if (OnModified != null) OnModified(true);

                UstalAktywnoscKontrolek(this, new EventArgs());
            }
        }

        private void bmMiara_Usun_Click(object sender, EventArgs e)
        {
            // The root fails the parent test, so only measure nodes can be deleted.
            if (tvMiary.CurrentNode != null && ((MiaraNode)tvMiary.CurrentNode.Tag).Parent is MiaraNode)
            {
                if (Komunikaty.ShowQuestionYesNo(MenadzerJezykow.Instance.GetMsg(this, "CzyUsunacMiare")) == DialogResult.Yes)
                {
                    MiaraNode node = (MiaraNode)tvMiary.CurrentNode.Tag;
                    model.Miary.Remove(node.Miara);
                    tmMiary.Nodes[0].Nodes.Remove(node);

                    // The SQL name is kept in NazwySQLMiarUsunietych only for a plain measure of a
                    // published model. Calculated and cumulative ones are not listed there.
                    if (node.Miara.Kalkulowana == false && node.Miara.Narastajaca == false && model.Opublikowany)
                        model.NazwySQLMiarUsunietych.Add(node.Miara.NazwaSQL);

                    // Unlike the add handlers, this queues an operation for every measure type.
                    ListaOperacji.Instance.Operacje.Add(new Miara_Usun(node.Miara.NazwaSQL));
                    if (OnModified != null) OnModified(true);

                    UstalAktywnoscKontrolek(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// The editor is picked in the order cumulative, calculated, plain, so a measure flagged
        /// both cumulative and calculated opens the cumulative editor.
        /// </summary>
        private void bmMiara_Wlasciwosci_Click(object sender, EventArgs e)
        {
            if (tvMiary.CurrentNode != null && ((MiaraNode)tvMiary.CurrentNode.Tag).Parent is MiaraNode)
            {
                MiaraNode node = (MiaraNode)tvMiary.CurrentNode.Tag;

                if (node.Miara.Narastajaca)
                {
                    DodajEdytujMiareNarastajaca f = new DodajEdytujMiareNarastajaca(node.Miara);
                    if (f.ShowDialog() == DialogResult.OK)
                    {
                        // Aktualizuj writes the dialog's result into the existing object, so
                        // model.Miary keeps the same reference. The node text is updated and the
                        // tree repainted by hand.
                        node.Miara.Aktualizuj(f.Miara);
                        node.Text = node.Miara.Nazwa;
                        tvMiary.Refresh();
                        tvMiary.Focus();
                    }
                }
                else if (node.Miara.Kalkulowana)
                {
                    DodajEdytujMiareKalkulowana f = new DodajEdytujMiareKalkulowana(model, node.Miara);
                    if (f.ShowDialog() == DialogResult.OK)
                    {
                        node.Miara = f.Miara;
                    }
                }
                else
                {
                    DodajEdytujMiare f = new DodajEdytujMiare(node.Miara);
                    if (f.ShowDialog() == DialogResult.OK)
                    {
                        // Built before Aktualizuj so the old SQL name and type still come from
                        // node.Miara while the new ones come from f.Miara. After Aktualizuj the
                        // old values would be lost.
                        ListaOperacji.Instance.Operacje.Add(new Miara_Edytuj(node.Miara.NazwaSQL, f.Miara.NazwaSQL, node.Miara.TypWartosci, f.Miara.TypWartosci));

                        node.Miara.Aktualizuj(f.Miara);
                        node.Text = node.Miara.Nazwa;
                        tvMiary.Refresh();
                        tvMiary.Focus();
                    }
                }

                // Raised whenever a measure node is selected, even when the dialog was cancelled.
                if (OnModified != null) OnModified(true);
                UstalAktywnoscKontrolek(this, new EventArgs());
            }
           
        }

        /// <summary>
        /// Appended like a plain measure but without a queued operation. The button is enabled only
        /// while the model has at least one measure.
        /// </summary>
        private void bmMiaraKalkulowana_Dodaj_Click(object sender, EventArgs e)
        {
            DodajEdytujMiareKalkulowana f = new DodajEdytujMiareKalkulowana(model);

            if (f.ShowDialog() == DialogResult.OK)
            {
                model.Miary.Add(f.Miara);
                tmMiary.Nodes[0].Nodes.Add(new MiaraNode(f.Miara));

                if (OnModified != null) OnModified(true);
                UstalAktywnoscKontrolek(this, new EventArgs());
            }
        }

        /// <summary>
        /// Acts only on calculated measures. Other types are ignored without a message.
        /// </summary>
        private void bmMiaraKalkulowana_Edytuj_Click(object sender, EventArgs e)
        {
            if (tvMiary.CurrentNode != null && ((MiaraNode)tvMiary.CurrentNode.Tag).Parent is MiaraNode)
            {
                MiaraNode node = (MiaraNode)tvMiary.CurrentNode.Tag;

                if (node.Miara.Kalkulowana)
                {
                    DodajEdytujMiareKalkulowana f = new DodajEdytujMiareKalkulowana(model, node.Miara);
                    if (f.ShowDialog() == DialogResult.OK)
                    {
                        node.Miara = f.Miara;

                        if (OnModified != null) OnModified(true);
                        UstalAktywnoscKontrolek(this, new EventArgs());
                    }
                }
            }
        }


        private void tvMiary_Resize(object sender, EventArgs e)
        {
            // For example, at width 344 the name column gets 344 - 75 - 4 = 265 and the type
            // column keeps 75.
            tvMiary.Columns[0].Width = tvMiary.Width - 75 - 4;
            tvMiary.Columns[1].Width = 75;
        }

        private void tvMiary_KeyDown(object sender, KeyEventArgs e)
        {
            // The keys reuse the button handlers, so the same selection test and delete
            // confirmation apply.
            if (e.KeyCode == Keys.Delete) bmMiara_Usun_Click(tvMiary, new EventArgs());
            if (e.KeyCode == Keys.Insert) bmMiara_Dodaj_Click(tvMiary, new EventArgs());
        }

        /// <summary>
        /// Also handles the tree's SelectionChanged. Delete and edit need a selected node other
        /// than the root, found by comparing the node's tag with tmMiary.Nodes[0].
        /// </summary>
        private void UstalAktywnoscKontrolek(object sender, EventArgs e)
        {
            bmMiara_Usun.Enabled = (tvMiary.CurrentNode != null && !tvMiary.CurrentNode.Tag.Equals(tmMiary.Nodes[0]));
            bmMiara_Wlasciwosci.Enabled = (tvMiary.CurrentNode != null && !tvMiary.CurrentNode.Tag.Equals(tmMiary.Nodes[0]));
            bmMiaraKalkulowana_Dodaj.Enabled = (model.Miary.Count > 0);
        }

        private void bmMiaraNarastajaca_Dodaj_Click(object sender, EventArgs e)
        {
            DodajEdytujMiareNarastajaca f = new DodajEdytujMiareNarastajaca(model);

            if (f.ShowDialog() == DialogResult.OK)
            {
                model.Miary.Add(f.Miara);
                tmMiary.Nodes[0].Nodes.Add(new MiaraNode(f.Miara));

                if (OnModified != null) OnModified(true);
                UstalAktywnoscKontrolek(this, new EventArgs());
            }
        }

        /// <summary>
        /// Runs on each text change. The first pass selects the first node, depth first, whose
        /// lowercased and trimmed text equals the query. Only if none matches does a second pass
        /// select the first node whose text contains it.
        /// </summary>
        private void tbSzukaj_OnTextChanged()
        {
            string szukanejNazwy = tbSzukaj.Text.ToLower().Trim();
            TreeModel tmLista = (TreeModel)tvMiary.Model;

            bool szukaj = false;

            Node node;
            foreach (Node n in tmLista.Nodes)
            {
                node = n;
                if (tbSzukaj_Szukaj(node, szukanejNazwy, true))
                {
                    szukaj = true;
                    break;
                }
            }
            if (!szukaj)
            {
                foreach (Node n in tmLista.Nodes)
                {
                    node = n;
                    if (tbSzukaj_Szukaj(node, szukanejNazwy, false))
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Looks for the next match after the selection: first among its children, then among the
        /// following siblings of the node and of each ancestor up the tree, matching exactly. A
        /// second walk repeats this, with exact matching for children and containment for siblings.
        /// It does not wrap back to nodes before the selection.
        /// </summary>
        private void tbSzukaj_OnSearchNext()
        {
            string szukanejNazwy = tbSzukaj.Text.ToLower().Trim(); 

            if (tvMiary.SelectedNode != null)
            {
                Node node = (Node)tvMiary.SelectedNode.Tag;
                if (node != null)
                {
                    Node n;
                    foreach (Node k in node.Nodes)
                    {
                        n = k;
                        if (tbSzukaj_Szukaj(n, szukanejNazwy, true))
                            return;
                    }
                    while (node != null)
                    {
                        n = node.NextNode;
                        while (n != null)
                        {
                            if (tbSzukaj_Szukaj(n, szukanejNazwy, true))
                                return;

                            n = n.NextNode;
                        }
                        node = node.Parent;
                    }
                    node = (Node)tvMiary.SelectedNode.Tag;

                    foreach (Node k in node.Nodes)
                    {
                        n = k;
                        if (tbSzukaj_Szukaj(n, szukanejNazwy, true))
                            return;
                    }
                    while (node != null)
                    {
                        n = node.NextNode;
                        while (n != null)
                        {
                            if (tbSzukaj_Szukaj(n, szukanejNazwy, false))
                                return;

                            n = n.NextNode;
                        }
                        node = node.Parent;
                    }
                }
            }
        }

        /// <summary>
        /// Walks depth first, parent before children, and stops at the first match, which becomes
        /// the selected node. For example, the query "suma" matches "Suma " exactly, because both
        /// sides are lowercased and trimmed. Containment also matches "Suma netto".
        /// </summary>
        private bool tbSzukaj_Szukaj(Node node, string serachString, bool dokladnie)
        {
            if ((dokladnie && node.Text.ToLower().Trim() == serachString) || (!dokladnie && node.Text.ToLower().Trim().Contains(serachString)))
            {
                tvMiary.SelectedNode = node.AdvNode;

                return true;
            }
            else
            {
                foreach (Node n in node.Nodes)
                    if (tbSzukaj_Szukaj(n, serachString, dokladnie)) return true;
                return false;
            }
        }

        private void tvMiary_MouseDown(object sender, MouseEventArgs e)
        {
            // A double click opens the editor through the same path as the properties button.
            if(e.Clicks == 2)
                bmMiara_Wlasciwosci_Click(tvMiary, new EventArgs());

            // Any press on a non-root node starts a move drag, including right after a double
            // click.
            if (tvMiary.CurrentNode != null && !tvMiary.CurrentNode.Tag.Equals(tmMiary.Nodes[0]))
                tvMiary.DoDragDrop(tvMiary.CurrentNode, DragDropEffects.Move);
        }

        private void tvMiary_DragOver(object sender, DragEventArgs e)
        {
            // Dropping onto a node is refused, so measures cannot be nested under each other.
            if ((tvMiary.DropPosition.Position == NodePosition.Before) || (tvMiary.DropPosition.Position == NodePosition.After))
                e.Effect = DragDropEffects.All;
            else
                e.Effect = DragDropEffects.None;
        }

        private void tvMiary_DragDrop(object sender, DragEventArgs e)
        {
            TreeNodeAdv z1 = tvMiary.DropPosition.Node;
            // The dragged data is read by the type name of TreeNodeAdv, which matches the object
            // passed to DoDragDrop in tvMiary_MouseDown.
            TreeNodeAdv z2 = (TreeNodeAdv)e.Data.GetData("Aga.Controls.Tree.TreeNodeAdv");
            MiaraNode m1, m2;

            switch (tvMiary.DropPosition.Position)
            {
                case NodePosition.Before:
                    m1 = (MiaraNode)z1.Tag;
                    m2 = (MiaraNode)z2.Tag;
                    // The parent test rejects drops beside the root, and the same-node test
                    // ignores a drop onto itself.
                    if (!m1.Equals(m2) && m1.Parent is MiaraNode)
                    {
                        // The node is removed before m1.Index is read. For example, moving index 0
                        // before index 2 leaves the target at index 1, so the node is inserted at
                        // 1, just before it.
                        m2.Parent.Nodes.Remove(m2);
                        m1.Parent.Nodes.Insert(m1.Index, m2);
                    }
                    break;
                case NodePosition.After:
                    m1 = (MiaraNode)z1.Tag;
                    m2 = (MiaraNode)z2.Tag;
                    if (!m1.Equals(m2) && m1.Parent is MiaraNode)
                    {
                        m2.Parent.Nodes.Remove(m2);
                        m1.Parent.Nodes.Insert(m1.Index + 1, m2);
                    }
                    break;
            }

            // The list is rebuilt from the root's children after every drop, even when nothing
            // moved, so the model order always follows the tree.
            model.Miary.Clear();
            TreeModel tmLista = (TreeModel)tvMiary.Model;
            foreach (MiaraNode node in tmLista.Nodes[0].Nodes)
                model.Miary.Add(node.Miara);
        }
    }
}
