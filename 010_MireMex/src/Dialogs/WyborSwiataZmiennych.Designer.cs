namespace MireMex.Dialogs
{
	partial class WyborSwiataZmiennych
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WyborSwiataZmiennych));
			this.bAnuluj = new System.Windows.Forms.Button();
			this.bWybierz = new System.Windows.Forms.Button();
			this.lSerwer = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.cbSerwer = new MireMex.Kontrolki.SmartComboBox();
			this.pnlButtons = new System.Windows.Forms.Panel();
			this.groupBox1.SuspendLayout();
			this.pnlButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// bAnuluj
			// 
			this.bAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bAnuluj.BackgroundImage = global::MireMex.Properties.Resources.accept;
			this.bAnuluj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.bAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bAnuluj.Location = new System.Drawing.Point(351, 12);
			this.bAnuluj.Name = "bAnuluj";
			this.bAnuluj.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
			this.bAnuluj.Size = new System.Drawing.Size(100, 26);
			this.bAnuluj.TabIndex = 0;
			this.bAnuluj.Text = "Anuluj";
			this.bAnuluj.UseVisualStyleBackColor = false;
			this.bAnuluj.Click += new System.EventHandler(this.bAnuluj_Click);
			// 
			// bWybierz
			// 
			this.bWybierz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bWybierz.BackColor = System.Drawing.SystemColors.Control;
			this.bWybierz.BackgroundImage = global::MireMex.Properties.Resources.model_edytuj;
			this.bWybierz.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.bWybierz.DialogResult = System.Windows.Forms.DialogResult.None;
			this.bWybierz.Location = new System.Drawing.Point(245, 12);
			this.bWybierz.Name = "bWybierz";
			this.bWybierz.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
			this.bWybierz.Size = new System.Drawing.Size(100, 26);
			this.bWybierz.TabIndex = 1;
			this.bWybierz.Text = "Wybierz";
			this.bWybierz.UseVisualStyleBackColor = false;
			this.bWybierz.Click += new System.EventHandler(this.bWybierz_Click);
			// 
			// lSerwer
			// 
			this.lSerwer.AutoSize = true;
			this.lSerwer.Location = new System.Drawing.Point(6, 17);
			this.lSerwer.Name = "lSerwer";
			this.lSerwer.Size = new System.Drawing.Size(43, 13);
			this.lSerwer.TabIndex = 2;
			this.lSerwer.Text = "Serwer:";
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.lSerwer);
			this.groupBox1.Controls.Add(this.cbSerwer);
			this.groupBox1.Location = new System.Drawing.Point(12, 6);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(439, 44);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// cbSerwer
			// 
			this.cbSerwer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.cbSerwer.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.cbSerwer.DropDownHeight = 100;
			this.cbSerwer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbSerwer.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F);
			this.cbSerwer.FormattingEnabled = true;
			this.cbSerwer.IntegralHeight = false;
			this.cbSerwer.Location = new System.Drawing.Point(55, 13);
			this.cbSerwer.Name = "cbSerwer";
			this.cbSerwer.Size = new System.Drawing.Size(378, 24);
			this.cbSerwer.TabIndex = 0;
			this.cbSerwer.GetItemIcon += new MireMex.Kontrolki.SmartComboBox.OnGetItemIcon(this.cbSerwer_GetItemIcon);
			// 
			// pnlButtons
			// 
			this.pnlButtons.BackColor = System.Drawing.SystemColors.Control;
			this.pnlButtons.Controls.Add(this.bAnuluj);
			this.pnlButtons.Controls.Add(this.bWybierz);
			this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlButtons.Location = new System.Drawing.Point(0, 58);
			this.pnlButtons.Name = "pnlButtons";
			this.pnlButtons.Size = new System.Drawing.Size(463, 50);
			this.pnlButtons.TabIndex = 5;
			// 
			// WyborSwiataZmiennych
			// 
			this.AcceptButton = this.bWybierz;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.CancelButton = this.bAnuluj;
			this.ClientSize = new System.Drawing.Size(463, 108);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.pnlButtons);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MinimumSize = new System.Drawing.Size(375, 146);
			this.Name = "WyborSwiataZmiennych";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Wybór Świata zmiennych";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.pnlButtons.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.Button bAnuluj;
		private System.Windows.Forms.Button bWybierz;
		private System.Windows.Forms.Label lSerwer;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Panel pnlButtons;
		private MireMex.Kontrolki.SmartComboBox cbSerwer;
	}
}
