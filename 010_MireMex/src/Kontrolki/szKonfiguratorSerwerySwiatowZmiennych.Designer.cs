namespace MireMex.Kontrolki
{
    partial class szKonfiguratorSerwerySwiatowZmiennych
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.tvSerweryDanych = new Aga.Controls.Tree.TreeViewAdv();
            this.nodeIconDomyslny = new Aga.Controls.Tree.NodeControls.NodeIcon();
            this.nodeIconIkona = new Aga.Controls.Tree.NodeControls.NodeIcon();
            this.nodeTextBoxText = new Aga.Controls.Tree.NodeControls.NodeTextBox();
            this.bEdytuj = new System.Windows.Forms.Button();
            this.bUsun = new System.Windows.Forms.Button();
            this.bTestuj = new System.Windows.Forms.Button();
            this.bDodaj = new System.Windows.Forms.Button();
            this.bDomyslny = new System.Windows.Forms.Button();
            this.bUtworz = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // tvSerweryDanych
            // 
            this.tvSerweryDanych.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tvSerweryDanych.BackColor = System.Drawing.SystemColors.Window;
            this.tvSerweryDanych.CurrentNode = null;
            this.tvSerweryDanych.Cursor = System.Windows.Forms.Cursors.Default;
            this.tvSerweryDanych.DefaultToolTipProvider = null;
            this.tvSerweryDanych.DragDropMarkColor = System.Drawing.Color.Black;
            this.tvSerweryDanych.LineColor = System.Drawing.SystemColors.ControlDark;
            this.tvSerweryDanych.Location = new System.Drawing.Point(0, 0);
            this.tvSerweryDanych.Model = null;
            this.tvSerweryDanych.Name = "tvSerweryDanych";
            this.tvSerweryDanych.NodeControls.Add(this.nodeIconDomyslny);
            this.tvSerweryDanych.NodeControls.Add(this.nodeIconIkona);
            this.tvSerweryDanych.NodeControls.Add(this.nodeTextBoxText);
            this.tvSerweryDanych.RowHeight = 18;
            this.tvSerweryDanych.SelectedNode = null;
            this.tvSerweryDanych.Size = new System.Drawing.Size(292, 280);
            this.tvSerweryDanych.TabIndex = 0;
            this.tvSerweryDanych.Text = "treeViewAdv1";
            this.tvSerweryDanych.SelectionChanged += new System.EventHandler(this.UstalAktywnoscKontrolek);
            this.tvSerweryDanych.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tvSerweryDanych_KeyDown);
            // 
            // nodeIconDomyslny
            // 
            this.nodeIconDomyslny.DataPropertyName = "Domyslne";
            this.nodeIconDomyslny.LeftMargin = 1;
            this.nodeIconDomyslny.ParentColumn = null;
            // 
            // nodeIconIkona
            // 
            this.nodeIconIkona.DataPropertyName = "Ikona";
            this.nodeIconIkona.LeftMargin = 1;
            this.nodeIconIkona.ParentColumn = null;
            // 
            // nodeTextBoxText
            // 
            this.nodeTextBoxText.DataPropertyName = "Text";
            this.nodeTextBoxText.EditEnabled = false;
            this.nodeTextBoxText.IncrementalSearchEnabled = true;
            this.nodeTextBoxText.LeftMargin = 3;
            this.nodeTextBoxText.ParentColumn = null;
            // 
            // bEdytuj
            // 
            this.bEdytuj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bEdytuj.BackgroundImage = global::MireMex.Properties.Resources.serwer_edytuj;
            this.bEdytuj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bEdytuj.Enabled = false;
            this.bEdytuj.Location = new System.Drawing.Point(298, 67);
            this.bEdytuj.Name = "bEdytuj";
            this.bEdytuj.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bEdytuj.Size = new System.Drawing.Size(120, 26);
            this.bEdytuj.TabIndex = 2;
            this.bEdytuj.Text = "Edytuj";
            this.bEdytuj.UseVisualStyleBackColor = true;
            this.bEdytuj.Click += new System.EventHandler(this.bEdytuj_Click);
            // 
            // bUsun
            // 
            this.bUsun.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bUsun.BackgroundImage = global::MireMex.Properties.Resources.serwer_usun;
            this.bUsun.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bUsun.Enabled = false;
            this.bUsun.Location = new System.Drawing.Point(298, 99);
            this.bUsun.Name = "bUsun";
            this.bUsun.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bUsun.Size = new System.Drawing.Size(120, 26);
            this.bUsun.TabIndex = 3;
            this.bUsun.Text = "Usuń";
            this.bUsun.UseVisualStyleBackColor = true;
            this.bUsun.Click += new System.EventHandler(this.bUsun_Click);
            // 
            // bTestuj
            // 
            this.bTestuj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bTestuj.BackgroundImage = global::MireMex.Properties.Resources.serwer_testuj;
            this.bTestuj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bTestuj.Enabled = false;
            this.bTestuj.Location = new System.Drawing.Point(298, 131);
            this.bTestuj.Name = "bTestuj";
            this.bTestuj.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bTestuj.Size = new System.Drawing.Size(120, 26);
            this.bTestuj.TabIndex = 4;
            this.bTestuj.Text = "Testuj";
            this.bTestuj.UseVisualStyleBackColor = true;
            this.bTestuj.Click += new System.EventHandler(this.bTestuj_Click);
            // 
            // bDodaj
            // 
            this.bDodaj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bDodaj.BackgroundImage = global::MireMex.Properties.Resources.serwer;
            this.bDodaj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bDodaj.Location = new System.Drawing.Point(298, 35);
            this.bDodaj.Name = "bDodaj";
            this.bDodaj.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bDodaj.Size = new System.Drawing.Size(120, 26);
            this.bDodaj.TabIndex = 1;
            this.bDodaj.Text = "Dodaj";
            this.bDodaj.UseVisualStyleBackColor = true;
            this.bDodaj.Click += new System.EventHandler(this.bDodaj_Click);
            // 
            // bDomyslny
            // 
            this.bDomyslny.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bDomyslny.BackgroundImage = global::MireMex.Properties.Resources.accept;
            this.bDomyslny.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bDomyslny.Enabled = false;
            this.bDomyslny.Location = new System.Drawing.Point(298, 163);
            this.bDomyslny.Name = "bDomyslny";
            this.bDomyslny.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bDomyslny.Size = new System.Drawing.Size(120, 26);
            this.bDomyslny.TabIndex = 5;
            this.bDomyslny.Text = "Domyślny";
            this.bDomyslny.UseVisualStyleBackColor = true;
            this.bDomyslny.Click += new System.EventHandler(this.bDomyslny_Click);
            // 
            // bUtworz
            // 
            this.bUtworz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bUtworz.BackgroundImage = global::MireMex.Properties.Resources.serwer_dodaj;
            this.bUtworz.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bUtworz.Location = new System.Drawing.Point(298, 3);
            this.bUtworz.Name = "bUtworz";
            this.bUtworz.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bUtworz.Size = new System.Drawing.Size(120, 26);
            this.bUtworz.TabIndex = 6;
            this.bUtworz.Text = "Utwórz";
            this.bUtworz.UseVisualStyleBackColor = true;
            this.bUtworz.Click += new System.EventHandler(this.bUtworz_Click);
            // 
            // szKonfiguratorSerwerySwiatowZmiennych
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.bUtworz);
            this.Controls.Add(this.bDomyslny);
            this.Controls.Add(this.bEdytuj);
            this.Controls.Add(this.bUsun);
            this.Controls.Add(this.tvSerweryDanych);
            this.Controls.Add(this.bDodaj);
            this.Controls.Add(this.bTestuj);
            this.Name = "szKonfiguratorSerwerySwiatowZmiennych";
            this.Size = new System.Drawing.Size(421, 280);
            this.ResumeLayout(false);

        }

        #endregion

        private Aga.Controls.Tree.TreeViewAdv tvSerweryDanych;
        private System.Windows.Forms.Button bEdytuj;
        private System.Windows.Forms.Button bUsun;
        private System.Windows.Forms.Button bTestuj;
        private System.Windows.Forms.Button bDodaj;
        private Aga.Controls.Tree.NodeControls.NodeIcon nodeIconIkona;
        private Aga.Controls.Tree.NodeControls.NodeTextBox nodeTextBoxText;
        private Aga.Controls.Tree.NodeControls.NodeIcon nodeIconDomyslny;
        private System.Windows.Forms.Button bDomyslny;
        private System.Windows.Forms.Button bUtworz;
    }
}
