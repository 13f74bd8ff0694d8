// Stand-in for the Aga.Controls tree library: TreeViewAdv, a tree with columns that shows a
// TreeModel through its node controls. A WinForms TreeView inside does the drawing; the first
// column's texts and icons are the TreeView's own, the other columns are drawn beside them, and a
// header strip names the columns.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Aga.Controls.Tree.NodeControls;

namespace Aga.Controls.Tree
{
	public class TreeViewAdv : Control
	{
		private const int Ikona = 16;
		private readonly TreeView _drzewo = new TreeView { Dock = DockStyle.Fill, HideSelection = false, DrawMode = TreeViewDrawMode.OwnerDrawText };
		private readonly Panel _naglowek = new Panel { Dock = DockStyle.Top, Height = 20, Visible = false };
		private readonly ImageList _ikony = new ImageList { ColorDepth = ColorDepth.Depth32Bit };
		private readonly ConditionalWeakTable<Image, string> _kluczeIkon = new ConditionalWeakTable<Image, string>();
		private readonly List<TreeNodeAdv> _zaznaczone = new List<TreeNodeAdv>();
		private readonly Kolekcja<NodeControl> _nodeControls;
		private readonly Kolekcja<TreeColumn> _columns;
		private TreeModel _model;
		private BaseTextControl _edytowana;
		private bool _useColumns, _odswiezanie;

		public TreeViewAdv()
		{
			_nodeControls = new Kolekcja<NodeControl>(this);
			_columns = new Kolekcja<TreeColumn>(this);
			Controls.Add(_drzewo);
			Controls.Add(_naglowek);
			_naglowek.Paint += RysujNaglowek;
			_drzewo.DrawNode += RysujWezel;
			_drzewo.AfterSelect += (s, e) => Wybrano(e.Node as TreeNodeAdv, (ModifierKeys & Keys.Control) != 0);
			_drzewo.BeforeExpand += (s, e) => { if (Expanding != null) Expanding(this, new TreeViewAdvEventArgs((TreeNodeAdv)e.Node)); };
			_drzewo.AfterExpand += (s, e) => { if (Expanded != null) Expanded(this, new TreeViewAdvEventArgs((TreeNodeAdv)e.Node)); };
			_drzewo.AfterCheck += Zaznaczono;
			_drzewo.AfterLabelEdit += Zmieniono;
			_drzewo.NodeMouseClick += (s, e) => Kliknieto(e, false);
			_drzewo.NodeMouseDoubleClick += (s, e) => Kliknieto(e, true);
			_drzewo.ItemDrag += Przeciagnieto;
			_drzewo.KeyDown += (s, e) => OnKeyDown(e);
			_drzewo.MouseDown += (s, e) => OnMouseDown(e);
			_drzewo.MouseUp += (s, e) => OnMouseUp(e);
			_drzewo.DragEnter += (s, e) => { UstalDropPosition(e); OnDragEnter(e); };
			_drzewo.DragOver += (s, e) => { UstalDropPosition(e); OnDragOver(e); };
			_drzewo.DragDrop += (s, e) => OnDragDrop(e);
			_drzewo.DragLeave += (s, e) => OnDragLeave(e);
		}

		public event EventHandler SelectionChanged;
		public event EventHandler<TreeNodeAdvMouseEventArgs> NodeMouseClick;
		public event EventHandler<TreeNodeAdvMouseEventArgs> NodeMouseDoubleClick;
		public event EventHandler<TreeViewAdvEventArgs> Expanding;
		public event EventHandler<TreeViewAdvEventArgs> Expanded;
		public event ItemDragEventHandler ItemDrag;

		public TreeModel Model
		{
			get { return _model; }
			set
			{
				if (_model != null && _model.Widok == this) _model.Widok = null;
				_model = value;
				if (_model != null) _model.Widok = this;
				Przebuduj();
			}
		}

		public Collection<NodeControl> NodeControls { get { return _nodeControls; } }
		public Collection<TreeColumn> Columns { get { return _columns; } }

		public bool UseColumns
		{
			get { return _useColumns; }
			set { _useColumns = value; UstawKolumny(); }
		}

		public TreeNodeAdv CurrentNode
		{
			get { return _drzewo.SelectedNode as TreeNodeAdv; }
			set { if (value == null || value.TreeView == _drzewo) _drzewo.SelectedNode = value; }
		}

		public TreeNodeAdv SelectedNode { get { return CurrentNode; } set { CurrentNode = value; } }

		public ReadOnlyCollection<TreeNodeAdv> SelectedNodes { get { return _zaznaczone.AsReadOnly(); } }

