/*
 * Lets the user lay out a pivot table by moving tree items into four lists: default filters,
 * column dimensions, row dimensions and measures. The tree holds two roots, measures and
 * dimensions, built by Inicjuj() and then filled through DodajMiare, DodajWymiar, DodajHierarchie
 * and DodajAtrybut. The same TypedTreeNode objects are moved between the tree and the lists by
 * drag and drop or by the test buttons, and the node's Checked flag and image record whether it is
 * placed. With PilnujHierarchii set, the DragOver handlers enforce level order within a hierarchy.
 * The Filtry, Kolumny, Wiersze and Miary properties read the layout back out.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using Lib;
using MireMex.Managers;
using MireMex.Dialogs;
using MireMex.Model;
using System.Data;
using MireMex.Model.DaneSkoroszytu;

namespace MireMex.Kontrolki
{
    using ListBox = System.Windows.Forms.ListBox;
    /// <summary>
    /// Attribute nodes may sit in at most one of the filter, column and row lists at a time.
    /// Measure nodes go only to the measure list. When one of these nodes is in a list, its Checked
    /// flag is true and it shows image 2, the checked box. When it is in no list, its Checked flag
    /// is false and it shows image 1, the unchecked box.
    /// </summary>
    public class szKonfiguratorTabeliPrzestawnej : UserControl
    {
        /// <summary>
        /// Drag payload for a drag that starts in one of the lists. It carries the source list
        /// along with the node, so drop handlers can remove or reorder the item in the list it came
        /// from. A drag from the tree carries the bare TypedTreeNode instead, and handlers tell the
        /// two cases apart by the data format.
        /// </summary>
        public class ListBoxItem
        {
            /// <summary>
            /// The list the drag started from. Handlers use it both to remove the item and to
            /// reorder it within that list.
            /// </summary>
            private ListBox listBox = null;
            public ListBox ListBox { get { return listBox; } }

            /// <summary>
            /// The very node object that lives in the tree, not a copy. The lists and the tree
            /// therefore share one instance, and Contains checks against it work.
            /// </summary>
            private TypedTreeNode item = null;
            public TypedTreeNode Item { get { return item; } }

            public ListBoxItem(ListBox _listBox, TypedTreeNode _item)
            {
                listBox = _listBox;
                item = _item;
            }
        }
        
        /// <summary>
        /// A tree node that also carries its kind and filter data. It is the object put into the
        /// list boxes, so list membership and tree state stay tied to one instance.
        /// </summary>
        public class TypedTreeNode : TreeNode
        {
            /// <summary>
            /// Drop and DragOver handlers check this kind: attributes are accepted by the filter,
            /// row and column lists, and measures only by the measure list.
            /// </summary>
            private NodeType type;
            /// <summary>
            /// Holds the filter value chosen in the value dialog. It is read back through the
            /// Filtry property.
            /// </summary>
            private string value;
            /// <summary>
            /// Holds the mapping built by UstawFiltrMapowaniaDynamicznego, or one restored by
            /// Inicjuj(SzczegolyMapowaniaDynamicznego). It stays null otherwise.
            /// </summary>
            private WartoscFiltraMapowaniaDynamicznego filtrMapowaniaDynamicznego;

            public string Value { get { return value; } set { this.value = value; } }
            public WartoscFiltraMapowaniaDynamicznego FiltrMapowaniaDynamicznego { get { return filtrMapowaniaDynamicznego; } set { filtrMapowaniaDynamicznego = value; } }

            public NodeType Type { get { return type; } set { type = value; } }
            
            /// <summary>
            /// Builds a node with a value but no mapping, by chaining to the full constructor with
            /// a null filter.
            /// </summary>
            public TypedTreeNode(NodeType _type, string _text, int _imageIndex, string _value)
                : this(_type, _text, _imageIndex, _value, null)
            { }

            /// <summary>
            /// All node creation passes through here. The image is set for both normal and selected
            /// state, so selecting a node does not change its icon.
            /// </summary>
            public TypedTreeNode(NodeType _type, string _text, int _imageIndex, string _value, WartoscFiltraMapowaniaDynamicznego _filtrMapowaniaDynamicznego)
                : base(_text)
            {
                this.type = _type;
                this.value = _value;
                this.filtrMapowaniaDynamicznego = _filtrMapowaniaDynamicznego;

                // Image indices follow the image list: 1 is the unchecked box, 2 the checked box,
                // 3 the measure icon and 4 the dimension icon.
                this.ImageIndex = this.SelectedImageIndex = _imageIndex;
                this.Checked = false;
            }

            /// <summary>
            /// Builds a node with neither value nor mapping; every Dodaj* method uses this form.
            /// </summary>
            public TypedTreeNode(NodeType _type, string _text, int _imageIndex)
                : this(_type, _text, _imageIndex, null)
            { }

            /// <summary>
            /// ListBox displays items through ToString. The Kolumny, Wiersze and Miary getters also
            /// call it, so what a list shows equals the name returned.
            /// </summary>
            public override string ToString()
            {
                return Text;
            }
        }

        /// <summary>
        /// Miary and Wymiary are the two roots. Wymiar, Hierarchia and Atrybut form the dimension
        /// branch, and Miara nodes are leaves under the measure root.
        /// </summary>
        public enum NodeType
        {
            Miary,
            Miara,
            Wymiary,
            Wymiar,
            Hierarchia,
            Atrybut
        }

        /// <summary>
        /// Root of the measure branch. It is replaced on each Inicjuj(), so nodes added before a
        /// re-init are dropped with the old root.
        /// </summary>
        private TypedTreeNode ndMiary;
        /// <summary>
        /// Root of the dimension branch. ZnajdzAtrybutONazwie searches under it when a saved layout
        /// is restored.
        /// </summary>
        private TypedTreeNode ndWymiary;
        /// <summary>
        /// Used when choosing filter values and in the filter-list DragOver check against the
        /// business model name. It must be set through Inicjuj(Model) before anything is dragged
        /// over the filter list, because that check dereferences it.
        /// </summary>
        private Model.Model model = null;
        /// <summary>
        /// When true, the DragOver handlers only allow placements that keep sibling levels of a
        /// hierarchy in order.
        /// </summary>
        private bool pilnujHierarchii = false;
        /// <summary>
        /// When true, placing an attribute into the filter list opens the value dialog first.
        /// </summary>
        private bool okreslWartosciFiltrow = false;

        public szKonfiguratorTabeliPrzestawnej()
        {
            InitializeComponent();
            Lib.MenadzerJezykow.Instance.ApplyForControl(this);

            // The four test buttons are shown only when the debug constant is on.
            bF.Visible = MenadzerKonfiguracji.Instance.Consts.Debug_PokazPrzyciskiTestowania;
            bK.Visible = MenadzerKonfiguracji.Instance.Consts.Debug_PokazPrzyciskiTestowania;
            bW.Visible = MenadzerKonfiguracji.Instance.Consts.Debug_PokazPrzyciskiTestowania;
            bM.Visible = MenadzerKonfiguracji.Instance.Consts.Debug_PokazPrzyciskiTestowania;
            // The buttons sit at y 359 with height 21, below a tree 353 high. When they are
            // hidden, the tree grows by 359 + 21 - 353 = 27 px to take the freed strip.
            if (!MenadzerKonfiguracji.Instance.Consts.Debug_PokazPrzyciskiTestowania)
                tvElementy.Height += 27;
        }

        #region Inicjuj()

        /// <summary>
        /// Resets the tree to the two empty roots and clears all four lists. Content must then be
        /// added through the Dodaj* methods before a saved layout is restored.
        /// </summary>
        public void Inicjuj()
        {
            tvElementy.Nodes.Clear();
            lbFiltry.Items.Clear();
            lbKolumny.Items.Clear();
            lbWiersze.Items.Clear();
            lbMiary.Items.Clear();
            ndMiary = new TypedTreeNode(NodeType.Miary, Lib.MenadzerJezykow.Instance.GetMsg(this, "Miary"), 3);
            tvElementy.Nodes.Add(ndMiary);
            ndWymiary = new TypedTreeNode(NodeType.Wymiary, Lib.MenadzerJezykow.Instance.GetMsg(this, "Wymiary"), 4);
            tvElementy.Nodes.Add(ndWymiary);
        }

        /// <summary>
        /// Resets the control, then keeps the model that the filter dialog and the filter DragOver
        /// check use.
        /// </summary>
        public void Inicjuj(Model.Model model)
        {
            Inicjuj();
            this.model = model;
        }

        /// <summary>
        /// Restores a saved layout onto a tree that has already been filled. Each name is looked
        /// up, marked as placed and appended to its list, and names that no node matches are
        /// skipped without notice. The lists are not cleared here, so this is meant to follow
        /// Inicjuj().
        /// </summary>
        public void Inicjuj(SzczegolyMapowaniaDynamicznego szczegolyMapowania)
        {
            TypedTreeNode ttn = null;
            string v;
            foreach(string s in szczegolyMapowania.Filtry.Keys)
            {
                v = s;
                if ((ttn = ZnajdzAtrybutONazwie(v)) != null)
                {
                    // Restored filters get both Value and the saved mapping, so
                    // FiltryMapowaniaDynamicznego returns them without the dialog being shown.
                    UstalStan(ttn, true);
                    ttn.Value = szczegolyMapowania.Filtry[v].WartoscAtrybutu;
                    ttn.FiltrMapowaniaDynamicznego = szczegolyMapowania.Filtry[v];
                    lbFiltry.Items.Add(ttn);
                }
            }
            foreach(string s in szczegolyMapowania.Wiersze)
            {
                v = s;
                if ((ttn = ZnajdzAtrybutONazwie(v)) != null)
                {
                    UstalStan(ttn, true);
                    lbWiersze.Items.Add(ttn);
                }
            }
            foreach(string s in szczegolyMapowania.Kolumny)
            {
                v = s;
                if ((ttn = ZnajdzAtrybutONazwie(v)) != null)
                {
                    UstalStan(ttn, true);
                    lbKolumny.Items.Add(ttn);
                }
            }
            // Measures are matched only among the direct children of the measure root.
            foreach(string s in szczegolyMapowania.Miary)
            {
                if ((ttn = ZnajdzMiareONazwie(s)) != null)
                {
                    UstalStan(ttn, true);
                    lbMiary.Items.Add(ttn);
                }
            }
        }

        #endregion

        #region DodajMiare()
        
        /// <summary>
        /// Adds a measure leaf under the measure root, starting unchecked (image 1).
        /// </summary>
        public void DodajMiare(string nazwa)
        {
            ndMiary.Nodes.Add(new TypedTreeNode(NodeType.Miara, nazwa, 1));
        }

        #endregion

        #region DodajWymiar()

        /// <summary>
        /// Returns the new dimension node, so the caller can hang hierarchies or attributes under
        /// it.
        /// </summary>
        public TypedTreeNode DodajWymiar(string nazwa)
        {
            TypedTreeNode ttn = new TypedTreeNode(NodeType.Wymiar, nazwa, 4);
            ndWymiary.Nodes.Add(ttn);
            return ttn;
        }

        #endregion

        #region DodajHierarchie()

        /// <summary>
        /// Adds a hierarchy level under the given node. ZnajdzAtrybutONazwie expects it to be the
        /// only child of its dimension.
        /// </summary>
        public TypedTreeNode DodajHierarchie(TypedTreeNode parent, string nazwa)
        {
            TypedTreeNode ttn = new TypedTreeNode(NodeType.Hierarchia, nazwa, 4);
            parent.Nodes.Add(ttn);
            return ttn;
        }

        #endregion

        #region DodajAtrybut()

        /// <summary>
        /// Attributes under the same parent are the hierarchy levels in order. The PrevNode and
        /// NextNode walks in the DragOver handlers rely on this sibling order.
        /// </summary>
        public TypedTreeNode DodajAtrybut(TypedTreeNode parent, string nazwa)
        {
            TypedTreeNode ttn = new TypedTreeNode(NodeType.Atrybut, nazwa, 1);
            parent.Nodes.Add(ttn);
            return ttn;
        }

        #endregion

        public bool PilnujHierarchii { get { return pilnujHierarchii; } set { pilnujHierarchii = value; } }
        public bool OkreslWartosciFiltrow { get { return okreslWartosciFiltrow; } set { okreslWartosciFiltrow = value; } }

        #region Filtry

        /// <summary>
        /// Maps each filter node's text to its chosen value, in list order. Dictionary.Add throws
        /// ArgumentException if two filter nodes share the same text.
        /// </summary>
        public Dictionary<string, string> Filtry
        {
            get
            {
                Dictionary<string, string> filtry = new Dictionary<string, string>();
                foreach (TypedTreeNode ttn in lbFiltry.Items)
                    filtry.Add(ttn.Text, ttn.Value);
                return filtry;
            }
        }

        /// <summary>
        /// Keyed as in Filtry. An entry is null unless the node got a mapping from a confirmed drop
        /// into the filters or from a restored layout.
        /// </summary>
        public Dictionary<string, WartoscFiltraMapowaniaDynamicznego> FiltryMapowaniaDynamicznego
        {
            get
            {
                Dictionary<string, WartoscFiltraMapowaniaDynamicznego> filtry = new Dictionary<string, WartoscFiltraMapowaniaDynamicznego>();
                foreach (TypedTreeNode ttn in lbFiltry.Items)
                    filtry.Add(ttn.Text, ttn.FiltrMapowaniaDynamicznego);
                return filtry;
            }
        }

        /// <summary>
        /// Filter names only, in list order, without values.
        /// </summary>
        public List<string> FiltryStr
        {
            get
            {
                List<string> filtry = new List<string>();
                foreach (TypedTreeNode ttn in lbFiltry.Items)
                    filtry.Add(ttn.Text);
                return filtry;
            }
        }
        #endregion

        #region Kolumny

        /// <summary>
        /// Column dimension names in list order, taken from each node's ToString.
        /// </summary>
        public List<string> Kolumny
        {
            get
            {
                List<string> filtry = new List<string>();
                foreach (Object obj in lbKolumny.Items)
                    filtry.Add(obj.ToString());
                return filtry;
            }
        }

        #endregion

        #region Wiersze

        /// <summary>
        /// Row dimension names in list order.
        /// </summary>
        public List<string> Wiersze
        {
            get
            {
                List<string> filtry = new List<string>();
                foreach (Object obj in lbWiersze.Items)
                    filtry.Add(obj.ToString());
                return filtry;
            }
        }

        #endregion

        #region Miary

        /// <summary>
        /// Measure names in list order.
        /// </summary>
        public List<string> Miary
        {
            get
            {
                List<string> filtry = new List<string>();
                foreach (Object obj in lbMiary.Items)
                    filtry.Add(obj.ToString());
                return filtry;
            }
        }
        #endregion

        /// <summary>
        /// Only nodes without children can be dragged: clicking a node that has children just
        /// expands or collapses it. Clicking a leaf that is already placed removes it instead of
        /// starting a drag.
        /// </summary>
        private void tvElementy_MouseDown(object sender, MouseEventArgs e)
        {
            TreeNode node = tvElementy.GetNodeAt(e.X, e.Y);

            if (node != null && node.Nodes.Count > 0)
            {
                node.Toggle();
                return;
            }
            else if (node != null)
            {
                tvElementy.SelectedNode = node;
                // Removing a placed leaf also removes every later sibling, so no lower level of a
                // hierarchy stays placed after a higher one is taken out. For example, clicking
                // Quarter in Year/Quarter/Month removes Quarter and Month, and leaves Year in
                // place.
                if (node.Checked)
                {
                    for (TreeNode ttn = node; ttn != null; ttn = ttn.NextNode)
                    {
                        ttn.Checked = false;
                        ttn.ImageIndex = ttn.SelectedImageIndex = 1;
                        if (lbFiltry.Items.Contains(ttn))
                            lbFiltry.Items.Remove(ttn);
                        if (lbKolumny.Items.Contains(ttn))
                            lbKolumny.Items.Remove(ttn);
                        if (lbWiersze.Items.Contains(ttn))
                            lbWiersze.Items.Remove(ttn);
                        if (lbMiary.Items.Contains(ttn))
                            lbMiary.Items.Remove(ttn);
                    }
                }
                else
                {
                    // An unplaced leaf starts a drag carrying the node itself. The list handlers
                    // receive it as a TypedTreeNode.
                    tvElementy.DoDragDrop(node, DragDropEffects.Move);
                }
            }
        }

        /// <summary>
        /// Dropping a list item back on the tree takes it out of its source list and marks it
        /// unplaced. Later siblings are not touched here, because DragOver has already refused the
        /// drop when they would be left behind.
        /// </summary>
        private void tvElementy_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(ListBoxItem)))
            {
                ListBoxItem lbi = (ListBoxItem)e.Data.GetData(typeof(ListBoxItem));
                lbi.ListBox.Items.Remove(lbi.Item);
                lbi.Item.Checked = false;
                lbi.Item.ImageIndex = lbi.Item.SelectedImageIndex = 1;
            }
        }

        /// <summary>
        /// Only list items may be dropped on the tree. With hierarchy guarding, an item may return
        /// only if no later sibling sits in the same source list. For example, with Year and
        /// Quarter both in the row list, Year is refused and Quarter is accepted.
        /// </summary>
        private void tvElementy_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(ListBoxItem)))
            {
                ListBoxItem lbi = (ListBoxItem)e.Data.GetData(typeof(ListBoxItem));
                ListBox lb = lbi.ListBox;
                
                if (pilnujHierarchii)
                { 
                    bool tmp = true;
                    for (TypedTreeNode ttn = (TypedTreeNode)lbi.Item.NextNode; ttn != null; ttn = (TypedTreeNode)ttn.NextNode)
                    {
                        tmp = tmp && (!lb.Items.Contains(ttn));
                    }
                    e.Effect = tmp ? DragDropEffects.Move : DragDropEffects.None;
                }
                else
                    e.Effect = DragDropEffects.Move;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        #region Filtry

        /// <summary>
        /// Handles drops on the filter list. A tree node or an item from another list is inserted
        /// at the pointer and removed from the other attribute lists. An item already in this list
        /// is reordered instead.
        /// </summary>
        private void FiltryDragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(TypedTreeNode)))
            {
                TypedTreeNode ttn = (TypedTreeNode)e.Data.GetData(typeof(TypedTreeNode));
                if (ttn.Type == NodeType.Atrybut)
                {
                    ListBox lb = (ListBox)sender;
                    if (!lb.Items.Contains(ttn))
                    {
                        // If the dialog is cancelled, the node is still placed. It keeps whatever
                        // Value and mapping it had before.
                        if (sender.Equals(lbFiltry) && this.okreslWartosciFiltrow)
                        {
                            AtrybutWymiaru atrybutWymiaru = model.ZnajdzAtrybutWymiaruPoNazwieSQL(ttn.Text);
                            WyborObiektuAtrybutuWymiaru dialog = new WyborObiektuAtrybutuWymiaru(model, atrybutWymiaru);
                            if (dialog.ShowDialog() == DialogResult.OK)
                            {
                                ttn.Value = dialog.WartoscAtrybutuWymiaru;

                                UstawFiltrMapowaniaDynamicznego(ttn, dialog);
                            }
                        }

                        // An attribute must end up in exactly one of the filter, column and row
                        // lists, so it is removed from whichever of them it was in. The measure
                        // list is not checked because it never holds attributes.
                        if (!lbFiltry.Equals(lb) && lbFiltry.Items.Contains(ttn))
                            lbFiltry.Items.Remove(ttn);
                        if (!lbKolumny.Equals(lb) && lbKolumny.Items.Contains(ttn))
                            lbKolumny.Items.Remove(ttn);
                        if (!lbWiersze.Equals(lb) && lbWiersze.Items.Contains(ttn))
                            lbWiersze.Items.Remove(ttn);
                        // IndexFromPoint returns -1 below the last item or in an empty list, and
                        // the node is then appended.
                        int index = lb.IndexFromPoint(lb.PointToClient(new Point(e.X, e.Y)));
                        if (index != -1)
                            lb.Items.Insert(index, ttn);
                        else
                            lb.Items.Add(ttn);
                        ttn.Checked = true;
                        ttn.ImageIndex = ttn.SelectedImageIndex = 2;
                    }
                }
            }
            // Both data formats are tested in turn, not with else. A drag carries only one of
            // them, so only one branch runs.
            if (e.Data.GetDataPresent(typeof(ListBoxItem)))
            {
                ListBox lb = (ListBox)sender;
                ListBoxItem lbi = (ListBoxItem)e.Data.GetData(typeof(ListBoxItem));
                if (lbi.Item.Type == NodeType.Atrybut)
                {
                    if (!lb.Items.Contains(lbi.Item))
                    {
                        if (sender.Equals(lbFiltry) && this.okreslWartosciFiltrow)
                        {
                            AtrybutWymiaru atrybutWymiaru = model.ZnajdzAtrybutWymiaruPoNazwieSQL(lbi.Item.Text);
                            WyborObiektuAtrybutuWymiaru dialog = new WyborObiektuAtrybutuWymiaru(model, atrybutWymiaru);
                            if (dialog.ShowDialog() == DialogResult.OK)
                            {
                                // Coming from another list, Value and FiltrMapowaniaDynamicznego
                                // are set as for a drop from the tree.
                                lbi.Item.Value = dialog.WartoscAtrybutuWymiaru;

                                UstawFiltrMapowaniaDynamicznego(lbi.Item, dialog);
                            }
                        }

                        if(!lbFiltry.Equals(lb) && lbFiltry.Items.Contains(lbi.Item))
                            lbFiltry.Items.Remove(lbi.Item);
                        if (!lbKolumny.Equals(lb) && lbKolumny.Items.Contains(lbi.Item))
                            lbKolumny.Items.Remove(lbi.Item);
                        if (!lbWiersze.Equals(lb) && lbWiersze.Items.Contains(lbi.Item))
                            lbWiersze.Items.Remove(lbi.Item);
                        int index = lb.IndexFromPoint(lb.PointToClient(new Point(e.X, e.Y)));
                        if (index != -1)
                            lb.Items.Insert(index, lbi.Item);
                        else
                            lb.Items.Add(lbi.Item);
                    }
                    else
                    {
                        // The item is already in this list, so the drop reorders it within its
                        // source list. Removing it first shifts the indices: with [A,B,C],
                        // dropping A onto C (index 2) gives [B,C,A], and dropping C onto A (index
                        // 0) gives [C,A,B].
                        int index = lbi.ListBox.IndexFromPoint(lbi.ListBox.PointToClient(new Point(e.X, e.Y)));
                        if (index != -1)
                        {
                            lbi.ListBox.Items.Remove(lbi.Item);
                            lbi.ListBox.Items.Insert(index, lbi.Item);
                        }
                        else
                        {
                            lbi.ListBox.Items.Remove(lbi.Item);
                            lbi.ListBox.Items.Add(lbi.Item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Decides whether the filter list accepts the drag. Attributes sitting directly under a
        /// dimension whose text equals the business model name are refused here. With hierarchy
        /// guarding, it also checks that the levels above the dragged one are placed before the
        /// pointer or are in filters, and that later levels do not conflict.
        /// </summary>
        private void FiltryDragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(TypedTreeNode)))
            {
                ListBox lb = (ListBox)sender;
                TypedTreeNode ttn = (TypedTreeNode)e.Data.GetData(typeof(TypedTreeNode));
                if (lb.Equals(lbFiltry))
                {
                    // The parent is cast to TypedTreeNode, so every attribute is expected to hang
                    // under a typed node.
                    if (ttn.Type == NodeType.Atrybut && ((TypedTreeNode)ttn.Parent).Type == NodeType.Wymiar && ttn.Parent.Text == model.ModelBiznesowy.NazwaModeluBiznesowego)
                    {
                        e.Effect = DragDropEffects.None;
                        return;
                    }
                }

                if (ttn.Type == NodeType.Atrybut && !lb.Items.Contains(ttn))
                {
                    if (pilnujHierarchii)
                    {
                        // A pointer below the items counts as the last index. In an empty list
                        // that gives -1, so any earlier sibling that is not already in filters
                        // fails the check.
                        int index = lb.IndexFromPoint(lb.PointToClient(new Point(e.X, e.Y)));
                        if (index == -1)
                            index = lb.Items.Count - 1;
                        bool tmp = true;
                        // Every earlier sibling must either already be in the target list at or
                        // before the drop index, or be in the filter list. For example, dragging
                        // Quarter into rows is accepted if Year is in rows or in filters, and
                        // refused if Year is unplaced.
                        for (TypedTreeNode tmpttn = (TypedTreeNode)ttn.PrevNode; tmpttn != null; tmpttn = tmpttn.PrevNode != null ? (TypedTreeNode)tmpttn.PrevNode : null)
                        {
                            if (!lb.Items.Contains(tmpttn) || lb.Items.IndexOf(tmpttn) > index)
                            {
                                if (!lbFiltry.Items.Contains(tmpttn))
                                    tmp = false;
                            }
                        }
                        // Every later sibling must be in the target list before the drop index, be
                        // in filters, or be in neither list. A later level placed after the drop
                        // point in the same list refuses the drop.
                        for (TypedTreeNode tmpttn = (TypedTreeNode)ttn.NextNode; tmpttn != null; tmpttn = tmpttn.NextNode != null ? (TypedTreeNode)tmpttn.NextNode : null)
                        {
                            tmp = tmp &&
                                ((tmp && lb.Items.Contains(tmpttn) && lb.Items.IndexOf(tmpttn) < index) ||
                                (lbFiltry.Items.Contains(tmpttn)) ||
                                (!lb.Items.Contains(tmpttn) && !lbFiltry.Items.Contains(tmpttn)));
                        }
                        e.Effect = tmp ? DragDropEffects.All : DragDropEffects.None;
                    }
                    else
                        e.Effect = DragDropEffects.All;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
            // Checks a list item dragged over the filter list. Earlier siblings must be in the
            // target list strictly before the drop index, or in filters.
            if (e.Data.GetDataPresent(typeof(ListBoxItem)))
            {
                ListBox lb = (ListBox)sender;
                ListBoxItem lbi = (ListBoxItem)e.Data.GetData(typeof(ListBoxItem));
                if (lb.Equals(lbFiltry))
                {
                    if (lbi.Item.Type == NodeType.Atrybut && ((TypedTreeNode)lbi.Item.Parent).Type == NodeType.Wymiar && lbi.Item.Parent.Text == model.ModelBiznesowy.NazwaModeluBiznesowego)
                    {
                        e.Effect = DragDropEffects.None;
                        return;
                    }
                }

                if (lbi.Item.Type == NodeType.Atrybut)
                {
                    if (pilnujHierarchii)
                    {
                        int index = lb.IndexFromPoint(lb.PointToClient(new Point(e.X, e.Y)));
                        if (index == -1)
                            index = lb.Items.Count - 1;
                        bool tmp = true;
                        for (TypedTreeNode tmpttn = (TypedTreeNode)lbi.Item.PrevNode; tmpttn != null; tmpttn = tmpttn.PrevNode != null ? (TypedTreeNode)tmpttn.PrevNode : null)
                        {
                            if (!lb.Items.Contains(tmpttn) || lb.Items.IndexOf(tmpttn) >= index)
                            {
                                if (!lbFiltry.Items.Contains(tmpttn))
                                    tmp = false;
                            }
                        }
                        // Any later sibling that is already placed refuses the drop. The exception
                        // is when the target is the filter list and that sibling sits in columns,
                        // rows or measures. This also blocks reordering an item past a later level
                        // of its own hierarchy.
                        for (TypedTreeNode tmpttn = (TypedTreeNode)lbi.Item.NextNode; tmpttn != null; tmpttn = tmpttn.NextNode != null ? (TypedTreeNode)tmpttn.NextNode : null)
                        {
                            if (lbFiltry.Items.Contains(tmpttn) || lbKolumny.Items.Contains(tmpttn) || lbWiersze.Items.Contains(tmpttn) || lbMiary.Items.Contains(tmpttn))
                            {
                                if (lbFiltry.Items.Contains(tmpttn) || !sender.Equals(lbFiltry))
                                {
                                    tmp = false;
                                }
                            }
                        }
                        e.Effect = tmp ? DragDropEffects.All : DragDropEffects.None;
                    }
                    else
                        e.Effect = DragDropEffects.All;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
        }

        /// <summary>
        /// Starts a drag of the selected item, tagged with this list as its source, so the drop
        /// target can remove or reorder it.
        /// </summary>
        private void FiltryMouseDown(object sender, MouseEventArgs e)
        {
            ListBox lb = (ListBox)sender;
            if (lb.SelectedItem != null)
            {
                lb.DoDragDrop(new ListBoxItem(lb, (TypedTreeNode)lb.SelectedItem), DragDropEffects.Move);
            }
        }

        /// <summary>
        /// Sets the node's FiltrMapowaniaDynamicznego from the value chosen in the dialog.
        /// </summary>
        private void UstawFiltrMapowaniaDynamicznego(TypedTreeNode wezel, WyborObiektuAtrybutuWymiaru dialog)
        {
            // The dimension is reached through the attribute named by the chosen element's SQL
            // name, using the element's own model reference rather than the control's model field.
            Wymiar wymiar = dialog.ElementAtrybutuWymiaru.Model.ZnajdzAtrybutWymiaruPoNazwieSQL(dialog.ElementAtrybutuWymiaru.NazwaSQLAtrybutWymiaru).Wymiar;
            
            string nazwaWymiaru = wymiar.Nazwa;
            string nazwaHierarchii = "";
            // The hierarchy name joins attribute names from the dimension's top attribute down
            // through AtrybutPodrzedny, separated by " - ". For example, dimension D with levels A
            // then B gives the name "[D].[A - B].[D]".
            for (AtrybutWymiaru a = wymiar.AtrybutWymiaru; a != null; a = a.AtrybutPodrzedny)
            {
                nazwaHierarchii += (nazwaHierarchii == "" ? "" : " - ") + a.Nazwa;
            }
            string nazwaHierarchiiDo = "[" + nazwaWymiaru + "].[" + nazwaHierarchii + "]." + "[" + nazwaWymiaru + "]";
            
            List<string> sciezka = new List<string>();
            // The chosen element and its parents are collected from the bottom up. The loop below
            // then adds them in reverse, so the list runs from the top level down. For example, a
            // chosen value A1 whose parent is A is collected as [A1, A] and stored as A, A1.
            for (WartoscAtrybutuWymiaru w = dialog.ElementAtrybutuWymiaru; w != null; w = w.WartoscAtrybutuWymiaruNadrzedna)
            {
                sciezka.Add(w.Wartosc);
            }

            // A new mapping object replaces any earlier one, so re-choosing a filter value does
            // not keep an old path.
            wezel.FiltrMapowaniaDynamicznego = new WartoscFiltraMapowaniaDynamicznego(wezel.Text, dialog.WartoscAtrybutuWymiaru);
            wezel.FiltrMapowaniaDynamicznego.NazwaHierarchii = nazwaHierarchiiDo;
            for (int i = sciezka.Count - 1; i >= 0; i--)
            {
                wezel.FiltrMapowaniaDynamicznego.ListaWartosciHierarchii.Add(sciezka[i]);
            }
        }

        #endregion

        #region Wiersze / Kolumny

        /// <summary>
        /// Handles drops on the row and column lists. Nodes are inserted at the pointer, removed
        /// from the other attribute lists and marked placed. An item already in the target list is
        /// reordered within its source list, in the same way as FiltryDragDrop.
        /// </summary>
        private void WymiaryDragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(TypedTreeNode)))
            {
                TypedTreeNode ttn = (TypedTreeNode)e.Data.GetData(typeof(TypedTreeNode));
                if (ttn.Type == NodeType.Atrybut)
                {
                    ListBox lb = (ListBox)sender;
                    if (!lb.Items.Contains(ttn))
                    {
                        // On OK only Value is set here, and no mapping is built.
                        if (sender.Equals(lbFiltry) && this.okreslWartosciFiltrow)
                        {
                            AtrybutWymiaru atrybutWymiaru = model.ZnajdzAtrybutWymiaruPoNazwieSQL(ttn.Text);
                            WyborObiektuAtrybutuWymiaru dialog = new WyborObiektuAtrybutuWymiaru(model,atrybutWymiaru);
                            if (dialog.ShowDialog() == DialogResult.OK)
                            {
                                ttn.Value = dialog.WartoscAtrybutuWymiaru;
                            }
                        }

                        if (!lbFiltry.Equals(lb) && lbFiltry.Items.Contains(ttn))
                            lbFiltry.Items.Remove(ttn);
                        if (!lbKolumny.Equals(lb) && lbKolumny.Items.Contains(ttn))
                            lbKolumny.Items.Remove(ttn);
                        if (!lbWiersze.Equals(lb) && lbWiersze.Items.Contains(ttn))
                            lbWiersze.Items.Remove(ttn);
                        int index = lb.IndexFromPoint(lb.PointToClient(new Point(e.X, e.Y)));
                        if (index != -1)
                            lb.Items.Insert(index,ttn);
                        else
                            lb.Items.Add(ttn);
                        ttn.Checked = true;
                        ttn.ImageIndex = ttn.SelectedImageIndex = 2;
                    }
                }
            }
            if (e.Data.GetDataPresent(typeof(ListBoxItem)))
            {
                ListBox lb = (ListBox)sender;
                ListBoxItem lbi = (ListBoxItem)e.Data.GetData(typeof(ListBoxItem));
                if (lbi.Item.Type == NodeType.Atrybut)
                {
                    if (!lb.Items.Contains(lbi.Item))
                    {
                        if (sender.Equals(lbFiltry) && this.okreslWartosciFiltrow)
                        {
                            AtrybutWymiaru atrybutWymiaru = model.ZnajdzAtrybutWymiaruPoNazwieSQL(lbi.Item.Text);
                            WyborObiektuAtrybutuWymiaru dialog = new WyborObiektuAtrybutuWymiaru(model, atrybutWymiaru);
                            if (dialog.ShowDialog() == DialogResult.OK)
                            {
                                lbi.Item.Value = dialog.WartoscAtrybutuWymiaru;
                            }
                        }

                        if(!lbFiltry.Equals(lb) && lbFiltry.Items.Contains(lbi.Item))
                            lbFiltry.Items.Remove(lbi.Item);
                        if (!lbKolumny.Equals(lb) && lbKolumny.Items.Contains(lbi.Item))
                            lbKolumny.Items.Remove(lbi.Item);
                        if (!lbWiersze.Equals(lb) && lbWiersze.Items.Contains(lbi.Item))
                            lbWiersze.Items.Remove(lbi.Item);
                        int index = lb.IndexFromPoint(lb.PointToClient(new Point(e.X, e.Y)));
                        if (index != -1)
                            lb.Items.Insert(index, lbi.Item);
                        else
                            lb.Items.Add(lbi.Item);
                    }
                    else
                    {
                        // Reordering within the same list. It removes the item and then inserts
                        // it, with the same index shift as in FiltryDragDrop.
                        int index = lbi.ListBox.IndexFromPoint(lbi.ListBox.PointToClient(new Point(e.X, e.Y)));
                        if (index != -1)
                        {
                            lbi.ListBox.Items.Remove(lbi.Item);
                            lbi.ListBox.Items.Insert(index, lbi.Item);
                        }
                        else
                        {
                            lbi.ListBox.Items.Remove(lbi.Item);
                            lbi.ListBox.Items.Add(lbi.Item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Decides whether the row and column lists accept the drag. It applies the same rules as
        /// FiltryDragOver, including the business-model check, which applies only when the sender
        /// is the filter list.
        /// </summary>
        private void WymiaryDragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(TypedTreeNode)))
            {
                ListBox lb = (ListBox)sender;
                TypedTreeNode ttn = (TypedTreeNode)e.Data.GetData(typeof(TypedTreeNode));
                if (lb.Equals(lbFiltry))
                {
                    if (ttn.Type == NodeType.Atrybut && ((TypedTreeNode)ttn.Parent).Type == NodeType.Wymiar && ttn.Parent.Text == model.ModelBiznesowy.NazwaModeluBiznesowego)
                    {
                        e.Effect = DragDropEffects.None;
                        return;
                    }
                }
                
                if (ttn.Type == NodeType.Atrybut && !lb.Items.Contains(ttn))
                {
                    if (pilnujHierarchii)
                    {
                        // An index of -1 from IndexFromPoint is mapped to the last item, so a drop
                        // below the list is judged as if at its end.
                        int index = lb.IndexFromPoint(lb.PointToClient(new Point(e.X, e.Y)));
                        if (index == -1)
                            index = lb.Items.Count - 1;
                        bool tmp = true;
                        for (TypedTreeNode tmpttn = (TypedTreeNode)ttn.PrevNode; tmpttn != null; tmpttn = tmpttn.PrevNode != null ? (TypedTreeNode)tmpttn.PrevNode : null)
                        {
                            if (!lb.Items.Contains(tmpttn) || lb.Items.IndexOf(tmpttn) > index)
                            {
                                if(!lbFiltry.Items.Contains(tmpttn))
                                    tmp = false;
                            }
                        }
                        for(TypedTreeNode tmpttn = (TypedTreeNode)ttn.NextNode; tmpttn != null; tmpttn = tmpttn.NextNode != null ? (TypedTreeNode)tmpttn.NextNode : null)
                        {
                            tmp = tmp &&
                                ((tmp && lb.Items.Contains(tmpttn) && lb.Items.IndexOf(tmpttn) < index) ||
                                (lbFiltry.Items.Contains(tmpttn)) ||
                                (!lb.Items.Contains(tmpttn) && !lbFiltry.Items.Contains(tmpttn)));
                        }
                        e.Effect = tmp ? DragDropEffects.All : DragDropEffects.None;
                    }
                    else
                        e.Effect = DragDropEffects.All;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
            if (e.Data.GetDataPresent(typeof(ListBoxItem)))
            {
                ListBox lb = (ListBox)sender;
                ListBoxItem lbi = (ListBoxItem)e.Data.GetData(typeof(ListBoxItem));
                if (lb.Equals(lbFiltry))
                {
                    if (lbi.Item.Type == NodeType.Atrybut && ((TypedTreeNode)lbi.Item.Parent).Type == NodeType.Wymiar && lbi.Item.Parent.Text == model.ModelBiznesowy.NazwaModeluBiznesowego)
                    {
                        e.Effect = DragDropEffects.None;
                        return;
                    }
                }

                if (lbi.Item.Type == NodeType.Atrybut)
                {
                    if (pilnujHierarchii)
                    {
                        int index = lb.IndexFromPoint(lb.PointToClient(new Point(e.X, e.Y)));
                        if (index == -1)
                            index = lb.Items.Count - 1;
                        bool tmp = true;
                        // For a list item, an earlier sibling at the drop index itself also fails
                        // (>=), unlike the tree case, which uses >.
                        for (TypedTreeNode tmpttn = (TypedTreeNode)lbi.Item.PrevNode; tmpttn != null; tmpttn = tmpttn.PrevNode != null ? (TypedTreeNode)tmpttn.PrevNode : null)
                        {
                            if (!lb.Items.Contains(tmpttn) || lb.Items.IndexOf(tmpttn) >= index)
                            {
                                if (!lbFiltry.Items.Contains(tmpttn))
                                    tmp = false;
                            }
                        }
                        // A later sibling placed anywhere refuses the drop, unless the target is
                        // filters and that sibling is not in filters.
                        for (TypedTreeNode tmpttn = (TypedTreeNode)lbi.Item.NextNode; tmpttn != null; tmpttn = tmpttn.NextNode != null ? (TypedTreeNode)tmpttn.NextNode : null)
                        {
                                if (lbFiltry.Items.Contains(tmpttn) || lbKolumny.Items.Contains(tmpttn) || lbWiersze.Items.Contains(tmpttn) || lbMiary.Items.Contains(tmpttn))
                                {
                                    if (lbFiltry.Items.Contains(tmpttn) || !sender.Equals(lbFiltry))
                                    {
                                        tmp = false;
                                    }
                                }
                        }
                        e.Effect = tmp ? DragDropEffects.All : DragDropEffects.None;
                    }
                    else
                        e.Effect = DragDropEffects.All;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
        }

        /// <summary>
        /// Starts a drag from the row or column list, carrying the source list so the drop can
        /// reorder within it or remove from it.
        /// </summary>
        private void WymiaryMouseDown(object sender, MouseEventArgs e)
        {
            ListBox lb = (ListBox)sender;
            if (lb.SelectedItem != null)
            {
                lb.DoDragDrop(new ListBoxItem(lb, (TypedTreeNode)lb.SelectedItem), DragDropEffects.Move);
            }
        }
        #endregion

        #region Miary

        /// <summary>
        /// Measures from the tree are appended at the end, never inserted at the pointer. A list
        /// item is only reordered within lbMiary, the one list wired to this handler.
        /// </summary>
        private void MiaryDragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(TypedTreeNode)))
            {
                TypedTreeNode ttn = (TypedTreeNode)e.Data.GetData(typeof(TypedTreeNode));
                if (ttn.Type == NodeType.Miara)
                {
                    ListBox lb = (ListBox)sender;
                    // A measure already in the list is ignored, so each measure appears at most
                    // once.
                    if (!lb.Items.Contains(ttn))
                    {
                        lb.Items.Add(ttn);
                        ttn.Checked = true;
                        ttn.ImageIndex = ttn.SelectedImageIndex = 2;
                    }
                }
            }
            if (e.Data.GetDataPresent(typeof(ListBoxItem)))
            {
                ListBoxItem lbi = (ListBoxItem)e.Data.GetData(typeof(ListBoxItem));
                if (lbi.Item.Type == NodeType.Miara)
                {
                    // Removing before inserting shifts the target index, as in the attribute
                    // lists: with [M1,M2,M3], dropping M1 onto M3 gives [M2,M3,M1].
                    int index = lbi.ListBox.IndexFromPoint(lbi.ListBox.PointToClient(new Point(e.X, e.Y)));
                    if (index != -1)
                    {
                        lbi.ListBox.Items.Remove(lbi.Item);
                        lbi.ListBox.Items.Insert(index, lbi.Item);
                    }
                    else
                    {
                        lbi.ListBox.Items.Remove(lbi.Item);
                        lbi.ListBox.Items.Add(lbi.Item);
                    }
                }
            }
        }

        /// <summary>
        /// The measure list accepts only Miara nodes, from the tree or from itself, with no
        /// hierarchy checks.
        /// </summary>
        private void MiaryDragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(TypedTreeNode)))
            {
                ListBox lb = (ListBox)sender;
                TypedTreeNode ttn = (TypedTreeNode)e.Data.GetData(typeof(TypedTreeNode));
                if (ttn.Type == NodeType.Miara)
                     e.Effect = DragDropEffects.All;
                else
                    e.Effect = DragDropEffects.None;
            }
            if (e.Data.GetDataPresent(typeof(ListBoxItem)))
            {
                ListBoxItem lbi = (ListBoxItem)e.Data.GetData(typeof(ListBoxItem));
                if (lbi.Item.Type == NodeType.Miara)
                    e.Effect = DragDropEffects.All;
                else
                    e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Starts a drag of the selected measure, carrying lbMiary as its source so MiaryDragDrop
        /// can reorder it.
        /// </summary>
        private void MiaryMouseDown(object sender, MouseEventArgs e)
        {
            ListBox lb = (ListBox)sender;
            if (lb.SelectedItem != null)
            {
                lb.DoDragDrop(new ListBoxItem(lb, (TypedTreeNode)lb.SelectedItem), DragDropEffects.Move);
            }
        }
        #endregion

        #region Przyciski

        /// <summary>
        /// Searches only dimensions with exactly one child. If that child is a hierarchy, its
        /// attributes are compared by text. Otherwise the child itself is compared. Dimensions with
        /// no children or with several are skipped, and the first match wins.
        /// </summary>
        private TypedTreeNode ZnajdzAtrybutONazwie(string nazwaAtrybutu)
        {
            foreach (TypedTreeNode ttn in ndWymiary.Nodes)
                if (ttn.Nodes.Count == 1)
                {
                    TypedTreeNode tmp = (TypedTreeNode)ttn.Nodes[0];
                    if (tmp.Type == NodeType.Hierarchia)
                    {
                        foreach (TypedTreeNode ttn2 in tmp.Nodes)
                        {
                            if (ttn2.Text == nazwaAtrybutu)
                                return ttn2;
                        }
                    }
                    else
                    {
                        if(tmp.Text == nazwaAtrybutu)
                            return tmp;
                    }
                }
            return null;
        }

        /// <summary>
        /// Compares direct children of the measure root by exact text and returns the first match,
        /// or null if none matches.
        /// </summary>
        private TypedTreeNode ZnajdzMiareONazwie(string nazwaMiary)
        {
            foreach (TypedTreeNode ttn in ndMiary.Nodes)
                if (ttn.Text == nazwaMiary)
                    return ttn;
            return null;
        }

        /// <summary>
        /// Finds a dimension node whose text is the fixed literal "Model biznesowy", or returns
        /// null.
        /// </summary>
        private TypedTreeNode ZnajdzModelBiznesowy()
        {
            foreach (TypedTreeNode ttn in ndWymiary.Nodes)
                if (ttn.Text == "Model biznesowy")
                    return ttn;
            return null;
        }

        /// <summary>
        /// Sets the placed flag and its image in one step: 2 for placed, 1 for unplaced.
        /// </summary>
        private void UstalStan(TypedTreeNode ttn, bool zaznaczony)
        {
            ttn.Checked = zaznaczony;
            ttn.ImageIndex = ttn.SelectedImageIndex = zaznaczony ? 2 : 1;
        }

        /// <summary>
        /// Expands every node, including both roots and all hierarchies.
        /// </summary>
        public void ExpandTree()
        {
            tvElementy.ExpandAll();
        }

        /// <summary>
        /// Test-button path: sends the selected tree node to the filter list through Drop, with no
        /// hierarchy check.
        /// </summary>
        private void bF_Click(object sender, EventArgs e)
        {
            if (tvElementy.SelectedNode != null)
                Drop((TypedTreeNode)tvElementy.SelectedNode, lbFiltry);
        }

        private void bK_Click(object sender, EventArgs e)
        {
            if (tvElementy.SelectedNode != null)
                Drop((TypedTreeNode)tvElementy.SelectedNode, lbKolumny);
        }

        private void bW_Click(object sender, EventArgs e)
        {
            if (tvElementy.SelectedNode != null)
                Drop((TypedTreeNode)tvElementy.SelectedNode, lbWiersze);
        }

        /// <summary>
        /// Puts the selected measure at the end of the measure list unless it is already there.
        /// Other node kinds are ignored.
        /// </summary>
        private void bM_Click(object sender, EventArgs e)
        {
            if (tvElementy.SelectedNode != null)
            {
                TypedTreeNode ttn = (TypedTreeNode)tvElementy.SelectedNode;
                if (ttn.Type == NodeType.Miara)
                {
                    ListBox lb = lbMiary;
                    if (!lb.Items.Contains(ttn))
                    {
                        lb.Items.Add(ttn);
                        ttn.Checked = true;
                        ttn.ImageIndex = ttn.SelectedImageIndex = 2;
                    }
                }
            }
        }

        /// <summary>
        /// Button equivalent of a drag from the tree. Only attributes are handled, the node is
        /// always appended, and hierarchy guarding is not applied. When the target is filters and
        /// value picking is on, only Value is set from the dialog, and the node is placed even if
        /// the dialog is cancelled.
        /// </summary>
        private void Drop(TypedTreeNode tn, ListBox lb)
        {
            if (tn.Type == NodeType.Atrybut)
            {
                if (!lb.Items.Contains(tn))
                {
                    if (lb.Equals(lbFiltry) && this.okreslWartosciFiltrow)
                    {
                        AtrybutWymiaru atrybutWymiaru = model.ZnajdzAtrybutWymiaruPoNazwieSQL(tn.Text);
                        WyborObiektuAtrybutuWymiaru dialog = new WyborObiektuAtrybutuWymiaru(model, atrybutWymiaru);
                        if (dialog.ShowDialog() == DialogResult.OK)
                        {
                            tn.Value = dialog.WartoscAtrybutuWymiaru;
                        }
                    }

                    // Keeps the node in a single attribute list by removing it from the other two.
                    if (!lbFiltry.Equals(lb) && lbFiltry.Items.Contains(tn))
                        lbFiltry.Items.Remove(tn);
                    if (!lbKolumny.Equals(lb) && lbKolumny.Items.Contains(tn))
                        lbKolumny.Items.Remove(tn);
                    if (!lbWiersze.Equals(lb) && lbWiersze.Items.Contains(tn))
                        lbWiersze.Items.Remove(tn);
                    lb.Items.Add(tn);
                    tn.Checked = true;
                    tn.ImageIndex = tn.SelectedImageIndex = 2;
                }

            }
        }

        #endregion

        /// <summary>
        /// Releases the components container, which owns the image list, before the base class
        /// disposes the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Lays the control out as a table. The tree and buttons take the first column, spanning
        /// three rows. The filter and column lists fill the top of the other two columns, and the
        /// row and measure lists the bottom. Each list is wired to its DragDrop, DragOver and
        /// MouseDown handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(szKonfiguratorTabeliPrzestawnej));
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.lbMiary = new System.Windows.Forms.ListBox();
            this.lbWiersze = new System.Windows.Forms.ListBox();
            this.lbKolumny = new System.Windows.Forms.ListBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lbFiltry = new System.Windows.Forms.ListBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.bM = new System.Windows.Forms.Button();
            this.bW = new System.Windows.Forms.Button();
            this.bK = new System.Windows.Forms.Button();
            this.bF = new System.Windows.Forms.Button();
            this.tvElementy = new System.Windows.Forms.TreeView();
            this.ilTreeView = new System.Windows.Forms.ImageList(this.components);
            this.tableLayoutPanel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 3;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 34F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33F));
            this.tableLayoutPanel2.Controls.Add(this.lbMiary, 2, 3);
            this.tableLayoutPanel2.Controls.Add(this.lbWiersze, 1, 3);
            this.tableLayoutPanel2.Controls.Add(this.lbKolumny, 2, 1);
            this.tableLayoutPanel2.Controls.Add(this.label2, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.label4, 2, 2);
            this.tableLayoutPanel2.Controls.Add(this.label3, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this.label1, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.lbFiltry, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.panel1, 0, 1);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 4;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(530, 405);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // lbMiary
            // 
            this.lbMiary.AllowDrop = true;
            this.lbMiary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbMiary.FormattingEnabled = true;
            this.lbMiary.IntegralHeight = false;
            this.lbMiary.Location = new System.Drawing.Point(357, 221);
            this.lbMiary.Name = "lbMiary";
            this.lbMiary.Size = new System.Drawing.Size(170, 181);
            this.lbMiary.TabIndex = 8;
            this.lbMiary.DragDrop += new System.Windows.Forms.DragEventHandler(this.MiaryDragDrop);
            this.lbMiary.DragOver += new System.Windows.Forms.DragEventHandler(this.MiaryDragOver);
            this.lbMiary.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MiaryMouseDown);
            // 
            // lbWiersze
            // 
            this.lbWiersze.AllowDrop = true;
            this.lbWiersze.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbWiersze.FormattingEnabled = true;
            this.lbWiersze.IntegralHeight = false;
            this.lbWiersze.Location = new System.Drawing.Point(183, 221);
            this.lbWiersze.Name = "lbWiersze";
            this.lbWiersze.Size = new System.Drawing.Size(168, 181);
            this.lbWiersze.TabIndex = 6;
            this.lbWiersze.DragDrop += new System.Windows.Forms.DragEventHandler(this.WymiaryDragDrop);
            this.lbWiersze.DragOver += new System.Windows.Forms.DragEventHandler(this.WymiaryDragOver);
            this.lbWiersze.MouseDown += new System.Windows.Forms.MouseEventHandler(this.WymiaryMouseDown);
            // 
            // lbKolumny
            // 
            this.lbKolumny.AllowDrop = true;
            this.lbKolumny.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbKolumny.FormattingEnabled = true;
            this.lbKolumny.IntegralHeight = false;
            this.lbKolumny.Location = new System.Drawing.Point(357, 19);
            this.lbKolumny.Name = "lbKolumny";
            this.lbKolumny.Size = new System.Drawing.Size(170, 180);
            this.lbKolumny.TabIndex = 4;
            this.lbKolumny.DragDrop += new System.Windows.Forms.DragEventHandler(this.WymiaryDragDrop);
            this.lbKolumny.DragOver += new System.Windows.Forms.DragEventHandler(this.WymiaryDragOver);
            this.lbKolumny.MouseDown += new System.Windows.Forms.MouseEventHandler(this.WymiaryMouseDown);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(357, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(113, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Wymiary w kolumnach";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(357, 202);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(32, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Miary";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(183, 202);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(108, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Wymiary w wierszach";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(183, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(124, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Domyślnie widoczne filtry";
            // 
            // lbFiltry
            // 
            this.lbFiltry.AllowDrop = true;
            this.lbFiltry.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbFiltry.FormattingEnabled = true;
            this.lbFiltry.IntegralHeight = false;
            this.lbFiltry.Location = new System.Drawing.Point(183, 19);
            this.lbFiltry.Name = "lbFiltry";
            this.lbFiltry.Size = new System.Drawing.Size(168, 180);
            this.lbFiltry.TabIndex = 2;
            this.lbFiltry.DragDrop += new System.Windows.Forms.DragEventHandler(this.FiltryDragDrop);
            this.lbFiltry.DragOver += new System.Windows.Forms.DragEventHandler(this.FiltryDragOver);
            this.lbFiltry.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FiltryMouseDown);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.bM);
            this.panel1.Controls.Add(this.bW);
            this.panel1.Controls.Add(this.bK);
            this.panel1.Controls.Add(this.bF);
            this.panel1.Controls.Add(this.tvElementy);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 19);
            this.panel1.Name = "panel1";
            this.tableLayoutPanel2.SetRowSpan(this.panel1, 3);
            this.panel1.Size = new System.Drawing.Size(174, 383);
            this.panel1.TabIndex = 9;
            // 
            // bM
            // 
            this.bM.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bM.Location = new System.Drawing.Point(84, 359);
            this.bM.Name = "bM";
            this.bM.Size = new System.Drawing.Size(21, 21);
            this.bM.TabIndex = 4;
            this.bM.Text = "M";
            this.bM.UseVisualStyleBackColor = true;
            this.bM.Visible = false;
            this.bM.Click += new System.EventHandler(this.bM_Click);
            // 
            // bW
            // 
            this.bW.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bW.Location = new System.Drawing.Point(57, 359);
            this.bW.Name = "bW";
            this.bW.Size = new System.Drawing.Size(21, 21);
            this.bW.TabIndex = 3;
            this.bW.Text = "W";
            this.bW.UseVisualStyleBackColor = true;
            this.bW.Visible = false;
            this.bW.Click += new System.EventHandler(this.bW_Click);
            // 
            // bK
            // 
            this.bK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bK.Location = new System.Drawing.Point(30, 359);
            this.bK.Name = "bK";
            this.bK.Size = new System.Drawing.Size(21, 21);
            this.bK.TabIndex = 2;
            this.bK.Text = "K";
            this.bK.UseVisualStyleBackColor = true;
            this.bK.Visible = false;
            this.bK.Click += new System.EventHandler(this.bK_Click);
            // 
            // bF
            // 
            this.bF.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bF.Location = new System.Drawing.Point(3, 359);
            this.bF.Name = "bF";
            this.bF.Size = new System.Drawing.Size(21, 21);
            this.bF.TabIndex = 1;
            this.bF.Text = "F";
            this.bF.UseVisualStyleBackColor = true;
            this.bF.Visible = false;
            this.bF.Click += new System.EventHandler(this.bF_Click);
            // 
            // tvElementy
            // 
            this.tvElementy.AllowDrop = true;
            this.tvElementy.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tvElementy.ImageIndex = 0;
            this.tvElementy.ImageList = this.ilTreeView;
            this.tvElementy.Location = new System.Drawing.Point(0, 0);
            this.tvElementy.Name = "tvElementy";
            this.tvElementy.SelectedImageIndex = 0;
            this.tvElementy.Size = new System.Drawing.Size(174, 353);
            this.tvElementy.TabIndex = 0;
            this.tvElementy.DragDrop += new System.Windows.Forms.DragEventHandler(this.tvElementy_DragDrop);
            this.tvElementy.DragOver += new System.Windows.Forms.DragEventHandler(this.tvElementy_DragOver);
            this.tvElementy.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tvElementy_MouseDown);
            // 
            // ilTreeView
            // 
            this.ilTreeView.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilTreeView.ImageStream")));
            this.ilTreeView.TransparentColor = System.Drawing.Color.Transparent;
            this.ilTreeView.Images.SetKeyName(0, "check_box_hidden.gif");
            this.ilTreeView.Images.SetKeyName(1, "check_box_unchecked.gif");
            this.ilTreeView.Images.SetKeyName(2, "check_box_checked.gif");
            this.ilTreeView.Images.SetKeyName(3, "miara12x12.gif");
            this.ilTreeView.Images.SetKeyName(4, "wymiar12x12.gif");
            // 
            // szKonfiguratorTabeliPrzestawnej
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel2);
            this.Name = "szKonfiguratorTabeliPrzestawnej";
            this.Size = new System.Drawing.Size(530, 405);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.ListBox lbMiary;
        private System.Windows.Forms.ListBox lbWiersze;
        private System.Windows.Forms.ListBox lbKolumny;
        /// <summary>
        /// Source of all draggable nodes. Its image list supplies the check-box and
        /// measure/dimension icons by index.
        /// </summary>
        private System.Windows.Forms.TreeView tvElementy;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Filter list. Its items are TypedTreeNode objects shared with the tree, and they feed
        /// Filtry, FiltryStr and FiltryMapowaniaDynamicznego.
        /// </summary>
        private System.Windows.Forms.ListBox lbFiltry;
        private System.Windows.Forms.ImageList ilTreeView;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button bM;
        private System.Windows.Forms.Button bW;
        private System.Windows.Forms.Button bK;
        private System.Windows.Forms.Button bF;
    }
}
