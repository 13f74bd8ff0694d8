namespace MireMex.Model.AsystentImportu
{
    partial class AsystentImportu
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.btSzukaj = new System.Windows.Forms.Button();
            this.tbSzukaj = new System.Windows.Forms.TextBox();
            this.bZamknij = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lSerwer = new System.Windows.Forms.Label();
            this.cbSerwer = new MireMex.Kontrolki.SmartComboBox();
            this.tvProjekty = new Aga.Controls.Tree.TreeViewAdv();
            this.tcKolumna = new Aga.Controls.Tree.TreeColumn();
            this.niIkona = new Aga.Controls.Tree.NodeControls.NodeIcon();
            this.ntbNazwa = new Aga.Controls.Tree.NodeControls.NodeTextBox();
            this.bUsunProjekt = new System.Windows.Forms.Button();
            this.bDodajProjekt = new System.Windows.Forms.Button();
            this.bWlasciwosciProjektu = new System.Windows.Forms.Button();
            this.bImportuj = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.btSzukaj);
            this.panel1.Controls.Add(this.tbSzukaj);
            this.panel1.Controls.Add(this.bZamknij);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 354);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(517, 49);
            this.panel1.TabIndex = 6;
            // 
            // btSzukaj
            // 
            this.btSzukaj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btSzukaj.BackgroundImage = global::MireMex.Properties.Resources.search_text_box;
            this.btSzukaj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btSzukaj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btSzukaj.Location = new System.Drawing.Point(174, 11);
            this.btSzukaj.Name = "btSzukaj";
            this.btSzukaj.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.btSzukaj.Size = new System.Drawing.Size(100, 26);
            this.btSzukaj.TabIndex = 2;
            this.btSzukaj.Text = "Szukaj";
            this.btSzukaj.UseVisualStyleBackColor = false;
            this.btSzukaj.Click += new System.EventHandler(this.btSzukaj_Click);
            // 
            // tbSzukaj
            // 
            this.tbSzukaj.Location = new System.Drawing.Point(12, 15);
            this.tbSzukaj.Name = "tbSzukaj";
            this.tbSzukaj.Size = new System.Drawing.Size(156, 20);
            this.tbSzukaj.TabIndex = 1;
            // 
            // bZamknij
            // 
            this.bZamknij.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZamknij.BackgroundImage = global::MireMex.Properties.Resources.accept;
            this.bZamknij.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bZamknij.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bZamknij.Location = new System.Drawing.Point(405, 11);
            this.bZamknij.Name = "bZamknij";
            this.bZamknij.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bZamknij.Size = new System.Drawing.Size(100, 26);
            this.bZamknij.TabIndex = 0;
            this.bZamknij.Text = "Zamknij";
            this.bZamknij.UseVisualStyleBackColor = false;
            this.bZamknij.Click += new System.EventHandler(this.bZamknij_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.lSerwer);
            this.groupBox1.Controls.Add(this.cbSerwer);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(387, 44);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            // 
            // lSerwer
            // 
            this.lSerwer.AutoSize = true;
            this.lSerwer.Location = new System.Drawing.Point(6, 17);
            this.lSerwer.Name = "lSerwer";
            this.lSerwer.Size = new System.Drawing.Size(43, 13);
            this.lSerwer.TabIndex = 2;
            this.lSerwer.Text = "Serwer:";
            // 
            // cbSerwer
            // 
            this.cbSerwer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbSerwer.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.cbSerwer.DropDownHeight = 100;
            this.cbSerwer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSerwer.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F);
            this.cbSerwer.FormattingEnabled = true;
            this.cbSerwer.IntegralHeight = false;
            this.cbSerwer.Location = new System.Drawing.Point(55, 13);
            this.cbSerwer.Name = "cbSerwer";
            this.cbSerwer.Size = new System.Drawing.Size(326, 24);
            this.cbSerwer.TabIndex = 0;
            this.cbSerwer.GetItemIcon += new MireMex.Kontrolki.SmartComboBox.OnGetItemIcon(this.cbSerwer_GetItemIcon);
            this.cbSerwer.SelectedIndexChanged += new System.EventHandler(this.cbSerwer_SelectedIndexChanged);
            // 
            // tvProjekty
            // 
            this.tvProjekty.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tvProjekty.BackColor = System.Drawing.SystemColors.Window;
            this.tvProjekty.Columns.Add(this.tcKolumna);
            this.tvProjekty.CurrentNode = null;
            this.tvProjekty.Cursor = System.Windows.Forms.Cursors.Default;
            this.tvProjekty.DefaultToolTipProvider = null;
            this.tvProjekty.DragDropMarkColor = System.Drawing.Color.Black;
            this.tvProjekty.LineColor = System.Drawing.SystemColors.ControlDark;
            this.tvProjekty.Location = new System.Drawing.Point(12, 62);
            this.tvProjekty.Model = null;
            this.tvProjekty.Name = "tvProjekty";
            this.tvProjekty.NodeControls.Add(this.niIkona);
            this.tvProjekty.NodeControls.Add(this.ntbNazwa);
            this.tvProjekty.SelectedNode = null;
            this.tvProjekty.Size = new System.Drawing.Size(387, 286);
            this.tvProjekty.TabIndex = 57;
            this.tvProjekty.Text = "treeViewAdv1";
            this.tvProjekty.UseColumns = true;
            this.tvProjekty.SelectionChanged += new System.EventHandler(this.tvProjekty_SelectionChanged);
            this.tvProjekty.Resize += new System.EventHandler(this.tvProjekty_Resize);
            // 
            // tcKolumna
            // 
            this.tcKolumna.Header = "";
            this.tcKolumna.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tcKolumna.TooltipText = null;
            this.tcKolumna.Width = 250;
            // 
            // niIkona
            // 
            this.niIkona.DataPropertyName = "Image";
            this.niIkona.LeftMargin = 1;
            this.niIkona.ParentColumn = this.tcKolumna;
            // 
            // ntbNazwa
            // 
            this.ntbNazwa.DataPropertyName = "Text";
            this.ntbNazwa.EditEnabled = false;
            this.ntbNazwa.IncrementalSearchEnabled = true;
            this.ntbNazwa.LeftMargin = 3;
            this.ntbNazwa.ParentColumn = this.tcKolumna;
            // 
            // bUsunProjekt
            // 
            this.bUsunProjekt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bUsunProjekt.BackColor = System.Drawing.SystemColors.Control;
            this.bUsunProjekt.BackgroundImage = global::MireMex.Properties.Resources.model_usun;
            this.bUsunProjekt.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bUsunProjekt.Enabled = false;
            this.bUsunProjekt.Location = new System.Drawing.Point(405, 145);
            this.bUsunProjekt.Name = "bUsunProjekt";
            this.bUsunProjekt.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bUsunProjekt.Size = new System.Drawing.Size(100, 26);
            this.bUsunProjekt.TabIndex = 59;
            this.bUsunProjekt.Text = "Usuń";
            this.bUsunProjekt.UseVisualStyleBackColor = false;
            this.bUsunProjekt.Click += new System.EventHandler(this.bUsunProjekt_Click);
            // 
            // bDodajProjekt
            // 
            this.bDodajProjekt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bDodajProjekt.BackColor = System.Drawing.SystemColors.Control;
            this.bDodajProjekt.BackgroundImage = global::MireMex.Properties.Resources.model_dodaj;
            this.bDodajProjekt.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bDodajProjekt.Enabled = false;
            this.bDodajProjekt.Location = new System.Drawing.Point(405, 113);
            this.bDodajProjekt.Name = "bDodajProjekt";
            this.bDodajProjekt.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bDodajProjekt.Size = new System.Drawing.Size(100, 26);
            this.bDodajProjekt.TabIndex = 58;
            this.bDodajProjekt.Text = "Dodaj ";
            this.bDodajProjekt.UseVisualStyleBackColor = false;
            this.bDodajProjekt.Click += new System.EventHandler(this.bDodajProjekt_Click);
            // 
            // bWlasciwosciProjektu
            // 
            this.bWlasciwosciProjektu.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bWlasciwosciProjektu.BackColor = System.Drawing.SystemColors.Control;
            this.bWlasciwosciProjektu.BackgroundImage = global::MireMex.Properties.Resources.model_edytuj;
            this.bWlasciwosciProjektu.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bWlasciwosciProjektu.Enabled = false;
            this.bWlasciwosciProjektu.Location = new System.Drawing.Point(405, 177);
            this.bWlasciwosciProjektu.Name = "bWlasciwosciProjektu";
            this.bWlasciwosciProjektu.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bWlasciwosciProjektu.Size = new System.Drawing.Size(100, 26);
            this.bWlasciwosciProjektu.TabIndex = 60;
            this.bWlasciwosciProjektu.Text = "Edytuj";
            this.bWlasciwosciProjektu.UseVisualStyleBackColor = false;
            this.bWlasciwosciProjektu.Click += new System.EventHandler(this.bWlasciwosciProjektu_Click);
            // 
            // bImportuj
            // 
            this.bImportuj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bImportuj.BackColor = System.Drawing.SystemColors.Control;
            this.bImportuj.BackgroundImage = global::MireMex.Properties.Resources.ikona_importuj;
            this.bImportuj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bImportuj.Enabled = false;
            this.bImportuj.Location = new System.Drawing.Point(405, 62);
            this.bImportuj.Name = "bImportuj";
            this.bImportuj.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bImportuj.Size = new System.Drawing.Size(100, 26);
            this.bImportuj.TabIndex = 61;
            this.bImportuj.Text = "Importuj";
            this.bImportuj.UseVisualStyleBackColor = false;
            this.bImportuj.Click += new System.EventHandler(this.bImportuj_Click);
            // 
            // AsystentImportu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(517, 403);
            this.Controls.Add(this.bImportuj);
            this.Controls.Add(this.bWlasciwosciProjektu);
            this.Controls.Add(this.bUsunProjekt);
            this.Controls.Add(this.bDodajProjekt);
            this.Controls.Add(this.tvProjekty);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.panel1);
            this.Name = "AsystentImportu";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Asystent importu";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button bZamknij;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lSerwer;
        private MireMex.Kontrolki.SmartComboBox cbSerwer;
        private Aga.Controls.Tree.TreeViewAdv tvProjekty;
        private System.Windows.Forms.Button bUsunProjekt;
        private System.Windows.Forms.Button bDodajProjekt;
        private System.Windows.Forms.Button bWlasciwosciProjektu;
        private Aga.Controls.Tree.TreeColumn tcKolumna;
        private Aga.Controls.Tree.NodeControls.NodeIcon niIkona;
        private Aga.Controls.Tree.NodeControls.NodeTextBox ntbNazwa;
        private System.Windows.Forms.Button bImportuj;
        private System.Windows.Forms.Button btSzukaj;
        private System.Windows.Forms.TextBox tbSzukaj;
    }
}
