namespace Registry
{
    partial class Rejestracja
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Rejestracja));
            this.gbUzyskajKlucz = new System.Windows.Forms.GroupBox();
            this.cbDoddatkowySkladnik = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.gbDaneDodatkowe = new System.Windows.Forms.GroupBox();
            this.tbTelefon = new System.Windows.Forms.TextBox();
            this.tbFirma = new System.Windows.Forms.TextBox();
            this.tbNazwisko = new System.Windows.Forms.TextBox();
            this.tbImie = new System.Windows.Forms.TextBox();
            this.lTelefon = new System.Windows.Forms.Label();
            this.lFirma = new System.Windows.Forms.Label();
            this.lNazwisko = new System.Windows.Forms.Label();
            this.lImie = new System.Windows.Forms.Label();
            this.lKluczRejestracyjnyInfo = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tbEmail = new System.Windows.Forms.TextBox();
            this.lAdresEmail = new System.Windows.Forms.Label();
            this.bPrzeslij = new System.Windows.Forms.Button();
            this.gbZarejestrujProgram = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tbKlucz = new System.Windows.Forms.TextBox();
            this.lWpiszKlucz = new System.Windows.Forms.Label();
            this.bZarejestruj = new System.Windows.Forms.Button();
            this.bAnuluj = new System.Windows.Forms.Button();
            this.pnlRejestracja = new System.Windows.Forms.Panel();
            this.pnlOczekiwanie = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.pbLogo = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbUzyskajKlucz.SuspendLayout();
            this.gbDaneDodatkowe.SuspendLayout();
            this.gbZarejestrujProgram.SuspendLayout();
            this.pnlRejestracja.SuspendLayout();
            this.pnlOczekiwanie.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbUzyskajKlucz
            // 
            this.gbUzyskajKlucz.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbUzyskajKlucz.Controls.Add(this.cbDoddatkowySkladnik);
            this.gbUzyskajKlucz.Controls.Add(this.label1);
            this.gbUzyskajKlucz.Controls.Add(this.gbDaneDodatkowe);
            this.gbUzyskajKlucz.Controls.Add(this.lKluczRejestracyjnyInfo);
            this.gbUzyskajKlucz.Controls.Add(this.label3);
            this.gbUzyskajKlucz.Controls.Add(this.tbEmail);
            this.gbUzyskajKlucz.Controls.Add(this.lAdresEmail);
            this.gbUzyskajKlucz.Controls.Add(this.bPrzeslij);
            this.gbUzyskajKlucz.Location = new System.Drawing.Point(3, 3);
            this.gbUzyskajKlucz.Name = "gbUzyskajKlucz";
            this.gbUzyskajKlucz.Size = new System.Drawing.Size(527, 267);
            this.gbUzyskajKlucz.TabIndex = 0;
            this.gbUzyskajKlucz.TabStop = false;
            this.gbUzyskajKlucz.Text = "Uzyskaj klucz rejestracyjny / Zmień dane rejestracji";
            // 
            // cbDoddatkowySkladnik
            // 
            this.cbDoddatkowySkladnik.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbDoddatkowySkladnik.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDoddatkowySkladnik.FormattingEnabled = true;
            this.cbDoddatkowySkladnik.Items.AddRange(new object[] {
            "wybierz...",
            "Nie instaluj dodatków",
            "Zainstaluj wtyczkę WAPRO"});
            this.cbDoddatkowySkladnik.Location = new System.Drawing.Point(253, 58);
            this.cbDoddatkowySkladnik.Name = "cbDoddatkowySkladnik";
            this.cbDoddatkowySkladnik.Size = new System.Drawing.Size(268, 21);
            this.cbDoddatkowySkladnik.TabIndex = 5;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(52, 61);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(188, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Wybierz dodatkowy składnik aplikacji:";
            // 
            // gbDaneDodatkowe
            // 
            this.gbDaneDodatkowe.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbDaneDodatkowe.Controls.Add(this.tbTelefon);
            this.gbDaneDodatkowe.Controls.Add(this.tbFirma);
            this.gbDaneDodatkowe.Controls.Add(this.tbNazwisko);
            this.gbDaneDodatkowe.Controls.Add(this.tbImie);
            this.gbDaneDodatkowe.Controls.Add(this.lTelefon);
            this.gbDaneDodatkowe.Controls.Add(this.lFirma);
            this.gbDaneDodatkowe.Controls.Add(this.lNazwisko);
            this.gbDaneDodatkowe.Controls.Add(this.lImie);
            this.gbDaneDodatkowe.Location = new System.Drawing.Point(55, 95);
            this.gbDaneDodatkowe.Name = "gbDaneDodatkowe";
            this.gbDaneDodatkowe.Size = new System.Drawing.Size(466, 112);
            this.gbDaneDodatkowe.TabIndex = 6;
            this.gbDaneDodatkowe.TabStop = false;
            this.gbDaneDodatkowe.Text = "Dane dodatkowe (nieobowiązkowe)";
            // 
            // tbTelefon
            // 
            this.tbTelefon.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbTelefon.Location = new System.Drawing.Point(194, 82);
            this.tbTelefon.Name = "tbTelefon";
            this.tbTelefon.Size = new System.Drawing.Size(259, 20);
            this.tbTelefon.TabIndex = 7;
            // 
            // tbFirma
            // 
            this.tbFirma.Location = new System.Drawing.Point(13, 82);
            this.tbFirma.Name = "tbFirma";
            this.tbFirma.Size = new System.Drawing.Size(175, 20);
            this.tbFirma.TabIndex = 5;
            // 
            // tbNazwisko
            // 
            this.tbNazwisko.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbNazwisko.Location = new System.Drawing.Point(194, 45);
            this.tbNazwisko.Name = "tbNazwisko";
            this.tbNazwisko.Size = new System.Drawing.Size(259, 20);
            this.tbNazwisko.TabIndex = 3;
            // 
            // tbImie
            // 
            this.tbImie.Location = new System.Drawing.Point(13, 45);
            this.tbImie.Name = "tbImie";
            this.tbImie.Size = new System.Drawing.Size(175, 20);
            this.tbImie.TabIndex = 1;
            // 
            // lTelefon
            // 
            this.lTelefon.AutoSize = true;
            this.lTelefon.Location = new System.Drawing.Point(191, 68);
            this.lTelefon.Name = "lTelefon";
            this.lTelefon.Size = new System.Drawing.Size(46, 13);
            this.lTelefon.TabIndex = 6;
            this.lTelefon.Text = "Telefon:";
            // 
            // lFirma
            // 
            this.lFirma.AutoSize = true;
            this.lFirma.Location = new System.Drawing.Point(10, 68);
            this.lFirma.Name = "lFirma";
            this.lFirma.Size = new System.Drawing.Size(35, 13);
            this.lFirma.TabIndex = 4;
            this.lFirma.Text = "Firma:";
            // 
            // lNazwisko
            // 
            this.lNazwisko.AutoSize = true;
            this.lNazwisko.Location = new System.Drawing.Point(191, 29);
            this.lNazwisko.Name = "lNazwisko";
            this.lNazwisko.Size = new System.Drawing.Size(56, 13);
            this.lNazwisko.TabIndex = 2;
            this.lNazwisko.Text = "Nazwisko:";
            // 
            // lImie
            // 
            this.lImie.AutoSize = true;
            this.lImie.Location = new System.Drawing.Point(10, 29);
            this.lImie.Name = "lImie";
            this.lImie.Size = new System.Drawing.Size(29, 13);
            this.lImie.TabIndex = 0;
            this.lImie.Text = "Imię:";
            // 
            // lKluczRejestracyjnyInfo
            // 
            this.lKluczRejestracyjnyInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lKluczRejestracyjnyInfo.AutoSize = true;
            this.lKluczRejestracyjnyInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.lKluczRejestracyjnyInfo.Location = new System.Drawing.Point(6, 251);
            this.lKluczRejestracyjnyInfo.Name = "lKluczRejestracyjnyInfo";
            this.lKluczRejestracyjnyInfo.Size = new System.Drawing.Size(364, 13);
            this.lKluczRejestracyjnyInfo.TabIndex = 0;
            this.lKluczRejestracyjnyInfo.Text = "* Klucz rejestracyjny zostanie przesłany na podany przez Ciebie adres e-mail";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Arial Black", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label3.ForeColor = System.Drawing.Color.SkyBlue;
            this.label3.Location = new System.Drawing.Point(6, 23);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(44, 38);
            this.label3.TabIndex = 0;
            this.label3.Text = "1.";
            // 
            // tbEmail
            // 
            this.tbEmail.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbEmail.Location = new System.Drawing.Point(253, 32);
            this.tbEmail.Name = "tbEmail";
            this.tbEmail.Size = new System.Drawing.Size(268, 20);
            this.tbEmail.TabIndex = 3;
            // 
            // lAdresEmail
            // 
            this.lAdresEmail.AutoSize = true;
            this.lAdresEmail.Location = new System.Drawing.Point(52, 35);
            this.lAdresEmail.Name = "lAdresEmail";
            this.lAdresEmail.Size = new System.Drawing.Size(127, 13);
            this.lAdresEmail.TabIndex = 2;
            this.lAdresEmail.Text = "Podaj swój adres e-mail *:";
            // 
            // bPrzeslij
            // 
            this.bPrzeslij.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bPrzeslij.Location = new System.Drawing.Point(376, 219);
            this.bPrzeslij.Name = "bPrzeslij";
            this.bPrzeslij.Size = new System.Drawing.Size(145, 23);
            this.bPrzeslij.TabIndex = 7;
            this.bPrzeslij.Text = "Prześlij dane rejestracyjne";
            this.bPrzeslij.UseVisualStyleBackColor = true;
            this.bPrzeslij.Click += new System.EventHandler(this.bPrzeslij_Click);
            // 
            // gbZarejestrujProgram
            // 
            this.gbZarejestrujProgram.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbZarejestrujProgram.Controls.Add(this.label4);
            this.gbZarejestrujProgram.Controls.Add(this.tbKlucz);
            this.gbZarejestrujProgram.Controls.Add(this.lWpiszKlucz);
            this.gbZarejestrujProgram.Controls.Add(this.bZarejestruj);
            this.gbZarejestrujProgram.Location = new System.Drawing.Point(3, 276);
            this.gbZarejestrujProgram.Name = "gbZarejestrujProgram";
            this.gbZarejestrujProgram.Size = new System.Drawing.Size(527, 89);
            this.gbZarejestrujProgram.TabIndex = 1;
            this.gbZarejestrujProgram.TabStop = false;
            this.gbZarejestrujProgram.Text = "Wprowadź klucz rejestracyjny";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Arial Black", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label4.ForeColor = System.Drawing.Color.SkyBlue;
            this.label4.Location = new System.Drawing.Point(6, 23);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(44, 38);
            this.label4.TabIndex = 0;
            this.label4.Text = "2.";
            // 
            // tbKlucz
            // 
            this.tbKlucz.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbKlucz.Location = new System.Drawing.Point(208, 32);
            this.tbKlucz.Name = "tbKlucz";
            this.tbKlucz.Size = new System.Drawing.Size(221, 20);
            this.tbKlucz.TabIndex = 2;
            // 
            // lWpiszKlucz
            // 
            this.lWpiszKlucz.AutoSize = true;
            this.lWpiszKlucz.Location = new System.Drawing.Point(52, 35);
            this.lWpiszKlucz.Name = "lWpiszKlucz";
            this.lWpiszKlucz.Size = new System.Drawing.Size(150, 13);
            this.lWpiszKlucz.TabIndex = 1;
            this.lWpiszKlucz.Text = "Wprowadź klucz rejestracyjny:";
            // 
            // bZarejestruj
            // 
            this.bZarejestruj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bZarejestruj.Location = new System.Drawing.Point(435, 30);
            this.bZarejestruj.Name = "bZarejestruj";
            this.bZarejestruj.Size = new System.Drawing.Size(86, 23);
            this.bZarejestruj.TabIndex = 3;
            this.bZarejestruj.Text = "Zapisz";
            this.bZarejestruj.UseVisualStyleBackColor = true;
            this.bZarejestruj.Click += new System.EventHandler(this.bZarejestruj_Click);
            // 
            // bAnuluj
            // 
            this.bAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bAnuluj.Location = new System.Drawing.Point(426, 417);
            this.bAnuluj.Name = "bAnuluj";
            this.bAnuluj.Size = new System.Drawing.Size(119, 23);
            this.bAnuluj.TabIndex = 2;
            this.bAnuluj.Text = "Anuluj rejestrację";
            this.bAnuluj.UseVisualStyleBackColor = true;
            // 
            // pnlRejestracja
            // 
            this.pnlRejestracja.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlRejestracja.Controls.Add(this.gbZarejestrujProgram);
            this.pnlRejestracja.Controls.Add(this.gbUzyskajKlucz);
            this.pnlRejestracja.Location = new System.Drawing.Point(12, 44);
            this.pnlRejestracja.Name = "pnlRejestracja";
            this.pnlRejestracja.Size = new System.Drawing.Size(533, 367);
            this.pnlRejestracja.TabIndex = 3;
            this.pnlRejestracja.Visible = false;
            // 
            // pnlOczekiwanie
            // 
            this.pnlOczekiwanie.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlOczekiwanie.Controls.Add(this.label5);
            this.pnlOczekiwanie.Location = new System.Drawing.Point(12, 44);
            this.pnlOczekiwanie.Name = "pnlOczekiwanie";
            this.pnlOczekiwanie.Size = new System.Drawing.Size(533, 367);
            this.pnlOczekiwanie.TabIndex = 4;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(3, 3);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(252, 13);
            this.label5.TabIndex = 1;
            this.label5.Text = "Zamknij Excel-a, aby zarejestrować program Ixdavel...";
            // 
            // timer
            // 
            this.timer.Enabled = true;
            this.timer.Interval = 250;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // pbLogo
            // 
            this.pbLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pbLogo.Image = ((System.Drawing.Image)(resources.GetObject("pbLogo.Image")));
            this.pbLogo.InitialImage = null;
            this.pbLogo.Location = new System.Drawing.Point(3, 3);
            this.pbLogo.Name = "pbLogo";
            this.pbLogo.Size = new System.Drawing.Size(94, 32);
            this.pbLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbLogo.TabIndex = 2;
            this.pbLogo.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.pbLogo);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(557, 38);
            this.panel1.TabIndex = 5;
            // 
            // Rejestracja
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(557, 452);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.bAnuluj);
            this.Controls.Add(this.pnlRejestracja);
            this.Controls.Add(this.pnlOczekiwanie);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Rejestracja";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Rejestracja";
            this.TopMost = true;
            this.gbUzyskajKlucz.ResumeLayout(false);
            this.gbUzyskajKlucz.PerformLayout();
            this.gbDaneDodatkowe.ResumeLayout(false);
            this.gbDaneDodatkowe.PerformLayout();
            this.gbZarejestrujProgram.ResumeLayout(false);
            this.gbZarejestrujProgram.PerformLayout();
            this.pnlRejestracja.ResumeLayout(false);
            this.pnlOczekiwanie.ResumeLayout(false);
            this.pnlOczekiwanie.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox gbUzyskajKlucz;
        private System.Windows.Forms.TextBox tbEmail;
        private System.Windows.Forms.Label lAdresEmail;
        private System.Windows.Forms.Button bPrzeslij;
        private System.Windows.Forms.GroupBox gbZarejestrujProgram;
        private System.Windows.Forms.TextBox tbKlucz;
        private System.Windows.Forms.Label lWpiszKlucz;
        private System.Windows.Forms.Button bZarejestruj;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button bAnuluj;
        private System.Windows.Forms.Label lKluczRejestracyjnyInfo;
        private System.Windows.Forms.GroupBox gbDaneDodatkowe;
        private System.Windows.Forms.TextBox tbTelefon;
        private System.Windows.Forms.TextBox tbFirma;
        private System.Windows.Forms.TextBox tbNazwisko;
        private System.Windows.Forms.TextBox tbImie;
        private System.Windows.Forms.Label lTelefon;
        private System.Windows.Forms.Label lFirma;
        private System.Windows.Forms.Label lNazwisko;
        private System.Windows.Forms.Label lImie;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbDoddatkowySkladnik;
        private System.Windows.Forms.Panel pnlRejestracja;
        private System.Windows.Forms.Panel pnlOczekiwanie;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Timer timer;
        private System.Windows.Forms.PictureBox pbLogo;
        private System.Windows.Forms.Panel panel1;
    }
}
