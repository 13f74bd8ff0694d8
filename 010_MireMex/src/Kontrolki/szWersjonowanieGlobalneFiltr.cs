/*
 * Filter control for one dimension attribute: it lists the attribute's values in a checkbox combo
 * box and links to sibling filters for the parent and child attributes in the same container. Each
 * filter's list depends on the single value chosen in every ancestor filter. OdswiezListeWartosci
 * asks the model for values under that chain, checks them all, then refreshes the child filter, so
 * a refresh cascades down the chain. Checking items keeps the all entry in step with the values,
 * refreshes the child and raises OnFilterChanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MireMex.Model;
using Lib;

namespace MireMex.Kontrolki
{
	public partial class szWersjonowanieGlobalneFiltr : UserControl
	{
		public delegate void OnFilterChangedDelegate();

		private Model.Model model;
		private Model.AtrybutWymiaru atrybutWymiaru;

		/// <summary>
		/// The list stays empty until OdswiezListeWartosci is called, and Parent must be set before
		/// the chain properties are read.
		/// </summary>
		public szWersjonowanieGlobalneFiltr(Model.Model model, AtrybutWymiaru atrybutWymiaru)
		{			
			InitializeComponent();

			this.model = model;
			this.atrybutWymiaru = atrybutWymiaru;		
		}

		public void OdswiezListeWartosci()
		{
			cbListaWartosci.Items.Clear();
			// Null means some ancestor filter does not have exactly one checked value.
			List<WartoscAtrybutuWymiaru> wartosciAtrybutowNadrzednych = WartosciAtrybutowNadrzednych;
			

			// When a parent has no single chosen value, this filter is disabled with an empty list
			// and its child is refreshed too.
			if (wartosciAtrybutowNadrzednych == null)
			{
				if (FiltrAtrybutuPodrzednego != null)
					FiltrAtrybutuPodrzednego.OdswiezListeWartosci();
				this.Enabled = false;				
				
				return;
			}

			cbListaWartosci.Items.Add(MenadzerJezykow.Instance.GetMsg(this, "Wszystkie"));   
			cbListaWartosci.Items.AddRange(model.PobierzListeWartosciAtrybutuWymiaru(atrybutWymiaru, wartosciAtrybutowNadrzednych).ToArray());
			// The handler is detached while every entry is checked in code, so the cascade and
			// OnFilterChanged do not run once per item.
			cbListaWartosci.CheckBoxCheckedChanged -=new EventHandler(cbListaWartosci_CheckBoxCheckedChanged);

			for (int wartoscAtrybutuWymiaru = 1; wartoscAtrybutuWymiaru < cbListaWartosci.Items.Count; wartoscAtrybutuWymiaru++)
				cbListaWartosci.CheckBoxItems[wartoscAtrybutuWymiaru].Checked = true;


			cbListaWartosci.CheckBoxCheckedChanged += new EventHandler(cbListaWartosci_CheckBoxCheckedChanged);
			// The child is refreshed only after this list is filled, because its ancestor chain
			// reads this filter's single chosen value.
			if (FiltrAtrybutuPodrzednego != null)
				FiltrAtrybutuPodrzednego.OdswiezListeWartosci();

			this.Enabled = true;
			
			

		}
		

		private void cbListaWartosci_CheckBoxCheckedChanged(object sender, EventArgs e)
		{

			PresentationControls.CheckBoxComboBoxItem cb = (PresentationControls.CheckBoxComboBoxItem) sender;
			// Setting Checked below would re-enter this handler, so it is detached until the end.
			cbListaWartosci.CheckBoxCheckedChanged -= new EventHandler(cbListaWartosci_CheckBoxCheckedChanged);

			// Position 1 is treated as the all entry and values start at position 2; toggling
			// position 1 copies its state to every value.
			if (cbListaWartosci.CheckBoxItems.IndexOf(cb) == 1)
			{
				for (int wartoscAtrybutuWymiaru = 2; wartoscAtrybutuWymiaru < cbListaWartosci.Items.Count; wartoscAtrybutuWymiaru++)				
					cbListaWartosci.CheckBoxItems[wartoscAtrybutuWymiaru].Checked = cb.Checked;
									
			}
			else
				if (!cb.Checked)
					cbListaWartosci.CheckBoxItems[1].Checked = false;
				else
				{
					// Position 1 ends up checked only when every value is checked.
					bool wszystkieOdznaczone = true;
					for (int wartoscAtrybutuWymiaru = 2; wartoscAtrybutuWymiaru < cbListaWartosci.Items.Count; wartoscAtrybutuWymiaru++)
						wszystkieOdznaczone = wszystkieOdznaczone && cbListaWartosci.CheckBoxItems[wartoscAtrybutuWymiaru].Checked;

					cbListaWartosci.CheckBoxItems[1].Checked = wszystkieOdznaczone;
				}
			

			cbListaWartosci.CheckBoxCheckedChanged += new EventHandler(cbListaWartosci_CheckBoxCheckedChanged);
			if (FiltrAtrybutuPodrzednego != null)
				FiltrAtrybutuPodrzednego.OdswiezListeWartosci();

			if (this.OnFilterChanged != null)
				this.OnFilterChanged();
		}
		public event OnFilterChangedDelegate OnFilterChanged;

		public Model.Model Model
		{
			get { return this.model; }
		}

		public Model.AtrybutWymiaru AtrybutWymiaru
		{
			get { return this.atrybutWymiaru; }
		}

		public szWersjonowanieGlobalneFiltr FiltrAtrybutuNadrzednego
		{
			get
			{
				if (atrybutWymiaru.AtrybutNadrzedny == null)
					return null;

				// Siblings are matched on the parent attribute's NazwaSQL; the first match is
				// returned, or null if none matches.
				foreach (Control ctrl in this.Parent.Controls)
					if (ctrl is szWersjonowanieGlobalneFiltr)
					{
						szWersjonowanieGlobalneFiltr tmp = (szWersjonowanieGlobalneFiltr)ctrl;
						if (tmp.AtrybutWymiaru.NazwaSQL == atrybutWymiaru.AtrybutNadrzedny.NazwaSQL)
							return tmp;
					}

				return null;

			}			
		}

		public szWersjonowanieGlobalneFiltr FiltrAtrybutuPodrzednego
		{
			get
			{
				if (atrybutWymiaru.AtrybutPodrzedny == null)
					return null;

				foreach (Control ctrl in this.Parent.Controls)
					if (ctrl is szWersjonowanieGlobalneFiltr)
					{
						szWersjonowanieGlobalneFiltr tmp = (szWersjonowanieGlobalneFiltr)ctrl;
						if (tmp.AtrybutWymiaru.NazwaSQL == atrybutWymiaru.AtrybutPodrzedny.NazwaSQL)
							return tmp;
					}

				return null;

			}			
		}

		/// <summary>
		/// Counts checked positions from 1 up and keeps the last checked value; the result is
		/// non-null only when exactly one value and not the all entry is checked.
		/// </summary>
		public WartoscAtrybutuWymiaru WartoscAtrybutuWymiaru
		{
			get
			{

				WartoscAtrybutuWymiaru wartoscAtrybutu = null;
				int iloscWybranychPozycji = 0;

				for (int i = 1; i < cbListaWartosci.Items.Count; i++)
				{
					if (cbListaWartosci.CheckBoxItems[i].Checked)
					{
						if (i > 1)
							wartoscAtrybutu = (WartoscAtrybutuWymiaru)cbListaWartosci.Items[i];

						iloscWybranychPozycji++;
					}
				}				

				if ( iloscWybranychPozycji == 1)
					return wartoscAtrybutu;
				else
					return null;
			}
		}

		public List<WartoscAtrybutuWymiaru> WartosciAtrybutuWymiaru
		{
			get
			{

				// A disabled filter gives null, while an enabled one with nothing checked gives an
				// empty list.
				if (!this.Enabled)
					return null;

				List<WartoscAtrybutuWymiaru> wartosciAtrybutu = new List<WartoscAtrybutuWymiaru>();

				for (int i = 1; i < cbListaWartosci.Items.Count; i++)
					if (cbListaWartosci.CheckBoxItems[i].Checked)
					{
						if (i > 1)
							wartosciAtrybutu.Add( (WartoscAtrybutuWymiaru)cbListaWartosci.Items[i]);						
					}
				

				return wartosciAtrybutu;
			}
		}

		/// <summary>
		/// Climbs the parent filters and inserts each single value at the front, so the list runs
		/// from the topmost ancestor to the nearest parent; it is empty when there is no parent
		/// filter.
		/// </summary>
		public List<WartoscAtrybutuWymiaru> WartosciAtrybutowNadrzednych
		{
			get
			{

				List<WartoscAtrybutuWymiaru> wartosciAtrybutu = new List<WartoscAtrybutuWymiaru>();

				szWersjonowanieGlobalneFiltr tmp = this.FiltrAtrybutuNadrzednego;
			    while ( tmp != null && tmp.WartoscAtrybutuWymiaru != null)
				{
					wartosciAtrybutu.Insert(0, tmp.WartoscAtrybutuWymiaru);

					tmp = tmp.FiltrAtrybutuNadrzednego;
				}

				// A non-null filter here means the loop stopped at an ancestor without a single
				// value, so null is returned.
				if (tmp == null)
					return wartosciAtrybutu;

				return null;

			}
		}
	}
}
