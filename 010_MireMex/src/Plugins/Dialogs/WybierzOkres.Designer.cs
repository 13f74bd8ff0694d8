namespace MireMex.Plugins.Dialogs
{
    partial class WybierzOkres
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
            this.gbCzasy = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.rbDowolnyOkres = new System.Windows.Forms.RadioButton();
            this.dtpDataDo = new System.Windows.Forms.DateTimePicker();
            this.label4 = new System.Windows.Forms.Label();
            this.dtpDataOd = new System.Windows.Forms.DateTimePicker();
            this.dtpDataOdDoDzisiaj = new System.Windows.Forms.DateTimePicker();
            this.rbOdDo = new System.Windows.Forms.RadioButton();
            this.rbOdDoDzisiaj = new System.Windows.Forms.RadioButton();
            this.rbOstatniRok = new System.Windows.Forms.RadioButton();
            this.rbOstatniMiesiac = new System.Windows.Forms.RadioButton();
            this.btAnuluj = new System.Windows.Forms.Button();
            this.btOK = new System.Windows.Forms.Button();
            this.gbCzasy.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbCzasy
            // 
            this.gbCzasy.Controls.Add(this.label1);
            this.gbCzasy.Controls.Add(this.rbDowolnyOkres);
            this.gbCzasy.Controls.Add(this.dtpDataDo);
            this.gbCzasy.Controls.Add(this.label4);
            this.gbCzasy.Controls.Add(this.dtpDataOd);
            this.gbCzasy.Controls.Add(this.dtpDataOdDoDzisiaj);
            this.gbCzasy.Controls.Add(this.rbOdDo);
            this.gbCzasy.Controls.Add(this.rbOdDoDzisiaj);
            this.gbCzasy.Controls.Add(this.rbOstatniRok);
            this.gbCzasy.Controls.Add(this.rbOstatniMiesiac);
            this.gbCzasy.Location = new System.Drawing.Point(12, 12);
            this.gbCzasy.Name = "gbCzasy";
            this.gbCzasy.Size = new System.Drawing.Size(264, 124);
            this.gbCzasy.TabIndex = 1;
            this.gbCzasy.TabStop = false;
            this.gbCzasy.Text = "Wybierz okres analizy";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 44);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(43, 13);
            this.label1.TabIndex = 15;
            this.label1.Text = "Ostatni:";
            // 
            // rbDowolnyOkres
            // 
            this.rbDowolnyOkres.AutoSize = true;
            this.rbDowolnyOkres.Location = new System.Drawing.Point(11, 19);
            this.rbDowolnyOkres.Name = "rbDowolnyOkres";
            this.rbDowolnyOkres.Size = new System.Drawing.Size(98, 17);
            this.rbDowolnyOkres.TabIndex = 1;
            this.rbDowolnyOkres.TabStop = true;
            this.rbDowolnyOkres.Text = "Bez ograniczeń";
            this.rbDowolnyOkres.UseVisualStyleBackColor = true;
            this.rbDowolnyOkres.CheckedChanged += new System.EventHandler(this.rbOstatniMiesiac_CheckedChanged);
            // 
            // dtpDataDo
            // 
            this.dtpDataDo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpDataDo.Location = new System.Drawing.Point(171, 87);
            this.dtpDataDo.Name = "dtpDataDo";
            this.dtpDataDo.Size = new System.Drawing.Size(84, 20);
            this.dtpDataDo.TabIndex = 8;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(146, 91);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(19, 13);
            this.label4.TabIndex = 11;
            this.label4.Text = "do";
            // 
            // dtpDataOd
            // 
            this.dtpDataOd.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpDataOd.Location = new System.Drawing.Point(56, 87);
            this.dtpDataOd.Name = "dtpDataOd";
            this.dtpDataOd.Size = new System.Drawing.Size(84, 20);
            this.dtpDataOd.TabIndex = 7;
            // 
            // dtpDataOdDoDzisiaj
            // 
            this.dtpDataOdDoDzisiaj.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpDataOdDoDzisiaj.Location = new System.Drawing.Point(56, 63);
            this.dtpDataOdDoDzisiaj.Name = "dtpDataOdDoDzisiaj";
            this.dtpDataOdDoDzisiaj.Size = new System.Drawing.Size(84, 20);
            this.dtpDataOdDoDzisiaj.TabIndex = 5;
            // 
            // rbOdDo
            // 
            this.rbOdDo.AutoSize = true;
            this.rbOdDo.Location = new System.Drawing.Point(11, 89);
            this.rbOdDo.Name = "rbOdDo";
            this.rbOdDo.Size = new System.Drawing.Size(39, 17);
            this.rbOdDo.TabIndex = 6;
            this.rbOdDo.TabStop = true;
            this.rbOdDo.Text = "Od";
            this.rbOdDo.UseVisualStyleBackColor = true;
            this.rbOdDo.CheckedChanged += new System.EventHandler(this.rbOstatniMiesiac_CheckedChanged);
            // 
            // rbOdDoDzisiaj
            // 
            this.rbOdDoDzisiaj.AutoSize = true;
            this.rbOdDoDzisiaj.Location = new System.Drawing.Point(11, 65);
            this.rbOdDoDzisiaj.Name = "rbOdDoDzisiaj";
            this.rbOdDoDzisiaj.Size = new System.Drawing.Size(39, 17);
            this.rbOdDoDzisiaj.TabIndex = 4;
            this.rbOdDoDzisiaj.TabStop = true;
            this.rbOdDoDzisiaj.Text = "Od";
            this.rbOdDoDzisiaj.UseVisualStyleBackColor = true;
            this.rbOdDoDzisiaj.CheckedChanged += new System.EventHandler(this.rbOstatniMiesiac_CheckedChanged);
            // 
            // rbOstatniRok
            // 
            this.rbOstatniRok.AutoSize = true;
            this.rbOstatniRok.Location = new System.Drawing.Point(130, 42);
            this.rbOstatniRok.Name = "rbOstatniRok";
            this.rbOstatniRok.Size = new System.Drawing.Size(45, 17);
            this.rbOstatniRok.TabIndex = 3;
            this.rbOstatniRok.TabStop = true;
            this.rbOstatniRok.Text = "Rok";
            this.rbOstatniRok.UseVisualStyleBackColor = true;
            this.rbOstatniRok.CheckedChanged += new System.EventHandler(this.rbOstatniMiesiac_CheckedChanged);
            // 
            // rbOstatniMiesiac
            // 
            this.rbOstatniMiesiac.AutoSize = true;
            this.rbOstatniMiesiac.Location = new System.Drawing.Point(57, 42);
            this.rbOstatniMiesiac.Name = "rbOstatniMiesiac";
            this.rbOstatniMiesiac.Size = new System.Drawing.Size(61, 17);
            this.rbOstatniMiesiac.TabIndex = 2;
            this.rbOstatniMiesiac.TabStop = true;
            this.rbOstatniMiesiac.Text = "Miesiąc";
            this.rbOstatniMiesiac.UseVisualStyleBackColor = true;
            this.rbOstatniMiesiac.CheckedChanged += new System.EventHandler(this.rbOstatniMiesiac_CheckedChanged);
            // 
            // btAnuluj
            // 
            this.btAnuluj.BackgroundImage = global::MireMex.Properties.Resources.cancel;
            this.btAnuluj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btAnuluj.Location = new System.Drawing.Point(183, 143);
            this.btAnuluj.Name = "btAnuluj";
            this.btAnuluj.Size = new System.Drawing.Size(93, 26);
            this.btAnuluj.TabIndex = 3;
            this.btAnuluj.Text = "  Anuluj";
            this.btAnuluj.UseVisualStyleBackColor = true;
            this.btAnuluj.Click += new System.EventHandler(this.btAnuluj_Click);
            // 
            // btOK
            // 
            this.btOK.BackgroundImage = global::MireMex.Properties.Resources.accept;
            this.btOK.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btOK.Location = new System.Drawing.Point(84, 143);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(93, 26);
            this.btOK.TabIndex = 2;
            this.btOK.Text = "  OK";
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // WybierzOkres
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(288, 177);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btAnuluj);
            this.Controls.Add(this.gbCzasy);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "WybierzOkres";
            this.Text = "Wybierz okres analizy";
            this.gbCzasy.ResumeLayout(false);
            this.gbCzasy.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox gbCzasy;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton rbDowolnyOkres;
        private System.Windows.Forms.DateTimePicker dtpDataDo;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.DateTimePicker dtpDataOd;
        private System.Windows.Forms.DateTimePicker dtpDataOdDoDzisiaj;
        private System.Windows.Forms.RadioButton rbOdDo;
        private System.Windows.Forms.RadioButton rbOdDoDzisiaj;
        private System.Windows.Forms.RadioButton rbOstatniRok;
        private System.Windows.Forms.RadioButton rbOstatniMiesiac;
        private System.Windows.Forms.Button btAnuluj;
        private System.Windows.Forms.Button btOK;
    }
}
