namespace MireMex.Kontrolki
{
    partial class szKonfiguratorFiltry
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.btUsun = new System.Windows.Forms.Button();
            this.btEdytuj = new System.Windows.Forms.Button();
            this.btDodaj = new System.Windows.Forms.Button();
            this.lbFiltry = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // btUsun
            // 
            this.btUsun.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btUsun.BackgroundImage = global::MireMex.Properties.Resources.filtr_usun;
            this.btUsun.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btUsun.Location = new System.Drawing.Point(322, 67);
            this.btUsun.Name = "btUsun";
            this.btUsun.Size = new System.Drawing.Size(100, 26);
            this.btUsun.TabIndex = 3;
            this.btUsun.Text = "Usuń";
            this.btUsun.UseVisualStyleBackColor = true;
            this.btUsun.Click += new System.EventHandler(this.btUsun_Click);
            // 
            // btEdytuj
            // 
            this.btEdytuj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btEdytuj.BackgroundImage = global::MireMex.Properties.Resources.filtr_edytuj;
            this.btEdytuj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btEdytuj.Location = new System.Drawing.Point(322, 35);
            this.btEdytuj.Name = "btEdytuj";
            this.btEdytuj.Size = new System.Drawing.Size(100, 26);
            this.btEdytuj.TabIndex = 2;
            this.btEdytuj.Text = "Edytuj";
            this.btEdytuj.UseVisualStyleBackColor = true;
            this.btEdytuj.Click += new System.EventHandler(this.btEdytuj_Click);
            // 
            // btDodaj
            // 
            this.btDodaj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btDodaj.BackgroundImage = global::MireMex.Properties.Resources.filtr_zapisz;
            this.btDodaj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btDodaj.Location = new System.Drawing.Point(322, 3);
            this.btDodaj.Name = "btDodaj";
            this.btDodaj.Size = new System.Drawing.Size(100, 26);
            this.btDodaj.TabIndex = 1;
            this.btDodaj.Text = "Dodaj";
            this.btDodaj.UseVisualStyleBackColor = true;
            this.btDodaj.Click += new System.EventHandler(this.btDodaj_Click);
            // 
            // lbFiltry
            // 
            this.lbFiltry.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lbFiltry.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lbFiltry.FormattingEnabled = true;
            this.lbFiltry.IntegralHeight = false;
            this.lbFiltry.ItemHeight = 16;
            this.lbFiltry.Location = new System.Drawing.Point(3, 3);
            this.lbFiltry.Name = "lbFiltry";
            this.lbFiltry.Size = new System.Drawing.Size(313, 222);
            this.lbFiltry.TabIndex = 0;
            this.lbFiltry.DoubleClick += new System.EventHandler(this.btEdytuj_Click);
            // 
            // szKonfiguratorFiltry
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btUsun);
            this.Controls.Add(this.btEdytuj);
            this.Controls.Add(this.btDodaj);
            this.Controls.Add(this.lbFiltry);
            this.Name = "szKonfiguratorFiltry";
            this.Size = new System.Drawing.Size(425, 228);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btUsun;
        private System.Windows.Forms.Button btEdytuj;
        private System.Windows.Forms.Button btDodaj;
        private System.Windows.Forms.ListBox lbFiltry;
    }
}
