namespace MireMex.Kontrolki
{
    partial class szKonfiguratorWebService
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.gbPoswiadczenieDostepu = new System.Windows.Forms.GroupBox();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.lHaslo = new System.Windows.Forms.Label();
            this.lNazwaUzytkownika = new System.Windows.Forms.Label();
            this.rbUwierzytelnianieInnyUzytkownik = new System.Windows.Forms.RadioButton();
            this.rbUwierzytelnianieWindows = new System.Windows.Forms.RadioButton();
            this.rbUwierzytelnianieZPytaniem = new System.Windows.Forms.RadioButton();
            this.bTestuj = new System.Windows.Forms.Button();
            this.lAdres = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.cbDostepnyWebService = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox4 = new System.Windows.Forms.TextBox();
            this.gbPoswiadczenieDostepu.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbPoswiadczenieDostepu
            // 
            this.gbPoswiadczenieDostepu.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gbPoswiadczenieDostepu.Controls.Add(this.textBox3);
            this.gbPoswiadczenieDostepu.Controls.Add(this.textBox2);
            this.gbPoswiadczenieDostepu.Controls.Add(this.lHaslo);
            this.gbPoswiadczenieDostepu.Controls.Add(this.lNazwaUzytkownika);
            this.gbPoswiadczenieDostepu.Controls.Add(this.rbUwierzytelnianieInnyUzytkownik);
            this.gbPoswiadczenieDostepu.Controls.Add(this.rbUwierzytelnianieWindows);
            this.gbPoswiadczenieDostepu.Controls.Add(this.rbUwierzytelnianieZPytaniem);
            this.gbPoswiadczenieDostepu.Location = new System.Drawing.Point(3, 96);
            this.gbPoswiadczenieDostepu.Name = "gbPoswiadczenieDostepu";
            this.gbPoswiadczenieDostepu.Size = new System.Drawing.Size(510, 164);
            this.gbPoswiadczenieDostepu.TabIndex = 4;
            this.gbPoswiadczenieDostepu.TabStop = false;
            this.gbPoswiadczenieDostepu.Text = "Poświadczenie dostępu";
            // 
            // textBox3
            // 
            this.textBox3.Location = new System.Drawing.Point(157, 134);
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new System.Drawing.Size(230, 20);
            this.textBox3.TabIndex = 6;
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(157, 108);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(230, 20);
            this.textBox2.TabIndex = 4;
            // 
            // lHaslo
            // 
            this.lHaslo.AutoSize = true;
            this.lHaslo.Location = new System.Drawing.Point(49, 137);
            this.lHaslo.Name = "lHaslo";
            this.lHaslo.Size = new System.Drawing.Size(36, 13);
            this.lHaslo.TabIndex = 5;
            this.lHaslo.Text = "Hasło";
            // 
            // lNazwaUzytkownika
            // 
            this.lNazwaUzytkownika.AutoSize = true;
            this.lNazwaUzytkownika.Location = new System.Drawing.Point(49, 111);
            this.lNazwaUzytkownika.Name = "lNazwaUzytkownika";
            this.lNazwaUzytkownika.Size = new System.Drawing.Size(102, 13);
            this.lNazwaUzytkownika.TabIndex = 3;
            this.lNazwaUzytkownika.Text = "Nazwa użytkownika";
            // 
            // rbUwierzytelnianieInnyUzytkownik
            // 
            this.rbUwierzytelnianieInnyUzytkownik.AutoSize = true;
            this.rbUwierzytelnianieInnyUzytkownik.Location = new System.Drawing.Point(14, 74);
            this.rbUwierzytelnianieInnyUzytkownik.Name = "rbUwierzytelnianieInnyUzytkownik";
            this.rbUwierzytelnianieInnyUzytkownik.Size = new System.Drawing.Size(238, 17);
            this.rbUwierzytelnianieInnyUzytkownik.TabIndex = 2;
            this.rbUwierzytelnianieInnyUzytkownik.TabStop = true;
            this.rbUwierzytelnianieInnyUzytkownik.Text = "Użyj następującej nazwy użytkownika i hasła";
            this.rbUwierzytelnianieInnyUzytkownik.UseVisualStyleBackColor = true;
            // 
            // rbUwierzytelnianieWindows
            // 
            this.rbUwierzytelnianieWindows.AutoSize = true;
            this.rbUwierzytelnianieWindows.Location = new System.Drawing.Point(14, 28);
            this.rbUwierzytelnianieWindows.Name = "rbUwierzytelnianieWindows";
            this.rbUwierzytelnianieWindows.Size = new System.Drawing.Size(210, 17);
            this.rbUwierzytelnianieWindows.TabIndex = 0;
            this.rbUwierzytelnianieWindows.TabStop = true;
            this.rbUwierzytelnianieWindows.Text = "Użyj uwierzytelnienia systemu Windows";
            this.rbUwierzytelnianieWindows.UseVisualStyleBackColor = true;
            // 
            // rbUwierzytelnianieZPytaniem
            // 
            this.rbUwierzytelnianieZPytaniem.AutoSize = true;
            this.rbUwierzytelnianieZPytaniem.Location = new System.Drawing.Point(14, 51);
            this.rbUwierzytelnianieZPytaniem.Name = "rbUwierzytelnianieZPytaniem";
            this.rbUwierzytelnianieZPytaniem.Size = new System.Drawing.Size(188, 17);
            this.rbUwierzytelnianieZPytaniem.TabIndex = 1;
            this.rbUwierzytelnianieZPytaniem.TabStop = true;
            this.rbUwierzytelnianieZPytaniem.Text = "Pytaj o nazwę użytkownika i hasło";
            this.rbUwierzytelnianieZPytaniem.UseVisualStyleBackColor = true;
            // 
            // bTestuj
            // 
            this.bTestuj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bTestuj.Location = new System.Drawing.Point(413, 33);
            this.bTestuj.Name = "bTestuj";
            this.bTestuj.Size = new System.Drawing.Size(100, 23);
            this.bTestuj.TabIndex = 3;
            this.bTestuj.Text = "Testuj";
            this.bTestuj.UseVisualStyleBackColor = true;
            // 
            // lAdres
            // 
            this.lAdres.AutoSize = true;
            this.lAdres.Location = new System.Drawing.Point(0, 39);
            this.lAdres.Name = "lAdres";
            this.lAdres.Size = new System.Drawing.Size(34, 13);
            this.lAdres.TabIndex = 1;
            this.lAdres.Text = "Adres";
            // 
            // textBox1
            // 
            this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox1.Location = new System.Drawing.Point(55, 36);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(352, 20);
            this.textBox1.TabIndex = 2;
            // 
            // cbDostepnyWebService
            // 
            this.cbDostepnyWebService.AutoSize = true;
            this.cbDostepnyWebService.Location = new System.Drawing.Point(3, 3);
            this.cbDostepnyWebService.Name = "cbDostepnyWebService";
            this.cbDostepnyWebService.Size = new System.Drawing.Size(131, 17);
            this.cbDostepnyWebService.TabIndex = 0;
            this.cbDostepnyWebService.Text = "Dostępny Web Serwis";
            this.cbDostepnyWebService.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 68);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Time out";
            // 
            // textBox4
            // 
            this.textBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox4.Location = new System.Drawing.Point(55, 65);
            this.textBox4.Name = "textBox4";
            this.textBox4.Size = new System.Drawing.Size(352, 20);
            this.textBox4.TabIndex = 6;
            // 
            // szKonfiguratorWebService
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textBox4);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.gbPoswiadczenieDostepu);
            this.Controls.Add(this.bTestuj);
            this.Controls.Add(this.lAdres);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.cbDostepnyWebService);
            this.Name = "szKonfiguratorWebService";
            this.Size = new System.Drawing.Size(516, 263);
            this.gbPoswiadczenieDostepu.ResumeLayout(false);
            this.gbPoswiadczenieDostepu.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox gbPoswiadczenieDostepu;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Label lHaslo;
        private System.Windows.Forms.Label lNazwaUzytkownika;
        private System.Windows.Forms.RadioButton rbUwierzytelnianieInnyUzytkownik;
        private System.Windows.Forms.RadioButton rbUwierzytelnianieWindows;
        private System.Windows.Forms.RadioButton rbUwierzytelnianieZPytaniem;
        private System.Windows.Forms.Button bTestuj;
        private System.Windows.Forms.Label lAdres;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.CheckBox cbDostepnyWebService;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox4;
    }
}