		public TreeSelectionMode SelectionMode { get; set; }
		public DropPosition DropPosition { get; private set; }
		public Color DragDropMarkColor { get; set; }
		public object DefaultToolTipProvider { get; set; }

		public int RowHeight { get { return _drzewo.ItemHeight; } set { _drzewo.ItemHeight = value; } }
		public Color LineColor { get { return _drzewo.LineColor; } set { _drzewo.LineColor = value; } }
		public bool ShowLines { get { return _drzewo.ShowLines; } set { _drzewo.ShowLines = value; } }
		public bool ShowPlusMinus { get { return _drzewo.ShowPlusMinus; } set { _drzewo.ShowPlusMinus = value; } }
		public bool FullRowSelect { get { return _drzewo.FullRowSelect; } set { _drzewo.FullRowSelect = value; } }

		public override bool AllowDrop
		{
			get { return base.AllowDrop; }
			set { base.AllowDrop = value; _drzewo.AllowDrop = value; }
		}

		protected override void OnContextMenuStripChanged(EventArgs e)
		{
			_drzewo.ContextMenuStrip = ContextMenuStrip;
			base.OnContextMenuStripChanged(e);
		}

		public new bool Focus() { return _drzewo.Focus(); }

		public void BeginUpdate() { _drzewo.BeginUpdate(); }
		public void EndUpdate() { _drzewo.EndUpdate(); }
		public void ExpandAll() { _drzewo.ExpandAll(); }

		/// <summary>Reads every node's values from the model again and redraws.</summary>
		public override void Refresh()
		{
			OdswiezWszystkie(_drzewo.Nodes);
			base.Refresh();
		}

		public bool CanSelect(TreeNodeAdv node)
		{
			return node != null && node.TreeView == _drzewo
				&& (SelectionMode != TreeSelectionMode.MultiSameParent || _zaznaczone.Count == 0 || _zaznaczone[0].Parent == node.Parent);
		}

		#region Model -> widok

		private TreeNodeAdv Utworz(Node node)
		{
			TreeNodeAdv t = new TreeNodeAdv(node);
			Odswiez(t);
			foreach (Node dziecko in node.Nodes) t.Nodes.Add(Utworz(dziecko));
			return t;
		}

		private TreeNodeCollection KolekcjaDla(Node rodzic)
		{
			if (_model != null && rodzic == _model.Root) return _drzewo.Nodes;
			return rodzic.AdvNode != null && rodzic.AdvNode.TreeView == _drzewo ? rodzic.AdvNode.Nodes : null;
		}

		private void Przebuduj()
		{
			_zaznaczone.Clear();
			_drzewo.BeginUpdate();
			_drzewo.Nodes.Clear();
			if (_model != null)
				foreach (Node n in _model.Nodes) _drzewo.Nodes.Add(Utworz(n));
			_drzewo.EndUpdate();
		}

		internal void Wstawiono(Node rodzic, int index, Node node)
		{
			TreeNodeCollection kolekcja = KolekcjaDla(rodzic);
			if (kolekcja != null) kolekcja.Insert(index, Utworz(node));
		}

		internal void Usunieto(Node node)
		{
			if (node.AdvNode != null && node.AdvNode.TreeView == _drzewo)
			{
				bool wybrany = _zaznaczone.Remove(node.AdvNode) || _drzewo.SelectedNode == node.AdvNode;
				node.AdvNode.Remove();
				// Removing a selected node changes the selection, so SelectionChanged is raised.
				if (wybrany && SelectionChanged != null) SelectionChanged(this, EventArgs.Empty);
			}
		}

		internal void Wyczyszczono(Node rodzic)
		{
			TreeNodeCollection kolekcja = KolekcjaDla(rodzic);
			if (kolekcja == null) return;
			_zaznaczone.RemoveAll(t => kolekcja.Contains(t));
			kolekcja.Clear();
		}

		private bool WPierwszej(TreeColumn k) { return !_useColumns || k == null || _columns.IndexOf(k) <= 0; }

		private bool WPierwszej(NodeControl c) { return WPierwszej(c.ParentColumn); }

