using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Lib;
using Serwery;
using MireMex.Model;
using MireMex.Kontrolki;
using MireMex.Model.Serwery;
using LumenWorks.Framework.IO.Csv;
using Aga.Controls.Tree;
using Aga.Controls.Tree.NodeControls;

namespace MireMex.Dialogs
{
    partial class WersjonowanieGlobalne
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
            this.tvListaWersji = new Aga.Controls.Tree.TreeViewAdv();
            this.cbZaznaczWszystkieAtrybuty = new System.Windows.Forms.CheckBox();
            this.rbJednaWersjaWyzej = new System.Windows.Forms.RadioButton();
            this.rbTaSamaWersja = new System.Windows.Forms.RadioButton();
            this.gbPodnoszenieWersji = new System.Windows.Forms.GroupBox();
            this.bZamknij = new System.Windows.Forms.Button();
            this.bUstawWersje = new System.Windows.Forms.Button();
            this.tbNumerWersji = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.pFiltry = new System.Windows.Forms.Panel();
            this.gbPodnoszenieWersji.SuspendLayout();
            this.pFiltry.SuspendLayout();
            this.SuspendLayout();
            // 
            // tvListaWersji
            // 
            this.tvListaWersji.AllowDrop = true;
            this.tvListaWersji.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tvListaWersji.BackColor = System.Drawing.SystemColors.Window;
            this.tvListaWersji.CurrentNode = null;
            this.tvListaWersji.Cursor = System.Windows.Forms.Cursors.Default;
            this.tvListaWersji.DefaultToolTipProvider = null;
            this.tvListaWersji.DragDropMarkColor = System.Drawing.Color.Black;
            this.tvListaWersji.LineColor = System.Drawing.SystemColors.ControlDark;
            this.tvListaWersji.Location = new System.Drawing.Point(12, 35);
            this.tvListaWersji.Model = null;
            this.tvListaWersji.Name = "tvListaWersji";
            this.tvListaWersji.SelectedNode = null;
            this.tvListaWersji.SelectionMode = Aga.Controls.Tree.TreeSelectionMode.Multi;
            this.tvListaWersji.Size = new System.Drawing.Size(411, 431);
            this.tvListaWersji.TabIndex = 6;
            this.tvListaWersji.Text = "treeViewAdv1";
            this.tvListaWersji.UseColumns = true;
            this.tvListaWersji.Resize += new System.EventHandler(this.tvListaWersji_Resize);
            // 
            // cbZaznaczWszystkieAtrybuty
            // 
            this.cbZaznaczWszystkieAtrybuty.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbZaznaczWszystkieAtrybuty.AutoSize = true;
            this.cbZaznaczWszystkieAtrybuty.Location = new System.Drawing.Point(10, 5);
            this.cbZaznaczWszystkieAtrybuty.Name = "cbZaznaczWszystkieAtrybuty";
            this.cbZaznaczWszystkieAtrybuty.Size = new System.Drawing.Size(15, 14);
            this.cbZaznaczWszystkieAtrybuty.TabIndex = 7;
            this.cbZaznaczWszystkieAtrybuty.UseVisualStyleBackColor = true;
            this.cbZaznaczWszystkieAtrybuty.CheckedChanged += new System.EventHandler(this.cbZaznaczWszystkieAtrybuty_CheckedChanged);
            // 
            // rbJednaWersjaWyzej
            // 
            this.rbJednaWersjaWyzej.AutoSize = true;
            this.rbJednaWersjaWyzej.Checked = true;
            this.rbJednaWersjaWyzej.Location = new System.Drawing.Point(16, 20);
            this.rbJednaWersjaWyzej.Name = "rbJednaWersjaWyzej";
            this.rbJednaWersjaWyzej.Size = new System.Drawing.Size(209, 17);
            this.rbJednaWersjaWyzej.TabIndex = 8;
            this.rbJednaWersjaWyzej.TabStop = true;
            this.rbJednaWersjaWyzej.Text = "Ustaw elementom o jedną wersję wyżej";
            this.rbJednaWersjaWyzej.UseVisualStyleBackColor = true;
            this.rbJednaWersjaWyzej.CheckedChanged += new System.EventHandler(this.rbJednaWersjaWyzej_CheckedChanged);
            // 
            // rbTaSamaWersja
            // 
            this.rbTaSamaWersja.AutoSize = true;
            this.rbTaSamaWersja.Location = new System.Drawing.Point(16, 43);
            this.rbTaSamaWersja.Name = "rbTaSamaWersja";
            this.rbTaSamaWersja.Size = new System.Drawing.Size(206, 17);
            this.rbTaSamaWersja.TabIndex = 9;
            this.rbTaSamaWersja.Text = "Ustaw elementom następującą wersję:";
            this.rbTaSamaWersja.UseVisualStyleBackColor = true;
            this.rbTaSamaWersja.CheckedChanged += new System.EventHandler(this.rbTaSamaWersja_CheckedChanged);
            // 
            // gbPodnoszenieWersji
            // 
            this.gbPodnoszenieWersji.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gbPodnoszenieWersji.Controls.Add(this.bZamknij);
            this.gbPodnoszenieWersji.Controls.Add(this.bUstawWersje);
            this.gbPodnoszenieWersji.Controls.Add(this.tbNumerWersji);
            this.gbPodnoszenieWersji.Controls.Add(this.label1);
            this.gbPodnoszenieWersji.Controls.Add(this.rbJednaWersjaWyzej);
            this.gbPodnoszenieWersji.Controls.Add(this.rbTaSamaWersja);
            this.gbPodnoszenieWersji.Location = new System.Drawing.Point(12, 472);
            this.gbPodnoszenieWersji.Name = "gbPodnoszenieWersji";
            this.gbPodnoszenieWersji.Size = new System.Drawing.Size(411, 98);
            this.gbPodnoszenieWersji.TabIndex = 10;
            this.gbPodnoszenieWersji.TabStop = false;
            this.gbPodnoszenieWersji.Text = "Ustawianie wersji";
            // 
            // bZamknij
            // 
            this.bZamknij.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZamknij.Location = new System.Drawing.Point(273, 26);
            this.bZamknij.Name = "bZamknij";
            this.bZamknij.Size = new System.Drawing.Size(132, 30);
            this.bZamknij.TabIndex = 13;
            this.bZamknij.Text = "Zamknij";
            this.bZamknij.UseVisualStyleBackColor = true;
            this.bZamknij.Click += new System.EventHandler(this.bAnuluj_Click);
            // 
            // bUstawWersje
            // 
            this.bUstawWersje.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bUstawWersje.Location = new System.Drawing.Point(273, 62);
            this.bUstawWersje.Name = "bUstawWersje";
            this.bUstawWersje.Size = new System.Drawing.Size(132, 30);
            this.bUstawWersje.TabIndex = 12;
            this.bUstawWersje.Text = "Ustaw wersję";
            this.bUstawWersje.UseVisualStyleBackColor = true;
            this.bUstawWersje.Click += new System.EventHandler(this.bPodniesWersje_Click);
            // 
            // tbNumerWersji
            // 
            this.tbNumerWersji.Location = new System.Drawing.Point(112, 68);
            this.tbNumerWersji.Name = "tbNumerWersji";
            this.tbNumerWersji.Size = new System.Drawing.Size(135, 20);
            this.tbNumerWersji.TabIndex = 11;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(36, 71);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(70, 13);
            this.label1.TabIndex = 10;
            this.label1.Text = "Numer wersji:";
            // 
            // pFiltry
            // 
            this.pFiltry.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pFiltry.Controls.Add(this.cbZaznaczWszystkieAtrybuty);
            this.pFiltry.Location = new System.Drawing.Point(12, 12);
            this.pFiltry.Name = "pFiltry";
            this.pFiltry.Size = new System.Drawing.Size(411, 21);
            this.pFiltry.TabIndex = 11;
            // 
            // WersjonowanieGlobalne
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(435, 582);
            this.Controls.Add(this.pFiltry);
            this.Controls.Add(this.gbPodnoszenieWersji);
            this.Controls.Add(this.tvListaWersji);
            this.Name = "WersjonowanieGlobalne";
            this.Text = "Wersjonowanie globalne";
            this.gbPodnoszenieWersji.ResumeLayout(false);
            this.gbPodnoszenieWersji.PerformLayout();
            this.pFiltry.ResumeLayout(false);
            this.pFiltry.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private TreeViewAdv tvListaWersji;
        private CheckBox cbZaznaczWszystkieAtrybuty;
        private RadioButton rbJednaWersjaWyzej;
        private RadioButton rbTaSamaWersja;
        private GroupBox gbPodnoszenieWersji;
        private TextBox tbNumerWersji;
        private Label label1;
        private Button bUstawWersje;
        private Panel pFiltry;
        private Button bZamknij;
    }
}
