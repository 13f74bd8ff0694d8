/*
 * Collects the settings of a cube data source, either an Analysis Services server or a local .cub
 * file, and turns them into an ISerwerKostek through the SerwerKostek property. Each constructor
 * localises the form, then Binduj fills the controls from an existing object, or picks a licensed
 * source type for a new one, and then UstalAktywnoscKontrolek sets which controls are enabled and
 * visible. The same handler is wired to the combo box, text boxes and radio buttons, so the Test
 * and OK buttons follow every edit. The property builds a new object from the control values on
 * each read, and bTestuj_Click uses it for a connect and disconnect round trip.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Serwery;

namespace MireMex.Model.Serwery
{
    public class DodajEdytujSerwerKostek : Form
    {

        #region Properties

        /// <summary>
        /// Each read builds a fresh object from the controls. Index 0 gives an Analysis Services
        /// server, with the authorization type taken from the radio buttons: Windows first, then
        /// prompt, otherwise the named user. Any other index, including -1 when nothing is
        /// selected, gives a local cube: for folder C:\Dane and label Model.cub, the name is
        /// "Model" and the location is "C:\Dane\Model.cub".
        /// </summary>
        public ISerwerKostek SerwerKostek
        {
            get
            {
                if (cbTypZrodla.SelectedIndex == 0)
                {
                    return new SerwerKostekAnalysisServices
                    (tbNazwaSerwera.Text, tbAdresSerwera.Text,
                        new global::Serwery.SerwerKostekAnalysisServicesAutoryzacja(
                            rbUwierzytelnienieWindows.Checked ? global::Serwery.TypAutoryzacjiOLAP.taAutoryzacjaWidows : (rbPytajONazweUzytkownikaIHasla.Checked ? global::Serwery.TypAutoryzacjiOLAP.taAutoryzacjaZPytaniem : global::Serwery.TypAutoryzacjiOLAP.taInnyUzytkownik),
                            tbLogin.Text,
                            tbHaslo.Text
                        ));
                }
                else
                {
                    return new SerwerKostekLocalCube(System.IO.Path.GetFileNameWithoutExtension(lNazwaKostkiWartosc.Text), tbLokalizacjaPlikuCub.Text + "\\" + lNazwaKostkiWartosc.Text);
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Add mode: passing null to Binduj makes the license decide the source type, and the model
        /// name seeds the default cube file name.
        /// </summary>
        public DodajEdytujSerwerKostek(String _nazwaSQLModelu)
        {
            InitializeComponent();
            Lib.MenadzerJezykow.Instance.ApplyForForm(this);
            Binduj(_nazwaSQLModelu, null);
            // The direct call is needed because, when neither feature is licensed, SelectedIndex
            // stays -1, no change event fires, and the panels and buttons would otherwise keep
            // their designer state.
            UstalAktywnoscKontrolek(null, new EventArgs());
        }

        public DodajEdytujSerwerKostek(String _nazwaSQLModelu, ISerwerKostek _serwerKostek)
        {
            InitializeComponent();

            Lib.MenadzerJezykow.Instance.ApplyForForm(this);
            // These two texts are set after ApplyForForm, so any text it gives these controls is
            // replaced with the edit-mode wording.
            bDodaj.Text = Lib.MenadzerJezykow.Instance.GetMsg(this, "Zapisz");
            this.Text = Lib.MenadzerJezykow.Instance.GetMsg(this, "EdytujSerwerOLAP");

            Binduj(_nazwaSQLModelu, _serwerKostek);
            UstalAktywnoscKontrolek(null, new EventArgs());
        }

        #endregion

        #region Events

        /// <summary>
        /// New object: with both features the user may choose, starting at index 0; with only one
        /// feature that type is preselected and the combo is locked; with neither, the index stays
        /// -1. Existing object: its concrete type picks the branch and locks the combo, so an edit
        /// can't change the source type. An object of neither type fills nothing.
        /// </summary>
        private void Binduj(String _nazwaSQLModelu, ISerwerKostek _serwerKostek)
        {

            if (_serwerKostek == null)
            {
                // Example: model "Sprzedaz" gives the file name "Sprzedaz.cub".
                lNazwaKostkiWartosc.Text = _nazwaSQLModelu + ".cub";
                if (Licencja.MenadzerLicencji.Instance.Licencja.FeatureSerweryKostekLocalCube && Licencja.MenadzerLicencji.Instance.Licencja.FeatureSerweryKostekAnalysisServices)
                {
                    cbTypZrodla.SelectedIndex = 0;
                }
                else
                {
                    if (Licencja.MenadzerLicencji.Instance.Licencja.FeatureSerweryKostekAnalysisServices)
                    {
                        cbTypZrodla.SelectedIndex = 0;
                        cbTypZrodla.Enabled = false;
                    }
                    else
                    {
                        if (Licencja.MenadzerLicencji.Instance.Licencja.FeatureSerweryKostekLocalCube)
                        {
                            cbTypZrodla.SelectedIndex = 1;
                            cbTypZrodla.Enabled = false;
                        }
                    }
                }
            }
            else
            {
                if (_serwerKostek is SerwerKostekAnalysisServices)
                {
                    SerwerKostekAnalysisServices skAS = (SerwerKostekAnalysisServices)_serwerKostek;

                    tbNazwaSerwera.Text = skAS.NazwaSerwera;
                    tbAdresSerwera.Text = skAS.Adres;
                    tbLogin.Text = skAS.Autoryzacja.AutoryzacjaUzytkownikOLAP;
                    tbHaslo.Text = skAS.Autoryzacja.AutoryzacjaHasloOLAP;
                    // Each radio button is set from a comparison, so an enum value matching none
                    // of the three leaves all of them unchecked.
                    rbUwierzytelnienieWindows.Checked = skAS.Autoryzacja.TypAutoryzacji == global::Serwery.TypAutoryzacjiOLAP.taAutoryzacjaWidows;
                    rbPytajONazweUzytkownikaIHasla.Checked = skAS.Autoryzacja.TypAutoryzacji == global::Serwery.TypAutoryzacjiOLAP.taAutoryzacjaZPytaniem;
                    rbUzyjNazwyUzytkownikaIHasla.Checked = skAS.Autoryzacja.TypAutoryzacji == global::Serwery.TypAutoryzacjiOLAP.taInnyUzytkownik;

                    cbTypZrodla.SelectedIndex = 0;
                    cbTypZrodla.Enabled = false;
                }

                if (_serwerKostek is SerwerKostekLocalCube)
                {

                    SerwerKostekLocalCube skLC = (SerwerKostekLocalCube)_serwerKostek;

                    // This splits the stored location into file name and folder, the reverse of
                    // the join in SerwerKostek. A location ending in a separator gives an empty
                    // name, which falls back to the model name.
                    lNazwaKostkiWartosc.Text = System.IO.Path.GetFileName(skLC.Lokalizacja);
                    if (lNazwaKostkiWartosc.Text.Trim() == "") lNazwaKostkiWartosc.Text = _nazwaSQLModelu + ".cub";
                    tbLokalizacjaPlikuCub.Text = System.IO.Path.GetDirectoryName(skLC.Lokalizacja);

                    cbTypZrodla.SelectedIndex = 1;
                    cbTypZrodla.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Login and password are editable only for the named-user option. Trim makes
        /// whitespace-only text count as empty. A local cube needs only a folder, because its file
        /// name comes from the label.
        /// </summary>
        private void UstalAktywnoscKontrolek(object sender, EventArgs e)
        {
            tbNazwaSerwera.Enabled = cbTypZrodla.SelectedIndex == 0;
            tbAdresSerwera.Enabled = cbTypZrodla.SelectedIndex == 0;
            tbLogin.Enabled = cbTypZrodla.SelectedIndex == 0 && rbUzyjNazwyUzytkownikaIHasla.Checked;
            tbHaslo.Enabled = cbTypZrodla.SelectedIndex == 0 && rbUzyjNazwyUzytkownikaIHasla.Checked;

            rbUwierzytelnienieWindows.Enabled = cbTypZrodla.SelectedIndex == 0;
            rbPytajONazweUzytkownikaIHasla.Enabled = cbTypZrodla.SelectedIndex == 0;
            rbUzyjNazwyUzytkownikaIHasla.Enabled = cbTypZrodla.SelectedIndex == 0;

            tbLokalizacjaPlikuCub.Enabled = cbTypZrodla.SelectedIndex == 1;
            bPrzegladaj.Enabled = cbTypZrodla.SelectedIndex == 1;

            // Test needs an address plus either Windows or prompt authorization, or a non-blank
            // login and password. OK additionally needs a server name: address "srv" with an empty
            // name enables Test but not OK.
            bTestuj.Enabled = (cbTypZrodla.SelectedIndex == 1 && (tbLokalizacjaPlikuCub.Text.Trim() != "")) ||
                (cbTypZrodla.SelectedIndex == 0 && tbAdresSerwera.Text.Trim() != "" && ((rbUwierzytelnienieWindows.Checked || rbPytajONazweUzytkownikaIHasla.Checked) ||
                (tbLogin.Text.Trim() != "" && tbHaslo.Text.Trim() != "")));
            bDodaj.Enabled = ((cbTypZrodla.SelectedIndex == 1 && (tbLokalizacjaPlikuCub.Text.Trim() != "")) ||
                ((cbTypZrodla.SelectedIndex == 0 && tbNazwaSerwera.Text.Trim() != "" && tbAdresSerwera.Text.Trim() != "" && ((rbUwierzytelnienieWindows.Checked || rbPytajONazweUzytkownikaIHasla.Checked) ||
                (tbLogin.Text.Trim() != "" && tbHaslo.Text.Trim() != "")))));

            // Both panels share the same location and size, so only the panel for the chosen type
            // shows; index -1 hides both.
            pnlAnalysisServices.Visible = cbTypZrodla.SelectedIndex == 0;
            pnlLocalCube.Visible = cbTypZrodla.SelectedIndex == 1;


        }

        /// <summary>
        /// The server is disconnected only when Polacz succeeded. The cursor is reset before the
        /// message box, so the wait cursor does not stay up while the result is shown.
        /// </summary>
        private void bTestuj_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            ISerwerKostek sk = SerwerKostek;
            Boolean ok = ((global::Serwery.ISerwerKostek)sk).Polacz();
            if (ok) ((global::Serwery.ISerwer)sk).Rozlacz();

            Cursor.Current = Cursors.Default;

            if (ok)
                Lib.Komunikaty.ShowInfo(Lib.MenadzerJezykow.Instance.GetMsg(this, "PolaczenieNawiazane"));
            else
                Lib.Komunikaty.ShowError(Lib.MenadzerJezykow.Instance.GetMsg(this, "PolaczenieNieNawiazane"), null);
        }

        private void bPrzegladaj_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog findfolder = new FolderBrowserDialog();
            // The dialog starts in the current folder text or, when that is blank, in the
            // configured default path.
            findfolder.SelectedPath = tbLokalizacjaPlikuCub.Text.Trim() != "" ? tbLokalizacjaPlikuCub.Text : Managers.MenadzerKonfiguracji.Instance.Consts.SciezkaZrodelDanychIxdavel;       // wartość domyślna dla wyszukiwania plików
            if (findfolder.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                tbLokalizacjaPlikuCub.Text = findfolder.SelectedPath;
        }

        /// <summary>
        /// Uses the same mapping as the property: prompt wins over named user, and Windows is the
        /// result when neither is checked.
        /// </summary>
        private global::Serwery.TypAutoryzacjiOLAP ZaznaczonyTypAutoryzacji()
        {
            global::Serwery.TypAutoryzacjiOLAP typAutoryzacji = global::Serwery.TypAutoryzacjiOLAP.taAutoryzacjaWidows;

            if (rbPytajONazweUzytkownikaIHasla.Checked)
            {
                typAutoryzacji = global::Serwery.TypAutoryzacjiOLAP.taAutoryzacjaZPytaniem;
            }
            else
            {
                if (rbUzyjNazwyUzytkownikaIHasla.Checked)
                {
                    typAutoryzacji = global::Serwery.TypAutoryzacjiOLAP.taInnyUzytkownik;
                }
            }
            return typAutoryzacji;
        }


        #endregion

        private System.Windows.Forms.Button bDodaj;
        private System.Windows.Forms.Button bAnuluj;
        private System.Windows.Forms.Label lAdresSerweraOLAP;
        private System.Windows.Forms.Label lSposobAutoryzacji;
        private System.Windows.Forms.RadioButton rbUwierzytelnienieWindows;
        private System.Windows.Forms.RadioButton rbUzyjNazwyUzytkownikaIHasla;
        private System.Windows.Forms.TextBox tbLogin;
        private System.Windows.Forms.TextBox tbHaslo;
        private System.Windows.Forms.Label lLogin;
        private System.Windows.Forms.Label lHaslo;
        private System.Windows.Forms.Button bTestuj;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button bPrzegladaj;
        private System.Windows.Forms.TextBox tbLokalizacjaPlikuCub;
        private System.Windows.Forms.Label lPolozeniePlikuCUB;
        private System.Windows.Forms.TextBox tbNazwaSerwera;
        private System.Windows.Forms.Label lNazwaSerwera;
        private System.Windows.Forms.Label lNazwaKostki;
        private System.Windows.Forms.RadioButton rbPytajONazweUzytkownikaIHasla;
        private System.Windows.Forms.TextBox tbAdresSerwera;
        private System.Windows.Forms.Panel pnlAnalysisServices;
        private System.Windows.Forms.Panel pnlLocalCube;
        private System.Windows.Forms.ComboBox cbTypZrodla;
        private System.Windows.Forms.Label lNazwaKostkiWartosc;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox3;

        /// <summary>
        /// Holds designer components. It is disposed only when non-null and disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires UstalAktywnoscKontrolek to the change events. bDodaj has
        /// DialogResult OK and is the AcceptButton, so it closes the dialog with OK while enabled.
        /// bAnuluj is the CancelButton. rbPytajONazweUzytkownikaIHasla has no handler of its own;
        /// selecting it unchecks another radio button in the group, whose handler then runs.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DodajEdytujSerwerKostek));
            this.bDodaj = new System.Windows.Forms.Button();
            this.bAnuluj = new System.Windows.Forms.Button();
            this.lAdresSerweraOLAP = new System.Windows.Forms.Label();
            this.lSposobAutoryzacji = new System.Windows.Forms.Label();
            this.rbUwierzytelnienieWindows = new System.Windows.Forms.RadioButton();
            this.rbUzyjNazwyUzytkownikaIHasla = new System.Windows.Forms.RadioButton();
            this.tbLogin = new System.Windows.Forms.TextBox();
            this.tbHaslo = new System.Windows.Forms.TextBox();
            this.lLogin = new System.Windows.Forms.Label();
            this.lHaslo = new System.Windows.Forms.Label();
            this.bTestuj = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbPytajONazweUzytkownikaIHasla = new System.Windows.Forms.RadioButton();
            this.bPrzegladaj = new System.Windows.Forms.Button();
            this.tbLokalizacjaPlikuCub = new System.Windows.Forms.TextBox();
            this.lPolozeniePlikuCUB = new System.Windows.Forms.Label();
            this.tbNazwaSerwera = new System.Windows.Forms.TextBox();
            this.lNazwaSerwera = new System.Windows.Forms.Label();
            this.lNazwaKostki = new System.Windows.Forms.Label();
            this.tbAdresSerwera = new System.Windows.Forms.TextBox();
            this.pnlAnalysisServices = new System.Windows.Forms.Panel();
            this.pnlLocalCube = new System.Windows.Forms.Panel();
            this.lNazwaKostkiWartosc = new System.Windows.Forms.Label();
            this.cbTypZrodla = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.pnlAnalysisServices.SuspendLayout();
            this.pnlLocalCube.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // bDodaj
            // 
            this.bDodaj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bDodaj.BackgroundImage = global::MireMex.Properties.Resources.accept;
            this.bDodaj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bDodaj.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bDodaj.Enabled = false;
            this.bDodaj.Location = new System.Drawing.Point(271, 12);
            this.bDodaj.Name = "bDodaj";
            this.bDodaj.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bDodaj.Size = new System.Drawing.Size(100, 26);
            this.bDodaj.TabIndex = 1;
            this.bDodaj.Text = "Dodaj";
            this.bDodaj.UseVisualStyleBackColor = true;
            // 
            // bAnuluj
            // 
            this.bAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bAnuluj.BackgroundImage = global::MireMex.Properties.Resources.cancel;
            this.bAnuluj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bAnuluj.Location = new System.Drawing.Point(377, 12);
            this.bAnuluj.Name = "bAnuluj";
            this.bAnuluj.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bAnuluj.Size = new System.Drawing.Size(100, 26);
            this.bAnuluj.TabIndex = 0;
            this.bAnuluj.Text = "Anuluj";
            this.bAnuluj.UseVisualStyleBackColor = true;
            // 
            // lAdresSerweraOLAP
            // 
            this.lAdresSerweraOLAP.AutoSize = true;
            this.lAdresSerweraOLAP.Location = new System.Drawing.Point(5, 6);
            this.lAdresSerweraOLAP.Name = "lAdresSerweraOLAP";
            this.lAdresSerweraOLAP.Size = new System.Drawing.Size(108, 13);
            this.lAdresSerweraOLAP.TabIndex = 19;
            this.lAdresSerweraOLAP.Text = "Adres serwera OLAP:";
            // 
            // lSposobAutoryzacji
            // 
            this.lSposobAutoryzacji.AutoSize = true;
            this.lSposobAutoryzacji.Location = new System.Drawing.Point(5, 32);
            this.lSposobAutoryzacji.Name = "lSposobAutoryzacji";
            this.lSposobAutoryzacji.Size = new System.Drawing.Size(99, 13);
            this.lSposobAutoryzacji.TabIndex = 21;
            this.lSposobAutoryzacji.Text = "Sposób autoryzacji:";
            // 
            // rbUwierzytelnienieWindows
            // 
            this.rbUwierzytelnienieWindows.AutoSize = true;
            this.rbUwierzytelnienieWindows.Checked = true;
            this.rbUwierzytelnienieWindows.Location = new System.Drawing.Point(15, 19);
            this.rbUwierzytelnienieWindows.Name = "rbUwierzytelnienieWindows";
            this.rbUwierzytelnienieWindows.Size = new System.Drawing.Size(210, 17);
            this.rbUwierzytelnienieWindows.TabIndex = 0;
            this.rbUwierzytelnienieWindows.TabStop = true;
            this.rbUwierzytelnienieWindows.Text = "Użyj uwierzytelnienia systemu Windows";
            this.rbUwierzytelnienieWindows.UseVisualStyleBackColor = true;
            this.rbUwierzytelnienieWindows.CheckedChanged += new System.EventHandler(this.UstalAktywnoscKontrolek);
            // 
            // rbUzyjNazwyUzytkownikaIHasla
            // 
            this.rbUzyjNazwyUzytkownikaIHasla.AutoSize = true;
            this.rbUzyjNazwyUzytkownikaIHasla.Location = new System.Drawing.Point(15, 65);
            this.rbUzyjNazwyUzytkownikaIHasla.Name = "rbUzyjNazwyUzytkownikaIHasla";
            this.rbUzyjNazwyUzytkownikaIHasla.Size = new System.Drawing.Size(241, 17);
            this.rbUzyjNazwyUzytkownikaIHasla.TabIndex = 2;
            this.rbUzyjNazwyUzytkownikaIHasla.Text = "Użyj następującej nazwy użytkownika i hasła:";
            this.rbUzyjNazwyUzytkownikaIHasla.UseVisualStyleBackColor = true;
            this.rbUzyjNazwyUzytkownikaIHasla.CheckedChanged += new System.EventHandler(this.UstalAktywnoscKontrolek);
            // 
            // tbLogin
            // 
            this.tbLogin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tbLogin.Enabled = false;
            this.tbLogin.Location = new System.Drawing.Point(98, 93);
            this.tbLogin.Name = "tbLogin";
            this.tbLogin.Size = new System.Drawing.Size(214, 20);
            this.tbLogin.TabIndex = 3;
            this.tbLogin.TextChanged += new System.EventHandler(this.UstalAktywnoscKontrolek);
            // 
            // tbHaslo
            // 
            this.tbHaslo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tbHaslo.Enabled = false;
            this.tbHaslo.Font = new System.Drawing.Font("Wingdings", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.tbHaslo.Location = new System.Drawing.Point(98, 119);
            this.tbHaslo.Name = "tbHaslo";
            this.tbHaslo.PasswordChar = 'l';
            this.tbHaslo.Size = new System.Drawing.Size(214, 20);
            this.tbHaslo.TabIndex = 4;
            this.tbHaslo.TextChanged += new System.EventHandler(this.UstalAktywnoscKontrolek);
            // 
            // lLogin
            // 
            this.lLogin.AutoSize = true;
            this.lLogin.Location = new System.Drawing.Point(55, 96);
            this.lLogin.Name = "lLogin";
            this.lLogin.Size = new System.Drawing.Size(36, 13);
            this.lLogin.TabIndex = 26;
            this.lLogin.Text = "Login:";
            // 
            // lHaslo
            // 
            this.lHaslo.AutoSize = true;
            this.lHaslo.Location = new System.Drawing.Point(55, 122);
            this.lHaslo.Name = "lHaslo";
            this.lHaslo.Size = new System.Drawing.Size(39, 13);
            this.lHaslo.TabIndex = 27;
            this.lHaslo.Text = "Hasło:";
            // 
            // bTestuj
            // 
            this.bTestuj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bTestuj.BackgroundImage = global::MireMex.Properties.Resources.serwer_testuj;
            this.bTestuj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bTestuj.Enabled = false;
            this.bTestuj.Location = new System.Drawing.Point(165, 12);
            this.bTestuj.Name = "bTestuj";
            this.bTestuj.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bTestuj.Size = new System.Drawing.Size(100, 26);
            this.bTestuj.TabIndex = 2;
            this.bTestuj.Text = "Testuj";
            this.bTestuj.UseVisualStyleBackColor = true;
            this.bTestuj.Click += new System.EventHandler(this.bTestuj_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.bAnuluj);
            this.panel1.Controls.Add(this.bTestuj);
            this.panel1.Controls.Add(this.bDodaj);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 277);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(489, 50);
            this.panel1.TabIndex = 8;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.rbPytajONazweUzytkownikaIHasla);
            this.groupBox1.Controls.Add(this.rbUwierzytelnienieWindows);
            this.groupBox1.Controls.Add(this.rbUzyjNazwyUzytkownikaIHasla);
            this.groupBox1.Controls.Add(this.tbLogin);
            this.groupBox1.Controls.Add(this.tbHaslo);
            this.groupBox1.Controls.Add(this.lHaslo);
            this.groupBox1.Controls.Add(this.lLogin);
            this.groupBox1.Location = new System.Drawing.Point(150, 23);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(318, 149);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            // 
            // rbPytajONazweUzytkownikaIHasla
            // 
            this.rbPytajONazweUzytkownikaIHasla.AutoSize = true;
            this.rbPytajONazweUzytkownikaIHasla.Location = new System.Drawing.Point(15, 42);
            this.rbPytajONazweUzytkownikaIHasla.Name = "rbPytajONazweUzytkownikaIHasla";
            this.rbPytajONazweUzytkownikaIHasla.Size = new System.Drawing.Size(188, 17);
            this.rbPytajONazweUzytkownikaIHasla.TabIndex = 1;
            this.rbPytajONazweUzytkownikaIHasla.Text = "Pytaj o nazwę użytkownika i hasło";
            this.rbPytajONazweUzytkownikaIHasla.UseVisualStyleBackColor = true;
            // 
            // bPrzegladaj
            // 
            this.bPrzegladaj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bPrzegladaj.BackColor = System.Drawing.SystemColors.Control;
            this.bPrzegladaj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bPrzegladaj.Image = global::MireMex.Properties.Resources.ikona_przegladaj_katalog;
            this.bPrzegladaj.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
            this.bPrzegladaj.Location = new System.Drawing.Point(444, 0);
            this.bPrzegladaj.Name = "bPrzegladaj";
            this.bPrzegladaj.Size = new System.Drawing.Size(24, 24);
            this.bPrzegladaj.TabIndex = 7;
            this.bPrzegladaj.UseVisualStyleBackColor = false;
            this.bPrzegladaj.Click += new System.EventHandler(this.bPrzegladaj_Click);
            // 
            // tbLokalizacjaPlikuCub
            // 
            this.tbLokalizacjaPlikuCub.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbLokalizacjaPlikuCub.Location = new System.Drawing.Point(150, 3);
            this.tbLokalizacjaPlikuCub.Name = "tbLokalizacjaPlikuCub";
            this.tbLokalizacjaPlikuCub.Size = new System.Drawing.Size(288, 20);
            this.tbLokalizacjaPlikuCub.TabIndex = 6;
            this.tbLokalizacjaPlikuCub.TextChanged += new System.EventHandler(this.UstalAktywnoscKontrolek);
            // 
            // lPolozeniePlikuCUB
            // 
            this.lPolozeniePlikuCUB.AutoSize = true;
            this.lPolozeniePlikuCUB.Location = new System.Drawing.Point(5, 6);
            this.lPolozeniePlikuCUB.Name = "lPolozeniePlikuCUB";
            this.lPolozeniePlikuCUB.Size = new System.Drawing.Size(111, 13);
            this.lPolozeniePlikuCUB.TabIndex = 53;
            this.lPolozeniePlikuCUB.Text = "Położenie pliku *.cub:";
            // 
            // tbNazwaSerwera
            // 
            this.tbNazwaSerwera.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbNazwaSerwera.Location = new System.Drawing.Point(150, 178);
            this.tbNazwaSerwera.Name = "tbNazwaSerwera";
            this.tbNazwaSerwera.Size = new System.Drawing.Size(318, 20);
            this.tbNazwaSerwera.TabIndex = 1;
            this.tbNazwaSerwera.TextChanged += new System.EventHandler(this.UstalAktywnoscKontrolek);
            // 
            // lNazwaSerwera
            // 
            this.lNazwaSerwera.AutoSize = true;
            this.lNazwaSerwera.Location = new System.Drawing.Point(5, 181);
            this.lNazwaSerwera.Name = "lNazwaSerwera";
            this.lNazwaSerwera.Size = new System.Drawing.Size(83, 13);
            this.lNazwaSerwera.TabIndex = 56;
            this.lNazwaSerwera.Text = "Nazwa serwera:";
            // 
            // lNazwaKostki
            // 
            this.lNazwaKostki.AutoSize = true;
            this.lNazwaKostki.Location = new System.Drawing.Point(5, 28);
            this.lNazwaKostki.Name = "lNazwaKostki";
            this.lNazwaKostki.Size = new System.Drawing.Size(74, 13);
            this.lNazwaKostki.TabIndex = 58;
            this.lNazwaKostki.Text = "Nazwa kostki:";
            // 
            // tbAdresSerwera
            // 
            this.tbAdresSerwera.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbAdresSerwera.Location = new System.Drawing.Point(150, 3);
            this.tbAdresSerwera.Name = "tbAdresSerwera";
            this.tbAdresSerwera.Size = new System.Drawing.Size(318, 20);
            this.tbAdresSerwera.TabIndex = 2;
            this.tbAdresSerwera.TextChanged += new System.EventHandler(this.UstalAktywnoscKontrolek);
            // 
            // pnlAnalysisServices
            // 
            this.pnlAnalysisServices.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlAnalysisServices.Controls.Add(this.lNazwaSerwera);
            this.pnlAnalysisServices.Controls.Add(this.tbAdresSerwera);
            this.pnlAnalysisServices.Controls.Add(this.lAdresSerweraOLAP);
            this.pnlAnalysisServices.Controls.Add(this.lSposobAutoryzacji);
            this.pnlAnalysisServices.Controls.Add(this.groupBox1);
            this.pnlAnalysisServices.Controls.Add(this.tbNazwaSerwera);
            this.pnlAnalysisServices.Location = new System.Drawing.Point(6, 12);
            this.pnlAnalysisServices.Name = "pnlAnalysisServices";
            this.pnlAnalysisServices.Size = new System.Drawing.Size(471, 205);
            this.pnlAnalysisServices.TabIndex = 59;
            // 
            // pnlLocalCube
            // 
            this.pnlLocalCube.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlLocalCube.Controls.Add(this.lNazwaKostkiWartosc);
            this.pnlLocalCube.Controls.Add(this.lPolozeniePlikuCUB);
            this.pnlLocalCube.Controls.Add(this.tbLokalizacjaPlikuCub);
            this.pnlLocalCube.Controls.Add(this.lNazwaKostki);
            this.pnlLocalCube.Controls.Add(this.bPrzegladaj);
            this.pnlLocalCube.Location = new System.Drawing.Point(6, 12);
            this.pnlLocalCube.Name = "pnlLocalCube";
            this.pnlLocalCube.Size = new System.Drawing.Size(471, 205);
            this.pnlLocalCube.TabIndex = 60;
            // 
            // lNazwaKostkiWartosc
            // 
            this.lNazwaKostkiWartosc.AutoSize = true;
            this.lNazwaKostkiWartosc.Location = new System.Drawing.Point(147, 28);
            this.lNazwaKostkiWartosc.Name = "lNazwaKostkiWartosc";
            this.lNazwaKostkiWartosc.Size = new System.Drawing.Size(73, 13);
            this.lNazwaKostkiWartosc.TabIndex = 59;
            this.lNazwaKostkiWartosc.Text = "[nieokreślona]";
            // 
            // cbTypZrodla
            // 
            this.cbTypZrodla.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cbTypZrodla.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTypZrodla.FormattingEnabled = true;
            this.cbTypZrodla.Items.AddRange(new object[] {
            "Microsoft Analysis Services",
            "Kostka lokalna (*.cub)"});
            this.cbTypZrodla.Location = new System.Drawing.Point(111, 14);
            this.cbTypZrodla.Name = "cbTypZrodla";
            this.cbTypZrodla.Size = new System.Drawing.Size(366, 21);
            this.cbTypZrodla.TabIndex = 61;
            this.cbTypZrodla.SelectedIndexChanged += new System.EventHandler(this.UstalAktywnoscKontrolek);
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.cbTypZrodla);
            this.groupBox2.Location = new System.Drawing.Point(3, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(483, 47);
            this.groupBox2.TabIndex = 64;
            this.groupBox2.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(99, 13);
            this.label1.TabIndex = 63;
            this.label1.Text = "Typ źródła danych:";
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.pnlAnalysisServices);
            this.groupBox3.Controls.Add(this.pnlLocalCube);
            this.groupBox3.Location = new System.Drawing.Point(3, 47);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(483, 224);
            this.groupBox3.TabIndex = 65;
            this.groupBox3.TabStop = false;
            // 
            // DodajEdytujSerwerKostek
            // 
            this.AcceptButton = this.bDodaj;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.CancelButton = this.bAnuluj;
            this.ClientSize = new System.Drawing.Size(489, 327);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "DodajEdytujSerwerKostek";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Dodaj serwer OLAP";
            this.panel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.pnlAnalysisServices.ResumeLayout(false);
            this.pnlAnalysisServices.PerformLayout();
            this.pnlLocalCube.ResumeLayout(false);
            this.pnlLocalCube.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