		/// <summary>First-column texts become the node's text, first-column icons its image.</summary>
		internal void Odswiez(TreeNodeAdv t)
		{
			List<string> teksty = new List<string>();
			List<Image> ikony = new List<Image>();
			foreach (NodeControl c in _nodeControls)
				if (c is NodeCheckBox)
				{
					object v = c.Wartosc(t);
					_odswiezanie = true;
					t.Checked = v is bool && (bool)v;
					_odswiezanie = false;
				}
				else if (WPierwszej(c))
				{
					if (c is NodeIcon) ikony.Add(c.Wartosc(t) as Image);
					else teksty.Add(Convert.ToString(c.Wartosc(t)));
				}
			string tekst = string.Join(" ", teksty.ToArray());
			if (t.Text != tekst) t.Text = tekst;
			if (ikony.Count > 0) t.ImageKey = t.SelectedImageKey = KluczIkon(ikony);
		}

		private void OdswiezWszystkie(TreeNodeCollection kolekcja)
		{
			foreach (TreeNodeAdv t in kolekcja)
			{
				Odswiez(t);
				OdswiezWszystkie(t.Nodes);
			}
		}

		/// <summary>The first-column icons of a node are put side by side into one image of the list, keyed by their pixels.</summary>
		private string KluczIkon(List<Image> ikony)
		{
			List<string> czesci = new List<string>();
			foreach (Image i in ikony)
				czesci.Add(i == null ? "-" : _kluczeIkon.GetValue(i, KluczIkony));
			string klucz = string.Join("|", czesci.ToArray());
			if (!_ikony.Images.ContainsKey(klucz))
			{
				Bitmap b = new Bitmap(_ikony.ImageSize.Width, _ikony.ImageSize.Height);
				using (Graphics g = Graphics.FromImage(b))
					for (int i = 0; i < ikony.Count; i++)
						if (ikony[i] != null) g.DrawImage(ikony[i], i * (Ikona + 2), 0, Ikona, Ikona);
				_ikony.Images.Add(klucz, b);
			}
			return klucz;
		}

		private static string KluczIkony(Image i)
		{
			int h = 17;
			using (Bitmap b = new Bitmap(i, Ikona, Ikona))
				for (int x = 0; x < Ikona; x++)
					for (int y = 0; y < Ikona; y++)
						h = h * 31 + b.GetPixel(x, y).ToArgb();
			return h.ToString("x");
		}

		/// <summary>Called when node controls or columns change: sets up check boxes, the image list and the header.</summary>
		internal void UstawKolumny()
		{
			int ikony = 0;
			foreach (NodeControl c in _nodeControls)
				if (c is NodeIcon && WPierwszej(c)) ikony++;
			_drzewo.CheckBoxes = _nodeControls.Exists(c => c is NodeCheckBox);
			_ikony.Images.Clear();
			if (ikony > 0) _ikony.ImageSize = new Size(ikony * (Ikona + 2) - 2, Ikona);
			_drzewo.ImageList = ikony > 0 ? _ikony : null;
			_naglowek.Visible = _useColumns && _columns.Count > 0;
			OdswiezWszystkie(_drzewo.Nodes);
			Invalidate(true);
		}

		#endregion

		#region Kolumny

		private int PoczatekKolumny(TreeColumn k)
		{
			int x = 0;
			foreach (TreeColumn c in _columns)
			{
				if (c == k) break;
				x += c.Width;
			}
			return x;
		}

		/// <summary>The controls of the later columns with their places in a row of the given bounds.</summary>
		private List<KeyValuePair<NodeControl, Rectangle>> Uklad(Rectangle wiersz)
		{
			List<KeyValuePair<NodeControl, Rectangle>> uklad = new List<KeyValuePair<NodeControl, Rectangle>>();
			foreach (TreeColumn k in _columns)
			{
				if (WPierwszej(k)) continue;
				int x = PoczatekKolumny(k), koniec = x + k.Width;
				foreach (NodeControl c in _nodeControls)
					if (c.ParentColumn == k && !(c is NodeCheckBox))
					{
						x += c.LeftMargin;
						int szer = c is NodeIcon ? Ikona : Math.Max(0, koniec - x);
						uklad.Add(new KeyValuePair<NodeControl, Rectangle>(c, new Rectangle(x, wiersz.Y, szer, wiersz.Height)));
						x += szer;
					}
			}
			return uklad;
		}

