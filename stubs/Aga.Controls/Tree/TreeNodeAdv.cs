// Stand-in for the Aga.Controls tree library: the view node, the tree's columns, and the argument
// and enum types its events and properties use.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using Aga.Controls.Tree.NodeControls;

namespace Aga.Controls.Tree
{
	/// <summary>The node of the inner TreeView that shows one model node (its Tag).</summary>
	public class TreeNodeAdv : TreeNode
	{
		internal TreeNodeAdv(Node node)
		{
			Tag = node;
			node.AdvNode = this;
		}

		internal TreeViewAdv Widok { get { return TreeView == null ? null : TreeView.Parent as TreeViewAdv; } }

		public new TreeNodeAdv Parent { get { return base.Parent as TreeNodeAdv; } }

		public new bool IsExpanded
		{
			get { return base.IsExpanded; }
			set { if (value) Expand(); else Collapse(); }
		}

		public new bool IsSelected
		{
			get { return Widok != null && Widok.SelectedNodes.Contains(this); }
			set { if (Widok != null) Widok.Zaznacz(this, value); }
		}

		public ReadOnlyCollection<TreeNodeAdv> Children
		{
			get
			{
				List<TreeNodeAdv> dzieci = new List<TreeNodeAdv>();
				foreach (TreeNode t in Nodes) dzieci.Add((TreeNodeAdv)t);
				return dzieci.AsReadOnly();
			}
		}
	}

	public class TreeColumn
	{
		private int _width = 50;
		internal TreeViewAdv Widok;

		public TreeColumn() { }

		public TreeColumn(string header, int width)
		{
			Header = header;
			_width = width;
		}

		public string Header { get; set; }
		public SortOrder SortOrder { get; set; }
		public string TooltipText { get; set; }
		public int MinColumnWidth { get; set; }
		public int MaxColumnWidth { get; set; }

		public int Width
		{
			get { return _width; }
			set
			{
				_width = Math.Max(Math.Max(value, MinColumnWidth), 0);
				if (MaxColumnWidth > 0) _width = Math.Min(_width, MaxColumnWidth);
				if (Widok != null) Widok.Invalidate(true);
			}
		}
	}

	public enum NodePosition { Inside, Before, After }

	public enum TreeSelectionMode { Single, Multi, MultiSameParent }

	public struct DropPosition
	{
		public TreeNodeAdv Node { get; internal set; }
		public NodePosition Position { get; internal set; }
	}

	public class TreeViewAdvEventArgs : EventArgs
	{
		public TreeViewAdvEventArgs(TreeNodeAdv node) { Node = node; }

		public TreeNodeAdv Node { get; private set; }
	}

	public class TreePathEventArgs : EventArgs
	{
	}

	public class TreeNodeAdvMouseEventArgs : MouseEventArgs
	{
		public TreeNodeAdvMouseEventArgs(MouseEventArgs args)
			: base(args.Button, args.Clicks, args.X, args.Y, args.Delta)
		{
			ModifierKeys = System.Windows.Forms.Control.ModifierKeys;
		}

		public TreeNodeAdv Node { get; internal set; }

		/// <summary>The node control under the mouse.</summary>
		public NodeControl Control { get; internal set; }

		public Keys ModifierKeys { get; private set; }
	}

	public class NodeControlValueEventArgs : EventArgs
	{
		public NodeControlValueEventArgs(TreeNodeAdv node) { Node = node; }

		public TreeNodeAdv Node { get; private set; }
		public object Value { get; set; }
	}
}
