/*
 * Dialog for entering a name and a description for a ModelBiznesowyObiekt, either a new one built
 * from a Model or a copy of an existing one. Binduj copies the object's Wartosc and
 * OpisUzytkownika into the two text boxes, and BindujSpowrotem copies the text back. The
 * ModelBiznesowyObiekt property runs one or the other on each access. The accept button closes the
 * dialog with OK only when the name has none of the forbidden characters, and the cancel button
 * closes it with Cancel through its DialogResult.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MireMex.Model.Struktura.ModelBiznesowy
{
    /// <summary>
    /// Okno dialogowe do dodawania/edycji obiektu modelu biznesowego
    /// </summary>
    public class DodajEdytujModelBiznesowyObiekt : Form
    {
        private ModelBiznesowyObiekt modelBiznesowyObiekt;
        private Label lNazwaObiektu;
        private Label lOpisObiektu;
        private TextBox tbNazwaObiektu;
        private TextBox tbOpisObiektu;
        private Button bAnuluj;
        private Button bDodaj;
        private Panel panel1;

        /// <summary>
        /// Reading copies the current text box contents into the object first, on every read and
        /// whatever result the dialog closed with. Setting replaces the edited object and refreshes
        /// both text boxes from it.
        /// </summary>
        public ModelBiznesowyObiekt ModelBiznesowyObiekt
        {
            get 
            {
                BindujSpowrotem();
                return modelBiznesowyObiekt;
            }
            set 
            {
                modelBiznesowyObiekt = value;
                Binduj();
            }
        }

        private IContainer components = null;
        
        /// <summary>
        /// Konstruktor tworzący okno dialogowe 
        /// </summary>
        /// <param name="_model"></param>
        public DodajEdytujModelBiznesowyObiekt(Model _model)
        {
            InitializeComponent();
            Lib.MenadzerJezykow.Instance.ApplyForForm(this);
            // The new object starts with an empty name, an empty description and an empty list of
            // child objects, so both text boxes open blank.
            modelBiznesowyObiekt = new ModelBiznesowyObiekt(_model, "", "");
            modelBiznesowyObiekt.ObiektyPodrzedne = new List<ModelBiznesowyObiekt>();
            Binduj();
        }

        /// <summary>
        /// Konstruktor tworzący okno dialogowe do edycji wartości pola modelu biznesowego
        /// </summary>
        /// <param name="_modelBiznesowyObiekt"></param>
        public DodajEdytujModelBiznesowyObiekt(ModelBiznesowyObiekt _modelBiznesowyObiekt)
        {
            InitializeComponent();
            Lib.MenadzerJezykow.Instance.ApplyForForm(this);
            // Edits are written to the object returned by Clone, and BindujSpowrotem never assigns
            // to the passed object itself.
            modelBiznesowyObiekt = (ModelBiznesowyObiekt)_modelBiznesowyObiekt.Clone();
            Binduj();
        }

        /// <summary>
        /// Wypełnia formatkę
        /// </summary>
        private void Binduj()
        {
            tbNazwaObiektu.Text = modelBiznesowyObiekt.Wartosc;
            tbOpisObiektu.Text = modelBiznesowyObiekt.OpisUzytkownika;
        }

        /// <summary>
        /// Wypełnia wartości wprowadzonymi w formatce
        /// </summary>
        private void BindujSpowrotem()
        {
            modelBiznesowyObiekt.Wartosc = tbNazwaObiektu.Text;
            modelBiznesowyObiekt.OpisUzytkownika = tbOpisObiektu.Text;
        }

        private void bDodaj_Click(object sender, EventArgs e)
        {
            // For example, the name "a[1]" gives IndexOfAny 1, which is above -1, so it is
            // rejected, while "a1" gives -1 and is accepted.
            char[] znakiZabronione = { '[', ']', '~' };
            if (tbNazwaObiektu.Text.IndexOfAny(znakiZabronione) > -1)
            {
                Lib.Komunikaty.ShowError(Lib.MenadzerJezykow.Instance.GetMsg(this, "WNazwieObiektuModeluBiznesowegoNieprawidloweZnaki"), null);
                // A rejected name keeps the dialog open after the message, so the name can be
                // corrected.
                DialogResult = DialogResult.None;
            }
            else
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DodajEdytujModelBiznesowyObiekt));
            this.lNazwaObiektu = new Label();
            this.lOpisObiektu = new Label();
            this.tbNazwaObiektu = new TextBox();
            this.tbOpisObiektu = new TextBox();
            this.bAnuluj = new Button();
            this.bDodaj = new Button();
            this.panel1 = new Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lNazwaObiektu
            // 
            this.lNazwaObiektu.AutoSize = true;
            this.lNazwaObiektu.BackColor = Color.Transparent;
            this.lNazwaObiektu.Location = new Point(12, 9);
            this.lNazwaObiektu.Name = "lNazwaObiektu";
            this.lNazwaObiektu.Size = new Size(81, 13);
            this.lNazwaObiektu.TabIndex = 0;
            this.lNazwaObiektu.Text = "Nazwa obiektu:";
            // 
            // lOpisObiektu
            // 
            this.lOpisObiektu.AutoSize = true;
            this.lOpisObiektu.BackColor = Color.Transparent;
            this.lOpisObiektu.Location = new Point(12, 50);
            this.lOpisObiektu.Name = "lOpisObiektu";
            this.lOpisObiektu.Size = new Size(69, 13);
            this.lOpisObiektu.TabIndex = 1;
            this.lOpisObiektu.Text = "Opis obiektu:";
            // 
            // tbNazwaObiektu
            // 
            this.tbNazwaObiektu.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbNazwaObiektu.Location = new Point(12, 26);
            this.tbNazwaObiektu.Name = "tbNazwaObiektu";
            this.tbNazwaObiektu.Size = new Size(347, 20);
            this.tbNazwaObiektu.TabIndex = 0;
            // 
            // tbOpisObiektu
            // 
            this.tbOpisObiektu.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tbOpisObiektu.Location = new Point(12, 67);
            this.tbOpisObiektu.Multiline = true;
            this.tbOpisObiektu.Name = "tbOpisObiektu";
            this.tbOpisObiektu.Size = new Size(347, 144);
            this.tbOpisObiektu.TabIndex = 1;
            // 
            // bAnuluj
            // 
            this.bAnuluj.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.bAnuluj.BackgroundImage = MireMex.Properties.Resources.cancel;
            this.bAnuluj.BackgroundImageLayout = ImageLayout.None;
            this.bAnuluj.DialogResult = DialogResult.Cancel;
            this.bAnuluj.Location = new Point(259, 12);
            this.bAnuluj.Name = "bAnuluj";
            this.bAnuluj.Padding = new Padding(8, 0, 0, 0);
            this.bAnuluj.Size = new Size(100, 26);
            this.bAnuluj.TabIndex = 2;
            this.bAnuluj.Text = "Anuluj";
            this.bAnuluj.UseVisualStyleBackColor = true;
            // 
            // bDodaj
            // 
            this.bDodaj.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.bDodaj.BackgroundImage = MireMex.Properties.Resources.accept;
            this.bDodaj.BackgroundImageLayout = ImageLayout.None;
            this.bDodaj.Location = new Point(153, 12);
            this.bDodaj.Name = "bDodaj";
            this.bDodaj.Padding = new Padding(8, 0, 0, 0);
            this.bDodaj.Size = new Size(100, 26);
            this.bDodaj.TabIndex = 3;
            this.bDodaj.Text = "Dodaj";
            this.bDodaj.UseVisualStyleBackColor = true;
            this.bDodaj.Click += new EventHandler(this.bDodaj_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = SystemColors.Control;
            this.panel1.Controls.Add(this.bAnuluj);
            this.panel1.Controls.Add(this.bDodaj);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 217);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(371, 50);
            this.panel1.TabIndex = 4;
            // 
            // DodajEdytujModelBiznesowyObiekt
            // 
            this.AcceptButton = this.bDodaj;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Window;
            this.CancelButton = this.bAnuluj;
            this.ClientSize = new Size(371, 267);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.tbOpisObiektu);
            this.Controls.Add(this.tbNazwaObiektu);
            this.Controls.Add(this.lOpisObiektu);
            this.Controls.Add(this.lNazwaObiektu);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.KeyPreview = true;
            this.Name = "DodajEdytujModelBiznesowyObiekt";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Wlasciwosci obiektu modelu biznesowego";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
