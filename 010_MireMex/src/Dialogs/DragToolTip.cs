/*
 * Borderless, always-on-top form whose height fits its wrapped text, shown just below and right of
 * a given point.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MireMex.Dialogs
{
	public partial class DragToolTip : Form
	{
		public DragToolTip()
		{
			InitializeComponent();
		}

		public void SetText(string text)
		{
			Graphics g = lText.CreateGraphics();

			SizeF size = g.MeasureString(text, lText.Font, lText.Width);
			// The extra 12 pixels cover the label's 5-pixel padding top and bottom plus its
			// border.
			Height = Convert.ToInt32(Math.Round(size.Height, 0)) + 12;

			lText.Text = text;
		}

		public void SetLocation(int x, int y)
		{
			Left = x + 10;
			Top = y + 10;
		}
	}
}
