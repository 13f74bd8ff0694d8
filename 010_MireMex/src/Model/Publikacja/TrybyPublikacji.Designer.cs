namespace MireMex.Model.Publikacja
{
    partial class TrybyPublikacji
    {
        /// <summary>
        /// Wymagana zmienna projektanta.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Wyczyść wszystkie używane zasoby.
        /// </summary>
        /// <param name="disposing">prawda, jeżeli zarządzane zasoby powinny zostać zlikwidowane; Fałsz w przeciwnym wypadku.</param>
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
        /// Metoda wymagana do obsługi projektanta — nie należy modyfikować
        /// jej zawartości w edytorze kodu.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TrybyPublikacji));
            this.lTrybPracy = new System.Windows.Forms.Label();
            this.cbTrybPracy = new System.Windows.Forms.ComboBox();
            this.gbObszar = new System.Windows.Forms.GroupBox();
            this.rbWszystko = new System.Windows.Forms.RadioButton();
            this.rbObszarWydruku = new System.Windows.Forms.RadioButton();
            this.gbParametry = new System.Windows.Forms.GroupBox();
            this.cbUsunUkryte = new System.Windows.Forms.CheckBox();
            this.cbTylkoWartosci = new System.Windows.Forms.CheckBox();
            this.cbUsunKomentarze = new System.Windows.Forms.CheckBox();
            this.cbUsunFunkcje = new System.Windows.Forms.CheckBox();
            this.cbUsunVB = new System.Windows.Forms.CheckBox();
            this.cbTnijWewnatrzskoroszytowe = new System.Windows.Forms.CheckBox();
            this.cbTnijMiedzyskoroszytowe = new System.Windows.Forms.CheckBox();
            this.btOK = new System.Windows.Forms.Button();
            this.btAnuluj = new System.Windows.Forms.Button();
            this.btZastosuj = new System.Windows.Forms.Button();
            this.btDomyslne = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbObszar.SuspendLayout();
            this.gbParametry.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();

            //
            // lTrybPracy
            //
            this.lTrybPracy.AutoSize = true;
            this.lTrybPracy.Location = new System.Drawing.Point(13, 13);
            this.lTrybPracy.Name = "lTrybPracy";
            this.lTrybPracy.Size = new System.Drawing.Size(60, 13);
            this.lTrybPracy.TabIndex = 0;
            this.lTrybPracy.Text = "Tryb pracy:";

            //
            // cbTrybPracy
            //
            this.cbTrybPracy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTrybPracy.FormattingEnabled = true;
            this.cbTrybPracy.Location = new System.Drawing.Point(101, 9);
            this.cbTrybPracy.Name = "cbTrybPracy";
            this.cbTrybPracy.Size = new System.Drawing.Size(232, 21);
            this.cbTrybPracy.TabIndex = 1;
            this.cbTrybPracy.SelectedIndexChanged += new System.EventHandler(this.cbTrybPracy_SelectedIndexChanged);

            //
            // gbObszar
            //
            this.gbObszar.Controls.Add(this.rbWszystko);
            this.gbObszar.Controls.Add(this.rbObszarWydruku);
            this.gbObszar.Location = new System.Drawing.Point(12, 37);
            this.gbObszar.Name = "gbObszar";
            this.gbObszar.Size = new System.Drawing.Size(427, 47);
            this.gbObszar.TabIndex = 2;
            this.gbObszar.TabStop = false;
            this.gbObszar.Text = "Obszar";

            //
            // rbWszystko
            //
            this.rbWszystko.AutoSize = true;
            this.rbWszystko.Location = new System.Drawing.Point(15, 19);
            this.rbWszystko.Name = "rbWszystko";
            this.rbWszystko.Size = new System.Drawing.Size(71, 17);
            this.rbWszystko.TabIndex = 1;
            this.rbWszystko.TabStop = true;
            this.rbWszystko.Text = "Wszystko";
            this.rbWszystko.UseVisualStyleBackColor = true;

            //
            // rbObszarWydruku
            //
            this.rbObszarWydruku.AutoSize = true;
            this.rbObszarWydruku.Location = new System.Drawing.Point(99, 19);
            this.rbObszarWydruku.Name = "rbObszarWydruku";
            this.rbObszarWydruku.Size = new System.Drawing.Size(101, 17);
            this.rbObszarWydruku.TabIndex = 0;
            this.rbObszarWydruku.TabStop = true;
            this.rbObszarWydruku.Text = "Obszar wydruku";
            this.rbObszarWydruku.UseVisualStyleBackColor = true;

            //
            // gbParametry
            //
            this.gbParametry.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gbParametry.Controls.Add(this.cbUsunUkryte);
            this.gbParametry.Controls.Add(this.cbTylkoWartosci);
            this.gbParametry.Controls.Add(this.cbUsunKomentarze);
            this.gbParametry.Controls.Add(this.cbUsunFunkcje);
            this.gbParametry.Controls.Add(this.cbUsunVB);
            this.gbParametry.Controls.Add(this.cbTnijWewnatrzskoroszytowe);
            this.gbParametry.Controls.Add(this.cbTnijMiedzyskoroszytowe);
            this.gbParametry.Location = new System.Drawing.Point(12, 91);
            this.gbParametry.Name = "gbParametry";
            this.gbParametry.Size = new System.Drawing.Size(427, 201);
            this.gbParametry.TabIndex = 3;
            this.gbParametry.TabStop = false;
            this.gbParametry.Text = "Parametry";

            //
            // cbUsunUkryte
            //
            this.cbUsunUkryte.AutoSize = true;
            this.cbUsunUkryte.Location = new System.Drawing.Point(15, 98);
            this.cbUsunUkryte.Name = "cbUsunUkryte";
            this.cbUsunUkryte.Size = new System.Drawing.Size(186, 17);
            this.cbUsunUkryte.TabIndex = 6;
            this.cbUsunUkryte.Text = "Usuń ukryte/zgrupowane komórki";
            this.cbUsunUkryte.UseVisualStyleBackColor = true;

            //
            // cbTylkoWartosci
            //
            this.cbTylkoWartosci.AutoSize = true;
            this.cbTylkoWartosci.Location = new System.Drawing.Point(15, 145);
            this.cbTylkoWartosci.Name = "cbTylkoWartosci";
            this.cbTylkoWartosci.Size = new System.Drawing.Size(94, 17);
            this.cbTylkoWartosci.TabIndex = 5;
            this.cbTylkoWartosci.Text = "Tylko wartości";
            this.cbTylkoWartosci.UseVisualStyleBackColor = true;

            //
            // cbUsunKomentarze
            //
            this.cbUsunKomentarze.AutoSize = true;
            this.cbUsunKomentarze.Location = new System.Drawing.Point(15, 121);
            this.cbUsunKomentarze.Name = "cbUsunKomentarze";
            this.cbUsunKomentarze.Size = new System.Drawing.Size(109, 17);
            this.cbUsunKomentarze.TabIndex = 4;
            this.cbUsunKomentarze.Text = "Usuń komentarze";
            this.cbUsunKomentarze.UseVisualStyleBackColor = true;

            //
            // cbUsunFunkcje
            //
            this.cbUsunFunkcje.AutoSize = true;
            this.cbUsunFunkcje.Location = new System.Drawing.Point(15, 169);
            this.cbUsunFunkcje.Name = "cbUsunFunkcje";
            this.cbUsunFunkcje.Size = new System.Drawing.Size(89, 17);
            this.cbUsunFunkcje.TabIndex = 3;
            this.cbUsunFunkcje.Text = "Usuń funkcje";
            this.cbUsunFunkcje.UseVisualStyleBackColor = true;

            //
            // cbUsunVB
            //
            this.cbUsunVB.AutoSize = true;
            this.cbUsunVB.Location = new System.Drawing.Point(15, 75);
            this.cbUsunVB.Name = "cbUsunVB";
            this.cbUsunVB.Size = new System.Drawing.Size(105, 17);
            this.cbUsunVB.TabIndex = 2;
            this.cbUsunVB.Text = "Usuń obiekty VB";
            this.cbUsunVB.UseVisualStyleBackColor = true;

            //
            // cbTnijWewnatrzskoroszytowe
            //
            this.cbTnijWewnatrzskoroszytowe.AutoSize = true;
            this.cbTnijWewnatrzskoroszytowe.Location = new System.Drawing.Point(15, 51);
            this.cbTnijWewnatrzskoroszytowe.Name = "cbTnijWewnatrzskoroszytowe";
            this.cbTnijWewnatrzskoroszytowe.Size = new System.Drawing.Size(185, 17);
            this.cbTnijWewnatrzskoroszytowe.TabIndex = 1;
            this.cbTnijWewnatrzskoroszytowe.Text = "Tnij łącza wewnątrzskoroszytowe";
            this.cbTnijWewnatrzskoroszytowe.UseVisualStyleBackColor = true;

            //
            // cbTnijMiedzyskoroszytowe
            //
            this.cbTnijMiedzyskoroszytowe.AutoSize = true;
            this.cbTnijMiedzyskoroszytowe.Location = new System.Drawing.Point(15, 27);
            this.cbTnijMiedzyskoroszytowe.Name = "cbTnijMiedzyskoroszytowe";
            this.cbTnijMiedzyskoroszytowe.Size = new System.Drawing.Size(172, 17);
            this.cbTnijMiedzyskoroszytowe.TabIndex = 0;
            this.cbTnijMiedzyskoroszytowe.Text = "Tnij łącza międzyskoroszytowe";
            this.cbTnijMiedzyskoroszytowe.UseVisualStyleBackColor = true;

            //
            // btOK
            //
            this.btOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btOK.BackgroundImage = global::MireMex.Properties.Resources.accept;
            this.btOK.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btOK.Location = new System.Drawing.Point(127, 9);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(100, 24);
            this.btOK.TabIndex = 4;
            this.btOK.Text = "OK";
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new System.EventHandler(this.btOK_Click);

            //
            // btAnuluj
            //
            this.btAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btAnuluj.BackgroundImage = global::MireMex.Properties.Resources.cancel;
            this.btAnuluj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btAnuluj.Location = new System.Drawing.Point(233, 9);
            this.btAnuluj.Name = "btAnuluj";
            this.btAnuluj.Size = new System.Drawing.Size(100, 24);
            this.btAnuluj.TabIndex = 5;
            this.btAnuluj.Text = "Anuluj";
            this.btAnuluj.UseVisualStyleBackColor = true;
            this.btAnuluj.Click += new System.EventHandler(this.btAnuluj_Click);

            //
            // btZastosuj
            //
            this.btZastosuj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btZastosuj.BackgroundImage = global::MireMex.Properties.Resources.accept;
            this.btZastosuj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btZastosuj.Location = new System.Drawing.Point(339, 9);
            this.btZastosuj.Name = "btZastosuj";
            this.btZastosuj.Size = new System.Drawing.Size(100, 24);
            this.btZastosuj.TabIndex = 6;
            this.btZastosuj.Text = "Zastosuj";
            this.btZastosuj.UseVisualStyleBackColor = true;
            this.btZastosuj.Click += new System.EventHandler(this.btZastosuj_Click);

            //
            // btDomyslne
            //
            this.btDomyslne.BackgroundImage = global::MireMex.Properties.Resources.edytuj;
            this.btDomyslne.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btDomyslne.Location = new System.Drawing.Point(339, 8);
            this.btDomyslne.Name = "btDomyslne";
            this.btDomyslne.Size = new System.Drawing.Size(100, 23);
            this.btDomyslne.TabIndex = 7;
            this.btDomyslne.Text = "Domyślne";
            this.btDomyslne.UseVisualStyleBackColor = true;
            this.btDomyslne.Click += new System.EventHandler(this.btDomyslne_Click);

            //
            // panel1
            //
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.btOK);
            this.panel1.Controls.Add(this.btAnuluj);
            this.panel1.Controls.Add(this.btZastosuj);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 298);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(451, 45);
            this.panel1.TabIndex = 8;

            //
            // TrybyPublikacji
            //
            this.AcceptButton = this.btOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.CancelButton = this.btAnuluj;
            this.ClientSize = new System.Drawing.Size(451, 343);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btDomyslne);
            this.Controls.Add(this.gbParametry);
            this.Controls.Add(this.gbObszar);
            this.Controls.Add(this.cbTrybPracy);
            this.Controls.Add(this.lTrybPracy);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TrybyPublikacji";
            this.ShowInTaskbar = false;
            this.Text = "Modyfikuj tryby publikacji";
            this.Load += new System.EventHandler(this.TrybyPublikacji_Load);
            this.gbObszar.ResumeLayout(false);
            this.gbObszar.PerformLayout();
            this.gbParametry.ResumeLayout(false);
            this.gbParametry.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lTrybPracy;
        private System.Windows.Forms.ComboBox cbTrybPracy;
        private System.Windows.Forms.GroupBox gbObszar;
        private System.Windows.Forms.RadioButton rbWszystko;
        private System.Windows.Forms.RadioButton rbObszarWydruku;
        private System.Windows.Forms.GroupBox gbParametry;
        private System.Windows.Forms.CheckBox cbUsunUkryte;
        private System.Windows.Forms.CheckBox cbTylkoWartosci;
        private System.Windows.Forms.CheckBox cbUsunKomentarze;
        private System.Windows.Forms.CheckBox cbUsunFunkcje;
        private System.Windows.Forms.CheckBox cbUsunVB;
        private System.Windows.Forms.CheckBox cbTnijWewnatrzskoroszytowe;
        private System.Windows.Forms.CheckBox cbTnijMiedzyskoroszytowe;
        private System.Windows.Forms.Button btOK;
        private System.Windows.Forms.Button btAnuluj;
        private System.Windows.Forms.Button btZastosuj;
        private System.Windows.Forms.Button btDomyslne;
        private System.Windows.Forms.Panel panel1;
    }
}
