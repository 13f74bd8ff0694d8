namespace MireMex.Dialogs
{
    partial class OXelfinie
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OXelfinie));
            this.pbLogo = new System.Windows.Forms.PictureBox();
            this.lLicencja = new System.Windows.Forms.Label();
            this.lEdycja = new System.Windows.Forms.Label();
            this.lLicencjaDla = new System.Windows.Forms.Label();
            this.lNazwaEdycji = new System.Windows.Forms.Label();
            this.lOstrzezenie = new System.Windows.Forms.Label();
            this.bZamknij = new System.Windows.Forms.Button();
            this.lkWWW = new System.Windows.Forms.LinkLabel();
            this.lkWsparcie = new System.Windows.Forms.LinkLabel();
            this.lProdukt = new System.Windows.Forms.Label();
            this.lWersja = new System.Windows.Forms.Label();
            this.lStronaWWW = new System.Windows.Forms.Label();
            this.lWsparcie = new System.Windows.Forms.Label();
            this.bAktualizuj = new System.Windows.Forms.Button();
            this.lKluczLicencji = new System.Windows.Forms.Label();
            this.lNumer = new System.Windows.Forms.Label();
            this.lNumerLicencji = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lWersjaStatic = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pbLogo
            // 
            this.pbLogo.Image = global::MireMex.Properties.Resources.logo_color_black_on_white;
            this.pbLogo.InitialImage = null;
            this.pbLogo.Location = new System.Drawing.Point(3, 3);
            this.pbLogo.Name = "pbLogo";
            this.pbLogo.Size = new System.Drawing.Size(225, 75);
            this.pbLogo.TabIndex = 0;
            this.pbLogo.TabStop = false;
            // 
            // lLicencja
            // 
            this.lLicencja.AutoSize = true;
            this.lLicencja.Location = new System.Drawing.Point(20, 116);
            this.lLicencja.Name = "lLicencja";
            this.lLicencja.Size = new System.Drawing.Size(67, 13);
            this.lLicencja.TabIndex = 1;
            this.lLicencja.Text = "Licencja dla:";
            // 
            // lEdycja
            // 
            this.lEdycja.AutoSize = true;
            this.lEdycja.Location = new System.Drawing.Point(20, 96);
            this.lEdycja.Name = "lEdycja";
            this.lEdycja.Size = new System.Drawing.Size(42, 13);
            this.lEdycja.TabIndex = 2;
            this.lEdycja.Text = "Edycja:";
            // 
            // lLicencjaDla
            // 
            this.lLicencjaDla.AutoSize = true;
            this.lLicencjaDla.Location = new System.Drawing.Point(93, 116);
            this.lLicencjaDla.Name = "lLicencjaDla";
            this.lLicencjaDla.Size = new System.Drawing.Size(35, 13);
            this.lLicencjaDla.TabIndex = 4;
            this.lLicencjaDla.Text = "Demo";
            // 
            // lNazwaEdycji
            // 
            this.lNazwaEdycji.AutoSize = true;
            this.lNazwaEdycji.Location = new System.Drawing.Point(68, 96);
            this.lNazwaEdycji.Name = "lNazwaEdycji";
            this.lNazwaEdycji.Size = new System.Drawing.Size(70, 13);
            this.lNazwaEdycji.TabIndex = 5;
            this.lNazwaEdycji.Text = "Standardowa";
            // 
            // lOstrzezenie
            // 
            this.lOstrzezenie.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lOstrzezenie.AutoSize = true;
            this.lOstrzezenie.Location = new System.Drawing.Point(20, 165);
            this.lOstrzezenie.Name = "lOstrzezenie";
            this.lOstrzezenie.Size = new System.Drawing.Size(486, 39);
            this.lOstrzezenie.TabIndex = 6;
            this.lOstrzezenie.Text = resources.GetString("lOstrzezenie.Text");
            // 
            // bZamknij
            // 
            this.bZamknij.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZamknij.BackgroundImage = global::MireMex.Properties.Resources.cancel;
            this.bZamknij.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bZamknij.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bZamknij.Location = new System.Drawing.Point(417, 215);
            this.bZamknij.Name = "bZamknij";
            this.bZamknij.Size = new System.Drawing.Size(100, 26);
            this.bZamknij.TabIndex = 8;
            this.bZamknij.Text = "    Zamknij";
            this.bZamknij.UseVisualStyleBackColor = true;
            this.bZamknij.Click += new System.EventHandler(this.bZamknij_Click);
            // 
            // lkWWW
            // 
            this.lkWWW.AutoSize = true;
            this.lkWWW.Location = new System.Drawing.Point(341, 65);
            this.lkWWW.Name = "lkWWW";
            this.lkWWW.Size = new System.Drawing.Size(69, 13);
            this.lkWWW.TabIndex = 9;
            this.lkWWW.TabStop = true;
            this.lkWWW.Text = "www.ixdavel.example";
            this.lkWWW.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lkWWW_LinkClicked);
            // 
            // lkWsparcie
            // 
            this.lkWsparcie.AutoSize = true;
            this.lkWsparcie.Location = new System.Drawing.Point(316, 45);
            this.lkWsparcie.Name = "lkWsparcie";
            this.lkWsparcie.Size = new System.Drawing.Size(95, 13);
            this.lkWsparcie.TabIndex = 10;
            this.lkWsparcie.TabStop = true;
            this.lkWsparcie.Text = "wsparcie@ixdavel.example";
            this.lkWsparcie.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lkWsparcie_LinkClicked);
            // 
            // lProdukt
            // 
            this.lProdukt.AutoSize = true;
            this.lProdukt.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lProdukt.Location = new System.Drawing.Point(254, 3);
            this.lProdukt.Name = "lProdukt";
            this.lProdukt.Size = new System.Drawing.Size(231, 20);
            this.lProdukt.TabIndex = 11;
            this.lProdukt.Text = "Ixdavel Business Intelligence";
            // 
            // lWersja
            // 
            this.lWersja.AutoSize = true;
            this.lWersja.Location = new System.Drawing.Point(255, 25);
            this.lWersja.Name = "lWersja";
            this.lWersja.Size = new System.Drawing.Size(43, 13);
            this.lWersja.TabIndex = 12;
            this.lWersja.Text = "Wersja:";
            // 
            // lStronaWWW
            // 
            this.lStronaWWW.AutoSize = true;
            this.lStronaWWW.Location = new System.Drawing.Point(255, 65);
            this.lStronaWWW.Name = "lStronaWWW";
            this.lStronaWWW.Size = new System.Drawing.Size(80, 13);
            this.lStronaWWW.TabIndex = 13;
            this.lStronaWWW.Text = "Strona  WWW:";
            // 
            // lWsparcie
            // 
            this.lWsparcie.AutoSize = true;
            this.lWsparcie.Location = new System.Drawing.Point(255, 45);
            this.lWsparcie.Name = "lWsparcie";
            this.lWsparcie.Size = new System.Drawing.Size(55, 13);
            this.lWsparcie.TabIndex = 14;
            this.lWsparcie.Text = "Wsparcie:";
            // 
            // bAktualizuj
            // 
            this.bAktualizuj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bAktualizuj.BackgroundImage = global::MireMex.Properties.Resources.aktualizator_small;
            this.bAktualizuj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bAktualizuj.Location = new System.Drawing.Point(258, 215);
            this.bAktualizuj.Name = "bAktualizuj";
            this.bAktualizuj.Padding = new System.Windows.Forms.Padding(16, 0, 0, 0);
            this.bAktualizuj.Size = new System.Drawing.Size(153, 26);
            this.bAktualizuj.TabIndex = 16;
            this.bAktualizuj.Text = "Aktualizacja programu";
            this.bAktualizuj.UseVisualStyleBackColor = true;
            this.bAktualizuj.Click += new System.EventHandler(this.bAktualizuj_Click);
            // 
            // lKluczLicencji
            // 
            this.lKluczLicencji.AutoSize = true;
            this.lKluczLicencji.Location = new System.Drawing.Point(102, 136);
            this.lKluczLicencji.Name = "lKluczLicencji";
            this.lKluczLicencji.Size = new System.Drawing.Size(0, 13);
            this.lKluczLicencji.TabIndex = 18;
            // 
            // lNumer
            // 
            this.lNumer.AutoSize = true;
            this.lNumer.Location = new System.Drawing.Point(20, 136);
            this.lNumer.Name = "lNumer";
            this.lNumer.Size = new System.Drawing.Size(97, 13);
            this.lNumer.TabIndex = 17;
            this.lNumer.Text = "Klucz rejestracyjny:";
            // 
            // lNumerLicencji
            // 
            this.lNumerLicencji.AutoSize = true;
            this.lNumerLicencji.Location = new System.Drawing.Point(123, 136);
            this.lNumerLicencji.Name = "lNumerLicencji";
            this.lNumerLicencji.Size = new System.Drawing.Size(31, 13);
            this.lNumerLicencji.TabIndex = 19;
            this.lNumerLicencji.Text = "0000";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.lWersjaStatic);
            this.panel1.Controls.Add(this.lProdukt);
            this.panel1.Controls.Add(this.lkWWW);
            this.panel1.Controls.Add(this.lkWsparcie);
            this.panel1.Controls.Add(this.lWersja);
            this.panel1.Controls.Add(this.lStronaWWW);
            this.panel1.Controls.Add(this.lWsparcie);
            this.panel1.Controls.Add(this.pbLogo);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(529, 81);
            this.panel1.TabIndex = 21;
            // 
            // lWersjaStatic
            // 
            this.lWersjaStatic.AutoSize = true;
            this.lWersjaStatic.Location = new System.Drawing.Point(304, 25);
            this.lWersjaStatic.Name = "lWersjaStatic";
            this.lWersjaStatic.Size = new System.Drawing.Size(22, 13);
            this.lWersjaStatic.TabIndex = 17;
            this.lWersjaStatic.Text = "3.1";
            // 
            // OXelfinie
            // 
            this.AcceptButton = this.bZamknij;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.CancelButton = this.bZamknij;
            this.ClientSize = new System.Drawing.Size(529, 253);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lNumerLicencji);
            this.Controls.Add(this.lKluczLicencji);
            this.Controls.Add(this.lNumer);
            this.Controls.Add(this.bAktualizuj);
            this.Controls.Add(this.bZamknij);
            this.Controls.Add(this.lOstrzezenie);
            this.Controls.Add(this.lNazwaEdycji);
            this.Controls.Add(this.lLicencjaDla);
            this.Controls.Add(this.lEdycja);
            this.Controls.Add(this.lLicencja);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OXelfinie";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "O Xelfinie";
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pbLogo;
        private System.Windows.Forms.Label lLicencja;
        private System.Windows.Forms.Label lEdycja;
        private System.Windows.Forms.Label lLicencjaDla;
        private System.Windows.Forms.Label lNazwaEdycji;
        private System.Windows.Forms.Label lOstrzezenie;
        private System.Windows.Forms.Button bZamknij;
        private System.Windows.Forms.LinkLabel lkWWW;
        private System.Windows.Forms.LinkLabel lkWsparcie;
        private System.Windows.Forms.Label lProdukt;
        private System.Windows.Forms.Label lWersja;
        private System.Windows.Forms.Label lStronaWWW;
        private System.Windows.Forms.Label lWsparcie;
        private System.Windows.Forms.Button bAktualizuj;
        private System.Windows.Forms.Label lKluczLicencji;
        private System.Windows.Forms.Label lNumer;
        private System.Windows.Forms.Label lNumerLicencji;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lWersjaStatic;
    }
}
