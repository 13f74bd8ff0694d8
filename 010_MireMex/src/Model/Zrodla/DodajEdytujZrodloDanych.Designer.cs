namespace MireMex.Model.Zrodla
{
  partial class DodajEdytujZrodloDanych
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DodajEdytujZrodloDanych));
      this.bDodaj = new System.Windows.Forms.Button();
      this.bAnuluj = new System.Windows.Forms.Button();
      this.panel1 = new System.Windows.Forms.Panel();
      this.bTestuj = new System.Windows.Forms.Button();
      this.bOdswiezNazwyTabelDanychAccess = new System.Windows.Forms.Button();
      this.lNazwaTabeliDanychMDB = new System.Windows.Forms.Label();
      this.cbNazwaTabeliDanychAccess = new System.Windows.Forms.ComboBox();
      this.bOdswiezNazwyTabelDanychSQL = new System.Windows.Forms.Button();
      this.tbNazwaSerweraAccess = new System.Windows.Forms.TextBox();
      this.bOdswiezNazwyBazDanychSQL = new System.Windows.Forms.Button();
      this.lNazwaZrodlaMDB = new System.Windows.Forms.Label();
      this.lNazwaTabeliDanych = new System.Windows.Forms.Label();
      this.cbNazwaTabeliDanychSQL = new System.Windows.Forms.ComboBox();
      this.tbNazwaSerweraSQL = new System.Windows.Forms.TextBox();
      this.cbNazwaBazyDanychSQL = new System.Windows.Forms.ComboBox();
      this.lNazwaZrodla = new System.Windows.Forms.Label();
      this.lNazwaBazyDanych = new System.Windows.Forms.Label();
      this.bPrzegladaj = new System.Windows.Forms.Button();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.rbPytajONazweUzytkownikaIHasla = new System.Windows.Forms.RadioButton();
      this.lHaslo = new System.Windows.Forms.Label();
      this.lLogin = new System.Windows.Forms.Label();
      this.rbUzyjNazwyUzytkownikaIHasla = new System.Windows.Forms.RadioButton();
      this.rbUwierzytelnienieWindows = new System.Windows.Forms.RadioButton();
      this.tbLogin = new System.Windows.Forms.TextBox();
      this.tbHaslo = new System.Windows.Forms.TextBox();
      this.tbAdresSerweraAccess = new System.Windows.Forms.TextBox();
      this.lPolozeniePlikuMDB = new System.Windows.Forms.Label();
      this.lSposobAutoryzacji = new System.Windows.Forms.Label();
      this.lAdresSerweraSQL = new System.Windows.Forms.Label();
      this.pnlMsSQLServer = new System.Windows.Forms.Panel();
      this.cbJezykZrodlaFKSQL = new System.Windows.Forms.ComboBox();
      this.cbZrodloFKSql = new System.Windows.Forms.CheckBox();
      this.tbAdresSerweraSQL = new System.Windows.Forms.ComboBox();
      this.pnlMsAccess = new System.Windows.Forms.Panel();
      this.cbJezykZrodlaFKAccess = new System.Windows.Forms.ComboBox();
      this.cbZrodloFKAccess = new System.Windows.Forms.CheckBox();
      this.lTypZrodlaDanych = new System.Windows.Forms.Label();
      this.cbTypZrodla = new System.Windows.Forms.ComboBox();
      this.line1 = new MireMex.Kontrolki.Line();
      this.panel1.SuspendLayout();
      this.groupBox1.SuspendLayout();
      this.pnlMsSQLServer.SuspendLayout();
      this.pnlMsAccess.SuspendLayout();
      this.SuspendLayout();
      // 
      // bDodaj
      // 
      this.bDodaj.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      this.bDodaj.BackgroundImage = MireMex.Properties.Resources.accept;
      this.bDodaj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
      this.bDodaj.Enabled = false;
      this.bDodaj.Location = new System.Drawing.Point(271, 12);
      this.bDodaj.Name = "bDodaj";
      this.bDodaj.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
      this.bDodaj.Size = new System.Drawing.Size(100, 26);
      this.bDodaj.TabIndex = 1;
      this.bDodaj.Text = "Dodaj";
      this.bDodaj.UseVisualStyleBackColor = true;
      this.bDodaj.Click += new System.EventHandler(this.bDodaj_Click);
      // 
      // bAnuluj
      // 
      this.bAnuluj.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      this.bAnuluj.BackgroundImage = MireMex.Properties.Resources.cancel;
      this.bAnuluj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
      this.bAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.bAnuluj.Location = new System.Drawing.Point(377, 12);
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
      this.panel1.Controls.Add(this.bTestuj);
      this.panel1.Controls.Add(this.bAnuluj);
      this.panel1.Controls.Add(this.bDodaj);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.panel1.Location = new System.Drawing.Point(0, 313);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(489, 50);
      this.panel1.TabIndex = 1;
      // 
      // bTestuj
      // 
      this.bTestuj.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      this.bTestuj.BackgroundImage = MireMex.Properties.Resources.tabela_testuj;
      this.bTestuj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
      this.bTestuj.Enabled = false;
      this.bTestuj.Location = new System.Drawing.Point(165, 12);
      this.bTestuj.Name = "bTestuj";
      this.bTestuj.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
      this.bTestuj.Size = new System.Drawing.Size(100, 26);
      this.bTestuj.TabIndex = 2;
      this.bTestuj.Text = "Testuj";
      this.bTestuj.UseVisualStyleBackColor = true;
      this.bTestuj.Click += new System.EventHandler(this.bTestuj_Click);
      // 
      // bOdswiezNazwyTabelDanychAccess
      // 
      this.bOdswiezNazwyTabelDanychAccess.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
      this.bOdswiezNazwyTabelDanychAccess.BackgroundImage = MireMex.Properties.Resources.refresh;
      this.bOdswiezNazwyTabelDanychAccess.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
      this.bOdswiezNazwyTabelDanychAccess.Enabled = false;
      this.bOdswiezNazwyTabelDanychAccess.Location = new System.Drawing.Point(438, 29);
      this.bOdswiezNazwyTabelDanychAccess.Name = "bOdswiezNazwyTabelDanychAccess";
      this.bOdswiezNazwyTabelDanychAccess.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
      this.bOdswiezNazwyTabelDanychAccess.Size = new System.Drawing.Size(24, 24);
      this.bOdswiezNazwyTabelDanychAccess.TabIndex = 5;
      this.bOdswiezNazwyTabelDanychAccess.UseVisualStyleBackColor = false;
      this.bOdswiezNazwyTabelDanychAccess.Click += new System.EventHandler(this.bOdswiezNazwyTabelDanychAccess_Click);
      // 
      // lNazwaTabeliDanychMDB
      // 
      this.lNazwaTabeliDanychMDB.AutoSize = true;
      this.lNazwaTabeliDanychMDB.Location = new System.Drawing.Point(3, 35);
      this.lNazwaTabeliDanychMDB.Name = "lNazwaTabeliDanychMDB";
      this.lNazwaTabeliDanychMDB.Size = new System.Drawing.Size(109, 13);
      this.lNazwaTabeliDanychMDB.TabIndex = 3;
      this.lNazwaTabeliDanychMDB.Text = "Nazwa tabeli danych:";
      // 
      // cbNazwaTabeliDanychAccess
      // 
      this.cbNazwaTabeliDanychAccess.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.cbNazwaTabeliDanychAccess.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbNazwaTabeliDanychAccess.Enabled = false;
      this.cbNazwaTabeliDanychAccess.FormattingEnabled = true;
      this.cbNazwaTabeliDanychAccess.Location = new System.Drawing.Point(148, 32);
      this.cbNazwaTabeliDanychAccess.Name = "cbNazwaTabeliDanychAccess";
      this.cbNazwaTabeliDanychAccess.Size = new System.Drawing.Size(284, 21);
      this.cbNazwaTabeliDanychAccess.TabIndex = 4;
      this.cbNazwaTabeliDanychAccess.SelectedIndexChanged += new System.EventHandler(this.UstalAktywnoscKontrolek);
      // 
      // bOdswiezNazwyTabelDanychSQL
      // 
      this.bOdswiezNazwyTabelDanychSQL.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
      this.bOdswiezNazwyTabelDanychSQL.BackgroundImage = MireMex.Properties.Resources.refresh;
      this.bOdswiezNazwyTabelDanychSQL.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
      this.bOdswiezNazwyTabelDanychSQL.Enabled = false;
      this.bOdswiezNazwyTabelDanychSQL.Location = new System.Drawing.Point(438, 178);
      this.bOdswiezNazwyTabelDanychSQL.Name = "bOdswiezNazwyTabelDanychSQL";
      this.bOdswiezNazwyTabelDanychSQL.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
      this.bOdswiezNazwyTabelDanychSQL.Size = new System.Drawing.Size(24, 24);
      this.bOdswiezNazwyTabelDanychSQL.TabIndex = 8;
      this.bOdswiezNazwyTabelDanychSQL.UseVisualStyleBackColor = false;
      this.bOdswiezNazwyTabelDanychSQL.Click += new System.EventHandler(this.bOdswiezNazwyTabelDanychSQL_Click);
      // 
      // tbNazwaSerweraAccess
      // 
      this.tbNazwaSerweraAccess.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.tbNazwaSerweraAccess.Location = new System.Drawing.Point(148, 58);
      this.tbNazwaSerweraAccess.Name = "tbNazwaSerweraAccess";
      this.tbNazwaSerweraAccess.Size = new System.Drawing.Size(314, 20);
      this.tbNazwaSerweraAccess.TabIndex = 7;
      this.tbNazwaSerweraAccess.TextChanged += new System.EventHandler(this.UstalAktywnoscKontrolek);
      // 
      // bOdswiezNazwyBazDanychSQL
      // 
      this.bOdswiezNazwyBazDanychSQL.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
      this.bOdswiezNazwyBazDanychSQL.BackgroundImage = MireMex.Properties.Resources.refresh;
      this.bOdswiezNazwyBazDanychSQL.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
      this.bOdswiezNazwyBazDanychSQL.Enabled = false;
      this.bOdswiezNazwyBazDanychSQL.Location = new System.Drawing.Point(438, 151);
      this.bOdswiezNazwyBazDanychSQL.Name = "bOdswiezNazwyBazDanychSQL";
      this.bOdswiezNazwyBazDanychSQL.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
      this.bOdswiezNazwyBazDanychSQL.Size = new System.Drawing.Size(24, 24);
      this.bOdswiezNazwyBazDanychSQL.TabIndex = 5;
      this.bOdswiezNazwyBazDanychSQL.UseVisualStyleBackColor = false;
      this.bOdswiezNazwyBazDanychSQL.Click += new System.EventHandler(this.bOdswiezNazwyBazDanychSQL_Click);
      // 
      // lNazwaZrodlaMDB
      // 
      this.lNazwaZrodlaMDB.AutoSize = true;
      this.lNazwaZrodlaMDB.Location = new System.Drawing.Point(3, 61);
      this.lNazwaZrodlaMDB.Name = "lNazwaZrodlaMDB";
      this.lNazwaZrodlaMDB.Size = new System.Drawing.Size(76, 13);
      this.lNazwaZrodlaMDB.TabIndex = 6;
      this.lNazwaZrodlaMDB.Text = "Nazwa źródła:";
      // 
      // lNazwaTabeliDanych
      // 
      this.lNazwaTabeliDanych.AutoSize = true;
      this.lNazwaTabeliDanych.Location = new System.Drawing.Point(3, 183);
      this.lNazwaTabeliDanych.Name = "lNazwaTabeliDanych";
      this.lNazwaTabeliDanych.Size = new System.Drawing.Size(109, 13);
      this.lNazwaTabeliDanych.TabIndex = 7;
      this.lNazwaTabeliDanych.Text = "Nazwa tabeli danych:";
      // 
      // cbNazwaTabeliDanychSQL
      // 
      this.cbNazwaTabeliDanychSQL.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.cbNazwaTabeliDanychSQL.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbNazwaTabeliDanychSQL.Enabled = false;
      this.cbNazwaTabeliDanychSQL.FormattingEnabled = true;
      this.cbNazwaTabeliDanychSQL.Location = new System.Drawing.Point(148, 180);
      this.cbNazwaTabeliDanychSQL.Name = "cbNazwaTabeliDanychSQL";
      this.cbNazwaTabeliDanychSQL.Size = new System.Drawing.Size(284, 21);
      this.cbNazwaTabeliDanychSQL.TabIndex = 9;
      this.cbNazwaTabeliDanychSQL.SelectedIndexChanged += new System.EventHandler(this.UstalAktywnoscKontrolek);
      // 
      // tbNazwaSerweraSQL
      // 
      this.tbNazwaSerweraSQL.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.tbNazwaSerweraSQL.Location = new System.Drawing.Point(148, 207);
      this.tbNazwaSerweraSQL.Name = "tbNazwaSerweraSQL";
      this.tbNazwaSerweraSQL.Size = new System.Drawing.Size(314, 20);
      this.tbNazwaSerweraSQL.TabIndex = 11;
      this.tbNazwaSerweraSQL.TextChanged += new System.EventHandler(this.UstalAktywnoscKontrolek);
      // 
      // cbNazwaBazyDanychSQL
      // 
      this.cbNazwaBazyDanychSQL.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.cbNazwaBazyDanychSQL.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbNazwaBazyDanychSQL.Enabled = false;
      this.cbNazwaBazyDanychSQL.FormattingEnabled = true;
      this.cbNazwaBazyDanychSQL.Location = new System.Drawing.Point(148, 153);
      this.cbNazwaBazyDanychSQL.Name = "cbNazwaBazyDanychSQL";
      this.cbNazwaBazyDanychSQL.Size = new System.Drawing.Size(284, 21);
      this.cbNazwaBazyDanychSQL.TabIndex = 6;
      this.cbNazwaBazyDanychSQL.SelectedIndexChanged += new System.EventHandler(this.cbNazwaBazyDanychSQL_SelectedIndexChanged);
      // 
      // lNazwaZrodla
      // 
      this.lNazwaZrodla.AutoSize = true;
      this.lNazwaZrodla.Location = new System.Drawing.Point(3, 210);
      this.lNazwaZrodla.Name = "lNazwaZrodla";
      this.lNazwaZrodla.Size = new System.Drawing.Size(76, 13);
      this.lNazwaZrodla.TabIndex = 10;
      this.lNazwaZrodla.Text = "Nazwa źródła:";
      // 
      // lNazwaBazyDanych
      // 
      this.lNazwaBazyDanych.AutoSize = true;
      this.lNazwaBazyDanych.Location = new System.Drawing.Point(3, 156);
      this.lNazwaBazyDanych.Name = "lNazwaBazyDanych";
      this.lNazwaBazyDanych.Size = new System.Drawing.Size(106, 13);
      this.lNazwaBazyDanych.TabIndex = 4;
      this.lNazwaBazyDanych.Text = "Nazwa bazy danych:";
      // 
      // bPrzegladaj
      // 
      this.bPrzegladaj.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
      this.bPrzegladaj.BackColor = System.Drawing.SystemColors.Control;
      this.bPrzegladaj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
      this.bPrzegladaj.Image = MireMex.Properties.Resources.ikona_przegladaj_katalog;
      this.bPrzegladaj.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
      this.bPrzegladaj.Location = new System.Drawing.Point(438, 3);
      this.bPrzegladaj.Name = "bPrzegladaj";
      this.bPrzegladaj.Size = new System.Drawing.Size(24, 24);
      this.bPrzegladaj.TabIndex = 2;
      this.bPrzegladaj.UseVisualStyleBackColor = false;
      this.bPrzegladaj.Click += new System.EventHandler(this.bPrzegladaj_Click);
      // 
      // groupBox1
      // 
      this.groupBox1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.groupBox1.Controls.Add(this.rbPytajONazweUzytkownikaIHasla);
      this.groupBox1.Controls.Add(this.lHaslo);
      this.groupBox1.Controls.Add(this.lLogin);
      this.groupBox1.Controls.Add(this.rbUzyjNazwyUzytkownikaIHasla);
      this.groupBox1.Controls.Add(this.rbUwierzytelnienieWindows);
      this.groupBox1.Controls.Add(this.tbLogin);
      this.groupBox1.Controls.Add(this.tbHaslo);
      this.groupBox1.Location = new System.Drawing.Point(148, 23);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(314, 124);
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
      this.lHaslo.Location = new System.Drawing.Point(173, 91);
      this.lHaslo.Name = "lHaslo";
      this.lHaslo.Size = new System.Drawing.Size(39, 13);
      this.lHaslo.TabIndex = 5;
      this.lHaslo.Text = "Hasło:";
      // 
      // lLogin
      // 
      this.lLogin.AutoSize = true;
      this.lLogin.Location = new System.Drawing.Point(35, 91);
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
      this.tbLogin.Location = new System.Drawing.Point(77, 88);
      this.tbLogin.Name = "tbLogin";
      this.tbLogin.Size = new System.Drawing.Size(90, 20);
      this.tbLogin.TabIndex = 4;
      this.tbLogin.TextChanged += new System.EventHandler(this.UstalAktywnoscKontrolek);
      // 
      // tbHaslo
      // 
      this.tbHaslo.Font = new System.Drawing.Font("Wingdings", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
      this.tbHaslo.Location = new System.Drawing.Point(218, 88);
      this.tbHaslo.Name = "tbHaslo";
      this.tbHaslo.PasswordChar = 'l';
      this.tbHaslo.Size = new System.Drawing.Size(90, 20);
      this.tbHaslo.TabIndex = 6;
      this.tbHaslo.TextChanged += new System.EventHandler(this.UstalAktywnoscKontrolek);
      // 
      // tbAdresSerweraAccess
      // 
      this.tbAdresSerweraAccess.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.tbAdresSerweraAccess.Location = new System.Drawing.Point(148, 6);
      this.tbAdresSerweraAccess.Name = "tbAdresSerweraAccess";
      this.tbAdresSerweraAccess.Size = new System.Drawing.Size(284, 20);
      this.tbAdresSerweraAccess.TabIndex = 1;
      this.tbAdresSerweraAccess.TextChanged += new System.EventHandler(this.UstalAktywnoscKontrolek);
      // 
      // lPolozeniePlikuMDB
      // 
      this.lPolozeniePlikuMDB.AutoSize = true;
      this.lPolozeniePlikuMDB.Location = new System.Drawing.Point(3, 9);
      this.lPolozeniePlikuMDB.Name = "lPolozeniePlikuMDB";
      this.lPolozeniePlikuMDB.Size = new System.Drawing.Size(113, 13);
      this.lPolozeniePlikuMDB.TabIndex = 0;
      this.lPolozeniePlikuMDB.Text = "Położenie pliku *.mdb:";
      // 
      // lSposobAutoryzacji
      // 
      this.lSposobAutoryzacji.AutoSize = true;
      this.lSposobAutoryzacji.Location = new System.Drawing.Point(3, 32);
      this.lSposobAutoryzacji.Name = "lSposobAutoryzacji";
      this.lSposobAutoryzacji.Size = new System.Drawing.Size(99, 13);
      this.lSposobAutoryzacji.TabIndex = 2;
      this.lSposobAutoryzacji.Text = "Sposób autoryzacji:";
      // 
      // lAdresSerweraSQL
      // 
      this.lAdresSerweraSQL.AutoSize = true;
      this.lAdresSerweraSQL.Location = new System.Drawing.Point(3, 9);
      this.lAdresSerweraSQL.Name = "lAdresSerweraSQL";
      this.lAdresSerweraSQL.Size = new System.Drawing.Size(101, 13);
      this.lAdresSerweraSQL.TabIndex = 0;
      this.lAdresSerweraSQL.Text = "Adres serwera SQL:";
      // 
      // pnlMsSQLServer
      // 
      this.pnlMsSQLServer.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.pnlMsSQLServer.Controls.Add(this.cbJezykZrodlaFKSQL);
      this.pnlMsSQLServer.Controls.Add(this.cbZrodloFKSql);
      this.pnlMsSQLServer.Controls.Add(this.tbAdresSerweraSQL);
      this.pnlMsSQLServer.Controls.Add(this.lNazwaZrodla);
      this.pnlMsSQLServer.Controls.Add(this.lAdresSerweraSQL);
      this.pnlMsSQLServer.Controls.Add(this.bOdswiezNazwyTabelDanychSQL);
      this.pnlMsSQLServer.Controls.Add(this.lSposobAutoryzacji);
      this.pnlMsSQLServer.Controls.Add(this.groupBox1);
      this.pnlMsSQLServer.Controls.Add(this.bOdswiezNazwyBazDanychSQL);
      this.pnlMsSQLServer.Controls.Add(this.lNazwaBazyDanych);
      this.pnlMsSQLServer.Controls.Add(this.cbNazwaBazyDanychSQL);
      this.pnlMsSQLServer.Controls.Add(this.tbNazwaSerweraSQL);
      this.pnlMsSQLServer.Controls.Add(this.lNazwaTabeliDanych);
      this.pnlMsSQLServer.Controls.Add(this.cbNazwaTabeliDanychSQL);
      this.pnlMsSQLServer.Location = new System.Drawing.Point(12, 47);
      this.pnlMsSQLServer.Name = "pnlMsSQLServer";
      this.pnlMsSQLServer.Size = new System.Drawing.Size(465, 261);
      this.pnlMsSQLServer.TabIndex = 2;
      // 
      // cbJezykZrodlaFKSQL
      // 
      this.cbJezykZrodlaFKSQL.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.cbJezykZrodlaFKSQL.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbJezykZrodlaFKSQL.Enabled = false;
      this.cbJezykZrodlaFKSQL.FormattingEnabled = true;
      this.cbJezykZrodlaFKSQL.Location = new System.Drawing.Point(259, 232);
      this.cbJezykZrodlaFKSQL.Name = "cbJezykZrodlaFKSQL";
      this.cbJezykZrodlaFKSQL.Size = new System.Drawing.Size(203, 21);
      this.cbJezykZrodlaFKSQL.TabIndex = 14;
      this.cbJezykZrodlaFKSQL.Visible = false;
      // 
      // cbZrodloFKSql
      // 
      this.cbZrodloFKSql.AutoSize = true;
      this.cbZrodloFKSql.Location = new System.Drawing.Point(148, 234);
      this.cbZrodloFKSql.Name = "cbZrodloFKSql";
      this.cbZrodloFKSql.Size = new System.Drawing.Size(77, 17);
      this.cbZrodloFKSql.TabIndex = 13;
      this.cbZrodloFKSql.Text = "Źródło FK:";
      this.cbZrodloFKSql.UseVisualStyleBackColor = true;
      this.cbZrodloFKSql.CheckedChanged += new System.EventHandler(this.cbZrodloFKSql_CheckedChanged);
      // 
      // tbAdresSerweraSQL
      // 
      this.tbAdresSerweraSQL.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.tbAdresSerweraSQL.FormattingEnabled = true;
      this.tbAdresSerweraSQL.Location = new System.Drawing.Point(148, 5);
      this.tbAdresSerweraSQL.Name = "tbAdresSerweraSQL";
      this.tbAdresSerweraSQL.Size = new System.Drawing.Size(314, 21);
      this.tbAdresSerweraSQL.TabIndex = 12;
      this.tbAdresSerweraSQL.DropDown += new System.EventHandler(this.tbAdresSerweraSQL_DropDown);
      this.tbAdresSerweraSQL.TextUpdate += new System.EventHandler(this.UstalAktywnoscKontrolek);
      // 
      // pnlMsAccess
      // 
      this.pnlMsAccess.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.pnlMsAccess.Controls.Add(this.cbJezykZrodlaFKAccess);
      this.pnlMsAccess.Controls.Add(this.cbZrodloFKAccess);
      this.pnlMsAccess.Controls.Add(this.bOdswiezNazwyTabelDanychAccess);
      this.pnlMsAccess.Controls.Add(this.tbAdresSerweraAccess);
      this.pnlMsAccess.Controls.Add(this.lNazwaTabeliDanychMDB);
      this.pnlMsAccess.Controls.Add(this.lPolozeniePlikuMDB);
      this.pnlMsAccess.Controls.Add(this.cbNazwaTabeliDanychAccess);
      this.pnlMsAccess.Controls.Add(this.bPrzegladaj);
      this.pnlMsAccess.Controls.Add(this.tbNazwaSerweraAccess);
      this.pnlMsAccess.Controls.Add(this.lNazwaZrodlaMDB);
      this.pnlMsAccess.Location = new System.Drawing.Point(12, 47);
      this.pnlMsAccess.Name = "pnlMsAccess";
      this.pnlMsAccess.Size = new System.Drawing.Size(465, 111);
      this.pnlMsAccess.TabIndex = 0;
      // 
      // cbJezykZrodlaFKAccess
      // 
      this.cbJezykZrodlaFKAccess.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.cbJezykZrodlaFKAccess.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbJezykZrodlaFKAccess.Enabled = false;
      this.cbJezykZrodlaFKAccess.FormattingEnabled = true;
      this.cbJezykZrodlaFKAccess.Location = new System.Drawing.Point(259, 84);
      this.cbJezykZrodlaFKAccess.Name = "cbJezykZrodlaFKAccess";
      this.cbJezykZrodlaFKAccess.Size = new System.Drawing.Size(203, 21);
      this.cbJezykZrodlaFKAccess.TabIndex = 16;
      this.cbJezykZrodlaFKAccess.Visible = false;
      // 
      // cbZrodloFKAccess
      // 
      this.cbZrodloFKAccess.AutoSize = true;
      this.cbZrodloFKAccess.Location = new System.Drawing.Point(148, 86);
      this.cbZrodloFKAccess.Name = "cbZrodloFKAccess";
      this.cbZrodloFKAccess.Size = new System.Drawing.Size(77, 17);
      this.cbZrodloFKAccess.TabIndex = 15;
      this.cbZrodloFKAccess.Text = "Źródło FK:";
      this.cbZrodloFKAccess.UseVisualStyleBackColor = true;
      this.cbZrodloFKAccess.CheckedChanged += new System.EventHandler(this.cbZrodloFKAccess_CheckedChanged);
      // 
      // lTypZrodlaDanych
      // 
      this.lTypZrodlaDanych.AutoSize = true;
      this.lTypZrodlaDanych.Location = new System.Drawing.Point(12, 15);
      this.lTypZrodlaDanych.Name = "lTypZrodlaDanych";
      this.lTypZrodlaDanych.Size = new System.Drawing.Size(99, 13);
      this.lTypZrodlaDanych.TabIndex = 28;
      this.lTypZrodlaDanych.Text = "Typ źródła danych:";
      // 
      // cbTypZrodla
      // 
      this.cbTypZrodla.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.cbTypZrodla.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbTypZrodla.FormattingEnabled = true;
      this.cbTypZrodla.Items.AddRange(new object[] {
            "Microsoft SQL Server",
            "Microsoft Access"});
      this.cbTypZrodla.Location = new System.Drawing.Point(127, 12);
      this.cbTypZrodla.Name = "cbTypZrodla";
      this.cbTypZrodla.Size = new System.Drawing.Size(350, 21);
      this.cbTypZrodla.TabIndex = 27;
      this.cbTypZrodla.SelectedIndexChanged += new System.EventHandler(this.UstalAktywnoscKontrolek);
      // 
      // line1
      // 
      this.line1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.line1.DownRightColor = System.Drawing.Color.FromArgb(224, 224, 224);
      this.line1.Horizontal = true;
      this.line1.Location = new System.Drawing.Point(12, 39);
      this.line1.Name = "line1";
      this.line1.Size = new System.Drawing.Size(465, 2);
      this.line1.TabIndex = 29;
      this.line1.UpperLeftColor = System.Drawing.Color.FromArgb(160, 160, 160);
      // 
      // DodajEdytujZrodloDanych
      // 
      this.AcceptButton = this.bDodaj;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.SystemColors.Window;
      this.CancelButton = this.bAnuluj;
      this.ClientSize = new System.Drawing.Size(489, 363);
      this.Controls.Add(this.line1);
      this.Controls.Add(this.lTypZrodlaDanych);
      this.Controls.Add(this.cbTypZrodla);
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.pnlMsAccess);
      this.Controls.Add(this.pnlMsSQLServer);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.KeyPreview = true;
      this.Name = "DodajEdytujZrodloDanych";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Dodaj źródło danych";
      this.panel1.ResumeLayout(false);
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.pnlMsSQLServer.ResumeLayout(false);
      this.pnlMsSQLServer.PerformLayout();
      this.pnlMsAccess.ResumeLayout(false);
      this.pnlMsAccess.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private System.Windows.Forms.Button bDodaj;
    private System.Windows.Forms.Button bAnuluj;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Button bTestuj;
    private System.Windows.Forms.TextBox tbNazwaSerweraAccess;
    private System.Windows.Forms.Label lNazwaZrodlaMDB;
    private System.Windows.Forms.TextBox tbNazwaSerweraSQL;
    private System.Windows.Forms.Label lNazwaZrodla;
    private System.Windows.Forms.Button bPrzegladaj;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.RadioButton rbPytajONazweUzytkownikaIHasla;
    private System.Windows.Forms.Label lHaslo;
    private System.Windows.Forms.Label lLogin;
    private System.Windows.Forms.RadioButton rbUzyjNazwyUzytkownikaIHasla;
    private System.Windows.Forms.RadioButton rbUwierzytelnienieWindows;
    private System.Windows.Forms.TextBox tbLogin;
    private System.Windows.Forms.TextBox tbHaslo;
    private System.Windows.Forms.TextBox tbAdresSerweraAccess;
    private System.Windows.Forms.Label lPolozeniePlikuMDB;
    private System.Windows.Forms.Label lSposobAutoryzacji;
    private System.Windows.Forms.Label lAdresSerweraSQL;
    private System.Windows.Forms.ComboBox cbNazwaTabeliDanychSQL;
    private System.Windows.Forms.ComboBox cbNazwaBazyDanychSQL;
    private System.Windows.Forms.Label lNazwaBazyDanych;
    private System.Windows.Forms.Label lNazwaTabeliDanych;
    private System.Windows.Forms.Button bOdswiezNazwyBazDanychSQL;
    private System.Windows.Forms.Button bOdswiezNazwyTabelDanychSQL;
    private System.Windows.Forms.Button bOdswiezNazwyTabelDanychAccess;
    private System.Windows.Forms.Label lNazwaTabeliDanychMDB;
    private System.Windows.Forms.ComboBox cbNazwaTabeliDanychAccess;
    private System.Windows.Forms.Panel pnlMsSQLServer;
    private System.Windows.Forms.Panel pnlMsAccess;
    private MireMex.Kontrolki.Line line1;
    private System.Windows.Forms.Label lTypZrodlaDanych;
    private System.Windows.Forms.ComboBox cbTypZrodla;
    private System.Windows.Forms.ComboBox tbAdresSerweraSQL;
    private System.Windows.Forms.ComboBox cbJezykZrodlaFKSQL;
    private System.Windows.Forms.CheckBox cbZrodloFKSql;
    private System.Windows.Forms.ComboBox cbJezykZrodlaFKAccess;
    private System.Windows.Forms.CheckBox cbZrodloFKAccess;
  }
}
