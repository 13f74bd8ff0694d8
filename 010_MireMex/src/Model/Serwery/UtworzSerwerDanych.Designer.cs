namespace MireMex.Model.Serwery
{
    partial class UtworzSerwerDanych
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UtworzSerwerDanych));
            this.bDodaj = new System.Windows.Forms.Button();
            this.bAnuluj = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lokalizacjaSerweraDanych = new MireMex.Kontrolki.LokalizacjaSerweraDanych();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // bDodaj
            // 
            this.bDodaj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bDodaj.BackgroundImage = global::MireMex.Properties.Resources.accept;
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
            this.bAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bAnuluj.BackgroundImage = global::MireMex.Properties.Resources.cancel;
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
            this.panel1.Controls.Add(this.bAnuluj);
            this.panel1.Controls.Add(this.bDodaj);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 236);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(489, 50);
            this.panel1.TabIndex = 1;
            // 
            // lokalizacjaSerweraDanych
            // 
            this.lokalizacjaSerweraDanych.BackColor = System.Drawing.Color.White;
            this.lokalizacjaSerweraDanych.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lokalizacjaSerweraDanych.Location = new System.Drawing.Point(0, 0);
            this.lokalizacjaSerweraDanych.Name = "lokalizacjaSerweraDanych";
            this.lokalizacjaSerweraDanych.Size = new System.Drawing.Size(489, 286);
            this.lokalizacjaSerweraDanych.TabIndex = 2;
            // 
            // UtworzSerwerDanych
            // 
            this.AcceptButton = this.bDodaj;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.CancelButton = this.bAnuluj;
            this.ClientSize = new System.Drawing.Size(489, 286);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lokalizacjaSerweraDanych);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "UtworzSerwerDanych";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Utwórz serwer danych";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button bDodaj;
        private System.Windows.Forms.Button bAnuluj;
        private System.Windows.Forms.Panel panel1;
        private Kontrolki.LokalizacjaSerweraDanych lokalizacjaSerweraDanych;
    }
}
