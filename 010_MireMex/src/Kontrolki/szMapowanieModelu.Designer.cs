namespace MireMex.Kontrolki
{
    partial class szMapowanieModelu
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
            this.treeColumn3 = new Aga.Controls.Tree.TreeColumn();
            this.ntbNazwa = new Aga.Controls.Tree.NodeControls.NodeTextBox();
            this.ntbTypWartosci = new Aga.Controls.Tree.NodeControls.NodeIcon();
            this.ntbMapowanie = new Aga.Controls.Tree.NodeControls.NodeTextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.cbOznaczKolorem = new System.Windows.Forms.CheckBox();
            this.pbZaznaczenie = new System.Windows.Forms.PictureBox();
            this.lModel = new System.Windows.Forms.Label();
            this.bWyczysc = new System.Windows.Forms.Button();
            this.bMapuj = new System.Windows.Forms.Button();
            this.lExcel = new System.Windows.Forms.Label();
            this.lIloscZaznaczonychKomorek = new System.Windows.Forms.Label();
            this.lExcelRozmiarZaznaczenia = new System.Windows.Forms.Label();
            this.lModelRozmiarZaznaczenia = new System.Windows.Forms.Label();
            this.sgMapowanie = new szStringGrid();
            this.sgMapowanieContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.sgcmMapuj = new System.Windows.Forms.ToolStripMenuItem();
            this.sgcmWyczyscMapowanie = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.sgcmDopasujSzerokoscKolumn = new System.Windows.Forms.ToolStripMenuItem();
            this.sgcmDopasujSzerokoscWierszy = new System.Windows.Forms.ToolStripMenuItem();
            this.lTabelaMapowan = new System.Windows.Forms.Label();
            this.szPivotPanelVertical = new szPivotPanel();
            this.szPivotPanelHorizontal = new szPivotPanel();
            this.lTrwaGenerowanieTabeli = new System.Windows.Forms.Label();
            this.ntbIkonaWymiaru = new Aga.Controls.Tree.NodeControls.NodeIcon();
            this.ntbNazwaWymiaru = new Aga.Controls.Tree.NodeControls.NodeTextBox();
            this.ntbMapowanieWymiaru = new Aga.Controls.Tree.NodeControls.NodeTextBox();
            this.collapsiblePanel1 = new CollapsiblePanel();
            this.bA = new System.Windows.Forms.Button();
            this.bW = new System.Windows.Forms.Button();
            this.bK = new System.Windows.Forms.Button();
            this.tbSzukaj = new SearchTextBox();
            this.lnWersja = new Line();
            this.bWersjaWyczysc = new System.Windows.Forms.Button();
            this.bWersjaMapuj = new System.Windows.Forms.Button();
            this.lWersja = new System.Windows.Forms.Label();
            this.tbWersjaAdresMapowanejKomorki = new System.Windows.Forms.TextBox();
            this.lWersjaAdresMapowanejKomorki = new System.Windows.Forms.Label();
            this.lListaMapowan = new System.Windows.Forms.Label();
            this.szUsunMapowanie = new szButton();
            this.cbListaMapowan = new System.Windows.Forms.ComboBox();
            this.tvWymiary = new Aga.Controls.Tree.TreeViewAdv();
            this.lWymiary = new System.Windows.Forms.Label();
            this.bWymiarWyczysc = new System.Windows.Forms.Button();
            this.bWymiarMapuj = new System.Windows.Forms.Button();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbZaznaczenie)).BeginInit();
            this.sgMapowanieContextMenu.SuspendLayout();
            this.collapsiblePanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeColumn1
            // 
            this.treeColumn1.Header = "Nazwa";
            this.treeColumn1.SortOrder = System.Windows.Forms.SortOrder.None;
            this.treeColumn1.TooltipText = null;
            this.treeColumn1.Width = 150;
            // 
            // treeColumn2
            // 
            this.treeColumn2.Header = "Typ wartości";
            this.treeColumn2.SortOrder = System.Windows.Forms.SortOrder.None;
            this.treeColumn2.TooltipText = null;
            this.treeColumn2.Width = 100;
            // 
            // treeColumn3
            // 
            this.treeColumn3.Header = "Mapowanie";
            this.treeColumn3.SortOrder = System.Windows.Forms.SortOrder.None;
            this.treeColumn3.TooltipText = null;
            this.treeColumn3.Width = 100;
            // 
            // ntbNazwa
            // 
            this.ntbNazwa.DataPropertyName = "Nazwa";
            this.ntbNazwa.EditEnabled = false;
            this.ntbNazwa.IncrementalSearchEnabled = true;
            this.ntbNazwa.LeftMargin = 3;
            this.ntbNazwa.ParentColumn = this.treeColumn1;
            // 
            // ntbTypWartosci
            // 
            this.ntbTypWartosci.DataPropertyName = "TypWartosciIkona";
            this.ntbTypWartosci.LeftMargin = 1;
            this.ntbTypWartosci.ParentColumn = this.treeColumn2;
            // 
            // ntbMapowanie
            // 
            this.ntbMapowanie.DataPropertyName = "AdresZmapowanejKomorki";
            this.ntbMapowanie.EditEnabled = false;
            this.ntbMapowanie.IncrementalSearchEnabled = true;
            this.ntbMapowanie.LeftMargin = 3;
            this.ntbMapowanie.ParentColumn = this.treeColumn3;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.cbOznaczKolorem);
            this.panel2.Controls.Add(this.pbZaznaczenie);
            this.panel2.Controls.Add(this.lModel);
            this.panel2.Controls.Add(this.bWyczysc);
            this.panel2.Controls.Add(this.bMapuj);
            this.panel2.Controls.Add(this.lExcel);
            this.panel2.Controls.Add(this.lIloscZaznaczonychKomorek);
            this.panel2.Controls.Add(this.lExcelRozmiarZaznaczenia);
            this.panel2.Controls.Add(this.lModelRozmiarZaznaczenia);
            this.panel2.Controls.Add(this.sgMapowanie);
            this.panel2.Controls.Add(this.lTabelaMapowan);
            this.panel2.Controls.Add(this.szPivotPanelVertical);
            this.panel2.Controls.Add(this.szPivotPanelHorizontal);
            this.panel2.Controls.Add(this.lTrwaGenerowanieTabeli);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 222);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(477, 378);
            this.panel2.TabIndex = 1;
            // 
            // cbOznaczKolorem
            // 
            this.cbOznaczKolorem.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbOznaczKolorem.AutoSize = true;
            this.cbOznaczKolorem.Location = new System.Drawing.Point(3, 356);
            this.cbOznaczKolorem.Name = "cbOznaczKolorem";
            this.cbOznaczKolorem.Size = new System.Drawing.Size(202, 17);
            this.cbOznaczKolorem.TabIndex = 20;
            this.cbOznaczKolorem.Text = "Oznacz zmapowane komórki kolorem";
            this.cbOznaczKolorem.UseVisualStyleBackColor = true;
            this.cbOznaczKolorem.CheckedChanged += new System.EventHandler(this.cbOznaczKolorem_CheckedChanged);
            // 
            // pbZaznaczenie
            // 
            this.pbZaznaczenie.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pbZaznaczenie.Location = new System.Drawing.Point(348, 333);
            this.pbZaznaczenie.Name = "pbZaznaczenie";
            this.pbZaznaczenie.Size = new System.Drawing.Size(16, 16);
            this.pbZaznaczenie.TabIndex = 19;
            this.pbZaznaczenie.TabStop = false;
            this.pbZaznaczenie.Visible = false;
            // 
            // lModel
            // 
            this.lModel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lModel.AutoSize = true;
            this.lModel.Location = new System.Drawing.Point(153, 335);
            this.lModel.Name = "lModel";
            this.lModel.Size = new System.Drawing.Size(39, 13);
            this.lModel.TabIndex = 18;
            this.lModel.Text = "Model:";
            // 
            // bWyczysc
            // 
            this.bWyczysc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bWyczysc.Location = new System.Drawing.Point(374, 352);
            this.bWyczysc.Name = "bWyczysc";
            this.bWyczysc.Size = new System.Drawing.Size(100, 23);
            this.bWyczysc.TabIndex = 12;
            this.bWyczysc.Text = "Wyczyść";
            this.bWyczysc.UseVisualStyleBackColor = true;
            this.bWyczysc.Click += new System.EventHandler(this.bWyczysc_Click);
            // 
            // bMapuj
            // 
            this.bMapuj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bMapuj.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.bMapuj.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bMapuj.Location = new System.Drawing.Point(268, 352);
            this.bMapuj.Name = "bMapuj";
            this.bMapuj.Size = new System.Drawing.Size(100, 23);
            this.bMapuj.TabIndex = 11;
            this.bMapuj.Text = "Mapuj";
            this.bMapuj.UseVisualStyleBackColor = true;
            this.bMapuj.Click += new System.EventHandler(this.bMapuj_Click);
            // 
            // lExcel
            // 
            this.lExcel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lExcel.AutoSize = true;
            this.lExcel.Location = new System.Drawing.Point(252, 335);
            this.lExcel.Name = "lExcel";
            this.lExcel.Size = new System.Drawing.Size(36, 13);
            this.lExcel.TabIndex = 17;
            this.lExcel.Text = "Excel:";
            // 
            // lIloscZaznaczonychKomorek
            // 
            this.lIloscZaznaczonychKomorek.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lIloscZaznaczonychKomorek.AutoSize = true;
            this.lIloscZaznaczonychKomorek.Location = new System.Drawing.Point(0, 335);
            this.lIloscZaznaczonychKomorek.Name = "lIloscZaznaczonychKomorek";
            this.lIloscZaznaczonychKomorek.Size = new System.Drawing.Size(147, 13);
            this.lIloscZaznaczonychKomorek.TabIndex = 16;
            this.lIloscZaznaczonychKomorek.Text = "Ilość zaznaczonych komórek:";
            // 
            // lExcelRozmiarZaznaczenia
            // 
            this.lExcelRozmiarZaznaczenia.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lExcelRozmiarZaznaczenia.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lExcelRozmiarZaznaczenia.Location = new System.Drawing.Point(294, 335);
            this.lExcelRozmiarZaznaczenia.Name = "lExcelRozmiarZaznaczenia";
            this.lExcelRozmiarZaznaczenia.Size = new System.Drawing.Size(48, 13);
            this.lExcelRozmiarZaznaczenia.TabIndex = 15;
            this.lExcelRozmiarZaznaczenia.Text = "0x0";
            this.lExcelRozmiarZaznaczenia.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lModelRozmiarZaznaczenia
            // 
            this.lModelRozmiarZaznaczenia.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lModelRozmiarZaznaczenia.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lModelRozmiarZaznaczenia.Location = new System.Drawing.Point(198, 335);
            this.lModelRozmiarZaznaczenia.Name = "lModelRozmiarZaznaczenia";
            this.lModelRozmiarZaznaczenia.Size = new System.Drawing.Size(48, 13);
            this.lModelRozmiarZaznaczenia.TabIndex = 14;
            this.lModelRozmiarZaznaczenia.Text = "0x0";
            this.lModelRozmiarZaznaczenia.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // sgMapowanie
            // 
            this.sgMapowanie.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sgMapowanie.Cells = null;
            this.sgMapowanie.Columns = null;
            this.sgMapowanie.ContextMenuStrip = this.sgMapowanieContextMenu;
            this.sgMapowanie.FixedCols = 0;
            this.sgMapowanie.FixedRows = 0;
            this.sgMapowanie.Location = new System.Drawing.Point(90, 99);
            this.sgMapowanie.Name = "sgMapowanie";
            this.sgMapowanie.Rows = null;
            this.sgMapowanie.Size = new System.Drawing.Size(384, 233);
            this.sgMapowanie.TabIndex = 13;
            this.sgMapowanie.WordWrap = false;
            this.sgMapowanie.OnSelectionChanged += new szStringGrid.OnSelectionChangedDelegate(this.sgMapowanie_OnSelectionChanged);
            // 
            // sgMapowanieContextMenu
            // 
            this.sgMapowanieContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sgcmMapuj,
            this.sgcmWyczyscMapowanie,
            this.toolStripMenuItem1,
            this.sgcmDopasujSzerokoscKolumn,
            this.sgcmDopasujSzerokoscWierszy});
            this.sgMapowanieContextMenu.Name = "sgMapowanieContextMenu";
            this.sgMapowanieContextMenu.Size = new System.Drawing.Size(216, 98);
            // 
            // sgcmMapuj
            // 
            this.sgcmMapuj.Name = "sgcmMapuj";
            this.sgcmMapuj.Size = new System.Drawing.Size(215, 22);
            this.sgcmMapuj.Text = "Mapuj";
            this.sgcmMapuj.Click += new System.EventHandler(this.sgcmMapuj_Click);
            // 
            // sgcmWyczyscMapowanie
            // 
            this.sgcmWyczyscMapowanie.Name = "sgcmWyczyscMapowanie";
            this.sgcmWyczyscMapowanie.Size = new System.Drawing.Size(215, 22);
            this.sgcmWyczyscMapowanie.Text = "Wyczyść mapowanie";
            this.sgcmWyczyscMapowanie.Click += new System.EventHandler(this.sgcmWyczyscMapowanie_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(212, 6);
            // 
            // sgcmDopasujSzerokoscKolumn
            // 
            this.sgcmDopasujSzerokoscKolumn.Name = "sgcmDopasujSzerokoscKolumn";
            this.sgcmDopasujSzerokoscKolumn.Size = new System.Drawing.Size(215, 22);
            this.sgcmDopasujSzerokoscKolumn.Text = "Dopasuj szerokość kolumn";
            this.sgcmDopasujSzerokoscKolumn.Click += new System.EventHandler(this.sgcmDopasujSzerokoscKolumn_Click);
            // 
            // sgcmDopasujSzerokoscWierszy
            // 
            this.sgcmDopasujSzerokoscWierszy.Name = "sgcmDopasujSzerokoscWierszy";
            this.sgcmDopasujSzerokoscWierszy.Size = new System.Drawing.Size(215, 22);
            this.sgcmDopasujSzerokoscWierszy.Text = "Dopasuj wysokość wierszy";
            this.sgcmDopasujSzerokoscWierszy.Click += new System.EventHandler(this.sgcmDopasujSzerokoscWierszy_Click);
            // 
            // lTabelaMapowan
            // 
            this.lTabelaMapowan.AutoSize = true;
            this.lTabelaMapowan.BackColor = System.Drawing.Color.Transparent;
            this.lTabelaMapowan.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lTabelaMapowan.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(23)))), ((int)(((byte)(67)))), ((int)(((byte)(140)))));
            this.lTabelaMapowan.Location = new System.Drawing.Point(3, 3);
            this.lTabelaMapowan.Name = "lTabelaMapowan";
            this.lTabelaMapowan.Size = new System.Drawing.Size(144, 20);
            this.lTabelaMapowan.TabIndex = 8;
            this.lTabelaMapowan.Text = "Tabela mapowań";
            // 
            // szPivotPanelVertical
            // 
            this.szPivotPanelVertical.AllowDrop = true;
            this.szPivotPanelVertical.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.szPivotPanelVertical.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(210)))), ((int)(((byte)(223)))), ((int)(((byte)(240)))));
            this.szPivotPanelVertical.Location = new System.Drawing.Point(3, 99);
            this.szPivotPanelVertical.Model = null;
            this.szPivotPanelVertical.Name = "szPivotPanelVertical";
            this.szPivotPanelVertical.Orientation = szPivotPanel.PanelOrientation.Vertical;
            this.szPivotPanelVertical.Size = new System.Drawing.Size(81, 233);
            this.szPivotPanelVertical.TabIndex = 1;
            this.szPivotPanelVertical.OnAllowDrop += new szPivotPanel.OnAllowDropDelegate(this.PivotPanel_OnAllowDrop);
            this.szPivotPanelVertical.OnItemsReorganized += new szPivotPanel.OnItemsReorganizedDelegate(this.PivotPanel_ItemsReorganizedByDropDown);
            // 
            // szPivotPanelHorizontal
            // 
            this.szPivotPanelHorizontal.AllowDrop = true;
            this.szPivotPanelHorizontal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.szPivotPanelHorizontal.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(210)))), ((int)(((byte)(223)))), ((int)(((byte)(240)))));
            this.szPivotPanelHorizontal.Location = new System.Drawing.Point(90, 32);
            this.szPivotPanelHorizontal.Model = null;
            this.szPivotPanelHorizontal.Name = "szPivotPanelHorizontal";
            this.szPivotPanelHorizontal.Orientation = szPivotPanel.PanelOrientation.Horizontal;
            this.szPivotPanelHorizontal.Size = new System.Drawing.Size(384, 61);
            this.szPivotPanelHorizontal.TabIndex = 0;
            this.szPivotPanelHorizontal.OnAllowDrop += new szPivotPanel.OnAllowDropDelegate(this.PivotPanel_OnAllowDrop);
            this.szPivotPanelHorizontal.OnItemsReorganized += new szPivotPanel.OnItemsReorganizedDelegate(this.PivotPanel_ItemsReorganizedByDropDown);
            // 
            // lTrwaGenerowanieTabeli
            // 
            this.lTrwaGenerowanieTabeli.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lTrwaGenerowanieTabeli.Location = new System.Drawing.Point(87, 104);
            this.lTrwaGenerowanieTabeli.Name = "lTrwaGenerowanieTabeli";
            this.lTrwaGenerowanieTabeli.Size = new System.Drawing.Size(387, 242);
            this.lTrwaGenerowanieTabeli.TabIndex = 10;
            this.lTrwaGenerowanieTabeli.Text = "Trwa generowanie tabeli przestawnej...";
            this.lTrwaGenerowanieTabeli.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ntbIkonaWymiaru
            // 
            this.ntbIkonaWymiaru.DataPropertyName = "Ikona";
            this.ntbIkonaWymiaru.LeftMargin = 1;
            this.ntbIkonaWymiaru.ParentColumn = null;
            // 
            // ntbNazwaWymiaru
            // 
            this.ntbNazwaWymiaru.DataPropertyName = "Nazwa";
            this.ntbNazwaWymiaru.IncrementalSearchEnabled = true;
            this.ntbNazwaWymiaru.LeftMargin = 3;
            this.ntbNazwaWymiaru.ParentColumn = null;
            // 
            // ntbMapowanieWymiaru
            // 
            this.ntbMapowanieWymiaru.DataPropertyName = "Mapowanie";
            this.ntbMapowanieWymiaru.IncrementalSearchEnabled = true;
            this.ntbMapowanieWymiaru.LeftMargin = 3;
            this.ntbMapowanieWymiaru.ParentColumn = null;
            // 
            // collapsiblePanel1
            // 
            this.collapsiblePanel1.AllwaysExpandBelowSize = 14;
            this.collapsiblePanel1.Collapsed = false;
            this.collapsiblePanel1.CollapseDirection = CollapsiblePanel.CollapseDirectionEnum.Up;
            this.collapsiblePanel1.CollapseType = CollapsiblePanel.CollapseTypeEnum.Drag;
            this.collapsiblePanel1.Controls.Add(this.bA);
            this.collapsiblePanel1.Controls.Add(this.bW);
            this.collapsiblePanel1.Controls.Add(this.bK);
            this.collapsiblePanel1.Controls.Add(this.tbSzukaj);
            this.collapsiblePanel1.Controls.Add(this.lnWersja);
            this.collapsiblePanel1.Controls.Add(this.bWersjaWyczysc);
            this.collapsiblePanel1.Controls.Add(this.bWersjaMapuj);
            this.collapsiblePanel1.Controls.Add(this.lWersja);
            this.collapsiblePanel1.Controls.Add(this.tbWersjaAdresMapowanejKomorki);
            this.collapsiblePanel1.Controls.Add(this.lWersjaAdresMapowanejKomorki);
            this.collapsiblePanel1.Controls.Add(this.lListaMapowan);
            this.collapsiblePanel1.Controls.Add(this.szUsunMapowanie);
            this.collapsiblePanel1.Controls.Add(this.cbListaMapowan);
            this.collapsiblePanel1.Controls.Add(this.tvWymiary);
            this.collapsiblePanel1.Controls.Add(this.lWymiary);
            this.collapsiblePanel1.Controls.Add(this.bWymiarWyczysc);
            this.collapsiblePanel1.Controls.Add(this.bWymiarMapuj);
            this.collapsiblePanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.collapsiblePanel1.ExpandedSize = 200;
            this.collapsiblePanel1.Location = new System.Drawing.Point(0, 0);
            this.collapsiblePanel1.MinimumCollapsedSize = 10;
            this.collapsiblePanel1.MinimumExpandedSize = 100;
            this.collapsiblePanel1.Name = "collapsiblePanel1";
            this.collapsiblePanel1.Size = new System.Drawing.Size(477, 222);
            this.collapsiblePanel1.TabIndex = 2;
            // 
            // bA
            // 
            this.bA.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bA.Location = new System.Drawing.Point(61, 142);
            this.bA.Name = "bA";
            this.bA.Size = new System.Drawing.Size(23, 23);
            this.bA.TabIndex = 68;
            this.bA.Text = "A";
            this.bA.UseVisualStyleBackColor = true;
            this.bA.Visible = false;
            this.bA.Click += new System.EventHandler(this.bA_Click);
            // 
            // bW
            // 
            this.bW.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bW.Location = new System.Drawing.Point(3, 142);
            this.bW.Name = "bW";
            this.bW.Size = new System.Drawing.Size(23, 23);
            this.bW.TabIndex = 67;
            this.bW.Text = "W";
            this.bW.UseVisualStyleBackColor = true;
            this.bW.Visible = false;
            this.bW.Click += new System.EventHandler(this.bW_Click);
            // 
            // bK
            // 
            this.bK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bK.Location = new System.Drawing.Point(32, 142);
            this.bK.Name = "bK";
            this.bK.Size = new System.Drawing.Size(23, 23);
            this.bK.TabIndex = 66;
            this.bK.Text = "K";
            this.bK.UseVisualStyleBackColor = true;
            this.bK.Visible = false;
            this.bK.Click += new System.EventHandler(this.bK_Click);
            // 
            // tbSzukaj
            // 
            this.tbSzukaj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSzukaj.BackColor = System.Drawing.Color.White;
            this.tbSzukaj.Location = new System.Drawing.Point(392, 5);
            this.tbSzukaj.Name = "tbSzukaj";
            this.tbSzukaj.Size = new System.Drawing.Size(82, 18);
            this.tbSzukaj.TabIndex = 65;
            this.tbSzukaj.OnTextChanged += new SearchTextBox.OnTextChangedDelegate(this.tbSzukaj_OnTextChanged);
            this.tbSzukaj.OnSearchNext += new SearchTextBox.OnSearchNextDelegate(this.tbSzukaj_OnSearchNext);
            // 
            // lnWersja
            // 
            this.lnWersja.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lnWersja.DownRightColor = System.Drawing.Color.LightGray;
            this.lnWersja.Horizontal = true;
            this.lnWersja.Location = new System.Drawing.Point(3, 169);
            this.lnWersja.Name = "lnWersja";
            this.lnWersja.Size = new System.Drawing.Size(471, 2);
            this.lnWersja.TabIndex = 64;
            this.lnWersja.UpperLeftColor = System.Drawing.Color.FromArgb(((int)(((byte)(23)))), ((int)(((byte)(67)))), ((int)(((byte)(140)))));
            // 
            // bWersjaWyczysc
            // 
            this.bWersjaWyczysc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bWersjaWyczysc.Location = new System.Drawing.Point(374, 187);
            this.bWersjaWyczysc.Name = "bWersjaWyczysc";
            this.bWersjaWyczysc.Size = new System.Drawing.Size(100, 23);
            this.bWersjaWyczysc.TabIndex = 63;
            this.bWersjaWyczysc.Text = "Wyczyść";
            this.bWersjaWyczysc.UseVisualStyleBackColor = true;
            this.bWersjaWyczysc.Click += new System.EventHandler(this.bWersjaWyczysc_Click);
            // 
            // bWersjaMapuj
            // 
            this.bWersjaMapuj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bWersjaMapuj.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.bWersjaMapuj.Location = new System.Drawing.Point(272, 187);
            this.bWersjaMapuj.Name = "bWersjaMapuj";
            this.bWersjaMapuj.Size = new System.Drawing.Size(100, 23);
            this.bWersjaMapuj.TabIndex = 62;
            this.bWersjaMapuj.Text = "Mapuj";
            this.bWersjaMapuj.UseVisualStyleBackColor = true;
            this.bWersjaMapuj.Click += new System.EventHandler(this.bWersjaMapuj_Click);
            // 
            // lWersja
            // 
            this.lWersja.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lWersja.AutoSize = true;
            this.lWersja.BackColor = System.Drawing.Color.Transparent;
            this.lWersja.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lWersja.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(23)))), ((int)(((byte)(67)))), ((int)(((byte)(140)))));
            this.lWersja.Location = new System.Drawing.Point(3, 170);
            this.lWersja.Name = "lWersja";
            this.lWersja.Size = new System.Drawing.Size(64, 20);
            this.lWersja.TabIndex = 61;
            this.lWersja.Text = "Wersja";
            // 
            // tbWersjaAdresMapowanejKomorki
            // 
            this.tbWersjaAdresMapowanejKomorki.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbWersjaAdresMapowanejKomorki.Location = new System.Drawing.Point(143, 189);
            this.tbWersjaAdresMapowanejKomorki.Name = "tbWersjaAdresMapowanejKomorki";
            this.tbWersjaAdresMapowanejKomorki.ReadOnly = true;
            this.tbWersjaAdresMapowanejKomorki.Size = new System.Drawing.Size(123, 20);
            this.tbWersjaAdresMapowanejKomorki.TabIndex = 60;
            // 
            // lWersjaAdresMapowanejKomorki
            // 
            this.lWersjaAdresMapowanejKomorki.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lWersjaAdresMapowanejKomorki.AutoSize = true;
            this.lWersjaAdresMapowanejKomorki.Location = new System.Drawing.Point(3, 192);
            this.lWersjaAdresMapowanejKomorki.Name = "lWersjaAdresMapowanejKomorki";
            this.lWersjaAdresMapowanejKomorki.Size = new System.Drawing.Size(134, 13);
            this.lWersjaAdresMapowanejKomorki.TabIndex = 59;
            this.lWersjaAdresMapowanejKomorki.Text = "Adres mapowanej komórki:";
            // 
            // lListaMapowan
            // 
            this.lListaMapowan.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lListaMapowan.AutoSize = true;
            this.lListaMapowan.Location = new System.Drawing.Point(163, 6);
            this.lListaMapowan.Name = "lListaMapowan";
            this.lListaMapowan.Size = new System.Drawing.Size(81, 13);
            this.lListaMapowan.TabIndex = 58;
            this.lListaMapowan.Text = "Lista mapowań:";
            // 
            // szUsunMapowanie
            // 
            this.szUsunMapowanie.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.szUsunMapowanie.BackColor = System.Drawing.Color.Black;
            this.szUsunMapowanie.BackgroundImage = global::MireMex.Properties.Resources.mapowanie_usun_male;
            this.szUsunMapowanie.BackgroundImageInactive = null;
            this.szUsunMapowanie.Location = new System.Drawing.Point(351, 3);
            this.szUsunMapowanie.MaximumSize = new System.Drawing.Size(999999, 21);
            this.szUsunMapowanie.MinimumSize = new System.Drawing.Size(1, 21);
            this.szUsunMapowanie.Name = "szUsunMapowanie";
            this.szUsunMapowanie.Size = new System.Drawing.Size(21, 21);
            this.szUsunMapowanie.TabIndex = 57;
            this.szUsunMapowanie.Transparent = true;
            this.szUsunMapowanie.Click += new System.EventHandler(this.szUsunMapowanie_Click);
            // 
            // cbListaMapowan
            // 
            this.cbListaMapowan.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbListaMapowan.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbListaMapowan.FormattingEnabled = true;
            this.cbListaMapowan.Location = new System.Drawing.Point(250, 3);
            this.cbListaMapowan.Name = "cbListaMapowan";
            this.cbListaMapowan.Size = new System.Drawing.Size(95, 21);
            this.cbListaMapowan.TabIndex = 55;
            this.cbListaMapowan.SelectedIndexChanged += new System.EventHandler(this.cbListaMapowan_SelectedIndexChanged);
            // 
            // tvWymiary
            // 
            this.tvWymiary.AllowDrop = true;
            this.tvWymiary.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tvWymiary.BackColor = System.Drawing.SystemColors.Window;
            this.tvWymiary.Columns.Add(this.treeColumn1);
            this.tvWymiary.Columns.Add(this.treeColumn2);
            this.tvWymiary.Columns.Add(this.treeColumn3);
            this.tvWymiary.CurrentNode = null;
            this.tvWymiary.Cursor = System.Windows.Forms.Cursors.Default;
            this.tvWymiary.DefaultToolTipProvider = null;
            this.tvWymiary.DragDropMarkColor = System.Drawing.Color.Black;
            this.tvWymiary.LineColor = System.Drawing.SystemColors.ControlDark;
            this.tvWymiary.Location = new System.Drawing.Point(3, 27);
            this.tvWymiary.Model = null;
            this.tvWymiary.Name = "tvWymiary";
            this.tvWymiary.NodeControls.Add(this.ntbNazwa);
            this.tvWymiary.NodeControls.Add(this.ntbTypWartosci);
            this.tvWymiary.NodeControls.Add(this.ntbMapowanie);
            this.tvWymiary.SelectedNode = null;
            this.tvWymiary.Size = new System.Drawing.Size(471, 109);
            this.tvWymiary.TabIndex = 6;
            this.tvWymiary.Text = "treeViewAdv1";
            this.tvWymiary.UseColumns = true;
            this.tvWymiary.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.tvWymiary_ItemDrag);
            this.tvWymiary.DragDrop += new System.Windows.Forms.DragEventHandler(this.tvWymiary_DragDrop);
            this.tvWymiary.DragEnter += new System.Windows.Forms.DragEventHandler(this.tvWymiary_DragEnter);
            this.tvWymiary.Resize += new System.EventHandler(this.tvWymiary_Resize);
            // 
            // lWymiary
            // 
            this.lWymiary.AutoSize = true;
            this.lWymiary.BackColor = System.Drawing.Color.Transparent;
            this.lWymiary.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lWymiary.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(23)))), ((int)(((byte)(67)))), ((int)(((byte)(140)))));
            this.lWymiary.Location = new System.Drawing.Point(3, 5);
            this.lWymiary.Name = "lWymiary";
            this.lWymiary.Size = new System.Drawing.Size(75, 20);
            this.lWymiary.TabIndex = 7;
            this.lWymiary.Text = "Wymiary";
            // 
            // bWymiarWyczysc
            // 
            this.bWymiarWyczysc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bWymiarWyczysc.Location = new System.Drawing.Point(374, 142);
            this.bWymiarWyczysc.Name = "bWymiarWyczysc";
            this.bWymiarWyczysc.Size = new System.Drawing.Size(100, 23);
            this.bWymiarWyczysc.TabIndex = 14;
            this.bWymiarWyczysc.Text = "Wyczyść";
            this.bWymiarWyczysc.UseVisualStyleBackColor = true;
            this.bWymiarWyczysc.Click += new System.EventHandler(this.bWymiarWyczysc_Click);
            // 
            // bWymiarMapuj
            // 
            this.bWymiarMapuj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bWymiarMapuj.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.bWymiarMapuj.Location = new System.Drawing.Point(272, 142);
            this.bWymiarMapuj.Name = "bWymiarMapuj";
            this.bWymiarMapuj.Size = new System.Drawing.Size(100, 23);
            this.bWymiarMapuj.TabIndex = 13;
            this.bWymiarMapuj.Text = "Mapuj";
            this.bWymiarMapuj.UseVisualStyleBackColor = true;
            this.bWymiarMapuj.Click += new System.EventHandler(this.bWymiarMapuj_Click);
            // 
            // szMapowanieModelu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(223)))), ((int)(((byte)(240)))));
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.collapsiblePanel1);
            this.MinimumSize = new System.Drawing.Size(398, 371);
            this.Name = "szMapowanieModelu";
            this.Size = new System.Drawing.Size(477, 600);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbZaznaczenie)).EndInit();
            this.sgMapowanieContextMenu.ResumeLayout(false);
            this.collapsiblePanel1.ResumeLayout(false);
            this.collapsiblePanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        private Aga.Controls.Tree.NodeControls.NodeIcon ntbIkonaWymiaru;
        private Aga.Controls.Tree.NodeControls.NodeTextBox ntbNazwaWymiaru;
        private Aga.Controls.Tree.NodeControls.NodeTextBox ntbMapowanieWymiaru;
        private System.Windows.Forms.Panel panel2;
        private szPivotPanel szPivotPanelVertical;
        private szPivotPanel szPivotPanelHorizontal;
        private Aga.Controls.Tree.TreeViewAdv tvWymiary;
        private System.Windows.Forms.Label lWymiary;
        private System.Windows.Forms.Label lTabelaMapowan;
        private Aga.Controls.Tree.NodeControls.NodeTextBox ntbNazwa;
        private Aga.Controls.Tree.NodeControls.NodeTextBox ntbMapowanie;
        private System.Windows.Forms.Label lTrwaGenerowanieTabeli;
        private System.Windows.Forms.Button bMapuj;
        private System.Windows.Forms.ContextMenuStrip sgMapowanieContextMenu;
        private System.Windows.Forms.ToolStripMenuItem sgcmMapuj;
        private System.Windows.Forms.ToolStripMenuItem sgcmWyczyscMapowanie;
        private System.Windows.Forms.Button bWyczysc;
        private Aga.Controls.Tree.NodeControls.NodeIcon ntbTypWartosci;
        private System.Windows.Forms.Button bWymiarWyczysc;
        private System.Windows.Forms.Button bWymiarMapuj;
        private szStringGrid sgMapowanie;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem sgcmDopasujSzerokoscKolumn;
        private System.Windows.Forms.ToolStripMenuItem sgcmDopasujSzerokoscWierszy;
        private System.Windows.Forms.Label lModelRozmiarZaznaczenia;
        private System.Windows.Forms.Label lExcel;
        private System.Windows.Forms.Label lIloscZaznaczonychKomorek;
        private System.Windows.Forms.Label lExcelRozmiarZaznaczenia;
        private System.Windows.Forms.Label lModel;
        private System.Windows.Forms.PictureBox pbZaznaczenie;
        private Aga.Controls.Tree.TreeColumn treeColumn1;
        private Aga.Controls.Tree.TreeColumn treeColumn2;
        private Aga.Controls.Tree.TreeColumn treeColumn3;
        private CollapsiblePanel collapsiblePanel1;
        private System.Windows.Forms.CheckBox cbOznaczKolorem;
        private System.Windows.Forms.Label lListaMapowan;
        private szButton szUsunMapowanie;
        private System.Windows.Forms.ComboBox cbListaMapowan;
        private System.Windows.Forms.Label lWersjaAdresMapowanejKomorki;
        private System.Windows.Forms.Label lWersja;
        private System.Windows.Forms.TextBox tbWersjaAdresMapowanejKomorki;
        private Line lnWersja;
        private System.Windows.Forms.Button bWersjaWyczysc;
        private System.Windows.Forms.Button bWersjaMapuj;
        private SearchTextBox tbSzukaj;
        private System.Windows.Forms.Button bW;
        private System.Windows.Forms.Button bK;
        private System.Windows.Forms.Button bA;
    }
}
