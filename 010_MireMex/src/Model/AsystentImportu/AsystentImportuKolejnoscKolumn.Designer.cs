namespace MireMex.Model.AsystentImportu
{
    partial class AsystentImportuKolejnoscKolumn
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AsystentImportuKolejnoscKolumn));
            this.lNaglowekListy = new System.Windows.Forms.Label();
            this.tvListaKolumn = new Aga.Controls.Tree.TreeViewAdv();
            this.treeColumn1 = new Aga.Controls.Tree.TreeColumn();
            this.treeColumn2 = new Aga.Controls.Tree.TreeColumn();
            this.nodeIcon1 = new Aga.Controls.Tree.NodeControls.NodeIcon();
            this.nodeTextBox1 = new Aga.Controls.Tree.NodeControls.NodeTextBox();
            this.nodeIcon2 = new Aga.Controls.Tree.NodeControls.NodeIcon();
            this.panel1 = new System.Windows.Forms.Panel();
            this.bAnuluj = new System.Windows.Forms.Button();
            this.bZakoncz = new System.Windows.Forms.Button();
            this.bPrzesunWGore = new System.Windows.Forms.Button();
            this.bPrzesunWDol = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lNaglowekListy
            // 
            this.lNaglowekListy.AutoSize = true;
            this.lNaglowekListy.Location = new System.Drawing.Point(12, 9);
            this.lNaglowekListy.Name = "lNaglowekListy";
            this.lNaglowekListy.Size = new System.Drawing.Size(144, 13);
            this.lNaglowekListy.TabIndex = 0;
            this.lNaglowekListy.Text = "Kolejność kolumn w arkuszu:";
            // 
            // tvListaKolumn
            // 
            this.tvListaKolumn.AllowDrop = true;
            this.tvListaKolumn.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tvListaKolumn.BackColor = System.Drawing.SystemColors.Window;
            this.tvListaKolumn.Columns.Add(this.treeColumn1);
            this.tvListaKolumn.Columns.Add(this.treeColumn2);
            this.tvListaKolumn.CurrentNode = null;
            this.tvListaKolumn.DefaultToolTipProvider = null;
            this.tvListaKolumn.DragDropMarkColor = System.Drawing.Color.Black;
            this.tvListaKolumn.FullRowSelect = true;
            this.tvListaKolumn.LineColor = System.Drawing.SystemColors.ControlDark;
            this.tvListaKolumn.Location = new System.Drawing.Point(12, 25);
            this.tvListaKolumn.Model = null;
            this.tvListaKolumn.Name = "tvListaKolumn";
            this.tvListaKolumn.NodeControls.Add(this.nodeIcon1);
            this.tvListaKolumn.NodeControls.Add(this.nodeTextBox1);
            this.tvListaKolumn.NodeControls.Add(this.nodeIcon2);
            this.tvListaKolumn.SelectedNode = null;
            this.tvListaKolumn.Size = new System.Drawing.Size(357, 282);
            this.tvListaKolumn.TabIndex = 1;
            this.tvListaKolumn.Text = "tvListaKolumn";
            this.tvListaKolumn.UseColumns = true;
            this.tvListaKolumn.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.tvListaKolumn_ItemDrag);
            this.tvListaKolumn.SelectionChanged += new System.EventHandler(this.tvListaKolumn_SelectionChanged);
            this.tvListaKolumn.DragDrop += new System.Windows.Forms.DragEventHandler(this.tvListaKolumn_DragDrop);
            this.tvListaKolumn.DragOver += new System.Windows.Forms.DragEventHandler(this.tvListaKolumn_DragOver);
            this.tvListaKolumn.Resize += new System.EventHandler(this.tvListaKolumn_Resize);
            // 
            // treeColumn1
            // 
            this.treeColumn1.Header = "";
            this.treeColumn1.SortOrder = System.Windows.Forms.SortOrder.None;
            this.treeColumn1.TooltipText = null;
            this.treeColumn1.Width = 200;
            // 
            // treeColumn2
            // 
            this.treeColumn2.Header = "";
            this.treeColumn2.MaxColumnWidth = 20;
            this.treeColumn2.MinColumnWidth = 20;
            this.treeColumn2.SortOrder = System.Windows.Forms.SortOrder.None;
            this.treeColumn2.TooltipText = null;
            this.treeColumn2.Width = 20;
            // 
            // nodeIcon1
            // 
            this.nodeIcon1.DataPropertyName = "IkonaTypu";
            this.nodeIcon1.LeftMargin = 1;
            this.nodeIcon1.ParentColumn = this.treeColumn1;
            // 
            // nodeTextBox1
            // 
            this.nodeTextBox1.DataPropertyName = "Nazwa";
            this.nodeTextBox1.EditEnabled = false;
            this.nodeTextBox1.IncrementalSearchEnabled = true;
            this.nodeTextBox1.LeftMargin = 3;
            this.nodeTextBox1.ParentColumn = this.treeColumn1;
            // 
            // nodeIcon2
            // 
            this.nodeIcon2.DataPropertyName = "IkonaTypuWartosci";
            this.nodeIcon2.LeftMargin = 1;
            this.nodeIcon2.ParentColumn = this.treeColumn2;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.bAnuluj);
            this.panel1.Controls.Add(this.bZakoncz);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 313);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(437, 50);
            this.panel1.TabIndex = 5;
            // 
            // bAnuluj
            // 
            this.bAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bAnuluj.BackgroundImage = global::MireMex.Properties.Resources.cancel;
            this.bAnuluj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bAnuluj.Location = new System.Drawing.Point(325, 12);
            this.bAnuluj.Name = "bAnuluj";
            this.bAnuluj.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bAnuluj.Size = new System.Drawing.Size(100, 26);
            this.bAnuluj.TabIndex = 0;
            this.bAnuluj.Text = "Anuluj";
            this.bAnuluj.UseVisualStyleBackColor = true;
            this.bAnuluj.Click += new System.EventHandler(this.bAnuluj_Click);
            // 
            // bZakoncz
            // 
            this.bZakoncz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZakoncz.BackgroundImage = global::MireMex.Properties.Resources.accept;
            this.bZakoncz.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bZakoncz.Location = new System.Drawing.Point(219, 12);
            this.bZakoncz.Name = "bZakoncz";
            this.bZakoncz.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bZakoncz.Size = new System.Drawing.Size(100, 26);
            this.bZakoncz.TabIndex = 1;
            this.bZakoncz.Text = "Zakończ";
            this.bZakoncz.UseVisualStyleBackColor = true;
            this.bZakoncz.Click += new System.EventHandler(this.bZakoncz_Click);
            // 
            // bPrzesunWGore
            // 
            this.bPrzesunWGore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bPrzesunWGore.BackgroundImage = global::MireMex.Properties.Resources.arrow_top;
            this.bPrzesunWGore.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.bPrzesunWGore.Location = new System.Drawing.Point(375, 25);
            this.bPrzesunWGore.Name = "bPrzesunWGore";
            this.bPrzesunWGore.Size = new System.Drawing.Size(50, 40);
            this.bPrzesunWGore.TabIndex = 6;
            this.bPrzesunWGore.UseVisualStyleBackColor = true;
            this.bPrzesunWGore.Click += new System.EventHandler(this.bPrzesunWGore_Click);
            // 
            // bPrzesunWDol
            // 
            this.bPrzesunWDol.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bPrzesunWDol.BackgroundImage = global::MireMex.Properties.Resources.arrow_bottom;
            this.bPrzesunWDol.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.bPrzesunWDol.Location = new System.Drawing.Point(375, 71);
            this.bPrzesunWDol.Name = "bPrzesunWDol";
            this.bPrzesunWDol.Size = new System.Drawing.Size(50, 40);
            this.bPrzesunWDol.TabIndex = 7;
            this.bPrzesunWDol.UseVisualStyleBackColor = true;
            this.bPrzesunWDol.Click += new System.EventHandler(this.bPrzesunWDol_Click);
            // 
            // AsystentImportuKolejnoscKolumn
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(437, 363);
            this.Controls.Add(this.bPrzesunWDol);
            this.Controls.Add(this.bPrzesunWGore);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.tvListaKolumn);
            this.Controls.Add(this.lNaglowekListy);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "AsystentImportuKolejnoscKolumn";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Kolejność kolumn";
            this.TopMost = true;
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lNaglowekListy;
        private Aga.Controls.Tree.TreeViewAdv tvListaKolumn;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button bAnuluj;
        private System.Windows.Forms.Button bZakoncz;
        private System.Windows.Forms.Button bPrzesunWGore;
        private System.Windows.Forms.Button bPrzesunWDol;
        private Aga.Controls.Tree.TreeColumn treeColumn1;
        private Aga.Controls.Tree.TreeColumn treeColumn2;
        private Aga.Controls.Tree.NodeControls.NodeIcon nodeIcon1;
        private Aga.Controls.Tree.NodeControls.NodeTextBox nodeTextBox1;
        private Aga.Controls.Tree.NodeControls.NodeIcon nodeIcon2;
    }
}
