namespace MireMex.Kontrolki
{
    partial class szWlasciwosciModelu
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
            this.pbSerwerOLAP = new System.Windows.Forms.PictureBox();
            this.pbZrodloDanych = new System.Windows.Forms.PictureBox();
            this.lSerwerDanych = new System.Windows.Forms.Label();
            this.lSqlLokalizacja = new System.Windows.Forms.Label();
            this.lSqlSposobAutoryzacji = new System.Windows.Forms.Label();
            this.lSerwerOLAP = new System.Windows.Forms.Label();
            this.lSqlTypSerwera = new System.Windows.Forms.Label();
            this.lOLAPTypSerwera = new System.Windows.Forms.Label();
            this.lOLAPSposobAutoryzacji = new System.Windows.Forms.Label();
            this.lOLAPLokalizacja = new System.Windows.Forms.Label();
            this.lSqlTypSerweraWartosc = new System.Windows.Forms.Label();
            this.lSqlSposobAutoryzacjiWartosc = new System.Windows.Forms.Label();
            this.lSqlLokalizacjaWartosc = new System.Windows.Forms.Label();
            this.lOLAPTypSerweraWartosc = new System.Windows.Forms.Label();
            this.lOLAPSposobAutoryzacjiWartosc = new System.Windows.Forms.Label();
            this.lOLAPLokalizacjaWartosc = new System.Windows.Forms.Label();
            this.lStanModelu = new System.Windows.Forms.Label();
            this.pbModelStan = new System.Windows.Forms.PictureBox();
            this.lTypSerwera = new System.Windows.Forms.Label();
            this.bEdytujKostke = new System.Windows.Forms.Button();
            this.bDodajKostke = new System.Windows.Forms.Button();
            this.bUsunKostke = new System.Windows.Forms.Button();
            this.bEksportujModel = new System.Windows.Forms.Button();
            this.bImportujModel = new System.Windows.Forms.Button();
            this.gbEksportowanie = new System.Windows.Forms.GroupBox();
            this.tbEksportowanieOpis = new System.Windows.Forms.TextBox();
            this.tbOpisModelu = new System.Windows.Forms.TextBox();
            this.lOpisUzytkownika = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pbSerwerOLAP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbZrodloDanych)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbModelStan)).BeginInit();
            this.gbEksportowanie.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pbSerwerOLAP
            // 
            this.pbSerwerOLAP.Image = global::MireMex.Properties.Resources.kostka;
            this.pbSerwerOLAP.Location = new System.Drawing.Point(3, 154);
            this.pbSerwerOLAP.Name = "pbSerwerOLAP";
            this.pbSerwerOLAP.Size = new System.Drawing.Size(16, 16);
            this.pbSerwerOLAP.TabIndex = 9;
            this.pbSerwerOLAP.TabStop = false;
            // 
            // pbZrodloDanych
            // 
            this.pbZrodloDanych.Image = global::MireMex.Properties.Resources.serwer_mssql;
            this.pbZrodloDanych.Location = new System.Drawing.Point(3, 61);
            this.pbZrodloDanych.Name = "pbZrodloDanych";
            this.pbZrodloDanych.Size = new System.Drawing.Size(16, 16);
            this.pbZrodloDanych.TabIndex = 10;
            this.pbZrodloDanych.TabStop = false;
            // 
            // lSerwerDanych
            // 
            this.lSerwerDanych.AutoSize = true;
            this.lSerwerDanych.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lSerwerDanych.Location = new System.Drawing.Point(25, 64);
            this.lSerwerDanych.Name = "lSerwerDanych";
            this.lSerwerDanych.Size = new System.Drawing.Size(95, 13);
            this.lSerwerDanych.TabIndex = 11;
            this.lSerwerDanych.Text = "Serwer danych:";
            // 
            // lSqlLokalizacja
            // 
            this.lSqlLokalizacja.AutoSize = true;
            this.lSqlLokalizacja.Location = new System.Drawing.Point(32, 110);
            this.lSqlLokalizacja.Name = "lSqlLokalizacja";
            this.lSqlLokalizacja.Size = new System.Drawing.Size(63, 13);
            this.lSqlLokalizacja.TabIndex = 12;
            this.lSqlLokalizacja.Text = "Lokalizacja:";
            // 
            // lSqlSposobAutoryzacji
            // 
            this.lSqlSposobAutoryzacji.AutoSize = true;
            this.lSqlSposobAutoryzacji.Location = new System.Drawing.Point(32, 128);
            this.lSqlSposobAutoryzacji.Name = "lSqlSposobAutoryzacji";
            this.lSqlSposobAutoryzacji.Size = new System.Drawing.Size(99, 13);
            this.lSqlSposobAutoryzacji.TabIndex = 13;
            this.lSqlSposobAutoryzacji.Text = "Sposób autoryzacji:";
            // 
            // lSerwerOLAP
            // 
            this.lSerwerOLAP.AutoSize = true;
            this.lSerwerOLAP.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lSerwerOLAP.Location = new System.Drawing.Point(25, 157);
            this.lSerwerOLAP.Name = "lSerwerOLAP";
            this.lSerwerOLAP.Size = new System.Drawing.Size(86, 13);
            this.lSerwerOLAP.TabIndex = 14;
            this.lSerwerOLAP.Text = "Serwer OLAP:";
            // 
            // lSqlTypSerwera
            // 
            this.lSqlTypSerwera.AutoSize = true;
            this.lSqlTypSerwera.Location = new System.Drawing.Point(32, 92);
            this.lSqlTypSerwera.Name = "lSqlTypSerwera";
            this.lSqlTypSerwera.Size = new System.Drawing.Size(68, 13);
            this.lSqlTypSerwera.TabIndex = 15;
            this.lSqlTypSerwera.Text = "Typ serwera:";
            // 
            // lOLAPTypSerwera
            // 
            this.lOLAPTypSerwera.AutoSize = true;
            this.lOLAPTypSerwera.Location = new System.Drawing.Point(32, 187);
            this.lOLAPTypSerwera.Name = "lOLAPTypSerwera";
            this.lOLAPTypSerwera.Size = new System.Drawing.Size(68, 13);
            this.lOLAPTypSerwera.TabIndex = 18;
            this.lOLAPTypSerwera.Text = "Typ serwera:";
            // 
            // lOLAPSposobAutoryzacji
            // 
            this.lOLAPSposobAutoryzacji.AutoSize = true;
            this.lOLAPSposobAutoryzacji.Location = new System.Drawing.Point(32, 223);
            this.lOLAPSposobAutoryzacji.Name = "lOLAPSposobAutoryzacji";
            this.lOLAPSposobAutoryzacji.Size = new System.Drawing.Size(99, 13);
            this.lOLAPSposobAutoryzacji.TabIndex = 17;
            this.lOLAPSposobAutoryzacji.Text = "Sposób autoryzacji:";
            // 
            // lOLAPLokalizacja
            // 
            this.lOLAPLokalizacja.AutoSize = true;
            this.lOLAPLokalizacja.Location = new System.Drawing.Point(32, 205);
            this.lOLAPLokalizacja.Name = "lOLAPLokalizacja";
            this.lOLAPLokalizacja.Size = new System.Drawing.Size(63, 13);
            this.lOLAPLokalizacja.TabIndex = 16;
            this.lOLAPLokalizacja.Text = "Lokalizacja:";
            // 
            // lSqlTypSerweraWartosc
            // 
            this.lSqlTypSerweraWartosc.AutoSize = true;
            this.lSqlTypSerweraWartosc.Location = new System.Drawing.Point(141, 92);
            this.lSqlTypSerweraWartosc.Name = "lSqlTypSerweraWartosc";
            this.lSqlTypSerweraWartosc.Size = new System.Drawing.Size(68, 13);
            this.lSqlTypSerweraWartosc.TabIndex = 21;
            this.lSqlTypSerweraWartosc.Text = "Typ serwera:";
            // 
            // lSqlSposobAutoryzacjiWartosc
            // 
            this.lSqlSposobAutoryzacjiWartosc.AutoSize = true;
            this.lSqlSposobAutoryzacjiWartosc.Location = new System.Drawing.Point(141, 128);
            this.lSqlSposobAutoryzacjiWartosc.Name = "lSqlSposobAutoryzacjiWartosc";
            this.lSqlSposobAutoryzacjiWartosc.Size = new System.Drawing.Size(99, 13);
            this.lSqlSposobAutoryzacjiWartosc.TabIndex = 20;
            this.lSqlSposobAutoryzacjiWartosc.Text = "Sposób autoryzacji:";
            // 
            // lSqlLokalizacjaWartosc
            // 
            this.lSqlLokalizacjaWartosc.AutoSize = true;
            this.lSqlLokalizacjaWartosc.Location = new System.Drawing.Point(141, 110);
            this.lSqlLokalizacjaWartosc.Name = "lSqlLokalizacjaWartosc";
            this.lSqlLokalizacjaWartosc.Size = new System.Drawing.Size(63, 13);
            this.lSqlLokalizacjaWartosc.TabIndex = 19;
            this.lSqlLokalizacjaWartosc.Text = "Lokalizacja:";
            // 
            // lOLAPTypSerweraWartosc
            // 
            this.lOLAPTypSerweraWartosc.AutoSize = true;
            this.lOLAPTypSerweraWartosc.Location = new System.Drawing.Point(141, 187);
            this.lOLAPTypSerweraWartosc.Name = "lOLAPTypSerweraWartosc";
            this.lOLAPTypSerweraWartosc.Size = new System.Drawing.Size(68, 13);
            this.lOLAPTypSerweraWartosc.TabIndex = 24;
            this.lOLAPTypSerweraWartosc.Text = "Typ serwera:";
            // 
            // lOLAPSposobAutoryzacjiWartosc
            // 
            this.lOLAPSposobAutoryzacjiWartosc.AutoSize = true;
            this.lOLAPSposobAutoryzacjiWartosc.Location = new System.Drawing.Point(141, 223);
            this.lOLAPSposobAutoryzacjiWartosc.Name = "lOLAPSposobAutoryzacjiWartosc";
            this.lOLAPSposobAutoryzacjiWartosc.Size = new System.Drawing.Size(99, 13);
            this.lOLAPSposobAutoryzacjiWartosc.TabIndex = 23;
            this.lOLAPSposobAutoryzacjiWartosc.Text = "Sposób autoryzacji:";
            // 
            // lOLAPLokalizacjaWartosc
            // 
            this.lOLAPLokalizacjaWartosc.AutoSize = true;
            this.lOLAPLokalizacjaWartosc.Location = new System.Drawing.Point(141, 205);
            this.lOLAPLokalizacjaWartosc.Name = "lOLAPLokalizacjaWartosc";
            this.lOLAPLokalizacjaWartosc.Size = new System.Drawing.Size(63, 13);
            this.lOLAPLokalizacjaWartosc.TabIndex = 22;
            this.lOLAPLokalizacjaWartosc.Text = "Lokalizacja:";
            // 
            // lStanModelu
            // 
            this.lStanModelu.AutoSize = true;
            this.lStanModelu.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lStanModelu.Location = new System.Drawing.Point(25, 6);
            this.lStanModelu.Name = "lStanModelu";
            this.lStanModelu.Size = new System.Drawing.Size(81, 13);
            this.lStanModelu.TabIndex = 26;
            this.lStanModelu.Text = "Stan modelu:";
            // 
            // pbModelStan
            // 
            this.pbModelStan.Image = global::MireMex.Properties.Resources.model_tymczasowy;
            this.pbModelStan.Location = new System.Drawing.Point(3, 3);
            this.pbModelStan.Name = "pbModelStan";
            this.pbModelStan.Size = new System.Drawing.Size(16, 16);
            this.pbModelStan.TabIndex = 25;
            this.pbModelStan.TabStop = false;
            // 
            // lTypSerwera
            // 
            this.lTypSerwera.AutoSize = true;
            this.lTypSerwera.Location = new System.Drawing.Point(32, 37);
            this.lTypSerwera.Name = "lTypSerwera";
            this.lTypSerwera.Size = new System.Drawing.Size(68, 13);
            this.lTypSerwera.TabIndex = 27;
            this.lTypSerwera.Text = "Typ serwera:";
            // 
            // bEdytujKostke
            // 
            this.bEdytujKostke.BackgroundImage = global::MireMex.Properties.Resources.kostka_edytuj;
            this.bEdytujKostke.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bEdytujKostke.Location = new System.Drawing.Point(140, 248);
            this.bEdytujKostke.Name = "bEdytujKostke";
            this.bEdytujKostke.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bEdytujKostke.Size = new System.Drawing.Size(100, 26);
            this.bEdytujKostke.TabIndex = 28;
            this.bEdytujKostke.Text = "Edytuj";
            this.bEdytujKostke.UseVisualStyleBackColor = true;
            this.bEdytujKostke.Click += new System.EventHandler(this.bEdytujKostke_Click);
            // 
            // bDodajKostke
            // 
            this.bDodajKostke.BackgroundImage = global::MireMex.Properties.Resources.kostka_dodaj;
            this.bDodajKostke.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bDodajKostke.Location = new System.Drawing.Point(35, 248);
            this.bDodajKostke.Name = "bDodajKostke";
            this.bDodajKostke.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bDodajKostke.Size = new System.Drawing.Size(100, 26);
            this.bDodajKostke.TabIndex = 29;
            this.bDodajKostke.Text = "Dodaj";
            this.bDodajKostke.UseVisualStyleBackColor = true;
            this.bDodajKostke.Click += new System.EventHandler(this.bDodajKostke_Click);
            // 
            // bUsunKostke
            // 
            this.bUsunKostke.BackgroundImage = global::MireMex.Properties.Resources.kostka_usun;
            this.bUsunKostke.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bUsunKostke.Location = new System.Drawing.Point(246, 248);
            this.bUsunKostke.Name = "bUsunKostke";
            this.bUsunKostke.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bUsunKostke.Size = new System.Drawing.Size(100, 26);
            this.bUsunKostke.TabIndex = 30;
            this.bUsunKostke.Text = "Usuń";
            this.bUsunKostke.UseVisualStyleBackColor = true;
            this.bUsunKostke.Click += new System.EventHandler(this.bUsunKostke_Click);
            // 
            // bEksportujModel
            // 
            this.bEksportujModel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bEksportujModel.BackgroundImage = global::MireMex.Properties.Resources.ikona_exportuj;
            this.bEksportujModel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bEksportujModel.Location = new System.Drawing.Point(146, 80);
            this.bEksportujModel.Name = "bEksportujModel";
            this.bEksportujModel.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bEksportujModel.Size = new System.Drawing.Size(100, 26);
            this.bEksportujModel.TabIndex = 32;
            this.bEksportujModel.Text = "Eksportuj";
            this.bEksportujModel.UseVisualStyleBackColor = true;
            this.bEksportujModel.Click += new System.EventHandler(this.bEksportujModel_Click);
            // 
            // bImportujModel
            // 
            this.bImportujModel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bImportujModel.BackgroundImage = global::MireMex.Properties.Resources.ikona_importuj;
            this.bImportujModel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bImportujModel.Location = new System.Drawing.Point(252, 80);
            this.bImportujModel.Name = "bImportujModel";
            this.bImportujModel.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bImportujModel.Size = new System.Drawing.Size(100, 26);
            this.bImportujModel.TabIndex = 31;
            this.bImportujModel.Text = "Importuj";
            this.bImportujModel.UseVisualStyleBackColor = true;
            this.bImportujModel.Click += new System.EventHandler(this.bImportujModel_Click);
            // 
            // gbEksportowanie
            // 
            this.gbEksportowanie.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.gbEksportowanie.Controls.Add(this.tbEksportowanieOpis);
            this.gbEksportowanie.Controls.Add(this.bImportujModel);
            this.gbEksportowanie.Controls.Add(this.bEksportujModel);
            this.gbEksportowanie.Location = new System.Drawing.Point(3, 390);
            this.gbEksportowanie.Name = "gbEksportowanie";
            this.gbEksportowanie.Size = new System.Drawing.Size(358, 112);
            this.gbEksportowanie.TabIndex = 33;
            this.gbEksportowanie.TabStop = false;
            this.gbEksportowanie.Text = "Eksport/import schematu modelu";
            // 
            // tbEksportowanieOpis
            // 
            this.tbEksportowanieOpis.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tbEksportowanieOpis.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(223)))), ((int)(((byte)(240)))));
            this.tbEksportowanieOpis.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbEksportowanieOpis.Location = new System.Drawing.Point(6, 19);
            this.tbEksportowanieOpis.Multiline = true;
            this.tbEksportowanieOpis.Name = "tbEksportowanieOpis";
            this.tbEksportowanieOpis.Size = new System.Drawing.Size(346, 55);
            this.tbEksportowanieOpis.TabIndex = 34;
            this.tbEksportowanieOpis.Text = "Za pomocą funkcji eksportu i importu schematu modelu możesz przenosić projekt modelu (m.in. jego miary, wymiary oraz elementy wymiarów) między komputerami";
            // 
            // tbOpisModelu
            // 
            this.tbOpisModelu.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tbOpisModelu.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(223)))), ((int)(((byte)(240)))));
            this.tbOpisModelu.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbOpisModelu.Location = new System.Drawing.Point(35, 319);
            this.tbOpisModelu.Multiline = true;
            this.tbOpisModelu.Name = "tbOpisModelu";
            this.tbOpisModelu.ReadOnly = true;
            this.tbOpisModelu.Size = new System.Drawing.Size(320, 65);
            this.tbOpisModelu.TabIndex = 34;
            // 
            // lOpisUzytkownika
            // 
            this.lOpisUzytkownika.AutoSize = true;
            this.lOpisUzytkownika.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lOpisUzytkownika.Location = new System.Drawing.Point(25, 289);
            this.lOpisUzytkownika.Name = "lOpisUzytkownika";
            this.lOpisUzytkownika.Size = new System.Drawing.Size(110, 13);
            this.lOpisUzytkownika.TabIndex = 36;
            this.lOpisUzytkownika.Text = "Opis użytkownika:";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::MireMex.Properties.Resources.atrybut_wlasciwosci;
            this.pictureBox1.Location = new System.Drawing.Point(3, 286);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(16, 16);
            this.pictureBox1.TabIndex = 35;
            this.pictureBox1.TabStop = false;
            // 
            // szWlasciwosciModelu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(223)))), ((int)(((byte)(240)))));
            this.Controls.Add(this.lOpisUzytkownika);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.tbOpisModelu);
            this.Controls.Add(this.gbEksportowanie);
            this.Controls.Add(this.bUsunKostke);
            this.Controls.Add(this.bDodajKostke);
            this.Controls.Add(this.bEdytujKostke);
            this.Controls.Add(this.lTypSerwera);
            this.Controls.Add(this.lStanModelu);
            this.Controls.Add(this.pbModelStan);
            this.Controls.Add(this.lOLAPTypSerweraWartosc);
            this.Controls.Add(this.lOLAPSposobAutoryzacjiWartosc);
            this.Controls.Add(this.lOLAPLokalizacjaWartosc);
            this.Controls.Add(this.lSqlTypSerweraWartosc);
            this.Controls.Add(this.lSqlSposobAutoryzacjiWartosc);
            this.Controls.Add(this.lSqlLokalizacjaWartosc);
            this.Controls.Add(this.lOLAPTypSerwera);
            this.Controls.Add(this.lOLAPSposobAutoryzacji);
            this.Controls.Add(this.lOLAPLokalizacja);
            this.Controls.Add(this.lSqlTypSerwera);
            this.Controls.Add(this.lSerwerOLAP);
            this.Controls.Add(this.lSqlSposobAutoryzacji);
            this.Controls.Add(this.lSqlLokalizacja);
            this.Controls.Add(this.lSerwerDanych);
            this.Controls.Add(this.pbZrodloDanych);
            this.Controls.Add(this.pbSerwerOLAP);
            this.Name = "szWlasciwosciModelu";
            this.Size = new System.Drawing.Size(364, 505);
            ((System.ComponentModel.ISupportInitialize)(this.pbSerwerOLAP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbZrodloDanych)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbModelStan)).EndInit();
            this.gbEksportowanie.ResumeLayout(false);
            this.gbEksportowanie.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.PictureBox pbSerwerOLAP;
        private System.Windows.Forms.PictureBox pbZrodloDanych;
        private System.Windows.Forms.Label lSerwerDanych;
        private System.Windows.Forms.Label lSqlLokalizacja;
        private System.Windows.Forms.Label lSqlSposobAutoryzacji;
        private System.Windows.Forms.Label lSerwerOLAP;
        private System.Windows.Forms.Label lSqlTypSerwera;
        private System.Windows.Forms.Label lOLAPTypSerwera;
        private System.Windows.Forms.Label lOLAPSposobAutoryzacji;
        private System.Windows.Forms.Label lOLAPLokalizacja;
        private System.Windows.Forms.Label lSqlTypSerweraWartosc;
        private System.Windows.Forms.Label lSqlSposobAutoryzacjiWartosc;
        private System.Windows.Forms.Label lSqlLokalizacjaWartosc;
        private System.Windows.Forms.Label lOLAPTypSerweraWartosc;
        private System.Windows.Forms.Label lOLAPSposobAutoryzacjiWartosc;
        private System.Windows.Forms.Label lOLAPLokalizacjaWartosc;
        private System.Windows.Forms.Label lStanModelu;
        private System.Windows.Forms.PictureBox pbModelStan;
        private System.Windows.Forms.Label lTypSerwera;
        private System.Windows.Forms.Button bEdytujKostke;
        private System.Windows.Forms.Button bDodajKostke;
        private System.Windows.Forms.Button bUsunKostke;
        private System.Windows.Forms.Button bEksportujModel;
        private System.Windows.Forms.Button bImportujModel;
        private System.Windows.Forms.GroupBox gbEksportowanie;
        private System.Windows.Forms.TextBox tbEksportowanieOpis;
        private System.Windows.Forms.TextBox tbOpisModelu;
        private System.Windows.Forms.Label lOpisUzytkownika;
        private System.Windows.Forms.PictureBox pictureBox1;
    }
}
