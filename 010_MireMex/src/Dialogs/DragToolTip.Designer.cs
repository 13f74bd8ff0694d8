namespace MireMex.Dialogs
{
	partial class DragToolTip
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
			this.lText = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lText
			// 
			this.lText.BackColor = System.Drawing.SystemColors.Info;
			this.lText.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lText.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lText.Location = new System.Drawing.Point(0, 0);
			this.lText.Name = "lText";
			this.lText.Padding = new System.Windows.Forms.Padding(5);
			this.lText.Size = new System.Drawing.Size(284, 73);
			this.lText.TabIndex = 0;
			this.lText.Text = "label1";
			// 
			// DragToolTip
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(284, 73);
			this.Controls.Add(this.lText);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "DragToolTip";
			this.Text = "DragToolTip";
			this.TopMost = true;
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.Label lText;
	}
}
