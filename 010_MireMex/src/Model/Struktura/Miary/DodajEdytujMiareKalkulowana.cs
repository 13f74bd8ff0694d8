/*
 * A Windows Forms dialog for creating or editing a calculated measure: its name, description and
 * formula boxes are filled from a Measure object and written back to it on demand. The left list
 * shows every measure of the model with an icon, and dragging one onto the formula box inserts a
 * reference to it at the caret. Reading the Miara property first copies the boxes back into the
 * measure, so callers get the user's edits. The Add button is enabled only while the name and
 * formula are non-blank, and it closes the dialog with OK only after the name checks pass.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using MireMex.Model;
using MireMex.Properties;
using Lib;

namespace MireMex.Model.Struktura.Miary
{
    /// <summary>
    /// Formatka do wprowadzania nowej bądź edycji miary kalkulowanej.
    /// </summary>
    public class DodajEdytujMiareKalkulowana : Form
    {
        private Measure edytowanaMiara;     // miara którą edytujemy

        private Label lDostepneMiary;
        private System.Windows.Forms.ListBox lbListaMiar;

        private Panel panel1;

        private Button bAnuluj;
        private Button bDodajMiareKalkulowana;
        private Label lNazwaMiary;
        private TextBox tbNazwaMiary;
        private Label lFormulaWyliczeniowa;
        private TextBox tbFormula;
        private MireMex.Kontrolki.CollapsiblePanel collapsiblePanel1;
        private Panel panel2;
        private TextBox tbOpisMiary;
        private Label lOpisMiary;
        /// <summary>
        /// Working measure bound to the text boxes; the Miara setter and the two-argument
        /// constructor replace it.
        /// </summary>
        private Measure miara;

        /// <summary>
        /// Miara którą będziemy chcieli edytować.
        /// </summary>
        public Measure Miara
        {
            get 
            {
                // The getter changes the measure as a side effect: each read overwrites its name,
                // SQL name, description and formula with the current box contents.
                BindujSpowrotem();
                return miara; 
            }
            set 
            {
                miara = value;
                // Refills the boxes from the newly assigned measure so the dialog and the field
                // stay in step.
                Binduj();
            }
        }

        /// <summary>
        /// Konstruktor formatki do dodawania nowego miary kalkulowanej do wybranego modelu.
        /// </summary>
        /// <param name="_model">Wybrany przez użytkownika model.</param>
        public DodajEdytujMiareKalkulowana(Model _model, Measure _measure) :
            this(_model)
        {
            // This runs after this(_model), so the measure list is already filled and the blank
            // measure built there is replaced.
            miara = _measure;
            Binduj();
        }

        private System.ComponentModel.IContainer components = null;

        #region Konstruktor/inicjalizacja
        /// <summary>
        /// Konstruktor formatki do dodawania nowego miary kalkulowanej do wybranego modelu.
        /// </summary>
        /// <param name="_model">Wybrany przez użytkownika model.</param>
        public DodajEdytujMiareKalkulowana(Model _model)
        {
            InitializeComponent();
            // Called after InitializeComponent so that every control already exists when it runs.
            Lib.MenadzerJezykow.Instance.ApplyForForm(this);

            //utworz lokalna (tymczasowa) kopie miary ktora edytujemy
            miara = new Measure(
                _model,
                TypWartosci.twMoneta,
                TypAgregacjiMiary.Sum,
                "",
                "",
                true,
                false,
                "",
                true);

            //przepisz liste wszystkich miar do lewego panelu zeby mozna bylo je przeciagnac do edytowanej przez nas miary
            lbListaMiar.Items.AddRange(_model.Miary.ToArray());

            // Shows the blank measure's empty name, description and formula; the Add button stays
            // disabled as set in the designer.
            Binduj();
        }
        #endregion

        /// <summary>
        /// Setting Text raises TextChanged when the value differs, which re-runs
        /// UstalAktywnoscKontrolek and updates the Add button.
        /// </summary>
        private void Binduj()
        {
            tbNazwaMiary.Text = miara.Nazwa;
            tbOpisMiary.Text = miara.OpisUzytkownika;
            tbFormula.Text = miara.FormulaWyliczeniowa;
        }

        private void BindujSpowrotem()
        {
            miara.Nazwa = tbNazwaMiary.Text;                                //nazwa miary
            // The SQL name is never edited directly; it is always derived from the display name on
            // write-back.
            miara.NazwaSQL = Model.KonwertujNaNazweSQL(tbNazwaMiary.Text);  //NazwaSQL powinna byc bez "dziwnych" znaków (nie wszystkie znaki są dozwolone w tabelach/kolumnach)
            miara.OpisUzytkownika = tbOpisMiary.Text;                       //opis miary
            miara.FormulaWyliczeniowa = tbFormula.Text;                     //formula miary
        }

        /// <summary>
        /// Dezaktywuj przycisk "Dodaj" w razie niewypełnienia wszystkich wymaganych kontrolek.
        /// </summary>
        private void UstalAktywnoscKontrolek(object sender, EventArgs e)
        {
            // Trim makes whitespace-only input count as empty; the description is optional and has
            // no handler.
            bDodajMiareKalkulowana.Enabled = tbNazwaMiary.Text.Trim() != "" && tbFormula.Text.Trim() != "";
        }

        /// <summary>
        /// Rysowanie listy z miarami (żeby pokazywały ikonki).
        /// </summary>
        private void lbListaMiar_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Draw the background
            e.DrawBackground();

            // Create a new Brush and initialize to a Black colored brush
            // by default.
            Brush myBrush = new SolidBrush(Color.Black);

            // A ListBox can raise DrawItem with Index -1, for example when it is empty; in that
            // case only the background is drawn.
            if (e.Index > -1 && e.Index < lbListaMiar.Items.Count)
            {
                Bitmap bm = null;

                Measure m = (Measure)lbListaMiar.Items[e.Index];
                // Calculated measures share one icon whatever their value type; other measures get
                // an icon chosen by value type.
                if (m.Kalkulowana) bm = Resources.miara_kalkulowana;
                else
                    switch (m.TypWartosci)
                    {
                        case TypWartosci.twLiczbaZmiennoprzecinkowa: bm = Resources.wartosc_zmiennoprzecinkowa; break;
                        case TypWartosci.twMoneta: bm = Resources.wartosc_monetarna; break;
                        case TypWartosci.twLiczba: bm = Resources.wartosc_liczbowa; break;
                        case TypWartosci.twTekst: bm = Resources.wartosc_tekstowa; break;
                    }

                // The 16x16 icon is drawn 1 pixel in from the corner and the text starts at x+18,
                // just right of it; ItemHeight 18 leaves room for the icon.
                e.Graphics.DrawImage(bm, e.Bounds.X + 1, e.Bounds.Y + 1, 16, 16);
                e.Graphics.DrawString(m.Nazwa, lbListaMiar.Font, myBrush, e.Bounds.X + 18, e.Bounds.Y + 3);
            }

            // A new brush is created on every draw call, so it is disposed here each time.
            myBrush.Dispose();
        }

        /// <summary>
        /// Jak będzie się przeciągać miarę z listy dostępnych miar to narzędzie Drag&Drop przeciągnie wskazaną miarę.
        /// </summary>
        private void lbListaMiar_MouseDown(object sender, MouseEventArgs e)
        {
            //drag&drop
            if (lbListaMiar.SelectedItem != null)
                lbListaMiar.DoDragDrop(lbListaMiar.SelectedItem, DragDropEffects.Copy);
        }

        /// <summary>
        /// Kliknięcie na Dodaj zamknie formatkę z wynikiem: DialogResult.OK.
        /// </summary>
        private void bDodajMiareKalkulowana_Click(object sender, EventArgs e)
        {
            // Checks run in order and stop at the first failure: OLAP name validity, SQL name
            // validity, non-empty SQL name, then uniqueness within the model. The measure itself
            // is passed to CzyNazwaSQLMiaryUnikalna together with the name, and DialogResult is
            // set to OK only when every check passes.
            string nazwaSQL = Model.KonwertujNaNazweSQL(tbNazwaMiary.Text);
            // When this check fails, no message is shown here and the dialog stays open.
            if (!Model.CzyNazwaOLAPPoprawna(tbNazwaMiary.Text)) { /* do nothing */ } 
            else
                if (!Model.CzyNazwaSQLPoprawna(Model.KonwertujNaNazweSQL(tbNazwaMiary.Text)))
                    Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "NazwaMiarySQLNiepoprawna"));
                else
                    if (nazwaSQL.Length == 0)
                        Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "NazwaMiaryMusiZaczynacSieOdLitery"));
                    else
                        if (!miara.Model.CzyNazwaSQLMiaryUnikalna(miara, nazwaSQL))
                            Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "NazwaMiaryNieUnikalna"));

                        else
                            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Co ma się stać kiedy w polu z formułą miary będzie przeciąganie nad nią.
        /// </summary>
        private void tbFormula_DragOver(object sender, DragEventArgs e)
        {
            // The drop is allowed only when the data is stored under this format name; otherwise
            // Effect stays None and DragDrop is not raised.
            object t = e.Data.GetData("MireMex.Model.Measure");
            if (t != null)
                e.Effect = e.AllowedEffect;
        }

        /// <summary>
        /// Co ma się stać kiedy miara zostanie do pola z formułą przeciągnięta.
        /// </summary>
        private void tbFormula_DragDrop(object sender, DragEventArgs e)
        {
            // This local shadows the miara field: it is the dropped measure, not the one being
            // edited.
            Measure miara = (Measure)e.Data.GetData("MireMex.Model.Measure");
            // Replaces the selection, or inserts at the caret when nothing is selected; a measure
            // named Koszt becomes [Measures].[Koszt].
            tbFormula.SelectedText = "[Measures].[" + miara.Nazwa + "]";
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on explicit disposal, then lets the base Form
            // release its controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // <summary>
        // Required method for Designer support - do not modify
        // the contents of this method with the code editor.
        // </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MireMex.Model.Struktura.Miary.DodajEdytujMiareKalkulowana));
            this.panel1 = new System.Windows.Forms.Panel();
            this.bAnuluj = new System.Windows.Forms.Button();
            this.bDodajMiareKalkulowana = new System.Windows.Forms.Button();
            this.lNazwaMiary = new System.Windows.Forms.Label();
            this.tbNazwaMiary = new System.Windows.Forms.TextBox();
            this.lFormulaWyliczeniowa = new System.Windows.Forms.Label();
            this.tbFormula = new System.Windows.Forms.TextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tbOpisMiary = new System.Windows.Forms.TextBox();
            this.lOpisMiary = new System.Windows.Forms.Label();
            this.collapsiblePanel1 = new MireMex.Kontrolki.CollapsiblePanel();
            this.lDostepneMiary = new System.Windows.Forms.Label();
            this.lbListaMiar = new System.Windows.Forms.ListBox();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.collapsiblePanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.bAnuluj);
            this.panel1.Controls.Add(this.bDodajMiareKalkulowana);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 354);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(549, 50);
            this.panel1.TabIndex = 1;
            // 
            // bAnuluj
            // 
            this.bAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bAnuluj.BackgroundImage = global::MireMex.Properties.Resources.cancel;
            this.bAnuluj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bAnuluj.Location = new System.Drawing.Point(437, 12);
            this.bAnuluj.Name = "bAnuluj";
            this.bAnuluj.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bAnuluj.Size = new System.Drawing.Size(100, 26);
            this.bAnuluj.TabIndex = 0;
            this.bAnuluj.Text = "Anuluj";
            this.bAnuluj.UseVisualStyleBackColor = true;
            // 
            // bDodajMiareKalkulowana
            // 
            this.bDodajMiareKalkulowana.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bDodajMiareKalkulowana.BackgroundImage = global::MireMex.Properties.Resources.accept;
            this.bDodajMiareKalkulowana.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bDodajMiareKalkulowana.Enabled = false;
            this.bDodajMiareKalkulowana.Location = new System.Drawing.Point(331, 12);
            this.bDodajMiareKalkulowana.Name = "bDodajMiareKalkulowana";
            this.bDodajMiareKalkulowana.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bDodajMiareKalkulowana.Size = new System.Drawing.Size(100, 26);
            this.bDodajMiareKalkulowana.TabIndex = 1;
            this.bDodajMiareKalkulowana.Text = "Dodaj";
            this.bDodajMiareKalkulowana.UseVisualStyleBackColor = true;
            this.bDodajMiareKalkulowana.Click += new System.EventHandler(this.bDodajMiareKalkulowana_Click);
            // 
            // lNazwaMiary
            // 
            this.lNazwaMiary.AutoSize = true;
            this.lNazwaMiary.BackColor = System.Drawing.Color.Transparent;
            this.lNazwaMiary.Location = new System.Drawing.Point(3, 3);
            this.lNazwaMiary.Name = "lNazwaMiary";
            this.lNazwaMiary.Size = new System.Drawing.Size(70, 13);
            this.lNazwaMiary.TabIndex = 24;
            this.lNazwaMiary.Text = "Nazwa miary:";
            // 
            // tbNazwaMiary
            // 
            this.tbNazwaMiary.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbNazwaMiary.Location = new System.Drawing.Point(6, 20);
            this.tbNazwaMiary.Name = "tbNazwaMiary";
            this.tbNazwaMiary.Size = new System.Drawing.Size(330, 20);
            this.tbNazwaMiary.TabIndex = 0;
            this.tbNazwaMiary.TextChanged += new System.EventHandler(this.UstalAktywnoscKontrolek);
            // 
            // lFormulaWyliczeniowa
            // 
            this.lFormulaWyliczeniowa.AutoSize = true;
            this.lFormulaWyliczeniowa.BackColor = System.Drawing.Color.Transparent;
            this.lFormulaWyliczeniowa.Location = new System.Drawing.Point(3, 199);
            this.lFormulaWyliczeniowa.Name = "lFormulaWyliczeniowa";
            this.lFormulaWyliczeniowa.Size = new System.Drawing.Size(114, 13);
            this.lFormulaWyliczeniowa.TabIndex = 25;
            this.lFormulaWyliczeniowa.Text = "Formuła wyliczeniowa:";
            // 
            // tbFormula
            // 
            this.tbFormula.AllowDrop = true;
            this.tbFormula.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbFormula.HideSelection = false;
            this.tbFormula.Location = new System.Drawing.Point(6, 216);
            this.tbFormula.Multiline = true;
            this.tbFormula.Name = "tbFormula";
            this.tbFormula.Size = new System.Drawing.Size(330, 132);
            this.tbFormula.TabIndex = 2;
            this.tbFormula.TextChanged += new System.EventHandler(this.UstalAktywnoscKontrolek);
            this.tbFormula.DragDrop += new System.Windows.Forms.DragEventHandler(this.tbFormula_DragDrop);
            this.tbFormula.DragOver += new System.Windows.Forms.DragEventHandler(this.tbFormula_DragOver);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tbOpisMiary);
            this.panel2.Controls.Add(this.lOpisMiary);
            this.panel2.Controls.Add(this.lNazwaMiary);
            this.panel2.Controls.Add(this.tbNazwaMiary);
            this.panel2.Controls.Add(this.tbFormula);
            this.panel2.Controls.Add(this.lFormulaWyliczeniowa);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(201, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(348, 354);
            this.panel2.TabIndex = 0;
            // 
            // tbOpisMiary
            // 
            this.tbOpisMiary.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbOpisMiary.Location = new System.Drawing.Point(6, 61);
            this.tbOpisMiary.Multiline = true;
            this.tbOpisMiary.Name = "tbOpisMiary";
            this.tbOpisMiary.Size = new System.Drawing.Size(330, 134);
            this.tbOpisMiary.TabIndex = 1;
            // 
            // lOpisMiary
            // 
            this.lOpisMiary.AutoSize = true;
            this.lOpisMiary.BackColor = System.Drawing.Color.Transparent;
            this.lOpisMiary.Location = new System.Drawing.Point(3, 44);
            this.lOpisMiary.Name = "lOpisMiary";
            this.lOpisMiary.Size = new System.Drawing.Size(58, 13);
            this.lOpisMiary.TabIndex = 28;
            this.lOpisMiary.Text = "Opis miary:";
            // 
            // collapsiblePanel1
            // 
            this.collapsiblePanel1.AllwaysExpandBelowSize = 14;
            this.collapsiblePanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(235)))), ((int)(((byte)(255)))));
            this.collapsiblePanel1.Collapsed = false;
            this.collapsiblePanel1.CollapseDirection = MireMex.Kontrolki.CollapsiblePanel.CollapseDirectionEnum.Left;
            this.collapsiblePanel1.CollapseType = MireMex.Kontrolki.CollapsiblePanel.CollapseTypeEnum.Drag;
            this.collapsiblePanel1.Controls.Add(this.lDostepneMiary);
            this.collapsiblePanel1.Controls.Add(this.lbListaMiar);
            this.collapsiblePanel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.collapsiblePanel1.ExpandedSize = 200;
            this.collapsiblePanel1.Location = new System.Drawing.Point(0, 0);
            this.collapsiblePanel1.MinimumCollapsedSize = 10;
            this.collapsiblePanel1.MinimumExpandedSize = 100;
            this.collapsiblePanel1.Name = "collapsiblePanel1";
            this.collapsiblePanel1.Size = new System.Drawing.Size(201, 354);
            this.collapsiblePanel1.TabIndex = 2;
            // 
            // lDostepneMiary
            // 
            this.lDostepneMiary.AutoSize = true;
            this.lDostepneMiary.BackColor = System.Drawing.Color.Transparent;
            this.lDostepneMiary.Location = new System.Drawing.Point(3, 3);
            this.lDostepneMiary.Name = "lDostepneMiary";
            this.lDostepneMiary.Size = new System.Drawing.Size(83, 13);
            this.lDostepneMiary.TabIndex = 0;
            this.lDostepneMiary.Text = "Dostępne miary:";
            // 
            // lbListaMiar
            // 
            this.lbListaMiar.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lbListaMiar.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lbListaMiar.FormattingEnabled = true;
            this.lbListaMiar.IntegralHeight = false;
            this.lbListaMiar.ItemHeight = 18;
            this.lbListaMiar.Location = new System.Drawing.Point(6, 20);
            this.lbListaMiar.Name = "lbListaMiar";
            this.lbListaMiar.Size = new System.Drawing.Size(178, 328);
            this.lbListaMiar.TabIndex = 1;
            this.lbListaMiar.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbListaMiar_DrawItem);
            this.lbListaMiar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lbListaMiar_MouseDown);
            // 
            // DodajEdytujMiareKalkulowana
            // 
            this.AcceptButton = this.bDodajMiareKalkulowana;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.CancelButton = this.bAnuluj;
            this.ClientSize = new System.Drawing.Size(549, 404);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.collapsiblePanel1);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "DodajEdytujMiareKalkulowana";
            this.Text = "Dodaj miarę kalkulowaną";
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.collapsiblePanel1.ResumeLayout(false);
            this.collapsiblePanel1.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
