// Stand-in for the PresentationControls library's CheckBoxComboBox: a drop-down list whose items
// carry check boxes; picking an item in the list ticks or clears it, and the box shows the ticked
// items. As in the library, a DropDownList keeps a hidden text item at index 0 of Items and of
// CheckBoxItems, put back when the list is cleared. Only the members the add-in calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace PresentationControls
{
	public class CheckBoxProperties
	{
		public CheckBoxProperties() { ForeColor = SystemColors.ControlText; }

		public Color ForeColor { get; set; }
	}

	public class CheckBoxComboBoxItem
	{
		private readonly CheckBoxComboBox _lista;
		private bool _checked;

		internal CheckBoxComboBoxItem(CheckBoxComboBox lista, object item)
		{
			_lista = lista;
			ComboBoxItem = item;
		}

		public object ComboBoxItem { get; private set; }

		/// <summary>A change raises the list's CheckBoxCheckedChanged with this item as sender.</summary>
		public bool Checked
		{
			get { return _checked; }
			set
			{
				if (_checked == value) return;
				_checked = value;
				_lista.Invalidate();
				_lista.ZglosZmiane(this);
			}
		}
	}

	public class CheckBoxComboBox : ComboBox
	{
		private readonly List<CheckBoxComboBoxItem> _pozycje = new List<CheckBoxComboBoxItem>();
		private readonly string _ukryta = new string(' ', 1);

		public CheckBoxComboBox()
		{
			DrawMode = DrawMode.OwnerDrawFixed;
			DropDownStyle = ComboBoxStyle.DropDownList;
			CheckBoxProperties = new CheckBoxProperties();
		}

		public event EventHandler CheckBoxCheckedChanged;

		public CheckBoxProperties CheckBoxProperties { get; set; }

		public string DisplayMemberSingleItem { get; set; }

		public new ObjectCollection Items
		{
			get
			{
				if (base.Items.Count == 0 || !ReferenceEquals(base.Items[0], _ukryta))
					base.Items.Insert(0, _ukryta);
				return base.Items;
			}
		}

		/// <summary>One check box per entry of Items, at the same index.</summary>
		public List<CheckBoxComboBoxItem> CheckBoxItems
		{
			get
			{
				for (int i = 0; i < Items.Count; i++)
					if (i >= _pozycje.Count || _pozycje[i].ComboBoxItem != Items[i])
						_pozycje.Insert(i, new CheckBoxComboBoxItem(this, Items[i]));
				if (_pozycje.Count > Items.Count)
					_pozycje.RemoveRange(Items.Count, _pozycje.Count - Items.Count);
				return _pozycje;
			}
		}

		internal void ZglosZmiane(CheckBoxComboBoxItem pozycja)
		{
			if (CheckBoxCheckedChanged != null)
				CheckBoxCheckedChanged(pozycja, EventArgs.Empty);
		}

		private string TekstZaznaczonych()
		{
			List<string> teksty = new List<string>();
			foreach (CheckBoxComboBoxItem p in CheckBoxItems)
				if (p.Checked && p.ComboBoxItem != (object)_ukryta) teksty.Add(GetItemText(p.ComboBoxItem));
			return string.Join(", ", teksty.ToArray());
		}

		protected override void OnSelectionChangeCommitted(EventArgs e)
		{
			int i = SelectedIndex;
			if (i > 0)
			{
				SelectedIndex = -1;
				CheckBoxItems[i].Checked = !CheckBoxItems[i].Checked;
			}
			base.OnSelectionChangeCommitted(e);
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			e.DrawBackground();
			Color kolor = (e.State & DrawItemState.Selected) != 0 ? SystemColors.HighlightText : CheckBoxProperties.ForeColor;
			if (e.Index == 0 && (e.State & DrawItemState.ComboBoxEdit) == 0) return;
			if (e.Index < 0 || (e.State & DrawItemState.ComboBoxEdit) != 0)
			{
				TextRenderer.DrawText(e.Graphics, TekstZaznaczonych(), Font, e.Bounds, kolor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
				return;
			}
			Size pole = CheckBoxRenderer.GetGlyphSize(e.Graphics, CheckBoxState.UncheckedNormal);
			Point p = new Point(e.Bounds.X + 2, e.Bounds.Y + (e.Bounds.Height - pole.Height) / 2);
			CheckBoxRenderer.DrawCheckBox(e.Graphics, p, CheckBoxItems[e.Index].Checked ? CheckBoxState.CheckedNormal : CheckBoxState.UncheckedNormal);
			Rectangle r = new Rectangle(p.X + pole.Width + 3, e.Bounds.Y, e.Bounds.Width - pole.Width - 5, e.Bounds.Height);
			TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), Font, r, kolor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
		}
	}
}
