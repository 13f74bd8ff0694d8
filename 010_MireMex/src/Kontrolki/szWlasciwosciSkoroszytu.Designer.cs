namespace MireMex.Kontrolki
{
	partial class szWlasciwosciSkoroszytu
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
			this.tvKonfiguracja = new Aga.Controls.Tree.TreeViewAdv();
			this.nodeIconDomyslne = new Aga.Controls.Tree.NodeControls.NodeIcon();
			this.nodeIconIkona = new Aga.Controls.Tree.NodeControls.NodeIcon();
			this.nodeTextBoxText = new Aga.Controls.Tree.NodeControls.NodeTextBox();
			this.bUsun = new System.Windows.Forms.Button();
			this.bKolejnoscPrzeliczaniaArkuszy_WGore = new System.Windows.Forms.Button();
			this.bKolejnoscPrzeliczaniaArkuszy_WDol = new System.Windows.Forms.Button();
			this.bDomyślne = new System.Windows.Forms.Button();
			this.bPodglad = new System.Windows.Forms.Button();
			this.bTestuj = new System.Windows.Forms.Button();
			this.tcTabs = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.tvDaneArkusza = new System.Windows.Forms.TreeView();
			this.button1 = new System.Windows.Forms.Button();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.tbCzystyXML = new System.Windows.Forms.TextBox();
			this.button2 = new System.Windows.Forms.Button();
			this.tcTabs.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.SuspendLayout();
			// 
			// tvKonfiguracja
			// 
			this.tvKonfiguracja.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tvKonfiguracja.BackColor = System.Drawing.SystemColors.Window;
			this.tvKonfiguracja.CurrentNode = null;
			this.tvKonfiguracja.Cursor = System.Windows.Forms.Cursors.Default;
			this.tvKonfiguracja.DefaultToolTipProvider = null;
			this.tvKonfiguracja.DragDropMarkColor = System.Drawing.Color.Black;
			this.tvKonfiguracja.LineColor = System.Drawing.SystemColors.ControlDark;
			this.tvKonfiguracja.Location = new System.Drawing.Point(6, 6);
			this.tvKonfiguracja.Model = null;
			this.tvKonfiguracja.Name = "tvKonfiguracja";
			this.tvKonfiguracja.NodeControls.Add(this.nodeIconDomyslne);
			this.tvKonfiguracja.NodeControls.Add(this.nodeIconIkona);
			this.tvKonfiguracja.NodeControls.Add(this.nodeTextBoxText);
			this.tvKonfiguracja.RowHeight = 18;
			this.tvKonfiguracja.SelectedNode = null;
			this.tvKonfiguracja.Size = new System.Drawing.Size(536, 508);
			this.tvKonfiguracja.TabIndex = 0;
			this.tvKonfiguracja.Text = "treeViewAdv1";
			this.tvKonfiguracja.NodeMouseClick += new System.EventHandler<Aga.Controls.Tree.TreeNodeAdvMouseEventArgs>(this.tvKonfiguracja_NodeMouseClick);
			this.tvKonfiguracja.SelectionChanged += new System.EventHandler(this.tvKonfiguracja_SelectionChanged);
			this.tvKonfiguracja.Expanding += new System.EventHandler<Aga.Controls.Tree.TreeViewAdvEventArgs>(this.tvKonfiguracja_Expanding);
			this.tvKonfiguracja.Expanded += new System.EventHandler<Aga.Controls.Tree.TreeViewAdvEventArgs>(this.tvKonfiguracja_Expanded);
			// 
			// nodeIconDomyslne
			// 
			this.nodeIconDomyslne.DataPropertyName = "Domyslne";
			this.nodeIconDomyslne.LeftMargin = 1;
			this.nodeIconDomyslne.ParentColumn = null;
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
			// bUsun
			// 
			this.bUsun.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.bUsun.BackgroundImage = global::MireMex.Properties.Resources.cancel;
			this.bUsun.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.bUsun.Enabled = false;
			this.bUsun.Location = new System.Drawing.Point(548, 6);
			this.bUsun.Name = "bUsun";
			this.bUsun.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
			this.bUsun.Size = new System.Drawing.Size(100, 26);
			this.bUsun.TabIndex = 1;
			this.bUsun.Text = "Usuń";
			this.bUsun.UseVisualStyleBackColor = true;
			this.bUsun.Click += new System.EventHandler(this.bUsun_Click);
			// 
			// bKolejnoscPrzeliczaniaArkuszy_WGore
			// 
			this.bKolejnoscPrzeliczaniaArkuszy_WGore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.bKolejnoscPrzeliczaniaArkuszy_WGore.BackgroundImage = global::MireMex.Properties.Resources.arrow_top;
			this.bKolejnoscPrzeliczaniaArkuszy_WGore.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.bKolejnoscPrzeliczaniaArkuszy_WGore.Location = new System.Drawing.Point(548, 38);
			this.bKolejnoscPrzeliczaniaArkuszy_WGore.Name = "bKolejnoscPrzeliczaniaArkuszy_WGore";
			this.bKolejnoscPrzeliczaniaArkuszy_WGore.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
			this.bKolejnoscPrzeliczaniaArkuszy_WGore.Size = new System.Drawing.Size(100, 26);
			this.bKolejnoscPrzeliczaniaArkuszy_WGore.TabIndex = 2;
			this.bKolejnoscPrzeliczaniaArkuszy_WGore.Text = "W górę";
			this.bKolejnoscPrzeliczaniaArkuszy_WGore.UseVisualStyleBackColor = true;
			this.bKolejnoscPrzeliczaniaArkuszy_WGore.Visible = false;
			this.bKolejnoscPrzeliczaniaArkuszy_WGore.Click += new System.EventHandler(this.bKolejnoscPrzeliczaniaArkuszy_WGore_Click);
			// 
			// bKolejnoscPrzeliczaniaArkuszy_WDol
			// 
			this.bKolejnoscPrzeliczaniaArkuszy_WDol.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.bKolejnoscPrzeliczaniaArkuszy_WDol.BackgroundImage = global::MireMex.Properties.Resources.arrow_bottom;
			this.bKolejnoscPrzeliczaniaArkuszy_WDol.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.bKolejnoscPrzeliczaniaArkuszy_WDol.Location = new System.Drawing.Point(548, 70);
			this.bKolejnoscPrzeliczaniaArkuszy_WDol.Name = "bKolejnoscPrzeliczaniaArkuszy_WDol";
			this.bKolejnoscPrzeliczaniaArkuszy_WDol.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
			this.bKolejnoscPrzeliczaniaArkuszy_WDol.Size = new System.Drawing.Size(100, 26);
			this.bKolejnoscPrzeliczaniaArkuszy_WDol.TabIndex = 3;
			this.bKolejnoscPrzeliczaniaArkuszy_WDol.Text = "W dół";
			this.bKolejnoscPrzeliczaniaArkuszy_WDol.UseVisualStyleBackColor = true;
			this.bKolejnoscPrzeliczaniaArkuszy_WDol.Visible = false;
			this.bKolejnoscPrzeliczaniaArkuszy_WDol.Click += new System.EventHandler(this.bKolejnoscPrzeliczaniaArkuszy_WDol_Click);
			// 
			// bDomyślne
			// 
			this.bDomyślne.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.bDomyślne.BackgroundImage = global::MireMex.Properties.Resources._checked;
			this.bDomyślne.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.bDomyślne.Location = new System.Drawing.Point(548, 38);
			this.bDomyślne.Name = "bDomyślne";
			this.bDomyślne.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
			this.bDomyślne.Size = new System.Drawing.Size(100, 26);
			this.bDomyślne.TabIndex = 4;
			this.bDomyślne.Text = "Domyślne";
			this.bDomyślne.UseVisualStyleBackColor = true;
			this.bDomyślne.Visible = false;
			this.bDomyślne.Click += new System.EventHandler(this.bDomyślne_Click);
			// 
			// bPodglad
			// 
			this.bPodglad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.bPodglad.BackgroundImage = global::MireMex.Properties.Resources.edytuj;
			this.bPodglad.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.bPodglad.Location = new System.Drawing.Point(548, 70);
			this.bPodglad.Name = "bPodglad";
			this.bPodglad.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
			this.bPodglad.Size = new System.Drawing.Size(100, 26);
			this.bPodglad.TabIndex = 5;
			this.bPodglad.Text = "Podgląd";
			this.bPodglad.UseVisualStyleBackColor = true;
			this.bPodglad.Visible = false;
			this.bPodglad.Click += new System.EventHandler(this.bPodglad_Click);
			// 
			// bTestuj
			// 
			this.bTestuj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.bTestuj.BackgroundImage = global::MireMex.Properties.Resources.accept;
			this.bTestuj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.bTestuj.Location = new System.Drawing.Point(548, 102);
			this.bTestuj.Name = "bTestuj";
			this.bTestuj.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
			this.bTestuj.Size = new System.Drawing.Size(100, 26);
			this.bTestuj.TabIndex = 6;
			this.bTestuj.Text = "Testuj";
			this.bTestuj.UseVisualStyleBackColor = true;
			this.bTestuj.Visible = false;
			this.bTestuj.Click += new System.EventHandler(this.bTestuj_Click);
			// 
			// tcTabs
			// 
			this.tcTabs.Controls.Add(this.tabPage1);
			this.tcTabs.Controls.Add(this.tabPage2);
			this.tcTabs.Controls.Add(this.tabPage3);
			this.tcTabs.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tcTabs.Location = new System.Drawing.Point(0, 0);
			this.tcTabs.Name = "tcTabs";
			this.tcTabs.SelectedIndex = 0;
			this.tcTabs.Size = new System.Drawing.Size(662, 555);
			this.tcTabs.TabIndex = 7;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.tvKonfiguracja);
			this.tabPage1.Controls.Add(this.bTestuj);
			this.tabPage1.Controls.Add(this.bUsun);
			this.tabPage1.Controls.Add(this.bPodglad);
			this.tabPage1.Controls.Add(this.bKolejnoscPrzeliczaniaArkuszy_WDol);
			this.tabPage1.Controls.Add(this.bKolejnoscPrzeliczaniaArkuszy_WGore);
			this.tabPage1.Controls.Add(this.bDomyślne);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(654, 529);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Zawartość";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.tvDaneArkusza);
			this.tabPage2.Controls.Add(this.button1);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage2.Size = new System.Drawing.Size(654, 529);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "Drzewo XML";
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// tvDaneArkusza
			// 
			this.tvDaneArkusza.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tvDaneArkusza.LabelEdit = true;
			this.tvDaneArkusza.Location = new System.Drawing.Point(6, 6);
			this.tvDaneArkusza.Name = "tvDaneArkusza";
			this.tvDaneArkusza.Size = new System.Drawing.Size(642, 485);
			this.tvDaneArkusza.TabIndex = 4;
			this.tvDaneArkusza.DoubleClick += new System.EventHandler(this.tvDaneArkusza_DoubleClick);
			this.tvDaneArkusza.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tvDaneArkusza_KeyDown);
			// 
			// button1
			// 
			this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button1.BackgroundImage = global::MireMex.Properties.Resources.accept;
			this.button1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button1.Location = new System.Drawing.Point(548, 497);
			this.button1.Name = "button1";
			this.button1.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
			this.button1.Size = new System.Drawing.Size(100, 26);
			this.button1.TabIndex = 3;
			this.button1.Text = "Zapisz";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.tbCzystyXML);
			this.tabPage3.Controls.Add(this.button2);
			this.tabPage3.Location = new System.Drawing.Point(4, 22);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage3.Size = new System.Drawing.Size(654, 529);
			this.tabPage3.TabIndex = 2;
			this.tabPage3.Text = "Czysty XML";
			this.tabPage3.UseVisualStyleBackColor = true;
			// 
			// tbCzystyXML
			// 
			this.tbCzystyXML.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tbCzystyXML.Location = new System.Drawing.Point(6, 6);
			this.tbCzystyXML.Multiline = true;
			this.tbCzystyXML.Name = "tbCzystyXML";
			this.tbCzystyXML.Size = new System.Drawing.Size(642, 485);
			this.tbCzystyXML.TabIndex = 6;
			// 
			// button2
			// 
			this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button2.BackgroundImage = global::MireMex.Properties.Resources.accept;
			this.button2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.button2.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button2.Location = new System.Drawing.Point(548, 497);
			this.button2.Name = "button2";
			this.button2.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
			this.button2.Size = new System.Drawing.Size(100, 26);
			this.button2.TabIndex = 5;
			this.button2.Text = "Zapisz";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// szWlasciwosciSkoroszytu
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tcTabs);
			this.Name = "szWlasciwosciSkoroszytu";
			this.Size = new System.Drawing.Size(662, 555);
			this.tcTabs.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.tabPage3.ResumeLayout(false);
			this.tabPage3.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		private Aga.Controls.Tree.TreeViewAdv tvKonfiguracja;
		private System.Windows.Forms.Button bUsun;
		private Aga.Controls.Tree.NodeControls.NodeIcon nodeIconIkona;
		private Aga.Controls.Tree.NodeControls.NodeTextBox nodeTextBoxText;
		private System.Windows.Forms.Button bKolejnoscPrzeliczaniaArkuszy_WGore;
		private System.Windows.Forms.Button bKolejnoscPrzeliczaniaArkuszy_WDol;
		private Aga.Controls.Tree.NodeControls.NodeIcon nodeIconDomyslne;
		private System.Windows.Forms.Button bDomyślne;
		private System.Windows.Forms.Button bPodglad;
		private System.Windows.Forms.Button bTestuj;
		private System.Windows.Forms.TabControl tcTabs;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TreeView tvDaneArkusza;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.TextBox tbCzystyXML;
		private System.Windows.Forms.TabPage tabPage2;
	}
}
