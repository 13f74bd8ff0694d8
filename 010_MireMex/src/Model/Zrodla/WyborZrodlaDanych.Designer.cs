namespace MireMex.Model.Zrodla
{
    partial class WyborZrodlaDanych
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WyborZrodlaDanych));
            this.rbNowyArkusz = new System.Windows.Forms.RadioButton();
            this.txPolozenieStart = new System.Windows.Forms.TextBox();
            this.lbLokalizacja = new System.Windows.Forms.Label();
            this.bPolozenieStart = new System.Windows.Forms.Button();
            this.bAnuluj = new System.Windows.Forms.Button();
            this.bWybierz = new System.Windows.Forms.Button();
            this.lbxListaZrodel = new System.Windows.Forms.ListBox();
            this.rbIstniejacyArkusz = new System.Windows.Forms.RadioButton();
            this.gbxZrodloDanych = new System.Windows.Forms.GroupBox();
            this.chbxWszystkieElementy = new System.Windows.Forms.CheckBox();
            this.gbxPolozenie = new System.Windows.Forms.GroupBox();
            this.pnlPolozenieKoniec = new System.Windows.Forms.Panel();
            this.txPolozenieKoniec = new System.Windows.Forms.TextBox();
            this.bPolozenieKoniec = new System.Windows.Forms.Button();
            this.pnlZrodla = new System.Windows.Forms.Panel();
            this.tTip = new System.Windows.Forms.ToolTip(this.components);
            this.gbxZrodloDanych.SuspendLayout();
            this.gbxPolozenie.SuspendLayout();
            this.pnlPolozenieKoniec.SuspendLayout();
            this.pnlZrodla.SuspendLayout();
            this.SuspendLayout();
            // 
            // rbNowyArkusz
            // 
            this.rbNowyArkusz.AutoSize = true;
            this.rbNowyArkusz.Location = new System.Drawing.Point(14, 19);
            this.rbNowyArkusz.Name = "rbNowyArkusz";
            this.rbNowyArkusz.Size = new System.Drawing.Size(86, 17);
            this.rbNowyArkusz.TabIndex = 12;
            this.rbNowyArkusz.Text = "&Nowy arkusz";
            this.rbNowyArkusz.UseVisualStyleBackColor = true;
            this.rbNowyArkusz.CheckedChanged += new System.EventHandler(this.rbNowyArkusz_CheckedChanged);
            // 
            // txPolozenieStart
            // 
            this.txPolozenieStart.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txPolozenieStart.Location = new System.Drawing.Point(95, 62);
            this.txPolozenieStart.Name = "txPolozenieStart";
            this.txPolozenieStart.Size = new System.Drawing.Size(274, 20);
            this.txPolozenieStart.TabIndex = 11;
            // 
            // lbLokalizacja
            // 
            this.lbLokalizacja.AutoSize = true;
            this.lbLokalizacja.Location = new System.Drawing.Point(34, 65);
            this.lbLokalizacja.Name = "lbLokalizacja";
            this.lbLokalizacja.Size = new System.Drawing.Size(66, 13);
            this.lbLokalizacja.TabIndex = 10;
            this.lbLokalizacja.Text = "Lokalizacja: ";
            // 
            // bPolozenieStart
            // 
            this.bPolozenieStart.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.bPolozenieStart.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bPolozenieStart.Image = global::MireMex.Properties.Resources.ikona_zmien_komorke_start;
            this.bPolozenieStart.Location = new System.Drawing.Point(369, 62);
            this.bPolozenieStart.Name = "bPolozenieStart";
            this.bPolozenieStart.Size = new System.Drawing.Size(20, 20);
            this.bPolozenieStart.TabIndex = 9;
            this.bPolozenieStart.UseVisualStyleBackColor = true;
            this.bPolozenieStart.Click += new System.EventHandler(this.bPolozenie_Click);
            // 
            // bAnuluj
            // 
            this.bAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bAnuluj.BackgroundImage = global::MireMex.Properties.Resources.cancel;
            this.bAnuluj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bAnuluj.Location = new System.Drawing.Point(292, 207);
            this.bAnuluj.Name = "bAnuluj";
            this.bAnuluj.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bAnuluj.Size = new System.Drawing.Size(100, 26);
            this.bAnuluj.TabIndex = 6;
            this.bAnuluj.Text = "Anuluj";
            this.bAnuluj.UseVisualStyleBackColor = true;
            this.bAnuluj.Click += new System.EventHandler(this.bAnuluj_Click);
            // 
            // bWybierz
            // 
            this.bWybierz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bWybierz.BackColor = System.Drawing.SystemColors.Control;
            this.bWybierz.BackgroundImage = global::MireMex.Properties.Resources.accept;
            this.bWybierz.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bWybierz.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bWybierz.Enabled = false;
            this.bWybierz.Location = new System.Drawing.Point(186, 207);
            this.bWybierz.Name = "bWybierz";
            this.bWybierz.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bWybierz.Size = new System.Drawing.Size(100, 26);
            this.bWybierz.TabIndex = 8;
            this.bWybierz.Text = "OK";
            this.bWybierz.UseVisualStyleBackColor = true;
            this.bWybierz.Click += new System.EventHandler(this.bWybierz_Click);
            // 
            // lbxListaZrodel
            // 
            this.lbxListaZrodel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbxListaZrodel.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lbxListaZrodel.FormattingEnabled = true;
            this.lbxListaZrodel.IntegralHeight = false;
            this.lbxListaZrodel.ItemHeight = 18;
            this.lbxListaZrodel.Location = new System.Drawing.Point(3, 16);
            this.lbxListaZrodel.Name = "lbxListaZrodel";
            this.lbxListaZrodel.Size = new System.Drawing.Size(389, 185);
            this.lbxListaZrodel.TabIndex = 27;
            this.lbxListaZrodel.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbxListaZrodel_DrawItem);
            this.lbxListaZrodel.SelectedIndexChanged += new System.EventHandler(this.lbxListaZrodel_SelectedIndexChanged);
            this.lbxListaZrodel.DoubleClick += new System.EventHandler(this.lbxListaZrodel_DoubleClick);
            // 
            // rbIstniejacyArkusz
            // 
            this.rbIstniejacyArkusz.AutoSize = true;
            this.rbIstniejacyArkusz.Checked = true;
            this.rbIstniejacyArkusz.Location = new System.Drawing.Point(14, 42);
            this.rbIstniejacyArkusz.Name = "rbIstniejacyArkusz";
            this.rbIstniejacyArkusz.Size = new System.Drawing.Size(103, 17);
            this.rbIstniejacyArkusz.TabIndex = 13;
            this.rbIstniejacyArkusz.TabStop = true;
            this.rbIstniejacyArkusz.Text = "Istniejący arkusz";
            this.rbIstniejacyArkusz.UseVisualStyleBackColor = true;
            this.rbIstniejacyArkusz.CheckedChanged += new System.EventHandler(this.rbIstniejacyArkusz_CheckedChanged);
            // 
            // gbxZrodloDanych
            // 
            this.gbxZrodloDanych.Controls.Add(this.chbxWszystkieElementy);
            this.gbxZrodloDanych.Controls.Add(this.lbxListaZrodel);
            this.gbxZrodloDanych.Controls.Add(this.bWybierz);
            this.gbxZrodloDanych.Controls.Add(this.bAnuluj);
            this.gbxZrodloDanych.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbxZrodloDanych.Location = new System.Drawing.Point(0, 0);
            this.gbxZrodloDanych.Name = "gbxZrodloDanych";
            this.gbxZrodloDanych.Size = new System.Drawing.Size(395, 238);
            this.gbxZrodloDanych.TabIndex = 28;
            this.gbxZrodloDanych.TabStop = false;
            this.gbxZrodloDanych.Text = "Lista źródeł";
            // 
            // chbxWszystkieElementy
            // 
            this.chbxWszystkieElementy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chbxWszystkieElementy.AutoSize = true;
            this.chbxWszystkieElementy.Location = new System.Drawing.Point(14, 212);
            this.chbxWszystkieElementy.Name = "chbxWszystkieElementy";
            this.chbxWszystkieElementy.Size = new System.Drawing.Size(149, 17);
            this.chbxWszystkieElementy.TabIndex = 28;
            this.chbxWszystkieElementy.Text = "Pokaż wszystkie elementy";
            this.tTip.SetToolTip(this.chbxWszystkieElementy, "Zaznacz w celu wyświetlenia elementów\r\nbez danych w wierszach i kolumnach");
            this.chbxWszystkieElementy.UseVisualStyleBackColor = true;
            // 
            // gbxPolozenie
            // 
            this.gbxPolozenie.Controls.Add(this.txPolozenieStart);
            this.gbxPolozenie.Controls.Add(this.bPolozenieStart);
            this.gbxPolozenie.Controls.Add(this.rbIstniejacyArkusz);
            this.gbxPolozenie.Controls.Add(this.lbLokalizacja);
            this.gbxPolozenie.Controls.Add(this.rbNowyArkusz);
            this.gbxPolozenie.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gbxPolozenie.Location = new System.Drawing.Point(0, 238);
            this.gbxPolozenie.Name = "gbxPolozenie";
            this.gbxPolozenie.Size = new System.Drawing.Size(395, 93);
            this.gbxPolozenie.TabIndex = 29;
            this.gbxPolozenie.TabStop = false;
            this.gbxPolozenie.Text = "Wybierz, gdzie chcesz umieścić raport tabeli przestawnej";
            // 
            // pnlPolozenieKoniec
            // 
            this.pnlPolozenieKoniec.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlPolozenieKoniec.Controls.Add(this.txPolozenieKoniec);
            this.pnlPolozenieKoniec.Controls.Add(this.bPolozenieKoniec);
            this.pnlPolozenieKoniec.Location = new System.Drawing.Point(0, 0);
            this.pnlPolozenieKoniec.Name = "pnlPolozenieKoniec";
            this.pnlPolozenieKoniec.Size = new System.Drawing.Size(398, 26);
            this.pnlPolozenieKoniec.TabIndex = 31;
            // 
            // txPolozenieKoniec
            // 
            this.txPolozenieKoniec.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txPolozenieKoniec.Location = new System.Drawing.Point(3, 3);
            this.txPolozenieKoniec.Name = "txPolozenieKoniec";
            this.txPolozenieKoniec.Size = new System.Drawing.Size(369, 20);
            this.txPolozenieKoniec.TabIndex = 13;
            // 
            // bPolozenieKoniec
            // 
            this.bPolozenieKoniec.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bPolozenieKoniec.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bPolozenieKoniec.Image = global::MireMex.Properties.Resources.ikona_zmien_komorke_koniec;
            this.bPolozenieKoniec.Location = new System.Drawing.Point(368, 2);
            this.bPolozenieKoniec.Name = "bPolozenieKoniec";
            this.bPolozenieKoniec.Size = new System.Drawing.Size(28, 20);
            this.bPolozenieKoniec.TabIndex = 12;
            this.bPolozenieKoniec.UseVisualStyleBackColor = true;
            this.bPolozenieKoniec.Click += new System.EventHandler(this.bPolozenieKoniec_Click);
            // 
            // pnlZrodla
            // 
            this.pnlZrodla.Controls.Add(this.gbxZrodloDanych);
            this.pnlZrodla.Controls.Add(this.gbxPolozenie);
            this.pnlZrodla.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlZrodla.Location = new System.Drawing.Point(0, 0);
            this.pnlZrodla.Name = "pnlZrodla";
            this.pnlZrodla.Size = new System.Drawing.Size(395, 331);
            this.pnlZrodla.TabIndex = 32;
            // 
            // WyborZrodlaDanych
            // 
            this.AcceptButton = this.bWybierz;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.bAnuluj;
            this.ClientSize = new System.Drawing.Size(395, 331);
            this.Controls.Add(this.pnlPolozenieKoniec);
            this.Controls.Add(this.pnlZrodla);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WyborZrodlaDanych";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Wybór źródła danych";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WyborZrodlaDanych_FormClosing);
            this.gbxZrodloDanych.ResumeLayout(false);
            this.gbxZrodloDanych.PerformLayout();
            this.gbxPolozenie.ResumeLayout(false);
            this.gbxPolozenie.PerformLayout();
            this.pnlPolozenieKoniec.ResumeLayout(false);
            this.pnlPolozenieKoniec.PerformLayout();
            this.pnlZrodla.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button bAnuluj;
        private System.Windows.Forms.Button bWybierz;
        private System.Windows.Forms.ListBox lbxListaZrodel;
        private System.Windows.Forms.Button bPolozenieStart;
        private System.Windows.Forms.Label lbLokalizacja;
        private System.Windows.Forms.TextBox txPolozenieStart;
        private System.Windows.Forms.RadioButton rbNowyArkusz;
        private System.Windows.Forms.RadioButton rbIstniejacyArkusz;
        private System.Windows.Forms.GroupBox gbxZrodloDanych;
        private System.Windows.Forms.GroupBox gbxPolozenie;
        private System.Windows.Forms.Panel pnlPolozenieKoniec;
        private System.Windows.Forms.TextBox txPolozenieKoniec;
        private System.Windows.Forms.Button bPolozenieKoniec;
        private System.Windows.Forms.Panel pnlZrodla;
        private System.Windows.Forms.CheckBox chbxWszystkieElementy;
        private System.Windows.Forms.ToolTip tTip;
    }
}
