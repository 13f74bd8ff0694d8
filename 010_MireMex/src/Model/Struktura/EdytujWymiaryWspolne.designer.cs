namespace MireMex.Model.Struktura
{
    partial class EdytujWymiaryWspolne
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EdytujWymiaryWspolne));
            this.edytorWymiarowWspolnych = new MireMex.Model.Struktura.Wymiary.EdytorWymiarowWspolnych();
            this.SuspendLayout();
            // 
            // edytorWymiarowWspolnych
            // 
            this.edytorWymiarowWspolnych.BackColor = System.Drawing.Color.FromArgb(209, 223, 240);
            this.edytorWymiarowWspolnych.Dock = System.Windows.Forms.DockStyle.Fill;
            this.edytorWymiarowWspolnych.ListaWartosci = null;
            this.edytorWymiarowWspolnych.Location = new System.Drawing.Point(4, 4);
            this.edytorWymiarowWspolnych.Name = "edytorWymiarowWspolnych";
            this.edytorWymiarowWspolnych.Size = new System.Drawing.Size(476, 670);
            this.edytorWymiarowWspolnych.TabIndex = 0;
            // 
            // EdytujWymiaryWspolne
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(209, 223, 240);
            this.ClientSize = new System.Drawing.Size(484, 678);
            this.Controls.Add(this.edytorWymiarowWspolnych);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(489, 564);
            this.Name = "EdytujWymiaryWspolne";
            this.Padding = new System.Windows.Forms.Padding(4);
            this.Text = "Architekt wymiarów wspólnych";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.EdytujWymiaryWspolne_FormClosed);
            this.ResumeLayout(false);

        }

        #endregion

        private MireMex.Model.Struktura.Wymiary.EdytorWymiarowWspolnych edytorWymiarowWspolnych;
    }
}
