/*
 * Edits a fixed grid of 24 checkable date pickers, found by their names "data1" to "data24", and
 * moves their values between the grid, the shared configuration singleton and XML .dat files. Init
 * copies the configuration into the controls, and Zapisz writes the controls back. All 24 pickers'
 * ValueChanged events go to one handler. While the last-day option is checked, that handler snaps
 * the changed date to the end of its month. Turning the option on snaps all pickers at once.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using MireMex.Managers;
using Lib.Serializer;
using Lib;
using LogObjects = Lib.LogObjects;

namespace MireMex.Kontrolki
{
	public partial class FormularzDat : UserControl, IKonfigurator
	{
		public FormularzDat()
		{
			InitializeComponent();

			MenadzerJezykow.Instance.ApplyForControl(this);
		}

		/// <summary>
		/// The search also looks inside nested controls. It returns null if no control has that
		/// name or the first match is not a DateTimePicker.
		/// </summary>
		public DateTimePicker PobierzKontrolke(int numer)
		{
			Control[] ctrls = Controls.Find("data" + numer, true);

			if (ctrls.Length > 0)
				return ctrls[0] as DateTimePicker;

			return null;
		}

		/// <summary>
		/// Adds one entry per picker found, in order 1 to 24. Unchecked pickers are kept with their
		/// flag, so each date keeps its position through a save and load.
		/// </summary>
		List<DataFormularza> UtworzListeDat()
		{
			List<DataFormularza> lista = new List<DataFormularza>();

			for (int i = 1; i <= 24; ++i)
			{
				DateTimePicker dtp = PobierzKontrolke(i);
				if (dtp == null)
					continue;

				lista.Add(new DataFormularza(dtp.Value, dtp.Checked));
			}

			return lista;
		}

		/// <summary>
		/// Entries are matched to pickers by position. The counter advances even when a picker is
		/// missing, so later entries stay aligned. Entries past 24 are ignored, and pickers without
		/// an entry keep their current value.
		/// </summary>
		void WypelnijDaty(List<DataFormularza> lista)
		{
			int i = 1;
			foreach (DataFormularza df in lista)
			{
				DateTimePicker dtp = PobierzKontrolke(i++);
				if (dtp == null)
					continue;

				// Checked is assigned after Value, so the flag stored in the entry is the one that
				// remains.
				dtp.Value = df.Data;
				dtp.Checked = df.Wlaczona;
			}
		}

		#region IKonfigurator Members

		/// <summary>
		/// The option is set before the dates are loaded, so each loaded date passes through the
		/// ValueChanged handler with the final option value.
		/// </summary>
		public void Init()
		{
			cbNaOstatnieDni.Checked = Managers.MenadzerKonfiguracji.Instance.DatyNaOstatnieDniMiesiecy;
			cbSortujDaty.Checked = Managers.MenadzerKonfiguracji.Instance.DatySortuj;
			WypelnijDaty(Managers.MenadzerKonfiguracji.Instance.ListaDat);
		}

		public void Zapisz()
		{
			MenadzerKonfiguracji.Instance.DatyNaOstatnieDniMiesiecy = cbNaOstatnieDni.Checked;
			MenadzerKonfiguracji.Instance.DatySortuj = cbSortujDaty.Checked;

			// Clears and refills the same list object instead of replacing it.
			MenadzerKonfiguracji.Instance.ListaDat.Clear();
			MenadzerKonfiguracji.Instance.ListaDat.AddRange(UtworzListeDat());
		}

		#endregion

		private void btZaznacz_Click(object sender, EventArgs e)
		{
			ZaznaczWszystkie(true);
		}

		private void btOdznacz_Click(object sender, EventArgs e)
		{
			ZaznaczWszystkie(false);
		}

		void ZaznaczWszystkie(bool zaznacz)
		{
			for (int i = 1; i <= 24; ++i)
			{
				DateTimePicker dtp = PobierzKontrolke(i);
				if (dtp == null)
					continue;

				dtp.Checked = zaznacz;
			}
		}

		/// <summary>
		/// Each step adds a month to the previous result, so day shortening carries forward. For
		/// example, 31 Jan 2023 gives 28 Feb, then 28 Mar.
		/// </summary>
		private void btWypelnij_Click(object sender, EventArgs e)
		{
			DateTime dt = data1.Value;

			for (int i = 2; i <= 24; ++i)
			{
				DateTimePicker dtp = PobierzKontrolke(i);
				if (dtp == null)
					continue;

				dt = dt.AddMonths(1);

				bool wybrana = dtp.Checked;
				dtp.Value = dt;
				dtp.Checked = wybrana;
			}
		}

		/// <summary>
		/// For example, 15 Feb 2024 becomes 1 Feb, then 1 Mar, then 29 Feb 2024.
		/// </summary>
		DateTime NaOstatniDzienMiesiaca(DateTime dt)
		{
			DateTime dt2 = new DateTime(dt.Year, dt.Month, 1);
			dt2 = dt2.AddMonths(1).AddDays(-1);
			return dt2;
		}

		void NaOstatniDzienMiesiaca(DateTimePicker dtp)
		{
			// The handler is detached so this Value assignment does not re-enter it. Checked is
			// saved and restored around the assignment.
			dtp.ValueChanged -= data12_ValueChanged;

			bool wybrana = dtp.Checked;
			dtp.Value = NaOstatniDzienMiesiaca(dtp.Value);
			dtp.Checked = wybrana;

			dtp.ValueChanged += data12_ValueChanged;
		}

		private void cbNaOstatnieDni_CheckedChanged(object sender, EventArgs e)
		{
			// Clearing the option leaves the current dates unchanged.
			if (!cbNaOstatnieDni.Checked)
				return;

			for (int i = 1; i <= 24; ++i)
			{
				DateTimePicker dtp = PobierzKontrolke(i);
				if (dtp == null)
					continue;

				NaOstatniDzienMiesiaca(dtp);
			}
		}

		private void data12_ValueChanged(object sender, EventArgs e)
		{
			if (!cbNaOstatnieDni.Checked)
				return;

			DateTimePicker dtp = sender as DateTimePicker;
			if (dtp == null)
				return;

			NaOstatniDzienMiesiaca(dtp);
		}

		private void btWczytaj_Click(object sender, EventArgs e)
		{
			OpenFileDialog ofdWczytaj = new OpenFileDialog();
			ofdWczytaj.Filter = MenadzerJezykow.Instance.GetMsg(this, "ListaDatFormularza") + "|*.dat";
			ofdWczytaj.InitialDirectory = MenadzerKonfiguracji.Instance.Consts.SciezkaZapisywanychOtwieranychPlikowExcel;
			ofdWczytaj.Multiselect = false;

			if (ofdWczytaj.ShowDialog() == DialogResult.OK)
			{
				// The handler stays detached while the option is set from the file, so existing
				// dates are not snapped. The finally block reattaches it even if the load fails.
				cbNaOstatnieDni.CheckedChanged -= cbNaOstatnieDni_CheckedChanged;

				try
				{
					XmlSerializer xmlDeserializer = new XmlSerializer();
					xmlDeserializer.XmlResolver = null;
					xmlDeserializer.Load(ofdWczytaj.FileName);

					// The first child is read as the Dates element that btZapisz writes. Each of
					// its children becomes one date, in order.
					XmlNode xmlDate = xmlDeserializer.FirstChild;
					List<DataFormularza> lUzyskaneDaty = new List<DataFormularza>();
					if (xmlDate != null)
					{
						// If an attribute is missing, the indexer yields null and the exception
						// lands in the catch below.
						cbSortujDaty.Checked = "yes" == xmlDate.Attributes["sortDatesAutomatically"].Value;
						cbNaOstatnieDni.Checked = "yes" == xmlDate.Attributes["lastMonthDaysOnly"].Value;

						foreach (XmlNode xmlDataFormularza in xmlDate.ChildNodes)
							lUzyskaneDaty.Add(DataFormularza.Deserialize(xmlDataFormularza));

						WypelnijDaty(lUzyskaneDaty);
					}
				}
				catch (Exception ex)
				{
					Log.Add(GetType(), LogObjects.Kategoria.Error, MenadzerJezykow.Instance.GetMsg(this, "BladOdczytuListyPublikacji"), ex);
					Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "PUBLIKACJA_ERROR_005"), ex);
				}
				finally
				{
					cbNaOstatnieDni.CheckedChanged += cbNaOstatnieDni_CheckedChanged;
				}
			}
		}

		private void btZapisz_Click(object sender, EventArgs e)
		{
			try
			{
				SaveFileDialog sfdZapisz = new SaveFileDialog();
				sfdZapisz.Filter = MenadzerJezykow.Instance.GetMsg(this, "ListaDatFormularza") + "|*.dat";
				sfdZapisz.InitialDirectory = MenadzerKonfiguracji.Instance.Consts.SciezkaZapisywanychOtwieranychPlikowExcel;

				DialogResult dr = sfdZapisz.ShowDialog();
				if (dr == DialogResult.OK)
				{
					XmlSerializer xmlSerializer = new XmlSerializer();

					// The file holds a Dates element with two yes/no attributes and one Date child
					// per picker, in order.
					XmlNode datesNode = xmlSerializer.CreateNode(XmlNodeType.Element, "Dates", "");
					xmlSerializer.CreateAttribute(datesNode, "sortDatesAutomatically", cbSortujDaty.Checked ? "yes" : "no");
					xmlSerializer.CreateAttribute(datesNode, "lastMonthDaysOnly", cbNaOstatnieDni.Checked ? "yes" : "no");

					foreach (DataFormularza df in UtworzListeDat())
						datesNode.AppendChild(xmlSerializer.CreateNode(datesNode, "Date", df));
					
					xmlSerializer.AppendChild(datesNode);

					xmlSerializer.Save(sfdZapisz.FileName);
				}
			}
			catch (Exception ex)
			{
				Log.Add(GetType(), LogObjects.Kategoria.Error, MenadzerJezykow.Instance.GetMsg(this, "BladZapisuListyDat"), ex);
				Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "BladZapisuListyDat"), ex);
			}
		}
	}
}
