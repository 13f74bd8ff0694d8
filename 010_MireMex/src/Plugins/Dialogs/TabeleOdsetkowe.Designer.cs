namespace MireMex.Plugins.Dialogs
{
    partial class TabeleOdsetkowe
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
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.cbOdsetkiUstawowe = new System.Windows.Forms.ComboBox();
            this.cbOdsetkiBankowe = new System.Windows.Forms.ComboBox();
            this.btOK = new System.Windows.Forms.Button();
            this.btAnuluj = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.cbOdsetkiEva = new System.Windows.Forms.ComboBox();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.cbOdsetkiEva);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.cbOdsetkiUstawowe);
            this.groupBox2.Controls.Add(this.cbOdsetkiBankowe);
            this.groupBox2.Location = new System.Drawing.Point(12, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(251, 107);
            this.groupBox2.TabIndex = 10;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Tabele odsetek";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 49);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(97, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Odsetki ustawowe:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(93, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Odsetki bankowe:";
            // 
            // cbOdsetkiUstawowe
            // 
            this.cbOdsetkiUstawowe.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbOdsetkiUstawowe.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOdsetkiUstawowe.FormattingEnabled = true;
            this.cbOdsetkiUstawowe.Location = new System.Drawing.Point(105, 46);
            this.cbOdsetkiUstawowe.Name = "cbOdsetkiUstawowe";
            this.cbOdsetkiUstawowe.Size = new System.Drawing.Size(140, 21);
            this.cbOdsetkiUstawowe.TabIndex = 0;
            // 
            // cbOdsetkiBankowe
            // 
            this.cbOdsetkiBankowe.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbOdsetkiBankowe.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOdsetkiBankowe.FormattingEnabled = true;
            this.cbOdsetkiBankowe.Location = new System.Drawing.Point(105, 19);
            this.cbOdsetkiBankowe.Name = "cbOdsetkiBankowe";
            this.cbOdsetkiBankowe.Size = new System.Drawing.Size(140, 21);
            this.cbOdsetkiBankowe.TabIndex = 0;
            // 
            // btOK
            // 
            this.btOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btOK.Image = global::MireMex.Properties.Resources.accept;
            this.btOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btOK.Location = new System.Drawing.Point(59, 136);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(99, 26);
            this.btOK.TabIndex = 12;
            this.btOK.Text = "  OK";
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // btAnuluj
            // 
            this.btAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btAnuluj.Image = global::MireMex.Properties.Resources.cancel;
            this.btAnuluj.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btAnuluj.Location = new System.Drawing.Point(164, 136);
            this.btAnuluj.Name = "btAnuluj";
            this.btAnuluj.Size = new System.Drawing.Size(99, 26);
            this.btAnuluj.TabIndex = 11;
            this.btAnuluj.Text = "  Anuluj";
            this.btAnuluj.UseVisualStyleBackColor = true;
            this.btAnuluj.Click += new System.EventHandler(this.btAnuluj_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 76);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(70, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Odsetki EVA:";
            // 
            // cbOdsetkiEva
            // 
            this.cbOdsetkiEva.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbOdsetkiEva.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOdsetkiEva.FormattingEnabled = true;
            this.cbOdsetkiEva.Location = new System.Drawing.Point(105, 73);
            this.cbOdsetkiEva.Name = "cbOdsetkiEva";
            this.cbOdsetkiEva.Size = new System.Drawing.Size(140, 21);
            this.cbOdsetkiEva.TabIndex = 3;
            // 
            // TabeleOdsetkowe
            // 
            this.AcceptButton = this.btOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btAnuluj;
            this.ClientSize = new System.Drawing.Size(275, 174);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btAnuluj);
            this.Controls.Add(this.groupBox2);
            this.Name = "TabeleOdsetkowe";
            this.Text = "Tabele odsetkowe";
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbOdsetkiUstawowe;
        private System.Windows.Forms.ComboBox cbOdsetkiBankowe;
        private System.Windows.Forms.Button btOK;
        private System.Windows.Forms.Button btAnuluj;
        private System.Windows.Forms.ComboBox cbOdsetkiEva;
        private System.Windows.Forms.Label label3;
    }
}
