/*
 * Shows a dialog for entering a name and description for a cube being published, plus a
 * pivot-table configurator filled with that cube's measures, dimensions, hierarchies and levels.
 * The constructor connects through the source's cube server, reads the structure, and then
 * disconnects in every case, so the configurator is filled only once, when the dialog opens.
 * Polacz must run before ZaladujZdalny because the loader reads the connection stored in
 * polaczenie. The name and description are handed back HTML-escaped.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using MireMex.Dialogs;
using Microsoft.AnalysisServices.AdomdClient;

namespace MireMex.Dialogs
{
	public class OpisPublikowanejKostki : Form
	{
		public static readonly Lib.IManagerJezykow Lang = Lib.MenadzerJezykow.ForDialog(typeof(OpisPublikowanejKostki));

		/// <summary>
		/// Set by PolaczZdalnie and read by ZaladujZdalny; Rozlacz closes it and sets it back to
		/// null.
		/// </summary>
		AdomdConnection polaczenie = null;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button bZatwierdz;
		private System.Windows.Forms.Button bAnuluj;
		private System.Windows.Forms.Label lNazwaKostki;
		private System.Windows.Forms.Label lOpisKostki;
		private System.Windows.Forms.TextBox tbNazwaKostki;
		private System.Windows.Forms.TextBox tbOpisKostki;
		private System.Windows.Forms.ImageList ilTreeView;
		private MireMex.Kontrolki.szKonfiguratorTabeliPrzestawnej tpProjektTabeli;
		private System.ComponentModel.IContainer components = null;

		public string NazwaKostki { get { return SafeHTML(tbNazwaKostki.Text); } }
		public string OpisKostki { get { return SafeHTML(tbOpisKostki.Text); } }

		public Kontrolki.szKonfiguratorTabeliPrzestawnej TabelaPrzestawna
		{
			get { return tpProjektTabeli; }
		}

		public OpisPublikowanejKostki(Model.Zrodla.IZrodlo _zrodlo, string _nazwaKostki, string _opisKostki)
		{
			InitializeComponent();
			tpProjektTabeli.Inicjuj();
			tpProjektTabeli.OkreslWartosciFiltrow = false;

			tbNazwaKostki.Text = _nazwaKostki;
			tbOpisKostki.Text = _opisKostki;

			// A failure to connect or read the structure is shown to the user instead of being
			// thrown, so the dialog still opens with whatever was loaded before the error.
			try
			{
				Polacz(_zrodlo);
				ZaladujZdalny(_zrodlo);
			}
			catch (Exception e)
			{
				Lib.Komunikaty.ShowError("Wystąpił błąd podczas odczytywania struktury kostki", e);
			}
			finally
			{
				Rozlacz();
			}
		}

		public void Polacz(Model.Zrodla.IZrodlo _zrodlo)
		{
			PolaczZdalnie(_zrodlo);
		}

		private void PolaczZdalnie(Model.Zrodla.IZrodlo _zrodlo)
		{
			Serwery.ISerwerKostek serwer = BuforStruktury.BuforStruktury.PobierzSerwerZeZrodla(_zrodlo);

			if (serwer == null) throw new Exception(Lang.GetMsg("ZrodloDlaKostkiJestNieprawidlowegoTypu"));

			serwer.Polacz(_zrodlo.Katalog, true);

			// The connection is kept only after the server reports it is connected, so the loader
			// never sees a half-opened connection.
			if (!serwer.Polaczony()) throw new Exception(Lang.GetMsg("NieUdaloSiePolaczycZSerwerem", serwer.NazwaSerwera));

			polaczenie = serwer.Connection;
		}

		private void ZaladujZdalny(Model.Zrodla.IZrodlo _zrodlo)
		{
			Serwery.ISerwerKostek serwer = null;
			serwer = BuforStruktury.BuforStruktury.PobierzSerwerZeZrodla(_zrodlo);

			if (serwer == null) throw new Exception(Lang.GetMsg("NieprawidloweZrodloDanychDlaKostki"));
			if (string.IsNullOrEmpty(_zrodlo.ObiektDanych)) throw new Exception(Lang.GetMsg("ZrodloDanychNieMaPodanejNazwyKostki"));

			// The match ignores case and surrounding spaces in the source name, so " Sales "
			// matches a cube named "sales"; cubes whose names start with "$" are skipped.
			string cubeName = _zrodlo.ObiektDanych.Trim().ToLower();

			foreach (CubeDef cube in polaczenie.Cubes)
			{
				if (cube.Name.ToLower() != cubeName || cube.Name.StartsWith("$")) continue;

				foreach (Measure measure in cube.Measures)
					tpProjektTabeli.DodajMiare(measure.Name);
				
				foreach (Microsoft.AnalysisServices.AdomdClient.Dimension dim in cube.Dimensions)
				{
					Kontrolki.szKonfiguratorTabeliPrzestawnej.TypedTreeNode dimNode = tpProjektTabeli.DodajWymiar(dim.Name);
					foreach (Hierarchy hierarchy in dim.Hierarchies)
					{
						if (hierarchy.UniqueName.ToLower() == "measures") continue;
						int liczba_hierarchii = 0;
						// Counts the levels other than "(All)"; for example, (All), Year, Month
						// gives 2.
						foreach (Level ahier in hierarchy.Levels)
						{
							if (ahier.Name == "(All)") continue;
							liczba_hierarchii++;
						}
						
						// With two or more levels, or none, a hierarchy node is created and its
						// levels go under it; with exactly one, as in (All), Color, the level is
						// added directly under the dimension node.
						if (liczba_hierarchii != 1)
						{
							Kontrolki.szKonfiguratorTabeliPrzestawnej.TypedTreeNode hierNode = tpProjektTabeli.DodajHierarchie(dimNode, hierarchy.UniqueName);
							foreach (Level ahier in hierarchy.Levels)
							{
								if (ahier.Name.ToLower() == "(all)") continue;
								tpProjektTabeli.DodajAtrybut(hierNode, ahier.Name);
							}
						}
						else
						{
							foreach (Level ahier in hierarchy.Levels)
							{
								if (ahier.Name.ToLower() == "(all)") continue;
								tpProjektTabeli.DodajAtrybut(dimNode, ahier.Name);
							}
						}
					}
				}
			}
		}

		private void Rozlacz()
		{
			try
			{
				// Close and Revert are both skipped when there is no connection, and any exception
				// from them is swallowed so the constructor's finally block cannot throw.
				if (polaczenie != null)
				{
					polaczenie.Close();
					Lib.Tozsamosci.Instance.Revert();
				}
			}
			catch
			{
			}

			polaczenie = null;
		}

		private string SafeHTML(string text)
		{
			// Null becomes an empty string; "a<b>" becomes "a&lt;b&gt;".
			return text == null ? "" : text.Replace("<", "&lt;").Replace(">", "&gt;");
		}

		private void bZatwierdz_Click(object sender, EventArgs e)
		{
			// Only the confirm button needs a handler, because the cancel button already returns
			// Cancel through its DialogResult property set in InitializeComponent.
			DialogResult = DialogResult.OK;
			Close();
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OpisPublikowanejKostki));
			this.panel1 = new System.Windows.Forms.Panel();
			this.bAnuluj = new System.Windows.Forms.Button();
			this.bZatwierdz = new System.Windows.Forms.Button();
			this.lNazwaKostki = new System.Windows.Forms.Label();
			this.lOpisKostki = new System.Windows.Forms.Label();
			this.tbNazwaKostki = new System.Windows.Forms.TextBox();
			this.tbOpisKostki = new System.Windows.Forms.TextBox();
			this.ilTreeView = new System.Windows.Forms.ImageList(this.components);
			this.tpProjektTabeli = new MireMex.Kontrolki.szKonfiguratorTabeliPrzestawnej();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.SystemColors.Control;
			this.panel1.Controls.Add(this.bAnuluj);
			this.panel1.Controls.Add(this.bZatwierdz);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 484);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(476, 50);
			this.panel1.TabIndex = 2;
			// 
			// bAnuluj
			// 
			this.bAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bAnuluj.BackgroundImage = global::MireMex.Properties.Resources.cancel;
			this.bAnuluj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.bAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bAnuluj.Location = new System.Drawing.Point(258, 12);
			this.bAnuluj.Name = "bAnuluj";
			this.bAnuluj.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
			this.bAnuluj.Size = new System.Drawing.Size(100, 26);
			this.bAnuluj.TabIndex = 1;
			this.bAnuluj.Text = "Anuluj";
			this.bAnuluj.UseVisualStyleBackColor = true;
			// 
			// bZatwierdz
			// 
			this.bZatwierdz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bZatwierdz.BackgroundImage = global::MireMex.Properties.Resources.accept;
			this.bZatwierdz.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.bZatwierdz.Location = new System.Drawing.Point(364, 12);
			this.bZatwierdz.Name = "bZatwierdz";
			this.bZatwierdz.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
			this.bZatwierdz.Size = new System.Drawing.Size(100, 26);
			this.bZatwierdz.TabIndex = 0;
			this.bZatwierdz.Text = "Zatwierdź";
			this.bZatwierdz.UseVisualStyleBackColor = true;
			this.bZatwierdz.Click += new System.EventHandler(this.bZatwierdz_Click);
			// 
			// lNazwaKostki
			// 
			this.lNazwaKostki.AutoSize = true;
			this.lNazwaKostki.Location = new System.Drawing.Point(12, 9);
			this.lNazwaKostki.Name = "lNazwaKostki";
			this.lNazwaKostki.Size = new System.Drawing.Size(74, 13);
			this.lNazwaKostki.TabIndex = 3;
			this.lNazwaKostki.Text = "Nazwa kostki:";
			// 
			// lOpisKostki
			// 
			this.lOpisKostki.AutoSize = true;
			this.lOpisKostki.Location = new System.Drawing.Point(12, 48);
			this.lOpisKostki.Name = "lOpisKostki";
			this.lOpisKostki.Size = new System.Drawing.Size(62, 13);
			this.lOpisKostki.TabIndex = 4;
			this.lOpisKostki.Text = "Opis kostki:";
			// 
			// tbNazwaKostki
			// 
			this.tbNazwaKostki.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbNazwaKostki.Location = new System.Drawing.Point(12, 25);
			this.tbNazwaKostki.Name = "tbNazwaKostki";
			this.tbNazwaKostki.Size = new System.Drawing.Size(452, 20);
			this.tbNazwaKostki.TabIndex = 5;
			// 
			// tbOpisKostki
			// 
			this.tbOpisKostki.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbOpisKostki.Location = new System.Drawing.Point(12, 64);
			this.tbOpisKostki.Multiline = true;
			this.tbOpisKostki.Name = "tbOpisKostki";
			this.tbOpisKostki.Size = new System.Drawing.Size(452, 133);
			this.tbOpisKostki.TabIndex = 6;
			// 
			// ilTreeView
			// 
			this.ilTreeView.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilTreeView.ImageStream")));
			this.ilTreeView.TransparentColor = System.Drawing.Color.Transparent;
			this.ilTreeView.Images.SetKeyName(0, "check_box_hidden.gif");
			this.ilTreeView.Images.SetKeyName(1, "check_box_unchecked.gif");
			this.ilTreeView.Images.SetKeyName(2, "check_box_checked.gif");
			// 
			// tpProjektTabeli
			// 
			this.tpProjektTabeli.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tpProjektTabeli.Location = new System.Drawing.Point(12, 203);
			this.tpProjektTabeli.Name = "tpProjektTabeli";
			this.tpProjektTabeli.OkreslWartosciFiltrow = false;
			this.tpProjektTabeli.PilnujHierarchii = false;
			this.tpProjektTabeli.Size = new System.Drawing.Size(452, 275);
			this.tpProjektTabeli.TabIndex = 7;
			// 
			// OpisPublikowanejKostki
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(476, 534);
			this.Controls.Add(this.tpProjektTabeli);
			this.Controls.Add(this.tbOpisKostki);
			this.Controls.Add(this.tbNazwaKostki);
			this.Controls.Add(this.lOpisKostki);
			this.Controls.Add(this.lNazwaKostki);
			this.Controls.Add(this.panel1);
			this.Name = "OpisPublikowanejKostki";
			this.Text = "Wprowadź opis dla publikowanej kostki";
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
