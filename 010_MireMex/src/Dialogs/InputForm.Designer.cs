namespace MireMex.Dialogs
{
    partial class InputForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InputForm));
            this.lWprowadzWartosc = new System.Windows.Forms.Label();
            this.tbWartosc = new System.Windows.Forms.TextBox();
            this.bAnuluj = new System.Windows.Forms.Button();
            this.bOK = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lWprowadzWartosc
            // 
            this.lWprowadzWartosc.AutoSize = true;
            this.lWprowadzWartosc.Location = new System.Drawing.Point(12, 9);
            this.lWprowadzWartosc.Name = "lWprowadzWartosc";
            this.lWprowadzWartosc.Size = new System.Drawing.Size(101, 13);
            this.lWprowadzWartosc.TabIndex = 0;
            this.lWprowadzWartosc.Text = "Wprowadź wartość:";
            // 
            // tbWartosc
            // 
            this.tbWartosc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbWartosc.Location = new System.Drawing.Point(12, 25);
            this.tbWartosc.Name = "tbWartosc";
            this.tbWartosc.Size = new System.Drawing.Size(260, 20);
            this.tbWartosc.TabIndex = 0;
            // 
            // bAnuluj
            // 
            this.bAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bAnuluj.BackgroundImage = global::MireMex.Properties.Resources.cancel;
            this.bAnuluj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bAnuluj.Location = new System.Drawing.Point(172, 12);
            this.bAnuluj.Name = "bAnuluj";
            this.bAnuluj.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bAnuluj.Size = new System.Drawing.Size(100, 26);
            this.bAnuluj.TabIndex = 0;
            this.bAnuluj.Text = "Anuluj";
            this.bAnuluj.UseVisualStyleBackColor = true;
            // 
            // bOK
            // 
            this.bOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bOK.BackgroundImage = global::MireMex.Properties.Resources.accept;
            this.bOK.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bOK.Location = new System.Drawing.Point(66, 12);
            this.bOK.Name = "bOK";
            this.bOK.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bOK.Size = new System.Drawing.Size(100, 26);
            this.bOK.TabIndex = 1;
            this.bOK.Text = "OK";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.bAnuluj);
            this.panel1.Controls.Add(this.bOK);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 59);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(284, 50);
            this.panel1.TabIndex = 1;
            // 
            // InputForm
            // 
            this.AcceptButton = this.bOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.CancelButton = this.bAnuluj;
            this.ClientSize = new System.Drawing.Size(284, 109);
            this.ControlBox = false;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.tbWartosc);
            this.Controls.Add(this.lWprowadzWartosc);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "InputForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Wprowadzanie wartości";
            this.TopMost = true;
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lWprowadzWartosc;
        private System.Windows.Forms.TextBox tbWartosc;
        private System.Windows.Forms.Button bAnuluj;
        private System.Windows.Forms.Button bOK;
        private System.Windows.Forms.Panel panel1;
    }
}
