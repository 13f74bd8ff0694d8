/*
 * A draggable pivot-panel tile that shows a header label and a checkbox drop-down of selectable
 * values for one of three kinds of source: a business model, a set of measures or a dimension
 * attribute, held in Tag. RefreshFilter fills the list from Tag. Toggling a checkbox keeps the
 * select-all box in step, refreshes every sibling tile for a child attribute down the hierarchy
 * and then raises OnCheckBoxSelectedIndexChanged. GetValues returns the checked items. For a
 * dimension whose list is disabled, it instead queries values that are narrowed by the parent
 * values found along a tree path. Sibling lookups assume every control in the parent panel is one
 * of these tiles.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MireMex.Managers;
using MireMex.Model.Struktura.Wymiary;
using MireMex.Model;
using PresentationControls;
using MireMex.Model.Struktura;
using ExcelConnector;

namespace MireMex.Kontrolki
{
    public class szPivotPanelElement : UserControl
    {
        /// <summary>
        /// Picks how Tag is read: ppetModel expects a ModelBiznesowy, ppetMiary a
        /// List&lt;Measure&gt; and ppetWymiar a WymiarNode.
        /// </summary>
        public enum PivotPanelElementType
        {
            ppetModel,
            ppetMiary,
            ppetWymiar
        }
        
        public delegate void OnCheckBoxSelectedIndexChangedDelegate();

        /// <summary>
        /// Raised at the end of every user checkbox change, after child dimension tiles have been
        /// refreshed.
        /// </summary>
        public event OnCheckBoxSelectedIndexChangedDelegate OnCheckBoxSelectedIndexChanged;

        private PivotPanelElementType type;

        private System.ComponentModel.IContainer components = null;
        private Label lNaglowek;
        private CheckBoxComboBox cbListaWartosci;

        public WymiarNode AsWymiarNode
        { get { return Type == PivotPanelElementType.ppetWymiar ? (WymiarNode)Tag : null; } set { Tag = value; } }

        /// <summary>
        /// The setter casts Tag to WymiarNode without checking Type, so it may only be used on
        /// dimension tiles.
        /// </summary>
        public AtrybutWymiaru AsAtrybutWymiaru
        { get { return Type == PivotPanelElementType.ppetWymiar ? ((WymiarNode)Tag).AtrybutWymiaru : null; } set { ((WymiarNode)Tag).AtrybutWymiaru = value; } }

        public szPivotPanel Panel
        { get { return (szPivotPanel)Parent; } }

        public bool IsModel
        { get { return Type == PivotPanelElementType.ppetModel; } }

        public bool IsMiara
        { get { return Type == PivotPanelElementType.ppetMiary; } }

        public bool IsWymiarNode
        { get { return Type == PivotPanelElementType.ppetWymiar; } }

        /// <summary>
        /// Scans the sibling tiles in the parent panel for the dimension tile whose attribute
        /// equals this tile's parent attribute. It returns null when there is no panel or no match,
        /// and it expects this tile to be a dimension tile.
        /// </summary>
        public szPivotPanelElement ElementAtrybutuNadrzednego
        {
            get
            {
                if (Panel == null)
                    return null;
                for (int i = 0; i < Panel.Controls.Count; i++)
                    if (((szPivotPanelElement)Panel.Controls[i]).IsWymiarNode)
                        if (((szPivotPanelElement)Panel.Controls[i]).AsAtrybutWymiaru.Equals(this.AsAtrybutWymiaru.AtrybutNadrzedny))
                            return (szPivotPanelElement)Panel.Controls[i];
                return null;
            }
        }

        /// <summary>
        /// Counterpart of ElementAtrybutuNadrzednego: finds the sibling whose parent attribute is
        /// this tile's attribute. The value-change handler follows it repeatedly to walk the whole
        /// chain below this tile.
        /// </summary>
        public szPivotPanelElement ElementAtrybutuPodrzednego
        {
            get
            {
                if (Panel == null)
                    return null;
                for (int i = 0; i < Panel.Controls.Count; i++)
                    if (((szPivotPanelElement)Panel.Controls[i]).IsWymiarNode)
                        if (this.AsAtrybutWymiaru.Equals(((szPivotPanelElement)Panel.Controls[i]).AsAtrybutWymiaru.AtrybutNadrzedny))
                            return (szPivotPanelElement)Panel.Controls[i];
                return null;
            }
        }

        /// <summary>
        /// True when any checked entry is not a string, so the localized select-all label never
        /// counts. With every box ticked this is still true.
        /// </summary>
        public bool Filtered
        {
            get
            {
                for (int i = 0; i < this.cbListaWartosci.CheckBoxItems.Count; i++)
                    if (this.cbListaWartosci.CheckBoxItems[i].Checked && !(this.cbListaWartosci.Items[i] is string))
                        return true;
                return false;
            }
        }

        /// <summary>
        /// Returns the checked non-label entries cast to WartoscAtrybutuWymiaru, so it is
        /// meaningful only for dimension tiles.
        /// </summary>
        public List<WartoscAtrybutuWymiaru> FilteredValues
        {
            get
            {
                List<WartoscAtrybutuWymiaru> values = new List<WartoscAtrybutuWymiaru>();
                for (int i = 0; i < this.cbListaWartosci.CheckBoxItems.Count; i++)
                    if (this.cbListaWartosci.CheckBoxItems[i].Checked && !(this.cbListaWartosci.Items[i] is string))
                        values.Add((WartoscAtrybutuWymiaru)this.cbListaWartosci.Items[i]);
                return values;
            }
        }

        public PivotPanelElementType Type
        { get { return type; } }

        private bool dragged = false;
        /// <summary>
        /// Setting it repaints, so OnPaint shows or hides the drag arrows at once.
        /// </summary>
        public bool Dragged
        {
            set { dragged = value; Invalidate(); }
        }

        /// <summary>
        /// Reads and writes the header label instead of the control's own text.
        /// </summary>
        public string Text
        {
            get { return lNaglowek.Text; }
            set { lNaglowek.Text = value; }
        }

        public szPivotPanelElement(PivotPanelElementType _type, string _nazwa, Object _tag)
        {
            InitializeComponent();
            Lib.MenadzerJezykow.Instance.ApplyForControl(this);

            this.lNaglowek.MouseDown += new MouseEventHandler(lNaglowek_MouseDown);

            type = _type;
            Text = _nazwa;
            Tag = _tag;
            // A dimension tile calls WyczyscMapowanie on its attribute as soon as it is created.
            if (_type == PivotPanelElementType.ppetWymiar)
                ((WymiarNode)Tag).AtrybutWymiaru.WyczyscMapowanie();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // While dragged, draws two small gray arrowheads showing the axis the tile can move
            // along. Horizontal panels get a left-pointing tip at (2,10) and a right-pointing tip
            // at (Width-3,10). Vertical panels get an up-pointing tip at (5,7) and a down-pointing
            // tip at (Width-6,12).
            if (dragged)
            {
                szPivotPanel panel = (szPivotPanel)this.Parent;
                if (panel.Orientation == szPivotPanel.PanelOrientation.Horizontal)
                {
                    e.Graphics.DrawLine(Pens.Gray,
                        new Point(2, 10), new Point(2 + 2, 8));
                    e.Graphics.DrawLine(Pens.Gray,
                        new Point(2, 10), new Point(2 + 5, 10));
                    e.Graphics.DrawLine(Pens.Gray,
                        new Point(2, 10), new Point(2 + 2, 12));

                    e.Graphics.DrawLine(Pens.Gray,
                        new Point(this.Width - 3, 10), new Point(this.Width - 3 - 2, 8));
                    e.Graphics.DrawLine(Pens.Gray,
                        new Point(this.Width - 3, 10), new Point(this.Width - 3 - 5, 10));
                    e.Graphics.DrawLine(Pens.Gray,
                        new Point(this.Width - 3, 10), new Point(this.Width - 3 - 2, 12));
                }
                else
                {
                    e.Graphics.DrawLine(Pens.Gray,
                        new Point(5, 7), new Point(5 - 2, 7 + 2));
                    e.Graphics.DrawLine(Pens.Gray,
                        new Point(5, 7), new Point(5, 7 + 5));
                    e.Graphics.DrawLine(Pens.Gray,
                        new Point(5, 7), new Point(5 + 2, 7 + 2));

                    e.Graphics.DrawLine(Pens.Gray,
                        new Point(this.Width - 6, 7 + 5), new Point(this.Width - 6 - 2, 7 + 3));
                    e.Graphics.DrawLine(Pens.Gray,
                        new Point(this.Width - 6, 7 + 5), new Point(this.Width - 6, 7));
                    e.Graphics.DrawLine(Pens.Gray,
                        new Point(this.Width - 6, 7 + 5), new Point(this.Width - 6 + 2, 7 + 3));
                }
            }
            base.OnPaint(e);
        }

        /// <summary>
        /// The checkbox at index 1 acts as select-all and entries from index 2 on are the values.
        /// Every programmatic change below is made with this handler detached, so setting other
        /// boxes does not re-enter it recursively.
        /// </summary>
        private void cbListaWartosci_CheckBoxCheckedChanged(object sender, EventArgs e)
        {
            CheckBoxComboBoxItem item = (CheckBoxComboBoxItem)sender;
            if (cbListaWartosci.CheckBoxItems.IndexOf(item) == 1)
            {
                cbListaWartosci.CheckBoxCheckedChanged -= cbListaWartosci_CheckBoxCheckedChanged;
                // Ticking or clearing select-all copies its state to every value box.
                for (int i = 2; i < cbListaWartosci.Items.Count; i++)
                    cbListaWartosci.CheckBoxItems[i].Checked = item.Checked;
                cbListaWartosci.CheckBoxCheckedChanged += cbListaWartosci_CheckBoxCheckedChanged;
            }
            else
                if (!item.Checked)
                {
                    //odhaczenie elementu listy wyłacza element "wszystkie"
                    cbListaWartosci.CheckBoxCheckedChanged -= cbListaWartosci_CheckBoxCheckedChanged;
                    cbListaWartosci.CheckBoxItems[1].Checked = false;
                    cbListaWartosci.CheckBoxCheckedChanged += cbListaWartosci_CheckBoxCheckedChanged;

                }
                else   //zaznaczenie a zwłaszcza zaznaczenie wszystkich
                {

                    // Ticking a value re-derives select-all: it becomes checked only if every
                    // value box from index 2 on is now checked.
                    bool allChecked = true;
                    for (int i = 2; i < cbListaWartosci.Items.Count; i++)
                        allChecked = allChecked && cbListaWartosci.CheckBoxItems[i].Checked;
                    cbListaWartosci.CheckBoxCheckedChanged -= cbListaWartosci_CheckBoxCheckedChanged;
                    cbListaWartosci.CheckBoxItems[1].Checked = allChecked;
                    cbListaWartosci.CheckBoxCheckedChanged += cbListaWartosci_CheckBoxCheckedChanged;

                }
            // Runs once per user click, after the boxes have been brought back in step.
            cbListaWartosciValueChanged();
        }

        private void cbListaWartosciValueChanged()
        {
            if (IsWymiarNode)
            {
                // Walks down the attribute chain, for example Country to Region to City, and
                // rebuilds each child's list in order, because each child's values depend on its
                // parent's selection.
                for (szPivotPanelElement element = ElementAtrybutuPodrzednego; element != null; element = element.ElementAtrybutuPodrzednego)
                    element.RefreshFilter();
            }
            if (OnCheckBoxSelectedIndexChanged != null)
                OnCheckBoxSelectedIndexChanged();
        }

        private void lNaglowek_MouseDown(object sender, MouseEventArgs e)
        {
            // DoDragDrop blocks until the drop ends, so the arrows are drawn only for the duration
            // of the drag and are cleared afterwards.
            dragged = true;
            Invalidate();
            DoDragDrop(this, DragDropEffects.Move);
            dragged = false;
            Invalidate();
        }

        /// <summary>
        /// Flattens a business-object tree depth-first in pre-order: a parent is added before its
        /// children.
        /// </summary>
        public void FillList(List<Object> list, ModelBiznesowyObiekt mbo)
        {
            list.Add(mbo);
            foreach (ModelBiznesowyObiekt child in mbo.ObiektyPodrzedne)
                FillList(list, child);
        }

        public void FillList(CheckBoxComboBox cb, ModelBiznesowyObiekt mbo)
        {
            cb.Items.Add(mbo);
            foreach (ModelBiznesowyObiekt child in mbo.ObiektyPodrzedne)
                FillList(cb, child);
        }

        /// <summary>
        /// Returns the checked measures or model objects for those tile types. A model tile with
        /// nothing checked yields the single string "(brak modelu)" rather than an empty list.
        /// </summary>
        public List<Object> GetValues(Tree parentNode)
        {
            List<Object> l = new List<Object>();
            switch (type)
            {
                case PivotPanelElementType.ppetMiary:
                    for (int i = 0; i < cbListaWartosci.CheckBoxItems.Count; i++)
                        if (cbListaWartosci.CheckBoxItems[i].Checked && cbListaWartosci.Items[i] is Measure)
                            l.Add(cbListaWartosci.Items[i]);
                    break;
                case PivotPanelElementType.ppetModel:
                    for (int i = 0; i < cbListaWartosci.CheckBoxItems.Count; i++)
                        if (cbListaWartosci.CheckBoxItems[i].Checked && cbListaWartosci.Items[i] is ModelBiznesowyObiekt)
                            l.Add(cbListaWartosci.Items[i]);
                    if (l.Count == 0)
                        l.Add("(brak modelu)");
                    break;
                case PivotPanelElementType.ppetWymiar:
                    // An enabled list means the values were already narrowed in RefreshFilter, so
                    // the checked entries are used as they are.
                    if (cbListaWartosci.Enabled)
                    {
                        for (int i = 0; i < cbListaWartosci.CheckBoxItems.Count; i++)
                            if (cbListaWartosci.CheckBoxItems[i].Checked && cbListaWartosci.Items[i] is WartoscAtrybutuWymiaru)
                                l.Add(cbListaWartosci.Items[i]);
                    }
                    else
                    {
                        List<WartoscAtrybutuWymiaru> values2 = null;
                        List<WartoscAtrybutuWymiaru> path = new List<WartoscAtrybutuWymiaru>();
                        AtrybutWymiaru attribute = this.AsAtrybutWymiaru.AtrybutNadrzedny;

                        // For each ancestor attribute, walks up from parentNode to the nearest
                        // tree node whose tile holds an attribute with the same NazwaSQL, and
                        // takes that node's value. An ancestor with no matching node is skipped.
                        // Inserting at 0 while climbing leaves the list root-first: with parents
                        // Region then Country, the result is [Country value, Region value].
                        while (attribute != null)
                        {
                            Tree node = parentNode;
                            while (node != null && node.Tag != null)
                            {
                                szPivotPanelElement element = (szPivotPanelElement)node.Tag;
                                if (element.IsWymiarNode)
                                    if (element.AsAtrybutWymiaru.NazwaSQL == attribute.NazwaSQL)
                                    {
                                        path.Insert(0, node.WartoscAtrybutuWymiaru);
                                        break;
                                    }
                                node = (Tree)node.Parent;
                            }
                            attribute = attribute.AtrybutNadrzedny;
                        }

                        values2 = AsAtrybutWymiaru.Model.PobierzListeWartosciAtrybutuWymiaru(this.AsAtrybutWymiaru, path);

                        // Only values belonging to this attribute's NazwaSQL are kept from the
                        // model's result.
                        foreach (WartoscAtrybutuWymiaru value in values2)
                            if (value.NazwaSQLAtrybutWymiaru == this.AsAtrybutWymiaru.NazwaSQL)
                                l.Add(value);
                    }
                    break;
            }
            return l;
        }

        /// <summary>
        /// Rebuilds the drop-down from Tag, always starting with the localized select-all label,
        /// and checks every entry it adds.
        /// </summary>
        public void RefreshFilter()
        {
            switch (type)
            {
                case PivotPanelElementType.ppetMiary:
                    {
                        cbListaWartosci.Enabled = true;
                        cbListaWartosci.Items.Clear();
                        cbListaWartosci.Items.Add(Lib.MenadzerJezykow.Instance.GetMsg(this, "Wszystkie"));
                        foreach (Measure m in (List<Measure>)Tag)
                            cbListaWartosci.Items.Add(m);
                        for (int i = 0; i < cbListaWartosci.CheckBoxItems.Count; i++)
                            cbListaWartosci.CheckBoxItems[i].Checked = true;
                    }
                    break;
                case PivotPanelElementType.ppetModel:
                    {
                        cbListaWartosci.Enabled = true;
                        cbListaWartosci.Items.Clear();
                        cbListaWartosci.Items.Add(Lib.MenadzerJezykow.Instance.GetMsg(this, "Wszystkie"));
                        foreach (ModelBiznesowyObiekt mbo in ((ModelBiznesowy)Tag).Obiekty)
                            FillList(cbListaWartosci, mbo);
                        for (int i = 0; i < cbListaWartosci.CheckBoxItems.Count; i++)
                            cbListaWartosci.CheckBoxItems[i].Checked = true;
                    }
                    break;
                // A dimension list starts disabled with only the label. It stays that way if the
                // tile has no panel, if some ancestor is not narrowed to exactly one value, or if
                // the model returns no values. GetValues then falls back to resolving values per
                // tree path.
                case PivotPanelElementType.ppetWymiar:
                    {
                        List<WartoscAtrybutuWymiaru> values = null;
                        cbListaWartosci.Enabled = false;
                        cbListaWartosci.Items.Clear();
                        cbListaWartosci.Items.Add(Lib.MenadzerJezykow.Instance.GetMsg(this, "Wszystkie"));
                        szPivotPanel panel = (szPivotPanel)this.Parent;
                        if (panel != null)
                        {
                            List<WartoscAtrybutuWymiaru> wartosci = ZbudujListeWartosciAtrybutowNadrzednych(panel);
                            // Returning here skips enabling, so the tile keeps its disabled,
                            // label-only state.
                            if (wartosci == null)
                                return;
                            values = AsAtrybutWymiaru.Model.PobierzListeWartosciAtrybutuWymiaru(this.AsAtrybutWymiaru, wartosci);
                        }

                        if (values != null && values.Count > 0)
                        {
                            cbListaWartosci.Enabled = true;
                            foreach (WartoscAtrybutuWymiaru value in values)
                                if (value.NazwaSQLAtrybutWymiaru == this.AsAtrybutWymiaru.NazwaSQL)
                                    cbListaWartosci.Items.Add(value);
                            for (int i = 0; i < this.cbListaWartosci.CheckBoxItems.Count; i++)
                                this.cbListaWartosci.CheckBoxItems[i].Checked = true;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Builds the root-first list of the single selected value of every ancestor attribute. For
        /// each ancestor there must be a sibling tile for it with exactly one value checked;
        /// otherwise this returns null. A top-level attribute yields an empty list.
        /// </summary>
        private List<WartoscAtrybutuWymiaru> ZbudujListeWartosciAtrybutowNadrzednych(szPivotPanel panel)
        {
            List<WartoscAtrybutuWymiaru> filters = new List<WartoscAtrybutuWymiaru>();
            AtrybutWymiaru attribute = AsAtrybutWymiaru.AtrybutNadrzedny;
            while (attribute != null)
            {
                szPivotPanelElement element = null;
                for (int i = 0; i < panel.Controls.Count; i++)
                    if (((szPivotPanelElement)panel.Controls[i]).IsWymiarNode)
                        if (((szPivotPanelElement)panel.Controls[i]).AsAtrybutWymiaru.Equals(attribute))
                        {
                            element = (szPivotPanelElement)panel.Controls[i];
                            break;
                        }

                if (element != null && element.Filtered)
                {
                    List<WartoscAtrybutuWymiaru> elementWartosci = element.FilteredValues;
                    // Only a single chosen value can pin down the child's value set; several
                    // values or none abandon narrowing.
                    if (elementWartosci.Count == 1)
                        filters.Insert(0, elementWartosci[0]);
                    else
                        return null;
                }
                else
                    return null;

                attribute = attribute.AtrybutNadrzedny;
            }
            return filters;
        }

        /// <summary>
        /// zwraca element reprezentujący atrybutm (gwiazda) uważana za nadrzędna w stosunku do bierzącej
        /// </summary>
        public szPivotPanelElement ZnajdzElementAtrybutuNadrzednego(szPivotPanel panel)
        {
            // Same search as ElementAtrybutuNadrzednego, but over the given panel rather than the
            // Parent property.
            for (int i = 0; i < panel.Controls.Count; i++)
                if (((szPivotPanelElement)panel.Controls[i]).IsWymiarNode)
                    if (((szPivotPanelElement)panel.Controls[i]).AsAtrybutWymiaru.Equals(this.AsAtrybutWymiaru.AtrybutNadrzedny))
                        return (szPivotPanelElement)panel.Controls[i];
            return null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the header label as the top 21 pixels and the drop-down directly below at y=21
        /// in a 95×42 tile. It also wires the checkbox-change handler that the select-all logic
        /// detaches and reattaches.
        /// </summary>
        private void InitializeComponent()
        {
            CheckBoxProperties checkBoxProperties = new CheckBoxProperties();
            this.lNaglowek = new Label();
            this.cbListaWartosci = new CheckBoxComboBox();
            this.SuspendLayout();
            // 
            // lNaglowek
            // 
            this.lNaglowek.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lNaglowek.AutoEllipsis = true;
            this.lNaglowek.BackColor = Color.Transparent;
            this.lNaglowek.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.lNaglowek.Location = new Point(0, 0);
            this.lNaglowek.Margin = new Padding(0);
            this.lNaglowek.Name = "lNaglowek";
            this.lNaglowek.Size = new Size(78, 21);
            this.lNaglowek.TabIndex = 2;
            this.lNaglowek.Text = "label1";
            this.lNaglowek.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cbListaWartosci
            // 
            this.cbListaWartosci.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            checkBoxProperties.ForeColor = SystemColors.ControlText;
            this.cbListaWartosci.CheckBoxProperties = checkBoxProperties;
            this.cbListaWartosci.DisplayMemberSingleItem = "";
            this.cbListaWartosci.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbListaWartosci.FormattingEnabled = true;
            this.cbListaWartosci.Location = new Point(0, 21);
            this.cbListaWartosci.MaxDropDownItems = 20;
            this.cbListaWartosci.Name = "cbListaWartosci";
            this.cbListaWartosci.Size = new Size(95, 21);
            this.cbListaWartosci.TabIndex = 7;
            this.cbListaWartosci.CheckBoxCheckedChanged += new EventHandler(this.cbListaWartosci_CheckBoxCheckedChanged);
            // 
            // szPivotPanelElement
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.cbListaWartosci);
            this.Controls.Add(this.lNaglowek);
            this.Name = "szPivotPanelElement";
            this.Size = new Size(95, 42);
            this.ResumeLayout(false);
        }
    }
}
