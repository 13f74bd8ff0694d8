namespace MireMex.Model.Struktura.Miary
{
    partial class EdytorMiarModelu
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.treeColumn1 = new Aga.Controls.Tree.TreeColumn();
            this.treeColumn2 = new Aga.Controls.Tree.TreeColumn();
            this.tvMiary = new Aga.Controls.Tree.TreeViewAdv();
            this.nodeTextBox1 = new Aga.Controls.Tree.NodeControls.NodeTextBox();
            this.nodeIcon1 = new Aga.Controls.Tree.NodeControls.NodeIcon();
            this.panel4 = new System.Windows.Forms.Panel();
            this.tbSzukaj = new MireMex.Kontrolki.SearchTextBox();
            this.bmMiaraNarastajaca_Dodaj = new MireMex.Kontrolki.szButton();
            this.bmMiaraKalkulowana_Dodaj = new MireMex.Kontrolki.szButton();
            this.bmMiara_Wlasciwosci = new MireMex.Kontrolki.szButton();
            this.bmMiara_Usun = new MireMex.Kontrolki.szButton();
            this.bmMiara_Dodaj = new MireMex.Kontrolki.szButton();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeColumn1
            // 
            this.treeColumn1.Header = "Nazwa miary";
            this.treeColumn1.SortOrder = System.Windows.Forms.SortOrder.None;
            this.treeColumn1.TooltipText = null;
            this.treeColumn1.Width = 200;
            // 
            // treeColumn2
            // 
            this.treeColumn2.Header = "Typ wartości";
            this.treeColumn2.SortOrder = System.Windows.Forms.SortOrder.None;
            this.treeColumn2.TooltipText = null;
            this.treeColumn2.Width = 100;
            // 
            // tvMiary
            // 
            this.tvMiary.AllowDrop = true;
            this.tvMiary.BackColor = System.Drawing.SystemColors.Window;
            this.tvMiary.Columns.Add(this.treeColumn1);
            this.tvMiary.Columns.Add(this.treeColumn2);
            this.tvMiary.CurrentNode = null;
            this.tvMiary.Cursor = System.Windows.Forms.Cursors.Default;
            this.tvMiary.DefaultToolTipProvider = null;
            this.tvMiary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvMiary.DragDropMarkColor = System.Drawing.Color.Black;
            this.tvMiary.LineColor = System.Drawing.SystemColors.ControlDark;
            this.tvMiary.Location = new System.Drawing.Point(0, 34);
            this.tvMiary.Model = null;
            this.tvMiary.Name = "tvMiary";
            this.tvMiary.NodeControls.Add(this.nodeTextBox1);
            this.tvMiary.NodeControls.Add(this.nodeIcon1);
            this.tvMiary.SelectedNode = null;
            this.tvMiary.Size = new System.Drawing.Size(344, 464);
            this.tvMiary.TabIndex = 57;
            this.tvMiary.Text = "treeViewAdv1";
            this.tvMiary.UseColumns = true;
            this.tvMiary.SelectionChanged += new System.EventHandler(this.UstalAktywnoscKontrolek);
            this.tvMiary.DragDrop += new System.Windows.Forms.DragEventHandler(this.tvMiary_DragDrop);
            this.tvMiary.DragOver += new System.Windows.Forms.DragEventHandler(this.tvMiary_DragOver);
            this.tvMiary.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tvMiary_KeyDown);
            this.tvMiary.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tvMiary_MouseDown);
            this.tvMiary.Resize += new System.EventHandler(this.tvMiary_Resize);
            // 
            // nodeTextBox1
            // 
            this.nodeTextBox1.DataPropertyName = "Nazwa";
            this.nodeTextBox1.IncrementalSearchEnabled = true;
            this.nodeTextBox1.LeftMargin = 3;
            this.nodeTextBox1.ParentColumn = this.treeColumn1;
            // 
            // nodeIcon1
            // 
            this.nodeIcon1.DataPropertyName = "TypWartosciIkona";
            this.nodeIcon1.LeftMargin = 1;
            this.nodeIcon1.ParentColumn = this.treeColumn2;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.tbSzukaj);
            this.panel4.Controls.Add(this.bmMiaraNarastajaca_Dodaj);
            this.panel4.Controls.Add(this.bmMiaraKalkulowana_Dodaj);
            this.panel4.Controls.Add(this.bmMiara_Wlasciwosci);
            this.panel4.Controls.Add(this.bmMiara_Usun);
            this.panel4.Controls.Add(this.bmMiara_Dodaj);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(344, 34);
            this.panel4.TabIndex = 58;
            // 
            // tbSzukaj
            // 
            this.tbSzukaj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSzukaj.BackColor = System.Drawing.Color.White;
            this.tbSzukaj.Location = new System.Drawing.Point(259, 5);
            this.tbSzukaj.Name = "tbSzukaj";
            this.tbSzukaj.Size = new System.Drawing.Size(82, 18);
            this.tbSzukaj.TabIndex = 62;
            this.tbSzukaj.OnTextChanged += new MireMex.Kontrolki.SearchTextBox.OnTextChangedDelegate(this.tbSzukaj_OnTextChanged);
            this.tbSzukaj.OnSearchNext += new MireMex.Kontrolki.SearchTextBox.OnSearchNextDelegate(this.tbSzukaj_OnSearchNext);
            // 
            // bmMiaraNarastajaca_Dodaj
            // 
            this.bmMiaraNarastajaca_Dodaj.BackColor = System.Drawing.Color.Black;
            this.bmMiaraNarastajaca_Dodaj.BackgroundImage = MireMex.Properties.Resources.miara_narastajaca_dodaj2;
            this.bmMiaraNarastajaca_Dodaj.BackgroundImageInactive = MireMex.Properties.Resources.miara_narastajaca_dodaj_niekatywny2;
            this.bmMiaraNarastajaca_Dodaj.Location = new System.Drawing.Point(130, 3);
            this.bmMiaraNarastajaca_Dodaj.MaximumSize = new System.Drawing.Size(999999, 23);
            this.bmMiaraNarastajaca_Dodaj.MinimumSize = new System.Drawing.Size(1, 23);
            this.bmMiaraNarastajaca_Dodaj.Name = "bmMiaraNarastajaca_Dodaj";
            this.bmMiaraNarastajaca_Dodaj.Size = new System.Drawing.Size(22, 23);
            this.bmMiaraNarastajaca_Dodaj.TabIndex = 44;
            this.toolTip.SetToolTip(this.bmMiaraNarastajaca_Dodaj, "miary narastające");
            this.bmMiaraNarastajaca_Dodaj.Transparent = true;
            this.bmMiaraNarastajaca_Dodaj.Click += new System.EventHandler(this.bmMiaraNarastajaca_Dodaj_Click);
            // 
            // bmMiaraKalkulowana_Dodaj
            // 
            this.bmMiaraKalkulowana_Dodaj.BackColor = System.Drawing.Color.Black;
            this.bmMiaraKalkulowana_Dodaj.BackgroundImage = MireMex.Properties.Resources.miara_kalkulowana_dodaj;
            this.bmMiaraKalkulowana_Dodaj.BackgroundImageInactive = MireMex.Properties.Resources.miara_kalkulowana_dodaj_niekatywny;
            this.bmMiaraKalkulowana_Dodaj.Location = new System.Drawing.Point(102, 3);
            this.bmMiaraKalkulowana_Dodaj.MaximumSize = new System.Drawing.Size(999999, 23);
            this.bmMiaraKalkulowana_Dodaj.MinimumSize = new System.Drawing.Size(1, 23);
            this.bmMiaraKalkulowana_Dodaj.Name = "bmMiaraKalkulowana_Dodaj";
            this.bmMiaraKalkulowana_Dodaj.Size = new System.Drawing.Size(22, 23);
            this.bmMiaraKalkulowana_Dodaj.TabIndex = 44;
            this.toolTip.SetToolTip(this.bmMiaraKalkulowana_Dodaj, "miary kalkulowane");
            this.bmMiaraKalkulowana_Dodaj.Transparent = true;
            this.bmMiaraKalkulowana_Dodaj.Click += new System.EventHandler(this.bmMiaraKalkulowana_Dodaj_Click);
            // 
            // bmMiara_Wlasciwosci
            // 
            this.bmMiara_Wlasciwosci.BackColor = System.Drawing.Color.Black;
            this.bmMiara_Wlasciwosci.BackgroundImage = MireMex.Properties.Resources.miara_wlasciwosci;
            this.bmMiara_Wlasciwosci.BackgroundImageInactive = MireMex.Properties.Resources.miara_wlasciwosci_nieaktywny;
            this.bmMiara_Wlasciwosci.Location = new System.Drawing.Point(59, 3);
            this.bmMiara_Wlasciwosci.MaximumSize = new System.Drawing.Size(999999, 23);
            this.bmMiara_Wlasciwosci.MinimumSize = new System.Drawing.Size(1, 23);
            this.bmMiara_Wlasciwosci.Name = "bmMiara_Wlasciwosci";
            this.bmMiara_Wlasciwosci.Size = new System.Drawing.Size(22, 23);
            this.bmMiara_Wlasciwosci.TabIndex = 43;
            this.toolTip.SetToolTip(this.bmMiara_Wlasciwosci, "edytuj miarę");
            this.bmMiara_Wlasciwosci.Transparent = true;
            this.bmMiara_Wlasciwosci.Click += new System.EventHandler(this.bmMiara_Wlasciwosci_Click);
            // 
            // bmMiara_Usun
            // 
            this.bmMiara_Usun.BackColor = System.Drawing.Color.Black;
            this.bmMiara_Usun.BackgroundImage = MireMex.Properties.Resources.miara_usun;
            this.bmMiara_Usun.BackgroundImageInactive = MireMex.Properties.Resources.miara_usun_nieaktywny;
            this.bmMiara_Usun.Location = new System.Drawing.Point(31, 3);
            this.bmMiara_Usun.MaximumSize = new System.Drawing.Size(999999, 23);
            this.bmMiara_Usun.MinimumSize = new System.Drawing.Size(1, 23);
            this.bmMiara_Usun.Name = "bmMiara_Usun";
            this.bmMiara_Usun.Size = new System.Drawing.Size(22, 23);
            this.bmMiara_Usun.TabIndex = 42;
            this.toolTip.SetToolTip(this.bmMiara_Usun, "usuń miarę");
            this.bmMiara_Usun.Transparent = true;
            this.bmMiara_Usun.Click += new System.EventHandler(this.bmMiara_Usun_Click);
            // 
            // bmMiara_Dodaj
            // 
            this.bmMiara_Dodaj.BackColor = System.Drawing.Color.Black;
            this.bmMiara_Dodaj.BackgroundImage = MireMex.Properties.Resources.miara_dodaj;
            this.bmMiara_Dodaj.BackgroundImageInactive = null;
            this.bmMiara_Dodaj.Location = new System.Drawing.Point(3, 3);
            this.bmMiara_Dodaj.MaximumSize = new System.Drawing.Size(999999, 23);
            this.bmMiara_Dodaj.MinimumSize = new System.Drawing.Size(1, 23);
            this.bmMiara_Dodaj.Name = "bmMiara_Dodaj";
            this.bmMiara_Dodaj.Size = new System.Drawing.Size(22, 23);
            this.bmMiara_Dodaj.TabIndex = 41;
            this.toolTip.SetToolTip(this.bmMiara_Dodaj, "dodaj miarę ");
            this.bmMiara_Dodaj.Transparent = true;
            this.bmMiara_Dodaj.Click += new System.EventHandler(this.bmMiara_Dodaj_Click);
            // 
            // toolTip
            // 
            this.toolTip.IsBalloon = true;
            this.toolTip.ShowAlways = true;
            this.toolTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.toolTip.ToolTipTitle = "Informacja";
            // 
            // EdytorMiarModelu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(230)))), ((int)(((byte)(244)))));
            this.Controls.Add(this.tvMiary);
            this.Controls.Add(this.panel4);
            this.Name = "EdytorMiarModelu";
            this.Size = new System.Drawing.Size(344, 498);
            this.panel4.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private Aga.Controls.Tree.TreeViewAdv tvMiary;
        private System.Windows.Forms.Panel panel4;
        private MireMex.Kontrolki.szButton bmMiara_Wlasciwosci;
        private MireMex.Kontrolki.szButton bmMiara_Usun;
        private MireMex.Kontrolki.szButton bmMiara_Dodaj;
        private Aga.Controls.Tree.NodeControls.NodeTextBox nodeTextBox1;
        private Aga.Controls.Tree.NodeControls.NodeIcon nodeIcon1;
        private Aga.Controls.Tree.TreeColumn treeColumn1;
        private Aga.Controls.Tree.TreeColumn treeColumn2;
        private MireMex.Kontrolki.szButton bmMiaraKalkulowana_Dodaj;
        private System.Windows.Forms.ToolTip toolTip;
        private MireMex.Kontrolki.szButton bmMiaraNarastajaca_Dodaj;
        private MireMex.Kontrolki.SearchTextBox tbSzukaj;
    }
}
