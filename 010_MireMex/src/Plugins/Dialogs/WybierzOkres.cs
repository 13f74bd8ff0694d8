/*
 * Edits the analysis period of a WtyczkaKostka. The constructor turns projekt.Okres and its dates
 * into a checked radio button. One shared CheckedChanged handler then enables only the date
 * pickers that option uses. btOK_Click validates those dates before writing Okres, DataOd and
 * DataDo back. Invalid input keeps the dialog open, and Anuluj leaves projekt unchanged.
 */
using Lib;
using MireMex.Plugins.Model;
using System;
using System.Windows.Forms;

namespace MireMex.Plugins.Dialogs
{
    public partial class WybierzOkres : Form
    {
        WtyczkaKostka projekt;

        public WybierzOkres(WtyczkaKostka projekt)
        {
            // Controls must exist before the switch sets them. Setting Checked raises
            // CheckedChanged, which sets the pickers' Enabled state. A period with no case checks
            // no button, so all pickers stay enabled.
            InitializeComponent();
            this.projekt = projekt;
            switch (projekt.Okres)
            {
                case OkresAnalizy.Dowolny:
                    rbDowolnyOkres.Checked = true;
                    break;
                case OkresAnalizy.OstatniMiesiac:
                    rbOstatniMiesiac.Checked = true;
                    break;
                case OkresAnalizy.OstatniRok:
                    rbOstatniRok.Checked = true;
                    break;
                case OkresAnalizy.XDoDzisiaj:
                    rbOdDoDzisiaj.Checked = true;
                    dtpDataOdDoDzisiaj.Value = projekt.DataOd;
                    break;
                case OkresAnalizy.XDoX:
                    rbOdDo.Checked = true;
                    dtpDataOd.Value = projekt.DataOd;
                    dtpDataDo.Value = projekt.DataDo;
                    break;
            }
        }

        private void rbOstatniMiesiac_CheckedChanged(object sender, EventArgs e)
        {
            // All five radio buttons share this handler, and it runs for both the unchecked and
            // the newly checked button. It resets from the current Checked states, so both calls
            // end the same.
            dtpDataDo.Enabled = dtpDataOd.Enabled = dtpDataOdDoDzisiaj.Enabled = false;
            if(rbOdDoDzisiaj.Checked)
            {
                dtpDataOdDoDzisiaj.Enabled = true;
            }
            if (rbOdDo.Checked)
            {
                dtpDataOd.Enabled = true;
                dtpDataDo.Enabled = true;
            }
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            // The first failing check shows its message and returns without closing. Full DateTime
            // values, including time of day, are compared. With rbOdDo, a from-date one day after
            // the to-date fails the third check.
            if(rbOdDoDzisiaj.Checked && dtpDataOdDoDzisiaj.Value > DateTime.Now)
            {
                Komunikaty.ShowError("Podana data \'Od\' jest późniejsza od daty bieżącej", null);
                return;
            }
            else if (rbOdDo.Checked && dtpDataOd.Value > DateTime.Now)
            {
                Komunikaty.ShowError("Podana data \'Od\' jest późniejsza od daty bieżącej", null);
                return;
            }
            else if (rbOdDo.Checked && dtpDataOd.Value > dtpDataDo.Value)
            {
                Komunikaty.ShowError("Podana data \'Od\' jest późniejsza od daty \'Do\'", null);
                return;
            }

            OkresAnalizy ostatni = OkresAnalizy.OstatniMiesiac;
            // Options without dates store these open bounds, and XDoDzisiaj keeps DataDo at
            // MaxValue.
            DateTime okresOd = DateTime.MinValue;
            DateTime okresDo = DateTime.MaxValue;

            if(rbDowolnyOkres.Checked)
                ostatni = OkresAnalizy.Dowolny;
            else if(rbOstatniMiesiac.Checked)
                ostatni = OkresAnalizy.OstatniMiesiac;
            else if(rbOstatniRok.Checked)
                ostatni = OkresAnalizy.OstatniRok;
            else if(rbOdDoDzisiaj.Checked)
            {
                ostatni = OkresAnalizy.XDoDzisiaj;
                okresOd = dtpDataOdDoDzisiaj.Value;
            }
            else if(rbOdDo.Checked)
            {
                ostatni = OkresAnalizy.XDoX;
                okresOd = dtpDataOd.Value;
                okresDo = dtpDataDo.Value;
            }

            projekt.Okres = ostatni;
            projekt.DataOd = okresOd;
            projekt.DataDo = okresDo;

            DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btAnuluj_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
