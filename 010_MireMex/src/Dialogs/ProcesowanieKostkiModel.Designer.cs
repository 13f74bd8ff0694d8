namespace MireMex.Dialogs
{
    partial class ProcesowanieKostkiModel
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProcesowanieKostkiModel));
            this.bZamknij = new System.Windows.Forms.Button();
            this.lListaModeli = new System.Windows.Forms.Label();
            this.bProcesujKostke = new System.Windows.Forms.Button();
            this.lbListaModeli = new System.Windows.Forms.ListBox();
            this.lSerwer = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbSerwer = new MireMex.Kontrolki.SmartComboBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lOpisModelu = new System.Windows.Forms.Label();
            this.tbOpisModelu = new System.Windows.Forms.TextBox();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // bZamknij
            // 
            this.bZamknij.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZamknij.BackgroundImage = global::MireMex.Properties.Resources.accept;
            this.bZamknij.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bZamknij.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bZamknij.Location = new System.Drawing.Point(477, 52);
            this.bZamknij.Name = "bZamknij";
            this.bZamknij.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bZamknij.Size = new System.Drawing.Size(100, 26);
            this.bZamknij.TabIndex = 0;
            this.bZamknij.Text = "Zamknij";
            this.bZamknij.UseVisualStyleBackColor = false;
            this.bZamknij.Click += new System.EventHandler(this.bAnuluj_Click);
            // 
            // lListaModeli
            // 
            this.lListaModeli.AutoSize = true;
            this.lListaModeli.Location = new System.Drawing.Point(9, 62);
            this.lListaModeli.Name = "lListaModeli";
            this.lListaModeli.Size = new System.Drawing.Size(211, 13);
            this.lListaModeli.TabIndex = 11;
            this.lListaModeli.Text = "Lista modeli powiązanych z kostkami OLAP";
            // 
            // bProcesujKostke
            // 
            this.bProcesujKostke.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bProcesujKostke.BackColor = System.Drawing.SystemColors.Control;
            this.bProcesujKostke.BackgroundImage = global::MireMex.Properties.Resources.kostka_procesuj;
            this.bProcesujKostke.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bProcesujKostke.Enabled = false;
            this.bProcesujKostke.Location = new System.Drawing.Point(424, 80);
            this.bProcesujKostke.Name = "bProcesujKostke";
            this.bProcesujKostke.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bProcesujKostke.Size = new System.Drawing.Size(153, 26);
            this.bProcesujKostke.TabIndex = 2;
            this.bProcesujKostke.Text = "Aktualizuj kostkę";
            this.bProcesujKostke.UseVisualStyleBackColor = false;
            this.bProcesujKostke.Click += new System.EventHandler(this.bProcesujKostke_Click);
            // 
            // lbListaModeli
            // 
            this.lbListaModeli.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbListaModeli.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lbListaModeli.Enabled = false;
            this.lbListaModeli.FormattingEnabled = true;
            this.lbListaModeli.IntegralHeight = false;
            this.lbListaModeli.ItemHeight = 18;
            this.lbListaModeli.Location = new System.Drawing.Point(12, 80);
            this.lbListaModeli.Name = "lbListaModeli";
            this.lbListaModeli.Size = new System.Drawing.Size(406, 163);
            this.lbListaModeli.TabIndex = 1;
            this.lbListaModeli.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbListaModeli_DrawItem);
            this.lbListaModeli.SelectedIndexChanged += new System.EventHandler(this.lbListaModeli_SelectedIndexChanged);
            // 
            // lSerwer
            // 
            this.lSerwer.AutoSize = true;
            this.lSerwer.Location = new System.Drawing.Point(6, 17);
            this.lSerwer.Name = "lSerwer";
            this.lSerwer.Size = new System.Drawing.Size(43, 13);
            this.lSerwer.TabIndex = 15;
            this.lSerwer.Text = "Serwer:";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.lSerwer);
            this.groupBox1.Controls.Add(this.cbSerwer);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(406, 44);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // cbSerwer
            // 
            this.cbSerwer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbSerwer.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.cbSerwer.DropDownHeight = 100;
            this.cbSerwer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSerwer.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F);
            this.cbSerwer.FormattingEnabled = true;
            this.cbSerwer.IntegralHeight = false;
            this.cbSerwer.Location = new System.Drawing.Point(55, 13);
            this.cbSerwer.Name = "cbSerwer";
            this.cbSerwer.Size = new System.Drawing.Size(345, 24);
            this.cbSerwer.TabIndex = 0;
            this.cbSerwer.GetItemIcon += new MireMex.Kontrolki.SmartComboBox.OnGetItemIcon(this.cbSerwer_GetItemIcon);
            this.cbSerwer.SelectedIndexChanged += new System.EventHandler(this.cbSerwer_SelectedIndexChanged);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Controls.Add(this.lOpisModelu);
            this.panel1.Controls.Add(this.tbOpisModelu);
            this.panel1.Controls.Add(this.bZamknij);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 249);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(589, 90);
            this.panel1.TabIndex = 3;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::MireMex.Properties.Resources.ikona_menu_informacja;
            this.pictureBox1.Location = new System.Drawing.Point(1, 1);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(16, 16);
            this.pictureBox1.TabIndex = 37;
            this.pictureBox1.TabStop = false;
            // 
            // lOpisModelu
            // 
            this.lOpisModelu.AutoSize = true;
            this.lOpisModelu.Location = new System.Drawing.Point(19, 3);
            this.lOpisModelu.Name = "lOpisModelu";
            this.lOpisModelu.Size = new System.Drawing.Size(68, 13);
            this.lOpisModelu.TabIndex = 36;
            this.lOpisModelu.Text = "Opis modelu:";
            // 
            // tbOpisModelu
            // 
            this.tbOpisModelu.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbOpisModelu.BackColor = System.Drawing.SystemColors.Control;
            this.tbOpisModelu.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbOpisModelu.Location = new System.Drawing.Point(3, 23);
            this.tbOpisModelu.Multiline = true;
            this.tbOpisModelu.Name = "tbOpisModelu";
            this.tbOpisModelu.ReadOnly = true;
            this.tbOpisModelu.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbOpisModelu.Size = new System.Drawing.Size(468, 64);
            this.tbOpisModelu.TabIndex = 35;
            // 
            // ProcesowanieKostkiModel
            // 
            this.AcceptButton = this.bZamknij;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.CancelButton = this.bZamknij;
            this.ClientSize = new System.Drawing.Size(589, 339);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lListaModeli);
            this.Controls.Add(this.bProcesujKostke);
            this.Controls.Add(this.lbListaModeli);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "ProcesowanieKostkiModel";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Aktualizowanie kostek modeli";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button bZamknij;
        private System.Windows.Forms.Label lListaModeli;
        private System.Windows.Forms.Button bProcesujKostke;
        private System.Windows.Forms.ListBox lbListaModeli;
        private System.Windows.Forms.Label lSerwer;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Panel panel1;
        private MireMex.Kontrolki.SmartComboBox cbSerwer;
        private System.Windows.Forms.Label lOpisModelu;
        private System.Windows.Forms.TextBox tbOpisModelu;
        private System.Windows.Forms.PictureBox pictureBox1;
    }
}
