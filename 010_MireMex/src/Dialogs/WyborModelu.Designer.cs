namespace MireMex.Dialogs
{
    partial class WyborModelu
    {
        /// <summary>
        ///  Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WyborModelu));
            this.bAnuluj = new System.Windows.Forms.Button();
            this.lListaModeli = new System.Windows.Forms.Label();
            this.bModelUsun = new System.Windows.Forms.Button();
            this.bOtworzModelDoProjektowania = new System.Windows.Forms.Button();
            this.bModelDodaj = new System.Windows.Forms.Button();
            this.lbListaModeli = new System.Windows.Forms.ListBox();
            this.lSerwer = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbSerwer = new MireMex.Kontrolki.SmartComboBox();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.lbOpisModelu = new System.Windows.Forms.Label();
            this.bModelWlasciwosci = new System.Windows.Forms.Button();
            this.bModelKopiuj = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // bAnuluj
            // 
            this.bAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bAnuluj.BackgroundImage = global::MireMex.Properties.Resources.accept;
            this.bAnuluj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bAnuluj.Location = new System.Drawing.Point(351, 12);
            this.bAnuluj.Name = "bAnuluj";
            this.bAnuluj.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bAnuluj.Size = new System.Drawing.Size(100, 26);
            this.bAnuluj.TabIndex = 0;
            this.bAnuluj.Text = "Zamknij";
            this.bAnuluj.UseVisualStyleBackColor = false;
            this.bAnuluj.Click += new System.EventHandler(this.bAnuluj_Click);
            // 
            // lListaModeli
            // 
            this.lListaModeli.AutoSize = true;
            this.lListaModeli.Location = new System.Drawing.Point(9, 56);
            this.lListaModeli.Name = "lListaModeli";
            this.lListaModeli.Size = new System.Drawing.Size(62, 13);
            this.lListaModeli.TabIndex = 11;
            this.lListaModeli.Text = "Lista modeli";
            // 
            // bModelUsun
            // 
            this.bModelUsun.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bModelUsun.BackColor = System.Drawing.SystemColors.Control;
            this.bModelUsun.BackgroundImage = global::MireMex.Properties.Resources.model_usun;
            this.bModelUsun.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bModelUsun.Enabled = false;
            this.bModelUsun.Location = new System.Drawing.Point(331, 107);
            this.bModelUsun.Name = "bModelUsun";
            this.bModelUsun.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bModelUsun.Size = new System.Drawing.Size(120, 26);
            this.bModelUsun.TabIndex = 3;
            this.bModelUsun.Text = "Usuń";
            this.bModelUsun.UseVisualStyleBackColor = false;
            this.bModelUsun.Click += new System.EventHandler(this.bModelUsun_Click);
            // 
            // bOtworzModelDoProjektowania
            // 
            this.bOtworzModelDoProjektowania.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bOtworzModelDoProjektowania.BackColor = System.Drawing.SystemColors.Control;
            this.bOtworzModelDoProjektowania.BackgroundImage = global::MireMex.Properties.Resources.model_edytuj;
            this.bOtworzModelDoProjektowania.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bOtworzModelDoProjektowania.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bOtworzModelDoProjektowania.Enabled = false;
            this.bOtworzModelDoProjektowania.Location = new System.Drawing.Point(245, 12);
            this.bOtworzModelDoProjektowania.Name = "bOtworzModelDoProjektowania";
            this.bOtworzModelDoProjektowania.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bOtworzModelDoProjektowania.Size = new System.Drawing.Size(100, 26);
            this.bOtworzModelDoProjektowania.TabIndex = 1;
            this.bOtworzModelDoProjektowania.Text = "Wybierz";
            this.bOtworzModelDoProjektowania.UseVisualStyleBackColor = false;
            this.bOtworzModelDoProjektowania.Click += new System.EventHandler(this.bOtworzModelDoProjektowania_Click);
            // 
            // bModelDodaj
            // 
            this.bModelDodaj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bModelDodaj.BackColor = System.Drawing.SystemColors.Control;
            this.bModelDodaj.BackgroundImage = global::MireMex.Properties.Resources.model_dodaj;
            this.bModelDodaj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bModelDodaj.Enabled = false;
            this.bModelDodaj.Location = new System.Drawing.Point(331, 75);
            this.bModelDodaj.Name = "bModelDodaj";
            this.bModelDodaj.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bModelDodaj.Size = new System.Drawing.Size(120, 26);
            this.bModelDodaj.TabIndex = 2;
            this.bModelDodaj.Text = "Nowy";
            this.bModelDodaj.UseVisualStyleBackColor = false;
            this.bModelDodaj.Click += new System.EventHandler(this.bModelDodaj_Click);
            // 
            // lbListaModeli
            // 
            this.lbListaModeli.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbListaModeli.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lbListaModeli.Enabled = false;
            this.lbListaModeli.FormattingEnabled = true;
            this.lbListaModeli.IntegralHeight = false;
            this.lbListaModeli.ItemHeight = 18;
            this.lbListaModeli.Location = new System.Drawing.Point(12, 75);
            this.lbListaModeli.Name = "lbListaModeli";
            this.lbListaModeli.Size = new System.Drawing.Size(313, 232);
            this.lbListaModeli.TabIndex = 1;
            this.lbListaModeli.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbListaModeli_DrawItem);
            this.lbListaModeli.SelectedIndexChanged += new System.EventHandler(this.lbListaModeli_SelectedIndexChanged);
            this.lbListaModeli.DoubleClick += new System.EventHandler(this.lbListaModeli_DoubleClick);
            // 
            // lSerwer
            // 
            this.lSerwer.AutoSize = true;
            this.lSerwer.Location = new System.Drawing.Point(6, 17);
            this.lSerwer.Name = "lSerwer";
            this.lSerwer.Size = new System.Drawing.Size(43, 13);
            this.lSerwer.TabIndex = 2;
            this.lSerwer.Text = "Serwer:";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.lSerwer);
            this.groupBox1.Controls.Add(this.cbSerwer);
            this.groupBox1.Location = new System.Drawing.Point(12, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(313, 44);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // cbSerwer
            // 
            this.cbSerwer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbSerwer.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.cbSerwer.DropDownHeight = 100;
            this.cbSerwer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSerwer.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F);
            this.cbSerwer.FormattingEnabled = true;
            this.cbSerwer.IntegralHeight = false;
            this.cbSerwer.Location = new System.Drawing.Point(55, 13);
            this.cbSerwer.Name = "cbSerwer";
            this.cbSerwer.Size = new System.Drawing.Size(252, 24);
            this.cbSerwer.TabIndex = 0;
            this.cbSerwer.GetItemIcon += new MireMex.Kontrolki.SmartComboBox.OnGetItemIcon(this.cbSerwer_GetItemIcon);
            this.cbSerwer.SelectedIndexChanged += new System.EventHandler(this.cbSerwer_SelectedIndexChanged);
            // 
            // pnlButtons
            // 
            this.pnlButtons.BackColor = System.Drawing.SystemColors.Control;
            this.pnlButtons.Controls.Add(this.bAnuluj);
            this.pnlButtons.Controls.Add(this.bOtworzModelDoProjektowania);
            this.pnlButtons.Controls.Add(this.lbOpisModelu);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Location = new System.Drawing.Point(0, 310);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(463, 50);
            this.pnlButtons.TabIndex = 5;
            // 
            // lbOpisModelu
            // 
            this.lbOpisModelu.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbOpisModelu.BackColor = System.Drawing.SystemColors.Info;
            this.lbOpisModelu.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbOpisModelu.Location = new System.Drawing.Point(3, 0);
            this.lbOpisModelu.Name = "lbOpisModelu";
            this.lbOpisModelu.Size = new System.Drawing.Size(457, 5);
            this.lbOpisModelu.TabIndex = 40;
            // 
            // bModelWlasciwosci
            // 
            this.bModelWlasciwosci.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bModelWlasciwosci.BackColor = System.Drawing.SystemColors.Control;
            this.bModelWlasciwosci.BackgroundImage = global::MireMex.Properties.Resources.model_edytuj;
            this.bModelWlasciwosci.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bModelWlasciwosci.Enabled = false;
            this.bModelWlasciwosci.Location = new System.Drawing.Point(331, 139);
            this.bModelWlasciwosci.Name = "bModelWlasciwosci";
            this.bModelWlasciwosci.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bModelWlasciwosci.Size = new System.Drawing.Size(120, 26);
            this.bModelWlasciwosci.TabIndex = 4;
            this.bModelWlasciwosci.Text = "Właściwości";
            this.bModelWlasciwosci.UseVisualStyleBackColor = false;
            this.bModelWlasciwosci.Click += new System.EventHandler(this.bModelWlasciwosci_Click);
            // 
            // bModelKopiuj
            // 
            this.bModelKopiuj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bModelKopiuj.BackColor = System.Drawing.SystemColors.Control;
            this.bModelKopiuj.BackgroundImage = global::MireMex.Properties.Resources.model_kopiuj;
            this.bModelKopiuj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bModelKopiuj.Location = new System.Drawing.Point(331, 281);
            this.bModelKopiuj.Name = "bModelKopiuj";
            this.bModelKopiuj.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bModelKopiuj.Size = new System.Drawing.Size(120, 26);
            this.bModelKopiuj.TabIndex = 12;
            this.bModelKopiuj.Text = "Kopiuj";
            this.bModelKopiuj.UseVisualStyleBackColor = false;
            this.bModelKopiuj.Click += new System.EventHandler(this.bModelKopiuj_Click);
            // 
            // WyborModelu
            // 
            this.AcceptButton = this.bOtworzModelDoProjektowania;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.CancelButton = this.bAnuluj;
            this.ClientSize = new System.Drawing.Size(463, 360);
            this.Controls.Add(this.bModelKopiuj);
            this.Controls.Add(this.bModelWlasciwosci);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.pnlButtons);
            this.Controls.Add(this.lListaModeli);
            this.Controls.Add(this.bModelUsun);
            this.Controls.Add(this.bModelDodaj);
            this.Controls.Add(this.lbListaModeli);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(375, 287);
            this.Name = "WyborModelu";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Wybór modelu";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button bAnuluj;
        private System.Windows.Forms.Label lListaModeli;
        private System.Windows.Forms.Button bModelUsun;
        private System.Windows.Forms.Button bOtworzModelDoProjektowania;
        private System.Windows.Forms.Button bModelDodaj;
        private System.Windows.Forms.ListBox lbListaModeli;
        private System.Windows.Forms.Label lSerwer;
        private System.Windows.Forms.GroupBox groupBox1;
        private MireMex.Kontrolki.SmartComboBox cbSerwer;
        private System.Windows.Forms.Panel pnlButtons;
        private System.Windows.Forms.Button bModelWlasciwosci;
        private System.Windows.Forms.Button bModelKopiuj;
        private System.Windows.Forms.Label lbOpisModelu;
    }
}
