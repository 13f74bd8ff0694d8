namespace MireMex.Model.Struktura.Uprawnienia
{
    partial class EdytorUprawnienModelu
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.cbPosiadaKontroleUprawnien = new System.Windows.Forms.CheckBox();
            this.tvWymiary = new Aga.Controls.Tree.TreeViewAdv();
            this.tcWymiarNazwa = new Aga.Controls.Tree.TreeColumn();
            this.tcWymiarDostepny = new Aga.Controls.Tree.TreeColumn();
            this.niWymiarIkona = new Aga.Controls.Tree.NodeControls.NodeIcon();
            this.ntbWymiarNazwa = new Aga.Controls.Tree.NodeControls.NodeTextBox();
            this.niWymiarDostepny = new Aga.Controls.Tree.NodeControls.NodeIcon();
            this.bGroupAdd = new System.Windows.Forms.Button();
            this.bGroupDelete = new System.Windows.Forms.Button();
            this.bGroupEdit = new System.Windows.Forms.Button();
            this.bUserEdit = new System.Windows.Forms.Button();
            this.bUserDelete = new System.Windows.Forms.Button();
            this.bUserAdd = new System.Windows.Forms.Button();
            this.tvGrupyUzytkownicy = new Aga.Controls.Tree.TreeViewAdv();
            this.tcGrupaUzytkownikNazwa = new Aga.Controls.Tree.TreeColumn();
            this.tcGrupaUzytkownikLogin = new Aga.Controls.Tree.TreeColumn();
            this.niGrupaUzytkownikIkona = new Aga.Controls.Tree.NodeControls.NodeIcon();
            this.ntbGrupaUzytkownikNazwa = new Aga.Controls.Tree.NodeControls.NodeTextBox();
            this.ntbGrupaUzytkownikLogin = new Aga.Controls.Tree.NodeControls.NodeTextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tvMiary = new Aga.Controls.Tree.TreeViewAdv();
            this.tcMiaraNazwa = new Aga.Controls.Tree.TreeColumn();
            this.tcMiaraOdczyt = new Aga.Controls.Tree.TreeColumn();
            this.tcMiaraZapis = new Aga.Controls.Tree.TreeColumn();
            this.niMiaraIkona = new Aga.Controls.Tree.NodeControls.NodeIcon();
            this.ntbMiaraNazwa = new Aga.Controls.Tree.NodeControls.NodeTextBox();
            this.niMiaraOdczyt = new Aga.Controls.Tree.NodeControls.NodeIcon();
            this.niMiaraZapis = new Aga.Controls.Tree.NodeControls.NodeIcon();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.line1 = new global::MireMex.Kontrolki.Line();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbPosiadaKontroleUprawnien
            // 
            this.cbPosiadaKontroleUprawnien.AutoSize = true;
            this.cbPosiadaKontroleUprawnien.Location = new System.Drawing.Point(3, 3);
            this.cbPosiadaKontroleUprawnien.Name = "cbPosiadaKontroleUprawnien";
            this.cbPosiadaKontroleUprawnien.Size = new System.Drawing.Size(188, 17);
            this.cbPosiadaKontroleUprawnien.TabIndex = 1;
            this.cbPosiadaKontroleUprawnien.Text = "Model posiada kontrolę uprawnień";
            this.cbPosiadaKontroleUprawnien.UseVisualStyleBackColor = true;
            this.cbPosiadaKontroleUprawnien.CheckedChanged += new System.EventHandler(this.cbPosiadaKontroleUprawnien_CheckedChanged);
            // 
            // tvWymiary
            // 
            this.tvWymiary.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tvWymiary.BackColor = System.Drawing.SystemColors.Window;
            this.tvWymiary.Columns.Add(this.tcWymiarNazwa);
            this.tvWymiary.Columns.Add(this.tcWymiarDostepny);
            this.tvWymiary.CurrentNode = null;
            this.tvWymiary.Cursor = System.Windows.Forms.Cursors.Default;
            this.tvWymiary.DefaultToolTipProvider = null;
            this.tvWymiary.DragDropMarkColor = System.Drawing.Color.Black;
            this.tvWymiary.Enabled = false;
            this.tvWymiary.FullRowSelect = true;
            this.tvWymiary.LineColor = System.Drawing.SystemColors.ControlDark;
            this.tvWymiary.Location = new System.Drawing.Point(6, 40);
            this.tvWymiary.Model = null;
            this.tvWymiary.Name = "tvWymiary";
            this.tvWymiary.NodeControls.Add(this.niWymiarIkona);
            this.tvWymiary.NodeControls.Add(this.ntbWymiarNazwa);
            this.tvWymiary.NodeControls.Add(this.niWymiarDostepny);
            this.tvWymiary.SelectedNode = null;
            this.tvWymiary.Size = new System.Drawing.Size(446, 229);
            this.tvWymiary.TabIndex = 57;
            this.tvWymiary.Text = "treeViewAdv1";
            this.tvWymiary.UseColumns = true;
            this.tvWymiary.NodeMouseClick += new System.EventHandler<Aga.Controls.Tree.TreeNodeAdvMouseEventArgs>(this.tvWymiary_NodeMouseClick);
            this.tvWymiary.Resize += new System.EventHandler(this.tvWymiary_Resize);
            // 
            // tcWymiarNazwa
            // 
            this.tcWymiarNazwa.Header = "Nazwa wymiaru";
            this.tcWymiarNazwa.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tcWymiarNazwa.TooltipText = null;
            // 
            // tcWymiarDostepny
            // 
            this.tcWymiarDostepny.Header = "Dostępny";
            this.tcWymiarDostepny.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tcWymiarDostepny.TooltipText = null;
            // 
            // niWymiarIkona
            // 
            this.niWymiarIkona.DataPropertyName = "Ikona";
            this.niWymiarIkona.LeftMargin = 1;
            this.niWymiarIkona.ParentColumn = this.tcWymiarNazwa;
            // 
            // ntbWymiarNazwa
            // 
            this.ntbWymiarNazwa.DataPropertyName = "Nazwa";
            this.ntbWymiarNazwa.EditEnabled = false;
            this.ntbWymiarNazwa.IncrementalSearchEnabled = true;
            this.ntbWymiarNazwa.LeftMargin = 3;
            this.ntbWymiarNazwa.ParentColumn = this.tcWymiarNazwa;
            // 
            // niWymiarDostepny
            // 
            this.niWymiarDostepny.DataPropertyName = "IkonaDostepny";
            this.niWymiarDostepny.LeftMargin = 1;
            this.niWymiarDostepny.ParentColumn = this.tcWymiarDostepny;
            // 
            // bGroupAdd
            // 
            this.bGroupAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bGroupAdd.BackgroundImage = global::MireMex.Properties.Resources.group_add;
            this.bGroupAdd.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bGroupAdd.Location = new System.Drawing.Point(298, 26);
            this.bGroupAdd.Name = "bGroupAdd";
            this.bGroupAdd.Padding = new System.Windows.Forms.Padding(16, 0, 0, 0);
            this.bGroupAdd.Size = new System.Drawing.Size(163, 24);
            this.bGroupAdd.TabIndex = 59;
            this.bGroupAdd.Text = "Dodaj grupę";
            this.bGroupAdd.UseVisualStyleBackColor = true;
            this.bGroupAdd.Click += new System.EventHandler(this.bGroupAdd_Click);
            // 
            // bGroupDelete
            // 
            this.bGroupDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bGroupDelete.BackgroundImage = global::MireMex.Properties.Resources.group_delete;
            this.bGroupDelete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bGroupDelete.Location = new System.Drawing.Point(332, 123);
            this.bGroupDelete.Name = "bGroupDelete";
            this.bGroupDelete.Padding = new System.Windows.Forms.Padding(16, 0, 0, 0);
            this.bGroupDelete.Size = new System.Drawing.Size(129, 24);
            this.bGroupDelete.TabIndex = 60;
            this.bGroupDelete.Text = "Usuń grupę";
            this.bGroupDelete.UseVisualStyleBackColor = true;
            this.bGroupDelete.Click += new System.EventHandler(this.bGroupDelete_Click);
            // 
            // bGroupEdit
            // 
            this.bGroupEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bGroupEdit.BackgroundImage = global::MireMex.Properties.Resources.group_edit;
            this.bGroupEdit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bGroupEdit.Location = new System.Drawing.Point(332, 94);
            this.bGroupEdit.Name = "bGroupEdit";
            this.bGroupEdit.Padding = new System.Windows.Forms.Padding(16, 0, 0, 0);
            this.bGroupEdit.Size = new System.Drawing.Size(129, 24);
            this.bGroupEdit.TabIndex = 61;
            this.bGroupEdit.Text = "Edytuj grupę";
            this.bGroupEdit.UseVisualStyleBackColor = true;
            this.bGroupEdit.Click += new System.EventHandler(this.bGroupEdit_Click);
            // 
            // bUserEdit
            // 
            this.bUserEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bUserEdit.BackgroundImage = global::MireMex.Properties.Resources.user_edit;
            this.bUserEdit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bUserEdit.Location = new System.Drawing.Point(298, 94);
            this.bUserEdit.Name = "bUserEdit";
            this.bUserEdit.Padding = new System.Windows.Forms.Padding(16, 0, 0, 0);
            this.bUserEdit.Size = new System.Drawing.Size(163, 24);
            this.bUserEdit.TabIndex = 65;
            this.bUserEdit.Text = "Edytuj użytkownika";
            this.bUserEdit.UseVisualStyleBackColor = true;
            this.bUserEdit.Click += new System.EventHandler(this.bUserEdit_Click);
            // 
            // bUserDelete
            // 
            this.bUserDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bUserDelete.BackgroundImage = global::MireMex.Properties.Resources.user_delete;
            this.bUserDelete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bUserDelete.Location = new System.Drawing.Point(298, 123);
            this.bUserDelete.Name = "bUserDelete";
            this.bUserDelete.Padding = new System.Windows.Forms.Padding(16, 0, 0, 0);
            this.bUserDelete.Size = new System.Drawing.Size(163, 24);
            this.bUserDelete.TabIndex = 64;
            this.bUserDelete.Text = "Usuń użytkownika";
            this.bUserDelete.UseVisualStyleBackColor = true;
            this.bUserDelete.Click += new System.EventHandler(this.bUserDelete_Click);
            // 
            // bUserAdd
            // 
            this.bUserAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bUserAdd.BackgroundImage = global::MireMex.Properties.Resources.user_add;
            this.bUserAdd.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bUserAdd.Location = new System.Drawing.Point(298, 56);
            this.bUserAdd.Name = "bUserAdd";
            this.bUserAdd.Padding = new System.Windows.Forms.Padding(16, 0, 0, 0);
            this.bUserAdd.Size = new System.Drawing.Size(163, 24);
            this.bUserAdd.TabIndex = 63;
            this.bUserAdd.Text = "Dodaj użytkownika";
            this.bUserAdd.UseVisualStyleBackColor = true;
            this.bUserAdd.Click += new System.EventHandler(this.bUserAdd_Click);
            // 
            // tvGrupyUzytkownicy
            // 
            this.tvGrupyUzytkownicy.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tvGrupyUzytkownicy.BackColor = System.Drawing.SystemColors.Window;
            this.tvGrupyUzytkownicy.Columns.Add(this.tcGrupaUzytkownikNazwa);
            this.tvGrupyUzytkownicy.Columns.Add(this.tcGrupaUzytkownikLogin);
            this.tvGrupyUzytkownicy.CurrentNode = null;
            this.tvGrupyUzytkownicy.Cursor = System.Windows.Forms.Cursors.Default;
            this.tvGrupyUzytkownicy.DefaultToolTipProvider = null;
            this.tvGrupyUzytkownicy.DragDropMarkColor = System.Drawing.Color.Black;
            this.tvGrupyUzytkownicy.FullRowSelect = true;
            this.tvGrupyUzytkownicy.LineColor = System.Drawing.SystemColors.ControlDark;
            this.tvGrupyUzytkownicy.Location = new System.Drawing.Point(3, 26);
            this.tvGrupyUzytkownicy.Model = null;
            this.tvGrupyUzytkownicy.Name = "tvGrupyUzytkownicy";
            this.tvGrupyUzytkownicy.NodeControls.Add(this.niGrupaUzytkownikIkona);
            this.tvGrupyUzytkownicy.NodeControls.Add(this.ntbGrupaUzytkownikNazwa);
            this.tvGrupyUzytkownicy.NodeControls.Add(this.ntbGrupaUzytkownikLogin);
            this.tvGrupyUzytkownicy.RowHeight = 18;
            this.tvGrupyUzytkownicy.SelectedNode = null;
            this.tvGrupyUzytkownicy.Size = new System.Drawing.Size(289, 121);
            this.tvGrupyUzytkownicy.TabIndex = 67;
            this.tvGrupyUzytkownicy.Text = "treeViewAdv1";
            this.tvGrupyUzytkownicy.UseColumns = true;
            this.tvGrupyUzytkownicy.NodeMouseClick += new System.EventHandler<Aga.Controls.Tree.TreeNodeAdvMouseEventArgs>(this.tvGrupyUzytkownicy_NodeMouseClick);
            this.tvGrupyUzytkownicy.SelectionChanged += new System.EventHandler(this.tvGrupyUzytkownicy_SelectionChanged);
            this.tvGrupyUzytkownicy.Resize += new System.EventHandler(this.tvGrupyUzytkownicy_Resize);
            // 
            // tcGrupaUzytkownikNazwa
            // 
            this.tcGrupaUzytkownikNazwa.Header = "Nazwa";
            this.tcGrupaUzytkownikNazwa.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tcGrupaUzytkownikNazwa.TooltipText = null;
            this.tcGrupaUzytkownikNazwa.Width = 100;
            // 
            // tcGrupaUzytkownikLogin
            // 
            this.tcGrupaUzytkownikLogin.Header = "Login";
            this.tcGrupaUzytkownikLogin.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tcGrupaUzytkownikLogin.TooltipText = null;
            this.tcGrupaUzytkownikLogin.Width = 100;
            // 
            // niGrupaUzytkownikIkona
            // 
            this.niGrupaUzytkownikIkona.DataPropertyName = "Ikona";
            this.niGrupaUzytkownikIkona.LeftMargin = 1;
            this.niGrupaUzytkownikIkona.ParentColumn = this.tcGrupaUzytkownikNazwa;
            // 
            // ntbGrupaUzytkownikNazwa
            // 
            this.ntbGrupaUzytkownikNazwa.DataPropertyName = "Nazwa";
            this.ntbGrupaUzytkownikNazwa.EditEnabled = false;
            this.ntbGrupaUzytkownikNazwa.IncrementalSearchEnabled = true;
            this.ntbGrupaUzytkownikNazwa.LeftMargin = 3;
            this.ntbGrupaUzytkownikNazwa.ParentColumn = this.tcGrupaUzytkownikNazwa;
            // 
            // ntbGrupaUzytkownikLogin
            // 
            this.ntbGrupaUzytkownikLogin.DataPropertyName = "Login";
            this.ntbGrupaUzytkownikLogin.EditEnabled = false;
            this.ntbGrupaUzytkownikLogin.IncrementalSearchEnabled = true;
            this.ntbGrupaUzytkownikLogin.LeftMargin = 3;
            this.ntbGrupaUzytkownikLogin.ParentColumn = this.tcGrupaUzytkownikLogin;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.tvMiary);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.tvWymiary);
            this.groupBox1.Location = new System.Drawing.Point(3, 153);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(458, 436);
            this.groupBox1.TabIndex = 68;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Uprawnienia zaznaczonego użytkownika";
            // 
            // tvMiary
            // 
            this.tvMiary.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tvMiary.BackColor = System.Drawing.SystemColors.Window;
            this.tvMiary.Columns.Add(this.tcMiaraNazwa);
            this.tvMiary.Columns.Add(this.tcMiaraOdczyt);
            this.tvMiary.Columns.Add(this.tcMiaraZapis);
            this.tvMiary.CurrentNode = null;
            this.tvMiary.Cursor = System.Windows.Forms.Cursors.Default;
            this.tvMiary.DefaultToolTipProvider = null;
            this.tvMiary.DragDropMarkColor = System.Drawing.Color.Black;
            this.tvMiary.Enabled = false;
            this.tvMiary.FullRowSelect = true;
            this.tvMiary.LineColor = System.Drawing.SystemColors.ControlDark;
            this.tvMiary.Location = new System.Drawing.Point(6, 297);
            this.tvMiary.Model = null;
            this.tvMiary.Name = "tvMiary";
            this.tvMiary.NodeControls.Add(this.niMiaraIkona);
            this.tvMiary.NodeControls.Add(this.ntbMiaraNazwa);
            this.tvMiary.NodeControls.Add(this.niMiaraOdczyt);
            this.tvMiary.NodeControls.Add(this.niMiaraZapis);
            this.tvMiary.SelectedNode = null;
            this.tvMiary.Size = new System.Drawing.Size(446, 133);
            this.tvMiary.TabIndex = 60;
            this.tvMiary.Text = "tvMiary";
            this.tvMiary.UseColumns = true;
            this.tvMiary.NodeMouseClick += new System.EventHandler<Aga.Controls.Tree.TreeNodeAdvMouseEventArgs>(this.tvMiary_NodeMouseClick);
            this.tvMiary.Resize += new System.EventHandler(this.tvMiary_Resize);
            // 
            // tcMiaraNazwa
            // 
            this.tcMiaraNazwa.Header = "Nazwa";
            this.tcMiaraNazwa.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tcMiaraNazwa.TooltipText = null;
            // 
            // tcMiaraOdczyt
            // 
            this.tcMiaraOdczyt.Header = "Odczyt";
            this.tcMiaraOdczyt.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tcMiaraOdczyt.TooltipText = null;
            // 
            // tcMiaraZapis
            // 
            this.tcMiaraZapis.Header = "Zapis";
            this.tcMiaraZapis.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tcMiaraZapis.TooltipText = null;
            // 
            // niMiaraIkona
            // 
            this.niMiaraIkona.DataPropertyName = "Ikona";
            this.niMiaraIkona.LeftMargin = 1;
            this.niMiaraIkona.ParentColumn = this.tcMiaraNazwa;
            // 
            // ntbMiaraNazwa
            // 
            this.ntbMiaraNazwa.DataPropertyName = "Nazwa";
            this.ntbMiaraNazwa.EditEnabled = false;
            this.ntbMiaraNazwa.IncrementalSearchEnabled = true;
            this.ntbMiaraNazwa.LeftMargin = 3;
            this.ntbMiaraNazwa.ParentColumn = this.tcMiaraNazwa;
            // 
            // niMiaraOdczyt
            // 
            this.niMiaraOdczyt.DataPropertyName = "IkonaOdczyt";
            this.niMiaraOdczyt.LeftMargin = 1;
            this.niMiaraOdczyt.ParentColumn = this.tcMiaraOdczyt;
            // 
            // niMiaraZapis
            // 
            this.niMiaraZapis.DataPropertyName = "IkonaZapis";
            this.niMiaraZapis.LeftMargin = 1;
            this.niMiaraZapis.ParentColumn = this.tcMiaraZapis;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 280);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(106, 13);
            this.label2.TabIndex = 59;
            this.label2.Text = "Uprawnienia do miar:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(228, 13);
            this.label1.TabIndex = 58;
            this.label1.Text = "Uprawnienia do obiektów atrybutów wymiarów:";
            // 
            // line1
            // 
            this.line1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.line1.DownRightColor = System.Drawing.Color.Black;
            this.line1.Horizontal = true;
            this.line1.Location = new System.Drawing.Point(298, 86);
            this.line1.Name = "line1";
            this.line1.Size = new System.Drawing.Size(163, 2);
            this.line1.TabIndex = 66;
            this.line1.UpperLeftColor = System.Drawing.Color.White;
            // 
            // EdytorUprawnienModelu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(223)))), ((int)(((byte)(240)))));
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.tvGrupyUzytkownicy);
            this.Controls.Add(this.line1);
            this.Controls.Add(this.bUserEdit);
            this.Controls.Add(this.bUserDelete);
            this.Controls.Add(this.bUserAdd);
            this.Controls.Add(this.bGroupEdit);
            this.Controls.Add(this.bGroupDelete);
            this.Controls.Add(this.bGroupAdd);
            this.Controls.Add(this.cbPosiadaKontroleUprawnien);
            this.Name = "EdytorUprawnienModelu";
            this.Size = new System.Drawing.Size(464, 592);
            this.Leave += new System.EventHandler(this.EdytorUprawnienModelu_Leave);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox cbPosiadaKontroleUprawnien;
        private Aga.Controls.Tree.TreeViewAdv tvWymiary;
        private System.Windows.Forms.Button bGroupAdd;
        private System.Windows.Forms.Button bGroupDelete;
        private System.Windows.Forms.Button bGroupEdit;
        private System.Windows.Forms.Button bUserEdit;
        private System.Windows.Forms.Button bUserDelete;
        private System.Windows.Forms.Button bUserAdd;
        private global::MireMex.Kontrolki.Line line1;
        private Aga.Controls.Tree.TreeViewAdv tvGrupyUzytkownicy;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private Aga.Controls.Tree.TreeViewAdv tvMiary;
        private Aga.Controls.Tree.TreeColumn tcGrupaUzytkownikNazwa;
        private Aga.Controls.Tree.TreeColumn tcGrupaUzytkownikLogin;
        private Aga.Controls.Tree.NodeControls.NodeIcon niGrupaUzytkownikIkona;
        private Aga.Controls.Tree.NodeControls.NodeTextBox ntbGrupaUzytkownikNazwa;
        private Aga.Controls.Tree.NodeControls.NodeTextBox ntbGrupaUzytkownikLogin;
        private Aga.Controls.Tree.TreeColumn tcWymiarNazwa;
        private Aga.Controls.Tree.TreeColumn tcWymiarDostepny;
        private Aga.Controls.Tree.NodeControls.NodeIcon niWymiarIkona;
        private Aga.Controls.Tree.NodeControls.NodeTextBox ntbWymiarNazwa;
        private Aga.Controls.Tree.TreeColumn tcMiaraNazwa;
        private Aga.Controls.Tree.TreeColumn tcMiaraOdczyt;
        private Aga.Controls.Tree.NodeControls.NodeTextBox ntbMiaraNazwa;
        private Aga.Controls.Tree.NodeControls.NodeIcon niMiaraOdczyt;
        private Aga.Controls.Tree.NodeControls.NodeIcon niMiaraIkona;
        private Aga.Controls.Tree.NodeControls.NodeIcon niWymiarDostepny;
        private Aga.Controls.Tree.TreeColumn tcMiaraZapis;
        private Aga.Controls.Tree.NodeControls.NodeIcon niMiaraZapis;
    }
}
