/*
 * A dialog for an already published model that lets the user overwrite it or create a new model
 * under a new name, optionally with an OLAP cube on a chosen local cube source. The constructor
 * fills the name box and the cube-source list. The event handlers enable the dependent controls
 * only for the chosen options and preview the derived database name. The OK handler checks the new
 * name and the cube server before it sets DialogResult.OK, and after that the caller reads the
 * public properties.
 */
using MireMex.Model.Zrodla;
using System;
using System.Drawing;
using System.Windows.Forms;
using Lib;
using MireMex.Managers;
using MireMex.Model.Serwery;

namespace MireMex.Model.Publikacja
{
    public partial class WyborRodzajuPublikacji : Form
    {

        #region Pola

        private Model model;

        #endregion

        #region Strona kontrolki

        #region Metody

        public WyborRodzajuPublikacji(Model _model)
        {

            InitializeComponent();
            MenadzerJezykow.Instance.ApplyForForm(this);
            model = _model;

            tbNazwaNowegoModelu.Text = model.Nazwa;
            cbSerwerOLAP.DataSource = MenadzerKonfiguracji.Instance.PobierzListeLokalnychZrodelKostek();
            // Selects the first source when there is one; an empty list gets -1, so nothing is
            // selected.
            cbSerwerOLAP.SelectedIndex = cbSerwerOLAP.Items.Count > 0 ? 0 : -1;
            // Preselecting the first processing type keeps the index used by the KostkaOLAP
            // property valid.
            cbSposobProcesowania.SelectedIndex = 0;
        }

        #endregion

        #region Właściwości

        public bool NadpiszModel
        {
            get { return rbNadpiszModel.Checked; }
        }

        public bool UtworzNowyModel
        {
            get { return rbUtworzNowyModel.Checked; }
        }

        public string NazwaNowegoModelu
        {
            get { return tbNazwaNowegoModelu.Text; }
        }

        public KostkaOLAP KostkaOLAP
        {
            get
            {
                if (cbCzyTworzycKostkeOLAP.Checked)
                {
                    // The processing type is the list position plus one, so the first item (index
                    // 0) maps to enum value 1; the order of the combo items must follow the enum.
                    return new KostkaOLAP(((ZrodloKostek)cbSerwerOLAP.SelectedItem).SerwerKostek, (TypProcesowaniaKostki)(cbSposobProcesowania.SelectedIndex+1));
                }
                // Null tells the caller that no cube is to be created.
                return null;
            }
        }

        #endregion

        #region Zdarzenia

        private void RadioButtonCheckedChanged(object sender, EventArgs e)
        {
            // Both radio buttons share this handler, so each change restyles both and bolds only
            // the checked one.
            rbNadpiszModel.Font = new Font(rbNadpiszModel.Font, rbNadpiszModel.Checked ? FontStyle.Bold : FontStyle.Regular);
            rbUtworzNowyModel.Font = new Font(rbNadpiszModel.Font, rbUtworzNowyModel.Checked ? FontStyle.Bold : FontStyle.Regular);

            // The data-loss warning is active only while overwriting, and the new-model fields
            // only while creating.
            lWszystkieDaneZostanaUtracone.Enabled = rbNadpiszModel.Checked;

            lNazwaNowegoModelu.Enabled = rbUtworzNowyModel.Checked;
            tbNazwaNowegoModelu.Enabled = rbUtworzNowyModel.Checked;
            cbCzyTworzycKostkeOLAP.Enabled = rbUtworzNowyModel.Checked;
        }

        private void cbCzyTworzycKostkeOLAP_CheckedChanged(object sender, EventArgs e)
        {
            gbDaneKostkiOLAP.Enabled = cbCzyTworzycKostkeOLAP.Checked;
            cbSerwerOLAP.Enabled = cbCzyTworzycKostkeOLAP.Checked;
            bSerwerOLAPDodaj.Enabled = cbCzyTworzycKostkeOLAP.Checked;
            cbSposobProcesowania.Enabled = cbCzyTworzycKostkeOLAP.Checked;
        }

