/*
 * Dialog that edits a copy of a dimension. The constructor clones the given Wymiar, and Binduj
 * copies its name, description, value type and two flags into the controls. Reading the Wymiar
 * property first runs BindujSpowrotem, which writes the controls back into the copy, so the
 * caller's original object is untouched unless it takes that result. Saving closes the dialog with
 * OK only when Model.CzyNazwaOLAPPoprawna accepts the name, while the cancel button closes it with
 * Cancel.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
namespace MireMex.Model.Struktura.Wymiary
{
    public class EdytujWymiar : Form
    {
        Wymiar wymiar;
        private TextBox tbOpisWymiaru;
        Label lOpisWymiaru;
        Label lTypWartosci;
        ComboBox cbTypWartosci;
        Label lNazwaWymiaru;
        TextBox tbNazwaWymiaru;
        Button bDodaj;
        Button bAnuluj;
        Panel panel1;
        private CheckBox cbZdefiniowanaListaWartosci;
        private CheckBox cbWiecejPol;

        public Wymiar Wymiar
        {
            get
            {
                BindujSpowrotem();
                return wymiar;
            }
            set
            {
                wymiar = value;
                Binduj();
            }
        }

        /// <summary>
        /// The clone keeps edits away from _wymiar until the caller reads the Wymiar property.
        /// </summary>
        public EdytujWymiar(Wymiar _wymiar)
        {
            InitializeComponent();
            Lib.MenadzerJezykow.Instance.ApplyForForm(this);
            wymiar = (Wymiar)_wymiar.Clone();
            Binduj();
        }
        void Binduj()
        {
            // Items are rebuilt here, replacing the designer's list; their order must follow
            // TypWartosci, because the selected index is the enum value minus one.
            cbTypWartosci.Items.Clear();
            cbTypWartosci.Items.Add(Lib.MenadzerJezykow.Instance.GetMsg(this, "LiczbaZmiennoprzecinkowa"));
            cbTypWartosci.Items.Add(Lib.MenadzerJezykow.Instance.GetMsg(this, "LiczbaCalkowita"));
            cbTypWartosci.Items.Add(Lib.MenadzerJezykow.Instance.GetMsg(this, "Moneta"));
            cbTypWartosci.Items.Add(Lib.MenadzerJezykow.Instance.GetMsg(this, "Tekst"));
            cbTypWartosci.Items.Add(Lib.MenadzerJezykow.Instance.GetMsg(this, "Data"));
            tbNazwaWymiaru.Text=wymiar.Nazwa;
            tbOpisWymiaru.Text = wymiar.OpisUzytkownika;
            // For example, TypWartosci 1 gives index 0, the first item, while a value of 0 or
            // above 5 leaves no selection (-1).
            int idx = (int)wymiar.AtrybutWymiaru.TypWartosci-1;
            cbTypWartosci.SelectedIndex = (idx>=0 && idx <= cbTypWartosci.Items.Count-1?idx:-1);
            cbZdefiniowanaListaWartosci.Checked = wymiar.AtrybutWymiaru.OgraniczWartosciDoZdefiniowanejListy;
            cbWiecejPol.Checked = wymiar.AtrybutWymiaru.WidocznyJakoWiecejPolWKostce;
        }
        /// <summary>
        /// Runs on every read of Wymiar, so each read reapplies the current control values.
        /// </summary>
        void BindujSpowrotem()
        {
            wymiar.Nazwa = wymiar.AtrybutWymiaru.Nazwa = tbNazwaWymiaru.Text;
            // The SQL name is derived from the typed name and mirrored into AtrybutWymiaru below.
            wymiar.NazwaSQL = Model.KonwertujNaNazweSQL(tbNazwaWymiaru.Text);
            wymiar.OpisUzytkownika = tbOpisWymiaru.Text;
            wymiar.AtrybutWymiaru.Nazwa = wymiar.Nazwa;
            wymiar.AtrybutWymiaru.NazwaSQL = wymiar.NazwaSQL;
            // With no selection, SelectedIndex -1 stores TypWartosci 0.
            wymiar.AtrybutWymiaru.TypWartosci = (TypWartosci)(cbTypWartosci.SelectedIndex + 1);
            wymiar.AtrybutWymiaru.OgraniczWartosciDoZdefiniowanejListy = cbZdefiniowanaListaWartosci.Checked;
            wymiar.AtrybutWymiaru.WidocznyJakoWiecejPolWKostce = cbWiecejPol.Checked;
        }

        private void bDodaj_Click(object sender, EventArgs e)
        {
            // An invalid name returns without closing, leaving the dialog open for correction.
            if (!Model.CzyNazwaOLAPPoprawna(tbNazwaWymiaru.Text)) return;
            DialogResult = DialogResult.OK;
            Close();
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EdytujWymiar));
            this.tbOpisWymiaru = new System.Windows.Forms.TextBox();
            this.lOpisWymiaru = new System.Windows.Forms.Label();
            this.lTypWartosci = new System.Windows.Forms.Label();
            this.cbTypWartosci = new System.Windows.Forms.ComboBox();
            this.lNazwaWymiaru = new System.Windows.Forms.Label();
            this.tbNazwaWymiaru = new System.Windows.Forms.TextBox();
            this.bDodaj = new System.Windows.Forms.Button();
            this.bAnuluj = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cbZdefiniowanaListaWartosci = new System.Windows.Forms.CheckBox();
            this.cbWiecejPol = new System.Windows.Forms.CheckBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbOpisWymiaru
            // 
            this.tbOpisWymiaru.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbOpisWymiaru.Location = new System.Drawing.Point(17, 73);
            this.tbOpisWymiaru.Multiline = true;
            this.tbOpisWymiaru.Name = "tbOpisWymiaru";
            this.tbOpisWymiaru.Size = new System.Drawing.Size(411, 221);
            this.tbOpisWymiaru.TabIndex = 1;
            // 
            // lOpisWymiaru
            // 
            this.lOpisWymiaru.AutoSize = true;
            this.lOpisWymiaru.BackColor = System.Drawing.Color.Transparent;
            this.lOpisWymiaru.Location = new System.Drawing.Point(14, 56);
            this.lOpisWymiaru.Name = "lOpisWymiaru";
            this.lOpisWymiaru.Size = new System.Drawing.Size(72, 13);
            this.lOpisWymiaru.TabIndex = 26;
            this.lOpisWymiaru.Text = "Opis wymiaru:";
            // 
            // lTypWartosci
            // 
            this.lTypWartosci.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lTypWartosci.AutoSize = true;
            this.lTypWartosci.BackColor = System.Drawing.Color.Transparent;
            this.lTypWartosci.Location = new System.Drawing.Point(14, 298);
            this.lTypWartosci.Name = "lTypWartosci";
            this.lTypWartosci.Size = new System.Drawing.Size(70, 13);
            this.lTypWartosci.TabIndex = 25;
            this.lTypWartosci.Text = "Typ wartości:";
            // 
            // cbTypWartosci
            // 
            this.cbTypWartosci.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbTypWartosci.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTypWartosci.FormattingEnabled = true;
            this.cbTypWartosci.Items.AddRange(new object[] {
            "Liczba zmiennoprzecinkowa",
            "Liczba całkowita",
            "Moneta",
            "Tekst",
            "Data"});
            this.cbTypWartosci.Location = new System.Drawing.Point(17, 315);
            this.cbTypWartosci.Name = "cbTypWartosci";
            this.cbTypWartosci.Size = new System.Drawing.Size(411, 21);
            this.cbTypWartosci.TabIndex = 2;
            // 
            // lNazwaWymiaru
            // 
            this.lNazwaWymiaru.AutoSize = true;
            this.lNazwaWymiaru.BackColor = System.Drawing.Color.Transparent;
            this.lNazwaWymiaru.Location = new System.Drawing.Point(14, 15);
            this.lNazwaWymiaru.Name = "lNazwaWymiaru";
            this.lNazwaWymiaru.Size = new System.Drawing.Size(84, 13);
            this.lNazwaWymiaru.TabIndex = 23;
            this.lNazwaWymiaru.Text = "Nazwa wymiaru:";
            // 
            // tbNazwaWymiaru
            // 
            this.tbNazwaWymiaru.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbNazwaWymiaru.Location = new System.Drawing.Point(17, 32);
            this.tbNazwaWymiaru.Name = "tbNazwaWymiaru";
            this.tbNazwaWymiaru.Size = new System.Drawing.Size(411, 20);
            this.tbNazwaWymiaru.TabIndex = 0;
            // 
            // bDodaj
            // 
            this.bDodaj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bDodaj.BackgroundImage = global::MireMex.Properties.Resources.accept;
            this.bDodaj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bDodaj.Location = new System.Drawing.Point(222, 12);
            this.bDodaj.Name = "bDodaj";
            this.bDodaj.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bDodaj.Size = new System.Drawing.Size(100, 26);
            this.bDodaj.TabIndex = 1;
            this.bDodaj.Text = "Zapisz";
            this.bDodaj.UseVisualStyleBackColor = true;
            this.bDodaj.Click += new System.EventHandler(this.bDodaj_Click);
            // 
            // bAnuluj
            // 
            this.bAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
            this.bAnuluj.BackgroundImage = global::MireMex.Properties.Resources.cancel;
            this.bAnuluj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bAnuluj.Location = new System.Drawing.Point(328, 12);
            this.bAnuluj.Name = "bAnuluj";
            this.bAnuluj.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bAnuluj.Size = new System.Drawing.Size(100, 26);
            this.bAnuluj.TabIndex = 0;
            this.bAnuluj.Text = "Anuluj";
            this.bAnuluj.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.bAnuluj);
            this.panel1.Controls.Add(this.bDodaj);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 388);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(440, 50);
            this.panel1.TabIndex = 5;
            // 
            // cbZdefiniowanaListaWartosci
            // 
            this.cbZdefiniowanaListaWartosci.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbZdefiniowanaListaWartosci.AutoSize = true;
            this.cbZdefiniowanaListaWartosci.Location = new System.Drawing.Point(17, 342);
            this.cbZdefiniowanaListaWartosci.Name = "cbZdefiniowanaListaWartosci";
            this.cbZdefiniowanaListaWartosci.Size = new System.Drawing.Size(252, 17);
            this.cbZdefiniowanaListaWartosci.TabIndex = 4;
            this.cbZdefiniowanaListaWartosci.Text = "Wymiar ma posiadać zdefiniowaną listę wartości";
            this.cbZdefiniowanaListaWartosci.UseVisualStyleBackColor = true;
            // 
            // cbWiecejPol
            // 
            this.cbWiecejPol.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbWiecejPol.AutoSize = true;
            this.cbWiecejPol.Location = new System.Drawing.Point(17, 365);
            this.cbWiecejPol.Name = "cbWiecejPol";
            this.cbWiecejPol.Size = new System.Drawing.Size(256, 17);
            this.cbWiecejPol.TabIndex = 27;
            this.cbWiecejPol.Text = "Pokaż atrybuty jako \"więcej pól\" w kostce OLAP";
            this.cbWiecejPol.UseVisualStyleBackColor = true;
            // 
            // EdytujWymiar
            // 
            this.AcceptButton = this.bDodaj;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.CancelButton = this.bAnuluj;
            this.ClientSize = new System.Drawing.Size(440, 438);
            this.Controls.Add(this.cbWiecejPol);
            this.Controls.Add(this.cbZdefiniowanaListaWartosci);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.tbOpisWymiaru);
            this.Controls.Add(this.lOpisWymiaru);
            this.Controls.Add(this.lTypWartosci);
            this.Controls.Add(this.cbTypWartosci);
            this.Controls.Add(this.lNazwaWymiaru);
            this.Controls.Add(this.tbNazwaWymiaru);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "EdytujWymiar";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edytuj wymiar";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion





    }
}
