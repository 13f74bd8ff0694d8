namespace MireMex.Dialogs
{
    partial class WlasciwosciObiektuModeluBiznesowego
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
        	System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WlasciwosciObiektuModeluBiznesowego));
        	this.lNazwaObiektu = new System.Windows.Forms.Label();
        	this.lOpisObiektu = new System.Windows.Forms.Label();
        	this.tbNazwaObiektu = new System.Windows.Forms.TextBox();
        	this.tbOpisObiektu = new System.Windows.Forms.TextBox();
        	this.bAnuluj = new System.Windows.Forms.Button();
        	this.bDodajMiare = new System.Windows.Forms.Button();
        	this.panel1 = new System.Windows.Forms.Panel();
        	this.panel1.SuspendLayout();
        	this.SuspendLayout();
        	// 
        	// lNazwaObiektu
        	// 
        	this.lNazwaObiektu.AutoSize = true;
        	this.lNazwaObiektu.Location = new System.Drawing.Point(12, 9);
        	this.lNazwaObiektu.Name = "lNazwaObiektu";
        	this.lNazwaObiektu.Size = new System.Drawing.Size(81, 13);
        	this.lNazwaObiektu.TabIndex = 0;
        	this.lNazwaObiektu.Text = "Nazwa obiektu:";
        	// 
        	// lOpisObiektu
        	// 
        	this.lOpisObiektu.AutoSize = true;
        	this.lOpisObiektu.Location = new System.Drawing.Point(12, 48);
        	this.lOpisObiektu.Name = "lOpisObiektu";
        	this.lOpisObiektu.Size = new System.Drawing.Size(69, 13);
        	this.lOpisObiektu.TabIndex = 1;
        	this.lOpisObiektu.Text = "Opis obiektu:";
        	// 
        	// tbNazwaObiektu
        	// 
        	this.tbNazwaObiektu.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
									| System.Windows.Forms.AnchorStyles.Right)));
        	this.tbNazwaObiektu.Location = new System.Drawing.Point(12, 25);
        	this.tbNazwaObiektu.Name = "tbNazwaObiektu";
        	this.tbNazwaObiektu.Size = new System.Drawing.Size(260, 20);
        	this.tbNazwaObiektu.TabIndex = 0;
        	// 
        	// tbOpisObiektu
        	// 
        	this.tbOpisObiektu.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
									| System.Windows.Forms.AnchorStyles.Left) 
									| System.Windows.Forms.AnchorStyles.Right)));
        	this.tbOpisObiektu.Location = new System.Drawing.Point(12, 64);
        	this.tbOpisObiektu.Multiline = true;
        	this.tbOpisObiektu.Name = "tbOpisObiektu";
        	this.tbOpisObiektu.Size = new System.Drawing.Size(260, 144);
        	this.tbOpisObiektu.TabIndex = 1;
        	// 
        	// bAnuluj
        	// 
        	this.bAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        	this.bAnuluj.BackgroundImage = MireMex.Properties.Resources.cancel;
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
        	// bDodajMiare
        	// 
        	this.bDodajMiare.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        	this.bDodajMiare.BackgroundImage = MireMex.Properties.Resources.accept;
        	this.bDodajMiare.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
        	this.bDodajMiare.DialogResult = System.Windows.Forms.DialogResult.OK;
        	this.bDodajMiare.Location = new System.Drawing.Point(66, 12);
        	this.bDodajMiare.Name = "bDodajMiare";
        	this.bDodajMiare.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
        	this.bDodajMiare.Size = new System.Drawing.Size(100, 26);
        	this.bDodajMiare.TabIndex = 1;
        	this.bDodajMiare.Text = "Zapisz";
        	this.bDodajMiare.UseVisualStyleBackColor = true;
        	// 
        	// panel1
        	// 
        	this.panel1.BackColor = System.Drawing.SystemColors.Control;
        	this.panel1.Controls.Add(this.bAnuluj);
        	this.panel1.Controls.Add(this.bDodajMiare);
        	this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
        	this.panel1.Location = new System.Drawing.Point(0, 214);
        	this.panel1.Name = "panel1";
        	this.panel1.Size = new System.Drawing.Size(284, 50);
        	this.panel1.TabIndex = 2;
        	// 
        	// WlasciwosciObiektuModeluBiznesowego
        	// 
        	this.ClientSize = new System.Drawing.Size(284, 264);
        	this.Controls.Add(this.panel1);
        	this.Controls.Add(this.lNazwaObiektu);
        	this.Controls.Add(this.lOpisObiektu);
        	this.Controls.Add(this.tbNazwaObiektu);
        	this.Controls.Add(this.tbOpisObiektu);
        	this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        	this.Name = "WlasciwosciObiektuModeluBiznesowego";
        	this.panel1.ResumeLayout(false);
        	this.ResumeLayout(false);
        	this.PerformLayout();
        }
        
        private System.Windows.Forms.Label lNazwaObiektu;
        private System.Windows.Forms.Label lOpisObiektu;
        private System.Windows.Forms.TextBox tbNazwaObiektu;
        private System.Windows.Forms.TextBox tbOpisObiektu;
        private System.Windows.Forms.Button bAnuluj;
        private System.Windows.Forms.Button bDodajMiare;
        private System.Windows.Forms.Panel panel1;
    }
}
