using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MireMex.Kontrolki;

namespace MireMex.Model.Struktura.Wymiary
{
	partial class DodajWymiar
	{
        private IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DodajWymiar));
            this.rbIstniejacyWymiarWspolny = new System.Windows.Forms.RadioButton();
            this.rbNowyWymiar = new System.Windows.Forms.RadioButton();
            this.lbListaWymiarowWspolnych = new System.Windows.Forms.ListBox();
            this.tbNazwaWymiaru = new System.Windows.Forms.TextBox();
            this.lNazwaWymiaru = new System.Windows.Forms.Label();
            this.bDodaj = new System.Windows.Forms.Button();
            this.bAnuluj = new System.Windows.Forms.Button();
            this.cbTypWartosci = new System.Windows.Forms.ComboBox();
            this.lTypWartosci = new System.Windows.Forms.Label();
            this.lOpisWymiaru = new System.Windows.Forms.Label();
            this.tbOpisWymiaru = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cbZdefiniowanaListaWartosci = new System.Windows.Forms.CheckBox();
            this.cbWiecejPol = new System.Windows.Forms.CheckBox();
            this.line1 = new MireMex.Kontrolki.Line();
            this.cbWiecejPolWymiarWspolny = new System.Windows.Forms.CheckBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // rbIstniejacyWymiarWspolny
            // 
            this.rbIstniejacyWymiarWspolny.AutoSize = true;
            this.rbIstniejacyWymiarWspolny.Location = new System.Drawing.Point(12, 282);
            this.rbIstniejacyWymiarWspolny.Name = "rbIstniejacyWymiarWspolny";
            this.rbIstniejacyWymiarWspolny.Size = new System.Drawing.Size(145, 17);
            this.rbIstniejacyWymiarWspolny.TabIndex = 7;
            this.rbIstniejacyWymiarWspolny.TabStop = true;
            this.rbIstniejacyWymiarWspolny.Text = "Istniejący wymiar wspólny";
            this.rbIstniejacyWymiarWspolny.UseVisualStyleBackColor = true;
            this.rbIstniejacyWymiarWspolny.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
            // 
            // rbNowyWymiar
            // 
            this.rbNowyWymiar.AutoSize = true;
            this.rbNowyWymiar.Checked = true;
            this.rbNowyWymiar.Location = new System.Drawing.Point(12, 12);
            this.rbNowyWymiar.Name = "rbNowyWymiar";
            this.rbNowyWymiar.Size = new System.Drawing.Size(87, 17);
            this.rbNowyWymiar.TabIndex = 10;
            this.rbNowyWymiar.TabStop = true;
            this.rbNowyWymiar.Text = "Nowy wymiar";
            this.rbNowyWymiar.UseVisualStyleBackColor = true;
            this.rbNowyWymiar.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
            // 
            // lbListaWymiarowWspolnych
            // 
            this.lbListaWymiarowWspolnych.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right;
            this.lbListaWymiarowWspolnych.Enabled = false;
            this.lbListaWymiarowWspolnych.FormattingEnabled = true;
            this.lbListaWymiarowWspolnych.IntegralHeight = false;
            this.lbListaWymiarowWspolnych.Location = new System.Drawing.Point(37, 305);
            this.lbListaWymiarowWspolnych.Name = "lbListaWymiarowWspolnych";
            this.lbListaWymiarowWspolnych.Size = new System.Drawing.Size(456, 200);
            this.lbListaWymiarowWspolnych.TabIndex = 8;
            this.lbListaWymiarowWspolnych.SelectedIndexChanged += new System.EventHandler(this.lbListaWymiarowWspolnych_SelectedIndexChanged);
            // 
            // tbNazwaWymiaru
            // 
            this.tbNazwaWymiaru.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbNazwaWymiaru.HideSelection = false;
            this.tbNazwaWymiaru.Location = new System.Drawing.Point(37, 58);
            this.tbNazwaWymiaru.Name = "tbNazwaWymiaru";
            this.tbNazwaWymiaru.Size = new System.Drawing.Size(456, 20);
            this.tbNazwaWymiaru.TabIndex = 0;
            this.tbNazwaWymiaru.TextChanged += new System.EventHandler(this.tbNazwaWymiaru_TextChanged);
            // 
            // lNazwaWymiaru
            // 
            this.lNazwaWymiaru.AutoSize = true;
            this.lNazwaWymiaru.BackColor = System.Drawing.Color.Transparent;
            this.lNazwaWymiaru.Location = new System.Drawing.Point(34, 41);
            this.lNazwaWymiaru.Name = "lNazwaWymiaru";
            this.lNazwaWymiaru.Size = new System.Drawing.Size(84, 13);
            this.lNazwaWymiaru.TabIndex = 11;
            this.lNazwaWymiaru.Text = "Nazwa wymiaru:";
            // 
            // bDodaj
            // 
            this.bDodaj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bDodaj.BackgroundImage = global::MireMex.Properties.Resources.accept;
            this.bDodaj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bDodaj.Enabled = false;
            this.bDodaj.Location = new System.Drawing.Point(287, 12);
            this.bDodaj.Name = "bDodaj";
            this.bDodaj.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bDodaj.Size = new System.Drawing.Size(100, 26);
            this.bDodaj.TabIndex = 1;
            this.bDodaj.Text = "Dodaj";
            this.bDodaj.UseVisualStyleBackColor = true;
            this.bDodaj.Click += new System.EventHandler(this.bDodaj_Click);
            // 
            // bAnuluj
            // 
            this.bAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bAnuluj.BackgroundImage = global::MireMex.Properties.Resources.cancel;
            this.bAnuluj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bAnuluj.Location = new System.Drawing.Point(393, 12);
            this.bAnuluj.Name = "bAnuluj";
            this.bAnuluj.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bAnuluj.Size = new System.Drawing.Size(100, 26);
            this.bAnuluj.TabIndex = 0;
            this.bAnuluj.Text = "Anuluj";
            this.bAnuluj.UseVisualStyleBackColor = true;
            // 
            // cbTypWartosci
            // 
            this.cbTypWartosci.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cbTypWartosci.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTypWartosci.FormattingEnabled = true;
            this.cbTypWartosci.Items.AddRange(new object[] {
            "Liczba zmiennoprzecinkowa",
            "Liczba całkowita",
            "Moneta",
            "Tekst",
            "Data"});
            this.cbTypWartosci.Location = new System.Drawing.Point(37, 198);
            this.cbTypWartosci.Name = "cbTypWartosci";
            this.cbTypWartosci.Size = new System.Drawing.Size(456, 21);
            this.cbTypWartosci.TabIndex = 4;
            // 
            // lTypWartosci
            // 
            this.lTypWartosci.AutoSize = true;
            this.lTypWartosci.BackColor = System.Drawing.Color.Transparent;
            this.lTypWartosci.Location = new System.Drawing.Point(34, 181);
            this.lTypWartosci.Name = "lTypWartosci";
            this.lTypWartosci.Size = new System.Drawing.Size(70, 13);
            this.lTypWartosci.TabIndex = 3;
            this.lTypWartosci.Text = "Typ wartości:";
            // 
            // lOpisWymiaru
            // 
            this.lOpisWymiaru.AutoSize = true;
            this.lOpisWymiaru.BackColor = System.Drawing.Color.Transparent;
            this.lOpisWymiaru.Location = new System.Drawing.Point(34, 82);
            this.lOpisWymiaru.Name = "lOpisWymiaru";
            this.lOpisWymiaru.Size = new System.Drawing.Size(72, 13);
            this.lOpisWymiaru.TabIndex = 1;
            this.lOpisWymiaru.Text = "Opis wymiaru:";
            // 
            // tbOpisWymiaru
            // 
            this.tbOpisWymiaru.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbOpisWymiaru.Location = new System.Drawing.Point(37, 99);
            this.tbOpisWymiaru.Multiline = true;
            this.tbOpisWymiaru.Name = "tbOpisWymiaru";
            this.tbOpisWymiaru.Size = new System.Drawing.Size(456, 78);
            this.tbOpisWymiaru.TabIndex = 2;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.bDodaj);
            this.panel1.Controls.Add(this.bAnuluj);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 534);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(505, 50);
            this.panel1.TabIndex = 9;
            // 
            // cbZdefiniowanaListaWartosci
            // 
            this.cbZdefiniowanaListaWartosci.AutoSize = true;
            this.cbZdefiniowanaListaWartosci.Location = new System.Drawing.Point(37, 225);
            this.cbZdefiniowanaListaWartosci.Name = "cbZdefiniowanaListaWartosci";
            this.cbZdefiniowanaListaWartosci.Size = new System.Drawing.Size(252, 17);
            this.cbZdefiniowanaListaWartosci.TabIndex = 5;
            this.cbZdefiniowanaListaWartosci.Text = "Wymiar ma posiadać zdefiniowaną listę wartości";
            this.cbZdefiniowanaListaWartosci.UseVisualStyleBackColor = true;
            // 
            // cbWiecejPol
            // 
            this.cbWiecejPol.AutoSize = true;
            this.cbWiecejPol.Location = new System.Drawing.Point(37, 248);
            this.cbWiecejPol.Name = "cbWiecejPol";
            this.cbWiecejPol.Size = new System.Drawing.Size(256, 17);
            this.cbWiecejPol.TabIndex = 12;
            this.cbWiecejPol.Text = "Pokaż atrybuty jako \"więcej pól\" w kostce OLAP";
            this.cbWiecejPol.UseVisualStyleBackColor = true;
            // 
            // line1
            // 
            this.line1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.line1.DownRightColor = System.Drawing.Color.Gray;
            this.line1.Horizontal = true;
            this.line1.Location = new System.Drawing.Point(0, 274);
            this.line1.Name = "line1";
            this.line1.Size = new System.Drawing.Size(505, 2);
            this.line1.TabIndex = 6;
            this.line1.UpperLeftColor = System.Drawing.Color.LightGray;
            // 
            // cbWiecejPolWymiarWspolny
            // 
            this.cbWiecejPolWymiarWspolny.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbWiecejPolWymiarWspolny.AutoSize = true;
            this.cbWiecejPolWymiarWspolny.Location = new System.Drawing.Point(37, 511);
            this.cbWiecejPolWymiarWspolny.Name = "cbWiecejPolWymiarWspolny";
            this.cbWiecejPolWymiarWspolny.Size = new System.Drawing.Size(256, 17);
            this.cbWiecejPolWymiarWspolny.TabIndex = 13;
            this.cbWiecejPolWymiarWspolny.Text = "Pokaż atrybuty jako \"więcej pól\" w kostce OLAP";
            this.cbWiecejPolWymiarWspolny.UseVisualStyleBackColor = true;
            // 
            // DodajWymiar
            // 
            this.AcceptButton = this.bDodaj;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.CancelButton = this.bAnuluj;
            this.ClientSize = new System.Drawing.Size(505, 584);
            this.Controls.Add(this.cbWiecejPolWymiarWspolny);
            this.Controls.Add(this.cbWiecejPol);
            this.Controls.Add(this.cbZdefiniowanaListaWartosci);
            this.Controls.Add(this.line1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.tbOpisWymiaru);
            this.Controls.Add(this.lOpisWymiaru);
            this.Controls.Add(this.lTypWartosci);
            this.Controls.Add(this.cbTypWartosci);
            this.Controls.Add(this.lNazwaWymiaru);
            this.Controls.Add(this.tbNazwaWymiaru);
            this.Controls.Add(this.lbListaWymiarowWspolnych);
            this.Controls.Add(this.rbNowyWymiar);
            this.Controls.Add(this.rbIstniejacyWymiarWspolny);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "DodajWymiar";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Dodaj wymiar";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RadioButton rbIstniejacyWymiarWspolny;
        private System.Windows.Forms.RadioButton rbNowyWymiar;
        private System.Windows.Forms.ListBox lbListaWymiarowWspolnych;
        private System.Windows.Forms.TextBox tbNazwaWymiaru;
        private System.Windows.Forms.Label lNazwaWymiaru;
        private System.Windows.Forms.Button bDodaj;
        private System.Windows.Forms.Button bAnuluj;
        private System.Windows.Forms.ComboBox cbTypWartosci;
        private System.Windows.Forms.Label lTypWartosci;
        private System.Windows.Forms.Label lOpisWymiaru;
        private System.Windows.Forms.TextBox tbOpisWymiaru;
        private System.Windows.Forms.Panel panel1;
        private MireMex.Kontrolki.Line line1;
        private System.Windows.Forms.CheckBox cbZdefiniowanaListaWartosci;
        private System.Windows.Forms.CheckBox cbWiecejPol;
        private System.Windows.Forms.CheckBox cbWiecejPolWymiarWspolny;
	}
}
