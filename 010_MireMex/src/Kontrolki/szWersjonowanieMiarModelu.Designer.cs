namespace MireMex.Kontrolki
{
	partial class szWersjonowanieMiarModelu
	{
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

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.cbPosiadaWersjonowanieMiar = new System.Windows.Forms.CheckBox();
			this.lbWersjonowaneAtrybuty = new System.Windows.Forms.ListBox();
			this.bDodaj = new System.Windows.Forms.Button();
			this.bUsun = new System.Windows.Forms.Button();
			this.lDostepneArtykuly = new System.Windows.Forms.Label();
			this.lWersjonowaneArtykuly = new System.Windows.Forms.Label();
			this.tlpWybieranieAtrybutow = new System.Windows.Forms.TableLayoutPanel();
			this.lbDostepneAtrybuty = new System.Windows.Forms.ListBox();
			this.lStylNumeracji = new System.Windows.Forms.Label();
			this.lTypWersjonowania = new System.Windows.Forms.Label();
			this.cbRodzajWersjonowaniaMiar = new System.Windows.Forms.ComboBox();
			this.cbRodzajNumerowaniaWersjonowaniaMiar = new System.Windows.Forms.ComboBox();
			this.tbUstawWersje = new System.Windows.Forms.Button();
			this.tlpWybieranieAtrybutow.SuspendLayout();
			this.SuspendLayout();
			// 
			// cbPosiadaWersjonowanieMiar
			// 
			this.cbPosiadaWersjonowanieMiar.AutoSize = true;
			this.cbPosiadaWersjonowanieMiar.Location = new System.Drawing.Point(3, 3);
			this.cbPosiadaWersjonowanieMiar.Name = "cbPosiadaWersjonowanieMiar";
			this.cbPosiadaWersjonowanieMiar.Size = new System.Drawing.Size(190, 17);
			this.cbPosiadaWersjonowanieMiar.TabIndex = 0;
			this.cbPosiadaWersjonowanieMiar.Text = "Model posiada wersjonowanie miar";
			this.cbPosiadaWersjonowanieMiar.UseVisualStyleBackColor = true;
			this.cbPosiadaWersjonowanieMiar.CheckedChanged += new System.EventHandler(this.cbPosiadaWersjonowanieMiar_CheckedChanged);
			// 
			// lbWersjonowaneAtrybuty
			// 
			this.lbWersjonowaneAtrybuty.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbWersjonowaneAtrybuty.FormattingEnabled = true;
			this.lbWersjonowaneAtrybuty.Location = new System.Drawing.Point(202, 19);
			this.lbWersjonowaneAtrybuty.Name = "lbWersjonowaneAtrybuty";
			this.lbWersjonowaneAtrybuty.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
			this.lbWersjonowaneAtrybuty.Size = new System.Drawing.Size(133, 23);
			this.lbWersjonowaneAtrybuty.TabIndex = 2;
			// 
			// bDodaj
			// 
			this.bDodaj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right));
			this.bDodaj.Location = new System.Drawing.Point(142, 19);
			this.bDodaj.Name = "bDodaj";
			this.bDodaj.Size = new System.Drawing.Size(54, 23);
			this.bDodaj.TabIndex = 3;
			this.bDodaj.Text = ">>>";
			this.bDodaj.UseVisualStyleBackColor = true;
			this.bDodaj.Click += new System.EventHandler(this.bDodaj_Click);
			// 
			// bUsun
			// 
			this.bUsun.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right));
			this.bUsun.Location = new System.Drawing.Point(142, 48);
			this.bUsun.Name = "bUsun";
			this.bUsun.Size = new System.Drawing.Size(54, 23);
			this.bUsun.TabIndex = 4;
			this.bUsun.Text = "<<<";
			this.bUsun.UseVisualStyleBackColor = true;
			this.bUsun.Click += new System.EventHandler(this.bUsun_Click);
			// 
			// lDostepneArtykuly
			// 
			this.lDostepneArtykuly.AutoSize = true;
			this.lDostepneArtykuly.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lDostepneArtykuly.Location = new System.Drawing.Point(3, 0);
			this.lDostepneArtykuly.Name = "lDostepneArtykuly";
			this.lDostepneArtykuly.Size = new System.Drawing.Size(133, 16);
			this.lDostepneArtykuly.TabIndex = 5;
			this.lDostepneArtykuly.Text = "Dostępne atrybuty:";
			// 
			// lWersjonowaneArtykuly
			// 
			this.lWersjonowaneArtykuly.AutoSize = true;
			this.lWersjonowaneArtykuly.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lWersjonowaneArtykuly.Location = new System.Drawing.Point(202, 0);
			this.lWersjonowaneArtykuly.Name = "lWersjonowaneArtykuly";
			this.lWersjonowaneArtykuly.Size = new System.Drawing.Size(133, 16);
			this.lWersjonowaneArtykuly.TabIndex = 6;
			this.lWersjonowaneArtykuly.Text = "Wersjonowane atrybuty:";
			// 
			// tlpWybieranieAtrybutow
			// 
			this.tlpWybieranieAtrybutow.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tlpWybieranieAtrybutow.ColumnCount = 3;
			this.tlpWybieranieAtrybutow.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tlpWybieranieAtrybutow.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
			this.tlpWybieranieAtrybutow.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tlpWybieranieAtrybutow.Controls.Add(this.lbDostepneAtrybuty, 0, 1);
			this.tlpWybieranieAtrybutow.Controls.Add(this.lWersjonowaneArtykuly, 2, 0);
			this.tlpWybieranieAtrybutow.Controls.Add(this.bUsun, 1, 2);
			this.tlpWybieranieAtrybutow.Controls.Add(this.lDostepneArtykuly, 0, 0);
			this.tlpWybieranieAtrybutow.Controls.Add(this.bDodaj, 1, 1);
			this.tlpWybieranieAtrybutow.Controls.Add(this.lbWersjonowaneAtrybuty, 2, 1);
			this.tlpWybieranieAtrybutow.Location = new System.Drawing.Point(3, 81);
			this.tlpWybieranieAtrybutow.Name = "tlpWybieranieAtrybutow";
			this.tlpWybieranieAtrybutow.RowCount = 3;
			this.tlpWybieranieAtrybutow.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
			this.tlpWybieranieAtrybutow.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpWybieranieAtrybutow.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 34F));
			this.tlpWybieranieAtrybutow.Size = new System.Drawing.Size(338, 400);
			this.tlpWybieranieAtrybutow.TabIndex = 7;
			// 
			// lbDostepneAtrybuty
			// 
			this.lbDostepneAtrybuty.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbDostepneAtrybuty.FormattingEnabled = true;
			this.lbDostepneAtrybuty.Location = new System.Drawing.Point(3, 19);
			this.lbDostepneAtrybuty.Name = "lbDostepneAtrybuty";
			this.lbDostepneAtrybuty.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
			this.lbDostepneAtrybuty.Size = new System.Drawing.Size(133, 23);
			this.lbDostepneAtrybuty.TabIndex = 5;
			// 
			// lStylNumeracji
			// 
			this.lStylNumeracji.AutoSize = true;
			this.lStylNumeracji.Location = new System.Drawing.Point(196, 35);
			this.lStylNumeracji.Name = "lStylNumeracji";
			this.lStylNumeracji.Size = new System.Drawing.Size(75, 13);
			this.lStylNumeracji.TabIndex = 9;
			this.lStylNumeracji.Text = "Styl numeracji:";
			// 
			// lTypWersjonowania
			// 
			this.lTypWersjonowania.AutoSize = true;
			this.lTypWersjonowania.Location = new System.Drawing.Point(3, 35);
			this.lTypWersjonowania.Name = "lTypWersjonowania";
			this.lTypWersjonowania.Size = new System.Drawing.Size(101, 13);
			this.lTypWersjonowania.TabIndex = 9;
			this.lTypWersjonowania.Text = "Typ wersjonowania:";
			// 
			// cbRodzajWersjonowaniaMiar
			// 
			this.cbRodzajWersjonowaniaMiar.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbRodzajWersjonowaniaMiar.FormattingEnabled = true;
			this.cbRodzajWersjonowaniaMiar.Items.AddRange(new object[] {
            "Wersjonowanie indywidualne",
            "Wersjonowanie globalne"});
			this.cbRodzajWersjonowaniaMiar.Location = new System.Drawing.Point(3, 54);
			this.cbRodzajWersjonowaniaMiar.Name = "cbRodzajWersjonowaniaMiar";
			this.cbRodzajWersjonowaniaMiar.Size = new System.Drawing.Size(190, 21);
			this.cbRodzajWersjonowaniaMiar.TabIndex = 10;
			this.cbRodzajWersjonowaniaMiar.SelectedIndexChanged += new System.EventHandler(this.cbRodzajWersjonowaniaMiar_SelectedIndexChanged);
			// 
			// cbRodzajNumerowaniaWersjonowaniaMiar
			// 
			this.cbRodzajNumerowaniaWersjonowaniaMiar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.cbRodzajNumerowaniaWersjonowaniaMiar.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbRodzajNumerowaniaWersjonowaniaMiar.FormattingEnabled = true;
			this.cbRodzajNumerowaniaWersjonowaniaMiar.Items.AddRange(new object[] {
            "1, 2, 3 ...",
            "0.1, 0.2, 0.2 ... 1.0..."});
			this.cbRodzajNumerowaniaWersjonowaniaMiar.Location = new System.Drawing.Point(199, 54);
			this.cbRodzajNumerowaniaWersjonowaniaMiar.Name = "cbRodzajNumerowaniaWersjonowaniaMiar";
			this.cbRodzajNumerowaniaWersjonowaniaMiar.Size = new System.Drawing.Size(142, 21);
			this.cbRodzajNumerowaniaWersjonowaniaMiar.TabIndex = 11;
			this.cbRodzajNumerowaniaWersjonowaniaMiar.SelectedIndexChanged += new System.EventHandler(this.cbRodzajNumerowaniaWersjonowaniaMiar_SelectedIndexChanged);
			// 
			// tbUstawWersje
			// 
			this.tbUstawWersje.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tbUstawWersje.Location = new System.Drawing.Point(221, 484);
			this.tbUstawWersje.Name = "tbUstawWersje";
			this.tbUstawWersje.Size = new System.Drawing.Size(120, 23);
			this.tbUstawWersje.TabIndex = 12;
			this.tbUstawWersje.Text = "Podnieś wersję";
			this.tbUstawWersje.UseVisualStyleBackColor = true;
			this.tbUstawWersje.Click += new System.EventHandler(this.bUstawWersje_Click);
			// 
			// szWersjonowanieMiarModelu
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(223)))), ((int)(((byte)(240)))));
			this.Controls.Add(this.tbUstawWersje);
			this.Controls.Add(this.cbRodzajNumerowaniaWersjonowaniaMiar);
			this.Controls.Add(this.cbRodzajWersjonowaniaMiar);
			this.Controls.Add(this.lTypWersjonowania);
			this.Controls.Add(this.lStylNumeracji);
			this.Controls.Add(this.tlpWybieranieAtrybutow);
			this.Controls.Add(this.cbPosiadaWersjonowanieMiar);
			this.Name = "szWersjonowanieMiarModelu";
			this.Size = new System.Drawing.Size(344, 510);
			this.tlpWybieranieAtrybutow.ResumeLayout(false);
			this.tlpWybieranieAtrybutow.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
		private System.Windows.Forms.CheckBox cbPosiadaWersjonowanieMiar;
		private System.Windows.Forms.ListBox lbWersjonowaneAtrybuty;
		private System.Windows.Forms.Button bDodaj;
		private System.Windows.Forms.Button bUsun;
		private System.Windows.Forms.Label lDostepneArtykuly;
		private System.Windows.Forms.Label lWersjonowaneArtykuly;
		private System.Windows.Forms.TableLayoutPanel tlpWybieranieAtrybutow;
		private System.Windows.Forms.ListBox lbDostepneAtrybuty;
		private System.Windows.Forms.Label lStylNumeracji;
		private System.Windows.Forms.Label lTypWersjonowania;
		private System.Windows.Forms.ComboBox cbRodzajWersjonowaniaMiar;
		private System.Windows.Forms.ComboBox cbRodzajNumerowaniaWersjonowaniaMiar;
		private System.Windows.Forms.Button tbUstawWersje;
	}
}
