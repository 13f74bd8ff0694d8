namespace MireMex.Model.Struktura.Wymiary
{
	partial class EdytorWymiarowModelu
	{
		/// <summary> 
		/// Wymagana zmienna projektanta.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Zwalnia wszystkie używane zasoby.
		/// </summary>
		/// <param name="disposing">prawda, jeżeli zarządzane zasoby powinny zostać zwolnione; Fałsz w przeciwnym wypadku.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Kod generowany przez Projektanta składników

		/// <summary> 
		/// Metoda wymagana do obsługi projektanta — nie należy modyfikować 
		/// jej zawartości w edytorze kodu.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tbSzukaj = new MireMex.Kontrolki.SearchTextBox();
            this.pIkonyEdycjiObiektow = new System.Windows.Forms.Panel();
            this.bwDrzewo_ObiektWymiaru_Usun = new MireMex.Kontrolki.szButton();
            this.bwDrzewo_ObiektWymiaru_Importuj = new MireMex.Kontrolki.szButton();
            this.bwDrzewo_ObiektWymiaru_Dodaj = new MireMex.Kontrolki.szButton();
            this.bwDrzewoBezObiektow = new MireMex.Kontrolki.szButton();
            this.bwDrzewoZObiektami = new MireMex.Kontrolki.szButton();
            this.pIkonyEdycjiAtrybutow = new System.Windows.Forms.Panel();
            this.bwDrzewo_DodajWymiarCzasu = new MireMex.Kontrolki.szButton();
            this.bwDrzewo_DodajGlowny = new MireMex.Kontrolki.szButton();
            this.bwDrzewo_DodajPodrzedny = new MireMex.Kontrolki.szButton();
            this.bwDrzewo_Wlasciwosci = new MireMex.Kontrolki.szButton();
            this.bwDrzewo_Usun = new MireMex.Kontrolki.szButton();
            this.nodeMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.itemCzyscPowiazaneDane = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.tvWymiary = new Aga.Controls.Tree.TreeViewAdv();
            this.treeColumn1 = new Aga.Controls.Tree.TreeColumn();
            this.treeColumn2 = new Aga.Controls.Tree.TreeColumn();
            this.nodeIcon1 = new Aga.Controls.Tree.NodeControls.NodeIcon();
            this.nodeTextBox1 = new Aga.Controls.Tree.NodeControls.NodeTextBox();
            this.nodeIcon2 = new Aga.Controls.Tree.NodeControls.NodeIcon();
            this.panel2.SuspendLayout();
            this.pIkonyEdycjiObiektow.SuspendLayout();
            this.pIkonyEdycjiAtrybutow.SuspendLayout();
            this.nodeMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(230)))), ((int)(((byte)(244)))));
            this.panel2.Controls.Add(this.tbSzukaj);
            this.panel2.Controls.Add(this.pIkonyEdycjiObiektow);
            this.panel2.Controls.Add(this.bwDrzewoBezObiektow);
            this.panel2.Controls.Add(this.bwDrzewoZObiektami);
            this.panel2.Controls.Add(this.pIkonyEdycjiAtrybutow);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(393, 34);
            this.panel2.TabIndex = 55;
            // 
            // tbSzukaj
            // 
            this.tbSzukaj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSzukaj.BackColor = System.Drawing.Color.White;
            this.tbSzukaj.Location = new System.Drawing.Point(308, 5);
            this.tbSzukaj.Name = "tbSzukaj";
            this.tbSzukaj.Size = new System.Drawing.Size(82, 18);
            this.tbSzukaj.TabIndex = 62;
            this.tbSzukaj.OnTextChanged += new MireMex.Kontrolki.SearchTextBox.OnTextChangedDelegate(this.tbSzukaj_OnTextChanged);
            this.tbSzukaj.OnSearchNext += new MireMex.Kontrolki.SearchTextBox.OnSearchNextDelegate(this.tbSzukaj_OnSearchNext);
            // 
            // pIkonyEdycjiObiektow
            // 
            this.pIkonyEdycjiObiektow.Controls.Add(this.bwDrzewo_ObiektWymiaru_Usun);
            this.pIkonyEdycjiObiektow.Controls.Add(this.bwDrzewo_ObiektWymiaru_Importuj);
            this.pIkonyEdycjiObiektow.Controls.Add(this.bwDrzewo_ObiektWymiaru_Dodaj);
            this.pIkonyEdycjiObiektow.Location = new System.Drawing.Point(147, 0);
            this.pIkonyEdycjiObiektow.Name = "pIkonyEdycjiObiektow";
            this.pIkonyEdycjiObiektow.Size = new System.Drawing.Size(99, 34);
            this.pIkonyEdycjiObiektow.TabIndex = 56;
            // 
            // bwDrzewo_ObiektWymiaru_Usun
            // 
            this.bwDrzewo_ObiektWymiaru_Usun.BackColor = System.Drawing.Color.Black;
            this.bwDrzewo_ObiektWymiaru_Usun.BackgroundImage = global::MireMex.Properties.Resources.obiekt_wymiaru_usun;
            this.bwDrzewo_ObiektWymiaru_Usun.BackgroundImageInactive = global::MireMex.Properties.Resources.obiekt_wymiaru_usun_nieaktywny;
            this.bwDrzewo_ObiektWymiaru_Usun.Location = new System.Drawing.Point(31, 3);
            this.bwDrzewo_ObiektWymiaru_Usun.MaximumSize = new System.Drawing.Size(999999, 23);
            this.bwDrzewo_ObiektWymiaru_Usun.MinimumSize = new System.Drawing.Size(1, 23);
            this.bwDrzewo_ObiektWymiaru_Usun.Name = "bwDrzewo_ObiektWymiaru_Usun";
            this.bwDrzewo_ObiektWymiaru_Usun.Size = new System.Drawing.Size(22, 23);
            this.bwDrzewo_ObiektWymiaru_Usun.TabIndex = 54;
            this.toolTip.SetToolTip(this.bwDrzewo_ObiektWymiaru_Usun, "usuń element atrybutu");
            this.bwDrzewo_ObiektWymiaru_Usun.Transparent = true;
            this.bwDrzewo_ObiektWymiaru_Usun.Click += new System.EventHandler(this.bwDrzewo_ObiektWymiaru_Usun_Click);
            // 
            // bwDrzewo_ObiektWymiaru_Importuj
            // 
            this.bwDrzewo_ObiektWymiaru_Importuj.BackColor = System.Drawing.Color.Black;
            this.bwDrzewo_ObiektWymiaru_Importuj.BackgroundImage = global::MireMex.Properties.Resources.obiekt_wymiaru_importuj;
            this.bwDrzewo_ObiektWymiaru_Importuj.BackgroundImageInactive = global::MireMex.Properties.Resources.obiekt_wymiaru_importuj_nieaktywny;
            this.bwDrzewo_ObiektWymiaru_Importuj.Location = new System.Drawing.Point(59, 3);
            this.bwDrzewo_ObiektWymiaru_Importuj.MaximumSize = new System.Drawing.Size(999999, 23);
            this.bwDrzewo_ObiektWymiaru_Importuj.MinimumSize = new System.Drawing.Size(1, 23);
            this.bwDrzewo_ObiektWymiaru_Importuj.Name = "bwDrzewo_ObiektWymiaru_Importuj";
            this.bwDrzewo_ObiektWymiaru_Importuj.Size = new System.Drawing.Size(22, 23);
            this.bwDrzewo_ObiektWymiaru_Importuj.TabIndex = 55;
            this.toolTip.SetToolTip(this.bwDrzewo_ObiektWymiaru_Importuj, "importuj");
            this.bwDrzewo_ObiektWymiaru_Importuj.Transparent = true;
            this.bwDrzewo_ObiektWymiaru_Importuj.Click += new System.EventHandler(this.bwDrzewo_ObiektWymiaru_Importuj_Click);
            // 
            // bwDrzewo_ObiektWymiaru_Dodaj
            // 
            this.bwDrzewo_ObiektWymiaru_Dodaj.BackColor = System.Drawing.Color.Black;
            this.bwDrzewo_ObiektWymiaru_Dodaj.BackgroundImage = global::MireMex.Properties.Resources.obiekt_wymiaru_dodaj;
            this.bwDrzewo_ObiektWymiaru_Dodaj.BackgroundImageInactive = global::MireMex.Properties.Resources.obiekt_wymiaru_dodaj_nieaktywny;
            this.bwDrzewo_ObiektWymiaru_Dodaj.Location = new System.Drawing.Point(3, 3);
            this.bwDrzewo_ObiektWymiaru_Dodaj.MaximumSize = new System.Drawing.Size(999999, 23);
            this.bwDrzewo_ObiektWymiaru_Dodaj.MinimumSize = new System.Drawing.Size(1, 23);
            this.bwDrzewo_ObiektWymiaru_Dodaj.Name = "bwDrzewo_ObiektWymiaru_Dodaj";
            this.bwDrzewo_ObiektWymiaru_Dodaj.Size = new System.Drawing.Size(22, 23);
            this.bwDrzewo_ObiektWymiaru_Dodaj.TabIndex = 53;
            this.toolTip.SetToolTip(this.bwDrzewo_ObiektWymiaru_Dodaj, "dodaj element atrybutu");
            this.bwDrzewo_ObiektWymiaru_Dodaj.Transparent = true;
            this.bwDrzewo_ObiektWymiaru_Dodaj.Click += new System.EventHandler(this.bwDrzewo_ObiektWymiaru_Dodaj_Click);
            // 
            // bwDrzewoBezObiektow
            // 
            this.bwDrzewoBezObiektow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bwDrzewoBezObiektow.BackColor = System.Drawing.Color.Black;
            this.bwDrzewoBezObiektow.BackgroundImage = global::MireMex.Properties.Resources.ikona_drzewo_wymiarow_bez_obiektow;
            this.bwDrzewoBezObiektow.BackgroundImageInactive = global::MireMex.Properties.Resources.ikona_drzewo_wymiarow_bez_obiektow_nieaktywny;
            this.bwDrzewoBezObiektow.Location = new System.Drawing.Point(252, 3);
            this.bwDrzewoBezObiektow.MaximumSize = new System.Drawing.Size(999999, 23);
            this.bwDrzewoBezObiektow.MinimumSize = new System.Drawing.Size(1, 23);
            this.bwDrzewoBezObiektow.Name = "bwDrzewoBezObiektow";
            this.bwDrzewoBezObiektow.Size = new System.Drawing.Size(22, 23);
            this.bwDrzewoBezObiektow.TabIndex = 51;
            this.toolTip.SetToolTip(this.bwDrzewoBezObiektow, "widok drzewa bez elementów");
            this.bwDrzewoBezObiektow.Transparent = false;
            this.bwDrzewoBezObiektow.Click += new System.EventHandler(this.bwDrzewoBezObiektow_Click);
            // 
            // bwDrzewoZObiektami
            // 
            this.bwDrzewoZObiektami.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bwDrzewoZObiektami.BackColor = System.Drawing.Color.Black;
            this.bwDrzewoZObiektami.BackgroundImage = global::MireMex.Properties.Resources.ikona_drzewo_wymiarow_z_obiektami;
            this.bwDrzewoZObiektami.BackgroundImageInactive = global::MireMex.Properties.Resources.ikona_drzewo_wymiarow_z_obiektami_nieaktywny;
            this.bwDrzewoZObiektami.Location = new System.Drawing.Point(280, 3);
            this.bwDrzewoZObiektami.MaximumSize = new System.Drawing.Size(999999, 23);
            this.bwDrzewoZObiektami.MinimumSize = new System.Drawing.Size(1, 23);
            this.bwDrzewoZObiektami.Name = "bwDrzewoZObiektami";
            this.bwDrzewoZObiektami.Size = new System.Drawing.Size(22, 23);
            this.bwDrzewoZObiektami.TabIndex = 52;
            this.toolTip.SetToolTip(this.bwDrzewoZObiektami, "widok drzewa z elementami");
            this.bwDrzewoZObiektami.Transparent = true;
            this.bwDrzewoZObiektami.Click += new System.EventHandler(this.bwDrzewoZObiektami_Click);
            // 
            // pIkonyEdycjiAtrybutow
            // 
            this.pIkonyEdycjiAtrybutow.Controls.Add(this.bwDrzewo_DodajWymiarCzasu);
            this.pIkonyEdycjiAtrybutow.Controls.Add(this.bwDrzewo_DodajGlowny);
            this.pIkonyEdycjiAtrybutow.Controls.Add(this.bwDrzewo_DodajPodrzedny);
            this.pIkonyEdycjiAtrybutow.Controls.Add(this.bwDrzewo_Wlasciwosci);
            this.pIkonyEdycjiAtrybutow.Controls.Add(this.bwDrzewo_Usun);
            this.pIkonyEdycjiAtrybutow.Location = new System.Drawing.Point(0, 0);
            this.pIkonyEdycjiAtrybutow.Name = "pIkonyEdycjiAtrybutow";
            this.pIkonyEdycjiAtrybutow.Size = new System.Drawing.Size(141, 34);
            this.pIkonyEdycjiAtrybutow.TabIndex = 57;
            // 
            // bwDrzewo_DodajWymiarCzasu
            // 
            this.bwDrzewo_DodajWymiarCzasu.BackColor = System.Drawing.Color.Black;
            this.bwDrzewo_DodajWymiarCzasu.BackgroundImage = global::MireMex.Properties.Resources.clock;
            this.bwDrzewo_DodajWymiarCzasu.BackgroundImageInactive = global::MireMex.Properties.Resources.clock_nieaktywny;
            this.bwDrzewo_DodajWymiarCzasu.Location = new System.Drawing.Point(115, 3);
            this.bwDrzewo_DodajWymiarCzasu.MaximumSize = new System.Drawing.Size(999999, 23);
            this.bwDrzewo_DodajWymiarCzasu.MinimumSize = new System.Drawing.Size(1, 23);
            this.bwDrzewo_DodajWymiarCzasu.Name = "bwDrzewo_DodajWymiarCzasu";
            this.bwDrzewo_DodajWymiarCzasu.Size = new System.Drawing.Size(22, 23);
            this.bwDrzewo_DodajWymiarCzasu.TabIndex = 51;
            this.toolTip.SetToolTip(this.bwDrzewo_DodajWymiarCzasu, "dodaj wymiar czasu");
            this.bwDrzewo_DodajWymiarCzasu.Transparent = true;
            this.bwDrzewo_DodajWymiarCzasu.Click += new System.EventHandler(this.bwDrzewo_DodajWymiarCzasu_Click);
            // 
            // bwDrzewo_DodajGlowny
            // 
            this.bwDrzewo_DodajGlowny.BackColor = System.Drawing.Color.Black;
            this.bwDrzewo_DodajGlowny.BackgroundImage = global::MireMex.Properties.Resources.poziom_dodaj_glowny;
            this.bwDrzewo_DodajGlowny.BackgroundImageInactive = global::MireMex.Properties.Resources.poziom_dodaj_glowny_nieaktywny;
            this.bwDrzewo_DodajGlowny.Location = new System.Drawing.Point(3, 3);
            this.bwDrzewo_DodajGlowny.MaximumSize = new System.Drawing.Size(999999, 23);
            this.bwDrzewo_DodajGlowny.MinimumSize = new System.Drawing.Size(1, 23);
            this.bwDrzewo_DodajGlowny.Name = "bwDrzewo_DodajGlowny";
            this.bwDrzewo_DodajGlowny.Size = new System.Drawing.Size(22, 23);
            this.bwDrzewo_DodajGlowny.TabIndex = 45;
            this.toolTip.SetToolTip(this.bwDrzewo_DodajGlowny, "dodaj wymiar");
            this.bwDrzewo_DodajGlowny.Transparent = true;
            this.bwDrzewo_DodajGlowny.Click += new System.EventHandler(this.bwDrzewo_DodajGlowny_Click);
            // 
            // bwDrzewo_DodajPodrzedny
            // 
            this.bwDrzewo_DodajPodrzedny.BackColor = System.Drawing.Color.Black;
            this.bwDrzewo_DodajPodrzedny.BackgroundImage = global::MireMex.Properties.Resources.poziom_dodaj_podrzedny;
            this.bwDrzewo_DodajPodrzedny.BackgroundImageInactive = global::MireMex.Properties.Resources.poziom_dodaj_podrzedny_nieaktywny;
            this.bwDrzewo_DodajPodrzedny.Location = new System.Drawing.Point(31, 3);
            this.bwDrzewo_DodajPodrzedny.MaximumSize = new System.Drawing.Size(999999, 23);
            this.bwDrzewo_DodajPodrzedny.MinimumSize = new System.Drawing.Size(1, 23);
            this.bwDrzewo_DodajPodrzedny.Name = "bwDrzewo_DodajPodrzedny";
            this.bwDrzewo_DodajPodrzedny.Size = new System.Drawing.Size(22, 23);
            this.bwDrzewo_DodajPodrzedny.TabIndex = 48;
            this.toolTip.SetToolTip(this.bwDrzewo_DodajPodrzedny, "dodaj  atrybut wymiaru");
            this.bwDrzewo_DodajPodrzedny.Transparent = true;
            this.bwDrzewo_DodajPodrzedny.Click += new System.EventHandler(this.bwDrzewo_DodajPodrzedny_Click);
            // 
            // bwDrzewo_Wlasciwosci
            // 
            this.bwDrzewo_Wlasciwosci.BackColor = System.Drawing.Color.Black;
            this.bwDrzewo_Wlasciwosci.BackgroundImage = global::MireMex.Properties.Resources.poziom_wlasciwosci;
            this.bwDrzewo_Wlasciwosci.BackgroundImageInactive = global::MireMex.Properties.Resources.poziom_wlasciwosci_nieaktywny;
            this.bwDrzewo_Wlasciwosci.Location = new System.Drawing.Point(87, 3);
            this.bwDrzewo_Wlasciwosci.MaximumSize = new System.Drawing.Size(999999, 23);
            this.bwDrzewo_Wlasciwosci.MinimumSize = new System.Drawing.Size(1, 23);
            this.bwDrzewo_Wlasciwosci.Name = "bwDrzewo_Wlasciwosci";
            this.bwDrzewo_Wlasciwosci.Size = new System.Drawing.Size(22, 23);
            this.bwDrzewo_Wlasciwosci.TabIndex = 49;
            this.toolTip.SetToolTip(this.bwDrzewo_Wlasciwosci, "edytuj");
            this.bwDrzewo_Wlasciwosci.Transparent = true;
            this.bwDrzewo_Wlasciwosci.Click += new System.EventHandler(this.bwDrzewo_Wlasciwosci_Click);
            // 
            // bwDrzewo_Usun
            // 
            this.bwDrzewo_Usun.BackColor = System.Drawing.Color.Black;
            this.bwDrzewo_Usun.BackgroundImage = global::MireMex.Properties.Resources.poziom_usun;
            this.bwDrzewo_Usun.BackgroundImageInactive = global::MireMex.Properties.Resources.poziom_usun_nieaktywny;
            this.bwDrzewo_Usun.Location = new System.Drawing.Point(59, 3);
            this.bwDrzewo_Usun.MaximumSize = new System.Drawing.Size(999999, 23);
            this.bwDrzewo_Usun.MinimumSize = new System.Drawing.Size(1, 23);
            this.bwDrzewo_Usun.Name = "bwDrzewo_Usun";
            this.bwDrzewo_Usun.Size = new System.Drawing.Size(22, 23);
            this.bwDrzewo_Usun.TabIndex = 50;
            this.toolTip.SetToolTip(this.bwDrzewo_Usun, "usuń wymiar/atrybut");
            this.bwDrzewo_Usun.Transparent = true;
            this.bwDrzewo_Usun.Click += new System.EventHandler(this.bwDrzewo_Usun_Click);
            // 
            // nodeMenu
            // 
            this.nodeMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemCzyscPowiazaneDane});
            this.nodeMenu.Name = "nodeMenu";
            this.nodeMenu.Size = new System.Drawing.Size(193, 26);
            // 
            // itemCzyscPowiazaneDane
            // 
            this.itemCzyscPowiazaneDane.Name = "itemCzyscPowiazaneDane";
            this.itemCzyscPowiazaneDane.Size = new System.Drawing.Size(192, 22);
            this.itemCzyscPowiazaneDane.Text = "Czyść powiązane dane";
            this.itemCzyscPowiazaneDane.Click += new System.EventHandler(this.itemCzyscPowiazaneDane_Click);
            // 
            // toolTip
            // 
            this.toolTip.IsBalloon = true;
            this.toolTip.ShowAlways = true;
            this.toolTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.toolTip.ToolTipTitle = "Informacja";
            // 
            // tvWymiary
            // 
            this.tvWymiary.BackColor = System.Drawing.SystemColors.Window;
            this.tvWymiary.Columns.Add(this.treeColumn1);
            this.tvWymiary.Columns.Add(this.treeColumn2);
            this.tvWymiary.ContextMenuStrip = this.nodeMenu;
            this.tvWymiary.CurrentNode = null;
            this.tvWymiary.Cursor = System.Windows.Forms.Cursors.Default;
            this.tvWymiary.DefaultToolTipProvider = null;
            this.tvWymiary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvWymiary.DragDropMarkColor = System.Drawing.Color.Black;
            this.tvWymiary.LineColor = System.Drawing.SystemColors.ControlDark;
            this.tvWymiary.Location = new System.Drawing.Point(0, 34);
            this.tvWymiary.Model = null;
            this.tvWymiary.Name = "tvWymiary";
            this.tvWymiary.NodeControls.Add(this.nodeIcon1);
            this.tvWymiary.NodeControls.Add(this.nodeTextBox1);
            this.tvWymiary.NodeControls.Add(this.nodeIcon2);
            this.tvWymiary.SelectedNode = null;
            this.tvWymiary.Size = new System.Drawing.Size(393, 465);
            this.tvWymiary.TabIndex = 56;
            this.tvWymiary.Text = "treeViewAdv1";
            this.tvWymiary.UseColumns = true;
            this.tvWymiary.NodeMouseDoubleClick += new System.EventHandler<Aga.Controls.Tree.TreeNodeAdvMouseEventArgs>(this.tvWymiary_NodeMouseDoubleClick);
            this.tvWymiary.SelectionChanged += new System.EventHandler(this.tvWymiary_SelectionChanged);
            this.tvWymiary.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tvWymiary_KeyDown);
            this.tvWymiary.Resize += new System.EventHandler(this.tvWymiary_Resize);
            // 
            // treeColumn1
            // 
            this.treeColumn1.Header = "Nazwa wymiaru";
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
            // nodeIcon1
            // 
            this.nodeIcon1.DataPropertyName = "Ikona";
            this.nodeIcon1.LeftMargin = 1;
            this.nodeIcon1.ParentColumn = this.treeColumn1;
            // 
            // nodeTextBox1
            // 
            this.nodeTextBox1.DataPropertyName = "Nazwa";
            this.nodeTextBox1.IncrementalSearchEnabled = true;
            this.nodeTextBox1.LeftMargin = 3;
            this.nodeTextBox1.ParentColumn = this.treeColumn1;
            // 
            // nodeIcon2
            // 
            this.nodeIcon2.DataPropertyName = "TypWartosciIkona";
            this.nodeIcon2.LeftMargin = 1;
            this.nodeIcon2.ParentColumn = this.treeColumn2;
            // 
            // EdytorWymiarowModelu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(223)))), ((int)(((byte)(240)))));
            this.Controls.Add(this.tvWymiary);
            this.Controls.Add(this.panel2);
            this.Name = "EdytorWymiarowModelu";
            this.Size = new System.Drawing.Size(393, 499);
            this.panel2.ResumeLayout(false);
            this.pIkonyEdycjiObiektow.ResumeLayout(false);
            this.pIkonyEdycjiAtrybutow.ResumeLayout(false);
            this.nodeMenu.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Panel panel2;
		private Kontrolki.szButton bwDrzewo_Usun;
		private Kontrolki.szButton bwDrzewo_DodajGlowny;
		private Kontrolki.szButton bwDrzewo_Wlasciwosci;
		private Kontrolki.szButton bwDrzewo_DodajPodrzedny;
		private Aga.Controls.Tree.TreeViewAdv tvWymiary;
		private Aga.Controls.Tree.NodeControls.NodeIcon nodeIcon1;
		private Aga.Controls.Tree.NodeControls.NodeTextBox nodeTextBox1;
		private Aga.Controls.Tree.NodeControls.NodeIcon nodeIcon2;
		private Kontrolki.szButton bwDrzewoBezObiektow;
        private Kontrolki.szButton bwDrzewoZObiektami;
        private Kontrolki.szButton bwDrzewo_ObiektWymiaru_Usun;
        private Kontrolki.szButton bwDrzewo_ObiektWymiaru_Dodaj;
        private Kontrolki.szButton bwDrzewo_ObiektWymiaru_Importuj;
		private Aga.Controls.Tree.TreeColumn treeColumn1;
		private Aga.Controls.Tree.TreeColumn treeColumn2;
		private System.Windows.Forms.Panel pIkonyEdycjiAtrybutow;
		private System.Windows.Forms.Panel pIkonyEdycjiObiektow;
		private Kontrolki.szButton bwDrzewo_DodajWymiarCzasu;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.ContextMenuStrip nodeMenu;
		private System.Windows.Forms.ToolStripMenuItem itemCzyscPowiazaneDane;
        private Kontrolki.SearchTextBox tbSzukaj;

    }
}
