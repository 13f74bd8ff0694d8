using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MireMex.Kontrolki
{
    public class szProjektowanieModelu : System.Windows.Forms.UserControl
    {
        private enum KierunekPrzesuniecia { kpWLewo, kpWGore, kpWDol, kpWPrawo }
        /// <summary>
        /// Wymagana zmienna projektanta.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Wyczyść wszystkie używane zasoby.
        /// </summary>
        /// <param name="disposing">prawda, jeżeli zarządzane zasoby powinny zostać zlikwidowane; Fałsz w przeciwnym wypadku.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tpModel = new System.Windows.Forms.TabPage();
            this.tvModel = new Aga.Controls.Tree.TreeViewAdv();
            this.treeColumn1 = new Aga.Controls.Tree.TreeColumn();
            this.modelNCCheckBox = new Aga.Controls.Tree.NodeControls.NodeCheckBox();
            this.modelNCIkonaWezla = new Aga.Controls.Tree.NodeControls.NodeIcon();
            this.modelNCNazwaWezla = new Aga.Controls.Tree.NodeControls.NodeTextBox();
            this.cpListaNazwPoziomow = new MireMex.Kontrolki.CollapsiblePanel();
            this.bmNazwaPoziomuWDol = new MireMex.Kontrolki.szButton();
            this.bmNazwaPoziomuWGore = new MireMex.Kontrolki.szButton();
            this.bmNazwaPoziomuUsun = new MireMex.Kontrolki.szButton();
            this.bmNazwaPoziomuEdytuj = new MireMex.Kontrolki.szButton();
            this.bmNazwaPoziomuDodaj = new MireMex.Kontrolki.szButton();
            this.lbNazwyPoziomow = new System.Windows.Forms.ListBox();
            this.lListaNazwPoziomow = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.tbSzukaj = new MireMex.Kontrolki.SearchTextBox();
            this.cbBrakModeluBiznesowego = new System.Windows.Forms.CheckBox();
            this.bmDrzewo_Importuj = new MireMex.Kontrolki.szButton();
            this.bmDrzewo_Usun = new MireMex.Kontrolki.szButton();
            this.bmDrzewo_Wlasciwosci = new MireMex.Kontrolki.szButton();
            this.bmDrzewo_DodajGlowny = new MireMex.Kontrolki.szButton();
            this.bmPrzesun_Lewo = new MireMex.Kontrolki.szButton();
            this.bmPrzesun_Gora = new MireMex.Kontrolki.szButton();
            this.bmDrzewo_DodajPodrzedny = new MireMex.Kontrolki.szButton();
            this.bmPrzesun_Prawo = new MireMex.Kontrolki.szButton();
            this.bmDrzewo_DodajPo = new MireMex.Kontrolki.szButton();
            this.bmPrzesun_Dol = new MireMex.Kontrolki.szButton();
            this.bmDrzewo_DodajPrzed = new MireMex.Kontrolki.szButton();
            this.tpMiary = new System.Windows.Forms.TabPage();
            this.szEdytorMiarModelu = new MireMex.Model.Struktura.Miary.EdytorMiarModelu();
            this.tpWymiary = new System.Windows.Forms.TabPage();
            this.szEdytorWymiarowModelu = new MireMex.Model.Struktura.Wymiary.EdytorWymiarowModelu();
            this.tpWymiaryWspolne = new System.Windows.Forms.TabPage();
            this.szEdytorWymiarowWspolnych1 = new MireMex.Model.Struktura.Wymiary.EdytorWymiarowWspolnych();
            this.tpWersjonowanieModelu = new System.Windows.Forms.TabPage();
            this.szWersjonowanieMiarModelu = new MireMex.Kontrolki.szWersjonowanieMiarModelu();
            this.tpWlasciwosciModelu = new System.Windows.Forms.TabPage();
            this.szWlasciwosciModelu = new MireMex.Kontrolki.szWlasciwosciModelu();
            this.tpUprawnienia = new System.Windows.Forms.TabPage();
            this.szUprawnieniaModelu1 = new MireMex.Model.Struktura.Uprawnienia.EdytorUprawnienModelu();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.miaraNCNazwaMiary = new Aga.Controls.Tree.NodeControls.NodeTextBox();
            this.miaraNCTypMiary = new Aga.Controls.Tree.NodeControls.NodeIcon();
            this.wymiarNCIkona = new Aga.Controls.Tree.NodeControls.NodeIcon();
            this.wymiarNCNazwaWymiaru = new Aga.Controls.Tree.NodeControls.NodeTextBox();
            this.wymiarNCTypWymiaru2 = new Aga.Controls.Tree.NodeControls.NodeIcon();
            this.tabControl.SuspendLayout();
            this.tpModel.SuspendLayout();
            this.cpListaNazwPoziomow.SuspendLayout();
            this.panel3.SuspendLayout();
            this.tpMiary.SuspendLayout();
            this.tpWymiary.SuspendLayout();
            this.tpWymiaryWspolne.SuspendLayout();
            this.tpWersjonowanieModelu.SuspendLayout();
            this.tpWlasciwosciModelu.SuspendLayout();
            this.tpUprawnienia.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.Controls.Add(this.tpModel);
            this.tabControl.Controls.Add(this.tpMiary);
            this.tabControl.Controls.Add(this.tpWymiary);
            this.tabControl.Controls.Add(this.tpWymiaryWspolne);
            this.tabControl.Controls.Add(this.tpWersjonowanieModelu);
            this.tabControl.Controls.Add(this.tpWlasciwosciModelu);
            this.tabControl.Controls.Add(this.tpUprawnienia);
            this.tabControl.Location = new System.Drawing.Point(3, 3);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(509, 586);
            this.tabControl.TabIndex = 40;
            this.tabControl.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControl_Selecting);
            this.tabControl.Deselecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControl_Deselecting);
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            // 
            // tpModel
            // 
            this.tpModel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(230)))), ((int)(((byte)(244)))));
            this.tpModel.Controls.Add(this.tvModel);
            this.tpModel.Controls.Add(this.cpListaNazwPoziomow);
            this.tpModel.Controls.Add(this.panel3);
            this.tpModel.Location = new System.Drawing.Point(4, 22);
            this.tpModel.Name = "tpModel";
            this.tpModel.Padding = new System.Windows.Forms.Padding(3);
            this.tpModel.Size = new System.Drawing.Size(501, 560);
            this.tpModel.TabIndex = 0;
            this.tpModel.Text = "Model";
            this.tpModel.UseVisualStyleBackColor = true;
            // 
            // tvModel
            // 
            this.tvModel.AllowDrop = true;
            this.tvModel.BackColor = System.Drawing.SystemColors.Window;
            this.tvModel.Columns.Add(this.treeColumn1);
            this.tvModel.CurrentNode = null;
            this.tvModel.Cursor = System.Windows.Forms.Cursors.Default;
            this.tvModel.DefaultToolTipProvider = null;
            this.tvModel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvModel.DragDropMarkColor = System.Drawing.Color.Black;
            this.tvModel.LineColor = System.Drawing.SystemColors.ControlDark;
            this.tvModel.Location = new System.Drawing.Point(3, 54);
            this.tvModel.Model = null;
            this.tvModel.Name = "tvModel";
            this.tvModel.NodeControls.Add(this.modelNCCheckBox);
            this.tvModel.NodeControls.Add(this.modelNCIkonaWezla);
            this.tvModel.NodeControls.Add(this.modelNCNazwaWezla);
            this.tvModel.SelectedNode = null;
            this.tvModel.SelectionMode = Aga.Controls.Tree.TreeSelectionMode.MultiSameParent;
            this.tvModel.Size = new System.Drawing.Size(495, 259);
            this.tvModel.TabIndex = 5;
            this.tvModel.Text = "treeViewAdv1";
            this.tvModel.UseColumns = true;
            this.tvModel.NodeMouseDoubleClick += new System.EventHandler<Aga.Controls.Tree.TreeNodeAdvMouseEventArgs>(this.tvModel_NodeMouseDoubleClick);
            this.tvModel.SelectionChanged += new System.EventHandler(this.tvModel_SelectionChanged);
            this.tvModel.DragOver += new System.Windows.Forms.DragEventHandler(this.tvModel_DragOver);
            this.tvModel.Resize += new System.EventHandler(this.tvModel_Resize);
            this.tvModel.DragDrop += new System.Windows.Forms.DragEventHandler(this.tvModel_DragDrop);
            this.tvModel.NodeMouseClick += new System.EventHandler<Aga.Controls.Tree.TreeNodeAdvMouseEventArgs>(this.tvModel_NodeMouseClick);
            this.tvModel.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tvModel_KeyDown);
            this.tvModel.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.tvModel_ItemDrag);
            // 
            // treeColumn1
            // 
            this.treeColumn1.Header = "Pozycja";
            this.treeColumn1.SortOrder = System.Windows.Forms.SortOrder.None;
            this.treeColumn1.TooltipText = null;
            this.treeColumn1.Width = 300;
            // 
            // modelNCCheckBox
            // 
            this.modelNCCheckBox.DataPropertyName = "Selected";
            this.modelNCCheckBox.LeftMargin = 0;
            this.modelNCCheckBox.ParentColumn = this.treeColumn1;
            // 
            // modelNCIkonaWezla
            // 
            this.modelNCIkonaWezla.DataPropertyName = "Ikona";
            this.modelNCIkonaWezla.LeftMargin = 1;
            this.modelNCIkonaWezla.ParentColumn = this.treeColumn1;
            // 
            // modelNCNazwaWezla
            // 
            this.modelNCNazwaWezla.DataPropertyName = "Nazwa";
            this.modelNCNazwaWezla.IncrementalSearchEnabled = true;
            this.modelNCNazwaWezla.LeftMargin = 3;
            this.modelNCNazwaWezla.ParentColumn = this.treeColumn1;
            // 
            // cpListaNazwPoziomow
            // 
            this.cpListaNazwPoziomow.AllwaysExpandBelowSize = 14;
            this.cpListaNazwPoziomow.Collapsed = false;
            this.cpListaNazwPoziomow.CollapseDirection = MireMex.Kontrolki.CollapsiblePanel.CollapseDirectionEnum.Down;
            this.cpListaNazwPoziomow.CollapseType = MireMex.Kontrolki.CollapsiblePanel.CollapseTypeEnum.Drag;
            this.cpListaNazwPoziomow.Controls.Add(this.bmNazwaPoziomuWDol);
            this.cpListaNazwPoziomow.Controls.Add(this.bmNazwaPoziomuWGore);
            this.cpListaNazwPoziomow.Controls.Add(this.bmNazwaPoziomuUsun);
            this.cpListaNazwPoziomow.Controls.Add(this.bmNazwaPoziomuEdytuj);
            this.cpListaNazwPoziomow.Controls.Add(this.bmNazwaPoziomuDodaj);
            this.cpListaNazwPoziomow.Controls.Add(this.lbNazwyPoziomow);
            this.cpListaNazwPoziomow.Controls.Add(this.lListaNazwPoziomow);
            this.cpListaNazwPoziomow.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.cpListaNazwPoziomow.ExpandedSize = 250;
            this.cpListaNazwPoziomow.Location = new System.Drawing.Point(3, 313);
            this.cpListaNazwPoziomow.MinimumCollapsedSize = 10;
            this.cpListaNazwPoziomow.MinimumExpandedSize = 100;
            this.cpListaNazwPoziomow.Name = "cpListaNazwPoziomow";
            this.cpListaNazwPoziomow.Size = new System.Drawing.Size(495, 244);
            this.cpListaNazwPoziomow.TabIndex = 56;
            // 
            // bmNazwaPoziomuWDol
            // 
            this.bmNazwaPoziomuWDol.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bmNazwaPoziomuWDol.BackColor = System.Drawing.Color.Black;
            this.bmNazwaPoziomuWDol.BackgroundImage = global::MireMex.Properties.Resources.arrow_bottom;
            this.bmNazwaPoziomuWDol.BackgroundImageInactive = global::MireMex.Properties.Resources.arrow_bottom_nieaktywny;
            this.bmNazwaPoziomuWDol.Location = new System.Drawing.Point(468, 148);
            this.bmNazwaPoziomuWDol.MaximumSize = new System.Drawing.Size(999999, 23);
            this.bmNazwaPoziomuWDol.MinimumSize = new System.Drawing.Size(1, 23);
            this.bmNazwaPoziomuWDol.Name = "bmNazwaPoziomuWDol";
            this.bmNazwaPoziomuWDol.Size = new System.Drawing.Size(22, 23);
            this.bmNazwaPoziomuWDol.TabIndex = 38;
            this.toolTip.SetToolTip(this.bmNazwaPoziomuWDol, "przesuń w dół");
            this.bmNazwaPoziomuWDol.Transparent = true;
            this.bmNazwaPoziomuWDol.Click += new System.EventHandler(this.bmNazwaPoziomuWDol_Click);
            // 
            // bmNazwaPoziomuWGore
            // 
            this.bmNazwaPoziomuWGore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bmNazwaPoziomuWGore.BackColor = System.Drawing.Color.Black;
            this.bmNazwaPoziomuWGore.BackgroundImage = global::MireMex.Properties.Resources.arrow_top;
            this.bmNazwaPoziomuWGore.BackgroundImageInactive = global::MireMex.Properties.Resources.arrow_top_nieaktywny;
            this.bmNazwaPoziomuWGore.Location = new System.Drawing.Point(468, 119);
            this.bmNazwaPoziomuWGore.MaximumSize = new System.Drawing.Size(999999, 23);
            this.bmNazwaPoziomuWGore.MinimumSize = new System.Drawing.Size(1, 23);
            this.bmNazwaPoziomuWGore.Name = "bmNazwaPoziomuWGore";
            this.bmNazwaPoziomuWGore.Size = new System.Drawing.Size(22, 23);
            this.bmNazwaPoziomuWGore.TabIndex = 37;
            this.toolTip.SetToolTip(this.bmNazwaPoziomuWGore, "przesuń w górę");
            this.bmNazwaPoziomuWGore.Transparent = true;
            this.bmNazwaPoziomuWGore.Click += new System.EventHandler(this.bmNazwaPoziomuWGore_Click);
            // 
            // bmNazwaPoziomuUsun
            // 
            this.bmNazwaPoziomuUsun.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bmNazwaPoziomuUsun.BackColor = System.Drawing.Color.Black;
            this.bmNazwaPoziomuUsun.BackgroundImage = global::MireMex.Properties.Resources.ikona_tekst_usun;
            this.bmNazwaPoziomuUsun.BackgroundImageInactive = global::MireMex.Properties.Resources.arrow_left_nieaktywny;
            this.bmNazwaPoziomuUsun.Location = new System.Drawing.Point(468, 90);
            this.bmNazwaPoziomuUsun.MaximumSize = new System.Drawing.Size(999999, 23);
            this.bmNazwaPoziomuUsun.MinimumSize = new System.Drawing.Size(1, 23);
            this.bmNazwaPoziomuUsun.Name = "bmNazwaPoziomuUsun";
            this.bmNazwaPoziomuUsun.Size = new System.Drawing.Size(22, 23);
            this.bmNazwaPoziomuUsun.TabIndex = 36;
            this.toolTip.SetToolTip(this.bmNazwaPoziomuUsun, "usuń");
            this.bmNazwaPoziomuUsun.Transparent = true;
            this.bmNazwaPoziomuUsun.Click += new System.EventHandler(this.bmNazwaPoziomuUsun_Click);
            // 
            // bmNazwaPoziomuEdytuj
            // 
            this.bmNazwaPoziomuEdytuj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bmNazwaPoziomuEdytuj.BackColor = System.Drawing.Color.Black;
            this.bmNazwaPoziomuEdytuj.BackgroundImage = global::MireMex.Properties.Resources.ikona_tekst_edytuj;
            this.bmNazwaPoziomuEdytuj.BackgroundImageInactive = global::MireMex.Properties.Resources.arrow_left_nieaktywny;
            this.bmNazwaPoziomuEdytuj.Location = new System.Drawing.Point(468, 61);
            this.bmNazwaPoziomuEdytuj.MaximumSize = new System.Drawing.Size(999999, 23);
            this.bmNazwaPoziomuEdytuj.MinimumSize = new System.Drawing.Size(1, 23);
            this.bmNazwaPoziomuEdytuj.Name = "bmNazwaPoziomuEdytuj";
            this.bmNazwaPoziomuEdytuj.Size = new System.Drawing.Size(22, 23);
            this.bmNazwaPoziomuEdytuj.TabIndex = 35;
            this.toolTip.SetToolTip(this.bmNazwaPoziomuEdytuj, "edytuj");
            this.bmNazwaPoziomuEdytuj.Transparent = true;
            this.bmNazwaPoziomuEdytuj.Click += new System.EventHandler(this.bmNazwaPoziomuEdytuj_Click);
            // 
            // bmNazwaPoziomuDodaj
            // 
            this.bmNazwaPoziomuDodaj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bmNazwaPoziomuDodaj.BackColor = System.Drawing.Color.Black;
            this.bmNazwaPoziomuDodaj.BackgroundImage = global::MireMex.Properties.Resources.ikona_tekst_dodaj;
            this.bmNazwaPoziomuDodaj.BackgroundImageInactive = global::MireMex.Properties.Resources.arrow_left_nieaktywny;
            this.bmNazwaPoziomuDodaj.Location = new System.Drawing.Point(468, 32);
            this.bmNazwaPoziomuDodaj.MaximumSize = new System.Drawing.Size(999999, 23);
            this.bmNazwaPoziomuDodaj.MinimumSize = new System.Drawing.Size(1, 23);
            this.bmNazwaPoziomuDodaj.Name = "bmNazwaPoziomuDodaj";
            this.bmNazwaPoziomuDodaj.Size = new System.Drawing.Size(22, 23);
            this.bmNazwaPoziomuDodaj.TabIndex = 34;
            this.toolTip.SetToolTip(this.bmNazwaPoziomuDodaj, "dodaj nazwę poziomu");
            this.bmNazwaPoziomuDodaj.Transparent = true;
            this.bmNazwaPoziomuDodaj.Click += new System.EventHandler(this.bmNazwaPoziomuDodaj_Click);
            // 
            // lbNazwyPoziomow
            // 
            this.lbNazwyPoziomow.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lbNazwyPoziomow.FormattingEnabled = true;
            this.lbNazwyPoziomow.IntegralHeight = false;
            this.lbNazwyPoziomow.Location = new System.Drawing.Point(6, 32);
            this.lbNazwyPoziomow.Name = "lbNazwyPoziomow";
            this.lbNazwyPoziomow.Size = new System.Drawing.Size(458, 209);
            this.lbNazwyPoziomow.TabIndex = 1;
            this.lbNazwyPoziomow.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lbNazwyPoziomow_MouseDoubleClick);
            this.lbNazwyPoziomow.Resize += new System.EventHandler(this.lbNazwyPoziomow_Resize);
            this.lbNazwyPoziomow.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lbNazwyPoziomow_KeyDown);
            // 
            // lListaNazwPoziomow
            // 
            this.lListaNazwPoziomow.AutoSize = true;
            this.lListaNazwPoziomow.Location = new System.Drawing.Point(3, 16);
            this.lListaNazwPoziomow.Name = "lListaNazwPoziomow";
            this.lListaNazwPoziomow.Size = new System.Drawing.Size(226, 13);
            this.lListaNazwPoziomow.TabIndex = 0;
            this.lListaNazwPoziomow.Text = "Lista nazw poszczególnych poziomów modelu:";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.tbSzukaj);
            this.panel3.Controls.Add(this.cbBrakModeluBiznesowego);
            this.panel3.Controls.Add(this.bmDrzewo_Importuj);
            this.panel3.Controls.Add(this.bmDrzewo_Usun);
            this.panel3.Controls.Add(this.bmDrzewo_Wlasciwosci);
            this.panel3.Controls.Add(this.bmDrzewo_DodajGlowny);
            this.panel3.Controls.Add(this.bmPrzesun_Lewo);
            this.panel3.Controls.Add(this.bmPrzesun_Gora);
            this.panel3.Controls.Add(this.bmDrzewo_DodajPodrzedny);
            this.panel3.Controls.Add(this.bmPrzesun_Prawo);
            this.panel3.Controls.Add(this.bmDrzewo_DodajPo);
            this.panel3.Controls.Add(this.bmPrzesun_Dol);
            this.panel3.Controls.Add(this.bmDrzewo_DodajPrzed);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(3, 3);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(495, 51);
            this.panel3.TabIndex = 55;
            // 
            // tbSzukaj
            // 
            this.tbSzukaj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSzukaj.BackColor = System.Drawing.Color.White;
            this.tbSzukaj.Location = new System.Drawing.Point(410, 5);
            this.tbSzukaj.Name = "tbSzukaj";
            this.tbSzukaj.Size = new System.Drawing.Size(82, 18);
            this.tbSzukaj.TabIndex = 61;
            this.tbSzukaj.OnTextChanged += new MireMex.Kontrolki.SearchTextBox.OnTextChangedDelegate(this.tbSzukaj_OnTextChanged);
            this.tbSzukaj.OnSearchNext += new MireMex.Kontrolki.SearchTextBox.OnSearchNextDelegate(this.tbSzukaj_OnSearchNext);
            // 
            // cbBrakModeluBiznesowego
            // 
            this.cbBrakModeluBiznesowego.AutoSize = true;
            this.cbBrakModeluBiznesowego.Location = new System.Drawing.Point(3, 31);
            this.cbBrakModeluBiznesowego.Name = "cbBrakModeluBiznesowego";
            this.cbBrakModeluBiznesowego.Size = new System.Drawing.Size(256, 17);
            this.cbBrakModeluBiznesowego.TabIndex = 57;
            this.cbBrakModeluBiznesowego.Text = "Projekt nie będzie posiadał modelu biznesowego";
            this.cbBrakModeluBiznesowego.UseVisualStyleBackColor = true;
            this.cbBrakModeluBiznesowego.CheckedChanged += new System.EventHandler(this.cbBrakModeluBiznesowego_CheckedChanged);
            // 
            // bmDrzewo_Importuj
            // 
            this.bmDrzewo_Importuj.BackColor = System.Drawing.Color.Black;
            this.bmDrzewo_Importuj.BackgroundImage = global::MireMex.Properties.Resources.poziom_importuj;
            this.bmDrzewo_Importuj.BackgroundImageInactive = global::MireMex.Properties.Resources.poziom_importuj_nieaktywny;
            this.bmDrzewo_Importuj.Location = new System.Drawing.Point(171, 3);
            this.bmDrzewo_Importuj.MaximumSize = new System.Drawing.Size(999999, 23);
            this.bmDrzewo_Importuj.MinimumSize = new System.Drawing.Size(1, 23);
            this.bmDrzewo_Importuj.Name = "bmDrzewo_Importuj";
            this.bmDrzewo_Importuj.Size = new System.Drawing.Size(22, 23);
            this.bmDrzewo_Importuj.TabIndex = 52;
            this.toolTip.SetToolTip(this.bmDrzewo_Importuj, "importuj");
            this.bmDrzewo_Importuj.Transparent = true;
            this.bmDrzewo_Importuj.Click += new System.EventHandler(this.bmDrzewo_Importuj_Click);
            // 
            // bmDrzewo_Usun
            // 
            this.bmDrzewo_Usun.BackColor = System.Drawing.Color.Black;
            this.bmDrzewo_Usun.BackgroundImage = global::MireMex.Properties.Resources.poziom_usun;
            this.bmDrzewo_Usun.BackgroundImageInactive = global::MireMex.Properties.Resources.poziom_usun_nieaktywny;
            this.bmDrzewo_Usun.Location = new System.Drawing.Point(115, 3);
            this.bmDrzewo_Usun.MaximumSize = new System.Drawing.Size(999999, 23);
            this.bmDrzewo_Usun.MinimumSize = new System.Drawing.Size(1, 23);
            this.bmDrzewo_Usun.Name = "bmDrzewo_Usun";
            this.bmDrzewo_Usun.Size = new System.Drawing.Size(22, 23);
            this.bmDrzewo_Usun.TabIndex = 51;
            this.toolTip.SetToolTip(this.bmDrzewo_Usun, "usuń element");
            this.bmDrzewo_Usun.Transparent = true;
            this.bmDrzewo_Usun.Click += new System.EventHandler(this.bmDrzewo_Usun_Click);
            // 
            // bmDrzewo_Wlasciwosci
            // 
            this.bmDrzewo_Wlasciwosci.BackColor = System.Drawing.Color.Black;
            this.bmDrzewo_Wlasciwosci.BackgroundImage = global::MireMex.Properties.Resources.poziom_wlasciwosci;
            this.bmDrzewo_Wlasciwosci.BackgroundImageInactive = global::MireMex.Properties.Resources.poziom_wlasciwosci_nieaktywny;
            this.bmDrzewo_Wlasciwosci.Location = new System.Drawing.Point(143, 3);
            this.bmDrzewo_Wlasciwosci.MaximumSize = new System.Drawing.Size(999999, 23);
            this.bmDrzewo_Wlasciwosci.MinimumSize = new System.Drawing.Size(1, 23);
            this.bmDrzewo_Wlasciwosci.Name = "bmDrzewo_Wlasciwosci";
            this.bmDrzewo_Wlasciwosci.Size = new System.Drawing.Size(22, 23);
            this.bmDrzewo_Wlasciwosci.TabIndex = 50;
            this.toolTip.SetToolTip(this.bmDrzewo_Wlasciwosci, "edytuj");
            this.bmDrzewo_Wlasciwosci.Transparent = true;
            this.bmDrzewo_Wlasciwosci.Click += new System.EventHandler(this.bmDrzewo_Wlasciwosci_Click);
            // 
            // bmDrzewo_DodajGlowny
            // 
            this.bmDrzewo_DodajGlowny.BackColor = System.Drawing.Color.Black;
            this.bmDrzewo_DodajGlowny.BackgroundImage = global::MireMex.Properties.Resources.poziom_dodaj_glowny;
            this.bmDrzewo_DodajGlowny.BackgroundImageInactive = global::MireMex.Properties.Resources.poziom_dodaj_glowny_nieaktywny;
            this.bmDrzewo_DodajGlowny.Location = new System.Drawing.Point(3, 3);
            this.bmDrzewo_DodajGlowny.MaximumSize = new System.Drawing.Size(999999, 23);
            this.bmDrzewo_DodajGlowny.MinimumSize = new System.Drawing.Size(1, 23);
            this.bmDrzewo_DodajGlowny.Name = "bmDrzewo_DodajGlowny";
            this.bmDrzewo_DodajGlowny.Size = new System.Drawing.Size(22, 23);
            this.bmDrzewo_DodajGlowny.TabIndex = 37;
            this.toolTip.SetToolTip(this.bmDrzewo_DodajGlowny, "dodaj element główny");
            this.bmDrzewo_DodajGlowny.Transparent = true;
            this.bmDrzewo_DodajGlowny.Click += new System.EventHandler(this.bmDrzewo_DodajGlowny_Click);
            // 
            // bmPrzesun_Lewo
            // 
            this.bmPrzesun_Lewo.BackColor = System.Drawing.Color.Black;
            this.bmPrzesun_Lewo.BackgroundImage = global::MireMex.Properties.Resources.arrow_left;
            this.bmPrzesun_Lewo.BackgroundImageInactive = global::MireMex.Properties.Resources.arrow_left_nieaktywny;
            this.bmPrzesun_Lewo.Location = new System.Drawing.Point(220, 3);
            this.bmPrzesun_Lewo.MaximumSize = new System.Drawing.Size(999999, 23);
            this.bmPrzesun_Lewo.MinimumSize = new System.Drawing.Size(1, 23);
            this.bmPrzesun_Lewo.Name = "bmPrzesun_Lewo";
            this.bmPrzesun_Lewo.Size = new System.Drawing.Size(22, 23);
            this.bmPrzesun_Lewo.TabIndex = 33;
            this.toolTip.SetToolTip(this.bmPrzesun_Lewo, "przesuń w lewo");
            this.bmPrzesun_Lewo.Transparent = true;
            this.bmPrzesun_Lewo.Click += new System.EventHandler(this.bmPrzesun_Lewo_Click);
            // 
            // bmPrzesun_Gora
            // 
            this.bmPrzesun_Gora.BackColor = System.Drawing.Color.Black;
            this.bmPrzesun_Gora.BackgroundImage = global::MireMex.Properties.Resources.arrow_top;
            this.bmPrzesun_Gora.BackgroundImageInactive = global::MireMex.Properties.Resources.arrow_top_nieaktywny;
            this.bmPrzesun_Gora.Location = new System.Drawing.Point(248, 3);
            this.bmPrzesun_Gora.MaximumSize = new System.Drawing.Size(999999, 23);
            this.bmPrzesun_Gora.MinimumSize = new System.Drawing.Size(1, 23);
            this.bmPrzesun_Gora.Name = "bmPrzesun_Gora";
            this.bmPrzesun_Gora.Size = new System.Drawing.Size(22, 23);
            this.bmPrzesun_Gora.TabIndex = 34;
            this.toolTip.SetToolTip(this.bmPrzesun_Gora, "przesuń w górę");
            this.bmPrzesun_Gora.Transparent = true;
            this.bmPrzesun_Gora.Click += new System.EventHandler(this.bmPrzesun_Gora_Click);
            // 
            // bmDrzewo_DodajPodrzedny
            // 
            this.bmDrzewo_DodajPodrzedny.BackColor = System.Drawing.Color.Black;
            this.bmDrzewo_DodajPodrzedny.BackgroundImage = global::MireMex.Properties.Resources.poziom_dodaj_podrzedny;
            this.bmDrzewo_DodajPodrzedny.BackgroundImageInactive = global::MireMex.Properties.Resources.poziom_dodaj_podrzedny_nieaktywny;
            this.bmDrzewo_DodajPodrzedny.Location = new System.Drawing.Point(87, 3);
            this.bmDrzewo_DodajPodrzedny.MaximumSize = new System.Drawing.Size(999999, 23);
            this.bmDrzewo_DodajPodrzedny.MinimumSize = new System.Drawing.Size(1, 23);
            this.bmDrzewo_DodajPodrzedny.Name = "bmDrzewo_DodajPodrzedny";
            this.bmDrzewo_DodajPodrzedny.Size = new System.Drawing.Size(22, 23);
            this.bmDrzewo_DodajPodrzedny.TabIndex = 40;
            this.toolTip.SetToolTip(this.bmDrzewo_DodajPodrzedny, "dodaj element podrzędny");
            this.bmDrzewo_DodajPodrzedny.Transparent = true;
            this.bmDrzewo_DodajPodrzedny.Click += new System.EventHandler(this.bmDrzewo_DodajPodrzedny_Click);
            // 
            // bmPrzesun_Prawo
            // 
            this.bmPrzesun_Prawo.BackColor = System.Drawing.Color.Black;
            this.bmPrzesun_Prawo.BackgroundImage = global::MireMex.Properties.Resources.arrow_right;
            this.bmPrzesun_Prawo.BackgroundImageInactive = global::MireMex.Properties.Resources.arrow_right_nieaktywny;
            this.bmPrzesun_Prawo.Location = new System.Drawing.Point(276, 3);
            this.bmPrzesun_Prawo.MaximumSize = new System.Drawing.Size(999999, 23);
            this.bmPrzesun_Prawo.MinimumSize = new System.Drawing.Size(1, 23);
            this.bmPrzesun_Prawo.Name = "bmPrzesun_Prawo";
            this.bmPrzesun_Prawo.Size = new System.Drawing.Size(22, 23);
            this.bmPrzesun_Prawo.TabIndex = 35;
            this.toolTip.SetToolTip(this.bmPrzesun_Prawo, "przesuń w prawo");
            this.bmPrzesun_Prawo.Transparent = true;
            this.bmPrzesun_Prawo.Click += new System.EventHandler(this.bmPrzesun_Prawo_Click);
            // 
            // bmDrzewo_DodajPo
            // 
            this.bmDrzewo_DodajPo.BackColor = System.Drawing.Color.Black;
            this.bmDrzewo_DodajPo.BackgroundImage = global::MireMex.Properties.Resources.poziom_dodaj_po;
            this.bmDrzewo_DodajPo.BackgroundImageInactive = global::MireMex.Properties.Resources.poziom_dodaj_po_nieaktywny;
            this.bmDrzewo_DodajPo.Location = new System.Drawing.Point(59, 3);
            this.bmDrzewo_DodajPo.MaximumSize = new System.Drawing.Size(999999, 23);
            this.bmDrzewo_DodajPo.MinimumSize = new System.Drawing.Size(1, 23);
            this.bmDrzewo_DodajPo.Name = "bmDrzewo_DodajPo";
            this.bmDrzewo_DodajPo.Size = new System.Drawing.Size(22, 23);
            this.bmDrzewo_DodajPo.TabIndex = 39;
            this.toolTip.SetToolTip(this.bmDrzewo_DodajPo, "dodaj element poniżej");
            this.bmDrzewo_DodajPo.Transparent = true;
            this.bmDrzewo_DodajPo.Click += new System.EventHandler(this.bmDrzewo_DodajPo_Click);
            // 
            // bmPrzesun_Dol
            // 
            this.bmPrzesun_Dol.BackColor = System.Drawing.Color.Black;
            this.bmPrzesun_Dol.BackgroundImage = global::MireMex.Properties.Resources.arrow_bottom;
            this.bmPrzesun_Dol.BackgroundImageInactive = global::MireMex.Properties.Resources.arrow_bottom_nieaktywny;
            this.bmPrzesun_Dol.Location = new System.Drawing.Point(304, 3);
            this.bmPrzesun_Dol.MaximumSize = new System.Drawing.Size(999999, 23);
            this.bmPrzesun_Dol.MinimumSize = new System.Drawing.Size(1, 23);
            this.bmPrzesun_Dol.Name = "bmPrzesun_Dol";
            this.bmPrzesun_Dol.Size = new System.Drawing.Size(22, 23);
            this.bmPrzesun_Dol.TabIndex = 36;
            this.toolTip.SetToolTip(this.bmPrzesun_Dol, "przesuń w dół");
            this.bmPrzesun_Dol.Transparent = true;
            this.bmPrzesun_Dol.Click += new System.EventHandler(this.bmPrzesun_Dol_Click);
            // 
            // bmDrzewo_DodajPrzed
            // 
            this.bmDrzewo_DodajPrzed.BackColor = System.Drawing.Color.Black;
            this.bmDrzewo_DodajPrzed.BackgroundImage = global::MireMex.Properties.Resources.poziom_dodaj_przed;
            this.bmDrzewo_DodajPrzed.BackgroundImageInactive = global::MireMex.Properties.Resources.poziom_dodaj_przed_nieaktywny;
            this.bmDrzewo_DodajPrzed.Location = new System.Drawing.Point(31, 3);
            this.bmDrzewo_DodajPrzed.MaximumSize = new System.Drawing.Size(999999, 23);
            this.bmDrzewo_DodajPrzed.MinimumSize = new System.Drawing.Size(1, 23);
            this.bmDrzewo_DodajPrzed.Name = "bmDrzewo_DodajPrzed";
            this.bmDrzewo_DodajPrzed.Size = new System.Drawing.Size(22, 23);
            this.bmDrzewo_DodajPrzed.TabIndex = 38;
            this.toolTip.SetToolTip(this.bmDrzewo_DodajPrzed, "dodaj element powyżej");
            this.bmDrzewo_DodajPrzed.Transparent = true;
            this.bmDrzewo_DodajPrzed.Click += new System.EventHandler(this.bmDrzewo_DodajPrzed_Click);
            // 
            // tpMiary
            // 
            this.tpMiary.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(230)))), ((int)(((byte)(244)))));
            this.tpMiary.Controls.Add(this.szEdytorMiarModelu);
            this.tpMiary.Location = new System.Drawing.Point(4, 22);
            this.tpMiary.Name = "tpMiary";
            this.tpMiary.Padding = new System.Windows.Forms.Padding(3);
            this.tpMiary.Size = new System.Drawing.Size(501, 560);
            this.tpMiary.TabIndex = 2;
            this.tpMiary.Text = "Miary";
            this.tpMiary.UseVisualStyleBackColor = true;
            // 
            // szEdytorMiarModelu
            // 
            this.szEdytorMiarModelu.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(230)))), ((int)(((byte)(244)))));
            this.szEdytorMiarModelu.Dock = System.Windows.Forms.DockStyle.Fill;
            this.szEdytorMiarModelu.Location = new System.Drawing.Point(3, 3);
            this.szEdytorMiarModelu.Name = "szEdytorMiarModelu";
            this.szEdytorMiarModelu.Size = new System.Drawing.Size(495, 554);
            this.szEdytorMiarModelu.TabIndex = 1;
            // 
            // tpWymiary
            // 
            this.tpWymiary.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(230)))), ((int)(((byte)(244)))));
            this.tpWymiary.Controls.Add(this.szEdytorWymiarowModelu);
            this.tpWymiary.Location = new System.Drawing.Point(4, 22);
            this.tpWymiary.Name = "tpWymiary";
            this.tpWymiary.Padding = new System.Windows.Forms.Padding(3);
            this.tpWymiary.Size = new System.Drawing.Size(501, 560);
            this.tpWymiary.TabIndex = 1;
            this.tpWymiary.Text = "Wymiary";
            this.tpWymiary.UseVisualStyleBackColor = true;
            // 
            // szEdytorWymiarowModelu
            // 
            this.szEdytorWymiarowModelu.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(223)))), ((int)(((byte)(240)))));
            this.szEdytorWymiarowModelu.Dock = System.Windows.Forms.DockStyle.Fill;
            this.szEdytorWymiarowModelu.Location = new System.Drawing.Point(3, 3);
            this.szEdytorWymiarowModelu.Name = "szEdytorWymiarowModelu";
            this.szEdytorWymiarowModelu.Size = new System.Drawing.Size(495, 554);
            this.szEdytorWymiarowModelu.TabIndex = 52;
            // 
            // tpWymiaryWspolne
            // 
            this.tpWymiaryWspolne.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(230)))), ((int)(((byte)(244)))));
            this.tpWymiaryWspolne.Controls.Add(this.szEdytorWymiarowWspolnych1);
            this.tpWymiaryWspolne.Location = new System.Drawing.Point(4, 22);
            this.tpWymiaryWspolne.Name = "tpWymiaryWspolne";
            this.tpWymiaryWspolne.Padding = new System.Windows.Forms.Padding(3);
            this.tpWymiaryWspolne.Size = new System.Drawing.Size(501, 560);
            this.tpWymiaryWspolne.TabIndex = 3;
            this.tpWymiaryWspolne.Text = "Wymiary wspólne";
            this.tpWymiaryWspolne.UseVisualStyleBackColor = true;
            // 
            // szEdytorWymiarowWspolnych1
            // 
            this.szEdytorWymiarowWspolnych1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(223)))), ((int)(((byte)(240)))));
            this.szEdytorWymiarowWspolnych1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.szEdytorWymiarowWspolnych1.ListaWartosci = null;
            this.szEdytorWymiarowWspolnych1.Location = new System.Drawing.Point(3, 3);
            this.szEdytorWymiarowWspolnych1.Name = "szEdytorWymiarowWspolnych1";
            this.szEdytorWymiarowWspolnych1.Size = new System.Drawing.Size(495, 554);
            this.szEdytorWymiarowWspolnych1.TabIndex = 0;
            // 
            // tpWersjonowanieModelu
            // 
            this.tpWersjonowanieModelu.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(230)))), ((int)(((byte)(244)))));
            this.tpWersjonowanieModelu.Controls.Add(this.szWersjonowanieMiarModelu);
            this.tpWersjonowanieModelu.Location = new System.Drawing.Point(4, 22);
            this.tpWersjonowanieModelu.Name = "tpWersjonowanieModelu";
            this.tpWersjonowanieModelu.Padding = new System.Windows.Forms.Padding(3);
            this.tpWersjonowanieModelu.Size = new System.Drawing.Size(501, 560);
            this.tpWersjonowanieModelu.TabIndex = 5;
            this.tpWersjonowanieModelu.Text = "Wersjonowanie";
            this.tpWersjonowanieModelu.UseVisualStyleBackColor = true;
            // 
            // szWersjonowanieMiarModelu
            // 
            this.szWersjonowanieMiarModelu.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(223)))), ((int)(((byte)(240)))));
            this.szWersjonowanieMiarModelu.Dock = System.Windows.Forms.DockStyle.Fill;
            this.szWersjonowanieMiarModelu.Location = new System.Drawing.Point(3, 3);
            this.szWersjonowanieMiarModelu.Name = "szWersjonowanieMiarModelu";
            this.szWersjonowanieMiarModelu.Size = new System.Drawing.Size(495, 554);
            this.szWersjonowanieMiarModelu.TabIndex = 0;
            // 
            // tpWlasciwosciModelu
            // 
            this.tpWlasciwosciModelu.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(230)))), ((int)(((byte)(244)))));
            this.tpWlasciwosciModelu.Controls.Add(this.szWlasciwosciModelu);
            this.tpWlasciwosciModelu.Location = new System.Drawing.Point(4, 22);
            this.tpWlasciwosciModelu.Name = "tpWlasciwosciModelu";
            this.tpWlasciwosciModelu.Padding = new System.Windows.Forms.Padding(3);
            this.tpWlasciwosciModelu.Size = new System.Drawing.Size(501, 560);
            this.tpWlasciwosciModelu.TabIndex = 4;
            this.tpWlasciwosciModelu.Text = "Właściwości modelu";
            this.tpWlasciwosciModelu.UseVisualStyleBackColor = true;
            // 
            // szWlasciwosciModelu
            // 
            this.szWlasciwosciModelu.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(223)))), ((int)(((byte)(240)))));
            this.szWlasciwosciModelu.Dock = System.Windows.Forms.DockStyle.Fill;
            this.szWlasciwosciModelu.Location = new System.Drawing.Point(3, 3);
            this.szWlasciwosciModelu.Name = "szWlasciwosciModelu";
            this.szWlasciwosciModelu.Size = new System.Drawing.Size(495, 554);
            this.szWlasciwosciModelu.TabIndex = 0;
            // 
            // tpUprawnienia
            // 
            this.tpUprawnienia.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(223)))), ((int)(((byte)(240)))));
            this.tpUprawnienia.Controls.Add(this.szUprawnieniaModelu1);
            this.tpUprawnienia.Location = new System.Drawing.Point(4, 22);
            this.tpUprawnienia.Name = "tpUprawnienia";
            this.tpUprawnienia.Padding = new System.Windows.Forms.Padding(3);
            this.tpUprawnienia.Size = new System.Drawing.Size(501, 560);
            this.tpUprawnienia.TabIndex = 6;
            this.tpUprawnienia.Text = "Uprawnienia";
            // 
            // szUprawnieniaModelu1
            // 
            this.szUprawnieniaModelu1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(223)))), ((int)(((byte)(240)))));
            this.szUprawnieniaModelu1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.szUprawnieniaModelu1.Location = new System.Drawing.Point(3, 3);
            this.szUprawnieniaModelu1.Name = "szUprawnieniaModelu1";
            this.szUprawnieniaModelu1.Size = new System.Drawing.Size(495, 554);
            this.szUprawnieniaModelu1.TabIndex = 0;
            // 
            // toolTip
            // 
            this.toolTip.IsBalloon = true;
            this.toolTip.ShowAlways = true;
            this.toolTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.toolTip.ToolTipTitle = "Informacja";
            // 
            // miaraNCNazwaMiary
            // 
            this.miaraNCNazwaMiary.DataPropertyName = "Nazwa";
            this.miaraNCNazwaMiary.IncrementalSearchEnabled = true;
            this.miaraNCNazwaMiary.LeftMargin = 3;
            this.miaraNCNazwaMiary.ParentColumn = null;
            // 
            // miaraNCTypMiary
            // 
            this.miaraNCTypMiary.DataPropertyName = "TypWartosciIkona";
            this.miaraNCTypMiary.LeftMargin = 1;
            this.miaraNCTypMiary.ParentColumn = null;
            // 
            // wymiarNCIkona
            // 
            this.wymiarNCIkona.DataPropertyName = "Ikona";
            this.wymiarNCIkona.LeftMargin = 1;
            this.wymiarNCIkona.ParentColumn = null;
            // 
            // wymiarNCNazwaWymiaru
            // 
            this.wymiarNCNazwaWymiaru.DataPropertyName = "Nazwa";
            this.wymiarNCNazwaWymiaru.IncrementalSearchEnabled = true;
            this.wymiarNCNazwaWymiaru.LeftMargin = 3;
            this.wymiarNCNazwaWymiaru.ParentColumn = null;
            // 
            // wymiarNCTypWymiaru2
            // 
            this.wymiarNCTypWymiaru2.DataPropertyName = "TypWartosciIkona";
            this.wymiarNCTypWymiaru2.LeftMargin = 1;
            this.wymiarNCTypWymiaru2.ParentColumn = null;
            // 
            // szProjektowanieModelu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(223)))), ((int)(((byte)(240)))));
            this.Controls.Add(this.tabControl);
            this.Name = "szProjektowanieModelu";
            this.Size = new System.Drawing.Size(515, 592);
            this.tabControl.ResumeLayout(false);
            this.tpModel.ResumeLayout(false);
            this.cpListaNazwPoziomow.ResumeLayout(false);
            this.cpListaNazwPoziomow.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.tpMiary.ResumeLayout(false);
            this.tpWymiary.ResumeLayout(false);
            this.tpWymiaryWspolne.ResumeLayout(false);
            this.tpWersjonowanieModelu.ResumeLayout(false);
            this.tpWlasciwosciModelu.ResumeLayout(false);
            this.tpUprawnienia.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tpModel;
        private szButton bmDrzewo_DodajPodrzedny;
        private szButton bmDrzewo_DodajGlowny;
        private szButton bmPrzesun_Dol;
        private szButton bmPrzesun_Prawo;
        private szButton bmPrzesun_Gora;
        private szButton bmPrzesun_Lewo;
        private Aga.Controls.Tree.TreeViewAdv tvModel;
        private System.Windows.Forms.TabPage tpWymiary;
        private Aga.Controls.Tree.NodeControls.NodeTextBox modelNCNazwaWezla;
        private System.Windows.Forms.Panel panel3;
        private Aga.Controls.Tree.NodeControls.NodeIcon modelNCIkonaWezla;
        private System.Windows.Forms.TabPage tpMiary;
        private szButton bmDrzewo_Wlasciwosci;
        private Aga.Controls.Tree.NodeControls.NodeCheckBox modelNCCheckBox;
        private Aga.Controls.Tree.NodeControls.NodeTextBox wymiarNCNazwaWymiaru;
        private Aga.Controls.Tree.NodeControls.NodeTextBox miaraNCNazwaMiary;
        private szButton bmDrzewo_Usun;
        private szButton bmDrzewo_Importuj;
        private szButton bmDrzewo_DodajPo;
        private szButton bmDrzewo_DodajPrzed;
        private Aga.Controls.Tree.NodeControls.NodeIcon wymiarNCIkona;
        private Aga.Controls.Tree.NodeControls.NodeIcon miaraNCTypMiary;
        private Aga.Controls.Tree.NodeControls.NodeIcon wymiarNCTypWymiaru2;
        public event OnModifiedDelegate OnModified;   // DELEGATE - definicja
        private bool modified = false;
        public delegate void OnModifiedDelegate(bool modified);             // DELEGATE - deklaracja
        private Model.Struktura.Wymiary.EdytorWymiarowModelu szEdytorWymiarowModelu;
        private Model.Struktura.Miary.EdytorMiarModelu szEdytorMiarModelu;
        private Aga.Controls.Tree.TreeColumn treeColumn1;
        private CollapsiblePanel cpListaNazwPoziomow;
        private System.Windows.Forms.ListBox lbNazwyPoziomow;
        private System.Windows.Forms.Label lListaNazwPoziomow;
        private szButton bmNazwaPoziomuUsun;
        private szButton bmNazwaPoziomuEdytuj;
        private szButton bmNazwaPoziomuDodaj;
        private szButton bmNazwaPoziomuWDol;
        private szButton bmNazwaPoziomuWGore;
        private System.Windows.Forms.TabPage tpWymiaryWspolne;
        private Model.Struktura.Wymiary.EdytorWymiarowWspolnych szEdytorWymiarowWspolnych1;
        private System.Windows.Forms.TabPage tpWlasciwosciModelu;
        private szWlasciwosciModelu szWlasciwosciModelu;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.CheckBox cbBrakModeluBiznesowego;
        private System.Windows.Forms.TabPage tpWersjonowanieModelu;
        private szWersjonowanieMiarModelu szWersjonowanieMiarModelu;
        private System.Windows.Forms.TabPage tpUprawnienia;
        private Model.Struktura.Uprawnienia.EdytorUprawnienModelu szUprawnieniaModelu1;
        private SearchTextBox tbSzukaj;

        private int idx = 0;
        private MireMex.Model.Model model;
        private Aga.Controls.Tree.TreeModel tmModel;

        public Aga.Controls.Tree.TreeModel ModelBiznesowy
        {
            get { return tmModel; }
        }
        public Aga.Controls.Tree.TreeModel Miary
        {
            get { return szEdytorMiarModelu.Miary; }
        }
        public Aga.Controls.Tree.TreeModel Wymiary
        {
            get { return szEdytorWymiarowModelu.Wymiary; }
        }

        public bool BrakModeluBiznesowego
        {
            get { return !model.ModelBiznesowyNiewykorzystywany && ModelBiznesowy.Nodes[0].Nodes.Count == 0; }
        }
        public bool BrakMiar
        {
            get { return Miary.Nodes[0].Nodes.Count == 0; }
        }
        public bool BrakWymiarow
        {
            get { return Wymiary.Nodes.Count == 0; }
        }
        public bool ProjektNiekompletny
        {
            get { return (!(!(BrakModeluBiznesowego) && !(BrakMiar)) || BrakWymiarow); }
        }
        public bool Modified
        {
            set
            {
                modified = value;
                if (OnModified != null)
                    OnModified(modified);
            }
            get
            {
                return modified;
            }
        }

        public szProjektowanieModelu()
        {
            InitializeComponent();

            // Lista nazw właściwości, które zostaną przetłumaczone (oprócz kontrolek)
            Lib.MenadzerJezykow.Instance.ApplyForControl(this);
            
            szEdytorMiarModelu.OnModified += new Model.Struktura.Miary.EdytorMiarModelu.OnModifiedDelegate(EdytorOnModified);
            szEdytorWymiarowModelu.OnModified += new Model.Struktura.Wymiary.EdytorWymiarowModelu.OnModifiedDelegate(EdytorOnModified);
            this.szWlasciwosciModelu.OnModified += new szWlasciwosciModelu.OnModifiedDelegate(EdytorOnModified);
            this.szWersjonowanieMiarModelu.OnModified += new szWersjonowanieMiarModelu.OnModifiedDelegate(EdytorOnModified);
            szUprawnieniaModelu1.OnModified += new Model.Struktura.Uprawnienia.EdytorUprawnienModelu.OnModifiedDelegate(EdytorOnModified);

            // Tooltipy
            toolTip.SetToolTip(bmNazwaPoziomuWDol, Lib.MenadzerJezykow.Instance.GetMsg(this, "tooltip_przesunWDol"));
            toolTip.SetToolTip(bmNazwaPoziomuWGore, Lib.MenadzerJezykow.Instance.GetMsg(this, "tooltip_przesunWGore"));
            toolTip.SetToolTip(bmNazwaPoziomuUsun, Lib.MenadzerJezykow.Instance.GetMsg(this, "tooltip_usun"));
            toolTip.SetToolTip(bmNazwaPoziomuEdytuj, Lib.MenadzerJezykow.Instance.GetMsg(this, "tooltip_edytuj"));
            toolTip.SetToolTip(bmNazwaPoziomuDodaj, Lib.MenadzerJezykow.Instance.GetMsg(this, "tooltip_dodajNazwePoziomu"));
            toolTip.SetToolTip(bmDrzewo_Importuj, Lib.MenadzerJezykow.Instance.GetMsg(this, "tooltip_importuj"));
            toolTip.SetToolTip(bmDrzewo_Usun, Lib.MenadzerJezykow.Instance.GetMsg(this, "tooltip_usunElement"));
            toolTip.SetToolTip(bmDrzewo_Wlasciwosci, Lib.MenadzerJezykow.Instance.GetMsg(this, "tooltip_edytuj"));
            toolTip.SetToolTip(bmDrzewo_DodajGlowny, Lib.MenadzerJezykow.Instance.GetMsg(this, "tooltip_dodajElementGlowny"));
            toolTip.SetToolTip(bmPrzesun_Lewo, Lib.MenadzerJezykow.Instance.GetMsg(this, "tooltip_przesunWLewo"));
            toolTip.SetToolTip(bmPrzesun_Gora, Lib.MenadzerJezykow.Instance.GetMsg(this, "tooltip_przesunWGore"));
            toolTip.SetToolTip(bmDrzewo_DodajPodrzedny, Lib.MenadzerJezykow.Instance.GetMsg(this, "tooltip_dodajElementPodrzedny"));
            toolTip.SetToolTip(bmPrzesun_Prawo, Lib.MenadzerJezykow.Instance.GetMsg(this, "tooltip_przesunWPrawo"));
            toolTip.SetToolTip(bmDrzewo_DodajPo, Lib.MenadzerJezykow.Instance.GetMsg(this, "tooltip_dodajElementPonizej"));
            toolTip.SetToolTip(bmPrzesun_Dol, Lib.MenadzerJezykow.Instance.GetMsg(this, "tooltip_przesunWDol"));
            toolTip.SetToolTip(bmDrzewo_DodajPrzed, Lib.MenadzerJezykow.Instance.GetMsg(this, "tooltip_dodajElementPowyzej"));
            toolTip.ToolTipTitle = Lib.MenadzerJezykow.Instance.GetMsg(this, "tooltip_informacja");

            // Kolumny
            treeColumn1.Header = Lib.MenadzerJezykow.Instance.GetMsg(this, "treeColumn1");
        }
        public void Init(MireMex.Model.Model _model)
        {
            this.model = _model;
            
            tmModel = new Aga.Controls.Tree.TreeModel();
            tvModel.Model = tmModel;
            tvModel.AutoScrollOffset = new System.Drawing.Point(10, 10);

            Model.Struktura.ModelBiznesowy.ModelBiznesowyNode root = new Model.Struktura.ModelBiznesowy.ModelBiznesowyNode(tvModel, model);
            tmModel.Nodes.Add(root);
            UtworzDrzewoModelu(root, model.ModelBiznesowy.Obiekty);

            // Wypełnianie nazw poziomów
            lbNazwyPoziomow.Items.Clear();
            if (model.ModelBiznesowy.NazwyPoziomow != null)
            {
                foreach (string s in model.ModelBiznesowy.NazwyPoziomow)
                    lbNazwyPoziomow.Items.Add(s);
            }

            tvModel.ExpandAll();
            tvModel_SelectionChanged(tvModel, new EventArgs());

            idx = 0;
            
            cbBrakModeluBiznesowego.CheckedChanged -= new EventHandler(cbBrakModeluBiznesowego_CheckedChanged);
            cbBrakModeluBiznesowego.Checked = model.ModelBiznesowyNiewykorzystywany;
            UstalAktywnoscKontrolek(model.ModelBiznesowyNiewykorzystywany);
            cbBrakModeluBiznesowego.CheckedChanged += new EventHandler(cbBrakModeluBiznesowego_CheckedChanged);
            
            szEdytorWymiarowModelu.Init(_model);
            szEdytorMiarModelu.Init(_model);
            szEdytorWymiarowWspolnych1.Init(_model.SerwerDanych);

            this.szWlasciwosciModelu.Init(_model);
            this.szWersjonowanieMiarModelu.Init(_model);

            szUprawnieniaModelu1.Init(_model);
            cpListaNazwPoziomow.Collapsed = MireMex.Properties.Settings.Default.Kontrolki_szProjektowanieModelu_cpListaNazwPoziomow_Collapsed;
        }

        #region Obsługa Modified

        private void EdytorOnModified(bool modified)
        {
            Modified = modified;
        }

        #endregion

        #region Obsługa drzewa modelu biznesowego

        private void UtworzDrzewoModelu(Model.Struktura.ModelBiznesowy.ModelBiznesowyNode modelNode, List<Model.ModelBiznesowyObiekt> obiekty)
        {
            Model.Struktura.ModelBiznesowy.ModelBiznesowyNode modelNodeTemp;
            foreach (Model.ModelBiznesowyObiekt mbo in obiekty)
            {
                modelNodeTemp = new Model.Struktura.ModelBiznesowy.ModelBiznesowyNode(tvModel, mbo);
                modelNodeTemp.OnSelectionChange += new Model.Struktura.ModelBiznesowy.ModelBiznesowyNode.SelectionChange(ModelNode_OnSelectionChange);
                UtworzDrzewoModelu(modelNodeTemp, mbo.ObiektyPodrzedne);

                // Dodanie elementu do drzewa 
                if (modelNode == null)
                    tmModel.Nodes.Add(modelNodeTemp);
                else
                {
                    modelNode.Nodes.Add(modelNodeTemp);
                    modelNodeTemp.ModelBiznesowyObiekt.ObiektNadrzedny = modelNode.ModelBiznesowyObiekt;
                }
            }
        }
        private bool CzyCosZaznaczone(Model.Struktura.ModelBiznesowy.ModelBiznesowyNode mn)
        {
            bool temp = mn.Selected;
            foreach (Model.Struktura.ModelBiznesowy.ModelBiznesowyNode mbn in mn.Nodes)
                temp = temp || CzyCosZaznaczone(mbn);
            return temp;
        }

        private void ZbierzZaznaczoneWezly(Model.Struktura.ModelBiznesowy.ModelBiznesowyNode mn, List<Model.Struktura.ModelBiznesowy.ModelBiznesowyNode> zaznaczoneWezly)
        {
            if (mn.Selected)
                zaznaczoneWezly.Add(mn);
            for (int i = 0; i < mn.Nodes.Count; i++)
                ZbierzZaznaczoneWezly((Model.Struktura.ModelBiznesowy.ModelBiznesowyNode)mn.Nodes[i], zaznaczoneWezly);
        }

        private List<Model.Struktura.ModelBiznesowy.ModelBiznesowyNode> ZbierzZaznaczoneWezly()
        {
            List<Model.Struktura.ModelBiznesowy.ModelBiznesowyNode> zaznaczoneWezly = new List<Model.Struktura.ModelBiznesowy.ModelBiznesowyNode>();
            for (int i = 0; i < tmModel.Nodes.Count; i++)
                ZbierzZaznaczoneWezly((Model.Struktura.ModelBiznesowy.ModelBiznesowyNode)tmModel.Nodes[i], zaznaczoneWezly);
            return zaznaczoneWezly;
        }
        private void DokonajPrzesunieciaZaznaczonejGrupy(KierunekPrzesuniecia kierunek)
        {
            Cursor.Current = Cursors.WaitCursor;
            List<Model.Struktura.ModelBiznesowy.ModelBiznesowyNode> zaznaczoneWezly = ZbierzZaznaczoneWezly();
            tvModel.BeginUpdate();
            
            if (kierunek == KierunekPrzesuniecia.kpWDol)
            {
                for (int i = zaznaczoneWezly.Count - 1; i > -1; i--)
                     ModelPrzesunWDol(zaznaczoneWezly[i]);
            }
            else if (kierunek == KierunekPrzesuniecia.kpWLewo)
            {
                for (int i = zaznaczoneWezly.Count - 1; i > -1; i--)
                    ModelPrzesunWLewo(zaznaczoneWezly[i]);
            }
            else
            {
                foreach (Model.Struktura.ModelBiznesowy.ModelBiznesowyNode mn in zaznaczoneWezly)
                {
                    switch (kierunek)
                    {
                        case KierunekPrzesuniecia.kpWGore: { if (mn.Index > 0) ModelPrzesunWGore(mn); break; }
                        case KierunekPrzesuniecia.kpWPrawo: { if (mn.Index > 0) ModelPrzesunWPrawo(mn); break; }
                    }
                }
            }
            tvModel.EndUpdate();
            tvModel.Refresh();
            Cursor.Current = Cursors.Default;
        }
        
        private void ModelPrzesunWLewo(Model.Struktura.ModelBiznesowy.ModelBiznesowyNode mn)
        {
            Model.Struktura.ModelBiznesowy.ModelBiznesowyNode node = mn;
            bool isExpanded = node.AdvNode.IsExpanded;
            Model.ModelBiznesowyObiekt mbo = node.ModelBiznesowyObiekt;
            Model.Struktura.ModelBiznesowy.ModelBiznesowyNode nodeParent = mn.Parent is Model.Struktura.ModelBiznesowy.ModelBiznesowyNode && (mn.Parent as Model.Struktura.ModelBiznesowy.ModelBiznesowyNode).ModelBiznesowyObiekt != null ? mn.Parent as Model.Struktura.ModelBiznesowy.ModelBiznesowyNode : null;
            Model.ModelBiznesowyObiekt mboParent = mn.Parent is Model.Struktura.ModelBiznesowy.ModelBiznesowyNode && (mn.Parent as Model.Struktura.ModelBiznesowy.ModelBiznesowyNode).ModelBiznesowyObiekt != null ? nodeParent.ModelBiznesowyObiekt : null;
            if (nodeParent != null && nodeParent != null && nodeParent.ModelBiznesowyObiekt != null && nodeParent.Parent is Model.Struktura.ModelBiznesowy.ModelBiznesowyNode && (nodeParent.Parent as Model.Struktura.ModelBiznesowy.ModelBiznesowyNode).ModelBiznesowyObiekt != null)
            {
                // Dane
                mboParent.ObiektyPodrzedne.Remove(mbo);
                mbo.ObiektNadrzedny = mboParent.ObiektNadrzedny;
                mboParent.ObiektNadrzedny.ObiektyPodrzedne.Insert(nodeParent.Index + 1, mbo);
                // Drzewo
                nodeParent.Nodes.Remove(node);
                nodeParent.Parent.Nodes.Insert(nodeParent.Index + 1, node);
                // Operacja
                Model.Struktura.KreatorBazyDanych.Operacje.ListaOperacji.Instance.Operacje.Add(new Model.Struktura.KreatorBazyDanych.Operacje.ModelBiznesowy_Element_Przenies(mbo.Wartosc, mbo.ObiektNadrzedny.Wartosc));
            }
            else if (nodeParent != null && nodeParent != null && nodeParent.ModelBiznesowyObiekt != null)
            {
                // Dane
                mboParent.ObiektyPodrzedne.Remove(mbo);
                mbo.ObiektNadrzedny = null;
                model.ModelBiznesowy.Obiekty.Insert(nodeParent.Index + 1, mbo);
                // Drzewo
                nodeParent.Nodes.Remove(node);
                tmModel.Nodes[0].Nodes.Insert(nodeParent.Index + 1, node);
                // Operacja
                Model.Struktura.KreatorBazyDanych.Operacje.ListaOperacji.Instance.Operacje.Add(new Model.Struktura.KreatorBazyDanych.Operacje.ModelBiznesowy_Element_Przenies(mbo.Wartosc, null));
            }
            node.AdvNode.IsSelected = true;
            node.AdvNode.IsExpanded = isExpanded;
        }

        private void ModelPrzesunWGore(Model.Struktura.ModelBiznesowy.ModelBiznesowyNode mn)
        {
            Model.Struktura.ModelBiznesowy.ModelBiznesowyNode node = mn;
            bool isExpanded = node.AdvNode.IsExpanded;
            Model.ModelBiznesowyObiekt mbo = node.ModelBiznesowyObiekt;
            Model.Struktura.ModelBiznesowy.ModelBiznesowyNode nodeParent = mn.Parent is Model.Struktura.ModelBiznesowy.ModelBiznesowyNode && (mn.Parent as Model.Struktura.ModelBiznesowy.ModelBiznesowyNode).ModelBiznesowyObiekt != null ? mn.Parent as Model.Struktura.ModelBiznesowy.ModelBiznesowyNode : null;
            Model.ModelBiznesowyObiekt mboParent = mn.Parent is Model.Struktura.ModelBiznesowy.ModelBiznesowyNode && (mn.Parent as Model.Struktura.ModelBiznesowy.ModelBiznesowyNode).ModelBiznesowyObiekt != null ? nodeParent.ModelBiznesowyObiekt : null; 
            int index = node.Index;
            if (nodeParent != null)
            {
                // Dane
                mboParent.ObiektyPodrzedne.Remove(mbo);
                mboParent.ObiektyPodrzedne.Insert(index - 1, mbo);
                // Drzewo
                nodeParent.Nodes.Remove(node);
                nodeParent.Nodes.Insert(index - 1, node);
            }
            else
            {
                // Dane
                model.ModelBiznesowy.Obiekty.Remove(mbo);
                model.ModelBiznesowy.Obiekty.Insert(index - 1, mbo);
                // Drzewo
                tmModel.Nodes[0].Nodes.Remove(node);
                tmModel.Nodes[0].Nodes.Insert(index - 1, node);
            }
            node.AdvNode.IsSelected = true;
            node.AdvNode.IsExpanded = isExpanded;
        }

        private void ModelPrzesunWPrawo(Model.Struktura.ModelBiznesowy.ModelBiznesowyNode mn)
        {
            Model.Struktura.ModelBiznesowy.ModelBiznesowyNode node = mn;
            bool isExpanded = node.AdvNode.IsExpanded;
            Model.ModelBiznesowyObiekt mbo = node.ModelBiznesowyObiekt;
            Model.Struktura.ModelBiznesowy.ModelBiznesowyNode nodeParent = mn.Parent is Model.Struktura.ModelBiznesowy.ModelBiznesowyNode && (mn.Parent as Model.Struktura.ModelBiznesowy.ModelBiznesowyNode).ModelBiznesowyObiekt != null ? mn.Parent as Model.Struktura.ModelBiznesowy.ModelBiznesowyNode : null;
            Model.ModelBiznesowyObiekt mboParent = mn.Parent is Model.Struktura.ModelBiznesowy.ModelBiznesowyNode && (mn.Parent as Model.Struktura.ModelBiznesowy.ModelBiznesowyNode).ModelBiznesowyObiekt != null ? nodeParent.ModelBiznesowyObiekt : null;
            int index = node.Index;
            if (nodeParent != null)
            {
                // Dane
                mboParent.ObiektyPodrzedne.Remove(mbo);
                mbo.ObiektNadrzedny = mboParent.ObiektyPodrzedne[index - 1];
                mboParent.ObiektyPodrzedne[index - 1].ObiektyPodrzedne.Add(mbo);
                // Drzewo
                nodeParent.Nodes[index - 1].Nodes.Add(node);
                nodeParent.Nodes[index - 1].AdvNode.IsExpanded = true;
                // Operacja
                Model.Struktura.KreatorBazyDanych.Operacje.ListaOperacji.Instance.Operacje.Add(new Model.Struktura.KreatorBazyDanych.Operacje.ModelBiznesowy_Element_Przenies(mbo.Wartosc, mbo.ObiektNadrzedny.Wartosc));
            }
            else
            {
                // Dane
                model.ModelBiznesowy.Obiekty.Remove(mbo);
                mbo.ObiektNadrzedny = model.ModelBiznesowy.Obiekty[index - 1];
                model.ModelBiznesowy.Obiekty[index - 1].ObiektyPodrzedne.Add(mbo);
                // Drzewo
                tmModel.Nodes[0].Nodes[index - 1].Nodes.Add(node);
                tmModel.Nodes[0].Nodes[index - 1].AdvNode.IsExpanded = true;
                // Operacja
                Model.Struktura.KreatorBazyDanych.Operacje.ListaOperacji.Instance.Operacje.Add(new Model.Struktura.KreatorBazyDanych.Operacje.ModelBiznesowy_Element_Przenies(mbo.Wartosc, mbo.ObiektNadrzedny.Wartosc));
            }
            node.AdvNode.IsSelected = true;
            node.AdvNode.IsExpanded = isExpanded;
        }

        private void ModelPrzesunWDol(Model.Struktura.ModelBiznesowy.ModelBiznesowyNode mn)
        {
            Model.Struktura.ModelBiznesowy.ModelBiznesowyNode node = mn;
            bool isExpanded = node.AdvNode.IsExpanded;
            Model.ModelBiznesowyObiekt mbo = node.ModelBiznesowyObiekt;
            Model.Struktura.ModelBiznesowy.ModelBiznesowyNode nodeParent = mn.Parent is Model.Struktura.ModelBiznesowy.ModelBiznesowyNode && (mn.Parent as Model.Struktura.ModelBiznesowy.ModelBiznesowyNode).ModelBiznesowyObiekt != null ? mn.Parent as Model.Struktura.ModelBiznesowy.ModelBiznesowyNode : null;
            Model.ModelBiznesowyObiekt mboParent = mn.Parent is Model.Struktura.ModelBiznesowy.ModelBiznesowyNode && (mn.Parent as Model.Struktura.ModelBiznesowy.ModelBiznesowyNode).ModelBiznesowyObiekt != null ? nodeParent.ModelBiznesowyObiekt : null;
            int index = node.Index;
            if (nodeParent != null && index < nodeParent.Nodes.Count - 1)
            {
                // Dane
                mboParent.ObiektyPodrzedne.Remove(mbo);
                mboParent.ObiektyPodrzedne.Insert(index + 1, mbo);
                // Drzewo
                nodeParent.Nodes.Remove(node);
                nodeParent.Nodes.Insert(index + 1, node);
            }
            else if (nodeParent == null && mbo != null && index < tmModel.Nodes[0].Nodes.Count - 1)
            {
                // Dane
                model.ModelBiznesowy.Obiekty.Remove(mbo);
                model.ModelBiznesowy.Obiekty.Insert(index + 1, mbo);
                // Drzewo
                tmModel.Nodes[0].Nodes.Remove(node);
                tmModel.Nodes[0].Nodes.Insert(index + 1, node);
            }
            node.AdvNode.IsSelected = true;
            node.AdvNode.IsExpanded = isExpanded;
        }
        #endregion

        #region Zdarzenia

        private void ModelNode_OnSelectionChange(Model.Struktura.ModelBiznesowy.ModelBiznesowyNode sender)
        {
            // ZNajdź węzły główne, tak żeby funckaj zachowywała się tak samo jak gdyby był zaznaczony inny wezeł a nie root
            List<Model.Struktura.ModelBiznesowy.ModelBiznesowyNode> zaznaczoneWezly = ZbierzZaznaczoneWezly();
            bool znajdujeSieNaPierwszejPozycji = false;
            bool znajdujeSieNaOstatniejPozycji = false;
            foreach (Model.Struktura.ModelBiznesowy.ModelBiznesowyNode mn in zaznaczoneWezly)
            {
                if (mn.Index == 0) znajdujeSieNaPierwszejPozycji = true;
                if (mn.Index == mn.Parent.Nodes.Count - 1) znajdujeSieNaOstatniejPozycji = true;
            }

            // Nie można testować (sender != null) bo sender jest sprawdzożny na brak wybranego wezła w tree
            bmDrzewo_DodajGlowny.Enabled = true;
            bmDrzewo_DodajPrzed.Enabled = (sender != null && sender.ModelBiznesowyObiekt != null && zaznaczoneWezly.Count < 2);
            bmDrzewo_DodajPo.Enabled = (sender != null && sender.ModelBiznesowyObiekt != null && zaznaczoneWezly.Count < 2);
            bmDrzewo_DodajPodrzedny.Enabled = (sender != null && zaznaczoneWezly.Count < 2);
            bmDrzewo_Wlasciwosci.Enabled = (sender != null && zaznaczoneWezly.Count < 2);
            bmDrzewo_Usun.Enabled = (sender != null && sender.ModelBiznesowyObiekt != null);
            bmPrzesun_Lewo.Enabled = (zaznaczoneWezly.Count == 0 || (zaznaczoneWezly[0].Parent is Model.Struktura.ModelBiznesowy.ModelBiznesowyNode && (zaznaczoneWezly[0].Parent as Model.Struktura.ModelBiznesowy.ModelBiznesowyNode).ModelBiznesowyObiekt != null));
            bmPrzesun_Dol.Enabled = !znajdujeSieNaOstatniejPozycji;
            bmPrzesun_Gora.Enabled = !znajdujeSieNaPierwszejPozycji;
            bmPrzesun_Prawo.Enabled = !znajdujeSieNaPierwszejPozycji;
        }

        private void tvModel_NodeMouseClick(object sender, Aga.Controls.Tree.TreeNodeAdvMouseEventArgs e)
        {
            (e.Node.Tag as Model.Struktura.ModelBiznesowy.ModelBiznesowyNode).IsChecked = true;
            if (e.Node.Tag is Model.Struktura.ModelBiznesowy.ModelBiznesowyNode && (e.Node.Tag as Model.Struktura.ModelBiznesowy.ModelBiznesowyNode).Selected && e.ModifierKeys == Keys.Shift)
            {
                Model.Struktura.ModelBiznesowy.ModelBiznesowyNode mn_0 = (Model.Struktura.ModelBiznesowy.ModelBiznesowyNode)e.Node.Tag;
                if (mn_0.Parent is Model.Struktura.ModelBiznesowy.ModelBiznesowyNode)
                {
                    // Zaznacz wszystko pomiędzy
                    int i = mn_0.Index;
                    int wspolrzednaX = i;
                    int wspolrzednaY = i;
                    // Prawo
                    for (int j = i - 1; j > -1; j--)
                        if ((mn_0.Parent.Nodes[j] as Model.Struktura.ModelBiznesowy.ModelBiznesowyNode).Selected)
                        {
                            wspolrzednaX = j;
                            break;
                        }
                    // Lewo
                    for (int j = i + 1; j < mn_0.Parent.Nodes.Count; j++)
                        if ((mn_0.Parent.Nodes[j] as Model.Struktura.ModelBiznesowy.ModelBiznesowyNode).Selected)
                        {
                            wspolrzednaY = j;
                            break;
                        }
                    // Ustal zaznaczenie
                    for (int j = wspolrzednaX; j < i; j++)
                        (mn_0.Parent.Nodes[j] as Model.Struktura.ModelBiznesowy.ModelBiznesowyNode).Selected = true;
                    for (int j = i + 1; j <= wspolrzednaY; j++)
                        (mn_0.Parent.Nodes[j] as Model.Struktura.ModelBiznesowy.ModelBiznesowyNode).Selected = true;
                }
                else
                {
                    // Zaznacz wszystko pomiędzy
                    int i = mn_0.Index;
                    int wspolrzednaX = i;
                    int wspolrzednaY = i;
                    // Prawo
                    for (int j = i - 1; j > -1; j--)
                        if ((tmModel.Nodes[j] as Model.Struktura.ModelBiznesowy.ModelBiznesowyNode).Selected)
                        {
                            wspolrzednaX = j;
                            break;
                        }
                    // Lewo
                    for (int j = i + 1; j < mn_0.Parent.Nodes.Count; j++)
                        if ((tmModel.Nodes[j] as Model.Struktura.ModelBiznesowy.ModelBiznesowyNode).Selected)
                        {
                            wspolrzednaY = j;
                            break;
                        }
                    // Ustal zaznaczenie
                    for (int j = wspolrzednaX; j < i; j++)
                        (tmModel.Nodes[j] as Model.Struktura.ModelBiznesowy.ModelBiznesowyNode).Selected = true;
                    for (int j = i + 1; j <= wspolrzednaY; j++)
                        (tmModel.Nodes[j] as Model.Struktura.ModelBiznesowy.ModelBiznesowyNode).Selected = true;
                }
                tvModel.Refresh();
            }
        }
        private void tvModel_NodeMouseDoubleClick(object sender, Aga.Controls.Tree.TreeNodeAdvMouseEventArgs e)
        {
            if (e.Control.Equals(tvModel.NodeControls[2]))
            {
                tvModel.SelectedNode = e.Node;
                if (tvModel.SelectedNode.Tag is Model.Struktura.ModelBiznesowy.ModelBiznesowyNode && (tvModel.SelectedNode.Tag as Model.Struktura.ModelBiznesowy.ModelBiznesowyNode).ModelBiznesowyObiekt != null)
                    bmDrzewo_Wlasciwosci_Click(tvModel, new EventArgs());
            }
        }

        private void tvModel_SelectionChanged(object sender, EventArgs e)
        {
            ModelNode_OnSelectionChange(tvModel.CurrentNode != null ? (Model.Struktura.ModelBiznesowy.ModelBiznesowyNode)tvModel.CurrentNode.Tag : null);
        }

        private void bmDrzewo_DodajGlowny_Click(object sender, EventArgs e)
        {
            Model.ModelBiznesowyObiekt mbo;
            Model.Struktura.ModelBiznesowy.ModelBiznesowyNode mn;
            do { idx++; } while (model.CzyIstniejeObiektModeluBiznesowego(Lib.MenadzerJezykow.Instance.GetMsg(this, "Obiekt") + " " + idx.ToString(), null, false));
            mbo = new Model.ModelBiznesowyObiekt(model, Lib.MenadzerJezykow.Instance.GetMsg(this, "Obiekt") + " " + idx.ToString(),"");
            model.ModelBiznesowy.Obiekty.Add(mbo);
            mn = new Model.Struktura.ModelBiznesowy.ModelBiznesowyNode(tvModel, mbo);
            mn.OnSelectionChange += new Model.Struktura.ModelBiznesowy.ModelBiznesowyNode.SelectionChange(ModelNode_OnSelectionChange);
            tmModel.Nodes[0].Nodes.Add(mn);
            Model.Struktura.KreatorBazyDanych.Operacje.ListaOperacji.Instance.Operacje.Add(new Model.Struktura.KreatorBazyDanych.Operacje.ModelBiznesowy_Element_Dodaj(null, mbo.Wartosc));
            Modified = true;
        }
        private void bmDrzewo_DodajPrzed_Click(object sender, EventArgs e)
        {
            if (tvModel.CurrentNode != null)
            {
                int idxStary = tvModel.CurrentNode.Index;
                Model.Struktura.ModelBiznesowy.ModelBiznesowyNode mnNode = (Model.Struktura.ModelBiznesowy.ModelBiznesowyNode)tvModel.CurrentNode.Tag;
                Model.ModelBiznesowyObiekt mboStary = mnNode.ModelBiznesowyObiekt;
                Model.ModelBiznesowyObiekt mbo;
                Model.Struktura.ModelBiznesowy.ModelBiznesowyNode mn;
                do { idx++; } while (model.CzyIstniejeObiektModeluBiznesowego(Lib.MenadzerJezykow.Instance.GetMsg(this, "Obiekt") + " " + idx.ToString(), null, false));
                mbo = new Model.ModelBiznesowyObiekt(model, Lib.MenadzerJezykow.Instance.GetMsg(this, "Obiekt") + " " + idx.ToString(),"");
                if (tvModel.CurrentNode.Parent.Tag is Model.Struktura.ModelBiznesowy.ModelBiznesowyNode && (tvModel.CurrentNode.Parent.Tag as Model.Struktura.ModelBiznesowy.ModelBiznesowyNode).ModelBiznesowyObiekt != null)
                {
                    // Dane 
                    mbo.ObiektNadrzedny = mboStary.ObiektNadrzedny;
                    mboStary.ObiektNadrzedny.ObiektyPodrzedne.Insert(tvModel.CurrentNode.Index, mbo);
                    //Drzewo
                    mn = new Model.Struktura.ModelBiznesowy.ModelBiznesowyNode(tvModel, mbo);
                    mn.OnSelectionChange += new Model.Struktura.ModelBiznesowy.ModelBiznesowyNode.SelectionChange(ModelNode_OnSelectionChange);
                    (tvModel.CurrentNode.Tag as Model.Struktura.ModelBiznesowy.ModelBiznesowyNode).Parent.Nodes.Insert(tvModel.CurrentNode.Index, mn);
                    Model.Struktura.KreatorBazyDanych.Operacje.ListaOperacji.Instance.Operacje.Add(new Model.Struktura.KreatorBazyDanych.Operacje.ModelBiznesowy_Element_Dodaj(mboStary.ObiektNadrzedny.Wartosc, mbo.Wartosc));
                }
                else
                {
                    //Dane
                    model.ModelBiznesowy.Obiekty.Insert(tvModel.CurrentNode.Index, mbo);
                    //Drzewo
                    mn = new Model.Struktura.ModelBiznesowy.ModelBiznesowyNode(tvModel, mbo);
                    mn.OnSelectionChange += new Model.Struktura.ModelBiznesowy.ModelBiznesowyNode.SelectionChange(ModelNode_OnSelectionChange);
                    tmModel.Nodes[0].Nodes.Insert(tvModel.CurrentNode.Index, mn);
                    Model.Struktura.KreatorBazyDanych.Operacje.ListaOperacji.Instance.Operacje.Add(new Model.Struktura.KreatorBazyDanych.Operacje.ModelBiznesowy_Element_Dodaj(null, mbo.Wartosc));
                }
                Modified = true;
            }
        }
        private void bmDrzewo_DodajPo_Click(object sender, EventArgs e)
        {
            if (tvModel.CurrentNode != null)
            {
                int idxStary = tvModel.CurrentNode.Index;
                Model.Struktura.ModelBiznesowy.ModelBiznesowyNode mnNode = (Model.Struktura.ModelBiznesowy.ModelBiznesowyNode)tvModel.CurrentNode.Tag;
                Model.ModelBiznesowyObiekt mboStary = mnNode.ModelBiznesowyObiekt;
                Model.ModelBiznesowyObiekt mbo;
                Model.Struktura.ModelBiznesowy.ModelBiznesowyNode mn;
                do { idx++; } while (model.CzyIstniejeObiektModeluBiznesowego(Lib.MenadzerJezykow.Instance.GetMsg(this, "Obiekt") + " " + idx.ToString(), null, false));
                mbo = new Model.ModelBiznesowyObiekt(model, Lib.MenadzerJezykow.Instance.GetMsg(this, "Obiekt") + " " + idx.ToString(),"");
                if (tvModel.CurrentNode.Parent.Tag is Model.Struktura.ModelBiznesowy.ModelBiznesowyNode && (tvModel.CurrentNode.Parent.Tag as Model.Struktura.ModelBiznesowy.ModelBiznesowyNode).ModelBiznesowyObiekt != null)
                {
                    // Dane 
                    mbo.ObiektNadrzedny = mboStary.ObiektNadrzedny;
                    mboStary.ObiektNadrzedny.ObiektyPodrzedne.Insert(tvModel.CurrentNode.Index + 1, mbo);
                    //Drzewo
                    mn = new Model.Struktura.ModelBiznesowy.ModelBiznesowyNode(tvModel, mbo);
                    mn.OnSelectionChange += new Model.Struktura.ModelBiznesowy.ModelBiznesowyNode.SelectionChange(ModelNode_OnSelectionChange);
                    (tvModel.CurrentNode.Tag as Model.Struktura.ModelBiznesowy.ModelBiznesowyNode).Parent.Nodes.Insert(tvModel.CurrentNode.Index + 1, mn);
                    Model.Struktura.KreatorBazyDanych.Operacje.ListaOperacji.Instance.Operacje.Add(new Model.Struktura.KreatorBazyDanych.Operacje.ModelBiznesowy_Element_Dodaj(mboStary.ObiektNadrzedny.Wartosc, mbo.Wartosc));
                }
                else
                {
                    //Dane
                    model.ModelBiznesowy.Obiekty.Insert(tvModel.CurrentNode.Index + 1, mbo);
                    //Drzewo
                    mn = new Model.Struktura.ModelBiznesowy.ModelBiznesowyNode(tvModel, mbo);
                    mn.OnSelectionChange += new Model.Struktura.ModelBiznesowy.ModelBiznesowyNode.SelectionChange(ModelNode_OnSelectionChange);
                    tmModel.Nodes[0].Nodes.Insert(tvModel.CurrentNode.Index + 1, mn);
                    Model.Struktura.KreatorBazyDanych.Operacje.ListaOperacji.Instance.Operacje.Add(new Model.Struktura.KreatorBazyDanych.Operacje.ModelBiznesowy_Element_Dodaj(null, mbo.Wartosc));
                }
                Modified = true;
            }
        }
        private void bmDrzewo_DodajPodrzedny_Click(object sender, EventArgs e)
        {
            if (tvModel.CurrentNode != null)
            {
                Model.Struktura.ModelBiznesowy.ModelBiznesowyNode mnHead = (Model.Struktura.ModelBiznesowy.ModelBiznesowyNode)tvModel.CurrentNode.Tag;
                if (mnHead.ModelBiznesowyObiekt == null)
                    bmDrzewo_DodajGlowny_Click(sender, e);
                else
                {
                    Model.ModelBiznesowyObiekt mboHead = mnHead.ModelBiznesowyObiekt;
                    Model.ModelBiznesowyObiekt temp;
                    Model.Struktura.ModelBiznesowy.ModelBiznesowyNode mn;
                    do { idx++; } while (model.CzyIstniejeObiektModeluBiznesowego(Lib.MenadzerJezykow.Instance.GetMsg(this, "Obiekt") + " " + idx.ToString(), null, false));
                    temp = new Model.ModelBiznesowyObiekt(model, Lib.MenadzerJezykow.Instance.GetMsg(this, "Obiekt") + " " + idx.ToString(),"");
                    temp.ObiektNadrzedny = mboHead;
                    mboHead.ObiektyPodrzedne.Add(temp);
                    mn = new Model.Struktura.ModelBiznesowy.ModelBiznesowyNode(tvModel, temp);
                    mn.OnSelectionChange += new Model.Struktura.ModelBiznesowy.ModelBiznesowyNode.SelectionChange(ModelNode_OnSelectionChange);
                    (tvModel.CurrentNode.Tag as Model.Struktura.ModelBiznesowy.ModelBiznesowyNode).Nodes.Add(mn);
                    Model.Struktura.KreatorBazyDanych.Operacje.ListaOperacji.Instance.Operacje.Add(new Model.Struktura.KreatorBazyDanych.Operacje.ModelBiznesowy_Element_Dodaj(mboHead.Wartosc, temp.Wartosc));
                }
                Modified = true;
            }
        }
        private void bmDrzewo_Usun_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            tvModel.BeginUpdate();
            bool temp = false;
            foreach (Model.Struktura.ModelBiznesowy.ModelBiznesowyNode mn in tmModel.Nodes)
            {
                Model.Struktura.ModelBiznesowy.ModelBiznesowyNode mnTemp = (Model.Struktura.ModelBiznesowy.ModelBiznesowyNode)mn;
                temp = temp || CzyCosZaznaczone(mnTemp);
            }
            if ((temp) || tvModel.CurrentNode != null)
            {
                if (Lib.Komunikaty.ShowQuestionYesNo(Lib.MenadzerJezykow.Instance.GetMsg(this, "CzyUsunacElementy")) == DialogResult.Yes)
                {
                    if (temp)
                    {
                        Model.Struktura.ModelBiznesowy.ModelBiznesowyNode mn;
                        List<Model.Struktura.ModelBiznesowy.ModelBiznesowyNode> zaznaczoneMN = ZbierzZaznaczoneWezly();
                        Model.Struktura.ModelBiznesowy.ModelBiznesowyNode nodeZaznaczony = zaznaczoneMN[zaznaczoneMN.Count - 1];
                        if (nodeZaznaczony.NextNode != null)
                            nodeZaznaczony = (Model.Struktura.ModelBiznesowy.ModelBiznesowyNode)nodeZaznaczony.NextNode;
                        else if (nodeZaznaczony.Parent != null && nodeZaznaczony.Parent.Parent != null)
                            nodeZaznaczony = (Model.Struktura.ModelBiznesowy.ModelBiznesowyNode)nodeZaznaczony.Parent;
                        else
                            nodeZaznaczony = null;
                        foreach (Model.Struktura.ModelBiznesowy.ModelBiznesowyNode mnTemp in zaznaczoneMN)
                        {
                            mn = (Model.Struktura.ModelBiznesowy.ModelBiznesowyNode)mnTemp;
                            if (mn.ModelBiznesowyObiekt != null)
                            {
                                mn.DodajOperacjeUsunieciaWezla();
                                if (mn.Parent is Model.Struktura.ModelBiznesowy.ModelBiznesowyNode && mn.Parent.Parent is Model.Struktura.ModelBiznesowy.ModelBiznesowyNode)
                                    mn.ModelBiznesowyObiekt.ObiektNadrzedny.ObiektyPodrzedne.Remove(mn.ModelBiznesowyObiekt);
                                else
                                {
                                    //Dane
                                    model.ModelBiznesowy.Obiekty.Remove(mn.ModelBiznesowyObiekt);
                                }
                                //Drzewo
                                mn.Parent.Nodes.Remove(mn);
                            }
                        }
                        if (nodeZaznaczony != null)
                        {
                            tvModel.SelectedNode = nodeZaznaczony.AdvNode;
                        }
                    }
                    else if (tvModel.CurrentNode != null)
                    {
                        Model.Struktura.ModelBiznesowy.ModelBiznesowyNode mn = (Model.Struktura.ModelBiznesowy.ModelBiznesowyNode)tvModel.CurrentNode.Tag;
                        if (mn.ModelBiznesowyObiekt != null)
                        {
                            mn.DodajOperacjeUsunieciaWezla();
                            if (mn.Parent is Model.Struktura.ModelBiznesowy.ModelBiznesowyNode && mn.Parent.Parent is Model.Struktura.ModelBiznesowy.ModelBiznesowyNode)
                                mn.ModelBiznesowyObiekt.ObiektNadrzedny.ObiektyPodrzedne.Remove(mn.ModelBiznesowyObiekt);
                            else
                            {
                                //Dane
                                model.ModelBiznesowy.Obiekty.Remove(mn.ModelBiznesowyObiekt);
                            }
                            //Drzewo
                            mn.Parent.Nodes.Remove(mn);
                        }
                    }
                }
            }
            tvModel.SelectedNode = null;
            tvModel.EndUpdate();
            Modified = true;
            Cursor.Current = Cursors.Default;
        }
        private void bmDrzewo_Importuj_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            tvModel.BeginUpdate();
            bool temp = false;
            List<Object> wartosci = ModulStartowy.Connector.GetValueListFromCurrentSelection();
            Model.ModelBiznesowyObiekt mbo;
            Model.Struktura.ModelBiznesowy.ModelBiznesowyNode mn;
            foreach (Object o in wartosci)
                if (o != null && o.ToString().Trim() != "")
                {
                    if (model.CzyIstniejeObiektModeluBiznesowego(o.ToString().Trim(), null, false))
                    {
                        temp = true;
                    }
                    else
                    {
                        mbo = new Model.ModelBiznesowyObiekt(model, o.ToString().Trim(),"");
                        //Dane
                        model.ModelBiznesowy.Obiekty.Add(mbo);
                        //Drzewo
                        mn = new Model.Struktura.ModelBiznesowy.ModelBiznesowyNode(tvModel, mbo);
                        mn.OnSelectionChange += new Model.Struktura.ModelBiznesowy.ModelBiznesowyNode.SelectionChange(ModelNode_OnSelectionChange);
                        tmModel.Nodes[0].Nodes.Add(mn);
                        Model.Struktura.KreatorBazyDanych.Operacje.ListaOperacji.Instance.Operacje.Add(new Model.Struktura.KreatorBazyDanych.Operacje.ModelBiznesowy_Element_Dodaj(null, mbo.Wartosc));
                    }
                }
            tvModel.EndUpdate();
            Modified = true;
            if (temp)
                Lib.Komunikaty.ShowError(Lib.MenadzerJezykow.Instance.GetMsg(this, "BladImportuKonfliktNazw"), null);
            Cursor.Current = Cursors.Default;
        }
        private void bmDrzewo_Wlasciwosci_Click(object sender, EventArgs e)
        {
            if (tvModel.CurrentNode != null)
            {
                Model.Struktura.ModelBiznesowy.ModelBiznesowyNode mn = (Model.Struktura.ModelBiznesowy.ModelBiznesowyNode)tvModel.CurrentNode.Tag;
                if (mn.ModelBiznesowyObiekt == null)
                {
                    MireMex.Dialogs.InputForm ifTemp = new MireMex.Dialogs.InputForm(mn.Nazwa);
                    if (ifTemp.ShowDialog() == DialogResult.OK)
                        mn.Nazwa = ifTemp.Value;
                }
                else
                {
                    Model.Struktura.ModelBiznesowy.DodajEdytujModelBiznesowyObiekt ifTemp = new Model.Struktura.ModelBiznesowy.DodajEdytujModelBiznesowyObiekt(mn.ModelBiznesowyObiekt);
                    if (ifTemp.ShowDialog() == DialogResult.OK)
                    {
                        if (!model.CzyIstniejeObiektModeluBiznesowego(ifTemp.ModelBiznesowyObiekt.Wartosc, null, false))
                        {
                            Model.Struktura.KreatorBazyDanych.Operacje.ListaOperacji.Instance.Operacje.Add(new Model.Struktura.KreatorBazyDanych.Operacje.ModelBiznesowy_Element_Edytuj(mn.ModelBiznesowyObiekt.Wartosc,ifTemp.ModelBiznesowyObiekt.Wartosc));
                            mn.ModelBiznesowyObiekt.Aktualizuj(ifTemp.ModelBiznesowyObiekt);
                            mn.Text = mn.ModelBiznesowyObiekt.Wartosc;
                        }
                        else
                        {
                            Lib.Komunikaty.ShowError(Lib.MenadzerJezykow.Instance.GetMsg(this, "IstniejeWezelOTejNazwie"), null);
                        }
                    }
                }
                Modified = true;
            }
        }   

        private void bmPrzesun_Lewo_Click(object sender, EventArgs e)
        {
            bool zaznaczone = false;
            foreach (Model.Struktura.ModelBiznesowy.ModelBiznesowyNode mn in tmModel.Nodes)
                zaznaczone = zaznaczone || CzyCosZaznaczone(mn);
            if (zaznaczone)
                DokonajPrzesunieciaZaznaczonejGrupy(KierunekPrzesuniecia.kpWLewo);
            else if (tvModel.CurrentNode != null && (Model.Struktura.ModelBiznesowy.ModelBiznesowyNode)tvModel.CurrentNode.Parent.Tag != null)
                ModelPrzesunWLewo((Model.Struktura.ModelBiznesowy.ModelBiznesowyNode)tvModel.CurrentNode.Tag);
            Modified = true;
        }
        private void bmPrzesun_Gora_Click(object sender, EventArgs e)
        {
            bool zaznaczone = false;
            foreach (Model.Struktura.ModelBiznesowy.ModelBiznesowyNode mn in tmModel.Nodes)
                zaznaczone = zaznaczone || CzyCosZaznaczone(mn);
            if (zaznaczone)
                DokonajPrzesunieciaZaznaczonejGrupy(KierunekPrzesuniecia.kpWGore);
            else if (tvModel.CurrentNode != null && ((Model.Struktura.ModelBiznesowy.ModelBiznesowyNode)tvModel.CurrentNode.Tag).Index > 0)
                ModelPrzesunWGore((Model.Struktura.ModelBiznesowy.ModelBiznesowyNode)tvModel.CurrentNode.Tag);
            Modified = true;
        }
        private void bmPrzesun_Prawo_Click(object sender, EventArgs e)
        {
            bool zaznaczone = false;
            foreach (Model.Struktura.ModelBiznesowy.ModelBiznesowyNode mn in tmModel.Nodes)
                zaznaczone = zaznaczone || CzyCosZaznaczone(mn);
            if (zaznaczone)
                DokonajPrzesunieciaZaznaczonejGrupy(KierunekPrzesuniecia.kpWPrawo);
            else if (tvModel.CurrentNode != null && ((Model.Struktura.ModelBiznesowy.ModelBiznesowyNode)tvModel.CurrentNode.Tag).Index > 0)
                ModelPrzesunWPrawo((Model.Struktura.ModelBiznesowy.ModelBiznesowyNode)tvModel.CurrentNode.Tag);
            Modified = true;
        }
        private void bmPrzesun_Dol_Click(object sender, EventArgs e)
        {
            bool zaznaczone = false;
            foreach (Model.Struktura.ModelBiznesowy.ModelBiznesowyNode mn in tmModel.Nodes)
                zaznaczone = zaznaczone || CzyCosZaznaczone(mn);
            if (zaznaczone)
                DokonajPrzesunieciaZaznaczonejGrupy(KierunekPrzesuniecia.kpWDol);
            else if (tvModel.CurrentNode != null)
                ModelPrzesunWDol((Model.Struktura.ModelBiznesowy.ModelBiznesowyNode)tvModel.CurrentNode.Tag);
            Modified = true;
        }

        private void tvModel_ItemDrag(object sender, ItemDragEventArgs e)
        {
            DoDragDrop(e.Item, DragDropEffects.Move);
        }

        private void tvModel_DragOver(object sender, DragEventArgs e)
        {
            Aga.Controls.Tree.TreeNodeAdv DropG = tvModel.DropPosition.Node;
            Aga.Controls.Tree.TreeNodeAdv[] nodesToDrop = (Aga.Controls.Tree.TreeNodeAdv[])e.Data.GetData(typeof(Aga.Controls.Tree.TreeNodeAdv[]));
            e.Effect = DragDropEffects.None;
            if (DropG == null || nodesToDrop == null)
                return;
            if (DropG.Tag is Model.Struktura.ModelBiznesowy.ModelBiznesowyNode && (DropG.Tag as Model.Struktura.ModelBiznesowy.ModelBiznesowyNode).ModelBiznesowyObiekt == null)
                return;
            foreach (Aga.Controls.Tree.TreeNodeAdv nodeToDrop in nodesToDrop)
            {
                if (DropG.Tag.Equals(nodeToDrop.Tag))
                    return;
            }
            foreach (Aga.Controls.Tree.TreeNodeAdv nodeToDrop in nodesToDrop)
            {
                if (nodeToDrop.Index > 0 && nodeToDrop.Parent.Children[nodeToDrop.Index - 1].Equals(DropG) && tvModel.DropPosition.Position == Aga.Controls.Tree.NodePosition.After)
                    return;
                if (nodeToDrop.Index < nodeToDrop.Parent.Children.Count - 1 && nodeToDrop.Parent.Children[nodeToDrop.Index + 1].Equals(DropG) && tvModel.DropPosition.Position == Aga.Controls.Tree.NodePosition.Before)
                    return;
                else
                {
                    Aga.Controls.Tree.TreeNodeAdv DropGava = DropG.Parent;
                    while (DropGava != null)
                    {
                        if (DropGava.Tag != null && DropGava.Tag.Equals(nodeToDrop.Tag))
                            return;
                        DropGava = DropGava.Parent;
                    }
                }
            }
            e.Effect = DragDropEffects.Move;
        }

        private void tvModel_DragDrop(object sender, DragEventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            Aga.Controls.Tree.TreeNodeAdv DropG = tvModel.DropPosition.Node;
            Aga.Controls.Tree.TreeNodeAdv[] nodesToDrop = (Aga.Controls.Tree.TreeNodeAdv[])e.Data.GetData(typeof(Aga.Controls.Tree.TreeNodeAdv[]));

            switch (tvModel.DropPosition.Position)
            {
                case Aga.Controls.Tree.NodePosition.After:
                    int c = 0;
                    for (int i = 0; i < nodesToDrop.Length; i++)
                    {
                        Model.Struktura.ModelBiznesowy.ModelBiznesowyNode nodeDrop = (Model.Struktura.ModelBiznesowy.ModelBiznesowyNode)DropG.Tag;
                        Model.Struktura.ModelBiznesowy.ModelBiznesowyNode nodeDropped = (Model.Struktura.ModelBiznesowy.ModelBiznesowyNode)nodesToDrop[i].Tag;
                        // Aktualizacja danych
                        nodeDropped.Parent.Nodes.Remove(nodeDropped);
                        if (nodeDropped.ModelBiznesowyObiekt.ObiektNadrzedny == null)
                            nodeDropped.ModelBiznesowyObiekt.Model.ModelBiznesowy.Obiekty.Remove(nodeDropped.ModelBiznesowyObiekt);
                        else
                        {
                            nodeDropped.ModelBiznesowyObiekt.ObiektNadrzedny.ObiektyPodrzedne.Remove(nodeDropped.ModelBiznesowyObiekt);
                            nodeDropped.ModelBiznesowyObiekt.ObiektNadrzedny = null;
                        }
                        int idx = nodeDrop.Index + c;
                        nodeDrop.Parent.Nodes.Insert(idx + 1, nodeDropped);
                        if (nodeDrop.ModelBiznesowyObiekt.ObiektNadrzedny == null)
                            nodeDrop.ModelBiznesowyObiekt.Model.ModelBiznesowy.Obiekty.Insert(idx + 1, nodeDropped.ModelBiznesowyObiekt);
                        else
                        {
                            nodeDrop.ModelBiznesowyObiekt.ObiektNadrzedny.ObiektyPodrzedne.Insert(idx + 1, nodeDropped.ModelBiznesowyObiekt);
                            nodeDropped.ModelBiznesowyObiekt.ObiektNadrzedny = nodeDrop.ModelBiznesowyObiekt.ObiektNadrzedny;
                        }
                        Model.Struktura.KreatorBazyDanych.Operacje.ListaOperacji.Instance.Operacje.Add(new Model.Struktura.KreatorBazyDanych.Operacje.ModelBiznesowy_Element_Przenies(nodeDropped.ModelBiznesowyObiekt.Wartosc, nodeDrop.ModelBiznesowyObiekt.ObiektNadrzedny == null ? null : nodeDrop.ModelBiznesowyObiekt.ObiektNadrzedny.Wartosc));
                        c++;
                    }
                    break;
                case Aga.Controls.Tree.NodePosition.Before:
                    for (int i = 0; i < nodesToDrop.Length; i++)
                    {
                        Model.Struktura.ModelBiznesowy.ModelBiznesowyNode nodeDrop = (Model.Struktura.ModelBiznesowy.ModelBiznesowyNode)DropG.Tag;
                        Model.Struktura.ModelBiznesowy.ModelBiznesowyNode nodeDropped = (Model.Struktura.ModelBiznesowy.ModelBiznesowyNode)nodesToDrop[i].Tag;
                        // Aktualizacja danych
                        nodeDropped.Parent.Nodes.Remove(nodeDropped);
                        if (nodeDropped.ModelBiznesowyObiekt.ObiektNadrzedny == null)
                            nodeDropped.ModelBiznesowyObiekt.Model.ModelBiznesowy.Obiekty.Remove(nodeDropped.ModelBiznesowyObiekt);
                        else
                        {
                            nodeDropped.ModelBiznesowyObiekt.ObiektNadrzedny.ObiektyPodrzedne.Remove(nodeDropped.ModelBiznesowyObiekt);
                            nodeDropped.ModelBiznesowyObiekt.ObiektNadrzedny = null;
                        }
                        int idx = nodeDrop.Index;
                        nodeDrop.Parent.Nodes.Insert(idx, nodeDropped);
                        if (nodeDrop.ModelBiznesowyObiekt.ObiektNadrzedny == null)
                            nodeDrop.ModelBiznesowyObiekt.Model.ModelBiznesowy.Obiekty.Insert(idx, nodeDropped.ModelBiznesowyObiekt);
                        else
                        {
                            nodeDrop.ModelBiznesowyObiekt.ObiektNadrzedny.ObiektyPodrzedne.Insert(idx, nodeDropped.ModelBiznesowyObiekt);
                            nodeDropped.ModelBiznesowyObiekt.ObiektNadrzedny = nodeDrop.ModelBiznesowyObiekt.ObiektNadrzedny;
                        }
                        Model.Struktura.KreatorBazyDanych.Operacje.ListaOperacji.Instance.Operacje.Add(new Model.Struktura.KreatorBazyDanych.Operacje.ModelBiznesowy_Element_Przenies(nodeDropped.ModelBiznesowyObiekt.Wartosc, nodeDrop.ModelBiznesowyObiekt.ObiektNadrzedny == null ? null : nodeDrop.ModelBiznesowyObiekt.ObiektNadrzedny.Wartosc));
                    }
                    break;
                case Aga.Controls.Tree.NodePosition.Inside:
                    foreach (Aga.Controls.Tree.TreeNodeAdv nodeToDrop in nodesToDrop)
                    {
                        Model.Struktura.ModelBiznesowy.ModelBiznesowyNode nodeDrop = (Model.Struktura.ModelBiznesowy.ModelBiznesowyNode)DropG.Tag;
                        Model.Struktura.ModelBiznesowy.ModelBiznesowyNode nodeDropped = (Model.Struktura.ModelBiznesowy.ModelBiznesowyNode)nodeToDrop.Tag;
                        // Aktualizacja danych
                        nodeDropped.Parent.Nodes.Remove(nodeDropped);
                        if (nodeDropped.ModelBiznesowyObiekt.ObiektNadrzedny == null)
                            nodeDropped.ModelBiznesowyObiekt.Model.ModelBiznesowy.Obiekty.Remove(nodeDropped.ModelBiznesowyObiekt);
                        else
                        {
                            nodeDropped.ModelBiznesowyObiekt.ObiektNadrzedny.ObiektyPodrzedne.Remove(nodeDropped.ModelBiznesowyObiekt);
                            nodeDropped.ModelBiznesowyObiekt.ObiektNadrzedny = null;
                        }
                        nodeDrop.Nodes.Add(nodeDropped);
                        nodeDrop.ModelBiznesowyObiekt.ObiektyPodrzedne.Add(nodeDropped.ModelBiznesowyObiekt);
                        nodeDropped.ModelBiznesowyObiekt.ObiektNadrzedny = nodeDrop.ModelBiznesowyObiekt;
                        Model.Struktura.KreatorBazyDanych.Operacje.ListaOperacji.Instance.Operacje.Add(new Model.Struktura.KreatorBazyDanych.Operacje.ModelBiznesowy_Element_Przenies(nodeDropped.ModelBiznesowyObiekt.Wartosc, nodeDrop.ModelBiznesowyObiekt == null ? null : nodeDrop.ModelBiznesowyObiekt.Wartosc));
                    }
                    break;
            }
            Modified = true;
            Cursor.Current = Cursors.Default;
        }

        private void tvModel_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
                bmDrzewo_Usun_Click(tvModel, new EventArgs());
            if (e.KeyCode == Keys.Insert)
                bmDrzewo_DodajPodrzedny_Click(tvModel, new EventArgs());
            if (e.KeyCode == Keys.F2)
            {
                Aga.Controls.Tree.NodeControls.NodeTextBox ntb = (Aga.Controls.Tree.NodeControls.NodeTextBox)tvModel.NodeControls[2];
                ntb.EditEnabled = true;
                ntb.BeginEdit();
                ntb.EditEnabled = false;
                Modified = true;
            }
        }
 
        private void tvModel_Resize(object sender, EventArgs e)
        {            
            tvModel.Columns[0].Width = tvModel.Width - 4;
        }
        #endregion

        #region Obsługa poziomów

        private void bmNazwaPoziomuDodaj_Click(object sender, EventArgs e)
        {
            MireMex.Dialogs.InputForm ifTemp = new MireMex.Dialogs.InputForm();
            if (ifTemp.ShowDialog() == DialogResult.OK)
            {
                lbNazwyPoziomow.Items.Add(ifTemp.Value);
                model.ModelBiznesowy.NazwyPoziomow.Add(ifTemp.Value);
                lbNazwyPoziomow.SelectedIndex = lbNazwyPoziomow.Items.Count - 1;
                Modified = true;
            }
        }
        private void bmNazwaPoziomuEdytuj_Click(object sender, EventArgs e)
        {
            if (lbNazwyPoziomow.SelectedItem != null)
            {
                MireMex.Dialogs.InputForm ifTemp = new MireMex.Dialogs.InputForm(lbNazwyPoziomow.SelectedItem.ToString());
                if (ifTemp.ShowDialog() == DialogResult.OK)
                {
                    int tmpIdx = lbNazwyPoziomow.SelectedIndex;
                    lbNazwyPoziomow.Items.RemoveAt(tmpIdx);
                    lbNazwyPoziomow.Items.Insert(tmpIdx, ifTemp.Value);
                    model.ModelBiznesowy.NazwyPoziomow[tmpIdx] = ifTemp.Value;
                    lbNazwyPoziomow.SelectedIndex = tmpIdx;
                    Modified = true;
                }
            }
        }
        private void bmNazwaPoziomuUsun_Click(object sender, EventArgs e)
        {
            if (lbNazwyPoziomow.SelectedItem != null)
            {
                int tmpIdx = lbNazwyPoziomow.SelectedIndex;
                lbNazwyPoziomow.Items.Remove(lbNazwyPoziomow.SelectedItem);
                model.ModelBiznesowy.NazwyPoziomow.RemoveAt(tmpIdx);
                tmpIdx -= (tmpIdx > (lbNazwyPoziomow.Items.Count - 1) ? 1 : 0);
                lbNazwyPoziomow.SelectedIndex = tmpIdx;
                Modified = true;
            }
        }

        private void lbNazwyPoziomow_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            bmNazwaPoziomuEdytuj_Click(lbNazwyPoziomow, new System.EventArgs());
        }

        private void lbNazwyPoziomow_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Insert)
                bmNazwaPoziomuDodaj_Click(lbNazwyPoziomow, new EventArgs());
            if (e.KeyCode == Keys.Delete)
                bmNazwaPoziomuUsun_Click(lbNazwyPoziomow, new EventArgs());
            if (e.KeyCode == Keys.Return)
                bmNazwaPoziomuEdytuj_Click(lbNazwyPoziomow, new EventArgs());
        }

        private void bmNazwaPoziomuWGore_Click(object sender, EventArgs e)
        {
            if (lbNazwyPoziomow.SelectedItem == null || lbNazwyPoziomow.SelectedIndex < 1)
                return;
            string item = lbNazwyPoziomow.SelectedItem.ToString();
            int idx = lbNazwyPoziomow.SelectedIndex;
            lbNazwyPoziomow.Items.RemoveAt(idx);
            model.ModelBiznesowy.NazwyPoziomow.RemoveAt(idx);
            lbNazwyPoziomow.Items.Insert(idx - 1, item);
            model.ModelBiznesowy.NazwyPoziomow.Insert(idx - 1, item);
            lbNazwyPoziomow.SelectedIndex = idx - 1;
            Modified = true;
        }

        private void bmNazwaPoziomuWDol_Click(object sender, EventArgs e)
        {
            if (lbNazwyPoziomow.SelectedItem == null || lbNazwyPoziomow.SelectedIndex > lbNazwyPoziomow.Items.Count - 2)
                return;
            string item = lbNazwyPoziomow.SelectedItem.ToString();
            int idx = lbNazwyPoziomow.SelectedIndex;
            lbNazwyPoziomow.Items.RemoveAt(idx);
            model.ModelBiznesowy.NazwyPoziomow.RemoveAt(idx);
            lbNazwyPoziomow.Items.Insert(idx +1, item);
            model.ModelBiznesowy.NazwyPoziomow.Insert(idx+1, item);
            lbNazwyPoziomow.SelectedIndex = idx + 1;
            Modified = true;
        }

        #endregion

        public void ZapiszUstawienia()
        {
            MireMex.Properties.Settings.Default.Kontrolki_szProjektowanieModelu_cpListaNazwPoziomow_Collapsed = cpListaNazwPoziomow.Collapsed;
        }

        private void lbNazwyPoziomow_Resize(object sender, EventArgs e)
        {
            bmNazwaPoziomuDodaj.Invalidate();
            bmNazwaPoziomuEdytuj.Invalidate();
            bmNazwaPoziomuUsun.Invalidate();
            bmNazwaPoziomuWGore.Invalidate();
            bmNazwaPoziomuWDol.Invalidate();
        }

        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabControl.SelectedTab == tpWymiary)
                szEdytorWymiarowModelu.OdswierzDrzewoWymiarow();
            if (tabControl.SelectedTab == tpWymiaryWspolne)
                szEdytorWymiarowWspolnych1.Init(model.SerwerDanych);
            if (tabControl.SelectedTab == tpWersjonowanieModelu)
                this.szWersjonowanieMiarModelu.Init(model);
            if (tabControl.SelectedTab == tpUprawnienia)
                szUprawnieniaModelu1.Init(model);
        }
        private void tabControl_Selecting(object sender, TabControlCancelEventArgs e)
        {
            if (e.TabPage == tpUprawnienia)
            {
                if (!model.Opublikowany)
                {
                    Lib.Komunikaty.ShowError(Lib.MenadzerJezykow.Instance.GetMsg(this, "PrzedEdycjaUprawnienNalezyOpublikowacModel"), null);
                    e.Cancel = true;
                }
                if (Model.Struktura.KreatorBazyDanych.Operacje.ListaOperacji.Instance.ModyfikujeStrukture || Modified)
                {
                    Lib.Komunikaty.ShowError(Lib.MenadzerJezykow.Instance.GetMsg(this, "PrzedEdycjaUprawnienNalezyZapisacZmianyStrukturyModelu"), null);
                    e.Cancel = true;
                }
            }
        }
        private void tabControl_Deselecting(object sender, TabControlCancelEventArgs e)
        {
            if (e.TabPage == tpUprawnienia)
            {
                if (Model.Struktura.KreatorBazyDanych.Operacje.ListaOperacji.Instance.ModyfikujeStrukture || Modified)
                {
                    e.Cancel = Lib.Komunikaty.ShowQuestionYesNo(Lib.MenadzerJezykow.Instance.GetMsg(this, "PrzejscieDoInnejZakladkiPowodujeUtrateEdytowanychUprawnien")) == DialogResult.No;
                    if(!e.Cancel && this.OnModified != null)
                        this.OnModified(false);
                }
            }

            if (e.TabPage == tpWymiaryWspolne)
            {
                if(szEdytorWymiarowWspolnych1.WprowadzonoZmiany)
                    e.Cancel = Lib.Komunikaty.ShowQuestionYesNo("Przejście do innej zakładki spowoduje porzucenie niezapisanych zmian. Czy kontynuować bez zapisywania zmian?") == DialogResult.No;
            }
        }

        #region Brak modelu biznesowego

        private void cbBrakModeluBiznesowego_CheckedChanged(object sender, EventArgs e)
        {
            if (cbBrakModeluBiznesowego.Checked && tmModel.Nodes[0].Nodes.Count > 0)
            {
                if (Lib.Komunikaty.ShowQuestionYesNo("Czy jesteś pewien, że chcesz usunąć wszystkie elementy modelu biznesowego?") == DialogResult.No)
                {
                    cbBrakModeluBiznesowego.CheckedChanged -= new EventHandler(cbBrakModeluBiznesowego_CheckedChanged);
                    cbBrakModeluBiznesowego.Checked = false;
                    cbBrakModeluBiznesowego.CheckedChanged += new EventHandler(cbBrakModeluBiznesowego_CheckedChanged);
                    return;
                }
            }
            
            model.ModelBiznesowyNiewykorzystywany = cbBrakModeluBiznesowego.Checked;
            Modified = true;

            model.ModelBiznesowy.Obiekty.Clear();
            tmModel.Nodes[0].Nodes.Clear();

            UstalAktywnoscKontrolek(model.ModelBiznesowyNiewykorzystywany);

            if(cbBrakModeluBiznesowego.Checked)
                Model.Struktura.KreatorBazyDanych.Operacje.ListaOperacji.Instance.Operacje.Add(new Model.Struktura.KreatorBazyDanych.Operacje.ModelBiznesowy_Usun());
            else
                Model.Struktura.KreatorBazyDanych.Operacje.ListaOperacji.Instance.Operacje.Add(new Model.Struktura.KreatorBazyDanych.Operacje.ModelBiznesowy_Dodaj());
        }

        private void UstalAktywnoscKontrolek(bool modelBiznesowyNiewykorzystywany)
        {
            if (modelBiznesowyNiewykorzystywany)
            {
                bmDrzewo_DodajGlowny.Enabled = bmDrzewo_DodajPrzed.Enabled = bmDrzewo_DodajPo.Enabled = bmDrzewo_DodajPodrzedny.Enabled = bmDrzewo_Usun.Enabled = bmDrzewo_Wlasciwosci.Enabled = bmDrzewo_Importuj.Enabled = bmPrzesun_Dol.Enabled = bmPrzesun_Gora.Enabled = bmPrzesun_Lewo.Enabled = bmPrzesun_Prawo.Enabled = false;
                tvModel.Enabled = lbNazwyPoziomow.Enabled = bmNazwaPoziomuDodaj.Enabled = bmNazwaPoziomuEdytuj.Enabled = bmNazwaPoziomuUsun.Enabled = bmNazwaPoziomuWDol.Enabled = bmNazwaPoziomuWGore.Enabled = false;
            }
            else
            {
                ModelNode_OnSelectionChange(tvModel.CurrentNode != null ? (Model.Struktura.ModelBiznesowy.ModelBiznesowyNode)tvModel.CurrentNode.Tag : null);
                bmDrzewo_Importuj.Enabled = true;
                tvModel.Enabled = lbNazwyPoziomow.Enabled = bmNazwaPoziomuDodaj.Enabled = bmNazwaPoziomuEdytuj.Enabled = bmNazwaPoziomuUsun.Enabled = bmNazwaPoziomuWDol.Enabled = bmNazwaPoziomuWGore.Enabled = true;
            }
        }

        #endregion

        public bool PublikujUprawnienia()
        {
            return  szUprawnieniaModelu1.PublikujUprawnienia();
        }

        private void tbSzukaj_OnTextChanged()
        {
            string serachString = tbSzukaj.Text.ToLower().Trim();
            Aga.Controls.Tree.TreeModel tm = (Aga.Controls.Tree.TreeModel)tvModel.Model;
            bool temp = false;
            foreach (Aga.Controls.Tree.Node node in tm.Nodes)
            {
                if (tbSzukaj_Szukaj(node, serachString, true))
                {
                    temp = true;
                    break;
                }
            }
            if (!temp)
            {
                foreach (Aga.Controls.Tree.Node node in tm.Nodes)
                {
                    if (tbSzukaj_Szukaj(node, serachString, false))
                        break;
                }
            }
        }
        private void tbSzukaj_OnSearchNext()
        {
            string serachString = tbSzukaj.Text.ToLower().Trim();
            if (tvModel.SelectedNode != null)
            {
                Aga.Controls.Tree.Node node = (Aga.Controls.Tree.Node)tvModel.SelectedNode.Tag;
                if (node != null)
                {
                    foreach (Aga.Controls.Tree.Node aNode in node.Nodes)
                        if (tbSzukaj_Szukaj(aNode, serachString, true))
                            return;
                    while (node != null)
                    {
                        for (Aga.Controls.Tree.Node aNode = node.NextNode; aNode != null; aNode = aNode.NextNode)
                            if (tbSzukaj_Szukaj(aNode, serachString, true))
                                return;
                        node = node.Parent;
                    }
                    node = (Aga.Controls.Tree.Node)tvModel.SelectedNode.Tag;
                    foreach (Aga.Controls.Tree.Node aNode in node.Nodes)
                        if (tbSzukaj_Szukaj(aNode, serachString, true))
                            return;
                    while (node != null)
                    {
                        for (Aga.Controls.Tree.Node aNode = node.NextNode; aNode != null; aNode = aNode.NextNode)
                            if (tbSzukaj_Szukaj(aNode, serachString, false))
                                return;
                        node = node.Parent;
                    }
                }
            }
        }
        private bool tbSzukaj_Szukaj(Aga.Controls.Tree.Node node, string serachString, bool dokladnie)
        {
            if ((dokladnie && node.Text.ToLower().Trim() == serachString) || (!dokladnie && node.Text.ToLower().Trim().Contains(serachString)))
            {
                tvModel.SelectedNode = node.AdvNode;
                return true;
            }
            foreach (Aga.Controls.Tree.Node aNode in node.Nodes)
                if (tbSzukaj_Szukaj(aNode, serachString, dokladnie))
                    return true;
            return false;
        }
    }
}
