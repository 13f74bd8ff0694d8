/*
 * Progress window that runs the cube update for one model on the UI thread once it is shown.
 * Unpublished models are refused with an error. A local cube is republished and any other cube is
 * processed. The window closes itself on every path.
 */
using System;
using System.Windows.Forms;
using MireMex.Managers;
using MireMex.Model;

using Lib.LogObjects;

namespace MireMex.Dialogs
{
    public partial class ProcesowanieKostkiPostep : Form
    {
        private readonly Model.Model _model;

        public ProcesowanieKostkiPostep(Model.Model model)
        {
            InitializeComponent();
            Lib.MenadzerJezykow.Instance.ApplyForForm(this);
            _model = model;
            lbProcesowanieKostki.Text = string.Format(Lib.MenadzerJezykow.Instance.GetMsg(this, "TrwaAktualizowanie"), model.Nazwa);
        }

        private void ProcesowanieKostek_Shown(object sender, EventArgs e)
        {
            // Invalidate plus DoEvents lets the label with the model name paint before the
            // synchronous update blocks the UI thread.
            lbProcesowanieKostki.Invalidate();
            this.Invalidate();
            Application.DoEvents();

            if (!_model.Opublikowany)
            {
                Lib.Komunikaty.ShowError(Lib.MenadzerJezykow.Instance.GetMsg(this,
                    "ModelNieopublikowany"));
                this.Close();
            }
            else
            {
                try
                {
                    // A model without a KostkaOLAP also takes the ProcesujKostkeOLAP branch.
                    if (_model.KostkaOLAP != null &&
                        (_model.KostkaOLAP.SerwerKostek is Model.Serwery.SerwerKostekLocalCube))
                    {
                        _model.PublikujKostkeOLAP();
                    }
                    else
                        _model.ProcesujKostkeOLAP();

                    // Success is confirmed to the user only when the configuration asks for it.
                    if (MenadzerKonfiguracji.Instance.Consts.PotwierdzajProcesowanieKostki)
                    {
                        Lib.Komunikaty.ShowInfo(Lib.MenadzerJezykow.Instance.GetMsg(this, 
                            "ZakonczonoAktualizowanie"));
                    }
                }
                catch (Exception ex)
                {
                    // A failure is logged and shown as a warning, and the window still closes
                    // below.
                    Lib.Log.Add(this.GetType(), Kategoria.Error, Lib.MenadzerJezykow.Instance.GetMsg(this,
                        "BladProcesowania"), ex);

                    Lib.Komunikaty.ShowWarning(Lib.MenadzerJezykow.Instance.GetMsg(this, "BladProcesowania"));
                }

                this.Close();
            }
        }
    }
}
