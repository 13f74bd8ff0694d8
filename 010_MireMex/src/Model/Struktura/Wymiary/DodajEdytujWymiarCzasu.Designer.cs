namespace MireMex.Model.Struktura.Wymiary
{
    partial class DodajEdytujWymiarCzasu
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DodajEdytujWymiarCzasu));
            this.rbKlasyczny = new System.Windows.Forms.RadioButton();
            this.rbFinansowy = new System.Windows.Forms.RadioButton();
            this.rbFinansowy2 = new System.Windows.Forms.RadioButton();
            this.rbLogistyczny = new System.Windows.Forms.RadioButton();
            this.rbSprzedazowy = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.bAnuluj = new System.Windows.Forms.Button();
            this.bDodaj = new System.Windows.Forms.Button();
            this.lWybierzRodzajWymiaruCzasu = new System.Windows.Forms.Label();
            this.lNazwaWymiaruCzasu = new System.Windows.Forms.Label();
            this.tbNazwaWymiaruCzasu = new System.Windows.Forms.TextBox();
            this.lUtworzElementyWymiaruDlaZakresuDat = new System.Windows.Forms.Label();
            this.dtpOd = new System.Windows.Forms.DateTimePicker();
            this.lOd = new System.Windows.Forms.Label();
            this.lDo = new System.Windows.Forms.Label();
            this.dtpDo = new System.Windows.Forms.DateTimePicker();
            this.cbWymiarNumeryczny = new System.Windows.Forms.CheckBox();
            this.tb_RodzajKlasyczny_Rok = new System.Windows.Forms.TextBox();
            this.tb_RodzajKlasyczny_Miesiac = new System.Windows.Forms.TextBox();
            this.tb_RodzajKlasyczny_Dzien = new System.Windows.Forms.TextBox();
            this.tb_RodzajFinansowy_Miesiac = new System.Windows.Forms.TextBox();
            this.tb_RodzajFinansowy_Rok = new System.Windows.Forms.TextBox();
            this.tb_RodzajFinansowy2_Miesiac = new System.Windows.Forms.TextBox();
            this.tb_RodzajFinansowy2_Kwartal = new System.Windows.Forms.TextBox();
            this.tb_RodzajFinansowy2_Rok = new System.Windows.Forms.TextBox();
            this.tb_RodzajLogistyczny_Tydzien = new System.Windows.Forms.TextBox();
            this.tb_RodzajLogistyczny_Rok = new System.Windows.Forms.TextBox();
            this.tb_RodzajSprzedazowy_Dzien = new System.Windows.Forms.TextBox();
            this.tb_RodzajSprzedazowy_Miesiac = new System.Windows.Forms.TextBox();
            this.tb_RodzajSprzedazowy_Rok = new System.Windows.Forms.TextBox();
            this.tb_RodzajSprzedazowy_Kwartal = new System.Windows.Forms.TextBox();
            this.cbWiecejPol = new System.Windows.Forms.CheckBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // rbKlasyczny
            // 
            this.rbKlasyczny.AutoSize = true;
            this.rbKlasyczny.Checked = true;
            this.rbKlasyczny.Location = new System.Drawing.Point(34, 83);
            this.rbKlasyczny.Name = "rbKlasyczny";
            this.rbKlasyczny.Size = new System.Drawing.Size(186, 17);
            this.rbKlasyczny.TabIndex = 3;
            this.rbKlasyczny.TabStop = true;
            this.rbKlasyczny.Text = "Klasyczny (Rok – Miesiąc – Dzień)";
            this.rbKlasyczny.UseVisualStyleBackColor = true;
            this.rbKlasyczny.CheckedChanged += new System.EventHandler(this.ZmianaRodzaju);
            // 
            // rbFinansowy
            // 
            this.rbFinansowy.AutoSize = true;
            this.rbFinansowy.Location = new System.Drawing.Point(34, 132);
            this.rbFinansowy.Name = "rbFinansowy";
            this.rbFinansowy.Size = new System.Drawing.Size(151, 17);
            this.rbFinansowy.TabIndex = 4;
            this.rbFinansowy.Text = "Finansowy (Rok – Miesiąc)";
            this.rbFinansowy.UseVisualStyleBackColor = true;
            this.rbFinansowy.CheckedChanged += new System.EventHandler(this.ZmianaRodzaju);
            // 
            // rbFinansowy2
            // 
            this.rbFinansowy2.AutoSize = true;
            this.rbFinansowy2.Location = new System.Drawing.Point(34, 181);
            this.rbFinansowy2.Name = "rbFinansowy2";
            this.rbFinansowy2.Size = new System.Drawing.Size(208, 17);
            this.rbFinansowy2.TabIndex = 5;
            this.rbFinansowy2.Text = "Finansowy 2 (Rok – Kwartał – Miesiąc)";
            this.rbFinansowy2.UseVisualStyleBackColor = true;
            this.rbFinansowy2.CheckedChanged += new System.EventHandler(this.ZmianaRodzaju);
            // 
            // rbLogistyczny
            // 
            this.rbLogistyczny.AutoSize = true;
            this.rbLogistyczny.Location = new System.Drawing.Point(34, 230);
            this.rbLogistyczny.Name = "rbLogistyczny";
            this.rbLogistyczny.Size = new System.Drawing.Size(157, 17);
            this.rbLogistyczny.TabIndex = 6;
            this.rbLogistyczny.Text = "Logistyczny (Rok – Tydzień)";
            this.rbLogistyczny.UseVisualStyleBackColor = true;
            this.rbLogistyczny.CheckedChanged += new System.EventHandler(this.ZmianaRodzaju);
            // 
            // rbSprzedazowy
            // 
            this.rbSprzedazowy.AutoSize = true;
            this.rbSprzedazowy.Location = new System.Drawing.Point(34, 279);
            this.rbSprzedazowy.Name = "rbSprzedazowy";
            this.rbSprzedazowy.Size = new System.Drawing.Size(250, 17);
            this.rbSprzedazowy.TabIndex = 7;
            this.rbSprzedazowy.Text = "Sprzedażowy (Rok – Kwartał – Miesiąc – Dzień)";
            this.rbSprzedazowy.UseVisualStyleBackColor = true;
            this.rbSprzedazowy.CheckedChanged += new System.EventHandler(this.ZmianaRodzaju);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.bAnuluj);
            this.panel1.Controls.Add(this.bDodaj);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 481);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(353, 50);
            this.panel1.TabIndex = 13;
            // 
            // bAnuluj
            // 
            this.bAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bAnuluj.BackgroundImage = global::MireMex.Properties.Resources.cancel;
            this.bAnuluj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bAnuluj.Location = new System.Drawing.Point(241, 12);
            this.bAnuluj.Name = "bAnuluj";
            this.bAnuluj.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bAnuluj.Size = new System.Drawing.Size(100, 26);
            this.bAnuluj.TabIndex = 0;
            this.bAnuluj.Text = "Anuluj";
            this.bAnuluj.UseVisualStyleBackColor = true;
            // 
            // bDodaj
            // 
            this.bDodaj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bDodaj.BackgroundImage = global::MireMex.Properties.Resources.accept;
            this.bDodaj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bDodaj.Enabled = false;
            this.bDodaj.Location = new System.Drawing.Point(135, 12);
            this.bDodaj.Name = "bDodaj";
            this.bDodaj.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bDodaj.Size = new System.Drawing.Size(100, 26);
            this.bDodaj.TabIndex = 1;
            this.bDodaj.Text = "Dodaj";
            this.bDodaj.UseVisualStyleBackColor = true;
            this.bDodaj.Click += new System.EventHandler(this.bDodaj_Click);
            // 
            // lWybierzRodzajWymiaruCzasu
            // 
            this.lWybierzRodzajWymiaruCzasu.AutoSize = true;
            this.lWybierzRodzajWymiaruCzasu.Location = new System.Drawing.Point(12, 67);
            this.lWybierzRodzajWymiaruCzasu.Name = "lWybierzRodzajWymiaruCzasu";
            this.lWybierzRodzajWymiaruCzasu.Size = new System.Drawing.Size(151, 13);
            this.lWybierzRodzajWymiaruCzasu.TabIndex = 2;
            this.lWybierzRodzajWymiaruCzasu.Text = "Wybierz rodzaj wymiaru czasu:";
            // 
            // lNazwaWymiaruCzasu
            // 
            this.lNazwaWymiaruCzasu.AutoSize = true;
            this.lNazwaWymiaruCzasu.Location = new System.Drawing.Point(9, 9);
            this.lNazwaWymiaruCzasu.Name = "lNazwaWymiaruCzasu";
            this.lNazwaWymiaruCzasu.Size = new System.Drawing.Size(115, 13);
            this.lNazwaWymiaruCzasu.TabIndex = 0;
            this.lNazwaWymiaruCzasu.Text = "Nazwa wymiaru czasu:";
            // 
            // tbNazwaWymiaruCzasu
            // 
            this.tbNazwaWymiaruCzasu.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tbNazwaWymiaruCzasu.Location = new System.Drawing.Point(34, 26);
            this.tbNazwaWymiaruCzasu.Name = "tbNazwaWymiaruCzasu";
            this.tbNazwaWymiaruCzasu.Size = new System.Drawing.Size(307, 20);
            this.tbNazwaWymiaruCzasu.TabIndex = 1;
            this.tbNazwaWymiaruCzasu.TextChanged += new System.EventHandler(this.UaktualnijAktywnoscKontrolek);
            // 
            // lUtworzElementyWymiaruDlaZakresuDat
            // 
            this.lUtworzElementyWymiaruDlaZakresuDat.AutoSize = true;
            this.lUtworzElementyWymiaruDlaZakresuDat.Location = new System.Drawing.Point(12, 356);
            this.lUtworzElementyWymiaruDlaZakresuDat.Name = "lUtworzElementyWymiaruDlaZakresuDat";
            this.lUtworzElementyWymiaruDlaZakresuDat.Size = new System.Drawing.Size(255, 13);
            this.lUtworzElementyWymiaruDlaZakresuDat.TabIndex = 8;
            this.lUtworzElementyWymiaruDlaZakresuDat.Text = "Utwórz elementy wymiaru dla podanego zakresu dat:";
            // 
            // dtpOd
            // 
            this.dtpOd.Location = new System.Drawing.Point(56, 376);
            this.dtpOd.Name = "dtpOd";
            this.dtpOd.Size = new System.Drawing.Size(136, 20);
            this.dtpOd.TabIndex = 10;
            // 
            // lOd
            // 
            this.lOd.AutoSize = true;
            this.lOd.Location = new System.Drawing.Point(31, 379);
            this.lOd.Name = "lOd";
            this.lOd.Size = new System.Drawing.Size(19, 13);
            this.lOd.TabIndex = 9;
            this.lOd.Text = "od";
            // 
            // lDo
            // 
            this.lDo.AutoSize = true;
            this.lDo.Location = new System.Drawing.Point(31, 405);
            this.lDo.Name = "lDo";
            this.lDo.Size = new System.Drawing.Size(19, 13);
            this.lDo.TabIndex = 11;
            this.lDo.Text = "do";
            // 
            // dtpDo
            // 
            this.dtpDo.Location = new System.Drawing.Point(56, 402);
            this.dtpDo.Name = "dtpDo";
            this.dtpDo.Size = new System.Drawing.Size(136, 20);
            this.dtpDo.TabIndex = 12;
            // 
            // cbWymiarNumeryczny
            // 
            this.cbWymiarNumeryczny.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbWymiarNumeryczny.AutoSize = true;
            this.cbWymiarNumeryczny.Location = new System.Drawing.Point(12, 458);
            this.cbWymiarNumeryczny.Name = "cbWymiarNumeryczny";
            this.cbWymiarNumeryczny.Size = new System.Drawing.Size(283, 17);
            this.cbWymiarNumeryczny.TabIndex = 14;
            this.cbWymiarNumeryczny.Text = "Generuj wartości miesięcy i kwartałów w postaci liczby";
            this.cbWymiarNumeryczny.UseVisualStyleBackColor = true;
            // 
            // tb_RodzajKlasyczny_Rok
            // 
            this.tb_RodzajKlasyczny_Rok.Enabled = false;
            this.tb_RodzajKlasyczny_Rok.Location = new System.Drawing.Point(56, 106);
            this.tb_RodzajKlasyczny_Rok.Name = "tb_RodzajKlasyczny_Rok";
            this.tb_RodzajKlasyczny_Rok.Size = new System.Drawing.Size(51, 20);
            this.tb_RodzajKlasyczny_Rok.TabIndex = 15;
            this.tb_RodzajKlasyczny_Rok.Text = "Rok";
            // 
            // tb_RodzajKlasyczny_Miesiac
            // 
            this.tb_RodzajKlasyczny_Miesiac.Enabled = false;
            this.tb_RodzajKlasyczny_Miesiac.Location = new System.Drawing.Point(113, 106);
            this.tb_RodzajKlasyczny_Miesiac.Name = "tb_RodzajKlasyczny_Miesiac";
            this.tb_RodzajKlasyczny_Miesiac.Size = new System.Drawing.Size(51, 20);
            this.tb_RodzajKlasyczny_Miesiac.TabIndex = 16;
            this.tb_RodzajKlasyczny_Miesiac.Text = "Miesiąc";
            // 
            // tb_RodzajKlasyczny_Dzien
            // 
            this.tb_RodzajKlasyczny_Dzien.Enabled = false;
            this.tb_RodzajKlasyczny_Dzien.Location = new System.Drawing.Point(170, 106);
            this.tb_RodzajKlasyczny_Dzien.Name = "tb_RodzajKlasyczny_Dzien";
            this.tb_RodzajKlasyczny_Dzien.Size = new System.Drawing.Size(51, 20);
            this.tb_RodzajKlasyczny_Dzien.TabIndex = 17;
            this.tb_RodzajKlasyczny_Dzien.Text = "Dzień";
            // 
            // tb_RodzajFinansowy_Miesiac
            // 
            this.tb_RodzajFinansowy_Miesiac.Enabled = false;
            this.tb_RodzajFinansowy_Miesiac.Location = new System.Drawing.Point(113, 155);
            this.tb_RodzajFinansowy_Miesiac.Name = "tb_RodzajFinansowy_Miesiac";
            this.tb_RodzajFinansowy_Miesiac.Size = new System.Drawing.Size(51, 20);
            this.tb_RodzajFinansowy_Miesiac.TabIndex = 19;
            this.tb_RodzajFinansowy_Miesiac.Text = "Miesiąc";
            // 
            // tb_RodzajFinansowy_Rok
            // 
            this.tb_RodzajFinansowy_Rok.Enabled = false;
            this.tb_RodzajFinansowy_Rok.Location = new System.Drawing.Point(56, 155);
            this.tb_RodzajFinansowy_Rok.Name = "tb_RodzajFinansowy_Rok";
            this.tb_RodzajFinansowy_Rok.Size = new System.Drawing.Size(51, 20);
            this.tb_RodzajFinansowy_Rok.TabIndex = 18;
            this.tb_RodzajFinansowy_Rok.Text = "Rok";
            // 
            // tb_RodzajFinansowy2_Miesiac
            // 
            this.tb_RodzajFinansowy2_Miesiac.Enabled = false;
            this.tb_RodzajFinansowy2_Miesiac.Location = new System.Drawing.Point(170, 204);
            this.tb_RodzajFinansowy2_Miesiac.Name = "tb_RodzajFinansowy2_Miesiac";
            this.tb_RodzajFinansowy2_Miesiac.Size = new System.Drawing.Size(51, 20);
            this.tb_RodzajFinansowy2_Miesiac.TabIndex = 22;
            this.tb_RodzajFinansowy2_Miesiac.Text = "Miesiąc";
            // 
            // tb_RodzajFinansowy2_Kwartal
            // 
            this.tb_RodzajFinansowy2_Kwartal.Enabled = false;
            this.tb_RodzajFinansowy2_Kwartal.Location = new System.Drawing.Point(113, 204);
            this.tb_RodzajFinansowy2_Kwartal.Name = "tb_RodzajFinansowy2_Kwartal";
            this.tb_RodzajFinansowy2_Kwartal.Size = new System.Drawing.Size(51, 20);
            this.tb_RodzajFinansowy2_Kwartal.TabIndex = 21;
            this.tb_RodzajFinansowy2_Kwartal.Text = "Kwartał";
            // 
            // tb_RodzajFinansowy2_Rok
            // 
            this.tb_RodzajFinansowy2_Rok.Enabled = false;
            this.tb_RodzajFinansowy2_Rok.Location = new System.Drawing.Point(56, 204);
            this.tb_RodzajFinansowy2_Rok.Name = "tb_RodzajFinansowy2_Rok";
            this.tb_RodzajFinansowy2_Rok.Size = new System.Drawing.Size(51, 20);
            this.tb_RodzajFinansowy2_Rok.TabIndex = 20;
            this.tb_RodzajFinansowy2_Rok.Text = "Rok";
            // 
            // tb_RodzajLogistyczny_Tydzien
            // 
            this.tb_RodzajLogistyczny_Tydzien.Enabled = false;
            this.tb_RodzajLogistyczny_Tydzien.Location = new System.Drawing.Point(113, 253);
            this.tb_RodzajLogistyczny_Tydzien.Name = "tb_RodzajLogistyczny_Tydzien";
            this.tb_RodzajLogistyczny_Tydzien.Size = new System.Drawing.Size(51, 20);
            this.tb_RodzajLogistyczny_Tydzien.TabIndex = 24;
            this.tb_RodzajLogistyczny_Tydzien.Text = "Tydzień";
            // 
            // tb_RodzajLogistyczny_Rok
            // 
            this.tb_RodzajLogistyczny_Rok.Enabled = false;
            this.tb_RodzajLogistyczny_Rok.Location = new System.Drawing.Point(56, 253);
            this.tb_RodzajLogistyczny_Rok.Name = "tb_RodzajLogistyczny_Rok";
            this.tb_RodzajLogistyczny_Rok.Size = new System.Drawing.Size(51, 20);
            this.tb_RodzajLogistyczny_Rok.TabIndex = 23;
            this.tb_RodzajLogistyczny_Rok.Text = "Rok";
            // 
            // tb_RodzajSprzedazowy_Dzien
            // 
            this.tb_RodzajSprzedazowy_Dzien.Enabled = false;
            this.tb_RodzajSprzedazowy_Dzien.Location = new System.Drawing.Point(227, 302);
            this.tb_RodzajSprzedazowy_Dzien.Name = "tb_RodzajSprzedazowy_Dzien";
            this.tb_RodzajSprzedazowy_Dzien.Size = new System.Drawing.Size(51, 20);
            this.tb_RodzajSprzedazowy_Dzien.TabIndex = 27;
            this.tb_RodzajSprzedazowy_Dzien.Text = "Dzień";
            // 
            // tb_RodzajSprzedazowy_Miesiac
            // 
            this.tb_RodzajSprzedazowy_Miesiac.Enabled = false;
            this.tb_RodzajSprzedazowy_Miesiac.Location = new System.Drawing.Point(170, 302);
            this.tb_RodzajSprzedazowy_Miesiac.Name = "tb_RodzajSprzedazowy_Miesiac";
            this.tb_RodzajSprzedazowy_Miesiac.Size = new System.Drawing.Size(51, 20);
            this.tb_RodzajSprzedazowy_Miesiac.TabIndex = 26;
            this.tb_RodzajSprzedazowy_Miesiac.Text = "Miesiąc";
            // 
            // tb_RodzajSprzedazowy_Rok
            // 
            this.tb_RodzajSprzedazowy_Rok.Enabled = false;
            this.tb_RodzajSprzedazowy_Rok.Location = new System.Drawing.Point(56, 302);
            this.tb_RodzajSprzedazowy_Rok.Name = "tb_RodzajSprzedazowy_Rok";
            this.tb_RodzajSprzedazowy_Rok.Size = new System.Drawing.Size(51, 20);
            this.tb_RodzajSprzedazowy_Rok.TabIndex = 25;
            this.tb_RodzajSprzedazowy_Rok.Text = "Rok";
            // 
            // tb_RodzajSprzedazowy_Kwartal
            // 
            this.tb_RodzajSprzedazowy_Kwartal.Enabled = false;
            this.tb_RodzajSprzedazowy_Kwartal.Location = new System.Drawing.Point(113, 302);
            this.tb_RodzajSprzedazowy_Kwartal.Name = "tb_RodzajSprzedazowy_Kwartal";
            this.tb_RodzajSprzedazowy_Kwartal.Size = new System.Drawing.Size(51, 20);
            this.tb_RodzajSprzedazowy_Kwartal.TabIndex = 28;
            this.tb_RodzajSprzedazowy_Kwartal.Text = "Kwartał";
            // 
            // cbWiecejPol
            // 
            this.cbWiecejPol.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbWiecejPol.AutoSize = true;
            this.cbWiecejPol.Location = new System.Drawing.Point(12, 435);
            this.cbWiecejPol.Name = "cbWiecejPol";
            this.cbWiecejPol.Size = new System.Drawing.Size(256, 17);
            this.cbWiecejPol.TabIndex = 29;
            this.cbWiecejPol.Text = "Pokaż atrybuty jako \"więcej pól\" w kostce OLAP";
            this.cbWiecejPol.UseVisualStyleBackColor = true;
            // 
            // DodajEdytujWymiarCzasu
            // 
            this.AcceptButton = this.bDodaj;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.CancelButton = this.bAnuluj;
            this.ClientSize = new System.Drawing.Size(353, 531);
            this.Controls.Add(this.cbWiecejPol);
            this.Controls.Add(this.tb_RodzajSprzedazowy_Kwartal);
            this.Controls.Add(this.tb_RodzajSprzedazowy_Dzien);
            this.Controls.Add(this.tb_RodzajSprzedazowy_Miesiac);
            this.Controls.Add(this.tb_RodzajSprzedazowy_Rok);
            this.Controls.Add(this.tb_RodzajLogistyczny_Tydzien);
            this.Controls.Add(this.tb_RodzajLogistyczny_Rok);
            this.Controls.Add(this.tb_RodzajFinansowy2_Miesiac);
            this.Controls.Add(this.tb_RodzajFinansowy2_Kwartal);
            this.Controls.Add(this.tb_RodzajFinansowy2_Rok);
            this.Controls.Add(this.tb_RodzajFinansowy_Miesiac);
            this.Controls.Add(this.tb_RodzajFinansowy_Rok);
            this.Controls.Add(this.tb_RodzajKlasyczny_Dzien);
            this.Controls.Add(this.tb_RodzajKlasyczny_Miesiac);
            this.Controls.Add(this.tb_RodzajKlasyczny_Rok);
            this.Controls.Add(this.cbWymiarNumeryczny);
            this.Controls.Add(this.dtpDo);
            this.Controls.Add(this.lDo);
            this.Controls.Add(this.lOd);
            this.Controls.Add(this.dtpOd);
            this.Controls.Add(this.lUtworzElementyWymiaruDlaZakresuDat);
            this.Controls.Add(this.tbNazwaWymiaruCzasu);
            this.Controls.Add(this.lNazwaWymiaruCzasu);
            this.Controls.Add(this.lWybierzRodzajWymiaruCzasu);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.rbSprzedazowy);
            this.Controls.Add(this.rbLogistyczny);
            this.Controls.Add(this.rbFinansowy2);
            this.Controls.Add(this.rbFinansowy);
            this.Controls.Add(this.rbKlasyczny);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "DodajEdytujWymiarCzasu";
            this.Text = "Dodaj wymiar czasu";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.RadioButton rbKlasyczny;
        private System.Windows.Forms.RadioButton rbFinansowy;
        private System.Windows.Forms.RadioButton rbFinansowy2;
        private System.Windows.Forms.RadioButton rbLogistyczny;
        private System.Windows.Forms.RadioButton rbSprzedazowy;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button bAnuluj;
        private System.Windows.Forms.Button bDodaj;
        private System.Windows.Forms.Label lWybierzRodzajWymiaruCzasu;
        private System.Windows.Forms.Label lNazwaWymiaruCzasu;
        private System.Windows.Forms.TextBox tbNazwaWymiaruCzasu;
        private System.Windows.Forms.Label lUtworzElementyWymiaruDlaZakresuDat;
        private System.Windows.Forms.DateTimePicker dtpOd;
        private System.Windows.Forms.Label lOd;
        private System.Windows.Forms.Label lDo;
        private System.Windows.Forms.DateTimePicker dtpDo;
        private System.Windows.Forms.CheckBox cbWymiarNumeryczny;
        private System.Windows.Forms.TextBox tb_RodzajKlasyczny_Rok;
        private System.Windows.Forms.TextBox tb_RodzajKlasyczny_Miesiac;
        private System.Windows.Forms.TextBox tb_RodzajKlasyczny_Dzien;
        private System.Windows.Forms.TextBox tb_RodzajFinansowy_Miesiac;
        private System.Windows.Forms.TextBox tb_RodzajFinansowy_Rok;
        private System.Windows.Forms.TextBox tb_RodzajFinansowy2_Miesiac;
        private System.Windows.Forms.TextBox tb_RodzajFinansowy2_Kwartal;
        private System.Windows.Forms.TextBox tb_RodzajFinansowy2_Rok;
        private System.Windows.Forms.TextBox tb_RodzajLogistyczny_Tydzien;
        private System.Windows.Forms.TextBox tb_RodzajLogistyczny_Rok;
        private System.Windows.Forms.TextBox tb_RodzajSprzedazowy_Dzien;
        private System.Windows.Forms.TextBox tb_RodzajSprzedazowy_Miesiac;
        private System.Windows.Forms.TextBox tb_RodzajSprzedazowy_Rok;
        private System.Windows.Forms.TextBox tb_RodzajSprzedazowy_Kwartal;
        private System.Windows.Forms.CheckBox cbWiecejPol;
    }
}
