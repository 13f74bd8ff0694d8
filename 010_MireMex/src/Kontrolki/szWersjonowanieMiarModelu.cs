/*
 * A WinForms user control that edits a model's measure-versioning settings: an on/off flag, a
 * versioning kind, a numbering style, and which dimension leaf attributes are versioned. Init
 * copies the model into the controls, and each handler writes its change straight back to the
 * model and raises OnModified(true). Toggling the flag also queues an add or remove operation in
 * the shared ListaOperacji singleton. The raise-version button opens its dialog only while that
 * queue is empty. Init must run before any handler fires, since every handler reads the model
 * field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace MireMex.Kontrolki
{
	public partial class szWersjonowanieMiarModelu : UserControl
	{
		/// <summary>
		/// Handlers in this control only ever pass true; nothing here raises false.
		/// </summary>
		public delegate void OnModifiedDelegate(bool modified);
		public event OnModifiedDelegate OnModified;

		Model.Model model;

		public szWersjonowanieMiarModelu()
		{
			InitializeComponent();
			Lib.MenadzerJezykow.Instance.ApplyForControl(this);
			// The designer's fixed texts are replaced by localized ones, added in the same order,
			// because an item's index encodes the enum value (index = value - 1).
			cbRodzajWersjonowaniaMiar.Items.Clear();
			cbRodzajWersjonowaniaMiar.Items.Add(
				Lib.MenadzerJezykow.Instance.GetMsg(this, "WersjonowanieIndywidualne"));
			cbRodzajWersjonowaniaMiar.Items.Add(
				Lib.MenadzerJezykow.Instance.GetMsg(this, "WersjonowanieGlobalne"));
		}

		public void Init(Model.Model _model)
		{
			// Both lists span rows 1 and 2, so each sits beside both the add and the remove
			// button.
			tlpWybieranieAtrybutow.SetRowSpan(lbDostepneAtrybuty, 2);
			tlpWybieranieAtrybutow.SetRowSpan(lbWersjonowaneAtrybuty, 2);

			model = _model;

			// The handler is detached while the value is loaded from the model, so loading neither
			// writes back, queues an operation nor raises OnModified.
			cbPosiadaWersjonowanieMiar.CheckedChanged -= cbPosiadaWersjonowanieMiar_CheckedChanged;
			cbPosiadaWersjonowanieMiar.Checked = model.PosiadaWersjonowanieMiar;
			cbPosiadaWersjonowanieMiar.CheckedChanged += cbPosiadaWersjonowanieMiar_CheckedChanged;


			cbRodzajWersjonowaniaMiar.SelectedIndexChanged -= cbRodzajWersjonowaniaMiar_SelectedIndexChanged;
			// An enum value of 1 selects index 0, and 2 selects index 1.
			cbRodzajWersjonowaniaMiar.SelectedIndex = ((int)model.RodzajWersjonowaniaMiar) - 1;
			cbRodzajWersjonowaniaMiar.SelectedIndexChanged += cbRodzajWersjonowaniaMiar_SelectedIndexChanged;

			cbRodzajNumerowaniaWersjonowaniaMiar.SelectedIndexChanged -= cbRodzajNumerowaniaWersjonowaniaMiar_SelectedIndexChanged;
			cbRodzajNumerowaniaWersjonowaniaMiar.SelectedIndex = ((int)model.RodzajNumerowaniaWersjonowaniaMiar) - 1;
			cbRodzajNumerowaniaWersjonowaniaMiar.SelectedIndexChanged += cbRodzajNumerowaniaWersjonowaniaMiar_SelectedIndexChanged;

			lbWersjonowaneAtrybuty.Items.Clear();
			lbDostepneAtrybuty.Items.Clear();
			Model.AtrybutWymiaru _atrybut;
			// Each dimension's Leaf attribute lands in exactly one list, chosen by whether its
			// NazwaSQL is already in the model's versioned list.
			foreach (Model.Wymiar _wymiar in model.Wymiary)
			{
				_atrybut = _wymiar.Leaf;
				if (model.AtrybutyWymiarowWWersjonowaniuMiar.Contains(_atrybut.NazwaSQL))
					lbWersjonowaneAtrybuty.Items.Add(_atrybut.NazwaSQL);
				else
					lbDostepneAtrybuty.Items.Add(_atrybut.NazwaSQL);
			}
			// This runs after the checkbox is loaded, because enabling depends on its state.
			UstalAktywnoscKontrolek();
		}

		public void UstalAktywnoscKontrolek()
		{
			lbDostepneAtrybuty.Enabled = cbPosiadaWersjonowanieMiar.Checked;
			lbWersjonowaneAtrybuty.Enabled = cbPosiadaWersjonowanieMiar.Checked;
			bDodaj.Enabled = cbPosiadaWersjonowanieMiar.Checked;
			bUsun.Enabled = cbPosiadaWersjonowanieMiar.Checked;
			cbRodzajWersjonowaniaMiar.Enabled = cbPosiadaWersjonowanieMiar.Checked;
			cbRodzajNumerowaniaWersjonowaniaMiar.Enabled = cbPosiadaWersjonowanieMiar.Checked;
			// Raising the version also requires global versioning, so switching the kind re-runs
			// this method.
			tbUstawWersje.Enabled = cbPosiadaWersjonowanieMiar.Checked
				&& model.RodzajWersjonowaniaMiar == Model.RodzajWersjonowaniaMiar.WersjonowanieGlobalne;
		}

		private void cbPosiadaWersjonowanieMiar_CheckedChanged(object sender, EventArgs e)
		{
			model.PosiadaWersjonowanieMiar = cbPosiadaWersjonowanieMiar.Checked;
			// Kind and numbering are stored from the combos as well. A combo with no selection
			// (index -1) stores 0.
			model.RodzajWersjonowaniaMiar = ((Model.RodzajWersjonowaniaMiar)cbRodzajWersjonowaniaMiar.SelectedIndex + 1);
			model.RodzajNumerowaniaWersjonowaniaMiar = ((Model.RodzajNumerowaniaWersjonowaniaMiar)cbRodzajNumerowaniaWersjonowaniaMiar.SelectedIndex + 1);
			UstalAktywnoscKontrolek();
			if (cbPosiadaWersjonowanieMiar.Checked)
				Model.Struktura.KreatorBazyDanych.Operacje.ListaOperacji.Instance.Operacje.Add(new Model.Struktura.KreatorBazyDanych.Operacje.WersjonowanieMiar_Dodaj());
			else
				Model.Struktura.KreatorBazyDanych.Operacje.ListaOperacji.Instance.Operacje.Add(new Model.Struktura.KreatorBazyDanych.Operacje.WersjonowanieMiar_Usun());
			if (OnModified != null) OnModified(true);
		}

		private void cbRodzajWersjonowaniaMiar_SelectedIndexChanged(object sender, EventArgs e)
		{
			model.RodzajWersjonowaniaMiar = ((Model.RodzajWersjonowaniaMiar)cbRodzajWersjonowaniaMiar.SelectedIndex + 1);
			UstalAktywnoscKontrolek();
			if (OnModified != null) OnModified(true);
		}

		private void cbRodzajNumerowaniaWersjonowaniaMiar_SelectedIndexChanged(object sender, EventArgs e)
		{
			model.RodzajNumerowaniaWersjonowaniaMiar = ((Model.RodzajNumerowaniaWersjonowaniaMiar)cbRodzajNumerowaniaWersjonowaniaMiar.SelectedIndex + 1);
			if (OnModified != null) OnModified(true);
		}

		private void bDodaj_Click(object sender, EventArgs e)
		{
			object _selectedRow;
			// Selected names move to the versioned list and the model. The second loop then drops
			// from the available list every name now versioned.
			foreach (object _selectedRowO in lbDostepneAtrybuty.SelectedItems)
			{
				_selectedRow = _selectedRowO;
				lbWersjonowaneAtrybuty.Items.Add(_selectedRow);
				model.AtrybutyWymiarowWWersjonowaniuMiar.Add(_selectedRow.ToString());
			}
			foreach (object _selectedRowO in lbWersjonowaneAtrybuty.Items)
			{
				_selectedRow = _selectedRowO;
				lbDostepneAtrybuty.Items.Remove(_selectedRow);
			}
			if (OnModified != null) OnModified(true);
		}

		private void bUsun_Click(object sender, EventArgs e)
		{
			object _selectedRow;
			// The mirror of bDodaj_Click: selected names return to the available list, then every
			// available name is removed from the versioned list and the model. Removing a name
			// that is absent changes nothing.
			foreach (object _selectedRowO in lbWersjonowaneAtrybuty.SelectedItems)
			{
				_selectedRow = _selectedRowO;
				lbDostepneAtrybuty.Items.Add(_selectedRow);
			}
			foreach (object _selectedRowO in lbDostepneAtrybuty.Items)
			{
				_selectedRow = _selectedRowO;
				lbWersjonowaneAtrybuty.Items.Remove(_selectedRow);
				model.AtrybutyWymiarowWWersjonowaniuMiar.Remove(_selectedRow.ToString());
			}
			if (OnModified != null) OnModified(true);
		}

		private void bUstawWersje_Click(object sender, EventArgs e)
		{
			// The checks run in order: an empty versioned list first, then operations still
			// queued, and only then the modal dialog.
			if (lbWersjonowaneAtrybuty.Items.Count == 0)
			{
				Lib.Komunikaty.ShowError(Lib.MenadzerJezykow.Instance.GetMsg(this, "KomunikatBrakAtrybutowWersjonowanych"), null);
			}
			else if (Model.Struktura.KreatorBazyDanych.Operacje.ListaOperacji.Instance.Operacje.Count > 0)
			{
				Lib.Komunikaty.ShowError(Lib.MenadzerJezykow.Instance.GetMsg(this, "KomunikatModelNalezyZaktualizowac"), null);
			}
			else
			{
				Dialogs.WersjonowanieGlobalne _dialog = new Dialogs.WersjonowanieGlobalne(model);
				_dialog.ShowDialog();
			}
		}
	}
}
