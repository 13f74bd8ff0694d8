namespace MireMex.Model.Publikacja
{
  partial class PostepPublikacji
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
      this.components = new System.ComponentModel.Container();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PostepPublikacji));
      this.pbPostep = new System.Windows.Forms.ProgressBar();
      this.lbInfo = new System.Windows.Forms.Label();
      this.btRaport = new System.Windows.Forms.Button();
      this.btAnuluj = new System.Windows.Forms.Button();
      this.dgvRaport = new System.Windows.Forms.DataGridView();
      this.colStan = new System.Windows.Forms.DataGridViewImageColumn();
      this.colLokalizacja = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.colNazwaPliku = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.imageDataGridViewImageColumn = new System.Windows.Forms.DataGridViewImageColumn();
      this.lokalizacjaDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.nazwaPlikuDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.komunikatDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.bsKomunikaty = new System.Windows.Forms.BindingSource(this.components);
      ((System.ComponentModel.ISupportInitialize)(this.dgvRaport)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.bsKomunikaty)).BeginInit();
      this.SuspendLayout();
      // 
      // pbPostep
      // 
      this.pbPostep.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
      this.pbPostep.Location = new System.Drawing.Point(12, 27);
      this.pbPostep.Name = "pbPostep";
      this.pbPostep.Size = new System.Drawing.Size(558, 23);
      this.pbPostep.TabIndex = 0;
      // 
      // lbInfo
      // 
      this.lbInfo.AutoSize = true;
      this.lbInfo.Location = new System.Drawing.Point(12, 9);
      this.lbInfo.Name = "lbInfo";
      this.lbInfo.Size = new System.Drawing.Size(0, 13);
      this.lbInfo.TabIndex = 1;
      // 
      // btRaport
      // 
      this.btRaport.BackgroundImage = global::MireMex.Properties.Resources.tabela;
      this.btRaport.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
      this.btRaport.Location = new System.Drawing.Point(12, 56);
      this.btRaport.Name = "btRaport";
      this.btRaport.Size = new System.Drawing.Size(100, 23);
      this.btRaport.TabIndex = 2;
      this.btRaport.Text = "Raport «";
      this.btRaport.UseVisualStyleBackColor = true;
      this.btRaport.Click += new System.EventHandler(this.btRaport_Click);
      // 
      // btAnuluj
      // 
      this.btAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btAnuluj.BackgroundImage = global::MireMex.Properties.Resources.cancel;
      this.btAnuluj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
      this.btAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btAnuluj.Location = new System.Drawing.Point(470, 56);
      this.btAnuluj.Name = "btAnuluj";
      this.btAnuluj.Size = new System.Drawing.Size(100, 23);
      this.btAnuluj.TabIndex = 3;
      this.btAnuluj.Text = "Anuluj";
      this.btAnuluj.UseVisualStyleBackColor = true;
      this.btAnuluj.Click += new System.EventHandler(this.btAnuluj_Click);
      // 
      // dgvRaport
      // 
      this.dgvRaport.AllowUserToAddRows = false;
      this.dgvRaport.AllowUserToDeleteRows = false;
      this.dgvRaport.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.dgvRaport.AutoGenerateColumns = false;
      this.dgvRaport.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dgvRaport.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colStan,
            this.colLokalizacja,
            this.colNazwaPliku,
            this.imageDataGridViewImageColumn,
            this.lokalizacjaDataGridViewTextBoxColumn,
            this.nazwaPlikuDataGridViewTextBoxColumn,
            this.komunikatDataGridViewTextBoxColumn});
      this.dgvRaport.DataSource = this.bsKomunikaty;
      dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
      dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Blue;
      dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
      dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
      dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
      this.dgvRaport.DefaultCellStyle = dataGridViewCellStyle1;
      this.dgvRaport.Location = new System.Drawing.Point(12, 86);
      this.dgvRaport.Name = "dgvRaport";
      this.dgvRaport.RowHeadersVisible = false;
      this.dgvRaport.Size = new System.Drawing.Size(558, 172);
      this.dgvRaport.TabIndex = 4;
      this.dgvRaport.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvRaport_CellContentDoubleClick);
      // 
      // colStan
      // 
      this.colStan.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
      this.colStan.DataPropertyName = "Image";
      this.colStan.HeaderText = "";
      this.colStan.MinimumWidth = 30;
      this.colStan.Name = "colStan";
      this.colStan.ReadOnly = true;
      this.colStan.Width = 30;
      // 
      // colLokalizacja
      // 
      this.colLokalizacja.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.colLokalizacja.DataPropertyName = "Lokalizacja";
      this.colLokalizacja.FillWeight = 65F;
      this.colLokalizacja.HeaderText = "Lokalizacja";
      this.colLokalizacja.Name = "colLokalizacja";
      this.colLokalizacja.ReadOnly = true;
      // 
      // colNazwaPliku
      // 
      this.colNazwaPliku.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.colNazwaPliku.DataPropertyName = "NazwaPliku";
      this.colNazwaPliku.FillWeight = 35F;
      this.colNazwaPliku.HeaderText = "Nazwa pliku";
      this.colNazwaPliku.Name = "colNazwaPliku";
      this.colNazwaPliku.ReadOnly = true;
      // 
      // imageDataGridViewImageColumn
      // 
      this.imageDataGridViewImageColumn.DataPropertyName = "Image";
      this.imageDataGridViewImageColumn.HeaderText = "Image";
      this.imageDataGridViewImageColumn.Name = "imageDataGridViewImageColumn";
      this.imageDataGridViewImageColumn.ReadOnly = true;
      this.imageDataGridViewImageColumn.Visible = false;
      // 
      // lokalizacjaDataGridViewTextBoxColumn
      // 
      this.lokalizacjaDataGridViewTextBoxColumn.DataPropertyName = "Lokalizacja";
      this.lokalizacjaDataGridViewTextBoxColumn.HeaderText = "Lokalizacja";
      this.lokalizacjaDataGridViewTextBoxColumn.Name = "lokalizacjaDataGridViewTextBoxColumn";
      this.lokalizacjaDataGridViewTextBoxColumn.ReadOnly = true;
      this.lokalizacjaDataGridViewTextBoxColumn.Visible = false;
      // 
      // nazwaPlikuDataGridViewTextBoxColumn
      // 
      this.nazwaPlikuDataGridViewTextBoxColumn.DataPropertyName = "NazwaPliku";
      this.nazwaPlikuDataGridViewTextBoxColumn.HeaderText = "NazwaPliku";
      this.nazwaPlikuDataGridViewTextBoxColumn.Name = "nazwaPlikuDataGridViewTextBoxColumn";
      this.nazwaPlikuDataGridViewTextBoxColumn.ReadOnly = true;
      this.nazwaPlikuDataGridViewTextBoxColumn.Visible = false;
      // 
      // komunikatDataGridViewTextBoxColumn
      // 
      this.komunikatDataGridViewTextBoxColumn.DataPropertyName = "Komunikat";
      this.komunikatDataGridViewTextBoxColumn.HeaderText = "Komunikat";
      this.komunikatDataGridViewTextBoxColumn.Name = "komunikatDataGridViewTextBoxColumn";
      this.komunikatDataGridViewTextBoxColumn.ReadOnly = true;
      this.komunikatDataGridViewTextBoxColumn.Visible = false;
      // 
      // bsKomunikaty
      // 
      this.bsKomunikaty.AllowNew = true;
      this.bsKomunikaty.DataSource = typeof(KomunikatPublikacji);
      // 
      // PostepPublikacji
      // 
      this.AcceptButton = this.btAnuluj;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btAnuluj;
      this.ClientSize = new System.Drawing.Size(582, 268);
      this.Controls.Add(this.dgvRaport);
      this.Controls.Add(this.btAnuluj);
      this.Controls.Add(this.btRaport);
      this.Controls.Add(this.lbInfo);
      this.Controls.Add(this.pbPostep);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "PostepPublikacji";
      this.Text = "Postęp publikacji";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PostepPublikacji_FormClosing);
      ((System.ComponentModel.ISupportInitialize)(this.dgvRaport)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.bsKomunikaty)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.ProgressBar pbPostep;
    private System.Windows.Forms.Label lbInfo;
    private System.Windows.Forms.Button btRaport;
    private System.Windows.Forms.Button btAnuluj;
    private System.Windows.Forms.DataGridView dgvRaport;
    private System.Windows.Forms.BindingSource bsKomunikaty;
    private System.Windows.Forms.DataGridViewImageColumn colStan;
    private System.Windows.Forms.DataGridViewTextBoxColumn colLokalizacja;
    private System.Windows.Forms.DataGridViewTextBoxColumn colNazwaPliku;
    private System.Windows.Forms.DataGridViewImageColumn imageDataGridViewImageColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn lokalizacjaDataGridViewTextBoxColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn nazwaPlikuDataGridViewTextBoxColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn komunikatDataGridViewTextBoxColumn;
  }
}
