/*
 * Dialog that lists the configured data servers the licence allows and lets the user pick one. The
 * constructor fills the combo box, preselects the configured default server or the only entry, and
 * logs any error instead of throwing. The caller reads SerwerDanych after the dialog returns OK.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

using Licencja;
using Lib;
using Lib.LogObjects;

using MireMex.Kontrolki;
using MireMex.Managers;
using MireMex.Model;
using MireMex.Model.Serwery;

namespace MireMex.Dialogs
{
	public partial class WyborSwiataZmiennych : Form
	{
		public ISerwerDanych SerwerDanych
		{
			get { return (ISerwerDanych) cbSerwer.SelectedItem; }
		}

		public WyborSwiataZmiennych()
		{
			InitializeComponent();

			MenadzerJezykow.Instance.ApplyForForm(this);

			try
			{
				// MS Access and MS SQL servers are skipped unless the licence enables that kind;
				// other server types are always added.
				foreach (ISerwerDanych serwerDanych in MenadzerKonfiguracji.Instance.ListaSerwerowDanych.Values)
				{
					if (serwerDanych is SerwerDanychMsAccess && !MenadzerLicencji.Instance.Licencja.FeatureDodajPrzegladajSerweryDanychMsAccess)
						continue;
					else if ((serwerDanych is SerwerDanychMsSQL) && !MenadzerLicencji.Instance.Licencja.FeatureDodajPrzegladajSerweryDanychMsSQL)
						continue;

					cbSerwer.Items.Add(serwerDanych);
				}

				if (cbSerwer.Items.Count > 0)
				{
					if (MenadzerKonfiguracji.Instance.Consts.DomyslnySerwerDanych == null)
						cbSerwer.SelectedIndex = -1;
					else
					{
						foreach (object serwer in cbSerwer.Items)
						{
							ISerwerDanych serwerDanych = (ISerwerDanych) serwer;

							// The server name is lower-cased before comparing with the stored
							// default name.
							if (serwerDanych.NazwaSerwera.ToLower() == MenadzerKonfiguracji.Instance.Consts.DomyslnySerwerDanych)
							{
								cbSerwer.SelectedIndex = cbSerwer.Items.IndexOf(serwerDanych);
								break;
							}
						}
					}

					// With no default matched and exactly one entry, that entry is selected.
					if (cbSerwer.SelectedIndex == -1 && cbSerwer.Items.Count == 1)
						cbSerwer.SelectedIndex = 0;
				}
			}
			catch (Exception ex)
			{
				Log.Add(this.GetType(), Kategoria.Blad, MenadzerJezykow.Instance.GetMsg(this, "BladInicjowaniaOkna"), ex);
			}
		}

		private Bitmap cbSerwer_GetItemIcon(int index)
		{
			if (cbSerwer.Items[index] is SerwerDanychMsSQL)
				return Properties.Resources.serwer_mssql;
			else if (cbSerwer.Items[index] is SerwerDanychMsAccess)
				return Properties.Resources.serwer_access;
			else
				return null;
		}

		private void bWybierz_Click(object sender, EventArgs e)
		{
			// Without a selection the dialog stays open, since SerwerDanych would be null.
			if (cbSerwer.SelectedItem == null)
				return;

			DialogResult = DialogResult.OK;
			Close();
		}

		private void bAnuluj_Click(object sender, EventArgs e)
		{
			Close();
		}
	}
}
