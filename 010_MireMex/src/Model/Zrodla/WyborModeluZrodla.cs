/*
 * A modal dialog in which the user picks a data server and then a model stored on it, and gets
 * back that model's source with an optional FK language setting. The constructor fills the server
 * combo with configured servers, skipping MS Access and MS SQL servers the licence does not allow.
 * It then preselects the configured default server, or the only one, and loads its models.
 * Changing the server reloads the model list, and selecting a model updates the buttons, the
 * description label and the layout. Confirming asks CzyDodanieZrodlaMozliwe subscribers, checks
 * cube licence features and closes with OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using MireMex.Model.Serwery;
using Serwery;
using Lib;
using MireMex.Managers;
using Licencja;

namespace MireMex.Model.Zrodla {
	using ISerwerDanych = MireMex.Model.Serwery.ISerwerDanych;
	using SerwerDanychMsAccess = MireMex.Model.Serwery.SerwerDanychMsAccess;
	using SerwerDanychMsSQL = MireMex.Model.Serwery.SerwerDanychMsSQL;
	using SerwerKostekAnalysisServices = MireMex.Model.Serwery.SerwerKostekAnalysisServices;
	using SerwerKostekLocalCube = MireMex.Model.Serwery.SerwerKostekLocalCube;
	public class WyborModeluZrodla : Form {
		/// <summary>
		/// Each read writes the FK language into the stored source, and index 0 is written when the
		/// checkbox is unchecked. The combo index is cast straight to the enum, so the item order
		/// added in the constructor must match WersjaJezykowaZrodlaFK. zrodloModel stays null until
		/// a default model is found or a model is confirmed, so read this only after an OK result.
		/// </summary>
		public ZrodloModel ZrodloModel { 
			get { 
				zrodloModel.WersjaJezykowaZrodlaFK = (WersjaJezykowaZrodlaFK)(cbZrodloFK.Checked ? cbJezykZrodlaFK.SelectedIndex : 0);
				return zrodloModel;
			} 
		}
		
		/// <summary>
		/// Lets the caller veto the chosen source, and a false result leaves the dialog open with
		/// no message. With several subscribers, only the last handler's return value counts.
		/// </summary>
		public delegate bool CzyDodanieZrodlaMozliweDelegate(IZrodlo Zrodlo);
		public event CzyDodanieZrodlaMozliweDelegate CzyDodanieZrodlaMozliwe;

		private ZrodloModel zrodloModel = null;

		private System.ComponentModel.IContainer components = null;
		private GroupBox groupBox1;
		private Label lSerwer;
		private MireMex.Kontrolki.SmartComboBox cbSerwer;
		private Panel pnlButtons;
		private Button bAnuluj;
		private Button bWybierz;
		private Label lListaModeli;
		private System.Windows.Forms.ListBox lbListaModeli;
		private Label lbOpisModelu;
		private ComboBox cbJezykZrodlaFK;
		private CheckBox cbZrodloFK;

		public WyborModeluZrodla() {
			InitializeComponent();
			Lib.MenadzerJezykow.Instance.ApplyForForm(this);
			cbJezykZrodlaFK.Items.Clear();
			cbJezykZrodlaFK.Items.Add(Lib.MenadzerJezykow.Instance.GetMsg(this, "JezykZrodlaFKDomyslna"));
			cbJezykZrodlaFK.Items.Add(Lib.MenadzerJezykow.Instance.GetMsg(this, "JezykZrodlaFKPolski"));
			cbJezykZrodlaFK.Items.Add(Lib.MenadzerJezykow.Instance.GetMsg(this, "JezykZrodlaFKNiemiecki"));
			cbJezykZrodlaFK.Items.Add(Lib.MenadzerJezykow.Instance.GetMsg(this, "JezykZrodlaFKAngielski"));
			cbJezykZrodlaFK.SelectedIndex = 0;

			zrodloModel = null;
			try {
				ISerwerDanych sd;
				foreach(ISerwerDanych SerwerDanych in MenadzerKonfiguracji.Instance.ListaSerwerowDanych.Values) {
					sd = SerwerDanych;
					// Servers whose type the licence does not enable are never offered.
					if(sd is SerwerDanychMsAccess && !MenadzerLicencji.Instance.Licencja.FeatureDodajPrzegladajSerweryDanychMsAccess) continue;
					if(sd is SerwerDanychMsSQL && !MenadzerLicencji.Instance.Licencja.FeatureDodajPrzegladajSerweryDanychMsSQL) continue;
					cbSerwer.Items.Add(sd); 
				}
				if(cbSerwer.Items.Count > 0) {
					if(MenadzerKonfiguracji.Instance.Consts.DomyslnySerwerDanych == null) cbSerwer.SelectedIndex = -1;
					else {
						foreach(ISerwerDanych SerwerDanych in cbSerwer.Items) {
							sd = SerwerDanych;
							// The server name is lowered but the configured default is not, so a
							// match needs the default stored in lower case.
							if (SerwerDanych.NazwaSerwera.ToLower() == MenadzerKonfiguracji.Instance.Consts.DomyslnySerwerDanych) {
								cbSerwer.SelectedIndex = cbSerwer.Items.IndexOf(SerwerDanych);
								break;
							}
						}
					}
					// A single available server is selected automatically when no default matched.
					if (cbSerwer.SelectedIndex == -1 && cbSerwer.Items.Count == 1) cbSerwer.SelectedIndex = 0;
					// Setting SelectedIndex above already raises cbSerwer_SelectedIndexChanged,
					// and this call also loads the list when no selection changed.
					OdswiezListeModeli();
				}
			} catch (Exception e) {
				// A failure here is logged, and the dialog still opens with whatever was filled
				// in.
				Log.Add(GetType(), Lib.LogObjects.Kategoria.Error, Lib.MenadzerJezykow.Instance.GetMsg(this, "BladInicjowaniaOkna"), e);
			}
		}

		/// <summary>
		/// Rebuilds the model list for the selected server and preselects the configured default
		/// model only when both its server and identifier match. It then resolves that model's
		/// source at once, so ZrodloModel has a value even without a click on the confirm button.
		/// </summary>
		private void OdswiezListeModeli() {
			lbListaModeli.Items.Clear();
			if (cbSerwer.SelectedIndex > -1 && cbSerwer.SelectedItem != null) {
				List<ModelInfo> ListaModeli = MenadzerModelu.Instance.PobierzListeModeli((ISerwerDanych)cbSerwer.SelectedItem, true, true);
				if (ListaModeli != null) lbListaModeli.Items.AddRange(ListaModeli.ToArray());
				if (lbListaModeli.Items.Count > 0) {
					if (MenadzerKonfiguracji.Instance.Consts.DomyslnyModel == null) lbListaModeli.SelectedIndex = -1;
					else {
						foreach (ModelInfo MI in lbListaModeli.Items) if (MI.SerwerDanych.Porownaj(MenadzerKonfiguracji.Instance.Consts.DomyslnyModel.SerwerDanych) && MI.Identyfikator == MenadzerKonfiguracji.Instance.Consts.DomyslnyModel.Identyfikator) {
								lbListaModeli.SelectedIndex = lbListaModeli.Items.IndexOf(MI);
								break;
							}
						if (lbListaModeli.SelectedItem != null) {
							Model Model = MenadzerModelu.Instance.PobierzModel((ISerwerDanych)cbSerwer.SelectedItem, ((ModelInfo)lbListaModeli.SelectedItem).Identyfikator);
							zrodloModel = Model.GetZrodlo();
						}
					}
				}
			}
		}

		/// <summary>
		/// Sizes the layout around the description. With a client height of 360 and a description
		/// measured at 26, the label is 30 and the panel is 80, so its top is 280 and the list
		/// height is 280 - 75 - 17 - 12 = 176. Without a description the panel is 50 and the list
		/// height is 206.
		/// </summary>
		private void UstalAktywnoscKontrolek() {
			ModelInfo MI = (ModelInfo)lbListaModeli.SelectedItem;
			lbListaModeli.Enabled = !(cbSerwer.SelectedIndex == -1);
			bWybierz.Enabled = (cbSerwer.SelectedIndex != -1 && lbListaModeli.SelectedIndex != -1);
			lbOpisModelu.Text = MI != null ? MI.OpisUzytkownika : "";
			if (lbOpisModelu.Text != "") {
				lbOpisModelu.Visible = true;
				Graphics g = lbOpisModelu.CreateGraphics();
				SizeF size = g.MeasureString(lbOpisModelu.Text, lbOpisModelu.Font, lbOpisModelu.Width);
				lbOpisModelu.Height = Conv.ToInt32(Math.Round(size.Height)) + 4;
				pnlButtons.Height = 50 + lbOpisModelu.Height;
				lbListaModeli.Height = pnlButtons.Top - lbListaModeli.Top - cbZrodloFK.Height - 12;
			}
			else {
				lbOpisModelu.Visible = false;
				pnlButtons.Height = 50;
				lbListaModeli.Height = pnlButtons.Top - lbListaModeli.Top - cbZrodloFK.Height - 12;
			}
		}

		private void cbSerwer_SelectedIndexChanged(object sender, EventArgs e) {
			Cursor.Current = Cursors.WaitCursor;
			OdswiezListeModeli();
			Cursor.Current = Cursors.Default;
			UstalAktywnoscKontrolek();
		}

		private Bitmap cbSerwer_GetItemIcon(int index) {
			if (cbSerwer.Items[index] is SerwerDanychMsSQL) return Properties.Resources.serwer_mssql;
			else if (cbSerwer.Items[index] is SerwerDanychMsAccess) return Properties.Resources.serwer_access;
			else return null;
		}

		/// <summary>
		/// The source is resolved before the veto and the licence checks, so zrodloModel changes
		/// even when the dialog stays open.
		/// </summary>
		private void bWybierz_Click(object sender, EventArgs e) {
			if (cbSerwer.SelectedItem == null || lbListaModeli.SelectedItem == null) return;
			Model model = MenadzerModelu.Instance.PobierzModel((ISerwerDanych)cbSerwer.SelectedItem, ((ModelInfo)lbListaModeli.SelectedItem).Identyfikator);
			zrodloModel = model.GetZrodlo();
			if(CzyDodanieZrodlaMozliwe != null && !CzyDodanieZrodlaMozliwe(zrodloModel)) return;
			if (model.KostkaOLAP != null) {
				// A cube model is refused when the licence lacks the feature for its cube server
				// type.
				if (model.KostkaOLAP.SerwerKostek is SerwerKostekLocalCube && !MenadzerLicencji.Instance.Licencja.FeatureZrodlaKostekLocalCube) {
					Komunikaty.ShowWarning(Lib.MenadzerJezykow.Instance.GetMsg(this, "BrakUprawnienLokalnych"));
					return;
				}
				else if (model.KostkaOLAP.SerwerKostek is SerwerKostekAnalysisServices && !MenadzerLicencji.Instance.Licencja.FeatureZrodlaKostekAnalysisServices) {
					Komunikaty.ShowWarning(Lib.MenadzerJezykow.Instance.GetMsg(this, "BrakUprawnienAS"));
					return;
				}
			}
			// DialogResult is set before Close so the caller sees OK, while the cancel button
			// carries DialogResult.Cancel.
			DialogResult = DialogResult.OK;
			Close();
		}

		private void bAnuluj_Click(object sender, EventArgs e) {
			Close();
		}

		private void lbListaModeli_SelectedIndexChanged(object sender, EventArgs e) {
			UstalAktywnoscKontrolek();
		}

		private void lbListaModeli_DrawItem(object sender, DrawItemEventArgs e) {
			// The list raises DrawItem with index -1 when it has nothing to draw.
			if (e.Index == -1) return;
			ModelInfo mi = (ModelInfo)lbListaModeli.Items[e.Index];
			Image modelIcon;
			// The icon depends on two flags: published or temporary, and cube or plain.
			if (mi.Opublikowany)
				if (mi.KostkaOLAP)
					modelIcon = Properties.Resources.model_kostka;
				else
					modelIcon = Properties.Resources.model;
			else
				if (mi.KostkaOLAP)
					modelIcon = Properties.Resources.model_tymczasowy_kostka;
				else
					modelIcon = Properties.Resources.model_tymczasowy;

			// White text keeps the name readable on the selection highlight that DrawBackground
			// paints.
			Brush modelBrush = ((e.State & DrawItemState.Selected) == DrawItemState.Selected) ? System.Drawing.Brushes.White : System.Drawing.Brushes.Black;

			e.DrawBackground();
			e.Graphics.DrawImageUnscaled(modelIcon, e.Bounds.Left + 2, e.Bounds.Top + 1);
			e.Graphics.DrawString(mi.Nazwa, e.Font, modelBrush, e.Bounds.Left + 18, e.Bounds.Top + 3);
		}

		private void lbListaModeli_DoubleClick(object sender, EventArgs e) {
			// A double click goes through the same veto and licence checks as the button.
			bWybierz_Click(bWybierz, new EventArgs());
		}

		private void cbZrodloFK_CheckedChanged(object sender, EventArgs e) {
			// The language combo is shown and enabled only while the FK option is checked.
			cbJezykZrodlaFK.Enabled = cbJezykZrodlaFK.Visible =  (bool)cbZrodloFK.Checked;
		}

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The model list is owner-drawn, so it shows items only through lbListaModeli_DrawItem.
		/// AcceptButton sends Enter to bWybierz_Click.
		/// </summary>
		private void InitializeComponent() {
			ComponentResourceManager resources = new ComponentResourceManager(typeof(WyborModeluZrodla));
			groupBox1 = new GroupBox();
			lSerwer = new Label();
			pnlButtons = new Panel();
			lbOpisModelu = new Label();
			bAnuluj = new Button();
			bWybierz = new Button();
			lListaModeli = new Label();
			lbListaModeli = new System.Windows.Forms.ListBox();
			cbJezykZrodlaFK = new ComboBox();
			cbZrodloFK = new CheckBox();
			cbSerwer = new MireMex.Kontrolki.SmartComboBox();
			groupBox1.SuspendLayout();
			pnlButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			groupBox1.Controls.Add(lSerwer);
			groupBox1.Controls.Add(cbSerwer);
			groupBox1.Location = new Point(12, 6);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new Size(413, 44);
			groupBox1.TabIndex = 0;
			groupBox1.TabStop = false;
			// 
			// lSerwer
			// 
			lSerwer.AutoSize = true;
			lSerwer.Location = new Point(6, 17);
			lSerwer.Name = "lSerwer";
			lSerwer.Size = new Size(43, 13);
			lSerwer.TabIndex = 1;
			lSerwer.Text = "Serwer:";
			// 
			// pnlButtons
			// 
			pnlButtons.BackColor = SystemColors.Control;
			pnlButtons.Controls.Add(lbOpisModelu);
			pnlButtons.Controls.Add(bAnuluj);
			pnlButtons.Controls.Add(bWybierz);
			pnlButtons.Dock = DockStyle.Bottom;
			pnlButtons.Location = new Point(0, 310);
			pnlButtons.Name = "pnlButtons";
			pnlButtons.Size = new Size(437, 50);
			pnlButtons.TabIndex = 2;
			// 
			// lbOpisModelu
			// 
			lbOpisModelu.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			lbOpisModelu.BackColor = SystemColors.Info;
			lbOpisModelu.BorderStyle = BorderStyle.FixedSingle;
			lbOpisModelu.Location = new Point(3, 0);
			lbOpisModelu.Name = "lbOpisModelu";
			lbOpisModelu.Size = new Size(431, 5);
			lbOpisModelu.TabIndex = 42;
			// 
			// bAnuluj
			// 
			bAnuluj.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			bAnuluj.BackgroundImage = Properties.Resources.cancel;
			bAnuluj.BackgroundImageLayout = ImageLayout.None;
			bAnuluj.DialogResult = DialogResult.Cancel;
			bAnuluj.Location = new Point(325, 12);
			bAnuluj.Name = "bAnuluj";
			bAnuluj.Padding = new Padding(8, 0, 0, 0);
			bAnuluj.Size = new Size(100, 26);
			bAnuluj.TabIndex = 0;
			bAnuluj.Text = "Anuluj";
			bAnuluj.UseVisualStyleBackColor = false;
			bAnuluj.Click += new EventHandler(bAnuluj_Click);
			// 
			// bWybierz
			// 
			bWybierz.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			bWybierz.BackColor = SystemColors.Control;
			bWybierz.BackgroundImage = Properties.Resources.accept;
			bWybierz.BackgroundImageLayout = ImageLayout.None;
			bWybierz.Enabled = false;
			bWybierz.Location = new Point(219, 12);
			bWybierz.Name = "bWybierz";
			bWybierz.Padding = new Padding(8, 0, 0, 0);
			bWybierz.Size = new Size(100, 26);
			bWybierz.TabIndex = 1;
			bWybierz.Text = "Dodaj";
			bWybierz.UseVisualStyleBackColor = false;
			bWybierz.Click += new EventHandler(bWybierz_Click);
			// 
			// lListaModeli
			// 
			lListaModeli.AutoSize = true;
			lListaModeli.Location = new Point(9, 56);
			lListaModeli.Name = "lListaModeli";
			lListaModeli.Size = new Size(62, 13);
			lListaModeli.TabIndex = 23;
			lListaModeli.Text = "Lista modeli";
			// 
			// lbListaModeli
			// 
			lbListaModeli.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			lbListaModeli.DrawMode = DrawMode.OwnerDrawFixed;
			lbListaModeli.Enabled = false;
			lbListaModeli.FormattingEnabled = true;
			lbListaModeli.IntegralHeight = false;
			lbListaModeli.ItemHeight = 18;
			lbListaModeli.Location = new Point(12, 75);
			lbListaModeli.Name = "lbListaModeli";
			lbListaModeli.Size = new Size(413, 202);
			lbListaModeli.TabIndex = 1;
			lbListaModeli.DrawItem += new DrawItemEventHandler(lbListaModeli_DrawItem);
			lbListaModeli.SelectedIndexChanged += new EventHandler(lbListaModeli_SelectedIndexChanged);
			lbListaModeli.DoubleClick += new EventHandler(lbListaModeli_DoubleClick);
			// 
			// cbJezykZrodlaFK
			// 
			cbJezykZrodlaFK.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			cbJezykZrodlaFK.DropDownStyle = ComboBoxStyle.DropDownList;
			cbJezykZrodlaFK.Enabled = false;
			cbJezykZrodlaFK.FormattingEnabled = true;
			cbJezykZrodlaFK.Location = new Point(123, 283);
			cbJezykZrodlaFK.Name = "cbJezykZrodlaFK";
			cbJezykZrodlaFK.Size = new Size(302, 21);
			cbJezykZrodlaFK.TabIndex = 25;
			cbJezykZrodlaFK.Visible = false;
			// 
			// cbZrodloFK
			// 
			cbZrodloFK.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			cbZrodloFK.AutoSize = true;
			cbZrodloFK.Location = new Point(12, 285);
			cbZrodloFK.Name = "cbZrodloFK";
			cbZrodloFK.Size = new Size(77, 17);
			cbZrodloFK.TabIndex = 24;
			cbZrodloFK.Text = "Źródło FK:";
			cbZrodloFK.UseVisualStyleBackColor = true;
			cbZrodloFK.CheckedChanged += new EventHandler(cbZrodloFK_CheckedChanged);
			// 
			// cbSerwer
			// 
			cbSerwer.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			cbSerwer.DrawMode = DrawMode.OwnerDrawVariable;
			cbSerwer.DropDownHeight = 100;
			cbSerwer.DropDownStyle = ComboBoxStyle.DropDownList;
			cbSerwer.Font = new Font("Microsoft Sans Serif", 10.25f);
			cbSerwer.FormattingEnabled = true;
			cbSerwer.IntegralHeight = false;
			cbSerwer.Location = new Point(55, 13);
			cbSerwer.Name = "cbSerwer";
			cbSerwer.Size = new Size(352, 24);
			cbSerwer.TabIndex = 0;
			cbSerwer.GetItemIcon += new MireMex.Kontrolki.SmartComboBox.OnGetItemIcon(cbSerwer_GetItemIcon);
			cbSerwer.SelectedIndexChanged += new EventHandler(cbSerwer_SelectedIndexChanged);
			// 
			// WyborModeluZrodla
			// 
			AcceptButton = bWybierz;
			this.AutoScaleDimensions = new SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = SystemColors.Window;
			CancelButton = bAnuluj;
			this.ClientSize = new Size(437, 360);
			this.Controls.Add(cbJezykZrodlaFK);
			this.Controls.Add(cbZrodloFK);
			this.Controls.Add(groupBox1);
			this.Controls.Add(pnlButtons);
			this.Controls.Add(lListaModeli);
			this.Controls.Add(lbListaModeli);
			Icon = (Icon)resources.GetObject("$this.Icon");
			this.MinimumSize = new Size(375, 287);
			this.Name = "WyborModeluZrodla";
			StartPosition = FormStartPosition.CenterParent;
			this.Text = "Wybór modelu";
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			pnlButtons.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
