/*
 * Dialog that lets the user map a whole segment value or only a character range of it, checked
 * against the trimmed length of the value given to the constructor. The properties read the
 * controls directly, so they return whatever the controls held when OK closed the dialog.
 */
using Lib;
using System;
using System.Windows.Forms;

namespace MireMex.Model.AsystentImportu
{
	/// <summary>
	/// Formularz do wprowadzania parametrów odwzorowania mapowania
	/// </summary>
	public partial class ProjektAsystentaImportu_ZakresSegmentu : Form
	{
		public bool Fragment
		{
			get { return rbFragment.Checked; }
		}
		public int FragmentOd
		{
			get { return Conv.ToInt32(tbOdZnaku.Text, false, 0); }
		}
		public int FragmentDo
		{
			get { return Conv.ToInt32(tbDoZnaku.Text, false, 0); }
		}

		private String wartoscSegmentu = null;
		public ProjektAsystentaImportu_ZakresSegmentu(String _wartoscSegmentu)
		{
			InitializeComponent();
			MenadzerJezykow.Instance.ApplyForForm(this);
			wartoscSegmentu = _wartoscSegmentu;
			// Defaults the end to the trimmed length: "  ABCD " gives 4, so the range starts as 1
			// to 4.
			tbDoZnaku.Text = wartoscSegmentu.Trim().Length.ToString();
			// Runs the layout once now, not only on later resizes.
			ProjektAsystentaImportu_ZakresSegmentu_Resize(this, new System.EventArgs());
		}

		private void rbFragment_CheckedChanged(object sender, EventArgs e)
		{
			tbOdZnaku.Enabled = rbFragment.Checked;
			tbDoZnaku.Enabled = rbFragment.Checked;
		}

		private void bMapuj_Click(object sender, EventArgs e)
		{
			if (rbFragment.Checked)
			{
				Int32 _odZnaku = Conv.ToInt32(tbOdZnaku.Text, false, 0);
				Int32 _doZnaku = Conv.ToInt32(tbDoZnaku.Text, false, 0);
				// Both bounds must lie in 1 to the trimmed length; with length 4, 0 or 5 is
				// refused and the dialog stays open.
				if (_odZnaku <= 0 || _doZnaku <= 0 || _odZnaku > wartoscSegmentu.Trim().Length || _doZnaku > wartoscSegmentu.Trim().Length)
				{
					Komunikaty.ShowError("Podano nieprawidłowy zakres znaków. Należy podać liczby z zakresu 1-" + wartoscSegmentu.Trim().Length.ToString(), null);
					return;
				}
			}
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void ProjektAsystentaImportu_ZakresSegmentu_Resize(object sender, EventArgs e)
		{
			// Places each control 5 pixels after the previous one's right edge, so a wider label
			// does not overlap the next box.
			tbOdZnaku.Left = lOdZnaku.Right + 5;
			lDoZnaku.Left = tbOdZnaku.Right + 5;
			tbDoZnaku.Left = lDoZnaku.Right + 5;
		}
	}
}
