namespace MireMex.Dialogs
{
    partial class DodajEdytujFiltr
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DodajEdytujFiltr));
            this.lNazwa = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btAnuluj = new System.Windows.Forms.Button();
            this.btZapisz = new System.Windows.Forms.Button();
            this.lZrodlo = new System.Windows.Forms.Label();
            this.cbZrodlo = new System.Windows.Forms.ComboBox();
            this.tbNazwa = new System.Windows.Forms.TextBox();
            this.lWymiar = new System.Windows.Forms.Label();
            this.cbWymiar = new System.Windows.Forms.ComboBox();
            this.cbWizualizacja = new System.Windows.Forms.ComboBox();
            this.lWizualizacja = new System.Windows.Forms.Label();
            this.lUchwyt = new System.Windows.Forms.Label();
            this.llWybierzUchwyt = new System.Windows.Forms.LinkLabel();
            this.lSzczegolowosc = new System.Windows.Forms.Label();
            this.cbSzczegolowosc = new System.Windows.Forms.ComboBox();
            this.lbUchwyt = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lNazwa
            // 
            this.lNazwa.AutoSize = true;
            this.lNazwa.Location = new System.Drawing.Point(12, 15);
            this.lNazwa.Name = "lNazwa";
            this.lNazwa.Size = new System.Drawing.Size(43, 13);
            this.lNazwa.TabIndex = 21;
            this.lNazwa.Text = "Nazwa:";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.btAnuluj);
            this.panel1.Controls.Add(this.btZapisz);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 168);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(411, 50);
            this.panel1.TabIndex = 6;
            // 
            // btAnuluj
            // 
            this.btAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btAnuluj.BackgroundImage = global::MireMex.Properties.Resources.cancel;
            this.btAnuluj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btAnuluj.Location = new System.Drawing.Point(299, 12);
            this.btAnuluj.Name = "btAnuluj";
            this.btAnuluj.Size = new System.Drawing.Size(100, 26);
            this.btAnuluj.TabIndex = 0;
            this.btAnuluj.Text = "Anuluj";
            this.btAnuluj.UseVisualStyleBackColor = true;
            // 
            // btZapisz
            // 
            this.btZapisz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btZapisz.BackgroundImage = global::MireMex.Properties.Resources.accept;
            this.btZapisz.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btZapisz.Location = new System.Drawing.Point(193, 12);
            this.btZapisz.Name = "btZapisz";
            this.btZapisz.Size = new System.Drawing.Size(100, 26);
            this.btZapisz.TabIndex = 1;
            this.btZapisz.Text = "Dodaj";
            this.btZapisz.UseVisualStyleBackColor = true;
            this.btZapisz.Click += new System.EventHandler(this.btZapisz_Click);
            // 
            // lZrodlo
            // 
            this.lZrodlo.AutoSize = true;
            this.lZrodlo.Location = new System.Drawing.Point(12, 40);
            this.lZrodlo.Name = "lZrodlo";
            this.lZrodlo.Size = new System.Drawing.Size(42, 13);
            this.lZrodlo.TabIndex = 26;
            this.lZrodlo.Text = "Źródło:";
            // 
            // cbZrodlo
            // 
            this.cbZrodlo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbZrodlo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbZrodlo.FormattingEnabled = true;
            this.cbZrodlo.Location = new System.Drawing.Point(110, 37);
            this.cbZrodlo.Name = "cbZrodlo";
            this.cbZrodlo.Size = new System.Drawing.Size(289, 21);
            this.cbZrodlo.TabIndex = 1;
            this.cbZrodlo.SelectedIndexChanged += new System.EventHandler(this.cbZrodlo_SelectedIndexChanged);
            // 
            // tbNazwa
            // 
            this.tbNazwa.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbNazwa.Location = new System.Drawing.Point(110, 12);
            this.tbNazwa.Name = "tbNazwa";
            this.tbNazwa.Size = new System.Drawing.Size(289, 20);
            this.tbNazwa.TabIndex = 0;
            // 
            // lWymiar
            // 
            this.lWymiar.AutoSize = true;
            this.lWymiar.Location = new System.Drawing.Point(12, 67);
            this.lWymiar.Name = "lWymiar";
            this.lWymiar.Size = new System.Drawing.Size(45, 13);
            this.lWymiar.TabIndex = 29;
            this.lWymiar.Text = "Wymiar:";
            // 
            // cbWymiar
            // 
            this.cbWymiar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbWymiar.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbWymiar.FormattingEnabled = true;
            this.cbWymiar.Location = new System.Drawing.Point(110, 64);
            this.cbWymiar.Name = "cbWymiar";
            this.cbWymiar.Size = new System.Drawing.Size(289, 21);
            this.cbWymiar.TabIndex = 2;
            this.cbWymiar.SelectedIndexChanged += new System.EventHandler(this.cbWymiar_SelectedIndexChanged);
            // 
            // cbWizualizacja
            // 
            this.cbWizualizacja.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbWizualizacja.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbWizualizacja.FormattingEnabled = true;
            this.cbWizualizacja.Location = new System.Drawing.Point(110, 144);
            this.cbWizualizacja.Name = "cbWizualizacja";
            this.cbWizualizacja.Size = new System.Drawing.Size(289, 21);
            this.cbWizualizacja.TabIndex = 5;
            // 
            // lWizualizacja
            // 
            this.lWizualizacja.AutoSize = true;
            this.lWizualizacja.Location = new System.Drawing.Point(12, 147);
            this.lWizualizacja.Name = "lWizualizacja";
            this.lWizualizacja.Size = new System.Drawing.Size(69, 13);
            this.lWizualizacja.TabIndex = 32;
            this.lWizualizacja.Text = "Wizualizacja:";
            // 
            // lUchwyt
            // 
            this.lUchwyt.AutoSize = true;
            this.lUchwyt.Location = new System.Drawing.Point(12, 123);
            this.lUchwyt.Name = "lUchwyt";
            this.lUchwyt.Size = new System.Drawing.Size(46, 13);
            this.lUchwyt.TabIndex = 33;
            this.lUchwyt.Text = "Uchwyt:";
            // 
            // llWybierzUchwyt
            // 
            this.llWybierzUchwyt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.llWybierzUchwyt.AutoSize = true;
            this.llWybierzUchwyt.Location = new System.Drawing.Point(345, 123);
            this.llWybierzUchwyt.Name = "llWybierzUchwyt";
            this.llWybierzUchwyt.Size = new System.Drawing.Size(54, 13);
            this.llWybierzUchwyt.TabIndex = 4;
            this.llWybierzUchwyt.TabStop = true;
            this.llWybierzUchwyt.Text = "Wybierz »";
            this.llWybierzUchwyt.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llWybierzUchwyt_LinkClicked);
            // 
            // lSzczegolowosc
            // 
            this.lSzczegolowosc.AutoSize = true;
            this.lSzczegolowosc.Location = new System.Drawing.Point(12, 94);
            this.lSzczegolowosc.Name = "lSzczegolowosc";
            this.lSzczegolowosc.Size = new System.Drawing.Size(86, 13);
            this.lSzczegolowosc.TabIndex = 36;
            this.lSzczegolowosc.Text = "Szczegółowość:";
            // 
            // cbSzczegolowosc
            // 
            this.cbSzczegolowosc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbSzczegolowosc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSzczegolowosc.FormattingEnabled = true;
            this.cbSzczegolowosc.Location = new System.Drawing.Point(110, 91);
            this.cbSzczegolowosc.Name = "cbSzczegolowosc";
            this.cbSzczegolowosc.Size = new System.Drawing.Size(289, 21);
            this.cbSzczegolowosc.TabIndex = 3;
            this.cbSzczegolowosc.SelectedIndexChanged += new System.EventHandler(this.cbSzczegolowosc_SelectedIndexChanged);
            // 
            // lbUchwyt
            // 
            this.lbUchwyt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbUchwyt.Location = new System.Drawing.Point(107, 123);
            this.lbUchwyt.Name = "lbUchwyt";
            this.lbUchwyt.Size = new System.Drawing.Size(232, 18);
            this.lbUchwyt.TabIndex = 38;
            // 
            // DodajEdytujFiltr
            // 
            this.AcceptButton = this.btZapisz;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.CancelButton = this.btAnuluj;
            this.ClientSize = new System.Drawing.Size(411, 218);
            this.Controls.Add(this.lbUchwyt);
            this.Controls.Add(this.cbSzczegolowosc);
            this.Controls.Add(this.lSzczegolowosc);
            this.Controls.Add(this.cbWizualizacja);
            this.Controls.Add(this.lWizualizacja);
            this.Controls.Add(this.llWybierzUchwyt);
            this.Controls.Add(this.lUchwyt);
            this.Controls.Add(this.cbWymiar);
            this.Controls.Add(this.lWymiar);
            this.Controls.Add(this.tbNazwa);
            this.Controls.Add(this.cbZrodlo);
            this.Controls.Add(this.lZrodlo);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lNazwa);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(654, 256);
            this.MinimumSize = new System.Drawing.Size(365, 256);
            this.Name = "DodajEdytujFiltr";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Dodaj / edytuj filtr";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label lNazwa;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btZapisz;
        private System.Windows.Forms.Button btAnuluj;
        private System.Windows.Forms.Label lZrodlo;
        private System.Windows.Forms.ComboBox cbZrodlo;
        private System.Windows.Forms.TextBox tbNazwa;
        private System.Windows.Forms.Label lWymiar;
        private System.Windows.Forms.ComboBox cbWymiar;
        private System.Windows.Forms.ComboBox cbWizualizacja;
        private System.Windows.Forms.Label lWizualizacja;
        private System.Windows.Forms.Label lUchwyt;
        private System.Windows.Forms.LinkLabel llWybierzUchwyt;
        private System.Windows.Forms.Label lSzczegolowosc;
        private System.Windows.Forms.ComboBox cbSzczegolowosc;
        private System.Windows.Forms.Label lbUchwyt;
    }
}
