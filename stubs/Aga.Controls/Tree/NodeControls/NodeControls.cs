// Stand-in for the Aga.Controls tree library: the node controls, each showing one property of the
// model node (DataPropertyName, read and written by reflection) in a column of a TreeViewAdv.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Aga.Controls.Tree.NodeControls
{
	public abstract class NodeControl
	{
		internal TreeViewAdv Widok;

		public TreeColumn ParentColumn { get; set; }
		public int LeftMargin { get; set; }
		public string DataPropertyName { get; set; }

		/// <summary>Values come from ValueNeeded instead of the node's property.</summary>
		public bool VirtualMode { get; set; }

		public event EventHandler<NodeControlValueEventArgs> ValueNeeded;

		private PropertyInfo Wlasciwosc(object obiekt)
		{
			if (obiekt == null || string.IsNullOrEmpty(DataPropertyName)) return null;
			for (Type t = obiekt.GetType(); t != null; t = t.BaseType)
			{
				PropertyInfo p = t.GetProperty(DataPropertyName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (p != null) return p;
			}
			return null;
		}

		internal object Wartosc(TreeNodeAdv wezel)
		{
			if (VirtualMode)
			{
				NodeControlValueEventArgs e = new NodeControlValueEventArgs(wezel);
				if (ValueNeeded != null) ValueNeeded(this, e);
				return e.Value;
			}
			PropertyInfo p = Wlasciwosc(wezel.Tag);
			return p == null || !p.CanRead ? null : p.GetValue(wezel.Tag, null);
		}

		internal void UstawWartosc(TreeNodeAdv wezel, object wartosc)
		{
			PropertyInfo p = Wlasciwosc(wezel.Tag);
			if (p != null && p.CanWrite)
				p.SetValue(wezel.Tag, Convert.ChangeType(wartosc, p.PropertyType), null);
		}
	}

	public class NodeIcon : NodeControl
	{
	}

	public class NodeCheckBox : NodeControl
	{
		public event EventHandler<TreePathEventArgs> CheckStateChanged;

		internal void ZglosZmiane()
		{
			if (CheckStateChanged != null) CheckStateChanged(this, new TreePathEventArgs());
		}
	}

	public abstract class BaseTextControl : NodeControl
	{
		protected BaseTextControl() { EditEnabled = true; }

		public bool EditEnabled { get; set; }
		public bool IncrementalSearchEnabled { get; set; }

		/// <summary>Starts editing the value of the current node, where editing is enabled.</summary>
		public void BeginEdit()
		{
			if (EditEnabled && Widok != null && Widok.CurrentNode != null)
				Widok.Edytuj(this, Widok.CurrentNode);
		}
	}

	public class NodeTextBox : BaseTextControl
	{
	}

	public class NodeComboBox : BaseTextControl
	{
		private readonly List<object> _dropDownItems = new List<object>();

		public List<object> DropDownItems { get { return _dropDownItems; } }

		/// <summary>A click on the value opens the list at once.</summary>
		public bool EditOnClick { get; set; }
	}
}
