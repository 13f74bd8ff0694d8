namespace MireMex.Model.Struktura
{
    partial class EdytujStruktureModelu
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
            this.panelPrzyciski = new System.Windows.Forms.Panel();
            this.panelPrzyciski_Mapowanie = new System.Windows.Forms.Panel();
            this.bMapowanieProjektujModel = new System.Windows.Forms.Button();
            this.bMapowanieZakoncz = new System.Windows.Forms.Button();
            this.bMapowanieZapiszZmiany = new System.Windows.Forms.Button();
            this.bMapowaniePrzywroc = new System.Windows.Forms.Button();
            this.panelPrzyciski_Projektowanie = new System.Windows.Forms.Panel();
            this.bProjektPrzywroc = new System.Windows.Forms.Button();
            this.bProjektAktualizuj = new System.Windows.Forms.Button();
            this.bProjektMapujModel = new System.Windows.Forms.Button();
            this.bProjektZakoncz = new System.Windows.Forms.Button();
            this.bProjektZapiszZmiany = new System.Windows.Forms.Button();
            this.kontrolkaProjektowanie = new MireMex.Kontrolki.szProjektowanieModelu();
            this.kontrolkaMapowanie = new MireMex.Kontrolki.szMapowanieModelu();
            this.pInformacjeGorne = new MireMex.Kontrolki.CollapsiblePanel();
            this.szListaOperacji = new MireMex.Kontrolki.szButton();
            this.bZamknijOkno = new MireMex.Kontrolki.szButton();
            this.bWyborModelu = new MireMex.Kontrolki.szButton();
            this.lNazwaSkoroszytu = new System.Windows.Forms.Label();
            this.pbSerwerSQL = new System.Windows.Forms.PictureBox();
            this.bpSkoroszyt = new System.Windows.Forms.PictureBox();
            this.pbSerwerOLAP = new System.Windows.Forms.PictureBox();
            this.line1 = new MireMex.Kontrolki.Line();
            this.lNazwaModelu = new System.Windows.Forms.Label();
            this.lSkoroszyt = new System.Windows.Forms.Label();
            this.lModel = new System.Windows.Forms.Label();
            this.panelPrzyciski.SuspendLayout();
            this.panelPrzyciski_Mapowanie.SuspendLayout();
            this.panelPrzyciski_Projektowanie.SuspendLayout();
            this.pInformacjeGorne.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSerwerSQL)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bpSkoroszyt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSerwerOLAP)).BeginInit();
            this.SuspendLayout();
            // 
            // panelPrzyciski
            // 
            this.panelPrzyciski.Controls.Add(this.panelPrzyciski_Mapowanie);
            this.panelPrzyciski.Controls.Add(this.panelPrzyciski_Projektowanie);
            this.panelPrzyciski.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelPrzyciski.Location = new System.Drawing.Point(0, 650);
            this.panelPrzyciski.Name = "panelPrzyciski";
            this.panelPrzyciski.Size = new System.Drawing.Size(650, 65);
            this.panelPrzyciski.TabIndex = 6;
            // 
            // panelPrzyciski_Mapowanie
            // 
            this.panelPrzyciski_Mapowanie.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelPrzyciski_Mapowanie.Controls.Add(this.bMapowanieProjektujModel);
            this.panelPrzyciski_Mapowanie.Controls.Add(this.bMapowanieZakoncz);
            this.panelPrzyciski_Mapowanie.Controls.Add(this.bMapowanieZapiszZmiany);
            this.panelPrzyciski_Mapowanie.Controls.Add(this.bMapowaniePrzywroc);
            this.panelPrzyciski_Mapowanie.Location = new System.Drawing.Point(3, 35);
            this.panelPrzyciski_Mapowanie.Name = "panelPrzyciski_Mapowanie";
            this.panelPrzyciski_Mapowanie.Size = new System.Drawing.Size(644, 26);
            this.panelPrzyciski_Mapowanie.TabIndex = 4;
            // 
            // bMapowanieProjektujModel
            // 
            this.bMapowanieProjektujModel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bMapowanieProjektujModel.BackgroundImage = global::MireMex.Properties.Resources.strzalka_left;
            this.bMapowanieProjektujModel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bMapowanieProjektujModel.Location = new System.Drawing.Point(153, 0);
            this.bMapowanieProjektujModel.Name = "bMapowanieProjektujModel";
            this.bMapowanieProjektujModel.Padding = new System.Windows.Forms.Padding(16, 0, 0, 0);
            this.bMapowanieProjektujModel.Size = new System.Drawing.Size(120, 26);
            this.bMapowanieProjektujModel.TabIndex = 3;
            this.bMapowanieProjektujModel.Text = "Projektuj model";
            this.bMapowanieProjektujModel.UseVisualStyleBackColor = true;
            this.bMapowanieProjektujModel.Click += new System.EventHandler(this.bMapowanieProjektujModel_Click);
            // 
            // bMapowanieZakoncz
            // 
            this.bMapowanieZakoncz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bMapowanieZakoncz.BackgroundImage = global::MireMex.Properties.Resources.accept;
            this.bMapowanieZakoncz.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bMapowanieZakoncz.Location = new System.Drawing.Point(541, 0);
            this.bMapowanieZakoncz.Name = "bMapowanieZakoncz";
            this.bMapowanieZakoncz.Padding = new System.Windows.Forms.Padding(16, 0, 0, 0);
            this.bMapowanieZakoncz.Size = new System.Drawing.Size(100, 26);
            this.bMapowanieZakoncz.TabIndex = 2;
            this.bMapowanieZakoncz.Text = "Zakończ";
            this.bMapowanieZakoncz.UseVisualStyleBackColor = true;
            this.bMapowanieZakoncz.Click += new System.EventHandler(this.bMapowanieZakoncz_Click);
            // 
            // bMapowanieZapiszZmiany
            // 
            this.bMapowanieZapiszZmiany.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bMapowanieZapiszZmiany.BackgroundImage = global::MireMex.Properties.Resources.ikona_konsolidacja_zapisz;
            this.bMapowanieZapiszZmiany.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bMapowanieZapiszZmiany.Location = new System.Drawing.Point(279, 0);
            this.bMapowanieZapiszZmiany.Name = "bMapowanieZapiszZmiany";
            this.bMapowanieZapiszZmiany.Padding = new System.Windows.Forms.Padding(16, 0, 0, 0);
            this.bMapowanieZapiszZmiany.Size = new System.Drawing.Size(150, 26);
            this.bMapowanieZapiszZmiany.TabIndex = 0;
            this.bMapowanieZapiszZmiany.Text = "Zapisz zmiany";
            this.bMapowanieZapiszZmiany.UseVisualStyleBackColor = true;
            this.bMapowanieZapiszZmiany.Click += new System.EventHandler(this.bMapowanieZapiszZmiany_Click);
            // 
            // bMapowaniePrzywroc
            // 
            this.bMapowaniePrzywroc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bMapowaniePrzywroc.BackgroundImage = global::MireMex.Properties.Resources.odswiez;
            this.bMapowaniePrzywroc.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bMapowaniePrzywroc.Location = new System.Drawing.Point(435, 0);
            this.bMapowaniePrzywroc.Name = "bMapowaniePrzywroc";
            this.bMapowaniePrzywroc.Padding = new System.Windows.Forms.Padding(16, 0, 0, 0);
            this.bMapowaniePrzywroc.Size = new System.Drawing.Size(100, 26);
            this.bMapowaniePrzywroc.TabIndex = 1;
            this.bMapowaniePrzywroc.Text = "Przywróć";
            this.bMapowaniePrzywroc.UseVisualStyleBackColor = true;
            this.bMapowaniePrzywroc.Click += new System.EventHandler(this.bMapowaniePrzywroc_Click);
            // 
            // panelPrzyciski_Projektowanie
            // 
            this.panelPrzyciski_Projektowanie.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelPrzyciski_Projektowanie.Controls.Add(this.bProjektPrzywroc);
            this.panelPrzyciski_Projektowanie.Controls.Add(this.bProjektAktualizuj);
            this.panelPrzyciski_Projektowanie.Controls.Add(this.bProjektMapujModel);
            this.panelPrzyciski_Projektowanie.Controls.Add(this.bProjektZakoncz);
            this.panelPrzyciski_Projektowanie.Controls.Add(this.bProjektZapiszZmiany);
            this.panelPrzyciski_Projektowanie.Location = new System.Drawing.Point(3, 3);
            this.panelPrzyciski_Projektowanie.Name = "panelPrzyciski_Projektowanie";
            this.panelPrzyciski_Projektowanie.Size = new System.Drawing.Size(644, 26);
            this.panelPrzyciski_Projektowanie.TabIndex = 3;
            // 
            // bProjektPrzywroc
            // 
            this.bProjektPrzywroc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bProjektPrzywroc.BackgroundImage = global::MireMex.Properties.Resources.odswiez;
            this.bProjektPrzywroc.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bProjektPrzywroc.Location = new System.Drawing.Point(294, 0);
            this.bProjektPrzywroc.Name = "bProjektPrzywroc";
            this.bProjektPrzywroc.Padding = new System.Windows.Forms.Padding(16, 0, 0, 0);
            this.bProjektPrzywroc.Size = new System.Drawing.Size(100, 26);
            this.bProjektPrzywroc.TabIndex = 3;
            this.bProjektPrzywroc.Text = "Przywróć";
            this.bProjektPrzywroc.UseVisualStyleBackColor = true;
            this.bProjektPrzywroc.Click += new System.EventHandler(this.bProjektPrzywroc_Click);
            // 
            // bProjektAktualizuj
            // 
            this.bProjektAktualizuj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bProjektAktualizuj.BackgroundImage = global::MireMex.Properties.Resources.model_dodaj;
            this.bProjektAktualizuj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bProjektAktualizuj.Location = new System.Drawing.Point(32, 0);
            this.bProjektAktualizuj.Name = "bProjektAktualizuj";
            this.bProjektAktualizuj.Padding = new System.Windows.Forms.Padding(16, 0, 0, 0);
            this.bProjektAktualizuj.Size = new System.Drawing.Size(100, 26);
            this.bProjektAktualizuj.TabIndex = 2;
            this.bProjektAktualizuj.Text = "Aktualizuj";
            this.bProjektAktualizuj.UseVisualStyleBackColor = true;
            this.bProjektAktualizuj.Click += new System.EventHandler(this.bProjektAktualizuj_Click);
            // 
            // bProjektMapujModel
            // 
            this.bProjektMapujModel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bProjektMapujModel.BackgroundImage = global::MireMex.Properties.Resources.strzalka_right;
            this.bProjektMapujModel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bProjektMapujModel.Location = new System.Drawing.Point(506, 0);
            this.bProjektMapujModel.Name = "bProjektMapujModel";
            this.bProjektMapujModel.Padding = new System.Windows.Forms.Padding(16, 0, 0, 0);
            this.bProjektMapujModel.Size = new System.Drawing.Size(135, 26);
            this.bProjektMapujModel.TabIndex = 0;
            this.bProjektMapujModel.Text = "Mapuj model";
            this.bProjektMapujModel.UseVisualStyleBackColor = true;
            this.bProjektMapujModel.Click += new System.EventHandler(this.bProjektMapujModel_Click);
            // 
            // bProjektZakoncz
            // 
            this.bProjektZakoncz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bProjektZakoncz.BackgroundImage = global::MireMex.Properties.Resources.accept;
            this.bProjektZakoncz.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bProjektZakoncz.Location = new System.Drawing.Point(400, 0);
            this.bProjektZakoncz.Name = "bProjektZakoncz";
            this.bProjektZakoncz.Padding = new System.Windows.Forms.Padding(16, 0, 0, 0);
            this.bProjektZakoncz.Size = new System.Drawing.Size(100, 26);
            this.bProjektZakoncz.TabIndex = 0;
            this.bProjektZakoncz.Text = "Zakończ";
            this.bProjektZakoncz.UseVisualStyleBackColor = true;
            this.bProjektZakoncz.Click += new System.EventHandler(this.bProjektZakoncz_Click);
            // 
            // bProjektZapiszZmiany
            // 
            this.bProjektZapiszZmiany.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bProjektZapiszZmiany.BackgroundImage = global::MireMex.Properties.Resources.ikona_konsolidacja_zapisz;
            this.bProjektZapiszZmiany.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bProjektZapiszZmiany.Location = new System.Drawing.Point(138, 0);
            this.bProjektZapiszZmiany.Name = "bProjektZapiszZmiany";
            this.bProjektZapiszZmiany.Padding = new System.Windows.Forms.Padding(16, 0, 0, 0);
            this.bProjektZapiszZmiany.Size = new System.Drawing.Size(150, 26);
            this.bProjektZapiszZmiany.TabIndex = 1;
            this.bProjektZapiszZmiany.Text = "Zapisz zmiany";
            this.bProjektZapiszZmiany.UseVisualStyleBackColor = true;
            this.bProjektZapiszZmiany.Click += new System.EventHandler(this.bProjektZapiszZmiany_Click);
            // 
            // kontrolkaProjektowanie
            // 
            this.kontrolkaProjektowanie.BackColor = System.Drawing.Color.FromArgb(209, 223, 240);
            this.kontrolkaProjektowanie.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kontrolkaProjektowanie.Location = new System.Drawing.Point(0, 65);
            this.kontrolkaProjektowanie.Modified = false;
            this.kontrolkaProjektowanie.Name = "kontrolkaProjektowanie";
            this.kontrolkaProjektowanie.Size = new System.Drawing.Size(650, 585);
            this.kontrolkaProjektowanie.TabIndex = 7;
            // 
            // kontrolkaMapowanie
            // 
            this.kontrolkaMapowanie.BackColor = System.Drawing.Color.FromArgb(209, 223, 240);
            this.kontrolkaMapowanie.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kontrolkaMapowanie.Location = new System.Drawing.Point(0, 65);
            this.kontrolkaMapowanie.MinimumSize = new System.Drawing.Size(398, 371);
            this.kontrolkaMapowanie.Modified = false;
            this.kontrolkaMapowanie.Name = "kontrolkaMapowanie";
            this.kontrolkaMapowanie.Size = new System.Drawing.Size(650, 585);
            this.kontrolkaMapowanie.TabIndex = 8;
            // 
            // pInformacjeGorne
            // 
            this.pInformacjeGorne.AllwaysExpandBelowSize = 14;
            this.pInformacjeGorne.Collapsed = false;
            this.pInformacjeGorne.CollapseDirection = MireMex.Kontrolki.CollapsiblePanel.CollapseDirectionEnum.Up;
            this.pInformacjeGorne.CollapseType = MireMex.Kontrolki.CollapsiblePanel.CollapseTypeEnum.Switch;
            this.pInformacjeGorne.Controls.Add(this.szListaOperacji);
            this.pInformacjeGorne.Controls.Add(this.bZamknijOkno);
            this.pInformacjeGorne.Controls.Add(this.bWyborModelu);
            this.pInformacjeGorne.Controls.Add(this.lNazwaSkoroszytu);
            this.pInformacjeGorne.Controls.Add(this.pbSerwerSQL);
            this.pInformacjeGorne.Controls.Add(this.bpSkoroszyt);
            this.pInformacjeGorne.Controls.Add(this.pbSerwerOLAP);
            this.pInformacjeGorne.Controls.Add(this.line1);
            this.pInformacjeGorne.Controls.Add(this.lNazwaModelu);
            this.pInformacjeGorne.Controls.Add(this.lSkoroszyt);
            this.pInformacjeGorne.Controls.Add(this.lModel);
            this.pInformacjeGorne.Dock = System.Windows.Forms.DockStyle.Top;
            this.pInformacjeGorne.ExpandedSize = 65;
            this.pInformacjeGorne.Location = new System.Drawing.Point(0, 0);
            this.pInformacjeGorne.MinimumCollapsedSize = 10;
            this.pInformacjeGorne.MinimumExpandedSize = 65;
            this.pInformacjeGorne.Name = "pInformacjeGorne";
            this.pInformacjeGorne.Size = new System.Drawing.Size(650, 65);
            this.pInformacjeGorne.TabIndex = 5;
            // 
            // szListaOperacji
            // 
            this.szListaOperacji.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.szListaOperacji.BackColor = System.Drawing.Color.Black;
            this.szListaOperacji.BackgroundImageInactive = null;
            this.szListaOperacji.Location = new System.Drawing.Point(629, 29);
            this.szListaOperacji.MaximumSize = new System.Drawing.Size(999999, 21);
            this.szListaOperacji.MinimumSize = new System.Drawing.Size(1, 21);
            this.szListaOperacji.Name = "szListaOperacji";
            this.szListaOperacji.Size = new System.Drawing.Size(21, 21);
            this.szListaOperacji.TabIndex = 53;
            this.szListaOperacji.Transparent = true;
            this.szListaOperacji.MouseDown += new System.Windows.Forms.MouseEventHandler(this.szListaOperacji_MouseDown);
            // 
            // bZamknijOkno
            // 
            this.bZamknijOkno.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bZamknijOkno.BackColor = System.Drawing.Color.Black;
            this.bZamknijOkno.BackgroundImage = global::MireMex.Properties.Resources.cancel;
            this.bZamknijOkno.BackgroundImageInactive = null;
            this.bZamknijOkno.Location = new System.Drawing.Point(629, 0);
            this.bZamknijOkno.MaximumSize = new System.Drawing.Size(999999, 21);
            this.bZamknijOkno.MinimumSize = new System.Drawing.Size(1, 21);
            this.bZamknijOkno.Name = "bZamknijOkno";
            this.bZamknijOkno.Size = new System.Drawing.Size(21, 21);
            this.bZamknijOkno.TabIndex = 52;
            this.bZamknijOkno.Transparent = true;
            this.bZamknijOkno.Click += new System.EventHandler(this.bZamknijOkno_Click);
            // 
            // bWyborModelu
            // 
            this.bWyborModelu.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bWyborModelu.BackColor = System.Drawing.Color.Black;
            this.bWyborModelu.BackgroundImage = global::MireMex.Properties.Resources.ikona_przegladaj_katalog;
            this.bWyborModelu.BackgroundImageInactive = null;
            this.bWyborModelu.Location = new System.Drawing.Point(602, 0);
            this.bWyborModelu.MaximumSize = new System.Drawing.Size(999999, 21);
            this.bWyborModelu.MinimumSize = new System.Drawing.Size(1, 21);
            this.bWyborModelu.Name = "bWyborModelu";
            this.bWyborModelu.Size = new System.Drawing.Size(21, 21);
            this.bWyborModelu.TabIndex = 0;
            this.bWyborModelu.Transparent = true;
            this.bWyborModelu.Click += new System.EventHandler(this.bWyborModelu_Click);
            // 
            // lNazwaSkoroszytu
            // 
            this.lNazwaSkoroszytu.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lNazwaSkoroszytu.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lNazwaSkoroszytu.Location = new System.Drawing.Point(116, 29);
            this.lNazwaSkoroszytu.Name = "lNazwaSkoroszytu";
            this.lNazwaSkoroszytu.Size = new System.Drawing.Size(507, 24);
            this.lNazwaSkoroszytu.TabIndex = 50;
            this.lNazwaSkoroszytu.Text = "Nazwa mapowanego skoroszytu";
            this.lNazwaSkoroszytu.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pbSerwerSQL
            // 
            this.pbSerwerSQL.Location = new System.Drawing.Point(0, 3);
            this.pbSerwerSQL.Name = "pbSerwerSQL";
            this.pbSerwerSQL.Size = new System.Drawing.Size(16, 16);
            this.pbSerwerSQL.TabIndex = 42;
            this.pbSerwerSQL.TabStop = false;
            // 
            // bpSkoroszyt
            // 
            this.bpSkoroszyt.Image = global::MireMex.Properties.Resources.ikona_excel;
            this.bpSkoroszyt.Location = new System.Drawing.Point(0, 33);
            this.bpSkoroszyt.Name = "bpSkoroszyt";
            this.bpSkoroszyt.Size = new System.Drawing.Size(16, 16);
            this.bpSkoroszyt.TabIndex = 51;
            this.bpSkoroszyt.TabStop = false;
            // 
            // pbSerwerOLAP
            // 
            this.pbSerwerOLAP.Location = new System.Drawing.Point(22, 3);
            this.pbSerwerOLAP.Name = "pbSerwerOLAP";
            this.pbSerwerOLAP.Size = new System.Drawing.Size(16, 16);
            this.pbSerwerOLAP.TabIndex = 43;
            this.pbSerwerOLAP.TabStop = false;
            // 
            // line1
            // 
            this.line1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.line1.DownRightColor = System.Drawing.Color.FromArgb(219, 231, 244);
            this.line1.Horizontal = true;
            this.line1.Location = new System.Drawing.Point(0, 25);
            this.line1.Name = "line1";
            this.line1.Size = new System.Drawing.Size(650, 2);
            this.line1.TabIndex = 46;
            this.line1.UpperLeftColor = System.Drawing.Color.FromArgb(152, 180, 208);
            // 
            // lNazwaModelu
            // 
            this.lNazwaModelu.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lNazwaModelu.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lNazwaModelu.Location = new System.Drawing.Point(116, 0);
            this.lNazwaModelu.Name = "lNazwaModelu";
            this.lNazwaModelu.Size = new System.Drawing.Size(480, 24);
            this.lNazwaModelu.TabIndex = 44;
            this.lNazwaModelu.Text = "Nazwa edytowanego modelu";
            this.lNazwaModelu.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lSkoroszyt
            // 
            this.lSkoroszyt.Location = new System.Drawing.Point(22, 29);
            this.lSkoroszyt.Name = "lSkoroszyt";
            this.lSkoroszyt.Size = new System.Drawing.Size(88, 24);
            this.lSkoroszyt.TabIndex = 48;
            this.lSkoroszyt.Text = "Skoroszyt:";
            this.lSkoroszyt.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lModel
            // 
            this.lModel.Location = new System.Drawing.Point(44, 0);
            this.lModel.Name = "lModel";
            this.lModel.Size = new System.Drawing.Size(66, 24);
            this.lModel.TabIndex = 47;
            this.lModel.Text = "Model:";
            this.lModel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // EdytujStruktureModelu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(209, 223, 240);
            this.Controls.Add(this.kontrolkaProjektowanie);
            this.Controls.Add(this.kontrolkaMapowanie);
            this.Controls.Add(this.panelPrzyciski);
            this.Controls.Add(this.pInformacjeGorne);
            this.Name = "EdytujStruktureModelu";
            this.Size = new System.Drawing.Size(650, 715);
            this.panelPrzyciski.ResumeLayout(false);
            this.panelPrzyciski_Mapowanie.ResumeLayout(false);
            this.panelPrzyciski_Projektowanie.ResumeLayout(false);
            this.pInformacjeGorne.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbSerwerSQL)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bpSkoroszyt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSerwerOLAP)).EndInit();
            this.ResumeLayout(false);
        }

        private MireMex.Kontrolki.szProjektowanieModelu kontrolkaProjektowanie;
        private MireMex.Kontrolki.szMapowanieModelu kontrolkaMapowanie;
        private System.Windows.Forms.Panel panelPrzyciski;
        private System.Windows.Forms.Panel panelPrzyciski_Mapowanie;
        private System.Windows.Forms.Button bMapowanieProjektujModel;
        private System.Windows.Forms.Button bMapowanieZakoncz;
        private System.Windows.Forms.Button bMapowanieZapiszZmiany;
        private System.Windows.Forms.Button bMapowaniePrzywroc;
        private System.Windows.Forms.Panel panelPrzyciski_Projektowanie;
        private System.Windows.Forms.Button bProjektPrzywroc;
        private System.Windows.Forms.Button bProjektAktualizuj;
        private System.Windows.Forms.Button bProjektMapujModel;
        private System.Windows.Forms.Button bProjektZakoncz;
        private System.Windows.Forms.Button bProjektZapiszZmiany;
        private MireMex.Kontrolki.CollapsiblePanel pInformacjeGorne;
        private MireMex.Kontrolki.szButton bWyborModelu;
        private System.Windows.Forms.Label lNazwaSkoroszytu;
        private System.Windows.Forms.PictureBox pbSerwerSQL;
        private System.Windows.Forms.PictureBox bpSkoroszyt;
        private System.Windows.Forms.PictureBox pbSerwerOLAP;
        private MireMex.Kontrolki.Line line1;
        private System.Windows.Forms.Label lNazwaModelu;
        private System.Windows.Forms.Label lSkoroszyt;
        private System.Windows.Forms.Label lModel;
        private MireMex.Kontrolki.szButton bZamknijOkno;
        private MireMex.Kontrolki.szButton szListaOperacji;
    }
}
