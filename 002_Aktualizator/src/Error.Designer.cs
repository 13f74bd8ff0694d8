namespace Aktualizator
{
    partial class Error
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Error));
            this.lOpisBledu = new System.Windows.Forms.Label();
            this.pbError = new System.Windows.Forms.PictureBox();
            this.pnlPrzyciski = new System.Windows.Forms.Panel();
            this.bOK = new System.Windows.Forms.Button();
            this.llPokazSzczegoly = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.pbError)).BeginInit();
            this.pnlPrzyciski.SuspendLayout();
            this.SuspendLayout();
            // 
            // lOpisBledu
            // 
            this.lOpisBledu.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lOpisBledu.Location = new System.Drawing.Point(65, 26);
            this.lOpisBledu.Name = "lOpisBledu";
            this.lOpisBledu.Size = new System.Drawing.Size(360, 32);
            this.lOpisBledu.TabIndex = 0;
            this.lOpisBledu.Text = "Opis błędu";
            // 
            // pbError
            // 
            this.pbError.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pbError.BackgroundImage")));
            this.pbError.Location = new System.Drawing.Point(27, 26);
            this.pbError.Name = "pbError";
            this.pbError.Size = new System.Drawing.Size(32, 32);
            this.pbError.TabIndex = 1;
            this.pbError.TabStop = false;
            // 
            // pnlPrzyciski
            // 
            this.pnlPrzyciski.BackColor = System.Drawing.SystemColors.Control;
            this.pnlPrzyciski.Controls.Add(this.bOK);
            this.pnlPrzyciski.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlPrzyciski.Location = new System.Drawing.Point(0, 89);
            this.pnlPrzyciski.Name = "pnlPrzyciski";
            this.pnlPrzyciski.Size = new System.Drawing.Size(464, 49);
            this.pnlPrzyciski.TabIndex = 2;
            // 
            // bOK
            // 
            this.bOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bOK.Location = new System.Drawing.Point(377, 14);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 23);
            this.bOK.TabIndex = 0;
            this.bOK.Text = "OK";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // llPokazSzczegoly
            // 
            this.llPokazSzczegoly.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.llPokazSzczegoly.AutoSize = true;
            this.llPokazSzczegoly.Location = new System.Drawing.Point(24, 73);
            this.llPokazSzczegoly.Name = "llPokazSzczegoly";
            this.llPokazSzczegoly.Size = new System.Drawing.Size(119, 13);
            this.llPokazSzczegoly.TabIndex = 3;
            this.llPokazSzczegoly.TabStop = true;
            this.llPokazSzczegoly.Text = "Pokaż szczegóły błędu";
            this.llPokazSzczegoly.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llPokazSzczegoly_LinkClicked);
            // 
            // Error
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(464, 138);
            this.ControlBox = false;
            this.Controls.Add(this.llPokazSzczegoly);
            this.Controls.Add(this.pnlPrzyciski);
            this.Controls.Add(this.pbError);
            this.Controls.Add(this.lOpisBledu);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Error";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Błąd";
            this.TopMost = true;
            this.Shown += new System.EventHandler(this.ShowError_Shown);
            this.Resize += new System.EventHandler(this.ShowError_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.pbError)).EndInit();
            this.pnlPrzyciski.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox tbDetails;
        private System.Exception exception;
        private System.Windows.Forms.Label lOpisBledu;
        private System.Windows.Forms.PictureBox pbError;
        private System.Windows.Forms.Panel pnlPrzyciski;
        private System.Windows.Forms.Button bOK;
        private System.Windows.Forms.LinkLabel llPokazSzczegoly;
        private bool detailsVisible = false;
    }
}