        private void tbNazwaNowegoModelu_TextChanged(object sender, EventArgs e)
        {
            // Preview only; bDodaj_Click builds the cube name with the same prefix and conversion.
            lNazwaBazyDanychWartosc.Text = "_sz_"+Model.KonwertujNaNazweSQL(tbNazwaNowegoModelu.Text);
        }

        private void bSerwerOLAPDodaj_Click(object sender, EventArgs e)
        {
            DodajEdytujZrodloKostek form = new DodajEdytujZrodloKostek();
            if (form.ShowDialog() == DialogResult.OK)
            {
                // The new source is saved to the configuration before the list is rebuilt from it.
                MenadzerKonfiguracji.Instance.DodajLokalneZrodlo(form.ZrodloKostek);
                MenadzerKonfiguracji.Instance.ZapiszZmiany();
                // Clearing DataSource first forces the combo to rebind to the fresh list; the last
                // entry is then selected.
                cbSerwerOLAP.DataSource = null;
                cbSerwerOLAP.DataSource = MenadzerKonfiguracji.Instance.PobierzListeLokalnychZrodelKostek();
                cbSerwerOLAP.SelectedIndex = cbSerwerOLAP.Items.Count - 1;
            }
        }

        private void bDodaj_Click(object sender, EventArgs e)
        {
            if (rbUtworzNowyModel.Checked)
            {
                // Uniqueness is checked for the converted SQL name on the current model's data
                // server; a clash keeps the dialog open.
                if (!MenadzerModelu.Instance.NazwaModeluUnikalna(model.SerwerDanych, Model.KonwertujNaNazweSQL(tbNazwaNowegoModelu.Text), Int32.MinValue))
                {
                    Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "NazwaModeluIstnieje"), null);
                    return;
                }
                if (cbCzyTworzycKostkeOLAP.Checked)
                {
                    ISerwerKostek serwer = cbSerwerOLAP.SelectedItem == null ? null : ((ZrodloKostek)cbSerwerOLAP.SelectedItem).SerwerKostek;
                    // No selected source and a failed connection give the same error, and the
                    // dialog stays open.
                    if (serwer == null || !serwer.Polacz())
                    {
                        Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "PolaczenieNieNawiazane"), null);
                        return;
                    }
                    String nazwaBdCube = "_sz_" + Model.KonwertujNaNazweSQL(tbNazwaNowegoModelu.Text);
                    // If an object with the derived name already exists, the user decides whether
                    // to go on; answering No disconnects and keeps the dialog open.
                    if (serwer.CzyObiektDanychIstnieje("", nazwaBdCube))
                        if (Komunikaty.ShowQuestionYesNo(String.Format(MenadzerJezykow.Instance.GetMsg(this, "KostkaJuzIstnieje"), nazwaBdCube)) == DialogResult.No)
                        {
                            serwer.Rozlacz();
                            return;
                        }

                    // The connection serves only this check and is closed before the dialog ends.
                    serwer.Rozlacz();
                }
            }
            // Choosing to overwrite skips all the checks above.
            DialogResult = DialogResult.OK;
            Close();
        }

        private Bitmap cbSerwerOLAP_GetItemIcon(int index)
        {
            // Picks the icon for the owner-drawn combo from the server type; other types get no
            // icon.
            if ((((ZrodloKostek)cbSerwerOLAP.Items[index]).Serwer is SerwerKostekAnalysisServices))
                return Properties.Resources.serwer_kostek_as;
            else if (((ZrodloKostek)cbSerwerOLAP.Items[index]).Serwer is SerwerKostekLocalCube)
                return Properties.Resources.serwer_kostek_lokalny;
            return null;
        }

        #endregion

        #endregion
    }
}
