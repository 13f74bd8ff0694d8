namespace MireMex.Kontrolki
{
	partial class LokalizacjaSerweraDanych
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
			this.pnlServerMsSQL = new System.Windows.Forms.Panel();
			this.tbAdresSerweraSQL = new System.Windows.Forms.ComboBox();
			this.lNazwaSerwera = new System.Windows.Forms.Label();
			this.lAdresSerweraSQL = new System.Windows.Forms.Label();
			this.tbNazwaSerweraSQL = new System.Windows.Forms.TextBox();
			this.lSposobAutoryzacji = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.rbPytajONazweUzytkownikaIHasla = new System.Windows.Forms.RadioButton();
			this.lHaslo = new System.Windows.Forms.Label();
			this.lLogin = new System.Windows.Forms.Label();
			this.rbUzyjNazwyUzytkownikaIHasla = new System.Windows.Forms.RadioButton();
			this.rbUwierzytelnienieWindows = new System.Windows.Forms.RadioButton();
			this.tbLogin = new System.Windows.Forms.TextBox();
			this.tbHaslo = new System.Windows.Forms.TextBox();
			this.pnlServerAccess = new System.Windows.Forms.Panel();
			this.tbNazwaSerweraAccess = new System.Windows.Forms.TextBox();
			this.lNazwaSerweraMDB = new System.Windows.Forms.Label();
			this.lPolozeniePlikuMDB = new System.Windows.Forms.Label();
			this.bPrzegladaj = new System.Windows.Forms.Button();
			this.tbAdresSerweraAccess = new System.Windows.Forms.TextBox();
			this.lOpisSerweraAccessIstniejacy = new System.Windows.Forms.Label();
			this.lOpisSerweraAccessNowy = new System.Windows.Forms.Label();
			this.cbTypZrodla = new System.Windows.Forms.ComboBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.lTypSerweraDanych = new System.Windows.Forms.Label();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.pnlServerMsSQL.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.pnlServerAccess.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlServerMsSQL
			// 
			this.pnlServerMsSQL.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.pnlServerMsSQL.Controls.Add(this.tbAdresSerweraSQL);
			this.pnlServerMsSQL.Controls.Add(this.lNazwaSerwera);
			this.pnlServerMsSQL.Controls.Add(this.lAdresSerweraSQL);
			this.pnlServerMsSQL.Controls.Add(this.tbNazwaSerweraSQL);
			this.pnlServerMsSQL.Controls.Add(this.lSposobAutoryzacji);
			this.pnlServerMsSQL.Controls.Add(this.groupBox1);
			this.pnlServerMsSQL.Location = new System.Drawing.Point(3, 9);
			this.pnlServerMsSQL.Name = "pnlServerMsSQL";
			this.pnlServerMsSQL.Size = new System.Drawing.Size(499, 187);
			this.pnlServerMsSQL.TabIndex = 1;
			// 
			// tbAdresSerweraSQL
			// 
			this.tbAdresSerweraSQL.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.tbAdresSerweraSQL.FormattingEnabled = true;
			this.tbAdresSerweraSQL.Location = new System.Drawing.Point(150, 5);
			this.tbAdresSerweraSQL.Name = "tbAdresSerweraSQL";
			this.tbAdresSerweraSQL.Size = new System.Drawing.Size(346, 21);
			this.tbAdresSerweraSQL.TabIndex = 7;
			this.tbAdresSerweraSQL.DropDown += new System.EventHandler(this.tbAdresSerweraSQL_DropDown);
			this.tbAdresSerweraSQL.TextChanged += new System.EventHandler(this.tbAdresSerweraSQL_TextChanged);
			// 
			// lNazwaSerwera
			// 
			this.lNazwaSerwera.AutoSize = true;
			this.lNazwaSerwera.Location = new System.Drawing.Point(5, 154);
			this.lNazwaSerwera.Name = "lNazwaSerwera";
			this.lNazwaSerwera.Size = new System.Drawing.Size(83, 13);
			this.lNazwaSerwera.TabIndex = 4;
			this.lNazwaSerwera.Text = "Nazwa serwera:";
			// 
			// lAdresSerweraSQL
			// 
			this.lAdresSerweraSQL.AutoSize = true;
			this.lAdresSerweraSQL.Location = new System.Drawing.Point(5, 8);
			this.lAdresSerweraSQL.Name = "lAdresSerweraSQL";
			this.lAdresSerweraSQL.Size = new System.Drawing.Size(101, 13);
			this.lAdresSerweraSQL.TabIndex = 0;
			this.lAdresSerweraSQL.Text = "Adres serwera SQL:";
			// 
			// tbNazwaSerweraSQL
			// 
			this.tbNazwaSerweraSQL.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.tbNazwaSerweraSQL.Location = new System.Drawing.Point(150, 151);
			this.tbNazwaSerweraSQL.Name = "tbNazwaSerweraSQL";
			this.tbNazwaSerweraSQL.Size = new System.Drawing.Size(346, 20);
			this.tbNazwaSerweraSQL.TabIndex = 5;
			this.tbNazwaSerweraSQL.TextChanged += new System.EventHandler(this.UstalAktywnoscKontrolek);
			// 
			// lSposobAutoryzacji
			// 
			this.lSposobAutoryzacji.AutoSize = true;
			this.lSposobAutoryzacji.Location = new System.Drawing.Point(5, 32);
			this.lSposobAutoryzacji.Name = "lSposobAutoryzacji";
			this.lSposobAutoryzacji.Size = new System.Drawing.Size(99, 13);
			this.lSposobAutoryzacji.TabIndex = 2;
			this.lSposobAutoryzacji.Text = "Sposób autoryzacji:";
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.rbPytajONazweUzytkownikaIHasla);
			this.groupBox1.Controls.Add(this.lHaslo);
			this.groupBox1.Controls.Add(this.lLogin);
			this.groupBox1.Controls.Add(this.rbUzyjNazwyUzytkownikaIHasla);
			this.groupBox1.Controls.Add(this.rbUwierzytelnienieWindows);
			this.groupBox1.Controls.Add(this.tbLogin);
			this.groupBox1.Controls.Add(this.tbHaslo);
			this.groupBox1.Location = new System.Drawing.Point(150, 23);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(346, 122);
			this.groupBox1.TabIndex = 3;
			this.groupBox1.TabStop = false;
			this.groupBox1.Resize += new System.EventHandler(this.groupBox1_Resize);
			// 
			// rbPytajONazweUzytkownikaIHasla
			// 
			this.rbPytajONazweUzytkownikaIHasla.AutoSize = true;
			this.rbPytajONazweUzytkownikaIHasla.Location = new System.Drawing.Point(15, 42);
			this.rbPytajONazweUzytkownikaIHasla.Name = "rbPytajONazweUzytkownikaIHasla";
			this.rbPytajONazweUzytkownikaIHasla.Size = new System.Drawing.Size(188, 17);
			this.rbPytajONazweUzytkownikaIHasla.TabIndex = 1;
			this.rbPytajONazweUzytkownikaIHasla.Text = "Pytaj o nazwę użytkownika i hasło";
			this.rbPytajONazweUzytkownikaIHasla.UseVisualStyleBackColor = true;
			this.rbPytajONazweUzytkownikaIHasla.Click += new System.EventHandler(this.UstalAktywnoscKontrolek);
			// 
			// lHaslo
			// 
			this.lHaslo.AutoSize = true;
			this.lHaslo.Location = new System.Drawing.Point(165, 91);
			this.lHaslo.Name = "lHaslo";
			this.lHaslo.Size = new System.Drawing.Size(39, 13);
			this.lHaslo.TabIndex = 5;
			this.lHaslo.Text = "Hasło:";
			// 
			// lLogin
			// 
			this.lLogin.AutoSize = true;
			this.lLogin.Location = new System.Drawing.Point(27, 91);
			this.lLogin.Name = "lLogin";
			this.lLogin.Size = new System.Drawing.Size(36, 13);
			this.lLogin.TabIndex = 3;
			this.lLogin.Text = "Login:";
			// 
			// rbUzyjNazwyUzytkownikaIHasla
			// 
			this.rbUzyjNazwyUzytkownikaIHasla.AutoSize = true;
			this.rbUzyjNazwyUzytkownikaIHasla.Checked = true;
			this.rbUzyjNazwyUzytkownikaIHasla.Location = new System.Drawing.Point(15, 65);
			this.rbUzyjNazwyUzytkownikaIHasla.Name = "rbUzyjNazwyUzytkownikaIHasla";
			this.rbUzyjNazwyUzytkownikaIHasla.Size = new System.Drawing.Size(241, 17);
			this.rbUzyjNazwyUzytkownikaIHasla.TabIndex = 2;
			this.rbUzyjNazwyUzytkownikaIHasla.TabStop = true;
			this.rbUzyjNazwyUzytkownikaIHasla.Text = "Użyj następującej nazwy użytkownika i hasła:";
			this.rbUzyjNazwyUzytkownikaIHasla.UseVisualStyleBackColor = true;
			this.rbUzyjNazwyUzytkownikaIHasla.Click += new System.EventHandler(this.UstalAktywnoscKontrolek);
			// 
			// rbUwierzytelnienieWindows
			// 
			this.rbUwierzytelnienieWindows.AutoSize = true;
			this.rbUwierzytelnienieWindows.Location = new System.Drawing.Point(15, 19);
			this.rbUwierzytelnienieWindows.Name = "rbUwierzytelnienieWindows";
			this.rbUwierzytelnienieWindows.Size = new System.Drawing.Size(210, 17);
			this.rbUwierzytelnienieWindows.TabIndex = 0;
			this.rbUwierzytelnienieWindows.Text = "Użyj uwierzytelnienia systemu Windows";
			this.rbUwierzytelnienieWindows.UseVisualStyleBackColor = true;
			this.rbUwierzytelnienieWindows.Click += new System.EventHandler(this.UstalAktywnoscKontrolek);
			// 
			// tbLogin
			// 
			this.tbLogin.Location = new System.Drawing.Point(69, 88);
			this.tbLogin.Name = "tbLogin";
			this.tbLogin.Size = new System.Drawing.Size(90, 20);
			this.tbLogin.TabIndex = 4;
			this.tbLogin.TextChanged += new System.EventHandler(this.UstalAktywnoscKontrolek);
			// 
			// tbHaslo
			// 
			this.tbHaslo.Font = new System.Drawing.Font("Wingdings", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
			this.tbHaslo.Location = new System.Drawing.Point(210, 88);
			this.tbHaslo.Name = "tbHaslo";
			this.tbHaslo.PasswordChar = 'l';
			this.tbHaslo.Size = new System.Drawing.Size(90, 20);
			this.tbHaslo.TabIndex = 6;
			this.tbHaslo.TextChanged += new System.EventHandler(this.UstalAktywnoscKontrolek);
			// 
			// pnlServerAccess
			// 
			this.pnlServerAccess.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.pnlServerAccess.Controls.Add(this.tbNazwaSerweraAccess);
			this.pnlServerAccess.Controls.Add(this.lNazwaSerweraMDB);
			this.pnlServerAccess.Controls.Add(this.lPolozeniePlikuMDB);
			this.pnlServerAccess.Controls.Add(this.bPrzegladaj);
			this.pnlServerAccess.Controls.Add(this.tbAdresSerweraAccess);
			this.pnlServerAccess.Controls.Add(this.lOpisSerweraAccessIstniejacy);
			this.pnlServerAccess.Controls.Add(this.lOpisSerweraAccessNowy);
			this.pnlServerAccess.Location = new System.Drawing.Point(3, 9);
			this.pnlServerAccess.Name = "pnlServerAccess";
			this.pnlServerAccess.Size = new System.Drawing.Size(499, 187);
			this.pnlServerAccess.TabIndex = 4;
			// 
			// tbNazwaSerweraAccess
			// 
			this.tbNazwaSerweraAccess.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.tbNazwaSerweraAccess.Location = new System.Drawing.Point(150, 86);
			this.tbNazwaSerweraAccess.Name = "tbNazwaSerweraAccess";
			this.tbNazwaSerweraAccess.Size = new System.Drawing.Size(346, 20);
			this.tbNazwaSerweraAccess.TabIndex = 1;
			this.tbNazwaSerweraAccess.TextChanged += new System.EventHandler(this.UstalAktywnoscKontrolek);
			// 
			// lNazwaSerweraMDB
			// 
			this.lNazwaSerweraMDB.AutoSize = true;
			this.lNazwaSerweraMDB.Location = new System.Drawing.Point(5, 89);
			this.lNazwaSerweraMDB.Name = "lNazwaSerweraMDB";
			this.lNazwaSerweraMDB.Size = new System.Drawing.Size(83, 13);
			this.lNazwaSerweraMDB.TabIndex = 68;
			this.lNazwaSerweraMDB.Text = "Nazwa serwera:";
			// 
			// lPolozeniePlikuMDB
			// 
			this.lPolozeniePlikuMDB.AutoSize = true;
			this.lPolozeniePlikuMDB.Location = new System.Drawing.Point(5, 65);
			this.lPolozeniePlikuMDB.Name = "lPolozeniePlikuMDB";
			this.lPolozeniePlikuMDB.Size = new System.Drawing.Size(113, 13);
			this.lPolozeniePlikuMDB.TabIndex = 66;
			this.lPolozeniePlikuMDB.Text = "Położenie pliku *.mdb:";
			// 
			// bPrzegladaj
			// 
			this.bPrzegladaj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.bPrzegladaj.BackColor = System.Drawing.SystemColors.Control;
			this.bPrzegladaj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.bPrzegladaj.Image = global::MireMex.Properties.Resources.ikona_przegladaj_katalog;
			this.bPrzegladaj.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
			this.bPrzegladaj.Location = new System.Drawing.Point(472, 60);
			this.bPrzegladaj.Name = "bPrzegladaj";
			this.bPrzegladaj.Size = new System.Drawing.Size(24, 24);
			this.bPrzegladaj.TabIndex = 0;
			this.bPrzegladaj.UseVisualStyleBackColor = false;
			this.bPrzegladaj.Click += new System.EventHandler(this.bPrzegladaj_Click);
			// 
			// tbAdresSerweraAccess
			// 
			this.tbAdresSerweraAccess.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.tbAdresSerweraAccess.Location = new System.Drawing.Point(150, 62);
			this.tbAdresSerweraAccess.Name = "tbAdresSerweraAccess";
			this.tbAdresSerweraAccess.Size = new System.Drawing.Size(316, 20);
			this.tbAdresSerweraAccess.TabIndex = 6;
			this.tbAdresSerweraAccess.Click += new System.EventHandler(this.bPrzegladaj_Click);
			this.tbAdresSerweraAccess.TextChanged += new System.EventHandler(this.UstalAktywnoscKontrolek);
			// 
			// lOpisSerweraAccessIstniejacy
			// 
			this.lOpisSerweraAccessIstniejacy.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.lOpisSerweraAccessIstniejacy.Location = new System.Drawing.Point(3, 8);
			this.lOpisSerweraAccessIstniejacy.Name = "lOpisSerweraAccessIstniejacy";
			this.lOpisSerweraAccessIstniejacy.Size = new System.Drawing.Size(493, 49);
			this.lOpisSerweraAccessIstniejacy.TabIndex = 70;
			this.lOpisSerweraAccessIstniejacy.Text = "W celu dodania istniejącego serwera Świata Zmiennych, wybierz katalog w którym znajduje się baza danych tego serwera w postaci pliku *.mdb";
			// 
			// lOpisSerweraAccessNowy
			// 
			this.lOpisSerweraAccessNowy.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.lOpisSerweraAccessNowy.Location = new System.Drawing.Point(3, 8);
			this.lOpisSerweraAccessNowy.Name = "lOpisSerweraAccessNowy";
			this.lOpisSerweraAccessNowy.Size = new System.Drawing.Size(493, 49);
			this.lOpisSerweraAccessNowy.TabIndex = 69;
			this.lOpisSerweraAccessNowy.Text = "W celu utworzenia nowego serwera Świata Zmiennych, utwórz nowy folder, w którym będą znajdowały się pliki Świata Zmiennych, a następnie wskaż położenie tego folderu w polu \"Położenie pliku *.mdb\" ";
			// 
			// cbTypZrodla
			// 
			this.cbTypZrodla.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.cbTypZrodla.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbTypZrodla.FormattingEnabled = true;
			this.cbTypZrodla.Items.AddRange(new object[] {
            "Microsoft SQL Server",
            "Microsoft Access"});
			this.cbTypZrodla.Location = new System.Drawing.Point(118, 14);
			this.cbTypZrodla.Name = "cbTypZrodla";
			this.cbTypZrodla.Size = new System.Drawing.Size(381, 21);
			this.cbTypZrodla.TabIndex = 33;
			this.cbTypZrodla.SelectedIndexChanged += new System.EventHandler(this.UstalAktywnoscKontrolek);
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox2.Controls.Add(this.lTypSerweraDanych);
			this.groupBox2.Controls.Add(this.cbTypZrodla);
			this.groupBox2.Location = new System.Drawing.Point(3, 0);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(505, 47);
			this.groupBox2.TabIndex = 36;
			this.groupBox2.TabStop = false;
			// 
			// lTypSerweraDanych
			// 
			this.lTypSerweraDanych.AutoSize = true;
			this.lTypSerweraDanych.Location = new System.Drawing.Point(6, 17);
			this.lTypSerweraDanych.Name = "lTypSerweraDanych";
			this.lTypSerweraDanych.Size = new System.Drawing.Size(106, 13);
			this.lTypSerweraDanych.TabIndex = 35;
			this.lTypSerweraDanych.Text = "Typ serwera danych:";
			// 
			// groupBox3
			// 
			this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox3.Controls.Add(this.pnlServerMsSQL);
			this.groupBox3.Controls.Add(this.pnlServerAccess);
			this.groupBox3.Location = new System.Drawing.Point(3, 47);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(505, 200);
			this.groupBox3.TabIndex = 37;
			this.groupBox3.TabStop = false;
			// 
			// LokalizacjaSerweraDanych
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Name = "LokalizacjaSerweraDanych";
			this.Size = new System.Drawing.Size(511, 250);
			this.pnlServerMsSQL.ResumeLayout(false);
			this.pnlServerMsSQL.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.pnlServerAccess.ResumeLayout(false);
			this.pnlServerAccess.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.Panel pnlServerMsSQL;
		private System.Windows.Forms.Label lNazwaSerwera;
		private System.Windows.Forms.Label lAdresSerweraSQL;
		private System.Windows.Forms.TextBox tbNazwaSerweraSQL;
		private System.Windows.Forms.Label lSposobAutoryzacji;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton rbPytajONazweUzytkownikaIHasla;
		private System.Windows.Forms.Label lHaslo;
		private System.Windows.Forms.Label lLogin;
		private System.Windows.Forms.RadioButton rbUzyjNazwyUzytkownikaIHasla;
		private System.Windows.Forms.RadioButton rbUwierzytelnienieWindows;
		private System.Windows.Forms.TextBox tbLogin;
		private System.Windows.Forms.TextBox tbHaslo;
		private System.Windows.Forms.Panel pnlServerAccess;
		private System.Windows.Forms.Label lOpisSerweraAccessNowy;
		private System.Windows.Forms.TextBox tbNazwaSerweraAccess;
		private System.Windows.Forms.Label lNazwaSerweraMDB;
		private System.Windows.Forms.Label lPolozeniePlikuMDB;
		private System.Windows.Forms.Button bPrzegladaj;
		private System.Windows.Forms.TextBox tbAdresSerweraAccess;
		private System.Windows.Forms.ComboBox cbTypZrodla;
		private System.Windows.Forms.ComboBox tbAdresSerweraSQL;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label lTypSerweraDanych;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label lOpisSerweraAccessIstniejacy;
	}
}
