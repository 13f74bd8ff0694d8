/*
 * Dialog for choosing a data server and one of its models, then starting a cube update for that
 * model. The constructor fills cbSerwer from configuration and preselects the configured default
 * server, or the only server if there is just one. It then loads that server's models and
 * preselects the default model. Every later server or model change refreshes the list and calls
 * UstalAktywnoscKontrolek, which enables controls and shows the description. The update button
 * checks the licence for the model's cube server type and opens ProcesowanieKostkiPostep to do the
 * work.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MireMex.Managers;
using MireMex.Model;

using Lib.LogObjects;
using MireMex.Model.Serwery;


namespace MireMex.Dialogs
{
    public partial class ProcesowanieKostkiModel : Form
    {

        public ProcesowanieKostkiModel()
        {
            InitializeComponent();
            Lib.MenadzerJezykow.Instance.ApplyForForm(this);

            try
            {

                cbSerwer.Items.Clear();

                foreach (ISerwerDanych serwer in MenadzerKonfiguracji.Instance.ListaSerwerowDanych.Values)
                {
                    ISerwerDanych s = serwer;
                    cbSerwer.Items.Add(s);
                }

                if (cbSerwer.Items.Count > 0)
                {
                    // When no default server is configured, nothing is selected here. The list and
                    // update button then stay disabled unless the single-server rule below picks a
                    // server.
                    if (MenadzerKonfiguracji.Instance.Consts.DomyslnySerwerDanych == null)
                    {
                        // Gdy nie podano domyślnego wyboru
                        cbSerwer.SelectedIndex = -1;
                    }
                    else
                    {
                        foreach (object o in cbSerwer.Items)
                        {
                            ISerwerDanych serwer = (ISerwerDanych)o;

                            // The configured name is compared with the lower-cased server name, so
                            // it matches only if it is stored in lower case. For example, a server
                            // named SQL01 is picked by sql01 but not by SQL01.
                            if (MenadzerKonfiguracji.Instance.Consts.DomyslnySerwerDanych == serwer.NazwaSerwera.ToLower())
                            {
                                // Setting SelectedIndex raises cbSerwer_SelectedIndexChanged,
                                // which already loads this server's models. The list is cleared
                                // and loaded again below.
                                cbSerwer.SelectedIndex = cbSerwer.Items.IndexOf(serwer);
                                break;
                            }
                        }
                    }

                    if (cbSerwer.SelectedIndex == -1 && cbSerwer.Items.Count == 1)
                    {
                        cbSerwer.SelectedIndex = 0;
                    }

                    lbListaModeli.Items.Clear();

                    List<ModelInfo> models = MenadzerModelu.Instance.PobierzListeModeli((ISerwerDanych)cbSerwer.SelectedItem, true, true);

                    if (models != null)
                    {
                        lbListaModeli.Items.AddRange(models.ToArray());
                    }

                    if (lbListaModeli.Items.Count > 0)
                    {
                        if (MenadzerKonfiguracji.Instance.Consts.DomyslnyModel == null)
                        {
                            lbListaModeli.SelectedIndex = 0;
                        }
                        else
                        {
                            foreach (ModelInfo m in lbListaModeli.Items)
                            {
                                // A model is preselected only when both its server (compared with
                                // Porownaj) and its Identyfikator match the configured default. If
                                // none matches, no model is selected and the update button stays
                                // disabled.
                                if (m.SerwerDanych.Porownaj(MenadzerKonfiguracji.Instance.Consts.DomyslnyModel.SerwerDanych)
                                    && m.Identyfikator == MenadzerKonfiguracji.Instance.Consts.DomyslnyModel.Identyfikator)
                                {
                                    lbListaModeli.SelectedIndex = lbListaModeli.Items.IndexOf(m);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure while filling the lists is only logged, and the window still opens
                // with whatever was loaded.
                Lib.Log.Add(this.GetType(), Kategoria.Error, Lib.MenadzerJezykow.Instance.GetMsg(this, "BladInicjacjiOkna"), ex);
            }
        }


        /// <summary>
        /// Ustala aktywnoacje kontrolek.
        /// </summary>
        private void UstalAktywnoscKontrolek()
        {
            // The list is usable only once a server is chosen. The update button needs both a
            // server and a model. The description box follows the selected model and is emptied
            // when no model is selected.
            ModelInfo selectedModel = (ModelInfo)lbListaModeli.SelectedItem;

            lbListaModeli.Enabled = !(cbSerwer.SelectedIndex == -1);
            bProcesujKostke.Enabled = cbSerwer.SelectedIndex != -1 && !(lbListaModeli.SelectedIndex == -1);
            tbOpisModelu.Text = (selectedModel != null) ? selectedModel.OpisUzytkownika : "";
        }

        private void cbSerwer_SelectedIndexChanged(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // The list is emptied first so no models from the previous server remain. Clearing
            // also drops the model selection, so the button stays disabled until a new model is
            // picked.
            lbListaModeli.Items.Clear();
            if (cbSerwer.SelectedItem != null)
            {
                List<ModelInfo> models = MenadzerModelu.Instance.PobierzListeModeli((ISerwerDanych)cbSerwer.SelectedItem, true, true);

                if (models != null)
                {
                    lbListaModeli.Items.AddRange(models.ToArray());
                }
            }
            Cursor.Current = Cursors.Default;
            UstalAktywnoscKontrolek();
        }

        private Bitmap cbSerwer_GetItemIcon(int index)
        {
            // The icon depends on the runtime type of the server item. Servers that are neither MS
            // SQL nor Access get null.
            if (cbSerwer.Items[index] is SerwerDanychMsSQL)
                return Properties.Resources.serwer_mssql;
            else if (cbSerwer.Items[index] is SerwerDanychMsAccess)
                return Properties.Resources.serwer_access;
            else
            {
                return null;
            }
        }

        private void bProcesujKostke_Click(object sender, EventArgs e)
        {
            try
            {
                ModelInfo selectedModel = (ModelInfo)lbListaModeli.SelectedItem;
                Model.Model model = MenadzerModelu.Instance.PobierzModel((ISerwerDanych)cbSerwer.SelectedItem, selectedModel.Identyfikator);

                // && binds tighter than ||, so an update is allowed only for a local cube with the
                // local-cube feature or an Analysis Services cube with the AS feature. Any other
                // cube server type is refused.
                if (model.KostkaOLAP.SerwerKostek is SerwerKostekLocalCube && Licencja.MenadzerLicencji.Instance.Licencja.FeatureAktualizujKostkiLokalne ||
                    model.KostkaOLAP.SerwerKostek is SerwerKostekAnalysisServices && Licencja.MenadzerLicencji.Instance.Licencja.FeatureAktualizujKostkiAS)
                {
                    ProcesowanieKostkiPostep processing = new ProcesowanieKostkiPostep(model);
                    // Show is modeless, so this dialog stays open while the progress window does
                    // the work in its Shown handler.
                    processing.Show();
                }
                else
                {
                    Lib.Komunikaty.ShowError(Lib.MenadzerJezykow.Instance.GetMsg(this, "BrakUprawnien"));
                }
            }
            catch (Exception ex)
            {
                // Exceptions from loading the model or checking the licence end up here and are
                // shown to the user.
                Lib.Komunikaty.ShowError("Błąd", ex);
            }
        }

        private void bAnuluj_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void lbListaModeli_SelectedIndexChanged(object sender, EventArgs e)
        {
            UstalAktywnoscKontrolek();
        }

        /// <summary>
        /// Rysowanie ikony obok pozycji w liście rozwijającego menu (dzięki flacie DrawMode.OwnerDrawFixed).
        /// </summary>
        private void lbListaModeli_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Nothing is drawn for index -1, which the event can pass when there is no item to
            // draw.
            if (e.Index == -1)
                return;

            ModelInfo m = (ModelInfo)lbListaModeli.Items[e.Index];
            Image i;

            // The icon shows whether the model is published and whether it has an OLAP cube,
            // giving four variants.
            if (m.Opublikowany)
                i = m.KostkaOLAP ? Properties.Resources.model_kostka : Properties.Resources.model;
            else
                i = m.KostkaOLAP ? Properties.Resources.model_tymczasowy_kostka : Properties.Resources.model_tymczasowy;

            Brush b = (e.State & DrawItemState.Selected) == DrawItemState.Selected ? Brushes.White : Brushes.Black;

            e.DrawBackground();
            e.Graphics.DrawImageUnscaled(i, e.Bounds.Left + 2, e.Bounds.Top + 1);
            // White text sits on the selection highlight drawn by DrawBackground. The text starts
            // 18 px in, just past the 16 px icon drawn at 2 px.
            e.Graphics.DrawString(m.Nazwa, e.Font, b, e.Bounds.Left + 18, e.Bounds.Top + 3);
        }
    }
}
