/*
 * Dialog that lets the user create a new measure or edit a copy of an existing one. Binduj pushes
 * the working Measure into the controls, and BindujSpowrotem pulls the controls back into it. The
 * Miara getter runs BindujSpowrotem on every read, so a read reflects the controls at that moment.
 * The accept button is enabled only by UstalAktywnoscKontrolek, and it closes the dialog only once
 * bDodajMiare_Click has passed its name checks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MireMex.Model.Struktura;
using MireMex.Model.Struktura.Miary;
using MireMex.Model;
using Lib;


namespace MireMex.Model.Struktura.Miary
{
    public partial class DodajEdytujMiare : Form
    {
        /// <summary>
        /// The measure being edited, or null when adding; it is passed to the uniqueness check
        /// together with the new SQL name.
        /// </summary>
        private Measure edytowanaMiara;
        //Właściwości
        public Measure Miara
        {
            get
            {
                BindujSpowrotem();
                return miara;
            }
            set
            {
                miara = value;
                Binduj();
            }
        }
        private Measure miara;

        //Kontrolki
        private TextBox tbNazwaMiary;
        private Label lOpisMiary;
        private Label lNazwaMiary;
        private ComboBox cbTypMiary;
        private Button bDodajMiare;
        private Button bAnuluj;
        private Label lTypMiary;
        private TextBox tbOpisMiary;
        private Panel panel1;
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private ComboBox cbTypAgregacji;


        public DodajEdytujMiare( Model _model )
        {
            InitializeComponent();
            MenadzerJezykow.Instance.ApplyForForm( this );

            // A new measure starts with these defaults. Binduj then shows them, and the
            // still-empty name keeps the accept button disabled.
            miara = new Measure( _model, TypWartosci.twMoneta, TypAgregacjiMiary.Sum, "", "", false, false, "", true );
            Binduj();
        }

        public DodajEdytujMiare( Measure _miara )
        {
            InitializeComponent();
            MenadzerJezykow.Instance.ApplyForForm( this );

            edytowanaMiara = _miara;
            // The form works on a clone, so edits made in the controls change the copy, not
            // _miara.
            miara = (Measure)_miara.Clone();
            Binduj();
        }

        private void Binduj()
        {
            // The designer's fixed item texts are replaced by localized ones; their order must
            // match the enum values used in the index arithmetic below.
            cbTypMiary.Items.Clear();
            cbTypMiary.Items.Add( MenadzerJezykow.Instance.GetMsg( this, "LiczbaZmiennoprzecinkowa" ) );
            cbTypMiary.Items.Add( MenadzerJezykow.Instance.GetMsg( this, "LiczbaCalkowita" ) );
            cbTypMiary.Items.Add( MenadzerJezykow.Instance.GetMsg( this, "Moneta" ) );

            cbTypAgregacji.Items.Clear();
            cbTypAgregacji.Items.Add( MenadzerJezykow.Instance.GetMsg( this, "suma" ) );
            cbTypAgregacji.Items.Add( MenadzerJezykow.Instance.GetMsg( this, "licznik" ) );
            cbTypAgregacji.Items.Add( MenadzerJezykow.Instance.GetMsg( this, "minimum" ) );
            cbTypAgregacji.Items.Add( MenadzerJezykow.Instance.GetMsg( this, "maksimum" ) );

            tbNazwaMiary.Text = miara.Nazwa;
            tbOpisMiary.Text = miara.OpisUzytkownika;

            // Enum values are one-based against zero-based list positions, so a value of 1 selects
            // the first item. A value outside the list leaves the type unselected, which disables
            // the accept button.
            int indeksTypaMiary = ( (int)miara.TypWartosci ) - 1;
            this.cbTypMiary.SelectedIndex = ( ( indeksTypaMiary >= 0 ) && ( indeksTypaMiary <= (cbTypMiary.Items.Count - 1) ) ) ? indeksTypaMiary : -1;

            int indeksTypaAgregacji = ( (int)miara.TypAgregacji ) - 1;
            // Unlike the value type, an out-of-range aggregation falls back to the first item
            // instead of no selection.
            this.cbTypAgregacji.SelectedIndex = ( ( indeksTypaAgregacji >= 0 ) && ( indeksTypaAgregacji <= ( cbTypAgregacji.Items.Count - 1 ) ) ) ? indeksTypaAgregacji : 0;
        }

        private void BindujSpowrotem()
        {
            miara.Nazwa = tbNazwaMiary.Text;
            miara.NazwaSQL = Model.KonwertujNaNazweSQL( tbNazwaMiary.Text );
            miara.OpisUzytkownika = tbOpisMiary.Text;
            // Reverses the mapping: position 0 is stored as enum value 1, and an empty selection
            // (-1) becomes 0.
            miara.TypWartosci = (TypWartosci)( cbTypMiary.SelectedIndex + 1 );
            miara.TypAgregacji = (TypAgregacjiMiary)( cbTypAgregacji.SelectedIndex + 1 );
        }

        private void UstalAktywnoscKontrolek( object sender, EventArgs e )
        {
            // Wired to the name box's TextChanged and the type list's SelectedIndexChanged. The
            // button needs a non-blank name and a chosen value type.
            bDodajMiare.Enabled = tbNazwaMiary.Text.Trim() != "" && cbTypMiary.SelectedIndex != -1;
        }

        private void bDodajMiare_Click( object sender, EventArgs e )
        {
            string nazwaSQL = Model.KonwertujNaNazweSQL( tbNazwaMiary.Text );

            // Checks run in this order and stop at the first failure; this first one returns
            // without showing a message here.
            if( !Model.CzyNazwaOLAPPoprawna( tbNazwaMiary.Text ) )
            {
                return;
            }

            if( !Model.CzyNazwaSQLPoprawna( Model.KonwertujNaNazweSQL(tbNazwaMiary.Text) ) )
            {
                Komunikaty.ShowError( MenadzerJezykow.Instance.GetMsg( this, "NazwaMiarySQLNiepoprawna" ), null );
            }
            else if( nazwaSQL.Length == 0 )
            {
                Komunikaty.ShowError( MenadzerJezykow.Instance.GetMsg( this, "NazwaMiaryMusiZaczynacSieOdLitery" ), null );
            }
            else if( !miara.Model.CzyNazwaSQLMiaryUnikalna( edytowanaMiara, nazwaSQL ) )
            {
                Komunikaty.ShowError( MenadzerJezykow.Instance.GetMsg( this, "NazwaMiaryNieUnikalna" ), null );
            }
            else
            {
                // Setting DialogResult closes a modally shown form; on any failed check the dialog
                // stays open for correction.
                DialogResult = DialogResult.OK;
            }
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MireMex.Model.Struktura.Miary.DodajEdytujMiare));
            this.tbNazwaMiary = new System.Windows.Forms.TextBox();
            this.lOpisMiary = new System.Windows.Forms.Label();
            this.lNazwaMiary = new System.Windows.Forms.Label();
            this.cbTypMiary = new System.Windows.Forms.ComboBox();
            this.bDodajMiare = new System.Windows.Forms.Button();
            this.bAnuluj = new System.Windows.Forms.Button();
            this.lTypMiary = new System.Windows.Forms.Label();
            this.tbOpisMiary = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.cbTypAgregacji = new System.Windows.Forms.ComboBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbNazwaMiary
            // 
            this.tbNazwaMiary.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbNazwaMiary.Location = new System.Drawing.Point(15, 31);
            this.tbNazwaMiary.Name = "tbNazwaMiary";
            this.tbNazwaMiary.Size = new System.Drawing.Size(363, 20);
            this.tbNazwaMiary.TabIndex = 0;
            this.tbNazwaMiary.TextChanged += new System.EventHandler(this.UstalAktywnoscKontrolek);
            // 
            // lOpisMiary
            // 
            this.lOpisMiary.AutoSize = true;
            this.lOpisMiary.BackColor = System.Drawing.Color.Transparent;
            this.lOpisMiary.Location = new System.Drawing.Point(12, 55);
            this.lOpisMiary.Name = "lOpisMiary";
            this.lOpisMiary.Size = new System.Drawing.Size(58, 13);
            this.lOpisMiary.TabIndex = 6;
            this.lOpisMiary.Text = "Opis miary:";
            // 
            // lNazwaMiary
            // 
            this.lNazwaMiary.AutoSize = true;
            this.lNazwaMiary.BackColor = System.Drawing.Color.Transparent;
            this.lNazwaMiary.Location = new System.Drawing.Point(12, 14);
            this.lNazwaMiary.Name = "lNazwaMiary";
            this.lNazwaMiary.Size = new System.Drawing.Size(70, 13);
            this.lNazwaMiary.TabIndex = 7;
            this.lNazwaMiary.Text = "Nazwa miary:";
            // 
            // cbTypMiary
            // 
            this.cbTypMiary.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbTypMiary.AutoCompleteCustomSource.AddRange(new string[] {
            "Liczba całkowita"});
            this.cbTypMiary.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTypMiary.FormattingEnabled = true;
            this.cbTypMiary.Items.AddRange(new object[] {
            "Liczba zmiennoprzecinkowa",
            "Liczba całkowita",
            "Moneta"});
            this.cbTypMiary.Location = new System.Drawing.Point(15, 281);
            this.cbTypMiary.Name = "cbTypMiary";
            this.cbTypMiary.Size = new System.Drawing.Size(363, 21);
            this.cbTypMiary.TabIndex = 2;
            this.cbTypMiary.SelectedIndexChanged += new System.EventHandler(this.UstalAktywnoscKontrolek);
            // 
            // bDodajMiare
            // 
            this.bDodajMiare.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bDodajMiare.BackgroundImage = global::MireMex.Properties.Resources.accept;
            this.bDodajMiare.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bDodajMiare.Enabled = false;
            this.bDodajMiare.Location = new System.Drawing.Point(172, 12);
            this.bDodajMiare.Name = "bDodajMiare";
            this.bDodajMiare.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bDodajMiare.Size = new System.Drawing.Size(100, 26);
            this.bDodajMiare.TabIndex = 1;
            this.bDodajMiare.Text = "Dodaj";
            this.bDodajMiare.UseVisualStyleBackColor = true;
            this.bDodajMiare.Click += new System.EventHandler(this.bDodajMiare_Click);
            // 
            // bAnuluj
            // 
            this.bAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bAnuluj.BackgroundImage = global::MireMex.Properties.Resources.cancel;
            this.bAnuluj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bAnuluj.Location = new System.Drawing.Point(278, 12);
            this.bAnuluj.Name = "bAnuluj";
            this.bAnuluj.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bAnuluj.Size = new System.Drawing.Size(100, 26);
            this.bAnuluj.TabIndex = 0;
            this.bAnuluj.Text = "Anuluj";
            this.bAnuluj.UseVisualStyleBackColor = true;
            // 
            // lTypMiary
            // 
            this.lTypMiary.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lTypMiary.AutoSize = true;
            this.lTypMiary.BackColor = System.Drawing.Color.Transparent;
            this.lTypMiary.Location = new System.Drawing.Point(12, 264);
            this.lTypMiary.Name = "lTypMiary";
            this.lTypMiary.Size = new System.Drawing.Size(55, 13);
            this.lTypMiary.TabIndex = 20;
            this.lTypMiary.Text = "Typ miary:";
            // 
            // tbOpisMiary
            // 
            this.tbOpisMiary.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbOpisMiary.Location = new System.Drawing.Point(15, 72);
            this.tbOpisMiary.Multiline = true;
            this.tbOpisMiary.Name = "tbOpisMiary";
            this.tbOpisMiary.Size = new System.Drawing.Size(363, 188);
            this.tbOpisMiary.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.bAnuluj);
            this.panel1.Controls.Add(this.bDodajMiare);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 357);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(390, 50);
            this.panel1.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(12, 306);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(74, 13);
            this.label1.TabIndex = 22;
            this.label1.Text = "Typ agregacji:";
            // 
            // cbTypAgregacji
            // 
            this.cbTypAgregacji.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbTypAgregacji.AutoCompleteCustomSource.AddRange(new string[] {
            "Liczba całkowita"});
            this.cbTypAgregacji.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTypAgregacji.FormattingEnabled = true;
            this.cbTypAgregacji.Items.AddRange(new object[] {
            "suma",
            "licznik",
            "minimum",
            "maksimum"});
            this.cbTypAgregacji.Location = new System.Drawing.Point(15, 323);
            this.cbTypAgregacji.Name = "cbTypAgregacji";
            this.cbTypAgregacji.Size = new System.Drawing.Size(363, 21);
            this.cbTypAgregacji.TabIndex = 21;
            // 
            // DodajEdytujMiare
            // 
            this.AcceptButton = this.bDodajMiare;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.CancelButton = this.bAnuluj;
            this.ClientSize = new System.Drawing.Size(390, 407);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbTypAgregacji);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lTypMiary);
            this.Controls.Add(this.tbOpisMiary);
            this.Controls.Add(this.cbTypMiary);
            this.Controls.Add(this.lNazwaMiary);
            this.Controls.Add(this.lOpisMiary);
            this.Controls.Add(this.tbNazwaMiary);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "DodajEdytujMiare";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Dodaj miarę";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
