namespace MireMex.Model.Publikacja
{
    partial class BladPublikacji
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BladPublikacji));
            this.tbTresc = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // tbTresc
            // 
            this.tbTresc.BackColor = System.Drawing.SystemColors.Window;
            this.tbTresc.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.tbTresc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbTresc.Location = new System.Drawing.Point(0, 0);
            this.tbTresc.Multiline = true;
            this.tbTresc.Name = "tbTresc";
            this.tbTresc.ReadOnly = true;
            this.tbTresc.Size = new System.Drawing.Size(394, 57);
            this.tbTresc.TabIndex = 0;
            this.tbTresc.Click += new System.EventHandler(this.tbTresc_Click);
            // 
            // BladPublikacji
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(394, 57);
            this.ControlBox = false;
            this.Controls.Add(this.tbTresc);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BladPublikacji";
            this.Text = "Treść błędu";
            this.Click += new System.EventHandler(this.tbTresc_Click);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox tbTresc;
    }
}
