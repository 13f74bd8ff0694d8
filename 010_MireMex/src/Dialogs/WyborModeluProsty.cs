/*
 * A modal WinForms dialog where the user picks a data server and then one of its models, and the
 * loaded model is handed back through the Model property. The constructor fills the server combo
 * with the configured servers, skipping MS Access and MS SQL servers whose licence feature is off.
 * It then preselects the default server, or the only one, and loads that server's model list.
 * Changing the server reloads the list, and a change of model selection refreshes the description
 * and button states. The accept button, or a double-click on a model, loads the full model and
 * closes the dialog with OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Lib;
using LogObjects = Lib.LogObjects;
using Licencja;
using MireMex.Managers;
using MireMex.Model;
using MireMex.Model.Serwery;

namespace MireMex.Dialogs
{
    using ListBox = System.Windows.Forms.ListBox;
    public class WyborModeluProsty : Form
    {
        /// <summary>
        /// Stays null unless the accept handler runs with both a server and a model selected.
        /// </summary>
        private Model.Model _model;
        /// <summary>
        /// Passed as the last argument of every PobierzListeModeli call, so the first load and each
        /// reload after a server change use the same filter.
        /// </summary>
        private readonly Boolean _tylkoOpublikowane;

        private Button bAnuluj;
        private Label lListaModeli;
        private Button bOtworzModelDoProjektowania;
        private ListBox lbListaModeli;
        private Label lSerwer;
        private GroupBox groupBox1;
        private Panel pnlButtons;
        private Kontrolki.SmartComboBox cbSerwer;
        private Label lbOpisModelu;

        private IContainer components = null;

        public Model.Model Model
        {
            get { return _model; }
        }

        /// <summary>
        /// Setting this after construction replaces the label that the designer and the language
        /// manager put on the accept button.
        /// </summary>
        public string AcceptButtonText
        {
            get { return bOtworzModelDoProjektowania.Text; }
            set { bOtworzModelDoProjektowania.Text = value; }
        }

        #region Konstruktory

        public WyborModeluProsty(Boolean tylkoOpublikowane, Boolean tylkoWybor)
        {
            InitializeComponent();
            MenadzerJezykow.Instance.ApplyForForm(this);

            _tylkoOpublikowane = tylkoOpublikowane;

            _model = null;
            try
            {
                // A server type is listed only when its licence feature allows it; server types
                // other than these two are always added.
                foreach (ISerwerDanych serwerDanychGeneric in MenadzerKonfiguracji.Instance.ListaSerwerowDanych.Values)
                {
                    ISerwerDanych serwerDanych = serwerDanychGeneric;

                    if (serwerDanych is SerwerDanychMsAccess &&
                        !MenadzerLicencji.Instance.Licencja.FeatureDodajPrzegladajSerweryDanychMsAccess)
                        continue;
                    if (serwerDanych is SerwerDanychMsSQL &&
                        !MenadzerLicencji.Instance.Licencja.FeatureDodajPrzegladajSerweryDanychMsSQL)
                        continue;

                    cbSerwer.Items.Add(serwerDanych);
                }

                if (cbSerwer.Items.Count > 0)
                {
                    if (MenadzerKonfiguracji.Instance.Consts.DomyslnySerwerDanych == null)
                        cbSerwer.SelectedIndex = -1;
                    else
                    {
                        foreach (object item in cbSerwer.Items)
                        {
                            ISerwerDanych serwerDanych = (ISerwerDanych) item;
                            // The server name is lower-cased but the configured default is not, so
                            // a match needs the configured value to be lower-case. For example,
                            // "Prod" matches "prod" but never matches "Prod".
                            if (serwerDanych.NazwaSerwera.ToLower() ==
                                MenadzerKonfiguracji.Instance.Consts.DomyslnySerwerDanych)
                            {
                                cbSerwer.SelectedIndex = cbSerwer.Items.IndexOf(serwerDanych);
                                break;
                            }
                        }
                    }
                    // With no default match and exactly one server listed, that server is chosen.
                    if (cbSerwer.SelectedIndex == -1 && cbSerwer.Items.Count == 1)
                        cbSerwer.SelectedIndex = 0;

                    // Clearing first keeps entries already added by a selection handler from being
                    // listed twice.
                    lbListaModeli.Items.Clear();
                    if (cbSerwer.SelectedIndex > -1)
                    {
                        List<ModelInfo> listaModeli = MenadzerModelu.Instance.PobierzListeModeli(
                            (ISerwerDanych) cbSerwer.SelectedItem, false, _tylkoOpublikowane);
                        // A null result here just leaves the list empty; the change handler shows
                        // an error instead.
                        if (listaModeli != null)
                            lbListaModeli.Items.AddRange(listaModeli.ToArray());
                        if (lbListaModeli.Items.Count > 0)
                        {
                            // No model is preselected, so the accept button stays disabled until
                            // the user picks one.
                            lbListaModeli.SelectedIndex = -1;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure while filling the controls is only logged as a warning, and the
                // dialog still opens with whatever was added.
                Log.Add(GetType(), LogObjects.Kategoria.Ostrzezenie,
                    MenadzerJezykow.Instance.GetMsg(this, "BladInicjowaniaOkna"), e);
            }

            // Applied after loading and outside the try, so the width change happens even when
            // loading fails.
            if (tylkoWybor)
            {
                groupBox1.Width = 429;
                lbListaModeli.Width = 429;
            }
        }

        public WyborModeluProsty(Boolean tylkoOpublikowane) : this(tylkoOpublikowane, false)
        {
        }

        public WyborModeluProsty() : this(false, false)
        {
        }

        #endregion

        /// <summary>
        /// The list is enabled only when a server is chosen, and accept only when both a server and
        /// a model are chosen. A non-empty description is measured at the label's width, and the
        /// label height becomes that height plus 4. For example, a measured 27.6 becomes 28 + 4 =
        /// 32, which makes the panel 82 tall.
        /// </summary>
        private void UstalAktywnoscKontrolek()
        {
            ModelInfo modelInfo = (ModelInfo) lbListaModeli.SelectedItem;
            lbListaModeli.Enabled = cbSerwer.SelectedIndex != -1;
            bOtworzModelDoProjektowania.Enabled = cbSerwer.SelectedIndex != -1 &&
                                                  lbListaModeli.SelectedIndex != -1;
            lbOpisModelu.Text = (modelInfo != null) ? modelInfo.OpisUzytkownika : "";
            if (lbOpisModelu.Text != "")
            {
                lbOpisModelu.Visible = true;
                Graphics graph = lbOpisModelu.CreateGraphics();
                SizeF size = graph.MeasureString(lbOpisModelu.Text, lbOpisModelu.Font, lbOpisModelu.Width);
                lbOpisModelu.Height = Conv.ToInt32(Math.Round(size.Height)) + 4;
                // The panel is docked at the bottom, so its Top moves up as it grows; the list
                // height is computed after that so the list ends 6 px above the panel.
                pnlButtons.Height = 50 + lbOpisModelu.Height;
                lbListaModeli.Height = pnlButtons.Top - lbListaModeli.Top - 6;
            }
            else
            {
                lbOpisModelu.Visible = false;
                pnlButtons.Height = 50;
                lbListaModeli.Height = pnlButtons.Top - lbListaModeli.Top - 6;
            }
        }


        private void cbSerwer_SelectedIndexChanged(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            lbListaModeli.Items.Clear();
            if (cbSerwer.SelectedItem != null)
            {
                List<ModelInfo> listaModeli = MenadzerModelu.Instance.PobierzListeModeli(
                    (ISerwerDanych) cbSerwer.SelectedItem, false, _tylkoOpublikowane);
                // A null list is taken as a failed connection: an error is shown and accept is
                // disabled, while the list stays empty.
                if (listaModeli == null)
                {
                    Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "PolaczenieNieNawiazane"), null);
                    bOtworzModelDoProjektowania.Enabled = false;
                }
                else
                {
                    lbListaModeli.Items.AddRange(listaModeli.ToArray());
                    UstalAktywnoscKontrolek();
                }
            }

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Supplies the icon for each server entry through the SmartComboBox callback; other server
        /// types get no icon.
        /// </summary>
        private Bitmap cbSerwer_GetItemIcon(int index)
        {
            if (cbSerwer.Items[index] is SerwerDanychMsSQL)
                return Properties.Resources.serwer_mssql;
            if (cbSerwer.Items[index] is SerwerDanychMsAccess)
                return Properties.Resources.serwer_access;
            return null;
        }

        #region zdarzenia

        private void bOtworzModelDoProjektowania_Click(object sender, EventArgs e)
        {
            // Needed because a double-click can arrive when nothing is selected.
            if (cbSerwer.SelectedItem == null || lbListaModeli.SelectedItem == null) return;

            // The full model is fetched only here, using the Identyfikator of the chosen
            // ModelInfo.
            _model = MenadzerModelu.Instance.PobierzModel((ISerwerDanych) cbSerwer.SelectedItem,
                ((ModelInfo) lbListaModeli.SelectedItem).Identyfikator);

            DialogResult = DialogResult.OK;
            Close();
        }

        private void bAnuluj_Click(object sender, EventArgs e)
        {
            // Closing this way leaves _model null; the button also has DialogResult.Cancel, and as
            // CancelButton it answers Escape.
            Close();
        }

        private void lbListaModeli_SelectedIndexChanged(object sender, EventArgs e)
        {
            UstalAktywnoscKontrolek();
        }

        private void lbListaModeli_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Index -1 is drawn when the list has no items, so nothing is painted then.
            if (e.Index == -1) return;
            ModelInfo modelInfo = (ModelInfo) lbListaModeli.Items[e.Index];

            Image icon;
            // Published models get the normal icons and unpublished ones the temporary icons, each
            // with an OLAP-cube variant.
            if (modelInfo.Opublikowany)
                icon = modelInfo.KostkaOLAP
                        ? Properties.Resources.model_kostka
                        : Properties.Resources.model;
            else if (modelInfo.KostkaOLAP)
                icon = Properties.Resources.model_tymczasowy_kostka;
            else
                icon = Properties.Resources.model_tymczasowy;

            // White text stays readable on the highlighted background of a selected item.
            Brush brush = (e.State & DrawItemState.Selected) == DrawItemState.Selected ? Brushes.White : Brushes.Black;

            e.DrawBackground();
            e.Graphics.DrawImageUnscaled(icon, e.Bounds.Left + 2, e.Bounds.Top + 1);
            e.Graphics.DrawString(modelInfo.Nazwa, e.Font, brush, e.Bounds.Left + 18, e.Bounds.Top + 3);
        }

        private void lbListaModeli_DoubleClick(object sender, EventArgs e)
        {
            // Reuses the accept path, including its guard against missing selections.
            bOtworzModelDoProjektowania_Click(bOtworzModelDoProjektowania, new EventArgs());
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both the list and the accept button start disabled; UstalAktywnoscKontrolek enables them
        /// once a server and a model are chosen.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(WyborModeluProsty));
            bAnuluj = new Button();
            lListaModeli = new Label();
            bOtworzModelDoProjektowania = new Button();
            lbListaModeli = new ListBox();
            lSerwer = new Label();
            groupBox1 = new GroupBox();
            cbSerwer = new Kontrolki.SmartComboBox();
            pnlButtons = new Panel();
            lbOpisModelu = new Label();
            groupBox1.SuspendLayout();
            pnlButtons.SuspendLayout();
            SuspendLayout();
            // 
            // bAnuluj
            // 
            bAnuluj.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            bAnuluj.BackgroundImage = Properties.Resources.accept;
            bAnuluj.BackgroundImageLayout = ImageLayout.None;
            bAnuluj.DialogResult = DialogResult.Cancel;
            bAnuluj.Location = new Point(351, 12);
            bAnuluj.Name = "bAnuluj";
            bAnuluj.Padding = new Padding(8, 0, 0, 0);
            bAnuluj.Size = new Size(100, 26);
            bAnuluj.TabIndex = 0;
            bAnuluj.Text = "Zamknij";
            bAnuluj.UseVisualStyleBackColor = false;
            bAnuluj.Click += bAnuluj_Click;
            // 
            // lListaModeli
            // 
            lListaModeli.AutoSize = true;
            lListaModeli.Location = new Point(9, 56);
            lListaModeli.Name = "lListaModeli";
            lListaModeli.Size = new Size(62, 13);
            lListaModeli.TabIndex = 11;
            lListaModeli.Text = "Lista modeli";
            // 
            // bOtworzModelDoProjektowania
            // 
            bOtworzModelDoProjektowania.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            bOtworzModelDoProjektowania.BackColor = SystemColors.Control;
            bOtworzModelDoProjektowania.BackgroundImage = Properties.Resources.model_edytuj;
            bOtworzModelDoProjektowania.BackgroundImageLayout = ImageLayout.None;
            bOtworzModelDoProjektowania.DialogResult = DialogResult.OK;
            bOtworzModelDoProjektowania.Enabled = false;
            bOtworzModelDoProjektowania.Location = new Point(245, 12);
            bOtworzModelDoProjektowania.Name = "bOtworzModelDoProjektowania";
            bOtworzModelDoProjektowania.Padding = new Padding(8, 0, 0, 0);
            bOtworzModelDoProjektowania.Size = new Size(100, 26);
            bOtworzModelDoProjektowania.TabIndex = 1;
            bOtworzModelDoProjektowania.Text = "Wybierz";
            bOtworzModelDoProjektowania.UseVisualStyleBackColor = false;
            bOtworzModelDoProjektowania.Click += bOtworzModelDoProjektowania_Click;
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
            lbListaModeli.Size = new Size(439, 232);
            lbListaModeli.TabIndex = 1;
            lbListaModeli.DrawItem += lbListaModeli_DrawItem;
            lbListaModeli.SelectedIndexChanged += lbListaModeli_SelectedIndexChanged;
            lbListaModeli.DoubleClick += lbListaModeli_DoubleClick;
            // 
            // lSerwer
            // 
            lSerwer.AutoSize = true;
            lSerwer.Location = new Point(6, 17);
            lSerwer.Name = "lSerwer";
            lSerwer.Size = new Size(43, 13);
            lSerwer.TabIndex = 2;
            lSerwer.Text = "Serwer:";
            // 
            // groupBox1
            // 
            groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupBox1.Controls.Add(lSerwer);
            groupBox1.Controls.Add(cbSerwer);
            groupBox1.Location = new Point(12, 6);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(439, 44);
            groupBox1.TabIndex = 0;
            groupBox1.TabStop = false;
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
            cbSerwer.Size = new Size(378, 24);
            cbSerwer.TabIndex = 0;
            cbSerwer.GetItemIcon += new Kontrolki.SmartComboBox.OnGetItemIcon(cbSerwer_GetItemIcon);
            cbSerwer.SelectedIndexChanged += cbSerwer_SelectedIndexChanged;
            // 
            // pnlButtons
            // 
            pnlButtons.BackColor = SystemColors.Control;
            pnlButtons.Controls.Add(lbOpisModelu);
            pnlButtons.Controls.Add(bAnuluj);
            pnlButtons.Controls.Add(bOtworzModelDoProjektowania);
            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.Location = new Point(0, 310);
            pnlButtons.Name = "pnlButtons";
            pnlButtons.Size = new Size(463, 50);
            pnlButtons.TabIndex = 5;
            // 
            // lbOpisModelu
            // 
            lbOpisModelu.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lbOpisModelu.BackColor = SystemColors.Info;
            lbOpisModelu.BorderStyle = BorderStyle.FixedSingle;
            lbOpisModelu.Location = new Point(3, 0);
            lbOpisModelu.Name = "lbOpisModelu";
            lbOpisModelu.Size = new Size(457, 5);
            lbOpisModelu.TabIndex = 41;
            // 
            // WyborModeluProsty
            // 
            AcceptButton = bOtworzModelDoProjektowania;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Window;
            CancelButton = bAnuluj;
            ClientSize = new Size(463, 360);
            Controls.Add(groupBox1);
            Controls.Add(pnlButtons);
            Controls.Add(lListaModeli);
            Controls.Add(lbListaModeli);
            Icon = (Icon) resources.GetObject("$this.Icon");
            KeyPreview = true;
            MinimumSize = new Size(375, 287);
            Name = "WyborModeluProsty";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Wybór modelu";
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            pnlButtons.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
