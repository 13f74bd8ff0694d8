/*
 * Dialog for adding a group or editing an existing GrupaNode, with a name box and a three-item
 * combo box of access modes. Both constructors fill the combo box in the same order, and the
 * TypGrupy property and the edit constructor's switch rely on that order. The accept button starts
 * disabled, and the TextChanged handler enables it only while the trimmed name is non-empty. On
 * accept, subscribers to CzyMoznaDodacGrupe can keep the dialog open, and afterwards the caller
 * reads Nazwa and TypGrupy.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MireMex.Model.Struktura.Uprawnienia
{
    /// <summary>
    /// Okno dialogowe dodania/edycji grupy
    /// </summary>
    public class DodajEdytujGrupe : Form
    {
        /// <summary>
        /// This is the backing field of the CzyMoznaDodacGrupe event. It is null when nothing is
        /// subscribed, and bDodaj_Click treats null as permission to close.
        /// </summary>
        private CzyMoznaDodacGrupeDelegate czyMoznaDodacGrupe;
        /// <summary>
        /// The group being edited stays null in add mode and is passed as is to the event handlers.
        /// </summary>
        private GrupaNode grupa;        
        private Panel panel1;
        private Button bAnuluj;
        private Button bDodaj;
        private TextBox tbNazwa;
        private Label lAdresSerweraOLAP;
        private Label lTrybDostepu;
        private ComboBox cbGrupa;

        /// <summary>
        /// Zdarzenie występujące przy próbie dodania grupy do spolisty
        /// </summary>
        public event CzyMoznaDodacGrupeDelegate CzyMoznaDodacGrupe
        {
            add { czyMoznaDodacGrupe += value; }
            remove { czyMoznaDodacGrupe -= value; }
        }
        
        /// <summary>
        /// Nazwa grupy
        /// </summary>
        public string Nazwa
        {
            get { return tbNazwa.Text; }
        }

        /// <summary>
        /// Typ grupy
        /// </summary>
        public TypGrupy TypGrupy
        {
            get
            {
                // Indexes 0, 1 and 2 follow the order in which the constructors add the items, and
                // -1 (no selection) falls to the default Normalny.
                switch (cbGrupa.SelectedIndex)
                {
                    case 0: return TypGrupy.BrakDostepu;
                    case 1: return TypGrupy.Normalny;
                    case 2: return TypGrupy.Architekt;
                    default: return TypGrupy.Normalny;
                }
            }
        }

        private IContainer components = null;

        /// <summary>
        /// Konstruktor okna dialogowego do dodawania grupy
        /// </summary>
        public DodajEdytujGrupe()
        {
            InitializeComponent();
            Lib.MenadzerJezykow.Instance.ApplyForForm(this);

            cbGrupa.Items.Add(Lib.MenadzerJezykow.Instance.GetMsg(this, "Item_1"));
            cbGrupa.Items.Add(Lib.MenadzerJezykow.Instance.GetMsg(this, "Item_2"));
            cbGrupa.Items.Add(Lib.MenadzerJezykow.Instance.GetMsg(this, "Item_3"));

            // Add mode starts at index 1, which TypGrupy maps to Normalny.
            cbGrupa.SelectedIndex = 1;
            tbNazwa.Text = "";
            tbNazwa.Focus();
        }

        /// <summary>
        /// Konstruktory okna dialogowego do edycji właściwości grupy
        /// </summary>
        /// <param name="gn"></param>
        public DodajEdytujGrupe(GrupaNode gn)
        {
            InitializeComponent();
            Lib.MenadzerJezykow.Instance.ApplyForForm(this);

            cbGrupa.Items.Add(Lib.MenadzerJezykow.Instance.GetMsg(this, "Item_1"));
            cbGrupa.Items.Add(Lib.MenadzerJezykow.Instance.GetMsg(this, "Item_2"));
            cbGrupa.Items.Add(Lib.MenadzerJezykow.Instance.GetMsg(this, "Item_3"));
            
            grupa = gn;
            // A TypGrupy value outside these three cases leaves SelectedIndex at -1, and the
            // TypGrupy property then reports Normalny.
            switch (gn.TypGrupy)
            {
                case TypGrupy.BrakDostepu:
                    cbGrupa.SelectedIndex = 0;
                    break;
                case TypGrupy.Normalny:
                    cbGrupa.SelectedIndex = 1;
                    break;
                case TypGrupy.Architekt:
                    cbGrupa.SelectedIndex = 2;
                    break;
            }
            // Assigning a non-empty name raises TextChanged, and its handler enables the accept
            // button that the designer left disabled.
            tbNazwa.Text = gn.Nazwa;
            tbNazwa.Focus();
            Text = Lib.MenadzerJezykow.Instance.GetMsg(this, "EdytujGrupe");
            bDodaj.Text = Lib.MenadzerJezykow.Instance.GetMsg(this, "Zapisz");
        }

        /// <summary>
        /// Sprawdza czy nazwa nie dublowuje nazwy już istniejącej.
        /// Jak nie, to zamyka okno 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bDodaj_Click(object sender, EventArgs e)
        {
            // With several subscribers, the delegate call returns only the last handler's result,
            // and if that result is false the dialog stays open.
            if (czyMoznaDodacGrupe == null || czyMoznaDodacGrupe(this, grupa))
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void UstalAktywnoscKontrolek(object sender, EventArgs e)
        {
            bDodaj.Enabled = tbNazwa.Text.Trim() != "";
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
            this.panel1 = new Panel();
            this.bAnuluj = new Button();
            this.bDodaj = new Button();
            this.tbNazwa = new TextBox();
            this.lAdresSerweraOLAP = new Label();
            this.lTrybDostepu = new Label();
            this.cbGrupa = new ComboBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = SystemColors.Control;
            this.panel1.Controls.Add(this.bAnuluj);
            this.panel1.Controls.Add(this.bDodaj);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 110);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(421, 50);
            this.panel1.TabIndex = 10;
            // 
            // bAnuluj
            // 
            this.bAnuluj.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.bAnuluj.BackgroundImage = MireMex.Properties.Resources.cancel;
            this.bAnuluj.BackgroundImageLayout = ImageLayout.None;
            this.bAnuluj.DialogResult = DialogResult.Cancel;
            this.bAnuluj.Location = new Point(309, 12);
            this.bAnuluj.Name = "bAnuluj";
            this.bAnuluj.Padding = new Padding(8, 0, 0, 0);
            this.bAnuluj.Size = new Size(100, 26);
            this.bAnuluj.TabIndex = 0;
            this.bAnuluj.Text = "Anuluj";
            this.bAnuluj.UseVisualStyleBackColor = true;
            // 
            // bDodaj
            // 
            this.bDodaj.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.bDodaj.BackgroundImage = MireMex.Properties.Resources.accept;
            this.bDodaj.BackgroundImageLayout = ImageLayout.None;
            this.bDodaj.Enabled = false;
            this.bDodaj.Location = new Point(203, 12);
            this.bDodaj.Name = "bDodaj";
            this.bDodaj.Padding = new Padding(8, 0, 0, 0);
            this.bDodaj.Size = new Size(100, 26);
            this.bDodaj.TabIndex = 1;
            this.bDodaj.Text = "Dodaj";
            this.bDodaj.UseVisualStyleBackColor = true;
            this.bDodaj.Click += new EventHandler(this.bDodaj_Click);
            // 
            // tbNazwa
            // 
            this.tbNazwa.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbNazwa.Location = new Point(15, 73);
            this.tbNazwa.Name = "tbNazwa";
            this.tbNazwa.Size = new Size(394, 20);
            this.tbNazwa.TabIndex = 24;
            this.tbNazwa.TextChanged += new EventHandler(this.UstalAktywnoscKontrolek);
            // 
            // lAdresSerweraOLAP
            // 
            this.lAdresSerweraOLAP.AutoSize = true;
            this.lAdresSerweraOLAP.BackColor = Color.Transparent;
            this.lAdresSerweraOLAP.Location = new Point(12, 56);
            this.lAdresSerweraOLAP.Name = "lAdresSerweraOLAP";
            this.lAdresSerweraOLAP.Size = new Size(72, 13);
            this.lAdresSerweraOLAP.TabIndex = 25;
            this.lAdresSerweraOLAP.Text = "Nazwa grupy:";
            // 
            // lTrybDostepu
            // 
            this.lTrybDostepu.AutoSize = true;
            this.lTrybDostepu.BackColor = Color.Transparent;
            this.lTrybDostepu.Location = new Point(12, 14);
            this.lTrybDostepu.Name = "lTrybDostepu";
            this.lTrybDostepu.Size = new Size(72, 13);
            this.lTrybDostepu.TabIndex = 66;
            this.lTrybDostepu.Text = "Tryb dostępu:";
            // 
            // cbGrupa
            // 
            this.cbGrupa.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cbGrupa.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbGrupa.FormattingEnabled = true;
            this.cbGrupa.Location = new Point(15, 31);
            this.cbGrupa.Name = "cbGrupa";
            this.cbGrupa.Size = new Size(394, 21);
            this.cbGrupa.TabIndex = 65;
            // 
            // DodajEdytujGrupe
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Window;
            this.ClientSize = new Size(421, 160);
            this.Controls.Add(this.lTrybDostepu);
            this.Controls.Add(this.cbGrupa);
            this.Controls.Add(this.tbNazwa);
            this.Controls.Add(this.lAdresSerweraOLAP);
            this.Controls.Add(this.panel1);
            this.Name = "DodajEdytujGrupe";
            this.Text = "Dodaj grupę";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Handlers get the dialog and the edited group (null when adding) and return true to let
        /// the dialog close with OK.
        /// </summary>
        public delegate bool CzyMoznaDodacGrupeDelegate(DodajEdytujGrupe form, GrupaNode grupa);
    }
}
