namespace MireMex.Model.Publikacja
{
    partial class Publikacja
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Publikacja));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dgvListaPublikacji = new System.Windows.Forms.DataGridView();
            this.colUsun = new System.Windows.Forms.DataGridViewImageColumn();
            this.wlaczonyDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colNazwa = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPublMode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colContent = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nazwaPlikuDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lokalizacjaDocelowaDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.trybPublikacjiDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.wersjonowanieDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.formatPublikacjiDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.obszarPublikacjiDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.usunKomentarzeDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.usunObiektyVBDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.tnijLaczaWewnatrzskoroszytoweDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.tnijLaczaMiedzyskoroszytoweDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.usunUkryteDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.tylkoWartosciDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.publikujCalySkoroszytDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.bsrcPublicationItem = new System.Windows.Forms.BindingSource(this.components);
            this.gbNowaPozycjaPublikacji = new System.Windows.Forms.GroupBox();
            this.tbSciezkaPublikacji = new System.Windows.Forms.TextBox();
            this.lTrybPublikacji = new System.Windows.Forms.Label();
            this.btDodajDoListy = new System.Windows.Forms.Button();
            this.cbTrybPublikacji = new System.Windows.Forms.ComboBox();
            this.btPrzegladaj = new System.Windows.Forms.Button();
            this.lSciezkaDocelowa = new System.Windows.Forms.Label();
            this.tbLokalizacja = new System.Windows.Forms.TextBox();
            this.lLokalizacjaDocelowa = new System.Windows.Forms.Label();
            this.cbFormat = new System.Windows.Forms.ComboBox();
            this.lFormat = new System.Windows.Forms.Label();
            this.cbWersjonowanie = new System.Windows.Forms.ComboBox();
            this.lWersjonowanie = new System.Windows.Forms.Label();
            this.tbNazwa = new System.Windows.Forms.TextBox();
            this.lNazwa = new System.Windows.Forms.Label();
            this.btEdytujTrybPubl = new System.Windows.Forms.Button();
            this.btZastosuj = new System.Windows.Forms.Button();
            this.btAnuluj = new System.Windows.Forms.Button();
            this.btPublikuj = new System.Windows.Forms.Button();
            this.gbOpcje = new System.Windows.Forms.GroupBox();
            this.cbTnijLaczaWewnatrzskoroszytowe = new System.Windows.Forms.CheckBox();
            this.cbTylkoWartosci = new System.Windows.Forms.CheckBox();
            this.cbUsunUkryte = new System.Windows.Forms.CheckBox();
            this.cbUsunKomentarze = new System.Windows.Forms.CheckBox();
            this.cbUsunObiektyVB = new System.Windows.Forms.CheckBox();
            this.cbTnijLaczaMiedzyskoroszytowe = new System.Windows.Forms.CheckBox();
            this.btOtworz = new System.Windows.Forms.Button();
            this.btZapiszJako = new System.Windows.Forms.Button();
            this.lListaPublikacji = new System.Windows.Forms.Label();
            this.dataGridViewImageColumn1 = new System.Windows.Forms.DataGridViewImageColumn();
            this.dataGridViewComboBoxColumn1 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.btZaawansowane = new System.Windows.Forms.Button();
            this.gbObszar = new System.Windows.Forms.GroupBox();
            this.rbObszarWydruku = new System.Windows.Forms.RadioButton();
            this.rbObszarWszystko = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btOk = new System.Windows.Forms.Button();
            this.cbUsunFunkcje = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.dgvListaPublikacji)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsrcPublicationItem)).BeginInit();
            this.gbNowaPozycjaPublikacji.SuspendLayout();
            this.gbOpcje.SuspendLayout();
            this.gbObszar.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvListaPublikacji
            // 
            this.dgvListaPublikacji.AllowUserToAddRows = false;
            this.dgvListaPublikacji.AllowUserToDeleteRows = false;
            this.dgvListaPublikacji.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvListaPublikacji.AutoGenerateColumns = false;
            this.dgvListaPublikacji.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dgvListaPublikacji.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvListaPublikacji.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colUsun,
            this.wlaczonyDataGridViewCheckBoxColumn,
            this.colNazwa,
            this.colPublMode,
            this.colContent,
            this.nazwaPlikuDataGridViewTextBoxColumn,
            this.lokalizacjaDocelowaDataGridViewTextBoxColumn,
            this.trybPublikacjiDataGridViewTextBoxColumn,
            this.wersjonowanieDataGridViewTextBoxColumn,
            this.formatPublikacjiDataGridViewTextBoxColumn,
            this.obszarPublikacjiDataGridViewTextBoxColumn,
            this.usunKomentarzeDataGridViewCheckBoxColumn,
            this.usunObiektyVBDataGridViewCheckBoxColumn,
            this.tnijLaczaWewnatrzskoroszytoweDataGridViewCheckBoxColumn,
            this.tnijLaczaMiedzyskoroszytoweDataGridViewCheckBoxColumn,
            this.usunUkryteDataGridViewCheckBoxColumn,
            this.tylkoWartosciDataGridViewCheckBoxColumn,
            this.publikujCalySkoroszytDataGridViewCheckBoxColumn});
            this.dgvListaPublikacji.DataSource = this.bsrcPublicationItem;
            this.dgvListaPublikacji.Location = new System.Drawing.Point(12, 193);
            this.dgvListaPublikacji.MultiSelect = false;
            this.dgvListaPublikacji.Name = "dgvListaPublikacji";
            this.dgvListaPublikacji.RowHeadersVisible = false;
            this.dgvListaPublikacji.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvListaPublikacji.Size = new System.Drawing.Size(705, 156);
            this.dgvListaPublikacji.TabIndex = 2;
            this.dgvListaPublikacji.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvListaPublikacji_CellMouseClick);
            this.dgvListaPublikacji.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvListaPublikacji_CellMouseDoubleClick);
            this.dgvListaPublikacji.SelectionChanged += new System.EventHandler(this.dgvListaPublikacji_SelectionChanged);
            // 
            // colUsun
            // 
            this.colUsun.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colUsun.FillWeight = 1F;
            this.colUsun.HeaderText = "";
            this.colUsun.Image = ((System.Drawing.Image)(resources.GetObject("colUsun.Image")));
            this.colUsun.Name = "colUsun";
            this.colUsun.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colUsun.Width = 25;
            // 
            // wlaczonyDataGridViewCheckBoxColumn
            // 
            this.wlaczonyDataGridViewCheckBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.wlaczonyDataGridViewCheckBoxColumn.DataPropertyName = "Wlaczony";
            this.wlaczonyDataGridViewCheckBoxColumn.FillWeight = 1F;
            this.wlaczonyDataGridViewCheckBoxColumn.HeaderText = "";
            this.wlaczonyDataGridViewCheckBoxColumn.MinimumWidth = 20;
            this.wlaczonyDataGridViewCheckBoxColumn.Name = "wlaczonyDataGridViewCheckBoxColumn";
            this.wlaczonyDataGridViewCheckBoxColumn.ToolTipText = "Pozycja włączona";
            this.wlaczonyDataGridViewCheckBoxColumn.Width = 20;
            // 
            // colNazwa
            // 
            this.colNazwa.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colNazwa.DataPropertyName = "SciezkaPublikacji";
            this.colNazwa.HeaderText = "Nazwa";
            this.colNazwa.Name = "colNazwa";
            this.colNazwa.ReadOnly = true;
            // 
            // colPublMode
            // 
            this.colPublMode.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colPublMode.DataPropertyName = "TrybPublikacjiString";
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.Blue;
            this.colPublMode.DefaultCellStyle = dataGridViewCellStyle3;
            this.colPublMode.FillWeight = 20F;
            this.colPublMode.HeaderText = "Tryb";
            this.colPublMode.Name = "colPublMode";
            this.colPublMode.ReadOnly = true;
            this.colPublMode.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colPublMode.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colContent
            // 
            this.colContent.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colContent.DataPropertyName = "ZawartoscString";
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Blue;
            this.colContent.DefaultCellStyle = dataGridViewCellStyle4;
            this.colContent.FillWeight = 20F;
            this.colContent.HeaderText = "Zawartość";
            this.colContent.Name = "colContent";
            this.colContent.ReadOnly = true;
            this.colContent.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colContent.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colContent.ToolTipText = "Kliknij aby zmienić...";
            // 
            // nazwaPlikuDataGridViewTextBoxColumn
            // 
            this.nazwaPlikuDataGridViewTextBoxColumn.DataPropertyName = "NazwaPliku";
            this.nazwaPlikuDataGridViewTextBoxColumn.HeaderText = "NazwaPliku";
            this.nazwaPlikuDataGridViewTextBoxColumn.Name = "nazwaPlikuDataGridViewTextBoxColumn";
            this.nazwaPlikuDataGridViewTextBoxColumn.Visible = false;
            // 
            // lokalizacjaDocelowaDataGridViewTextBoxColumn
            // 
            this.lokalizacjaDocelowaDataGridViewTextBoxColumn.DataPropertyName = "LokalizacjaDocelowa";
            this.lokalizacjaDocelowaDataGridViewTextBoxColumn.HeaderText = "LokalizacjaDocelowa";
            this.lokalizacjaDocelowaDataGridViewTextBoxColumn.Name = "lokalizacjaDocelowaDataGridViewTextBoxColumn";
            this.lokalizacjaDocelowaDataGridViewTextBoxColumn.Visible = false;
            // 
            // trybPublikacjiDataGridViewTextBoxColumn
            // 
            this.trybPublikacjiDataGridViewTextBoxColumn.DataPropertyName = "TrybPublikacji";
            this.trybPublikacjiDataGridViewTextBoxColumn.HeaderText = "TrybPublikacji";
            this.trybPublikacjiDataGridViewTextBoxColumn.Name = "trybPublikacjiDataGridViewTextBoxColumn";
            this.trybPublikacjiDataGridViewTextBoxColumn.Visible = false;
            // 
            // wersjonowanieDataGridViewTextBoxColumn
            // 
            this.wersjonowanieDataGridViewTextBoxColumn.DataPropertyName = "Wersjonowanie";
            this.wersjonowanieDataGridViewTextBoxColumn.HeaderText = "Wersjonowanie";
            this.wersjonowanieDataGridViewTextBoxColumn.Name = "wersjonowanieDataGridViewTextBoxColumn";
            this.wersjonowanieDataGridViewTextBoxColumn.Visible = false;
            // 
            // formatPublikacjiDataGridViewTextBoxColumn
            // 
            this.formatPublikacjiDataGridViewTextBoxColumn.DataPropertyName = "FormatPublikacji";
            this.formatPublikacjiDataGridViewTextBoxColumn.HeaderText = "FormatPublikacji";
            this.formatPublikacjiDataGridViewTextBoxColumn.Name = "formatPublikacjiDataGridViewTextBoxColumn";
            this.formatPublikacjiDataGridViewTextBoxColumn.Visible = false;
            // 
            // obszarPublikacjiDataGridViewTextBoxColumn
            // 
            this.obszarPublikacjiDataGridViewTextBoxColumn.DataPropertyName = "ObszarPublikacji";
            this.obszarPublikacjiDataGridViewTextBoxColumn.HeaderText = "ObszarPublikacji";
            this.obszarPublikacjiDataGridViewTextBoxColumn.Name = "obszarPublikacjiDataGridViewTextBoxColumn";
            this.obszarPublikacjiDataGridViewTextBoxColumn.Visible = false;
            // 
            // usunKomentarzeDataGridViewCheckBoxColumn
            // 
            this.usunKomentarzeDataGridViewCheckBoxColumn.DataPropertyName = "UsunKomentarze";
            this.usunKomentarzeDataGridViewCheckBoxColumn.HeaderText = "UsunKomentarze";
            this.usunKomentarzeDataGridViewCheckBoxColumn.Name = "usunKomentarzeDataGridViewCheckBoxColumn";
            this.usunKomentarzeDataGridViewCheckBoxColumn.Visible = false;
            // 
            // usunObiektyVBDataGridViewCheckBoxColumn
            // 
            this.usunObiektyVBDataGridViewCheckBoxColumn.DataPropertyName = "UsunObiektyVB";
            this.usunObiektyVBDataGridViewCheckBoxColumn.HeaderText = "UsunObiektyVB";
            this.usunObiektyVBDataGridViewCheckBoxColumn.Name = "usunObiektyVBDataGridViewCheckBoxColumn";
            this.usunObiektyVBDataGridViewCheckBoxColumn.Visible = false;
            // 
            // tnijLaczaWewnatrzskoroszytoweDataGridViewCheckBoxColumn
            // 
            this.tnijLaczaWewnatrzskoroszytoweDataGridViewCheckBoxColumn.DataPropertyName = "TnijLaczaWewnatrzskoroszytowe";
            this.tnijLaczaWewnatrzskoroszytoweDataGridViewCheckBoxColumn.HeaderText = "TnijLaczaWewnatrzskoroszytowe";
            this.tnijLaczaWewnatrzskoroszytoweDataGridViewCheckBoxColumn.Name = "tnijLaczaWewnatrzskoroszytoweDataGridViewCheckBoxColumn";
            this.tnijLaczaWewnatrzskoroszytoweDataGridViewCheckBoxColumn.Visible = false;
            // 
            // tnijLaczaMiedzyskoroszytoweDataGridViewCheckBoxColumn
            // 
            this.tnijLaczaMiedzyskoroszytoweDataGridViewCheckBoxColumn.DataPropertyName = "TnijLaczaMiedzyskoroszytowe";
            this.tnijLaczaMiedzyskoroszytoweDataGridViewCheckBoxColumn.HeaderText = "TnijLaczaMiedzyskoroszytowe";
            this.tnijLaczaMiedzyskoroszytoweDataGridViewCheckBoxColumn.Name = "tnijLaczaMiedzyskoroszytoweDataGridViewCheckBoxColumn";
            this.tnijLaczaMiedzyskoroszytoweDataGridViewCheckBoxColumn.Visible = false;
            // 
            // usunUkryteDataGridViewCheckBoxColumn
            // 
            this.usunUkryteDataGridViewCheckBoxColumn.DataPropertyName = "UsunUkryte";
            this.usunUkryteDataGridViewCheckBoxColumn.HeaderText = "UsunUkryte";
            this.usunUkryteDataGridViewCheckBoxColumn.Name = "usunUkryteDataGridViewCheckBoxColumn";
            this.usunUkryteDataGridViewCheckBoxColumn.Visible = false;
            // 
            // tylkoWartosciDataGridViewCheckBoxColumn
            // 
            this.tylkoWartosciDataGridViewCheckBoxColumn.DataPropertyName = "TylkoWartosci";
            this.tylkoWartosciDataGridViewCheckBoxColumn.HeaderText = "TylkoWartosci";
            this.tylkoWartosciDataGridViewCheckBoxColumn.Name = "tylkoWartosciDataGridViewCheckBoxColumn";
            this.tylkoWartosciDataGridViewCheckBoxColumn.Visible = false;
            // 
            // publikujCalySkoroszytDataGridViewCheckBoxColumn
            // 
            this.publikujCalySkoroszytDataGridViewCheckBoxColumn.DataPropertyName = "PublikujCalySkoroszyt";
            this.publikujCalySkoroszytDataGridViewCheckBoxColumn.HeaderText = "PublikujCalySkoroszyt";
            this.publikujCalySkoroszytDataGridViewCheckBoxColumn.Name = "publikujCalySkoroszytDataGridViewCheckBoxColumn";
            this.publikujCalySkoroszytDataGridViewCheckBoxColumn.Visible = false;
            // 
            // bsrcPublicationItem
            // 
            this.bsrcPublicationItem.DataSource = typeof(MireMex.Model.Publikacja.ElementPublikacji);
            // 
            // gbNowaPozycjaPublikacji
            // 
            this.gbNowaPozycjaPublikacji.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbNowaPozycjaPublikacji.Controls.Add(this.tbSciezkaPublikacji);
            this.gbNowaPozycjaPublikacji.Controls.Add(this.lTrybPublikacji);
            this.gbNowaPozycjaPublikacji.Controls.Add(this.btDodajDoListy);
            this.gbNowaPozycjaPublikacji.Controls.Add(this.cbTrybPublikacji);
            this.gbNowaPozycjaPublikacji.Controls.Add(this.btPrzegladaj);
            this.gbNowaPozycjaPublikacji.Controls.Add(this.lSciezkaDocelowa);
            this.gbNowaPozycjaPublikacji.Controls.Add(this.tbLokalizacja);
            this.gbNowaPozycjaPublikacji.Controls.Add(this.lLokalizacjaDocelowa);
            this.gbNowaPozycjaPublikacji.Controls.Add(this.cbFormat);
            this.gbNowaPozycjaPublikacji.Controls.Add(this.lFormat);
            this.gbNowaPozycjaPublikacji.Controls.Add(this.cbWersjonowanie);
            this.gbNowaPozycjaPublikacji.Controls.Add(this.lWersjonowanie);
            this.gbNowaPozycjaPublikacji.Controls.Add(this.tbNazwa);
            this.gbNowaPozycjaPublikacji.Controls.Add(this.lNazwa);
            this.gbNowaPozycjaPublikacji.Location = new System.Drawing.Point(12, 12);
            this.gbNowaPozycjaPublikacji.Name = "gbNowaPozycjaPublikacji";
            this.gbNowaPozycjaPublikacji.Size = new System.Drawing.Size(705, 157);
            this.gbNowaPozycjaPublikacji.TabIndex = 1;
            this.gbNowaPozycjaPublikacji.TabStop = false;
            this.gbNowaPozycjaPublikacji.Text = "Nowa pozycja publikacji";
            // 
            // tbSciezkaPublikacji
            // 
            this.tbSciezkaPublikacji.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSciezkaPublikacji.BackColor = System.Drawing.Color.White;
            this.tbSciezkaPublikacji.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbSciezkaPublikacji.Location = new System.Drawing.Point(14, 125);
            this.tbSciezkaPublikacji.Multiline = true;
            this.tbSciezkaPublikacji.Name = "tbSciezkaPublikacji";
            this.tbSciezkaPublikacji.ReadOnly = true;
            this.tbSciezkaPublikacji.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbSciezkaPublikacji.Size = new System.Drawing.Size(532, 20);
            this.tbSciezkaPublikacji.TabIndex = 100;
            // 
            // lTrybPublikacji
            // 
            this.lTrybPublikacji.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lTrybPublikacji.Location = new System.Drawing.Point(549, 20);
            this.lTrybPublikacji.Name = "lTrybPublikacji";
            this.lTrybPublikacji.Size = new System.Drawing.Size(90, 13);
            this.lTrybPublikacji.TabIndex = 99;
            this.lTrybPublikacji.Text = "Tryb publikacji:";
            // 
            // btDodajDoListy
            // 
            this.btDodajDoListy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btDodajDoListy.BackgroundImage = global::MireMex.Properties.Resources.accept;
            this.btDodajDoListy.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btDodajDoListy.Location = new System.Drawing.Point(552, 122);
            this.btDodajDoListy.Name = "btDodajDoListy";
            this.btDodajDoListy.Size = new System.Drawing.Size(147, 26);
            this.btDodajDoListy.TabIndex = 8;
            this.btDodajDoListy.Text = " Dodaj do listy";
            this.btDodajDoListy.UseVisualStyleBackColor = true;
            this.btDodajDoListy.Click += new System.EventHandler(this.btDodajDoListy_Click);
            // 
            // cbTrybPublikacji
            // 
            this.cbTrybPublikacji.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbTrybPublikacji.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTrybPublikacji.FormattingEnabled = true;
            this.cbTrybPublikacji.Location = new System.Drawing.Point(552, 36);
            this.cbTrybPublikacji.Name = "cbTrybPublikacji";
            this.cbTrybPublikacji.Size = new System.Drawing.Size(147, 21);
            this.cbTrybPublikacji.TabIndex = 5;
            this.cbTrybPublikacji.TextChanged += new System.EventHandler(this.tbNazwa_TextChanged);
            // 
            // btPrzegladaj
            // 
            this.btPrzegladaj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btPrzegladaj.BackgroundImage = global::MireMex.Properties.Resources.ikona_przegladaj_katalog;
            this.btPrzegladaj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btPrzegladaj.Location = new System.Drawing.Point(673, 77);
            this.btPrzegladaj.Name = "btPrzegladaj";
            this.btPrzegladaj.Size = new System.Drawing.Size(26, 24);
            this.btPrzegladaj.TabIndex = 7;
            this.btPrzegladaj.UseVisualStyleBackColor = true;
            this.btPrzegladaj.Click += new System.EventHandler(this.btPrzegladaj_Click);
            // 
            // lSciezkaDocelowa
            // 
            this.lSciezkaDocelowa.AutoSize = true;
            this.lSciezkaDocelowa.Location = new System.Drawing.Point(11, 109);
            this.lSciezkaDocelowa.Name = "lSciezkaDocelowa";
            this.lSciezkaDocelowa.Size = new System.Drawing.Size(95, 13);
            this.lSciezkaDocelowa.TabIndex = 99;
            this.lSciezkaDocelowa.Text = "Ścieżka publikacji:";
            // 
            // tbLokalizacja
            // 
            this.tbLokalizacja.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbLokalizacja.Location = new System.Drawing.Point(14, 80);
            this.tbLokalizacja.Name = "tbLokalizacja";
            this.tbLokalizacja.Size = new System.Drawing.Size(653, 20);
            this.tbLokalizacja.TabIndex = 6;
            this.tbLokalizacja.TextChanged += new System.EventHandler(this.tbNazwa_TextChanged);
            // 
            // lLokalizacjaDocelowa
            // 
            this.lLokalizacjaDocelowa.AutoSize = true;
            this.lLokalizacjaDocelowa.Location = new System.Drawing.Point(11, 64);
            this.lLokalizacjaDocelowa.Name = "lLokalizacjaDocelowa";
            this.lLokalizacjaDocelowa.Size = new System.Drawing.Size(112, 13);
            this.lLokalizacjaDocelowa.TabIndex = 99;
            this.lLokalizacjaDocelowa.Text = "Lokalizacja docelowa:";
            // 
            // cbFormat
            // 
            this.cbFormat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFormat.FormattingEnabled = true;
            this.cbFormat.Location = new System.Drawing.Point(399, 36);
            this.cbFormat.Name = "cbFormat";
            this.cbFormat.Size = new System.Drawing.Size(147, 21);
            this.cbFormat.TabIndex = 4;
            this.cbFormat.SelectedIndexChanged += new System.EventHandler(this.cbFormat_SelectedIndexChanged);
            this.cbFormat.TextChanged += new System.EventHandler(this.tbNazwa_TextChanged);
            // 
            // lFormat
            // 
            this.lFormat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lFormat.Location = new System.Drawing.Point(396, 20);
            this.lFormat.Name = "lFormat";
            this.lFormat.Size = new System.Drawing.Size(63, 13);
            this.lFormat.TabIndex = 99;
            this.lFormat.Text = "Format:";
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
            this.cbWersjonowanie.Location = new System.Drawing.Point(268, 36);
            this.cbWersjonowanie.Name = "cbWersjonowanie";
            this.cbWersjonowanie.Size = new System.Drawing.Size(125, 21);
            this.cbWersjonowanie.TabIndex = 3;
            this.cbWersjonowanie.TextChanged += new System.EventHandler(this.tbNazwa_TextChanged);
            // 
            // lWersjonowanie
            // 
            this.lWersjonowanie.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lWersjonowanie.AutoSize = true;
            this.lWersjonowanie.Location = new System.Drawing.Point(265, 20);
            this.lWersjonowanie.Name = "lWersjonowanie";
            this.lWersjonowanie.Size = new System.Drawing.Size(83, 13);
            this.lWersjonowanie.TabIndex = 99;
            this.lWersjonowanie.Text = "Wersjonowanie:";
            // 
            // tbNazwa
            // 
            this.tbNazwa.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbNazwa.Location = new System.Drawing.Point(14, 37);
            this.tbNazwa.Multiline = true;
            this.tbNazwa.Name = "tbNazwa";
            this.tbNazwa.Size = new System.Drawing.Size(248, 20);
            this.tbNazwa.TabIndex = 1;
            this.tbNazwa.TextChanged += new System.EventHandler(this.tbNazwa_TextChanged);
            // 
            // lNazwa
            // 
            this.lNazwa.AutoSize = true;
            this.lNazwa.Location = new System.Drawing.Point(11, 20);
            this.lNazwa.Name = "lNazwa";
            this.lNazwa.Size = new System.Drawing.Size(43, 13);
            this.lNazwa.TabIndex = 99;
            this.lNazwa.Text = "Nazwa:";
            // 
            // btEdytujTrybPubl
            // 
            this.btEdytujTrybPubl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btEdytujTrybPubl.BackgroundImage = global::MireMex.Properties.Resources.ikona_menu_mala_konfiguracja;
            this.btEdytujTrybPubl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btEdytujTrybPubl.Location = new System.Drawing.Point(12, 12);
            this.btEdytujTrybPubl.Name = "btEdytujTrybPubl";
            this.btEdytujTrybPubl.Size = new System.Drawing.Size(218, 26);
            this.btEdytujTrybPubl.TabIndex = 8;
            this.btEdytujTrybPubl.Text = "  Konfiguruj tryby publikacji";
            this.btEdytujTrybPubl.UseVisualStyleBackColor = true;
            this.btEdytujTrybPubl.Click += new System.EventHandler(this.btEdytujTrybPubl_Click);
            // 
            // btZastosuj
            // 
            this.btZastosuj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btZastosuj.BackgroundImage = global::MireMex.Properties.Resources._checked;
            this.btZastosuj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btZastosuj.Location = new System.Drawing.Point(620, 12);
            this.btZastosuj.Name = "btZastosuj";
            this.btZastosuj.Size = new System.Drawing.Size(100, 26);
            this.btZastosuj.TabIndex = 11;
            this.btZastosuj.Text = "  Zastosuj";
            this.btZastosuj.UseVisualStyleBackColor = true;
            this.btZastosuj.Click += new System.EventHandler(this.btZastosuj_Click);
            // 
            // btAnuluj
            // 
            this.btAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btAnuluj.BackgroundImage = global::MireMex.Properties.Resources.cancel;
            this.btAnuluj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btAnuluj.Location = new System.Drawing.Point(514, 12);
            this.btAnuluj.Name = "btAnuluj";
            this.btAnuluj.Size = new System.Drawing.Size(100, 26);
            this.btAnuluj.TabIndex = 10;
            this.btAnuluj.Text = "  Anuluj";
            this.btAnuluj.UseVisualStyleBackColor = true;
            this.btAnuluj.Click += new System.EventHandler(this.btAnuluj_Click);
            // 
            // btPublikuj
            // 
            this.btPublikuj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btPublikuj.BackgroundImage = global::MireMex.Properties.Resources.ikona_menu_publikuj;
            this.btPublikuj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btPublikuj.Location = new System.Drawing.Point(264, 12);
            this.btPublikuj.Name = "btPublikuj";
            this.btPublikuj.Size = new System.Drawing.Size(138, 26);
            this.btPublikuj.TabIndex = 9;
            this.btPublikuj.Text = "  Publikuj";
            this.btPublikuj.UseVisualStyleBackColor = true;
            this.btPublikuj.Click += new System.EventHandler(this.btPublikuj_Click);
            // 
            // gbOpcje
            // 
            this.gbOpcje.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.gbOpcje.Controls.Add(this.cbUsunFunkcje);
            this.gbOpcje.Controls.Add(this.cbTnijLaczaWewnatrzskoroszytowe);
            this.gbOpcje.Controls.Add(this.cbTylkoWartosci);
            this.gbOpcje.Controls.Add(this.cbUsunUkryte);
            this.gbOpcje.Controls.Add(this.cbUsunKomentarze);
            this.gbOpcje.Controls.Add(this.cbUsunObiektyVB);
            this.gbOpcje.Controls.Add(this.cbTnijLaczaMiedzyskoroszytowe);
            this.gbOpcje.Enabled = false;
            this.gbOpcje.Location = new System.Drawing.Point(12, 445);
            this.gbOpcje.Name = "gbOpcje";
            this.gbOpcje.Size = new System.Drawing.Size(708, 96);
            this.gbOpcje.TabIndex = 7;
            this.gbOpcje.TabStop = false;
            this.gbOpcje.Text = "Parametry";
            // 
            // cbTnijLaczaWewnatrzskoroszytowe
            // 
            this.cbTnijLaczaWewnatrzskoroszytowe.AutoSize = true;
            this.cbTnijLaczaWewnatrzskoroszytowe.Location = new System.Drawing.Point(514, 24);
            this.cbTnijLaczaWewnatrzskoroszytowe.Name = "cbTnijLaczaWewnatrzskoroszytowe";
            this.cbTnijLaczaWewnatrzskoroszytowe.Size = new System.Drawing.Size(185, 17);
            this.cbTnijLaczaWewnatrzskoroszytowe.TabIndex = 2;
            this.cbTnijLaczaWewnatrzskoroszytowe.Text = "Tnij łącza wewnątrzskoroszytowe";
            this.cbTnijLaczaWewnatrzskoroszytowe.UseVisualStyleBackColor = true;
            this.cbTnijLaczaWewnatrzskoroszytowe.CheckedChanged += new System.EventHandler(this.rbObszarWszystko_CheckedChanged);
            // 
            // cbTylkoWartosci
            // 
            this.cbTylkoWartosci.AutoSize = true;
            this.cbTylkoWartosci.Location = new System.Drawing.Point(237, 47);
            this.cbTylkoWartosci.Name = "cbTylkoWartosci";
            this.cbTylkoWartosci.Size = new System.Drawing.Size(256, 17);
            this.cbTylkoWartosci.TabIndex = 7;
            this.cbTylkoWartosci.Text = "Zamień wszystkie formuły Excela na ich wartości";
            this.cbTylkoWartosci.UseVisualStyleBackColor = true;
            this.cbTylkoWartosci.CheckedChanged += new System.EventHandler(this.rbObszarWszystko_CheckedChanged);
            // 
            // cbUsunUkryte
            // 
            this.cbUsunUkryte.AutoSize = true;
            this.cbUsunUkryte.Location = new System.Drawing.Point(14, 70);
            this.cbUsunUkryte.Name = "cbUsunUkryte";
            this.cbUsunUkryte.Size = new System.Drawing.Size(186, 17);
            this.cbUsunUkryte.TabIndex = 3;
            this.cbUsunUkryte.Text = "Usuń ukryte/zgrupowane komórki";
            this.cbUsunUkryte.UseVisualStyleBackColor = true;
            this.cbUsunUkryte.CheckedChanged += new System.EventHandler(this.rbObszarWszystko_CheckedChanged);
            // 
            // cbUsunKomentarze
            // 
            this.cbUsunKomentarze.AutoSize = true;
            this.cbUsunKomentarze.Location = new System.Drawing.Point(14, 24);
            this.cbUsunKomentarze.Name = "cbUsunKomentarze";
            this.cbUsunKomentarze.Size = new System.Drawing.Size(109, 17);
            this.cbUsunKomentarze.TabIndex = 1;
            this.cbUsunKomentarze.Text = "Usuń komentarze";
            this.cbUsunKomentarze.UseVisualStyleBackColor = true;
            this.cbUsunKomentarze.CheckedChanged += new System.EventHandler(this.rbObszarWszystko_CheckedChanged);
            // 
            // cbUsunObiektyVB
            // 
            this.cbUsunObiektyVB.AutoSize = true;
            this.cbUsunObiektyVB.Location = new System.Drawing.Point(14, 47);
            this.cbUsunObiektyVB.Name = "cbUsunObiektyVB";
            this.cbUsunObiektyVB.Size = new System.Drawing.Size(105, 17);
            this.cbUsunObiektyVB.TabIndex = 5;
            this.cbUsunObiektyVB.Text = "Usuń obiekty VB";
            this.cbUsunObiektyVB.UseVisualStyleBackColor = true;
            this.cbUsunObiektyVB.CheckedChanged += new System.EventHandler(this.rbObszarWszystko_CheckedChanged);
            // 
            // cbTnijLaczaMiedzyskoroszytowe
            // 
            this.cbTnijLaczaMiedzyskoroszytowe.AutoSize = true;
            this.cbTnijLaczaMiedzyskoroszytowe.Location = new System.Drawing.Point(514, 47);
            this.cbTnijLaczaMiedzyskoroszytowe.Name = "cbTnijLaczaMiedzyskoroszytowe";
            this.cbTnijLaczaMiedzyskoroszytowe.Size = new System.Drawing.Size(172, 17);
            this.cbTnijLaczaMiedzyskoroszytowe.TabIndex = 6;
            this.cbTnijLaczaMiedzyskoroszytowe.Text = "Tnij łącza międzyskoroszytowe";
            this.cbTnijLaczaMiedzyskoroszytowe.UseVisualStyleBackColor = true;
            this.cbTnijLaczaMiedzyskoroszytowe.CheckedChanged += new System.EventHandler(this.rbObszarWszystko_CheckedChanged);
            // 
            // btOtworz
            // 
            this.btOtworz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btOtworz.BackgroundImage = global::MireMex.Properties.Resources.analiza_otworz;
            this.btOtworz.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btOtworz.Location = new System.Drawing.Point(570, 355);
            this.btOtworz.Name = "btOtworz";
            this.btOtworz.Size = new System.Drawing.Size(147, 26);
            this.btOtworz.TabIndex = 5;
            this.btOtworz.Text = "Otwórz";
            this.btOtworz.UseVisualStyleBackColor = true;
            this.btOtworz.Click += new System.EventHandler(this.btOtworz_Click);
            // 
            // btZapiszJako
            // 
            this.btZapiszJako.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btZapiszJako.Image = global::MireMex.Properties.Resources.ikona_konsolidacja_zapisz_jako;
            this.btZapiszJako.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btZapiszJako.Location = new System.Drawing.Point(417, 355);
            this.btZapiszJako.Name = "btZapiszJako";
            this.btZapiszJako.Size = new System.Drawing.Size(147, 26);
            this.btZapiszJako.TabIndex = 4;
            this.btZapiszJako.Text = "Zapisz jako..";
            this.btZapiszJako.UseVisualStyleBackColor = true;
            this.btZapiszJako.Click += new System.EventHandler(this.btZapiszJako_Click);
            // 
            // lListaPublikacji
            // 
            this.lListaPublikacji.AutoSize = true;
            this.lListaPublikacji.Location = new System.Drawing.Point(12, 177);
            this.lListaPublikacji.Name = "lListaPublikacji";
            this.lListaPublikacji.Size = new System.Drawing.Size(76, 13);
            this.lListaPublikacji.TabIndex = 99;
            this.lListaPublikacji.Text = "Lista publikacji";
            // 
            // dataGridViewImageColumn1
            // 
            this.dataGridViewImageColumn1.HeaderText = "";
            this.dataGridViewImageColumn1.Image = global::MireMex.Properties.Resources.cancel;
            this.dataGridViewImageColumn1.Name = "dataGridViewImageColumn1";
            this.dataGridViewImageColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewImageColumn1.Width = 16;
            // 
            // dataGridViewComboBoxColumn1
            // 
            this.dataGridViewComboBoxColumn1.DataPropertyName = "ShowedArea";
            this.dataGridViewComboBoxColumn1.HeaderText = "Obszar";
            this.dataGridViewComboBoxColumn1.Items.AddRange(new object[] {
            "Wszystko",
            "Obszar wydruku"});
            this.dataGridViewComboBoxColumn1.Name = "dataGridViewComboBoxColumn1";
            // 
            // btZaawansowane
            // 
            this.btZaawansowane.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btZaawansowane.Location = new System.Drawing.Point(12, 355);
            this.btZaawansowane.Name = "btZaawansowane";
            this.btZaawansowane.Size = new System.Drawing.Size(134, 26);
            this.btZaawansowane.TabIndex = 3;
            this.btZaawansowane.Text = "Zaawansowane «";
            this.btZaawansowane.UseVisualStyleBackColor = true;
            this.btZaawansowane.Click += new System.EventHandler(this.btZaawansowane_Click);
            // 
            // gbObszar
            // 
            this.gbObszar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.gbObszar.Controls.Add(this.rbObszarWydruku);
            this.gbObszar.Controls.Add(this.rbObszarWszystko);
            this.gbObszar.Enabled = false;
            this.gbObszar.Location = new System.Drawing.Point(12, 387);
            this.gbObszar.Name = "gbObszar";
            this.gbObszar.Size = new System.Drawing.Size(218, 52);
            this.gbObszar.TabIndex = 6;
            this.gbObszar.TabStop = false;
            this.gbObszar.Text = "Obszar";
            // 
            // rbObszarWydruku
            // 
            this.rbObszarWydruku.AutoSize = true;
            this.rbObszarWydruku.Location = new System.Drawing.Point(103, 20);
            this.rbObszarWydruku.Name = "rbObszarWydruku";
            this.rbObszarWydruku.Size = new System.Drawing.Size(101, 17);
            this.rbObszarWydruku.TabIndex = 2;
            this.rbObszarWydruku.TabStop = true;
            this.rbObszarWydruku.Text = "Obszar wydruku";
            this.rbObszarWydruku.UseVisualStyleBackColor = true;
            this.rbObszarWydruku.CheckedChanged += new System.EventHandler(this.rbObszarWszystko_CheckedChanged);
            // 
            // rbObszarWszystko
            // 
            this.rbObszarWszystko.AutoSize = true;
            this.rbObszarWszystko.Location = new System.Drawing.Point(14, 20);
            this.rbObszarWszystko.Name = "rbObszarWszystko";
            this.rbObszarWszystko.Size = new System.Drawing.Size(71, 17);
            this.rbObszarWszystko.TabIndex = 1;
            this.rbObszarWszystko.TabStop = true;
            this.rbObszarWszystko.Text = "Wszystko";
            this.rbObszarWszystko.UseVisualStyleBackColor = true;
            this.rbObszarWszystko.CheckedChanged += new System.EventHandler(this.rbObszarWszystko_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.btOk);
            this.panel1.Controls.Add(this.btEdytujTrybPubl);
            this.panel1.Controls.Add(this.btAnuluj);
            this.panel1.Controls.Add(this.btPublikuj);
            this.panel1.Controls.Add(this.btZastosuj);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 547);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(732, 50);
            this.panel1.TabIndex = 100;
            // 
            // btOk
            // 
            this.btOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btOk.BackgroundImage = global::MireMex.Properties.Resources.accept;
            this.btOk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btOk.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btOk.Location = new System.Drawing.Point(408, 12);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(100, 26);
            this.btOk.TabIndex = 12;
            this.btOk.Text = "  OK";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            // 
            // cbUsunFunkcje
            // 
            this.cbUsunFunkcje.AutoSize = true;
            this.cbUsunFunkcje.Location = new System.Drawing.Point(237, 24);
            this.cbUsunFunkcje.Name = "cbUsunFunkcje";
            this.cbUsunFunkcje.Size = new System.Drawing.Size(89, 17);
            this.cbUsunFunkcje.TabIndex = 8;
            this.cbUsunFunkcje.Text = "Usuń funkcje";
            this.cbUsunFunkcje.UseVisualStyleBackColor = true;
            this.cbUsunFunkcje.CheckedChanged += new System.EventHandler(this.rbObszarWszystko_CheckedChanged);
            // 
            // Publikacja
            // 
            this.AcceptButton = this.btPublikuj;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.CancelButton = this.btAnuluj;
            this.ClientSize = new System.Drawing.Size(732, 597);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.gbObszar);
            this.Controls.Add(this.btZaawansowane);
            this.Controls.Add(this.dgvListaPublikacji);
            this.Controls.Add(this.lListaPublikacji);
            this.Controls.Add(this.gbOpcje);
            this.Controls.Add(this.btOtworz);
            this.Controls.Add(this.btZapiszJako);
            this.Controls.Add(this.gbNowaPozycjaPublikacji);
            this.MinimumSize = new System.Drawing.Size(740, 567);
            this.Name = "Publikacja";
            this.ShowInTaskbar = false;
            this.Text = "Publikacja";
            this.Shown += new System.EventHandler(this.Publikacja_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.dgvListaPublikacji)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsrcPublicationItem)).EndInit();
            this.gbNowaPozycjaPublikacji.ResumeLayout(false);
            this.gbNowaPozycjaPublikacji.PerformLayout();
            this.gbOpcje.ResumeLayout(false);
            this.gbOpcje.PerformLayout();
            this.gbObszar.ResumeLayout(false);
            this.gbObszar.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        // Przyciski dolnego panelu i opcje
        private System.Windows.Forms.Button btZastosuj;
        private System.Windows.Forms.Button btAnuluj;
        private System.Windows.Forms.Button btPublikuj;
        private System.Windows.Forms.GroupBox gbOpcje;
        private System.Windows.Forms.CheckBox cbUsunKomentarze;
        private System.Windows.Forms.CheckBox cbUsunObiektyVB;
        private System.Windows.Forms.CheckBox cbTnijLaczaMiedzyskoroszytowe;
        private System.Windows.Forms.Button btOtworz;
        private System.Windows.Forms.Button btZapiszJako;
        // Przyciski nowa pozycja publikacji
        private System.Windows.Forms.GroupBox gbNowaPozycjaPublikacji;
        private System.Windows.Forms.Button btDodajDoListy;
        private System.Windows.Forms.Button btPrzegladaj;
        private System.Windows.Forms.Label lSciezkaDocelowa;
        private System.Windows.Forms.TextBox tbLokalizacja;
        private System.Windows.Forms.Label lLokalizacjaDocelowa;
        private System.Windows.Forms.ComboBox cbFormat;
        private System.Windows.Forms.Label lFormat;
        private System.Windows.Forms.ComboBox cbWersjonowanie;
        private System.Windows.Forms.Label lWersjonowanie;
        private System.Windows.Forms.TextBox tbNazwa;
        private System.Windows.Forms.Label lNazwa;
        //Lista
        private System.Windows.Forms.Label lListaPublikacji;
        private System.Windows.Forms.BindingSource bsrcPublicationItem;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn1;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn1;
        private System.Windows.Forms.CheckBox cbUsunUkryte;
        private System.Windows.Forms.CheckBox cbTylkoWartosci;
        private System.Windows.Forms.CheckBox cbTnijLaczaWewnatrzskoroszytowe;
		private System.Windows.Forms.ComboBox cbTrybPublikacji;
		private System.Windows.Forms.Button btEdytujTrybPubl;
		private System.Windows.Forms.Label lTrybPublikacji;
		private System.Windows.Forms.Button btZaawansowane;
		//Obszar
		private System.Windows.Forms.GroupBox gbObszar;
		private System.Windows.Forms.RadioButton rbObszarWydruku;
		private System.Windows.Forms.RadioButton rbObszarWszystko;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.DataGridView dgvListaPublikacji;
		private System.Windows.Forms.Button btOk;
        private System.Windows.Forms.TextBox tbSciezkaPublikacji;
        private System.Windows.Forms.DataGridViewImageColumn colUsun;
        private System.Windows.Forms.DataGridViewCheckBoxColumn wlaczonyDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn colNazwa;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPublMode;
        private System.Windows.Forms.DataGridViewTextBoxColumn colContent;
        private System.Windows.Forms.DataGridViewTextBoxColumn nazwaPlikuDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn lokalizacjaDocelowaDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn trybPublikacjiDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn wersjonowanieDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn formatPublikacjiDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn obszarPublikacjiDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn usunKomentarzeDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn usunObiektyVBDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn tnijLaczaWewnatrzskoroszytoweDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn tnijLaczaMiedzyskoroszytoweDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn usunUkryteDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn tylkoWartosciDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn usunFunkcjeDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn publikujCalySkoroszytDataGridViewCheckBoxColumn;
        private System.Windows.Forms.CheckBox cbUsunFunkcje;
    }
}
