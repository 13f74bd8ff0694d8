// Stand-in for the message list control library (ListBox): a list that shows messages, each with
// the icon of its type, a bold header and its text. Only the members the add-in calls.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ListBox
{
	/// <summary>The callers name the types in three ways; the names of one type share its value.</summary>
	public enum ParseMessageType
	{
		Info = 0,
		Warning = 1,
		Error = 2,
		Infromation = Info,
		Ostrzezenie = Warning,
		Blad = Error
	}

	public class ParseMessageEventArgs : EventArgs
	{
		public ParseMessageEventArgs(ParseMessageType type, string header, string text)
		{
			Type = type;
			Header = header;
			Text = text;
		}

		public ParseMessageType Type { get; private set; }
		public string Header { get; private set; }
		public string Text { get; private set; }

		public override string ToString() { return Header + ": " + Text; }
	}

	public class MessageListBox : System.Windows.Forms.ListBox
	{
		private const int Margines = 4, Ikona = 16;

		public MessageListBox()
		{
			DrawMode = DrawMode.OwnerDrawVariable;
			IntegralHeight = false;
		}

		public bool AutoScroll { get { return HorizontalScrollbar; } set { HorizontalScrollbar = value; } }

		private Size _minSize;

		/// <summary>The least width the texts are wrapped to; narrower, the list scrolls sideways.</summary>
		public Size AutoScrollMinSize
		{
			get { return _minSize; }
			set { _minSize = value; HorizontalExtent = value.Width; }
		}

		private int SzerokoscTekstu { get { return Math.Max(AutoScrollMinSize.Width, ClientSize.Width) - Ikona - 3 * Margines; } }

		private Font Pogrubiona { get { return new Font(Font, FontStyle.Bold); } }

		protected override void OnMeasureItem(MeasureItemEventArgs e)
		{
			ParseMessageEventArgs m = e.Index >= 0 && e.Index < Items.Count ? Items[e.Index] as ParseMessageEventArgs : null;
			if (m == null) { base.OnMeasureItem(e); return; }
			TextFormatFlags f = TextFormatFlags.WordBreak;
			using (Font b = Pogrubiona)
				e.ItemHeight = Math.Min(255, 3 * Margines
					+ TextRenderer.MeasureText(e.Graphics, m.Header ?? "", b, new Size(SzerokoscTekstu, 0), f).Height
					+ TextRenderer.MeasureText(e.Graphics, m.Text ?? "", Font, new Size(SzerokoscTekstu, 0), f).Height);
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			e.DrawBackground();
			if (e.Index < 0 || e.Index >= Items.Count) return;
			ParseMessageEventArgs m = Items[e.Index] as ParseMessageEventArgs;
			Color kolor = (e.State & DrawItemState.Selected) != 0 ? SystemColors.HighlightText : ForeColor;
			int x = e.Bounds.X + 2 * Margines + Ikona, y = e.Bounds.Y + Margines;
			Rectangle r = new Rectangle(x, y, SzerokoscTekstu, e.Bounds.Bottom - y);
			if (m == null) { TextRenderer.DrawText(e.Graphics, Convert.ToString(Items[e.Index]), Font, r, kolor, TextFormatFlags.WordBreak); return; }
			Icon ikona = m.Type == ParseMessageType.Error ? SystemIcons.Error : m.Type == ParseMessageType.Warning ? SystemIcons.Warning : SystemIcons.Information;
			e.Graphics.DrawIcon(ikona, new Rectangle(e.Bounds.X + Margines, y, Ikona, Ikona));
			using (Font b = Pogrubiona)
			{
				TextRenderer.DrawText(e.Graphics, m.Header ?? "", b, r, kolor, TextFormatFlags.WordBreak);
				r.Y += TextRenderer.MeasureText(e.Graphics, m.Header ?? "", b, new Size(r.Width, 0), TextFormatFlags.WordBreak).Height + Margines;
			}
			TextRenderer.DrawText(e.Graphics, m.Text ?? "", Font, r, kolor, TextFormatFlags.WordBreak);
			e.DrawFocusRectangle();
		}
	}
}
