namespace MireMex.Model.Publikacja
{
    partial class ZmianaNazwyElementuPublikacji
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZmianaNazwyElementuPublikacji));
            this.btPrzegladaj = new System.Windows.Forms.Button();
            this.tbLokalizacja = new System.Windows.Forms.TextBox();
            this.lLokalizacjaDocelowa = new System.Windows.Forms.Label();
            this.tbNazwa = new System.Windows.Forms.TextBox();
            this.lNazwaPliku = new System.Windows.Forms.Label();
            this.cbWersjonowanie = new System.Windows.Forms.ComboBox();
            this.lWersjonowanie = new System.Windows.Forms.Label();
            this.cbFormat = new System.Windows.Forms.ComboBox();
            this.lFormat = new System.Windows.Forms.Label();
            this.btAnuluj = new System.Windows.Forms.Button();
            this.btOK = new System.Windows.Forms.Button();
            this.gbDaneElementu = new System.Windows.Forms.GroupBox();
            this.gbDaneElementu.SuspendLayout();
            this.SuspendLayout();
            // 
            // btPrzegladaj
            // 
            this.btPrzegladaj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btPrzegladaj.BackgroundImage = global::MireMex.Properties.Resources.ikona_przegladaj_katalog;
            this.btPrzegladaj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btPrzegladaj.Location = new System.Drawing.Point(520, 78);
            this.btPrzegladaj.Name = "btPrzegladaj";
            this.btPrzegladaj.Size = new System.Drawing.Size(26, 24);
            this.btPrzegladaj.TabIndex = 101;
            this.btPrzegladaj.UseVisualStyleBackColor = true;
            this.btPrzegladaj.Click += new System.EventHandler(this.btPrzegladaj_Click);
            // 
            // tbLokalizacja
            // 
            this.tbLokalizacja.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbLokalizacja.Location = new System.Drawing.Point(9, 81);
            this.tbLokalizacja.Name = "tbLokalizacja";
            this.tbLokalizacja.Size = new System.Drawing.Size(505, 20);
            this.tbLokalizacja.TabIndex = 100;
            // 
            // lLokalizacjaDocelowa
            // 
            this.lLokalizacjaDocelowa.AutoSize = true;
            this.lLokalizacjaDocelowa.Location = new System.Drawing.Point(6, 64);
            this.lLokalizacjaDocelowa.Name = "lLokalizacjaDocelowa";
            this.lLokalizacjaDocelowa.Size = new System.Drawing.Size(112, 13);
            this.lLokalizacjaDocelowa.TabIndex = 102;
            this.lLokalizacjaDocelowa.Text = "Lokalizacja docelowa:";
            // 
            // tbNazwa
            // 
            this.tbNazwa.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbNazwa.Location = new System.Drawing.Point(9, 36);
            this.tbNazwa.Name = "tbNazwa";
            this.tbNazwa.Size = new System.Drawing.Size(279, 20);
            this.tbNazwa.TabIndex = 103;
            // 
            // lNazwaPliku
            // 
            this.lNazwaPliku.AutoSize = true;
            this.lNazwaPliku.Location = new System.Drawing.Point(6, 19);
            this.lNazwaPliku.Name = "lNazwaPliku";
            this.lNazwaPliku.Size = new System.Drawing.Size(68, 13);
            this.lNazwaPliku.TabIndex = 104;
            this.lNazwaPliku.Text = "Nazwa pliku:";
            // 
            // cbWersjonowanie
            // 
            this.cbWersjonowanie.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbWersjonowanie.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbWersjonowanie.FormattingEnabled = true;
            this.cbWersjonowanie.Items.AddRange(new object[] {
            "(brak)",
            "data",
            "data i godzina"});
            this.cbWersjonowanie.Location = new System.Drawing.Point(294, 35);
            this.cbWersjonowanie.Name = "cbWersjonowanie";
            this.cbWersjonowanie.Size = new System.Drawing.Size(99, 21);
            this.cbWersjonowanie.TabIndex = 105;
            // 
            // lWersjonowanie
            // 
            this.lWersjonowanie.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lWersjonowanie.AutoSize = true;
            this.lWersjonowanie.Location = new System.Drawing.Point(291, 19);
            this.lWersjonowanie.Name = "lWersjonowanie";
            this.lWersjonowanie.Size = new System.Drawing.Size(83, 13);
            this.lWersjonowanie.TabIndex = 106;
            this.lWersjonowanie.Text = "Wersjonowanie:";
            // 
            // cbFormat
            // 
            this.cbFormat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFormat.FormattingEnabled = true;
            this.cbFormat.Location = new System.Drawing.Point(399, 35);
            this.cbFormat.Name = "cbFormat";
            this.cbFormat.Size = new System.Drawing.Size(147, 21);
            this.cbFormat.TabIndex = 107;
            // 
            // lFormat
            // 
            this.lFormat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lFormat.Location = new System.Drawing.Point(396, 19);
            this.lFormat.Name = "lFormat";
            this.lFormat.Size = new System.Drawing.Size(63, 13);
            this.lFormat.TabIndex = 108;
            this.lFormat.Text = "Format:";
            // 
            // btAnuluj
            // 
            this.btAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btAnuluj.BackgroundImage = global::MireMex.Properties.Resources.cancel;
            this.btAnuluj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btAnuluj.Location = new System.Drawing.Point(464, 130);
            this.btAnuluj.Name = "btAnuluj";
            this.btAnuluj.Size = new System.Drawing.Size(100, 26);
            this.btAnuluj.TabIndex = 109;
            this.btAnuluj.Text = "Anuluj";
            this.btAnuluj.UseVisualStyleBackColor = true;
            this.btAnuluj.Click += new System.EventHandler(this.btAnuluj_Click);
            // 
            // btOK
            // 
            this.btOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btOK.BackgroundImage = global::MireMex.Properties.Resources.accept;
            this.btOK.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btOK.Location = new System.Drawing.Point(358, 130);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(100, 26);
            this.btOK.TabIndex = 110;
            this.btOK.Text = "OK";
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // gbDaneElementu
            // 
            this.gbDaneElementu.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbDaneElementu.Controls.Add(this.lLokalizacjaDocelowa);
            this.gbDaneElementu.Controls.Add(this.btPrzegladaj);
            this.gbDaneElementu.Controls.Add(this.cbFormat);
            this.gbDaneElementu.Controls.Add(this.lNazwaPliku);
            this.gbDaneElementu.Controls.Add(this.lFormat);
            this.gbDaneElementu.Controls.Add(this.tbNazwa);
            this.gbDaneElementu.Controls.Add(this.cbWersjonowanie);
            this.gbDaneElementu.Controls.Add(this.lWersjonowanie);
            this.gbDaneElementu.Controls.Add(this.tbLokalizacja);
            this.gbDaneElementu.Location = new System.Drawing.Point(12, 12);
            this.gbDaneElementu.Name = "gbDaneElementu";
            this.gbDaneElementu.Size = new System.Drawing.Size(552, 113);
            this.gbDaneElementu.TabIndex = 111;
            this.gbDaneElementu.TabStop = false;
            this.gbDaneElementu.Text = "Dane elementu publikacji";
            // 
            // ZmianaNazwyElementuPublikacji
            // 
            this.AcceptButton = this.btOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btAnuluj;
            this.ClientSize = new System.Drawing.Size(578, 164);
            this.Controls.Add(this.gbDaneElementu);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btAnuluj);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(800, 600);
            this.MinimumSize = new System.Drawing.Size(469, 188);
            this.Name = "ZmianaNazwyElementuPublikacji";
            this.ShowInTaskbar = false;
            this.Text = "Zmień nazwę elementu publikacji";
            this.gbDaneElementu.ResumeLayout(false);
            this.gbDaneElementu.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btPrzegladaj;
        private System.Windows.Forms.TextBox tbLokalizacja;
        private System.Windows.Forms.Label lLokalizacjaDocelowa;
        private System.Windows.Forms.TextBox tbNazwa;
        private System.Windows.Forms.Label lNazwaPliku;
        private System.Windows.Forms.ComboBox cbWersjonowanie;
        private System.Windows.Forms.Label lWersjonowanie;
        private System.Windows.Forms.ComboBox cbFormat;
        private System.Windows.Forms.Label lFormat;
        private System.Windows.Forms.Button btAnuluj;
        private System.Windows.Forms.Button btOK;
        private System.Windows.Forms.GroupBox gbDaneElementu;
    }
}