		private void RysujWezel(object sender, DrawTreeNodeEventArgs e)
		{
			TreeNodeAdv t = e.Node as TreeNodeAdv;
			if (t == null || !_naglowek.Visible || _columns.Count < 2 || e.Bounds.IsEmpty)
			{
				e.DrawDefault = true;
				return;
			}
			bool zaznaczony = (e.State & TreeNodeStates.Selected) != 0 || t.BackColor == SystemColors.Highlight;
			Color kolor = zaznaczony ? SystemColors.HighlightText : ForeColor;
			Rectangle r = new Rectangle(e.Bounds.X, e.Bounds.Y, _columns[0].Width - e.Bounds.X, e.Bounds.Height);
			if (zaznaczony) e.Graphics.FillRectangle(SystemBrushes.Highlight, _drzewo.FullRowSelect ? new Rectangle(r.X, r.Y, _drzewo.ClientSize.Width, r.Height) : r);
			TextRenderer.DrawText(e.Graphics, t.Text, Font, r, kolor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
			if (!_drzewo.FullRowSelect) kolor = ForeColor;
			foreach (KeyValuePair<NodeControl, Rectangle> p in Uklad(e.Bounds))
			{
				object v = p.Key.Wartosc(t);
				if (p.Key is NodeIcon)
				{
					if (v is Image) e.Graphics.DrawImage((Image)v, p.Value.X, p.Value.Y + (p.Value.Height - Ikona) / 2, Ikona, Ikona);
				}
				else
					TextRenderer.DrawText(e.Graphics, Convert.ToString(v), Font, p.Value, kolor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
			}
		}

		private void RysujNaglowek(object sender, PaintEventArgs e)
		{
			int x = 0;
			foreach (TreeColumn k in _columns)
			{
				Rectangle r = new Rectangle(x, 0, k.Width, _naglowek.Height);
				ControlPaint.DrawBorder3D(e.Graphics, r, Border3DStyle.Etched, Border3DSide.Right | Border3DSide.Bottom);
				TextRenderer.DrawText(e.Graphics, k.Header, Font, Rectangle.Inflate(r, -3, 0), ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
				x += k.Width;
			}
		}

		#endregion

		#region Zaznaczenie, mysz, edycja

		private void Wybrano(TreeNodeAdv t, bool dodaj)
		{
			if (!dodaj || SelectionMode == TreeSelectionMode.Single || !CanSelect(t)) _zaznaczone.Clear();
			if (t != null && !_zaznaczone.Contains(t)) _zaznaczone.Add(t);
			Wyroznij();
			if (SelectionChanged != null) SelectionChanged(this, EventArgs.Empty);
		}

		internal void Zaznacz(TreeNodeAdv t, bool wartosc)
		{
			if (wartosc && (SelectionMode == TreeSelectionMode.Single || _zaznaczone.Count == 0)) CurrentNode = t;
			else
			{
				if (!wartosc) _zaznaczone.Remove(t);
				else if (CanSelect(t) && !_zaznaczone.Contains(t)) _zaznaczone.Add(t);
				if (!wartosc && CurrentNode == t) _drzewo.SelectedNode = _zaznaczone.Count > 0 ? _zaznaczone[0] : null;
				Wyroznij();
				if (SelectionChanged != null) SelectionChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>Selected nodes other than the TreeView's own selection are shown highlighted.</summary>
		private void Wyroznij()
		{
			Wyroznij(_drzewo.Nodes);
		}

		private void Wyroznij(TreeNodeCollection kolekcja)
		{
			foreach (TreeNodeAdv t in kolekcja)
			{
				bool wyrozniony = t != _drzewo.SelectedNode && _zaznaczone.Contains(t);
				t.BackColor = wyrozniony ? SystemColors.Highlight : Color.Empty;
				t.ForeColor = wyrozniony ? SystemColors.HighlightText : Color.Empty;
				if (t.IsExpanded) Wyroznij(t.Nodes);
			}
		}

		private void Kliknieto(TreeNodeMouseClickEventArgs e, bool podwojne)
		{
			TreeNodeAdv t = e.Node as TreeNodeAdv;
			if (t != null && _drzewo.SelectedNode != t) CurrentNode = t;
			TreeNodeAdvMouseEventArgs a = new TreeNodeAdvMouseEventArgs(e) { Node = t };
			if (t != null)
			{
				foreach (NodeControl c in _nodeControls)
					if (a.Control == null && WPierwszej(c) && (c is BaseTextControl) == (e.X >= t.Bounds.X)) a.Control = c;
				foreach (KeyValuePair<NodeControl, Rectangle> p in Uklad(t.Bounds))
					if (e.X >= p.Value.X && e.X < p.Value.Right) a.Control = p.Key;
				NodeComboBox lista = a.Control as NodeComboBox;
				if (lista != null && lista.EditOnClick && lista.EditEnabled && e.Button == MouseButtons.Left && !podwojne)
					EdytujListe(lista, t);
			}
			EventHandler<TreeNodeAdvMouseEventArgs> zdarzenie = podwojne ? NodeMouseDoubleClick : NodeMouseClick;
			if (zdarzenie != null) zdarzenie(this, a);
		}

		private void Zaznaczono(object sender, TreeViewEventArgs e)
		{
			TreeNodeAdv t = e.Node as TreeNodeAdv;
			if (t == null || _odswiezanie) return;
			foreach (NodeControl c in _nodeControls)
				if (c is NodeCheckBox)
				{
					c.UstawWartosc(t, t.Checked);
					((NodeCheckBox)c).ZglosZmiane();
				}
			Odswiez(t);
		}

		internal void Edytuj(BaseTextControl c, TreeNodeAdv t)
		{
			if (c is NodeComboBox)
			{
				EdytujListe((NodeComboBox)c, t);
				return;
			}
			_edytowana = c;
			t.Text = Convert.ToString(c.Wartosc(t));
			_drzewo.LabelEdit = true;
			t.BeginEdit();
		}

		private void Zmieniono(object sender, NodeLabelEditEventArgs e)
		{
			_drzewo.LabelEdit = false;
			e.CancelEdit = true;
			if (e.Label != null && _edytowana != null) _edytowana.UstawWartosc((TreeNodeAdv)e.Node, e.Label);
			_edytowana = null;
			Odswiez((TreeNodeAdv)e.Node);
		}

		private void EdytujListe(NodeComboBox c, TreeNodeAdv t)
		{
			Rectangle r = new Rectangle(t.Bounds.X, t.Bounds.Y, Math.Max(t.Bounds.Width, 100), t.Bounds.Height);
			foreach (KeyValuePair<NodeControl, Rectangle> p in Uklad(t.Bounds))
				if (p.Key == c) r = p.Value;
			ComboBox lista = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Bounds = r };
			lista.Items.AddRange(c.DropDownItems.ToArray());
			lista.SelectedItem = c.Wartosc(t);
			EventHandler zamknij = (s, e) =>
			{
				if (lista.Parent == null) return;
				_drzewo.Controls.Remove(lista);
				BeginInvoke(new MethodInvoker(lista.Dispose));
			};
			lista.SelectionChangeCommitted += (s, e) =>
			{
				c.UstawWartosc(t, lista.SelectedItem);
				Odswiez(t);
				_drzewo.Invalidate();
				zamknij(s, e);
			};
			lista.LostFocus += zamknij;
			_drzewo.Controls.Add(lista);
			lista.Focus();
			lista.DroppedDown = true;
		}

		/// <summary>Drag data is the selected nodes as TreeNodeAdv[], the dragged one among them.</summary>
		private void Przeciagnieto(object sender, ItemDragEventArgs e)
		{
			TreeNodeAdv t = e.Item as TreeNodeAdv;
			List<TreeNodeAdv> wezly = new List<TreeNodeAdv>(_zaznaczone);
			if (t != null && !wezly.Contains(t)) wezly = new List<TreeNodeAdv> { t };
			if (ItemDrag != null) ItemDrag(this, new ItemDragEventArgs(e.Button, wezly.ToArray()));
		}

		/// <summary>The upper quarter of a row means before the node, the lower quarter after it.</summary>
		private void UstalDropPosition(DragEventArgs e)
		{
			Point p = _drzewo.PointToClient(new Point(e.X, e.Y));
			TreeNodeAdv t = _drzewo.GetNodeAt(p) as TreeNodeAdv;
			NodePosition pozycja = NodePosition.Inside;
			if (t != null)
			{
				int y = p.Y - t.Bounds.Y, h = t.Bounds.Height;
				pozycja = y < h / 4 ? NodePosition.Before : y >= h - h / 4 ? NodePosition.After : NodePosition.Inside;
			}
			DropPosition = new DropPosition { Node = t, Position = pozycja };
		}

		#endregion

		private class Kolekcja<T> : Collection<T>
		{
			private readonly TreeViewAdv _widok;

			public Kolekcja(TreeViewAdv widok) { _widok = widok; }

			public bool Exists(Predicate<T> warunek)
			{
				foreach (T e in this) if (warunek(e)) return true;
				return false;
			}

			protected override void InsertItem(int index, T item)
			{
				base.InsertItem(index, item);
				if (item is NodeControl) (item as NodeControl).Widok = _widok;
				if (item is TreeColumn) (item as TreeColumn).Widok = _widok;
				_widok.UstawKolumny();
			}

			protected override void RemoveItem(int index)
			{
				base.RemoveItem(index);
				_widok.UstawKolumny();
			}

			protected override void ClearItems()
			{
				base.ClearItems();
				_widok.UstawKolumny();
			}
		}
	}
}
