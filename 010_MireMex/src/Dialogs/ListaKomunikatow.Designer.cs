namespace MireMex.Dialogs
{
    partial class ListaKomunikatow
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ListaKomunikatow));
            this.panel1 = new System.Windows.Forms.Panel();
            this.bZamknij = new System.Windows.Forms.Button();
            this.chbxOdswiezaj = new System.Windows.Forms.CheckBox();
            this.bWyczysc = new System.Windows.Forms.Button();
            this.bZapisz = new System.Windows.Forms.Button();
            this.messageListBox1 = new global::ListBox.MessageListBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.bOdswiez = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.bZamknij);
            this.panel1.Controls.Add(this.chbxOdswiezaj);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 374);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(407, 50);
            this.panel1.TabIndex = 3;
            // 
            // bZamknij
            // 
            this.bZamknij.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZamknij.BackgroundImage = global::MireMex.Properties.Resources.accept;
            this.bZamknij.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bZamknij.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bZamknij.Location = new System.Drawing.Point(285, 12);
            this.bZamknij.Name = "bZamknij";
            this.bZamknij.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bZamknij.Size = new System.Drawing.Size(110, 26);
            this.bZamknij.TabIndex = 0;
            this.bZamknij.Text = "Zamknij";
            this.bZamknij.UseVisualStyleBackColor = true;
            this.bZamknij.Click += new System.EventHandler(this.bZamknij_Click);
            // 
            // chbxOdswiezaj
            // 
            this.chbxOdswiezaj.Location = new System.Drawing.Point(13, 9);
            this.chbxOdswiezaj.Name = "chbxOdswiezaj";
            this.chbxOdswiezaj.Size = new System.Drawing.Size(276, 30);
            this.chbxOdswiezaj.TabIndex = 1;
            this.chbxOdswiezaj.Text = "Odświeżaj podczas \r\nprzeliczania";
            this.chbxOdswiezaj.UseVisualStyleBackColor = true;
            // 
            // bWyczysc
            // 
            this.bWyczysc.BackgroundImage = global::MireMex.Properties.Resources.cancel;
            this.bWyczysc.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bWyczysc.Location = new System.Drawing.Point(12, 12);
            this.bWyczysc.Name = "bWyczysc";
            this.bWyczysc.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bWyczysc.Size = new System.Drawing.Size(110, 26);
            this.bWyczysc.TabIndex = 0;
            this.bWyczysc.Text = "Wyczyść";
            this.bWyczysc.UseVisualStyleBackColor = true;
            this.bWyczysc.Click += new System.EventHandler(this.bWyczysc_Click);
            // 
            // bZapisz
            // 
            this.bZapisz.BackgroundImage = global::MireMex.Properties.Resources.ikona_konsolidacja_zapisz;
            this.bZapisz.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bZapisz.Location = new System.Drawing.Point(244, 13);
            this.bZapisz.Name = "bZapisz";
            this.bZapisz.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bZapisz.Size = new System.Drawing.Size(110, 26);
            this.bZapisz.TabIndex = 1;
            this.bZapisz.Text = "Zapisz";
            this.bZapisz.UseVisualStyleBackColor = true;
            this.bZapisz.Click += new System.EventHandler(this.bZapisz_Click);
            // 
            // messageListBox1
            // 
            this.messageListBox1.AutoScroll = true;
            this.messageListBox1.AutoScrollMinSize = new System.Drawing.Size(351, 0);
            this.messageListBox1.BackColor = System.Drawing.Color.White;
            this.messageListBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.messageListBox1.Location = new System.Drawing.Point(0, 0);
            this.messageListBox1.Name = "messageListBox1";
            this.messageListBox1.SelectedIndex = -1;
            this.messageListBox1.SelectedItem = null;
            this.messageListBox1.Size = new System.Drawing.Size(381, 322);
            this.messageListBox1.TabIndex = 4;
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.messageListBox1);
            this.panel2.Location = new System.Drawing.Point(12, 44);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(383, 324);
            this.panel2.TabIndex = 5;
            // 
            // bOdswiez
            // 
            this.bOdswiez.BackgroundImage = global::MireMex.Properties.Resources.refresh;
            this.bOdswiez.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bOdswiez.Location = new System.Drawing.Point(128, 12);
            this.bOdswiez.Name = "bOdswiez";
            this.bOdswiez.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bOdswiez.Size = new System.Drawing.Size(110, 26);
            this.bOdswiez.TabIndex = 6;
            this.bOdswiez.Text = "Odśwież";
            this.bOdswiez.UseVisualStyleBackColor = true;
            this.bOdswiez.Click += new System.EventHandler(this.bOdswiez_Click);
            // 
            // ListaKomunikatow
            // 
            this.AcceptButton = this.bZamknij;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.bZamknij;
            this.ClientSize = new System.Drawing.Size(407, 424);
            this.Controls.Add(this.bOdswiez);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.bZapisz);
            this.Controls.Add(this.bWyczysc);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ListaKomunikatow";
            this.Text = "Komunikaty";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Komunikaty_FormClosing);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button bZamknij;
        private System.Windows.Forms.Button bWyczysc;
        private System.Windows.Forms.Button bZapisz;
        private global::ListBox.MessageListBox messageListBox1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button bOdswiez;
        private System.Windows.Forms.CheckBox chbxOdswiezaj;
    }
}
