namespace MireMex.Model.Zrodla
{
    partial class EdycjaZrodelDanych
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EdycjaZrodelDanych));
            this.szKonfiguratorZrodlaDanych = new MireMex.Kontrolki.szKonfiguratorZrodlaDanych();
            this.panel1 = new System.Windows.Forms.Panel();
            this.bOK = new System.Windows.Forms.Button();
            this.szKonfiguratorSerwerySwiatowZmiennych1 = new MireMex.Kontrolki.szKonfiguratorSerwerySwiatowZmiennych();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpZrodlaDanych = new System.Windows.Forms.TabPage();
            this.tpZrodlaFK = new System.Windows.Forms.TabPage();
            this.bProjektFK_Edytuj = new System.Windows.Forms.Button();
            this.bProjektFK_Usun = new System.Windows.Forms.Button();
            this.bProjektFK_Importuj = new System.Windows.Forms.Button();
            this.bProjektFK_Dodaj = new System.Windows.Forms.Button();
            this.lbListaProjektowFK = new MireMex.Kontrolki.SmartListBox();
            this.tbSerwerySwiataZmiennych = new System.Windows.Forms.TabPage();
            this.panel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tpZrodlaDanych.SuspendLayout();
            this.tpZrodlaFK.SuspendLayout();
            this.tbSerwerySwiataZmiennych.SuspendLayout();
            this.SuspendLayout();
            // 
            // szKonfiguratorZrodlaDanych
            // 
            this.szKonfiguratorZrodlaDanych.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.szKonfiguratorZrodlaDanych.Location = new System.Drawing.Point(6, 6);
            this.szKonfiguratorZrodlaDanych.Name = "szKonfiguratorZrodlaDanych";
            this.szKonfiguratorZrodlaDanych.Size = new System.Drawing.Size(544, 327);
            this.szKonfiguratorZrodlaDanych.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.bOK);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 383);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(588, 50);
            this.panel1.TabIndex = 1;
            // 
            // bOK
            // 
            this.bOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bOK.BackgroundImage = global::MireMex.Properties.Resources.accept;
            this.bOK.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bOK.Location = new System.Drawing.Point(476, 12);
            this.bOK.Name = "bOK";
            this.bOK.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bOK.Size = new System.Drawing.Size(100, 26);
            this.bOK.TabIndex = 0;
            this.bOK.Text = "Zamknij";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bDodaj_Click);
            // 
            // szKonfiguratorSerwerySwiatowZmiennych1
            // 
            this.szKonfiguratorSerwerySwiatowZmiennych1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.szKonfiguratorSerwerySwiatowZmiennych1.Location = new System.Drawing.Point(6, 6);
            this.szKonfiguratorSerwerySwiatowZmiennych1.Name = "szKonfiguratorSerwerySwiatowZmiennych1";
            this.szKonfiguratorSerwerySwiatowZmiennych1.Size = new System.Drawing.Size(544, 327);
            this.szKonfiguratorSerwerySwiatowZmiennych1.TabIndex = 2;
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tpZrodlaDanych);
            this.tabControl1.Controls.Add(this.tpZrodlaFK);
            this.tabControl1.Controls.Add(this.tbSerwerySwiataZmiennych);
            this.tabControl1.Location = new System.Drawing.Point(12, 12);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(564, 365);
            this.tabControl1.TabIndex = 3;
            this.tabControl1.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControl1_Selected);
            // 
            // tpZrodlaDanych
            // 
            this.tpZrodlaDanych.Controls.Add(this.szKonfiguratorZrodlaDanych);
            this.tpZrodlaDanych.Location = new System.Drawing.Point(4, 22);
            this.tpZrodlaDanych.Name = "tpZrodlaDanych";
            this.tpZrodlaDanych.Padding = new System.Windows.Forms.Padding(3);
            this.tpZrodlaDanych.Size = new System.Drawing.Size(556, 339);
            this.tpZrodlaDanych.TabIndex = 0;
            this.tpZrodlaDanych.Text = "Źródła danych";
            this.tpZrodlaDanych.UseVisualStyleBackColor = true;
            // 
            // tpZrodlaFK
            // 
            this.tpZrodlaFK.Controls.Add(this.bProjektFK_Edytuj);
            this.tpZrodlaFK.Controls.Add(this.bProjektFK_Usun);
            this.tpZrodlaFK.Controls.Add(this.bProjektFK_Importuj);
            this.tpZrodlaFK.Controls.Add(this.bProjektFK_Dodaj);
            this.tpZrodlaFK.Controls.Add(this.lbListaProjektowFK);
            this.tpZrodlaFK.Location = new System.Drawing.Point(4, 22);
            this.tpZrodlaFK.Name = "tpZrodlaFK";
            this.tpZrodlaFK.Padding = new System.Windows.Forms.Padding(3);
            this.tpZrodlaFK.Size = new System.Drawing.Size(556, 339);
            this.tpZrodlaFK.TabIndex = 2;
            this.tpZrodlaFK.Text = "Schematy FK ";
            this.tpZrodlaFK.UseVisualStyleBackColor = true;
            // 
            // bProjektFK_Edytuj
            // 
            this.bProjektFK_Edytuj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bProjektFK_Edytuj.BackgroundImage = global::MireMex.Properties.Resources.model_edytuj;
            this.bProjektFK_Edytuj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bProjektFK_Edytuj.Location = new System.Drawing.Point(418, 101);
            this.bProjektFK_Edytuj.Name = "bProjektFK_Edytuj";
            this.bProjektFK_Edytuj.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bProjektFK_Edytuj.Size = new System.Drawing.Size(132, 26);
            this.bProjektFK_Edytuj.TabIndex = 24;
            this.bProjektFK_Edytuj.Text = "Edytuj";
            this.bProjektFK_Edytuj.UseVisualStyleBackColor = true;
            this.bProjektFK_Edytuj.Click += new System.EventHandler(this.bProjektFK_Edytuj_Click);
            // 
            // bProjektFK_Usun
            // 
            this.bProjektFK_Usun.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bProjektFK_Usun.BackgroundImage = global::MireMex.Properties.Resources.model_usun;
            this.bProjektFK_Usun.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bProjektFK_Usun.Location = new System.Drawing.Point(418, 133);
            this.bProjektFK_Usun.Name = "bProjektFK_Usun";
            this.bProjektFK_Usun.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bProjektFK_Usun.Size = new System.Drawing.Size(132, 26);
            this.bProjektFK_Usun.TabIndex = 23;
            this.bProjektFK_Usun.Text = "Usuń";
            this.bProjektFK_Usun.UseVisualStyleBackColor = true;
            this.bProjektFK_Usun.Click += new System.EventHandler(this.bProjektFK_Usun_Click);
            // 
            // bProjektFK_Importuj
            // 
            this.bProjektFK_Importuj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bProjektFK_Importuj.BackgroundImage = global::MireMex.Properties.Resources.ikona_importuj;
            this.bProjektFK_Importuj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bProjektFK_Importuj.Location = new System.Drawing.Point(418, 6);
            this.bProjektFK_Importuj.Name = "bProjektFK_Importuj";
            this.bProjektFK_Importuj.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bProjektFK_Importuj.Size = new System.Drawing.Size(132, 26);
            this.bProjektFK_Importuj.TabIndex = 22;
            this.bProjektFK_Importuj.Text = "Importuj";
            this.bProjektFK_Importuj.UseVisualStyleBackColor = true;
            this.bProjektFK_Importuj.Click += new System.EventHandler(this.bProjektFK_Importuj_Click);
            // 
            // bProjektFK_Dodaj
            // 
            this.bProjektFK_Dodaj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bProjektFK_Dodaj.BackgroundImage = global::MireMex.Properties.Resources.model_dodaj;
            this.bProjektFK_Dodaj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bProjektFK_Dodaj.Location = new System.Drawing.Point(418, 69);
            this.bProjektFK_Dodaj.Name = "bProjektFK_Dodaj";
            this.bProjektFK_Dodaj.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bProjektFK_Dodaj.Size = new System.Drawing.Size(132, 26);
            this.bProjektFK_Dodaj.TabIndex = 21;
            this.bProjektFK_Dodaj.Text = "Dodaj";
            this.bProjektFK_Dodaj.UseVisualStyleBackColor = true;
            this.bProjektFK_Dodaj.Click += new System.EventHandler(this.bProjektFK_Dodaj_Click);
            // 
            // lbListaProjektowFK
            // 
            this.lbListaProjektowFK.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbListaProjektowFK.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.lbListaProjektowFK.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F);
            this.lbListaProjektowFK.FormattingEnabled = true;
            this.lbListaProjektowFK.IntegralHeight = false;
            this.lbListaProjektowFK.Location = new System.Drawing.Point(6, 6);
            this.lbListaProjektowFK.Name = "lbListaProjektowFK";
            this.lbListaProjektowFK.Size = new System.Drawing.Size(406, 327);
            this.lbListaProjektowFK.TabIndex = 20;
            this.lbListaProjektowFK.GetItemIcons += new MireMex.Kontrolki.SmartListBox.OnGetItemIcons(this.lbListaProjektowFK_GetItemIcons);
            this.lbListaProjektowFK.SelectedIndexChanged += new System.EventHandler(this.lbListaProjektowFK_SelectedIndexChanged);
            // 
            // tbSerwerySwiataZmiennych
            // 
            this.tbSerwerySwiataZmiennych.Controls.Add(this.szKonfiguratorSerwerySwiatowZmiennych1);
            this.tbSerwerySwiataZmiennych.Location = new System.Drawing.Point(4, 22);
            this.tbSerwerySwiataZmiennych.Name = "tbSerwerySwiataZmiennych";
            this.tbSerwerySwiataZmiennych.Padding = new System.Windows.Forms.Padding(3);
            this.tbSerwerySwiataZmiennych.Size = new System.Drawing.Size(556, 339);
            this.tbSerwerySwiataZmiennych.TabIndex = 1;
            this.tbSerwerySwiataZmiennych.Text = "Serwery Świata Zmiennych";
            this.tbSerwerySwiataZmiennych.UseVisualStyleBackColor = true;
            // 
            // EdycjaZrodelDanych
            // 
            this.AcceptButton = this.bOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.CancelButton = this.bOK;
            this.ClientSize = new System.Drawing.Size(588, 433);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "EdycjaZrodelDanych";
            this.Text = "Edycja źródeł danych";
            this.Load += new System.EventHandler(this.EdycjaZrodelDanych_Load);
            this.panel1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tpZrodlaDanych.ResumeLayout(false);
            this.tpZrodlaFK.ResumeLayout(false);
            this.tbSerwerySwiataZmiennych.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Kontrolki.szKonfiguratorZrodlaDanych szKonfiguratorZrodlaDanych;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button bOK;
        private MireMex.Kontrolki.szKonfiguratorSerwerySwiatowZmiennych szKonfiguratorSerwerySwiatowZmiennych1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tpZrodlaDanych;
        private System.Windows.Forms.TabPage tbSerwerySwiataZmiennych;
        private System.Windows.Forms.TabPage tpZrodlaFK;
        private System.Windows.Forms.Button bProjektFK_Edytuj;
        private System.Windows.Forms.Button bProjektFK_Usun;
        private System.Windows.Forms.Button bProjektFK_Importuj;
        private System.Windows.Forms.Button bProjektFK_Dodaj;
        private Kontrolki.SmartListBox lbListaProjektowFK;
    }
}
