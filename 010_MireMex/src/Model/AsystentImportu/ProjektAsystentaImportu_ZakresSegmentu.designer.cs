namespace MireMex.Model.AsystentImportu
{
	partial class ProjektAsystentaImportu_ZakresSegmentu
	{
		/// <summary>
		/// Wymagana zmienna projektanta.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// Wyczyść wszystkie używane zasoby.
		/// </summary>
		/// <param name="disposing">prawda, jeżeli zarządzane zasoby powinny zostać zlikwidowane; w przeciwnym wypadku fałsz.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		#region Kod generowany przez Projektanta formularzy systemu Windows

			/// <summary>
			/// Metoda wymagana do obsługi projektanta - nie należy modyfikować
			/// jej zawartości w edytorze kodu.
			/// </summary>
			private void InitializeComponent()
			{
				this.rbCaly = new System.Windows.Forms.RadioButton();
				this.rbFragment = new System.Windows.Forms.RadioButton();
				this.lOdZnaku = new System.Windows.Forms.Label();
				this.lDoZnaku = new System.Windows.Forms.Label();
				this.tbOdZnaku = new System.Windows.Forms.TextBox();
				this.tbDoZnaku = new System.Windows.Forms.TextBox();
				this.panel1 = new System.Windows.Forms.Panel();
				this.bMapuj = new System.Windows.Forms.Button();
				this.panel1.SuspendLayout();
				this.SuspendLayout();
				// 
				// rbCaly
				// 
				this.rbCaly.AutoSize = true;
				this.rbCaly.Checked = true;
				this.rbCaly.Location = new System.Drawing.Point(12, 12);
				this.rbCaly.Name = "rbCaly";
				this.rbCaly.Size = new System.Drawing.Size(121, 17);
				this.rbCaly.TabIndex = 0;
				this.rbCaly.TabStop = true;
				this.rbCaly.Text = "Mapuj cały segment";
				this.rbCaly.UseVisualStyleBackColor = true;
				// 
				// rbFragment
				// 
				this.rbFragment.AutoSize = true;
				this.rbFragment.Location = new System.Drawing.Point(12, 35);
				this.rbFragment.Name = "rbFragment";
				this.rbFragment.Size = new System.Drawing.Size(147, 17);
				this.rbFragment.TabIndex = 1;
				this.rbFragment.Text = "Mapuj fragment segmentu";
				this.rbFragment.UseVisualStyleBackColor = true;
				this.rbFragment.CheckedChanged += new System.EventHandler(this.rbFragment_CheckedChanged);
				// 
				// lOdZnaku
				// 
				this.lOdZnaku.AutoSize = true;
				this.lOdZnaku.Location = new System.Drawing.Point(45, 64);
				this.lOdZnaku.Name = "lOdZnaku";
				this.lOdZnaku.Size = new System.Drawing.Size(51, 13);
				this.lOdZnaku.TabIndex = 2;
				this.lOdZnaku.Text = "od znaku";
				// 
				// lDoZnaku
				// 
				this.lDoZnaku.AutoSize = true;
				this.lDoZnaku.Location = new System.Drawing.Point(159, 64);
				this.lDoZnaku.Name = "lDoZnaku";
				this.lDoZnaku.Size = new System.Drawing.Size(51, 13);
				this.lDoZnaku.TabIndex = 3;
				this.lDoZnaku.Text = "do znaku";
				// 
				// tbOdZnaku
				// 
				this.tbOdZnaku.Enabled = false;
				this.tbOdZnaku.Location = new System.Drawing.Point(102, 61);
				this.tbOdZnaku.Name = "tbOdZnaku";
				this.tbOdZnaku.Size = new System.Drawing.Size(51, 20);
				this.tbOdZnaku.TabIndex = 4;
				this.tbOdZnaku.Text = "1";
				this.tbOdZnaku.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
				// 
				// tbDoZnaku
				// 
				this.tbDoZnaku.Enabled = false;
				this.tbDoZnaku.Location = new System.Drawing.Point(216, 61);
				this.tbDoZnaku.Name = "tbDoZnaku";
				this.tbDoZnaku.Size = new System.Drawing.Size(51, 20);
				this.tbDoZnaku.TabIndex = 5;
				this.tbDoZnaku.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
				// 
				// panel1
				// 
				this.panel1.BackColor = System.Drawing.Color.White;
				this.panel1.Controls.Add(this.bMapuj);
				this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
				this.panel1.Location = new System.Drawing.Point(0, 93);
				this.panel1.Name = "panel1";
				this.panel1.Size = new System.Drawing.Size(356, 45);
				this.panel1.TabIndex = 11;
				// 
				// bMapuj
				// 
				this.bMapuj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
				this.bMapuj.Location = new System.Drawing.Point(244, 10);
				this.bMapuj.Name = "bMapuj";
				this.bMapuj.Size = new System.Drawing.Size(100, 23);
				this.bMapuj.TabIndex = 0;
				this.bMapuj.Text = "Mapuj";
				this.bMapuj.UseVisualStyleBackColor = true;
				this.bMapuj.Click += new System.EventHandler(this.bMapuj_Click);
				// 
				// ProjektAsystentaImportu_ZakresSegmentu
				// 
				this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
				this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
				this.BackColor = System.Drawing.SystemColors.Control;
				this.ClientSize = new System.Drawing.Size(356, 138);
				this.Controls.Add(this.panel1);
				this.Controls.Add(this.tbDoZnaku);
				this.Controls.Add(this.tbOdZnaku);
				this.Controls.Add(this.lDoZnaku);
				this.Controls.Add(this.lOdZnaku);
				this.Controls.Add(this.rbFragment);
				this.Controls.Add(this.rbCaly);
				this.Name = "ProjektAsystentaImportu_ZakresSegmentu";
				this.Text = "Parametry mapowania";
				this.Resize += new System.EventHandler(this.ProjektAsystentaImportu_ZakresSegmentu_Resize);
				this.panel1.ResumeLayout(false);
				this.ResumeLayout(false);
				this.PerformLayout();
			}
		#endregion

		private System.Windows.Forms.RadioButton rbCaly;
		private System.Windows.Forms.RadioButton rbFragment;
		private System.Windows.Forms.Label lOdZnaku;
		private System.Windows.Forms.Label lDoZnaku;
		private System.Windows.Forms.TextBox tbOdZnaku;
		private System.Windows.Forms.TextBox tbDoZnaku;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button bMapuj;
	}
}
