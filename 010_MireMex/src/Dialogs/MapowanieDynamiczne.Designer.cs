namespace MireMex.Dialogs
{
    partial class MapowanieDynamiczne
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
            this.bZamknij = new System.Windows.Forms.Button();
            this.bUtworz = new System.Windows.Forms.Button();
            this.rbMiaryWKolumnach = new System.Windows.Forms.RadioButton();
            this.gbLokalizacjaMiar = new System.Windows.Forms.GroupBox();
            this.rbMiaryWWierszach = new System.Windows.Forms.RadioButton();
            this.gbArkusz = new System.Windows.Forms.GroupBox();
            this.rbNowyArkusz = new System.Windows.Forms.RadioButton();
            this.rbIstniejacyArkusz = new System.Windows.Forms.RadioButton();
            this.tbNowyArkusz = new System.Windows.Forms.TextBox();
            this.cbIstniejacyArkusz = new System.Windows.Forms.ComboBox();
            this.gnTabelaPrzestawna = new System.Windows.Forms.GroupBox();
            this.tpTabelaPrzestawna = new MireMex.Kontrolki.szKonfiguratorTabeliPrzestawnej();
            this.pnlListaMapowan = new System.Windows.Forms.Panel();
            this.bRefresh = new System.Windows.Forms.Button();
            this.bUsun = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.lbListaMapowan = new System.Windows.Forms.ListBox();
            this.bEdytuj = new System.Windows.Forms.Button();
            this.pnlEdycjaMapowania = new System.Windows.Forms.Panel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lbDostepneMiary = new System.Windows.Forms.ListBox();
            this.label3 = new System.Windows.Forms.Label();
            this.lbMiaryTylkoDoOdczytu = new System.Windows.Forms.ListBox();
            this.label2 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.bDodajMiare = new System.Windows.Forms.Button();
            this.bUsunMiare = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbWyswietlTylkoNiepuste = new System.Windows.Forms.CheckBox();
            this.cbWstawElementDoFiltrow = new System.Windows.Forms.CheckBox();
            this.bZapisz = new System.Windows.Forms.Button();
            this.gbLokalizacjaMiar.SuspendLayout();
            this.gbArkusz.SuspendLayout();
            this.gnTabelaPrzestawna.SuspendLayout();
            this.pnlListaMapowan.SuspendLayout();
            this.pnlEdycjaMapowania.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // bZamknij
            // 
            this.bZamknij.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZamknij.BackgroundImage = global::MireMex.Properties.Resources.cancel;
            this.bZamknij.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bZamknij.Location = new System.Drawing.Point(617, 569);
            this.bZamknij.Name = "bZamknij";
            this.bZamknij.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bZamknij.Size = new System.Drawing.Size(100, 26);
            this.bZamknij.TabIndex = 1;
            this.bZamknij.Text = "Zamknij";
            this.bZamknij.UseVisualStyleBackColor = false;
            this.bZamknij.Click += new System.EventHandler(this.bZamknij_Click);
            // 
            // bUtworz
            // 
            this.bUtworz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bUtworz.BackColor = System.Drawing.SystemColors.Control;
            this.bUtworz.BackgroundImage = global::MireMex.Properties.Resources.mapowanie_dodaj;
            this.bUtworz.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bUtworz.Location = new System.Drawing.Point(571, 22);
            this.bUtworz.Name = "bUtworz";
            this.bUtworz.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bUtworz.Size = new System.Drawing.Size(131, 26);
            this.bUtworz.TabIndex = 2;
            this.bUtworz.Text = "Utwórz mapowanie";
            this.bUtworz.UseVisualStyleBackColor = false;
            this.bUtworz.Click += new System.EventHandler(this.bUtworz_Click);
            // 
            // rbMiaryWKolumnach
            // 
            this.rbMiaryWKolumnach.AutoSize = true;
            this.rbMiaryWKolumnach.Checked = true;
            this.rbMiaryWKolumnach.Location = new System.Drawing.Point(19, 19);
            this.rbMiaryWKolumnach.Name = "rbMiaryWKolumnach";
            this.rbMiaryWKolumnach.Size = new System.Drawing.Size(162, 17);
            this.rbMiaryWKolumnach.TabIndex = 3;
            this.rbMiaryWKolumnach.TabStop = true;
            this.rbMiaryWKolumnach.Text = "Prezentuj miary w kolumnach";
            this.rbMiaryWKolumnach.UseVisualStyleBackColor = true;
            // 
            // gbLokalizacjaMiar
            // 
            this.gbLokalizacjaMiar.Controls.Add(this.rbMiaryWWierszach);
            this.gbLokalizacjaMiar.Controls.Add(this.rbMiaryWKolumnach);
            this.gbLokalizacjaMiar.Location = new System.Drawing.Point(3, 70);
            this.gbLokalizacjaMiar.Name = "gbLokalizacjaMiar";
            this.gbLokalizacjaMiar.Size = new System.Drawing.Size(260, 66);
            this.gbLokalizacjaMiar.TabIndex = 4;
            this.gbLokalizacjaMiar.TabStop = false;
            this.gbLokalizacjaMiar.Text = "Lokalizacja miar";
            // 
            // rbMiaryWWierszach
            // 
            this.rbMiaryWWierszach.AutoSize = true;
            this.rbMiaryWWierszach.Location = new System.Drawing.Point(19, 42);
            this.rbMiaryWWierszach.Name = "rbMiaryWWierszach";
            this.rbMiaryWWierszach.Size = new System.Drawing.Size(157, 17);
            this.rbMiaryWWierszach.TabIndex = 4;
            this.rbMiaryWWierszach.Text = "Prezentuj miary w wierszach";
            this.rbMiaryWWierszach.UseVisualStyleBackColor = true;
            // 
            // gbArkusz
            // 
            this.gbArkusz.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.gbArkusz.Controls.Add(this.rbNowyArkusz);
            this.gbArkusz.Controls.Add(this.rbIstniejacyArkusz);
            this.gbArkusz.Controls.Add(this.tbNowyArkusz);
            this.gbArkusz.Controls.Add(this.cbIstniejacyArkusz);
            this.gbArkusz.Location = new System.Drawing.Point(3, 3);
            this.gbArkusz.Name = "gbArkusz";
            this.gbArkusz.Size = new System.Drawing.Size(699, 66);
            this.gbArkusz.TabIndex = 5;
            this.gbArkusz.TabStop = false;
            this.gbArkusz.Text = "Arkusz powiązany z formatką";
            // 
            // rbNowyArkusz
            // 
            this.rbNowyArkusz.AutoSize = true;
            this.rbNowyArkusz.Location = new System.Drawing.Point(6, 42);
            this.rbNowyArkusz.Name = "rbNowyArkusz";
            this.rbNowyArkusz.Size = new System.Drawing.Size(89, 17);
            this.rbNowyArkusz.TabIndex = 5;
            this.rbNowyArkusz.Text = "Nowy arkusz:";
            this.rbNowyArkusz.UseVisualStyleBackColor = true;
            // 
            // rbIstniejacyArkusz
            // 
            this.rbIstniejacyArkusz.AutoSize = true;
            this.rbIstniejacyArkusz.Checked = true;
            this.rbIstniejacyArkusz.Location = new System.Drawing.Point(6, 19);
            this.rbIstniejacyArkusz.Name = "rbIstniejacyArkusz";
            this.rbIstniejacyArkusz.Size = new System.Drawing.Size(106, 17);
            this.rbIstniejacyArkusz.TabIndex = 4;
            this.rbIstniejacyArkusz.TabStop = true;
            this.rbIstniejacyArkusz.Text = "Istniejący arkusz:";
            this.rbIstniejacyArkusz.UseVisualStyleBackColor = true;
            this.rbIstniejacyArkusz.CheckedChanged += new System.EventHandler(this.rbWyborArkusza);
            // 
            // tbNowyArkusz
            // 
            this.tbNowyArkusz.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tbNowyArkusz.Enabled = false;
            this.tbNowyArkusz.Location = new System.Drawing.Point(118, 41);
            this.tbNowyArkusz.Name = "tbNowyArkusz";
            this.tbNowyArkusz.Size = new System.Drawing.Size(575, 20);
            this.tbNowyArkusz.TabIndex = 2;
            // 
            // cbIstniejacyArkusz
            // 
            this.cbIstniejacyArkusz.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cbIstniejacyArkusz.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbIstniejacyArkusz.FormattingEnabled = true;
            this.cbIstniejacyArkusz.Location = new System.Drawing.Point(118, 18);
            this.cbIstniejacyArkusz.Name = "cbIstniejacyArkusz";
            this.cbIstniejacyArkusz.Size = new System.Drawing.Size(575, 21);
            this.cbIstniejacyArkusz.TabIndex = 0;
            // 
            // gnTabelaPrzestawna
            // 
            this.gnTabelaPrzestawna.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.gnTabelaPrzestawna.Controls.Add(this.tpTabelaPrzestawna);
            this.gnTabelaPrzestawna.Location = new System.Drawing.Point(3, 216);
            this.gnTabelaPrzestawna.Name = "gnTabelaPrzestawna";
            this.gnTabelaPrzestawna.Size = new System.Drawing.Size(699, 332);
            this.gnTabelaPrzestawna.TabIndex = 6;
            this.gnTabelaPrzestawna.TabStop = false;
            this.gnTabelaPrzestawna.Text = "Projekt tabeli przestawnej";
            // 
            // tpTabelaPrzestawna
            // 
            this.tpTabelaPrzestawna.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tpTabelaPrzestawna.Location = new System.Drawing.Point(3, 16);
            this.tpTabelaPrzestawna.Name = "tpTabelaPrzestawna";
            this.tpTabelaPrzestawna.OkreslWartosciFiltrow = false;
            this.tpTabelaPrzestawna.PilnujHierarchii = false;
            this.tpTabelaPrzestawna.Size = new System.Drawing.Size(693, 313);
            this.tpTabelaPrzestawna.TabIndex = 0;
            // 
            // pnlListaMapowan
            // 
            this.pnlListaMapowan.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlListaMapowan.Controls.Add(this.bRefresh);
            this.pnlListaMapowan.Controls.Add(this.bUsun);
            this.pnlListaMapowan.Controls.Add(this.label1);
            this.pnlListaMapowan.Controls.Add(this.lbListaMapowan);
            this.pnlListaMapowan.Controls.Add(this.bEdytuj);
            this.pnlListaMapowan.Controls.Add(this.bUtworz);
            this.pnlListaMapowan.Location = new System.Drawing.Point(12, 12);
            this.pnlListaMapowan.Name = "pnlListaMapowan";
            this.pnlListaMapowan.Size = new System.Drawing.Size(705, 551);
            this.pnlListaMapowan.TabIndex = 7;
            // 
            // bRefresh
            // 
            this.bRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bRefresh.BackColor = System.Drawing.SystemColors.Control;
            this.bRefresh.BackgroundImage = global::MireMex.Properties.Resources.refresh;
            this.bRefresh.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bRefresh.Location = new System.Drawing.Point(571, 139);
            this.bRefresh.Name = "bRefresh";
            this.bRefresh.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bRefresh.Size = new System.Drawing.Size(131, 26);
            this.bRefresh.TabIndex = 5;
            this.bRefresh.Text = "Odśwież formatkę";
            this.bRefresh.UseVisualStyleBackColor = false;
            this.bRefresh.Click += new System.EventHandler(this.bRefresh_Click);
            // 
            // bUsun
            // 
            this.bUsun.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bUsun.BackColor = System.Drawing.SystemColors.Control;
            this.bUsun.BackgroundImage = global::MireMex.Properties.Resources.mapowanie_usun;
            this.bUsun.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bUsun.Location = new System.Drawing.Point(571, 86);
            this.bUsun.Name = "bUsun";
            this.bUsun.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bUsun.Size = new System.Drawing.Size(131, 26);
            this.bUsun.TabIndex = 4;
            this.bUsun.Text = "Usuń mapowanie";
            this.bUsun.UseVisualStyleBackColor = false;
            this.bUsun.Click += new System.EventHandler(this.bUsun_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(0, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(220, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Lista mapowań dynamicznych w skoroszycie:";
            // 
            // lbListaMapowan
            // 
            this.lbListaMapowan.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lbListaMapowan.FormattingEnabled = true;
            this.lbListaMapowan.IntegralHeight = false;
            this.lbListaMapowan.Location = new System.Drawing.Point(3, 22);
            this.lbListaMapowan.Name = "lbListaMapowan";
            this.lbListaMapowan.Size = new System.Drawing.Size(562, 526);
            this.lbListaMapowan.TabIndex = 0;
            this.lbListaMapowan.SelectedIndexChanged += new System.EventHandler(this.lbListaMapowan_SelectedIndexChanged);
            // 
            // bEdytuj
            // 
            this.bEdytuj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bEdytuj.BackColor = System.Drawing.SystemColors.Control;
            this.bEdytuj.BackgroundImage = global::MireMex.Properties.Resources.mapowanie_edytuj;
            this.bEdytuj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bEdytuj.Location = new System.Drawing.Point(571, 54);
            this.bEdytuj.Name = "bEdytuj";
            this.bEdytuj.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bEdytuj.Size = new System.Drawing.Size(131, 26);
            this.bEdytuj.TabIndex = 3;
            this.bEdytuj.Text = "Edytuj mapowanie";
            this.bEdytuj.UseVisualStyleBackColor = false;
            this.bEdytuj.Click += new System.EventHandler(this.bEdytuj_Click);
            // 
            // pnlEdycjaMapowania
            // 
            this.pnlEdycjaMapowania.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlEdycjaMapowania.Controls.Add(this.groupBox2);
            this.pnlEdycjaMapowania.Controls.Add(this.groupBox1);
            this.pnlEdycjaMapowania.Controls.Add(this.gnTabelaPrzestawna);
            this.pnlEdycjaMapowania.Controls.Add(this.gbArkusz);
            this.pnlEdycjaMapowania.Controls.Add(this.gbLokalizacjaMiar);
            this.pnlEdycjaMapowania.Location = new System.Drawing.Point(12, 12);
            this.pnlEdycjaMapowania.Name = "pnlEdycjaMapowania";
            this.pnlEdycjaMapowania.Size = new System.Drawing.Size(705, 551);
            this.pnlEdycjaMapowania.TabIndex = 8;
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.tableLayoutPanel1);
            this.groupBox2.Location = new System.Drawing.Point(269, 70);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(433, 140);
            this.groupBox2.TabIndex = 8;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Ustalanie listy miar tylko do odczytu";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.lbDostepneMiary, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label3, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.lbMiaryTylkoDoOdczytu, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 1, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(427, 121);
            this.tableLayoutPanel1.TabIndex = 4;
            // 
            // lbDostepneMiary
            // 
            this.lbDostepneMiary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbDostepneMiary.FormattingEnabled = true;
            this.lbDostepneMiary.Location = new System.Drawing.Point(3, 23);
            this.lbDostepneMiary.Name = "lbDostepneMiary";
            this.lbDostepneMiary.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbDostepneMiary.Size = new System.Drawing.Size(167, 95);
            this.lbDostepneMiary.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(256, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(112, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = "Miary tylko do odczytu";
            // 
            // lbMiaryTylkoDoOdczytu
            // 
            this.lbMiaryTylkoDoOdczytu.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbMiaryTylkoDoOdczytu.FormattingEnabled = true;
            this.lbMiaryTylkoDoOdczytu.Location = new System.Drawing.Point(256, 23);
            this.lbMiaryTylkoDoOdczytu.Name = "lbMiaryTylkoDoOdczytu";
            this.lbMiaryTylkoDoOdczytu.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbMiaryTylkoDoOdczytu.Size = new System.Drawing.Size(168, 95);
            this.lbMiaryTylkoDoOdczytu.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Dostępne miary";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.bDodajMiare);
            this.panel1.Controls.Add(this.bUsunMiare);
            this.panel1.Location = new System.Drawing.Point(176, 23);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(74, 95);
            this.panel1.TabIndex = 4;
            // 
            // bDodajMiare
            // 
            this.bDodajMiare.Location = new System.Drawing.Point(3, 4);
            this.bDodajMiare.Name = "bDodajMiare";
            this.bDodajMiare.Size = new System.Drawing.Size(68, 23);
            this.bDodajMiare.TabIndex = 1;
            this.bDodajMiare.Text = ">>>";
            this.bDodajMiare.UseVisualStyleBackColor = true;
            this.bDodajMiare.Click += new System.EventHandler(this.bDodajMiare_Click);
            // 
            // bUsunMiare
            // 
            this.bUsunMiare.Location = new System.Drawing.Point(3, 33);
            this.bUsunMiare.Name = "bUsunMiare";
            this.bUsunMiare.Size = new System.Drawing.Size(68, 23);
            this.bUsunMiare.TabIndex = 0;
            this.bUsunMiare.Text = "<<<";
            this.bUsunMiare.UseVisualStyleBackColor = true;
            this.bUsunMiare.Click += new System.EventHandler(this.bUsunMiare_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbWyswietlTylkoNiepuste);
            this.groupBox1.Controls.Add(this.cbWstawElementDoFiltrow);
            this.groupBox1.Location = new System.Drawing.Point(3, 139);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(260, 71);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Parametry mapowania";
            // 
            // cbWyswietlTylkoNiepuste
            // 
            this.cbWyswietlTylkoNiepuste.AutoSize = true;
            this.cbWyswietlTylkoNiepuste.Location = new System.Drawing.Point(19, 46);
            this.cbWyswietlTylkoNiepuste.Name = "cbWyswietlTylkoNiepuste";
            this.cbWyswietlTylkoNiepuste.Size = new System.Drawing.Size(163, 17);
            this.cbWyswietlTylkoNiepuste.TabIndex = 1;
            this.cbWyswietlTylkoNiepuste.Text = "Wyświetl tylko niepuste dane";
            this.cbWyswietlTylkoNiepuste.UseVisualStyleBackColor = true;
            // 
            // cbWstawElementDoFiltrow
            // 
            this.cbWstawElementDoFiltrow.AutoSize = true;
            this.cbWstawElementDoFiltrow.Location = new System.Drawing.Point(19, 20);
            this.cbWstawElementDoFiltrow.Name = "cbWstawElementDoFiltrow";
            this.cbWstawElementDoFiltrow.Size = new System.Drawing.Size(215, 17);
            this.cbWstawElementDoFiltrow.TabIndex = 0;
            this.cbWstawElementDoFiltrow.Text = "Wstaw funkcję ELEMENT w pole filtrów";
            this.cbWstawElementDoFiltrow.UseVisualStyleBackColor = true;
            // 
            // bZapisz
            // 
            this.bZapisz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZapisz.BackgroundImage = global::MireMex.Properties.Resources.accept;
            this.bZapisz.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bZapisz.Location = new System.Drawing.Point(511, 569);
            this.bZapisz.Name = "bZapisz";
            this.bZapisz.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bZapisz.Size = new System.Drawing.Size(100, 26);
            this.bZapisz.TabIndex = 9;
            this.bZapisz.Text = "Zapisz";
            this.bZapisz.UseVisualStyleBackColor = false;
            this.bZapisz.Visible = false;
            this.bZapisz.Click += new System.EventHandler(this.bZapisz_Click);
            // 
            // MapowanieDynamiczne
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(729, 607);
            this.Controls.Add(this.bZapisz);
            this.Controls.Add(this.bZamknij);
            this.Controls.Add(this.pnlEdycjaMapowania);
            this.Controls.Add(this.pnlListaMapowan);
            this.Name = "MapowanieDynamiczne";
            this.Text = "Mapowania dynamiczne";
            this.gbLokalizacjaMiar.ResumeLayout(false);
            this.gbLokalizacjaMiar.PerformLayout();
            this.gbArkusz.ResumeLayout(false);
            this.gbArkusz.PerformLayout();
            this.gnTabelaPrzestawna.ResumeLayout(false);
            this.pnlListaMapowan.ResumeLayout(false);
            this.pnlListaMapowan.PerformLayout();
            this.pnlEdycjaMapowania.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private MireMex.Kontrolki.szKonfiguratorTabeliPrzestawnej tpTabelaPrzestawna;
        private System.Windows.Forms.Button bZamknij;
        private System.Windows.Forms.Button bUtworz;
        private System.Windows.Forms.RadioButton rbMiaryWKolumnach;
        private System.Windows.Forms.GroupBox gbLokalizacjaMiar;
        private System.Windows.Forms.RadioButton rbMiaryWWierszach;
        private System.Windows.Forms.GroupBox gbArkusz;
        private System.Windows.Forms.ComboBox cbIstniejacyArkusz;
        private System.Windows.Forms.GroupBox gnTabelaPrzestawna;
        private System.Windows.Forms.Panel pnlListaMapowan;
        private System.Windows.Forms.Panel pnlEdycjaMapowania;
        private System.Windows.Forms.RadioButton rbNowyArkusz;
        private System.Windows.Forms.RadioButton rbIstniejacyArkusz;
        private System.Windows.Forms.TextBox tbNowyArkusz;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListBox lbListaMapowan;
        private System.Windows.Forms.Button bUsun;
        private System.Windows.Forms.Button bEdytuj;
        private System.Windows.Forms.Button bZapisz;
        private System.Windows.Forms.Button bRefresh;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ListBox lbMiaryTylkoDoOdczytu;
        private System.Windows.Forms.ListBox lbDostepneMiary;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox cbWyswietlTylkoNiepuste;
        private System.Windows.Forms.CheckBox cbWstawElementDoFiltrow;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button bDodajMiare;
        private System.Windows.Forms.Button bUsunMiare;
    }
}
