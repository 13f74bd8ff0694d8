namespace MireMex.Dialogs
{
    partial class ProcesowanieKostkiPostep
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProcesowanieKostkiPostep));
            this.lbProcesowanieKostki = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lbProcesowanieKostki
            // 
            this.lbProcesowanieKostki.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbProcesowanieKostki.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lbProcesowanieKostki.Location = new System.Drawing.Point(12, 9);
            this.lbProcesowanieKostki.Name = "lbProcesowanieKostki";
            this.lbProcesowanieKostki.Size = new System.Drawing.Size(369, 20);
            this.lbProcesowanieKostki.TabIndex = 10;
            this.lbProcesowanieKostki.Text = "Trwa aktualizowanie kostki...";
            // 
            // ProcesowanieKostkiPostep
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(393, 36);
            this.ControlBox = false;
            this.Controls.Add(this.lbProcesowanieKostki);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProcesowanieKostkiPostep";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Aktualizowanie";
            this.Shown += new System.EventHandler(this.ProcesowanieKostek_Shown);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lbProcesowanieKostki;
    }
}
