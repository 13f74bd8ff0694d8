namespace SolsaVia
{
    partial class EdytorAkcjiPobierzDaneDoSkoroszytu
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EdytorAkcjiPobierzDaneDoSkoroszytu));
            this.tbAdres = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btAnuluj = new System.Windows.Forms.Button();
            this.btZapisz = new System.Windows.Forms.Button();
            this.btWskazPlik = new System.Windows.Forms.Button();
            this.btOdznaczWszystkie = new System.Windows.Forms.Button();
            this.btZaznaczWszystkie = new System.Windows.Forms.Button();
            this.btOdswiezListe = new System.Windows.Forms.Button();
            this.clbModeleSkoroszytu = new System.Windows.Forms.CheckedListBox();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // tbAdres
            // 
            this.tbAdres.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbAdres.Location = new System.Drawing.Point(63, 25);
            this.tbAdres.Name = "tbAdres";
            this.tbAdres.Size = new System.Drawing.Size(416, 20);
            this.tbAdres.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(60, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(395, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Podaj ścieżkę dostępu do pliku na serwerze lub adres pliku na serwisie SharePoint";
            // 
            // btAnuluj
            // 
            this.btAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btAnuluj.BackgroundImage = global::SolsaVia.Properties.Resources.cancel;
            this.btAnuluj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btAnuluj.Location = new System.Drawing.Point(502, 337);
            this.btAnuluj.Name = "btAnuluj";
            this.btAnuluj.Padding = new System.Windows.Forms.Padding(12, 0, 0, 0);
            this.btAnuluj.Size = new System.Drawing.Size(80, 23);
            this.btAnuluj.TabIndex = 2;
            this.btAnuluj.Text = "Anuluj";
            this.btAnuluj.UseVisualStyleBackColor = true;
            // 
            // btZapisz
            // 
            this.btZapisz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btZapisz.BackgroundImage = global::SolsaVia.Properties.Resources.accept;
            this.btZapisz.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btZapisz.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btZapisz.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btZapisz.Location = new System.Drawing.Point(416, 337);
            this.btZapisz.Name = "btZapisz";
            this.btZapisz.Padding = new System.Windows.Forms.Padding(12, 0, 0, 0);
            this.btZapisz.Size = new System.Drawing.Size(80, 23);
            this.btZapisz.TabIndex = 3;
            this.btZapisz.Text = "Zapisz";
            this.btZapisz.UseVisualStyleBackColor = true;
            this.btZapisz.Click += new System.EventHandler(this.btZapisz_Click);
            // 
            // btWskazPlik
            // 
            this.btWskazPlik.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btWskazPlik.Location = new System.Drawing.Point(485, 23);
            this.btWskazPlik.Name = "btWskazPlik";
            this.btWskazPlik.Size = new System.Drawing.Size(97, 23);
            this.btWskazPlik.TabIndex = 4;
            this.btWskazPlik.Text = "Wskaż plik";
            this.btWskazPlik.UseVisualStyleBackColor = true;
            this.btWskazPlik.Click += new System.EventHandler(this.btWskazPlik_Click);
            // 
            // btOdznaczWszystkie
            // 
            this.btOdznaczWszystkie.Location = new System.Drawing.Point(15, 138);
            this.btOdznaczWszystkie.Name = "btOdznaczWszystkie";
            this.btOdznaczWszystkie.Size = new System.Drawing.Size(121, 23);
            this.btOdznaczWszystkie.TabIndex = 13;
            this.btOdznaczWszystkie.Text = "Odznacz wszystkie";
            this.btOdznaczWszystkie.UseVisualStyleBackColor = true;
            this.btOdznaczWszystkie.Click += new System.EventHandler(this.btOdznaczWszystkie_Click);
            // 
            // btZaznaczWszystkie
            // 
            this.btZaznaczWszystkie.Location = new System.Drawing.Point(15, 109);
            this.btZaznaczWszystkie.Name = "btZaznaczWszystkie";
            this.btZaznaczWszystkie.Size = new System.Drawing.Size(121, 23);
            this.btZaznaczWszystkie.TabIndex = 12;
            this.btZaznaczWszystkie.Text = "Zaznacz wszystkie";
            this.btZaznaczWszystkie.UseVisualStyleBackColor = true;
            this.btZaznaczWszystkie.Click += new System.EventHandler(this.btZaznaczWszystkie_Click);
            // 
            // btOdswiezListe
            // 
            this.btOdswiezListe.Location = new System.Drawing.Point(15, 80);
            this.btOdswiezListe.Name = "btOdswiezListe";
            this.btOdswiezListe.Size = new System.Drawing.Size(121, 23);
            this.btOdswiezListe.TabIndex = 11;
            this.btOdswiezListe.Text = "Odśwież listę";
            this.btOdswiezListe.UseVisualStyleBackColor = true;
            this.btOdswiezListe.Click += new System.EventHandler(this.btOdswiezListe_Click);
            // 
            // clbModeleSkoroszytu
            // 
            this.clbModeleSkoroszytu.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.clbModeleSkoroszytu.CausesValidation = false;
            this.clbModeleSkoroszytu.CheckOnClick = true;
            this.clbModeleSkoroszytu.FormattingEnabled = true;
            this.clbModeleSkoroszytu.IntegralHeight = false;
            this.clbModeleSkoroszytu.Location = new System.Drawing.Point(142, 80);
            this.clbModeleSkoroszytu.Name = "clbModeleSkoroszytu";
            this.clbModeleSkoroszytu.Size = new System.Drawing.Size(440, 251);
            this.clbModeleSkoroszytu.TabIndex = 10;
            this.clbModeleSkoroszytu.ThreeDCheckBoxes = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 28);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(45, 13);
            this.label2.TabIndex = 15;
            this.label2.Text = "Ścieżka";
            // 
            // EdytorAkcjiPobierzDaneDoSkoroszytu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btAnuluj;
            this.ClientSize = new System.Drawing.Size(594, 372);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btOdznaczWszystkie);
            this.Controls.Add(this.btZaznaczWszystkie);
            this.Controls.Add(this.btOdswiezListe);
            this.Controls.Add(this.btWskazPlik);
            this.Controls.Add(this.btZapisz);
            this.Controls.Add(this.btAnuluj);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbAdres);
            this.Controls.Add(this.clbModeleSkoroszytu);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EdytorAkcjiPobierzDaneDoSkoroszytu";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Akcja pobierz dane do skoroszytu";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox tbAdres;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btAnuluj;
        private System.Windows.Forms.Button btZapisz;
        private System.Windows.Forms.Button btWskazPlik;
        private System.Windows.Forms.Button btOdznaczWszystkie;
        private System.Windows.Forms.Button btZaznaczWszystkie;
        private System.Windows.Forms.Button btOdswiezListe;
        private System.Windows.Forms.CheckedListBox clbModeleSkoroszytu;
        private System.Windows.Forms.Label label2;
    }
}
