namespace MireMex.Dialogs
{
    partial class Konfiguracja
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button bZamknij;
        private System.Windows.Forms.TabControl ZakladkiGlowne;
        private System.Windows.Forms.Panel panel1;
        private Aga.Controls.Tree.NodeControls.NodeTextBox nodeTextBox1;
        private Aga.Controls.Tree.NodeControls.NodeIcon Ikona;
        private Aga.Controls.Tree.NodeControls.NodeTextBox Opis;
        private System.Windows.Forms.TabPage ZakladkiGlowne_TrybyPracy;
        private MireMex.Kontrolki.szKonfiguratorTrybyPracy szKonfiguratorTrybowPracy1;
        private System.Windows.Forms.TabPage ZakladkiGlowne_Zaawansowane;
        private Kontrolki.szKonfiguratorZaawansowane szKonfiguratorZaawansowane1;
        private System.Windows.Forms.TabPage ZakladkiGlowne_DomyslneKatalogi;
        private Kontrolki.szKonfiguratorDomyslnychKatalogow szKonfiguratorDomyslnychKatalogow1;
        private System.Windows.Forms.Button bAnuluj;
        private System.Windows.Forms.TabPage tabPage1;
        private Kontrolki.FormularzDat formularzDat1;
        private System.Windows.Forms.TabPage tabPage2;
        private Kontrolki.KonfiguratorWebService konfiguratorWebService1;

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
        	System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Konfiguracja));
        	this.bZamknij = new System.Windows.Forms.Button();
        	this.ZakladkiGlowne = new System.Windows.Forms.TabControl();
        	this.ZakladkiGlowne_TrybyPracy = new System.Windows.Forms.TabPage();
        	this.szKonfiguratorTrybowPracy1 = new MireMex.Kontrolki.szKonfiguratorTrybyPracy();
        	this.ZakladkiGlowne_Zaawansowane = new System.Windows.Forms.TabPage();
        	this.szKonfiguratorZaawansowane1 = new MireMex.Kontrolki.szKonfiguratorZaawansowane();
        	this.ZakladkiGlowne_DomyslneKatalogi = new System.Windows.Forms.TabPage();
        	this.szKonfiguratorDomyslnychKatalogow1 = new MireMex.Kontrolki.szKonfiguratorDomyslnychKatalogow();
        	this.tabPage1 = new System.Windows.Forms.TabPage();
        	this.formularzDat1 = new MireMex.Kontrolki.FormularzDat();
        	this.tabPage2 = new System.Windows.Forms.TabPage();
        	this.konfiguratorWebService1 = new MireMex.Kontrolki.KonfiguratorWebService();
        	this.panel1 = new System.Windows.Forms.Panel();
        	this.bAnuluj = new System.Windows.Forms.Button();
        	this.Ikona = new Aga.Controls.Tree.NodeControls.NodeIcon();
        	this.Opis = new Aga.Controls.Tree.NodeControls.NodeTextBox();
        	this.nodeTextBox1 = new Aga.Controls.Tree.NodeControls.NodeTextBox();
        	this.ZakladkiGlowne.SuspendLayout();
        	this.ZakladkiGlowne_TrybyPracy.SuspendLayout();
        	this.ZakladkiGlowne_Zaawansowane.SuspendLayout();
        	this.ZakladkiGlowne_DomyslneKatalogi.SuspendLayout();
        	this.tabPage1.SuspendLayout();
        	this.tabPage2.SuspendLayout();
        	this.panel1.SuspendLayout();
        	this.SuspendLayout();
        	// 
        	// bZamknij
        	// 
        	this.bZamknij.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        	this.bZamknij.BackgroundImage = MireMex.Properties.Resources.accept;
        	this.bZamknij.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
        	this.bZamknij.DialogResult = System.Windows.Forms.DialogResult.OK;
        	this.bZamknij.Location = new System.Drawing.Point(400, 12);
        	this.bZamknij.Name = "bZamknij";
        	this.bZamknij.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
        	this.bZamknij.Size = new System.Drawing.Size(100, 26);
        	this.bZamknij.TabIndex = 0;
        	this.bZamknij.Text = "OK";
        	this.bZamknij.UseVisualStyleBackColor = true;
        	this.bZamknij.Click += new System.EventHandler(this.bZamknij_Click);
        	// 
        	// ZakladkiGlowne
        	// 
        	this.ZakladkiGlowne.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
									| System.Windows.Forms.AnchorStyles.Left) 
									| System.Windows.Forms.AnchorStyles.Right)));
        	this.ZakladkiGlowne.Controls.Add(this.ZakladkiGlowne_TrybyPracy);
        	this.ZakladkiGlowne.Controls.Add(this.ZakladkiGlowne_Zaawansowane);
        	this.ZakladkiGlowne.Controls.Add(this.ZakladkiGlowne_DomyslneKatalogi);
        	this.ZakladkiGlowne.Controls.Add(this.tabPage1);
        	this.ZakladkiGlowne.Controls.Add(this.tabPage2);
        	this.ZakladkiGlowne.Location = new System.Drawing.Point(12, 12);
        	this.ZakladkiGlowne.Name = "ZakladkiGlowne";
        	this.ZakladkiGlowne.SelectedIndex = 0;
        	this.ZakladkiGlowne.Size = new System.Drawing.Size(594, 614);
        	this.ZakladkiGlowne.TabIndex = 0;
        	// 
        	// ZakladkiGlowne_TrybyPracy
        	// 
        	this.ZakladkiGlowne_TrybyPracy.Controls.Add(this.szKonfiguratorTrybowPracy1);
        	this.ZakladkiGlowne_TrybyPracy.Location = new System.Drawing.Point(4, 22);
        	this.ZakladkiGlowne_TrybyPracy.Name = "ZakladkiGlowne_TrybyPracy";
        	this.ZakladkiGlowne_TrybyPracy.Padding = new System.Windows.Forms.Padding(3);
        	this.ZakladkiGlowne_TrybyPracy.Size = new System.Drawing.Size(586, 588);
        	this.ZakladkiGlowne_TrybyPracy.TabIndex = 3;
        	this.ZakladkiGlowne_TrybyPracy.Text = "Tryby pracy";
        	this.ZakladkiGlowne_TrybyPracy.UseVisualStyleBackColor = true;
        	// 
        	// szKonfiguratorTrybowPracy1
        	// 
        	this.szKonfiguratorTrybowPracy1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
									| System.Windows.Forms.AnchorStyles.Left) 
									| System.Windows.Forms.AnchorStyles.Right)));
        	this.szKonfiguratorTrybowPracy1.Location = new System.Drawing.Point(6, 6);
        	this.szKonfiguratorTrybowPracy1.Name = "szKonfiguratorTrybowPracy1";
        	this.szKonfiguratorTrybowPracy1.Size = new System.Drawing.Size(574, 516);
        	this.szKonfiguratorTrybowPracy1.TabIndex = 0;
        	// 
        	// ZakladkiGlowne_Zaawansowane
        	// 
        	this.ZakladkiGlowne_Zaawansowane.Controls.Add(this.szKonfiguratorZaawansowane1);
        	this.ZakladkiGlowne_Zaawansowane.Location = new System.Drawing.Point(4, 22);
        	this.ZakladkiGlowne_Zaawansowane.Name = "ZakladkiGlowne_Zaawansowane";
        	this.ZakladkiGlowne_Zaawansowane.Size = new System.Drawing.Size(586, 588);
        	this.ZakladkiGlowne_Zaawansowane.TabIndex = 5;
        	this.ZakladkiGlowne_Zaawansowane.Text = "Zaawansowane";
        	this.ZakladkiGlowne_Zaawansowane.UseVisualStyleBackColor = true;
        	// 
        	// szKonfiguratorZaawansowane1
        	// 
        	this.szKonfiguratorZaawansowane1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
									| System.Windows.Forms.AnchorStyles.Left) 
									| System.Windows.Forms.AnchorStyles.Right)));
        	this.szKonfiguratorZaawansowane1.AutoScroll = true;
        	this.szKonfiguratorZaawansowane1.Location = new System.Drawing.Point(3, 3);
        	this.szKonfiguratorZaawansowane1.Name = "szKonfiguratorZaawansowane1";
        	this.szKonfiguratorZaawansowane1.Size = new System.Drawing.Size(580, 582);
        	this.szKonfiguratorZaawansowane1.TabIndex = 0;
        	// 
        	// ZakladkiGlowne_DomyslneKatalogi
        	// 
        	this.ZakladkiGlowne_DomyslneKatalogi.Controls.Add(this.szKonfiguratorDomyslnychKatalogow1);
        	this.ZakladkiGlowne_DomyslneKatalogi.Location = new System.Drawing.Point(4, 22);
        	this.ZakladkiGlowne_DomyslneKatalogi.Name = "ZakladkiGlowne_DomyslneKatalogi";
        	this.ZakladkiGlowne_DomyslneKatalogi.Padding = new System.Windows.Forms.Padding(3);
        	this.ZakladkiGlowne_DomyslneKatalogi.Size = new System.Drawing.Size(586, 588);
        	this.ZakladkiGlowne_DomyslneKatalogi.TabIndex = 6;
        	this.ZakladkiGlowne_DomyslneKatalogi.Text = "Katalogi domyślne";
        	this.ZakladkiGlowne_DomyslneKatalogi.UseVisualStyleBackColor = true;
        	// 
        	// szKonfiguratorDomyslnychKatalogow1
        	// 
        	this.szKonfiguratorDomyslnychKatalogow1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
									| System.Windows.Forms.AnchorStyles.Left) 
									| System.Windows.Forms.AnchorStyles.Right)));
        	this.szKonfiguratorDomyslnychKatalogow1.Location = new System.Drawing.Point(6, 6);
        	this.szKonfiguratorDomyslnychKatalogow1.Name = "szKonfiguratorDomyslnychKatalogow1";
        	this.szKonfiguratorDomyslnychKatalogow1.Size = new System.Drawing.Size(574, 459);
        	this.szKonfiguratorDomyslnychKatalogow1.TabIndex = 0;
        	// 
        	// tabPage1
        	// 
        	this.tabPage1.Controls.Add(this.formularzDat1);
        	this.tabPage1.Location = new System.Drawing.Point(4, 22);
        	this.tabPage1.Name = "tabPage1";
        	this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
        	this.tabPage1.Size = new System.Drawing.Size(586, 588);
        	this.tabPage1.TabIndex = 7;
        	this.tabPage1.Text = "Formularz dat";
        	this.tabPage1.UseVisualStyleBackColor = true;
        	// 
        	// formularzDat1
        	// 
        	this.formularzDat1.Location = new System.Drawing.Point(6, 6);
        	this.formularzDat1.Name = "formularzDat1";
        	this.formularzDat1.Size = new System.Drawing.Size(450, 323);
        	this.formularzDat1.TabIndex = 0;
        	// 
        	// tabPage2
        	// 
        	this.tabPage2.Controls.Add(this.konfiguratorWebService1);
        	this.tabPage2.Location = new System.Drawing.Point(4, 22);
        	this.tabPage2.Name = "tabPage2";
        	this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
        	this.tabPage2.Size = new System.Drawing.Size(586, 588);
        	this.tabPage2.TabIndex = 8;
        	this.tabPage2.Text = "WebService";
        	this.tabPage2.UseVisualStyleBackColor = true;
        	// 
        	// konfiguratorWebService1
        	// 
        	this.konfiguratorWebService1.Dock = System.Windows.Forms.DockStyle.Fill;
        	this.konfiguratorWebService1.Location = new System.Drawing.Point(3, 3);
        	this.konfiguratorWebService1.Name = "konfiguratorWebService1";
        	this.konfiguratorWebService1.Size = new System.Drawing.Size(580, 582);
        	this.konfiguratorWebService1.TabIndex = 0;
        	// 
        	// panel1
        	// 
        	this.panel1.BackColor = System.Drawing.SystemColors.Control;
        	this.panel1.Controls.Add(this.bAnuluj);
        	this.panel1.Controls.Add(this.bZamknij);
        	this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
        	this.panel1.Location = new System.Drawing.Point(0, 634);
        	this.panel1.Name = "panel1";
        	this.panel1.Size = new System.Drawing.Size(618, 50);
        	this.panel1.TabIndex = 1;
        	// 
        	// bAnuluj
        	// 
        	this.bAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        	this.bAnuluj.BackgroundImage = MireMex.Properties.Resources.cancel;
        	this.bAnuluj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
        	this.bAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        	this.bAnuluj.Location = new System.Drawing.Point(506, 12);
        	this.bAnuluj.Name = "bAnuluj";
        	this.bAnuluj.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
        	this.bAnuluj.Size = new System.Drawing.Size(100, 26);
        	this.bAnuluj.TabIndex = 1;
        	this.bAnuluj.Text = "Anuluj";
        	this.bAnuluj.UseVisualStyleBackColor = true;
        	this.bAnuluj.Click += new System.EventHandler(this.bAnuluj_Click);
        	// 
        	// Ikona
        	// 
        	this.Ikona.DataPropertyName = "Ikona";
        	this.Ikona.LeftMargin = 1;
        	this.Ikona.ParentColumn = null;
        	// 
        	// Opis
        	// 
        	this.Opis.DataPropertyName = "Text";
        	this.Opis.IncrementalSearchEnabled = true;
        	this.Opis.LeftMargin = 3;
        	this.Opis.ParentColumn = null;
        	// 
        	// nodeTextBox1
        	// 
        	this.nodeTextBox1.DataPropertyName = "Nazwa";
        	this.nodeTextBox1.IncrementalSearchEnabled = true;
        	this.nodeTextBox1.LeftMargin = 3;
        	this.nodeTextBox1.ParentColumn = null;
        	// 
        	// Konfiguracja
        	// 
        	this.AcceptButton = this.bZamknij;
        	this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
        	this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        	this.BackColor = System.Drawing.SystemColors.Window;
        	this.CancelButton = this.bAnuluj;
        	this.ClientSize = new System.Drawing.Size(618, 684);
        	this.Controls.Add(this.panel1);
        	this.Controls.Add(this.ZakladkiGlowne);
        	this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        	this.KeyPreview = true;
        	this.MinimumSize = new System.Drawing.Size(634, 443);
        	this.Name = "Konfiguracja";
        	this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        	this.Text = "Konfiguracja Ixdavel";
        	this.ZakladkiGlowne.ResumeLayout(false);
        	this.ZakladkiGlowne_TrybyPracy.ResumeLayout(false);
        	this.ZakladkiGlowne_Zaawansowane.ResumeLayout(false);
        	this.ZakladkiGlowne_DomyslneKatalogi.ResumeLayout(false);
        	this.tabPage1.ResumeLayout(false);
        	this.tabPage2.ResumeLayout(false);
        	this.panel1.ResumeLayout(false);
        	this.ResumeLayout(false);
        }

        #endregion
    }
}
