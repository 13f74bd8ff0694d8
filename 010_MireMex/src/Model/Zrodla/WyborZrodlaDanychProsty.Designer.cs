namespace MireMex.Model.Zrodla
{
    partial class WyborZrodlaDanychProsty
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WyborZrodlaDanychProsty));
            this.bAnuluj = new System.Windows.Forms.Button();
            this.bWybierz = new System.Windows.Forms.Button();
            this.lbxListaZrodel = new System.Windows.Forms.ListBox();
            this.gbxZrodloDanych = new System.Windows.Forms.GroupBox();
            this.pnlZrodla = new System.Windows.Forms.Panel();
            this.tTip = new System.Windows.Forms.ToolTip(this.components);
            this.gbxZrodloDanych.SuspendLayout();
            this.pnlZrodla.SuspendLayout();
            this.SuspendLayout();
            // 
            // bAnuluj
            // 
            this.bAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bAnuluj.BackgroundImage = global::MireMex.Properties.Resources.cancel;
            this.bAnuluj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bAnuluj.Location = new System.Drawing.Point(244, 300);
            this.bAnuluj.Name = "bAnuluj";
            this.bAnuluj.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bAnuluj.Size = new System.Drawing.Size(100, 26);
            this.bAnuluj.TabIndex = 6;
            this.bAnuluj.Text = "Anuluj";
            this.bAnuluj.UseVisualStyleBackColor = true;
            this.bAnuluj.Click += new System.EventHandler(this.bAnuluj_Click);
            // 
            // bWybierz
            // 
            this.bWybierz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bWybierz.BackColor = System.Drawing.SystemColors.Control;
            this.bWybierz.BackgroundImage = global::MireMex.Properties.Resources.accept;
            this.bWybierz.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bWybierz.Enabled = false;
            this.bWybierz.Location = new System.Drawing.Point(138, 300);
            this.bWybierz.Name = "bWybierz";
            this.bWybierz.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bWybierz.Size = new System.Drawing.Size(100, 26);
            this.bWybierz.TabIndex = 8;
            this.bWybierz.Text = "OK";
            this.bWybierz.UseVisualStyleBackColor = true;
            this.bWybierz.Click += new System.EventHandler(this.bWybierz_Click);
            // 
            // lbxListaZrodel
            // 
            this.lbxListaZrodel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbxListaZrodel.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lbxListaZrodel.FormattingEnabled = true;
            this.lbxListaZrodel.IntegralHeight = false;
            this.lbxListaZrodel.ItemHeight = 18;
            this.lbxListaZrodel.Location = new System.Drawing.Point(3, 16);
            this.lbxListaZrodel.Name = "lbxListaZrodel";
            this.lbxListaZrodel.Size = new System.Drawing.Size(341, 278);
            this.lbxListaZrodel.TabIndex = 27;
            this.lbxListaZrodel.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbxListaZrodel_DrawItem);
            this.lbxListaZrodel.SelectedIndexChanged += new System.EventHandler(this.lbxListaZrodel_SelectedIndexChanged);
            this.lbxListaZrodel.DoubleClick += new System.EventHandler(this.lbxListaZrodel_DoubleClick);
            // 
            // gbxZrodloDanych
            // 
            this.gbxZrodloDanych.Controls.Add(this.lbxListaZrodel);
            this.gbxZrodloDanych.Controls.Add(this.bWybierz);
            this.gbxZrodloDanych.Controls.Add(this.bAnuluj);
            this.gbxZrodloDanych.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbxZrodloDanych.Location = new System.Drawing.Point(0, 0);
            this.gbxZrodloDanych.Name = "gbxZrodloDanych";
            this.gbxZrodloDanych.Size = new System.Drawing.Size(347, 331);
            this.gbxZrodloDanych.TabIndex = 28;
            this.gbxZrodloDanych.TabStop = false;
            this.gbxZrodloDanych.Text = "Lista źródeł";
            // 
            // pnlZrodla
            // 
            this.pnlZrodla.Controls.Add(this.gbxZrodloDanych);
            this.pnlZrodla.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlZrodla.Location = new System.Drawing.Point(0, 0);
            this.pnlZrodla.Name = "pnlZrodla";
            this.pnlZrodla.Size = new System.Drawing.Size(347, 331);
            this.pnlZrodla.TabIndex = 32;
            // 
            // WyborZrodlaDanychProsty
            // 
            this.AcceptButton = this.bWybierz;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.bAnuluj;
            this.ClientSize = new System.Drawing.Size(347, 331);
            this.Controls.Add(this.pnlZrodla);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WyborZrodlaDanychProsty";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Wybór źródła danych";
            this.TopMost = true;
            this.gbxZrodloDanych.ResumeLayout(false);
            this.pnlZrodla.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button bAnuluj;
        private System.Windows.Forms.Button bWybierz;
        private System.Windows.Forms.ListBox lbxListaZrodel;
        private System.Windows.Forms.GroupBox gbxZrodloDanych;
        private System.Windows.Forms.Panel pnlZrodla;
        private System.Windows.Forms.ToolTip tTip;
    }
}
