namespace MireMex.Model.Publikacja
{
    partial class WyborRodzajuPublikacji
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WyborRodzajuPublikacji));
            this.lModelOpublikowany = new System.Windows.Forms.Label();
            this.rbNadpiszModel = new System.Windows.Forms.RadioButton();
            this.rbUtworzNowyModel = new System.Windows.Forms.RadioButton();
            this.lNazwaNowegoModelu = new System.Windows.Forms.Label();
            this.tbNazwaNowegoModelu = new System.Windows.Forms.TextBox();
            this.lWszystkieDaneZostanaUtracone = new System.Windows.Forms.Label();
            this.bOK = new System.Windows.Forms.Button();
            this.gbDaneKostkiOLAP = new System.Windows.Forms.GroupBox();
            this.bSerwerOLAPDodaj = new System.Windows.Forms.Button();
            this.lSerwerOLAP = new System.Windows.Forms.Label();
            this.cbSerwerOLAP = new MireMex.Kontrolki.SmartComboBox();
            this.lSposobProcesowania = new System.Windows.Forms.Label();
            this.cbSposobProcesowania = new System.Windows.Forms.ComboBox();
            this.cbCzyTworzycKostkeOLAP = new System.Windows.Forms.CheckBox();
            this.lNazwaBazyDanychWartosc = new System.Windows.Forms.Label();
            this.lNazwaBazyDanych = new System.Windows.Forms.Label();
            this.bAnuluj = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbDaneKostkiOLAP.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lModelOpublikowany
            // 
            this.lModelOpublikowany.AutoSize = true;
            this.lModelOpublikowany.Location = new System.Drawing.Point(12, 9);
            this.lModelOpublikowany.Name = "lModelOpublikowany";
            this.lModelOpublikowany.Size = new System.Drawing.Size(331, 13);
            this.lModelOpublikowany.TabIndex = 0;
            this.lModelOpublikowany.Text = "Model jest już opublikowany. Wybierz jedną z poniższych możliwości:";
            // 
            // rbNadpiszModel
            // 
            this.rbNadpiszModel.AutoSize = true;
            this.rbNadpiszModel.Checked = true;
            this.rbNadpiszModel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.rbNadpiszModel.Location = new System.Drawing.Point(32, 42);
            this.rbNadpiszModel.Name = "rbNadpiszModel";
            this.rbNadpiszModel.Size = new System.Drawing.Size(164, 17);
            this.rbNadpiszModel.TabIndex = 1;
            this.rbNadpiszModel.TabStop = true;
            this.rbNadpiszModel.Text = "Nadpisz istniejący model";
            this.rbNadpiszModel.UseVisualStyleBackColor = true;
            this.rbNadpiszModel.CheckedChanged += new System.EventHandler(this.RadioButtonCheckedChanged);
            // 
            // rbUtworzNowyModel
            // 
            this.rbUtworzNowyModel.AutoSize = true;
            this.rbUtworzNowyModel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.rbUtworzNowyModel.Location = new System.Drawing.Point(32, 118);
            this.rbUtworzNowyModel.Name = "rbUtworzNowyModel";
            this.rbUtworzNowyModel.Size = new System.Drawing.Size(117, 17);
            this.rbUtworzNowyModel.TabIndex = 3;
            this.rbUtworzNowyModel.Text = "Utwórz nowy model";
            this.rbUtworzNowyModel.UseVisualStyleBackColor = true;
            this.rbUtworzNowyModel.CheckedChanged += new System.EventHandler(this.RadioButtonCheckedChanged);
            // 
            // lNazwaNowegoModelu
            // 
            this.lNazwaNowegoModelu.AutoSize = true;
            this.lNazwaNowegoModelu.Enabled = false;
            this.lNazwaNowegoModelu.Location = new System.Drawing.Point(73, 147);
            this.lNazwaNowegoModelu.Name = "lNazwaNowegoModelu";
            this.lNazwaNowegoModelu.Size = new System.Drawing.Size(184, 13);
            this.lNazwaNowegoModelu.TabIndex = 4;
            this.lNazwaNowegoModelu.Text = "Nazwa dla nowo tworzonego modelu:";
            // 
            // tbNazwaNowegoModelu
            // 
            this.tbNazwaNowegoModelu.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tbNazwaNowegoModelu.Enabled = false;
            this.tbNazwaNowegoModelu.Location = new System.Drawing.Point(263, 144);
            this.tbNazwaNowegoModelu.Name = "tbNazwaNowegoModelu";
            this.tbNazwaNowegoModelu.Size = new System.Drawing.Size(213, 20);
            this.tbNazwaNowegoModelu.TabIndex = 5;
            this.tbNazwaNowegoModelu.TextChanged += new System.EventHandler(this.tbNazwaNowegoModelu_TextChanged);
            // 
            // lWszystkieDaneZostanaUtracone
            // 
            this.lWszystkieDaneZostanaUtracone.AutoSize = true;
            this.lWszystkieDaneZostanaUtracone.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lWszystkieDaneZostanaUtracone.ForeColor = System.Drawing.Color.FromArgb(192, 0, 0);
            this.lWszystkieDaneZostanaUtracone.Location = new System.Drawing.Point(73, 71);
            this.lWszystkieDaneZostanaUtracone.Name = "lWszystkieDaneZostanaUtracone";
            this.lWszystkieDaneZostanaUtracone.Size = new System.Drawing.Size(407, 13);
            this.lWszystkieDaneZostanaUtracone.TabIndex = 2;
            this.lWszystkieDaneZostanaUtracone.Text = "Wszystkie dane przechowywane w obecnym modelu zostaną utracone!";
            // 
            // bOK
            // 
            this.bOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bOK.BackgroundImage = global::MireMex.Properties.Resources.accept;
            this.bOK.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bOK.Location = new System.Drawing.Point(277, 12);
            this.bOK.Name = "bOK";
            this.bOK.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bOK.Size = new System.Drawing.Size(100, 26);
            this.bOK.TabIndex = 1;
            this.bOK.Text = "OK";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bDodaj_Click);
            // 
            // gbDaneKostkiOLAP
            // 
            this.gbDaneKostkiOLAP.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.gbDaneKostkiOLAP.Controls.Add(this.bSerwerOLAPDodaj);
            this.gbDaneKostkiOLAP.Controls.Add(this.lSerwerOLAP);
            this.gbDaneKostkiOLAP.Controls.Add(this.cbSerwerOLAP);
            this.gbDaneKostkiOLAP.Controls.Add(this.lSposobProcesowania);
            this.gbDaneKostkiOLAP.Controls.Add(this.cbSposobProcesowania);
            this.gbDaneKostkiOLAP.Enabled = false;
            this.gbDaneKostkiOLAP.Location = new System.Drawing.Point(86, 221);
            this.gbDaneKostkiOLAP.Name = "gbDaneKostkiOLAP";
            this.gbDaneKostkiOLAP.Size = new System.Drawing.Size(390, 78);
            this.gbDaneKostkiOLAP.TabIndex = 9;
            this.gbDaneKostkiOLAP.TabStop = false;
            this.gbDaneKostkiOLAP.Text = "Dane kostki OLAP";
            // 
            // bSerwerOLAPDodaj
            // 
            this.bSerwerOLAPDodaj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bSerwerOLAPDodaj.BackColor = System.Drawing.SystemColors.Control;
            this.bSerwerOLAPDodaj.BackgroundImage = global::MireMex.Properties.Resources.kostka_dodaj;
            this.bSerwerOLAPDodaj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bSerwerOLAPDodaj.Enabled = false;
            this.bSerwerOLAPDodaj.Location = new System.Drawing.Point(284, 18);
            this.bSerwerOLAPDodaj.Name = "bSerwerOLAPDodaj";
            this.bSerwerOLAPDodaj.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bSerwerOLAPDodaj.Size = new System.Drawing.Size(100, 26);
            this.bSerwerOLAPDodaj.TabIndex = 2;
            this.bSerwerOLAPDodaj.Text = "Dodaj";
            this.bSerwerOLAPDodaj.UseVisualStyleBackColor = false;
            this.bSerwerOLAPDodaj.Click += new System.EventHandler(this.bSerwerOLAPDodaj_Click);
            // 
            // lSerwerOLAP
            // 
            this.lSerwerOLAP.AutoSize = true;
            this.lSerwerOLAP.Location = new System.Drawing.Point(6, 25);
            this.lSerwerOLAP.Name = "lSerwerOLAP";
            this.lSerwerOLAP.Size = new System.Drawing.Size(74, 13);
            this.lSerwerOLAP.TabIndex = 0;
            this.lSerwerOLAP.Text = "Serwer OLAP:";
            // 
            // cbSerwerOLAP
            // 
            this.cbSerwerOLAP.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cbSerwerOLAP.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.cbSerwerOLAP.DropDownHeight = 100;
            this.cbSerwerOLAP.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSerwerOLAP.Enabled = false;
            this.cbSerwerOLAP.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F);
            this.cbSerwerOLAP.FormattingEnabled = true;
            this.cbSerwerOLAP.IntegralHeight = false;
            this.cbSerwerOLAP.Items.AddRange(new object[] {
            "Serwer 1",
            "Serwer OLAP 2",
            "Serwer testowy"});
            this.cbSerwerOLAP.Location = new System.Drawing.Point(127, 19);
            this.cbSerwerOLAP.Name = "cbSerwerOLAP";
            this.cbSerwerOLAP.Size = new System.Drawing.Size(151, 24);
            this.cbSerwerOLAP.TabIndex = 1;
            this.cbSerwerOLAP.GetItemIcon += new MireMex.Kontrolki.SmartComboBox.OnGetItemIcon(this.cbSerwerOLAP_GetItemIcon);
            // 
            // lSposobProcesowania
            // 
            this.lSposobProcesowania.AutoSize = true;
            this.lSposobProcesowania.Location = new System.Drawing.Point(7, 54);
            this.lSposobProcesowania.Name = "lSposobProcesowania";
            this.lSposobProcesowania.Size = new System.Drawing.Size(115, 13);
            this.lSposobProcesowania.TabIndex = 3;
            this.lSposobProcesowania.Text = "Sposób procesowania:";
            // 
            // cbSposobProcesowania
            // 
            this.cbSposobProcesowania.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cbSposobProcesowania.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSposobProcesowania.Enabled = false;
            this.cbSposobProcesowania.FormattingEnabled = true;
            this.cbSposobProcesowania.Items.AddRange(new object[] {
            "MOLAP",
            "ROLAP",
            "HOLAP",
            "DOLAP"});
            this.cbSposobProcesowania.Location = new System.Drawing.Point(128, 51);
            this.cbSposobProcesowania.Name = "cbSposobProcesowania";
            this.cbSposobProcesowania.Size = new System.Drawing.Size(256, 21);
            this.cbSposobProcesowania.TabIndex = 4;
            // 
            // cbCzyTworzycKostkeOLAP
            // 
            this.cbCzyTworzycKostkeOLAP.AutoSize = true;
            this.cbCzyTworzycKostkeOLAP.Enabled = false;
            this.cbCzyTworzycKostkeOLAP.Location = new System.Drawing.Point(76, 198);
            this.cbCzyTworzycKostkeOLAP.Name = "cbCzyTworzycKostkeOLAP";
            this.cbCzyTworzycKostkeOLAP.Size = new System.Drawing.Size(206, 17);
            this.cbCzyTworzycKostkeOLAP.TabIndex = 8;
            this.cbCzyTworzycKostkeOLAP.Text = "Utwórz wraz z modelem kostkę OLAP:";
            this.cbCzyTworzycKostkeOLAP.UseVisualStyleBackColor = true;
            this.cbCzyTworzycKostkeOLAP.CheckedChanged += new System.EventHandler(this.cbCzyTworzycKostkeOLAP_CheckedChanged);
            // 
            // lNazwaBazyDanychWartosc
            // 
            this.lNazwaBazyDanychWartosc.AutoSize = true;
            this.lNazwaBazyDanychWartosc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lNazwaBazyDanychWartosc.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lNazwaBazyDanychWartosc.Location = new System.Drawing.Point(260, 172);
            this.lNazwaBazyDanychWartosc.Name = "lNazwaBazyDanychWartosc";
            this.lNazwaBazyDanychWartosc.Size = new System.Drawing.Size(33, 13);
            this.lNazwaBazyDanychWartosc.TabIndex = 7;
            this.lNazwaBazyDanychWartosc.Text = "_sz_";
            // 
            // lNazwaBazyDanych
            // 
            this.lNazwaBazyDanych.AutoSize = true;
            this.lNazwaBazyDanych.Location = new System.Drawing.Point(73, 172);
            this.lNazwaBazyDanych.Name = "lNazwaBazyDanych";
            this.lNazwaBazyDanych.Size = new System.Drawing.Size(106, 13);
            this.lNazwaBazyDanych.TabIndex = 6;
            this.lNazwaBazyDanych.Text = "Nazwa bazy danych:";
            // 
            // bAnuluj
            // 
            this.bAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bAnuluj.BackgroundImage = global::MireMex.Properties.Resources.cancel;
            this.bAnuluj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bAnuluj.Location = new System.Drawing.Point(383, 12);
            this.bAnuluj.Name = "bAnuluj";
            this.bAnuluj.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bAnuluj.Size = new System.Drawing.Size(100, 26);
            this.bAnuluj.TabIndex = 0;
            this.bAnuluj.Text = "Anuluj";
            this.bAnuluj.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.bAnuluj);
            this.panel1.Controls.Add(this.bOK);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 308);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(495, 50);
            this.panel1.TabIndex = 10;
            // 
            // WyborRodzajuPublikacji
            // 
            this.AcceptButton = this.bOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.CancelButton = this.bAnuluj;
            this.ClientSize = new System.Drawing.Size(495, 358);
            this.ControlBox = false;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lNazwaBazyDanychWartosc);
            this.Controls.Add(this.lNazwaBazyDanych);
            this.Controls.Add(this.gbDaneKostkiOLAP);
            this.Controls.Add(this.cbCzyTworzycKostkeOLAP);
            this.Controls.Add(this.lWszystkieDaneZostanaUtracone);
            this.Controls.Add(this.tbNazwaNowegoModelu);
            this.Controls.Add(this.lNazwaNowegoModelu);
            this.Controls.Add(this.rbUtworzNowyModel);
            this.Controls.Add(this.rbNadpiszModel);
            this.Controls.Add(this.lModelOpublikowany);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WyborRodzajuPublikacji";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Wybór rodzaju publikacji";
            this.gbDaneKostkiOLAP.ResumeLayout(false);
            this.gbDaneKostkiOLAP.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lModelOpublikowany;
        private System.Windows.Forms.RadioButton rbNadpiszModel;
        private System.Windows.Forms.RadioButton rbUtworzNowyModel;
        private System.Windows.Forms.Label lNazwaNowegoModelu;
        private System.Windows.Forms.TextBox tbNazwaNowegoModelu;
        private System.Windows.Forms.Label lWszystkieDaneZostanaUtracone;
        private System.Windows.Forms.Button bOK;
        private System.Windows.Forms.GroupBox gbDaneKostkiOLAP;
        private System.Windows.Forms.Button bSerwerOLAPDodaj;
        private System.Windows.Forms.Label lSerwerOLAP;
        private System.Windows.Forms.Label lSposobProcesowania;
        private System.Windows.Forms.ComboBox cbSposobProcesowania;
        private System.Windows.Forms.CheckBox cbCzyTworzycKostkeOLAP;
        private System.Windows.Forms.Label lNazwaBazyDanychWartosc;
        private System.Windows.Forms.Label lNazwaBazyDanych;
        private System.Windows.Forms.Button bAnuluj;
        private System.Windows.Forms.Panel panel1;
        private MireMex.Kontrolki.SmartComboBox cbSerwerOLAP;
    }
}
