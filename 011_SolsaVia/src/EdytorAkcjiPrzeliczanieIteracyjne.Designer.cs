namespace SolsaVia
{
    partial class EdytorAkcjiPrzeliczanieIteracyjne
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EdytorAkcjiPrzeliczanieIteracyjne));
            this.label2 = new System.Windows.Forms.Label();
            this.btWskazPlikLokalny = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.tbAdres = new System.Windows.Forms.TextBox();
            this.btDalej = new System.Windows.Forms.Button();
            this.btWstecz = new System.Windows.Forms.Button();
            this.pnlMapowanie = new System.Windows.Forms.Panel();
            this.clbMapowanie = new System.Windows.Forms.CheckedListBox();
            this.label5 = new System.Windows.Forms.Label();
            this.pnlObiektyAtrybutuWymiaru = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this.btOdznaczWszystkieObiekty = new System.Windows.Forms.Button();
            this.btZaznaczWszystkieObiekty = new System.Windows.Forms.Button();
            this.clbObiektyAtrybutuWymiaru = new System.Windows.Forms.CheckedListBox();
            this.pnlZmapowaneKomorki = new System.Windows.Forms.Panel();
            this.label6 = new System.Windows.Forms.Label();
            this.clbZmapowanaKomorka = new System.Windows.Forms.CheckedListBox();
            this.clbArkuszeDoZapisu = new System.Windows.Forms.CheckedListBox();
            this.label4 = new System.Windows.Forms.Label();
            this.pnlRodzajZapisywaniaDanych = new System.Windows.Forms.Panel();
            this.rbZapiszWybraneArkusze = new System.Windows.Forms.RadioButton();
            this.rbZapiszSkoroszyt = new System.Windows.Forms.RadioButton();
            this.btAnuluj = new System.Windows.Forms.Button();
            this.pnlMapowanie.SuspendLayout();
            this.pnlObiektyAtrybutuWymiaru.SuspendLayout();
            this.pnlZmapowaneKomorki.SuspendLayout();
            this.pnlRodzajZapisywaniaDanych.SuspendLayout();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 28);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(45, 13);
            this.label2.TabIndex = 22;
            this.label2.Text = "Ścieżka";
            // 
            // btWskazPlikLokalny
            // 
            this.btWskazPlikLokalny.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btWskazPlikLokalny.Location = new System.Drawing.Point(485, 23);
            this.btWskazPlikLokalny.Name = "btWskazPlikLokalny";
            this.btWskazPlikLokalny.Size = new System.Drawing.Size(97, 23);
            this.btWskazPlikLokalny.TabIndex = 19;
            this.btWskazPlikLokalny.Text = "Wskaż plik";
            this.btWskazPlikLokalny.UseVisualStyleBackColor = true;
            this.btWskazPlikLokalny.Click += new System.EventHandler(this.btWskazPlik_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(60, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(395, 13);
            this.label1.TabIndex = 18;
            this.label1.Text = "Podaj ścieżkę dostępu do pliku na serwerze lub adres pliku na serwisie SharePoint";
            // 
            // tbAdres
            // 
            this.tbAdres.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbAdres.Location = new System.Drawing.Point(63, 25);
            this.tbAdres.Name = "tbAdres";
            this.tbAdres.Size = new System.Drawing.Size(416, 20);
            this.tbAdres.TabIndex = 17;
            // 
            // btDalej
            // 
            this.btDalej.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btDalej.Enabled = false;
            this.btDalej.Location = new System.Drawing.Point(502, 337);
            this.btDalej.Name = "btDalej";
            this.btDalej.Size = new System.Drawing.Size(80, 23);
            this.btDalej.TabIndex = 5;
            this.btDalej.Text = "&Dalej >>";
            this.btDalej.UseVisualStyleBackColor = true;
            this.btDalej.Click += new System.EventHandler(this.btDalej_Click);
            // 
            // btWstecz
            // 
            this.btWstecz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btWstecz.Enabled = false;
            this.btWstecz.Location = new System.Drawing.Point(416, 337);
            this.btWstecz.Name = "btWstecz";
            this.btWstecz.Size = new System.Drawing.Size(80, 23);
            this.btWstecz.TabIndex = 6;
            this.btWstecz.Text = "<< &Wstecz";
            this.btWstecz.UseVisualStyleBackColor = true;
            this.btWstecz.Click += new System.EventHandler(this.btWstecz_Click);
            // 
            // pnlMapowanie
            // 
            this.pnlMapowanie.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlMapowanie.Controls.Add(this.clbMapowanie);
            this.pnlMapowanie.Controls.Add(this.label5);
            this.pnlMapowanie.Location = new System.Drawing.Point(12, 80);
            this.pnlMapowanie.Name = "pnlMapowanie";
            this.pnlMapowanie.Size = new System.Drawing.Size(570, 251);
            this.pnlMapowanie.TabIndex = 19;
            this.pnlMapowanie.Visible = false;
            // 
            // clbMapowanie
            // 
            this.clbMapowanie.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.clbMapowanie.CausesValidation = false;
            this.clbMapowanie.CheckOnClick = true;
            this.clbMapowanie.FormattingEnabled = true;
            this.clbMapowanie.IntegralHeight = false;
            this.clbMapowanie.Location = new System.Drawing.Point(0, 22);
            this.clbMapowanie.Name = "clbMapowanie";
            this.clbMapowanie.Size = new System.Drawing.Size(570, 229);
            this.clbMapowanie.TabIndex = 19;
            this.clbMapowanie.ThreeDCheckBoxes = true;
            this.clbMapowanie.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.clbMapowanie_ItemCheck);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(3, 6);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(102, 13);
            this.label5.TabIndex = 23;
            this.label5.Text = "Wybierz mapowanie";
            // 
            // pnlObiektyAtrybutuWymiaru
            // 
            this.pnlObiektyAtrybutuWymiaru.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlObiektyAtrybutuWymiaru.Controls.Add(this.label7);
            this.pnlObiektyAtrybutuWymiaru.Controls.Add(this.btOdznaczWszystkieObiekty);
            this.pnlObiektyAtrybutuWymiaru.Controls.Add(this.btZaznaczWszystkieObiekty);
            this.pnlObiektyAtrybutuWymiaru.Controls.Add(this.clbObiektyAtrybutuWymiaru);
            this.pnlObiektyAtrybutuWymiaru.Location = new System.Drawing.Point(12, 80);
            this.pnlObiektyAtrybutuWymiaru.Name = "pnlObiektyAtrybutuWymiaru";
            this.pnlObiektyAtrybutuWymiaru.Size = new System.Drawing.Size(570, 251);
            this.pnlObiektyAtrybutuWymiaru.TabIndex = 24;
            this.pnlObiektyAtrybutuWymiaru.Visible = false;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(128, 6);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(134, 13);
            this.label7.TabIndex = 23;
            this.label7.Text = "Wybierz dostępne wartości";
            // 
            // btOdznaczWszystkieObiekty
            // 
            this.btOdznaczWszystkieObiekty.Location = new System.Drawing.Point(0, 51);
            this.btOdznaczWszystkieObiekty.Name = "btOdznaczWszystkieObiekty";
            this.btOdznaczWszystkieObiekty.Size = new System.Drawing.Size(125, 23);
            this.btOdznaczWszystkieObiekty.TabIndex = 22;
            this.btOdznaczWszystkieObiekty.Text = "Odznacz wszystkie";
            this.btOdznaczWszystkieObiekty.UseVisualStyleBackColor = true;
            this.btOdznaczWszystkieObiekty.Click += new System.EventHandler(this.btOdznaczWszystkieObiekty_Click);
            // 
            // btZaznaczWszystkieObiekty
            // 
            this.btZaznaczWszystkieObiekty.Location = new System.Drawing.Point(0, 22);
            this.btZaznaczWszystkieObiekty.Name = "btZaznaczWszystkieObiekty";
            this.btZaznaczWszystkieObiekty.Size = new System.Drawing.Size(125, 23);
            this.btZaznaczWszystkieObiekty.TabIndex = 21;
            this.btZaznaczWszystkieObiekty.Text = "Zaznacz wszystkie";
            this.btZaznaczWszystkieObiekty.UseVisualStyleBackColor = true;
            this.btZaznaczWszystkieObiekty.Click += new System.EventHandler(this.btZaznaczWszystkieObiekty_Click);
            // 
            // clbObiektyAtrybutuWymiaru
            // 
            this.clbObiektyAtrybutuWymiaru.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.clbObiektyAtrybutuWymiaru.CausesValidation = false;
            this.clbObiektyAtrybutuWymiaru.CheckOnClick = true;
            this.clbObiektyAtrybutuWymiaru.FormattingEnabled = true;
            this.clbObiektyAtrybutuWymiaru.IntegralHeight = false;
            this.clbObiektyAtrybutuWymiaru.Location = new System.Drawing.Point(131, 22);
            this.clbObiektyAtrybutuWymiaru.Name = "clbObiektyAtrybutuWymiaru";
            this.clbObiektyAtrybutuWymiaru.Size = new System.Drawing.Size(439, 229);
            this.clbObiektyAtrybutuWymiaru.TabIndex = 19;
            this.clbObiektyAtrybutuWymiaru.ThreeDCheckBoxes = true;
            this.clbObiektyAtrybutuWymiaru.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.clbObiektyAtrybutuWymiaru_ItemCheck);
            // 
            // pnlZmapowaneKomorki
            // 
            this.pnlZmapowaneKomorki.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlZmapowaneKomorki.Controls.Add(this.label6);
            this.pnlZmapowaneKomorki.Controls.Add(this.clbZmapowanaKomorka);
            this.pnlZmapowaneKomorki.Location = new System.Drawing.Point(12, 80);
            this.pnlZmapowaneKomorki.Name = "pnlZmapowaneKomorki";
            this.pnlZmapowaneKomorki.Size = new System.Drawing.Size(570, 251);
            this.pnlZmapowaneKomorki.TabIndex = 24;
            this.pnlZmapowaneKomorki.Visible = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(3, 6);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(203, 13);
            this.label6.TabIndex = 23;
            this.label6.Text = "Wybierz jedną ze zmapowanych komórek";
            // 
            // clbZmapowanaKomorka
            // 
            this.clbZmapowanaKomorka.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.clbZmapowanaKomorka.CausesValidation = false;
            this.clbZmapowanaKomorka.CheckOnClick = true;
            this.clbZmapowanaKomorka.FormattingEnabled = true;
            this.clbZmapowanaKomorka.IntegralHeight = false;
            this.clbZmapowanaKomorka.Location = new System.Drawing.Point(0, 22);
            this.clbZmapowanaKomorka.Name = "clbZmapowanaKomorka";
            this.clbZmapowanaKomorka.Size = new System.Drawing.Size(570, 229);
            this.clbZmapowanaKomorka.TabIndex = 19;
            this.clbZmapowanaKomorka.ThreeDCheckBoxes = true;
            this.clbZmapowanaKomorka.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.clbZmapowanaKomorka_ItemCheck);
            // 
            // clbArkuszeDoZapisu
            // 
            this.clbArkuszeDoZapisu.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.clbArkuszeDoZapisu.CausesValidation = false;
            this.clbArkuszeDoZapisu.CheckOnClick = true;
            this.clbArkuszeDoZapisu.FormattingEnabled = true;
            this.clbArkuszeDoZapisu.IntegralHeight = false;
            this.clbArkuszeDoZapisu.Location = new System.Drawing.Point(48, 74);
            this.clbArkuszeDoZapisu.Name = "clbArkuszeDoZapisu";
            this.clbArkuszeDoZapisu.Size = new System.Drawing.Size(522, 177);
            this.clbArkuszeDoZapisu.TabIndex = 14;
            this.clbArkuszeDoZapisu.ThreeDCheckBoxes = true;
            this.clbArkuszeDoZapisu.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.clbArkuszeDoZapisu_ItemCheck);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(3, 6);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(174, 13);
            this.label4.TabIndex = 18;
            this.label4.Text = "Wybierz rodzaj zapisywania danych";
            // 
            // pnlRodzajZapisywaniaDanych
            // 
            this.pnlRodzajZapisywaniaDanych.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlRodzajZapisywaniaDanych.Controls.Add(this.rbZapiszWybraneArkusze);
            this.pnlRodzajZapisywaniaDanych.Controls.Add(this.rbZapiszSkoroszyt);
            this.pnlRodzajZapisywaniaDanych.Controls.Add(this.label4);
            this.pnlRodzajZapisywaniaDanych.Controls.Add(this.clbArkuszeDoZapisu);
            this.pnlRodzajZapisywaniaDanych.Location = new System.Drawing.Point(12, 80);
            this.pnlRodzajZapisywaniaDanych.Name = "pnlRodzajZapisywaniaDanych";
            this.pnlRodzajZapisywaniaDanych.Size = new System.Drawing.Size(570, 251);
            this.pnlRodzajZapisywaniaDanych.TabIndex = 2;
            this.pnlRodzajZapisywaniaDanych.Visible = false;
            // 
            // rbZapiszWybraneArkusze
            // 
            this.rbZapiszWybraneArkusze.AutoSize = true;
            this.rbZapiszWybraneArkusze.Location = new System.Drawing.Point(22, 51);
            this.rbZapiszWybraneArkusze.Name = "rbZapiszWybraneArkusze";
            this.rbZapiszWybraneArkusze.Size = new System.Drawing.Size(137, 17);
            this.rbZapiszWybraneArkusze.TabIndex = 20;
            this.rbZapiszWybraneArkusze.Text = "zapisz wybrane arkusze";
            this.rbZapiszWybraneArkusze.UseVisualStyleBackColor = true;
            this.rbZapiszWybraneArkusze.CheckedChanged += new System.EventHandler(this.rbZapiszWybraneArkusze_CheckedChanged);
            // 
            // rbZapiszSkoroszyt
            // 
            this.rbZapiszSkoroszyt.AutoSize = true;
            this.rbZapiszSkoroszyt.Checked = true;
            this.rbZapiszSkoroszyt.Location = new System.Drawing.Point(22, 28);
            this.rbZapiszSkoroszyt.Name = "rbZapiszSkoroszyt";
            this.rbZapiszSkoroszyt.Size = new System.Drawing.Size(125, 17);
            this.rbZapiszSkoroszyt.TabIndex = 19;
            this.rbZapiszSkoroszyt.TabStop = true;
            this.rbZapiszSkoroszyt.Text = "zapisz cały skoroszyt";
            this.rbZapiszSkoroszyt.UseVisualStyleBackColor = true;
            this.rbZapiszSkoroszyt.CheckedChanged += new System.EventHandler(this.rbZapiszSkoroszyt_CheckedChanged);
            // 
            // btAnuluj
            // 
            this.btAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btAnuluj.BackgroundImage = global::SolsaVia.Properties.Resources.cancel;
            this.btAnuluj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btAnuluj.Location = new System.Drawing.Point(330, 337);
            this.btAnuluj.Name = "btAnuluj";
            this.btAnuluj.Padding = new System.Windows.Forms.Padding(12, 0, 0, 0);
            this.btAnuluj.Size = new System.Drawing.Size(80, 23);
            this.btAnuluj.TabIndex = 25;
            this.btAnuluj.Text = "Anuluj";
            this.btAnuluj.UseVisualStyleBackColor = true;
            this.btAnuluj.Click += new System.EventHandler(this.btAnuluj_Click);
            // 
            // EdytorAkcjiPrzeliczanieIteracyjne
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(594, 372);
            this.Controls.Add(this.btWskazPlikLokalny);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbAdres);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btAnuluj);
            this.Controls.Add(this.btWstecz);
            this.Controls.Add(this.btDalej);
            this.Controls.Add(this.pnlMapowanie);
            this.Controls.Add(this.pnlObiektyAtrybutuWymiaru);
            this.Controls.Add(this.pnlZmapowaneKomorki);
            this.Controls.Add(this.pnlRodzajZapisywaniaDanych);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EdytorAkcjiPrzeliczanieIteracyjne";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Akcja przeliczanie iteracyjne";
            this.pnlMapowanie.ResumeLayout(false);
            this.pnlMapowanie.PerformLayout();
            this.pnlObiektyAtrybutuWymiaru.ResumeLayout(false);
            this.pnlObiektyAtrybutuWymiaru.PerformLayout();
            this.pnlZmapowaneKomorki.ResumeLayout(false);
            this.pnlZmapowaneKomorki.PerformLayout();
            this.pnlRodzajZapisywaniaDanych.ResumeLayout(false);
            this.pnlRodzajZapisywaniaDanych.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btWskazPlikLokalny;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbAdres;
        private System.Windows.Forms.Button btDalej;
        private System.Windows.Forms.Button btWstecz;
        private System.Windows.Forms.Panel pnlMapowanie;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckedListBox clbMapowanie;
        private System.Windows.Forms.Panel pnlZmapowaneKomorki;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.CheckedListBox clbZmapowanaKomorka;
        private System.Windows.Forms.Panel pnlObiektyAtrybutuWymiaru;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button btOdznaczWszystkieObiekty;
        private System.Windows.Forms.Button btZaznaczWszystkieObiekty;
        private System.Windows.Forms.CheckedListBox clbObiektyAtrybutuWymiaru;
        private System.Windows.Forms.CheckedListBox clbArkuszeDoZapisu;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Panel pnlRodzajZapisywaniaDanych;
        private System.Windows.Forms.RadioButton rbZapiszWybraneArkusze;
        private System.Windows.Forms.RadioButton rbZapiszSkoroszyt;
        private System.Windows.Forms.Button btAnuluj;
    }
}
