using System;
using System.ComponentModel;
using System.Drawing;

using System.Windows.Forms;


using Lib;

using Aga.Controls.Tree;
using Aga.Controls.Tree.NodeControls;


namespace MireMex.Model.AsystentImportu
{
    partial class AsystentImportuWyborPlikow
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.tvPliki = new Aga.Controls.Tree.TreeViewAdv();
            this.tcPlik = new Aga.Controls.Tree.TreeColumn();
            this.tcDataModyfikacji = new Aga.Controls.Tree.TreeColumn();
            this.ncbWybrany = new Aga.Controls.Tree.NodeControls.NodeCheckBox();
            this.ntbNazwa = new Aga.Controls.Tree.NodeControls.NodeTextBox();
            this.ntbDataModyfikacji = new Aga.Controls.Tree.NodeControls.NodeTextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.lSzukaj = new System.Windows.Forms.LinkLabel();
            this.tbFragmentNazwy = new System.Windows.Forms.TextBox();
            this.lOdznaczWszystkie = new System.Windows.Forms.LinkLabel();
            this.lZaznaczWszystkie = new System.Windows.Forms.LinkLabel();
            this.bAnuluj = new System.Windows.Forms.Button();
            this.bImportuj = new System.Windows.Forms.Button();
            this.lOpis = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tvPliki
            // 
            this.tvPliki.BackColor = System.Drawing.SystemColors.Window;
            this.tvPliki.Columns.Add(this.tcPlik);
            this.tvPliki.Columns.Add(this.tcDataModyfikacji);
            this.tvPliki.CurrentNode = null;
            this.tvPliki.Cursor = System.Windows.Forms.Cursors.Default;
            this.tvPliki.DefaultToolTipProvider = null;
            this.tvPliki.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvPliki.DragDropMarkColor = System.Drawing.Color.Black;
            this.tvPliki.LineColor = System.Drawing.SystemColors.ControlDark;
            this.tvPliki.Location = new System.Drawing.Point(0, 30);
            this.tvPliki.Model = null;
            this.tvPliki.Name = "tvPliki";
            this.tvPliki.NodeControls.Add(this.ncbWybrany);
            this.tvPliki.NodeControls.Add(this.ntbNazwa);
            this.tvPliki.NodeControls.Add(this.ntbDataModyfikacji);
            this.tvPliki.SelectedNode = null;
            this.tvPliki.Size = new System.Drawing.Size(470, 243);
            this.tvPliki.TabIndex = 60;
            this.tvPliki.Text = "treeViewAdv1";
            this.tvPliki.UseColumns = true;
            this.tvPliki.Resize += new System.EventHandler(this.tvPliki_Resize);
            // 
            // tcPlik
            // 
            this.tcPlik.Header = "Nazwa pliku";
            this.tcPlik.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tcPlik.TooltipText = null;
            // 
            // tcDataModyfikacji
            // 
            this.tcDataModyfikacji.Header = "Data modyfikacji";
            this.tcDataModyfikacji.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tcDataModyfikacji.TooltipText = null;
            // 
            // ncbWybrany
            // 
            this.ncbWybrany.DataPropertyName = "Wybrany";
            this.ncbWybrany.LeftMargin = 0;
            this.ncbWybrany.ParentColumn = this.tcPlik;
            // 
            // ntbNazwa
            // 
            this.ntbNazwa.DataPropertyName = "Nazwa";
            this.ntbNazwa.EditEnabled = false;
            this.ntbNazwa.IncrementalSearchEnabled = true;
            this.ntbNazwa.LeftMargin = 3;
            this.ntbNazwa.ParentColumn = this.tcPlik;
            // 
            // ntbDataModyfikacji
            // 
            this.ntbDataModyfikacji.DataPropertyName = "DataModyfikacji";
            this.ntbDataModyfikacji.EditEnabled = false;
            this.ntbDataModyfikacji.IncrementalSearchEnabled = true;
            this.ntbDataModyfikacji.LeftMargin = 3;
            this.ntbDataModyfikacji.ParentColumn = this.tcDataModyfikacji;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.lSzukaj);
            this.panel1.Controls.Add(this.tbFragmentNazwy);
            this.panel1.Controls.Add(this.lOdznaczWszystkie);
            this.panel1.Controls.Add(this.lZaznaczWszystkie);
            this.panel1.Controls.Add(this.bAnuluj);
            this.panel1.Controls.Add(this.bImportuj);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 273);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(470, 67);
            this.panel1.TabIndex = 59;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 36);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(87, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "Fragment nazwy:";
            // 
            // lSzukaj
            // 
            this.lSzukaj.AutoSize = true;
            this.lSzukaj.Location = new System.Drawing.Point(191, 36);
            this.lSzukaj.Name = "lSzukaj";
            this.lSzukaj.Size = new System.Drawing.Size(39, 13);
            this.lSzukaj.TabIndex = 5;
            this.lSzukaj.TabStop = true;
            this.lSzukaj.Text = "Szukaj";
            this.lSzukaj.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lSzukaj_LinkClicked);
            // 
            // tbFragmentNazwy
            // 
            this.tbFragmentNazwy.Location = new System.Drawing.Point(105, 33);
            this.tbFragmentNazwy.Name = "tbFragmentNazwy";
            this.tbFragmentNazwy.Size = new System.Drawing.Size(80, 20);
            this.tbFragmentNazwy.TabIndex = 4;
            // 
            // lOdznaczWszystkie
            // 
            this.lOdznaczWszystkie.AutoSize = true;
            this.lOdznaczWszystkie.Location = new System.Drawing.Point(133, 12);
            this.lOdznaczWszystkie.Name = "lOdznaczWszystkie";
            this.lOdznaczWszystkie.Size = new System.Drawing.Size(97, 13);
            this.lOdznaczWszystkie.TabIndex = 3;
            this.lOdznaczWszystkie.TabStop = true;
            this.lOdznaczWszystkie.Text = "Odznacz wszystkie";
            this.lOdznaczWszystkie.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lOdznaczWszystkie_LinkClicked);
            // 
            // lZaznaczWszystkie
            // 
            this.lZaznaczWszystkie.AutoSize = true;
            this.lZaznaczWszystkie.Location = new System.Drawing.Point(12, 12);
            this.lZaznaczWszystkie.Name = "lZaznaczWszystkie";
            this.lZaznaczWszystkie.Size = new System.Drawing.Size(96, 13);
            this.lZaznaczWszystkie.TabIndex = 2;
            this.lZaznaczWszystkie.TabStop = true;
            this.lZaznaczWszystkie.Text = "Zaznacz wszystkie";
            this.lZaznaczWszystkie.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lZaznaczWszystkie_LinkClicked);
            // 
            // bAnuluj
            // 
            this.bAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bAnuluj.BackgroundImage = global::MireMex.Properties.Resources.cancel;
            this.bAnuluj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bAnuluj.Location = new System.Drawing.Point(252, 29);
            this.bAnuluj.Name = "bAnuluj";
            this.bAnuluj.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bAnuluj.Size = new System.Drawing.Size(100, 26);
            this.bAnuluj.TabIndex = 1;
            this.bAnuluj.Text = "Anuluj";
            this.bAnuluj.UseVisualStyleBackColor = true;
            // 
            // bImportuj
            // 
            this.bImportuj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bImportuj.BackgroundImage = global::MireMex.Properties.Resources.accept;
            this.bImportuj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bImportuj.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bImportuj.Location = new System.Drawing.Point(358, 29);
            this.bImportuj.Name = "bImportuj";
            this.bImportuj.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bImportuj.Size = new System.Drawing.Size(100, 26);
            this.bImportuj.TabIndex = 0;
            this.bImportuj.Text = "Importuj";
            this.bImportuj.UseVisualStyleBackColor = true;
            // 
            // lOpis
            // 
            this.lOpis.BackColor = System.Drawing.SystemColors.Info;
            this.lOpis.Dock = System.Windows.Forms.DockStyle.Top;
            this.lOpis.Location = new System.Drawing.Point(0, 0);
            this.lOpis.Name = "lOpis";
            this.lOpis.Size = new System.Drawing.Size(470, 30);
            this.lOpis.TabIndex = 61;
            this.lOpis.Text = "opis...";
            this.lOpis.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // AsystentImportuWyborPlikow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(470, 340);
            this.Controls.Add(this.tvPliki);
            this.Controls.Add(this.lOpis);
            this.Controls.Add(this.panel1);
            this.Name = "AsystentImportuWyborPlikow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Asystent importu - wybór plików";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private TreeColumn tcPlik;
        private TreeColumn tcDataModyfikacji;
        private NodeCheckBox ncbWybrany;
        private NodeTextBox ntbNazwa;
        private NodeTextBox ntbDataModyfikacji;
        private Panel panel1;
        private LinkLabel lOdznaczWszystkie;
        private LinkLabel lZaznaczWszystkie;
        private Button bAnuluj;
        private Button bImportuj;
        private Label lOpis;
        private LinkLabel lSzukaj;
        private TextBox tbFragmentNazwy;
        private Label label1;
    }
}
