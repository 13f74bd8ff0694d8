// Stand-in for the Aga.Controls tree library: the model side (TreeModel, Node). A node tells the
// TreeViewAdv that shows its model about every change, so the view follows the model.
using System.Collections.ObjectModel;
using System.Drawing;

namespace Aga.Controls.Tree
{
	public class TreeModel
	{
		internal readonly Node Root = new Node();
		internal TreeViewAdv Widok;

		public TreeModel() { Root.Model = this; }

		public Collection<Node> Nodes { get { return Root.Nodes; } }
	}

	public class Node
	{
		private readonly NodeCollection _nodes;
		private Node _parent;
		private string _text;
		private Image _image;
		private bool _isChecked;
		internal TreeModel Model;

		public Node() { _nodes = new NodeCollection(this); }

		public Node(string text) : this() { _text = text; }

		public virtual string Text { get { return _text; } set { _text = value; Zmieniono(); } }

		public object Tag { get; set; }

		public Image Image { get { return _image; } set { _image = value; Zmieniono(); } }

		public virtual bool IsChecked { get { return _isChecked; } set { _isChecked = value; Zmieniono(); } }

		public Collection<Node> Nodes { get { return _nodes; } }

		/// <summary>Nodes at the top of a model have the model's hidden root as parent.</summary>
		public Node Parent { get { return _parent; } }

		public int Index { get { return _parent == null ? -1 : _parent._nodes.IndexOf(this); } }

		public Node NextNode { get { int i = Index; return i >= 0 && i + 1 < _parent._nodes.Count ? _parent._nodes[i + 1] : null; } }

		public Node PreviousNode { get { int i = Index; return i > 0 ? _parent._nodes[i - 1] : null; } }

		/// <summary>The view node that shows this node in the tree its model is shown in.</summary>
		public TreeNodeAdv AdvNode { get; internal set; }

		internal TreeViewAdv Widok
		{
			get
			{
				Node n = this;
				while (n._parent != null) n = n._parent;
				return n.Model == null ? null : n.Model.Widok;
			}
		}

		private void Zmieniono()
		{
			TreeViewAdv widok = Widok;
			if (widok != null && AdvNode != null) widok.Odswiez(AdvNode);
		}

		private class NodeCollection : Collection<Node>
		{
			private readonly Node _wlasciciel;

			public NodeCollection(Node wlasciciel) { _wlasciciel = wlasciciel; }

			protected override void InsertItem(int index, Node item)
			{
				if (item._parent != null) item._parent._nodes.Remove(item);
				if (index > Count) index = Count;
				base.InsertItem(index, item);
				item._parent = _wlasciciel;
				TreeViewAdv widok = _wlasciciel.Widok;
				if (widok != null) widok.Wstawiono(_wlasciciel, index, item);
			}

			protected override void RemoveItem(int index)
			{
				Node n = this[index];
				TreeViewAdv widok = _wlasciciel.Widok;
				base.RemoveItem(index);
				n._parent = null;
				if (widok != null) widok.Usunieto(n);
			}

			protected override void ClearItems()
			{
				TreeViewAdv widok = _wlasciciel.Widok;
				foreach (Node n in this) n._parent = null;
				base.ClearItems();
				if (widok != null) widok.Wyczyszczono(_wlasciciel);
			}

			protected override void SetItem(int index, Node item)
			{
				RemoveItem(index);
				InsertItem(index, item);
			}
		}
	}
}
