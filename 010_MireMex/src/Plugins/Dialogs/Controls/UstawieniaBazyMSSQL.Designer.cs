namespace MireMex.Plugins.Dialogs.Controls
{
    partial class UstawieniaBazyMSSQL
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbNazwaZrodla;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cbMagWlacz = new System.Windows.Forms.CheckBox();
            this.lbMagInfo = new System.Windows.Forms.Label();
            this.cbMagTestuj = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btMagOdswiezAdresy = new System.Windows.Forms.Button();
            this.cbMagAdres = new System.Windows.Forms.ComboBox();
            this.cbMagAutentykacjaWindows = new System.Windows.Forms.CheckBox();
            this.btMagOdswiezNazwyBazDanych = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.cbMagBaza = new System.Windows.Forms.ComboBox();
            this.cbMagZapiszHaslo = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tbMagHaslo = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tbMagUzytkownik = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.lbInfo = new System.Windows.Forms.Label();
            this.btTestujPolaczenie = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btPobierzListeSerwerow = new System.Windows.Forms.Button();
            this.cbAdres = new System.Windows.Forms.ComboBox();
            this.cbAutentykacjaWindows = new System.Windows.Forms.CheckBox();
            this.tbNazwaZrodla = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btPobierzListeBaz = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.cbNazwaBazy = new System.Windows.Forms.ComboBox();
            this.cbZapiszHaslo = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.tbHaslo = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.tbUzytkownik = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbMagWlacz
            // 
            this.cbMagWlacz.AutoSize = true;
            this.cbMagWlacz.Location = new System.Drawing.Point(12, 12);
            this.cbMagWlacz.Name = "cbMagWlacz";
            this.cbMagWlacz.Size = new System.Drawing.Size(110, 17);
            this.cbMagWlacz.TabIndex = 1;
            this.cbMagWlacz.Text = "Włącz ten obszar";
            this.cbMagWlacz.UseVisualStyleBackColor = true;
            // 
            // lbMagInfo
            // 
            this.lbMagInfo.AutoSize = true;
            this.lbMagInfo.ForeColor = System.Drawing.Color.Green;
            this.lbMagInfo.Location = new System.Drawing.Point(156, 207);
            this.lbMagInfo.Name = "lbMagInfo";
            this.lbMagInfo.Size = new System.Drawing.Size(0, 13);
            this.lbMagInfo.TabIndex = 2;
            // 
            // cbMagTestuj
            // 
            this.cbMagTestuj.Location = new System.Drawing.Point(12, 200);
            this.cbMagTestuj.Name = "cbMagTestuj";
            this.cbMagTestuj.Size = new System.Drawing.Size(138, 26);
            this.cbMagTestuj.TabIndex = 3;
            this.cbMagTestuj.Text = "Testuj połączenie";
            this.cbMagTestuj.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.btMagOdswiezAdresy);
            this.groupBox1.Controls.Add(this.cbMagAdres);
            this.groupBox1.Controls.Add(this.cbMagAutentykacjaWindows);
            this.groupBox1.Controls.Add(this.btMagOdswiezNazwyBazDanych);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.cbMagBaza);
            this.groupBox1.Controls.Add(this.cbMagZapiszHaslo);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.tbMagHaslo);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.tbMagUzytkownik);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(12, 35);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(415, 159);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Parametry połączenia do źródła danych";
            // 
            // btMagOdswiezAdresy
            // 
            this.btMagOdswiezAdresy.BackgroundImage = global::MireMex.Properties.Resources.refresh;
            this.btMagOdswiezAdresy.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btMagOdswiezAdresy.Location = new System.Drawing.Point(297, 24);
            this.btMagOdswiezAdresy.Name = "btMagOdswiezAdresy";
            this.btMagOdswiezAdresy.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.btMagOdswiezAdresy.Size = new System.Drawing.Size(24, 24);
            this.btMagOdswiezAdresy.TabIndex = 2;
            this.btMagOdswiezAdresy.UseVisualStyleBackColor = false;
            // 
            // cbMagAdres
            // 
            this.cbMagAdres.FormattingEnabled = true;
            this.cbMagAdres.Location = new System.Drawing.Point(94, 26);
            this.cbMagAdres.Name = "cbMagAdres";
            this.cbMagAdres.Size = new System.Drawing.Size(197, 21);
            this.cbMagAdres.TabIndex = 1;
            // 
            // cbMagAutentykacjaWindows
            // 
            this.cbMagAutentykacjaWindows.AutoSize = true;
            this.cbMagAutentykacjaWindows.Location = new System.Drawing.Point(94, 53);
            this.cbMagAutentykacjaWindows.Name = "cbMagAutentykacjaWindows";
            this.cbMagAutentykacjaWindows.Size = new System.Drawing.Size(135, 17);
            this.cbMagAutentykacjaWindows.TabIndex = 3;
            this.cbMagAutentykacjaWindows.Text = "Autentykacja Windows";
            this.cbMagAutentykacjaWindows.UseVisualStyleBackColor = true;
            // 
            // btMagOdswiezNazwyBazDanych
            // 
            this.btMagOdswiezNazwyBazDanych.BackgroundImage = global::MireMex.Properties.Resources.refresh;
            this.btMagOdswiezNazwyBazDanych.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btMagOdswiezNazwyBazDanych.Location = new System.Drawing.Point(297, 126);
            this.btMagOdswiezNazwyBazDanych.Name = "btMagOdswiezNazwyBazDanych";
            this.btMagOdswiezNazwyBazDanych.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.btMagOdswiezNazwyBazDanych.Size = new System.Drawing.Size(24, 24);
            this.btMagOdswiezNazwyBazDanych.TabIndex = 8;
            this.btMagOdswiezNazwyBazDanych.UseVisualStyleBackColor = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(11, 131);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(72, 13);
            this.label6.TabIndex = 12;
            this.label6.Text = "Baza danych:";
            // 
            // cbMagBaza
            // 
            this.cbMagBaza.FormattingEnabled = true;
            this.cbMagBaza.Location = new System.Drawing.Point(94, 128);
            this.cbMagBaza.Name = "cbMagBaza";
            this.cbMagBaza.Size = new System.Drawing.Size(197, 21);
            this.cbMagBaza.TabIndex = 7;
            // 
            // cbMagZapiszHaslo
            // 
            this.cbMagZapiszHaslo.AutoSize = true;
            this.cbMagZapiszHaslo.Location = new System.Drawing.Point(327, 104);
            this.cbMagZapiszHaslo.Name = "cbMagZapiszHaslo";
            this.cbMagZapiszHaslo.Size = new System.Drawing.Size(87, 17);
            this.cbMagZapiszHaslo.TabIndex = 6;
            this.cbMagZapiszHaslo.Text = "Zapisz hasło";
            this.cbMagZapiszHaslo.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(11, 105);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(39, 13);
            this.label5.TabIndex = 9;
            this.label5.Text = "Hasło:";
            // 
            // tbMagHaslo
            // 
            this.tbMagHaslo.Location = new System.Drawing.Point(94, 102);
            this.tbMagHaslo.Name = "tbMagHaslo";
            this.tbMagHaslo.Size = new System.Drawing.Size(227, 20);
            this.tbMagHaslo.TabIndex = 5;
            this.tbMagHaslo.UseSystemPasswordChar = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(11, 79);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Użytkownik:";
            // 
            // tbMagUzytkownik
            // 
            this.tbMagUzytkownik.Location = new System.Drawing.Point(94, 76);
            this.tbMagUzytkownik.Name = "tbMagUzytkownik";
            this.tbMagUzytkownik.Size = new System.Drawing.Size(227, 20);
            this.tbMagUzytkownik.TabIndex = 4;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(11, 29);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Adres serwera:";
            // 
            // lbInfo
            // 
            this.lbInfo.AutoSize = true;
            this.lbInfo.ForeColor = System.Drawing.Color.Green;
            this.lbInfo.Location = new System.Drawing.Point(152, 198);
            this.lbInfo.Name = "lbInfo";
            this.lbInfo.Size = new System.Drawing.Size(0, 13);
            this.lbInfo.TabIndex = 6;
            // 
            // btTestujPolaczenie
            // 
            this.btTestujPolaczenie.Image = global::MireMex.Properties.Resources._checked;
            this.btTestujPolaczenie.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btTestujPolaczenie.Location = new System.Drawing.Point(8, 191);
            this.btTestujPolaczenie.Name = "btTestujPolaczenie";
            this.btTestujPolaczenie.Size = new System.Drawing.Size(138, 26);
            this.btTestujPolaczenie.TabIndex = 7;
            this.btTestujPolaczenie.Text = "Testuj połączenie";
            this.btTestujPolaczenie.UseVisualStyleBackColor = true;
            this.btTestujPolaczenie.Click += new System.EventHandler(this.btTestujPolaczenie_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.btPobierzListeSerwerow);
            this.groupBox2.Controls.Add(this.cbAdres);
            this.groupBox2.Controls.Add(this.cbAutentykacjaWindows);
            this.groupBox2.Controls.Add(this.tbNazwaZrodla);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.btPobierzListeBaz);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.cbNazwaBazy);
            this.groupBox2.Controls.Add(this.cbZapiszHaslo);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.tbHaslo);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.tbUzytkownik);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Location = new System.Drawing.Point(8, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(422, 185);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Parametry połączenia do źródła danych";
            // 
            // btPobierzListeSerwerow
            // 
            this.btPobierzListeSerwerow.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btPobierzListeSerwerow.BackgroundImage = global::MireMex.Properties.Resources.refresh;
            this.btPobierzListeSerwerow.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btPobierzListeSerwerow.Location = new System.Drawing.Point(297, 47);
            this.btPobierzListeSerwerow.Name = "btPobierzListeSerwerow";
            this.btPobierzListeSerwerow.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.btPobierzListeSerwerow.Size = new System.Drawing.Size(24, 24);
            this.btPobierzListeSerwerow.TabIndex = 2;
            this.btPobierzListeSerwerow.UseVisualStyleBackColor = false;
            this.btPobierzListeSerwerow.Click += new System.EventHandler(this.btPobierzListeSerwerow_Click);
            // 
            // cbAdres
            // 
            this.cbAdres.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.cbAdres.FormattingEnabled = true;
            this.cbAdres.Location = new System.Drawing.Point(94, 48);
            this.cbAdres.Name = "cbAdres";
            this.cbAdres.Size = new System.Drawing.Size(197, 21);
            this.cbAdres.TabIndex = 1;
            // 
            // cbAutentykacjaWindows
            // 
            this.cbAutentykacjaWindows.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.cbAutentykacjaWindows.AutoSize = true;
            this.cbAutentykacjaWindows.Location = new System.Drawing.Point(94, 76);
            this.cbAutentykacjaWindows.Name = "cbAutentykacjaWindows";
            this.cbAutentykacjaWindows.Size = new System.Drawing.Size(135, 17);
            this.cbAutentykacjaWindows.TabIndex = 3;
            this.cbAutentykacjaWindows.Text = "Autentykacja Windows";
            this.cbAutentykacjaWindows.UseVisualStyleBackColor = true;
            this.cbAutentykacjaWindows.CheckedChanged += new System.EventHandler(this.cbAutentykacjaWindows_CheckedChanged);
            // 
            // tbNazwaZrodla
            // 
            this.tbNazwaZrodla.Location = new System.Drawing.Point(94, 21);
            this.tbNazwaZrodla.Name = "tbNazwaZrodla";
            this.tbNazwaZrodla.Size = new System.Drawing.Size(227, 20);
            this.tbNazwaZrodla.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(76, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Nazwa źródła:";
            // 
            // btPobierzListeBaz
            // 
            this.btPobierzListeBaz.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btPobierzListeBaz.BackgroundImage = global::MireMex.Properties.Resources.refresh;
            this.btPobierzListeBaz.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btPobierzListeBaz.Location = new System.Drawing.Point(297, 149);
            this.btPobierzListeBaz.Name = "btPobierzListeBaz";
            this.btPobierzListeBaz.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.btPobierzListeBaz.Size = new System.Drawing.Size(24, 24);
            this.btPobierzListeBaz.TabIndex = 8;
            this.btPobierzListeBaz.UseVisualStyleBackColor = false;
            this.btPobierzListeBaz.Click += new System.EventHandler(this.btPobierzListeBaz_Click);
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(11, 154);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(72, 13);
            this.label3.TabIndex = 12;
            this.label3.Text = "Baza danych:";
            // 
            // cbNazwaBazy
            // 
            this.cbNazwaBazy.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.cbNazwaBazy.FormattingEnabled = true;
            this.cbNazwaBazy.Location = new System.Drawing.Point(94, 151);
            this.cbNazwaBazy.Name = "cbNazwaBazy";
            this.cbNazwaBazy.Size = new System.Drawing.Size(197, 21);
            this.cbNazwaBazy.TabIndex = 7;
            // 
            // cbZapiszHaslo
            // 
            this.cbZapiszHaslo.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.cbZapiszHaslo.AutoSize = true;
            this.cbZapiszHaslo.Location = new System.Drawing.Point(327, 101);
            this.cbZapiszHaslo.Name = "cbZapiszHaslo";
            this.cbZapiszHaslo.Size = new System.Drawing.Size(87, 17);
            this.cbZapiszHaslo.TabIndex = 6;
            this.cbZapiszHaslo.Text = "Zapisz hasło";
            this.cbZapiszHaslo.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            this.label7.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(11, 128);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(39, 13);
            this.label7.TabIndex = 9;
            this.label7.Text = "Hasło:";
            // 
            // tbHaslo
            // 
            this.tbHaslo.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.tbHaslo.Location = new System.Drawing.Point(94, 125);
            this.tbHaslo.Name = "tbHaslo";
            this.tbHaslo.Size = new System.Drawing.Size(227, 20);
            this.tbHaslo.TabIndex = 5;
            this.tbHaslo.UseSystemPasswordChar = true;
            // 
            // label8
            // 
            this.label8.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(11, 102);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(65, 13);
            this.label8.TabIndex = 7;
            this.label8.Text = "Użytkownik:";
            // 
            // tbUzytkownik
            // 
            this.tbUzytkownik.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.tbUzytkownik.Location = new System.Drawing.Point(94, 99);
            this.tbUzytkownik.Name = "tbUzytkownik";
            this.tbUzytkownik.Size = new System.Drawing.Size(227, 20);
            this.tbUzytkownik.TabIndex = 4;
            // 
            // label9
            // 
            this.label9.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(11, 53);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(77, 13);
            this.label9.TabIndex = 3;
            this.label9.Text = "Adres serwera:";
            // 
            // UstawieniaBazyMSSQL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lbInfo);
            this.Controls.Add(this.btTestujPolaczenie);
            this.Controls.Add(this.groupBox2);
            this.Name = "UstawieniaBazyMSSQL";
            this.Size = new System.Drawing.Size(441, 226);
            this.Load += new System.EventHandler(this.UstawieniaBazy_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox cbMagWlacz;
        private System.Windows.Forms.Label lbMagInfo;
        private System.Windows.Forms.Button cbMagTestuj;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btMagOdswiezAdresy;
        private System.Windows.Forms.ComboBox cbMagAdres;
        private System.Windows.Forms.CheckBox cbMagAutentykacjaWindows;
        private System.Windows.Forms.Button btMagOdswiezNazwyBazDanych;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cbMagBaza;
        private System.Windows.Forms.CheckBox cbMagZapiszHaslo;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox tbMagHaslo;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tbMagUzytkownik;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lbInfo;
        private System.Windows.Forms.Button btTestujPolaczenie;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btPobierzListeSerwerow;
        private System.Windows.Forms.ComboBox cbAdres;
        private System.Windows.Forms.CheckBox cbAutentykacjaWindows;
        private System.Windows.Forms.Button btPobierzListeBaz;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cbNazwaBazy;
        private System.Windows.Forms.CheckBox cbZapiszHaslo;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox tbHaslo;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox tbUzytkownik;
        private System.Windows.Forms.Label label9;
    }
}
