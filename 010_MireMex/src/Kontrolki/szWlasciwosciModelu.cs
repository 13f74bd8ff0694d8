/*
 * Displays a model's state, its data-source server and its optional OLAP cube server, and lets the
 * user add, edit or remove the cube and export or import the model schema as an .xmd file. Init
 * must run before any button is used, because every handler reads the model it stores. Each
 * handler that changes the model calls Init again to refresh the labels and button states, then
 * raises OnModified(true). Which cube buttons are enabled depends on whether a cube exists and on
 * the cube-server features in the current licence.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Lib;
using LogObjects = Lib.LogObjects;
using MireMex.Model.Serwery;
using MireMex.Managers;
using Licencja;

namespace MireMex.Kontrolki
{
    using MireMex.Model;
    using System.IO;

    public partial class szWlasciwosciModelu : UserControl
    {
        /// <summary>
        /// Subscribers are told of a change with true; export writes a file only and does not raise
        /// it.
        /// </summary>
        public delegate void OnModifiedDelegate(bool modified);
        public event OnModifiedDelegate OnModified;
        /// <summary>
        /// Set only by Init; the click handlers use it without a null check.
        /// </summary>
        MireMex.Model.Model model;

        public szWlasciwosciModelu()
        {
            this.InitializeComponent();
            MenadzerJezykow.Instance.ApplyForControl(this);
        }

        /// <summary>
        /// Runs again after every change, so each branch below must overwrite the controls it is
        /// responsible for.
        /// </summary>
        public void Init(Model _model)
        {
            this.model = _model;
            // The braceless else further down pairs with this outer if, because the inner if
            // already has its own else; the two flags select one of four icon and caption pairs.
            if (this.model.Opublikowany)
                if (this.model.KostkaOLAP == null)
                {
                    pbModelStan.Image = Properties.Resources.model;
                    lTypSerwera.Text = MenadzerJezykow.Instance.GetMsg(this, "ModelOpublikowanyBezKostki");
                }
                else
                {
                    pbModelStan.Image = Properties.Resources.model_kostka;
                    lTypSerwera.Text = MenadzerJezykow.Instance.GetMsg(this, "ModelOpublikowanyZKostka");
                }
            else
                if (this.model.KostkaOLAP == null)
                {
                    pbModelStan.Image = Properties.Resources.model_tymczasowy;
                    lTypSerwera.Text = MenadzerJezykow.Instance.GetMsg(this, "ModelTymczasowyBezKostki");
                }
                else
                {
                    pbModelStan.Image = Properties.Resources.model_tymczasowy_kostka;
                    lTypSerwera.Text = MenadzerJezykow.Instance.GetMsg(this, "ModelTymczasowyZKostka");
                }

            // The MsSQL and Access checks are independent. For any other server type the
            // data-source value labels keep whatever text they already had.
            if (this.model.SerwerDanych is SerwerDanychMsSQL)
            {
                pbZrodloDanych.Image = Properties.Resources.serwer_mssql;
                SerwerDanychMsSQL serwer = (SerwerDanychMsSQL)model.SerwerDanych;
                lSqlLokalizacjaWartosc.Text = serwer.Adres;
                lSqlTypSerweraWartosc.Text = MenadzerJezykow.Instance.GetMsg(this, "SQLServer");
                // An authorisation type not listed here leaves the previous label text in place.
                switch (serwer.Autoryzacja.TypAutoryzacji)
                {
                    case Serwery.TypAutoryzacjiSQL.taAutoryzacjaSQL:
                        lSqlSposobAutoryzacjiWartosc.Text = MenadzerJezykow.Instance.GetMsg(this, "AutoryzacjaSQL");
                        break;
                    case Serwery.TypAutoryzacjiSQL.taAutoryzacjaWidows:
                        lSqlSposobAutoryzacjiWartosc.Text = MenadzerJezykow.Instance.GetMsg(this, "AutoryzacjaWindows");
                        break;
                }
            }
            if (this.model.SerwerDanych is SerwerDanychMsAccess)
            {
                pbZrodloDanych.Image = Properties.Resources.serwer_access;
                SerwerDanychMsAccess serwer = (SerwerDanychMsAccess)model.SerwerDanych;
                lSqlLokalizacjaWartosc.Text = serwer.Lokalizacja;
                lSqlTypSerweraWartosc.Text = MenadzerJezykow.Instance.GetMsg(this, "Access");
                lSqlSposobAutoryzacjiWartosc.Text = MenadzerJezykow.Instance.GetMsg(this, "Domyslny");
            }

            if (this.model.KostkaOLAP != null)
            {
                if (this.model.KostkaOLAP.SerwerKostek is MireMex.Model.Serwery.SerwerKostekAnalysisServices)
                {
                    pbSerwerOLAP.Image = Properties.Resources.serwer_kostek_as;
                    SerwerKostekAnalysisServices serwer = (SerwerKostekAnalysisServices)model.KostkaOLAP.SerwerKostek;
                    lOLAPLokalizacjaWartosc.Text = serwer.Adres;
                    lOLAPTypSerweraWartosc.Text = MenadzerJezykow.Instance.GetMsg(this, "AnalysisServices");
                    // These OLAP authorisation captions are fixed Polish strings and do not come
                    // from MenadzerJezykow, unlike the other captions.
                    switch (serwer.Autoryzacja.TypAutoryzacji)
                    {
                        case Serwery.TypAutoryzacjiOLAP.taAutoryzacjaWidows:
                            lOLAPSposobAutoryzacjiWartosc.Text = "Autoryzacja Windows";
                            break;
                        case Serwery.TypAutoryzacjiOLAP.taAutoryzacjaZPytaniem:
                            lOLAPSposobAutoryzacjiWartosc.Text = "Pytaj o login i hasło użytkownika";
                            break;
                        case Serwery.TypAutoryzacjiOLAP.taInnyUzytkownik:
                            lOLAPSposobAutoryzacjiWartosc.Text = "Inny użytkownik";
                            break;
                    }
                }
                if (this.model.KostkaOLAP.SerwerKostek is MireMex.Model.Serwery.SerwerKostekLocalCube)
                {
                    pbSerwerOLAP.Image = Properties.Resources.serwer_kostek_lokalny;
                    SerwerKostekLocalCube serwer = (SerwerKostekLocalCube)model.KostkaOLAP.SerwerKostek;
                    lOLAPLokalizacjaWartosc.Text = serwer.Lokalizacja;
                    lOLAPTypSerweraWartosc.Text = MenadzerJezykow.Instance.GetMsg(this, "LokalnyPlik") + " *.cub";
                    lOLAPSposobAutoryzacjiWartosc.Text = MenadzerJezykow.Instance.GetMsg(this, "Domyslny");
                }

                // A model holds at most one cube, so Add is off here. Edit needs the licence
                // feature for this cube's server type. For example, a LocalCube cube under a
                // licence with only the Analysis Services feature leaves Edit disabled, while
                // Remove stays enabled.
                this.bDodajKostke.Enabled = false;
                this.bEdytujKostke.Enabled = (this.model.KostkaOLAP.SerwerKostek is MireMex.Model.Serwery.SerwerKostekLocalCube && MenadzerLicencji.Instance.Licencja.FeatureSerweryKostekLocalCube)
                                              || ((this.model.KostkaOLAP.SerwerKostek is MireMex.Model.Serwery.SerwerKostekAnalysisServices && MenadzerLicencji.Instance.Licencja.FeatureSerweryKostekAnalysisServices));
                this.bUsunKostke.Enabled = true;
            }
            else
            {
                // The OLAP labels are cleared so that a removed cube leaves no stale text behind.
                pbSerwerOLAP.Image = null;
                lOLAPLokalizacjaWartosc.Text = "";
                lOLAPTypSerweraWartosc.Text = "";
                lOLAPSposobAutoryzacjiWartosc.Text = "";

                // Adding is allowed if the licence permits either cube server type.
                this.bDodajKostke.Enabled = MenadzerLicencji.Instance.Licencja.FeatureSerweryKostekLocalCube || MenadzerLicencji.Instance.Licencja.FeatureSerweryKostekAnalysisServices;
                this.bEdytujKostke.Enabled = false;
                this.bUsunKostke.Enabled = false;
            }

            this.tbOpisModelu.Text = this.model.OpisUzytkownika;
        }

        private void bDodajKostke_Click(object sender, EventArgs e)
        {
            // A new cube always starts with ROLAP processing, whichever server the dialog returns.
            DodajEdytujSerwerKostek fp = new MireMex.Model.Serwery.DodajEdytujSerwerKostek(model.NazwaSQL);
            if (fp.ShowDialog() == DialogResult.OK)
            {
                model.KostkaOLAP = new KostkaOLAP(fp.SerwerKostek, MireMex.Model.TypProcesowaniaKostki.ROLAP);
                this.Init(model);
                if (OnModified != null) OnModified(true);
            }
        }

        private void bEdytujKostke_Click(object sender, EventArgs e)
        {
            // Only the server is replaced; the existing KostkaOLAP object and its processing type
            // are kept.
            DodajEdytujSerwerKostek fp = new MireMex.Model.Serwery.DodajEdytujSerwerKostek(model.NazwaSQL, model.KostkaOLAP.SerwerKostek);
            if (fp.ShowDialog() == DialogResult.OK)
            {
                model.KostkaOLAP.SerwerKostek = fp.SerwerKostek;
                this.Init(model);
                if (OnModified != null) OnModified(true);
            }
        }

        private void bUsunKostke_Click(object sender, EventArgs e)
        {
            // Nothing changes unless the user confirms; removal is just setting KostkaOLAP to
            // null.
            if (Komunikaty.ShowQuestionYesNo(MenadzerJezykow.Instance.GetMsg(this, "CzyUsunacKostke")) == DialogResult.Yes)
            {
                model.KostkaOLAP = null;
                this.Init(model);
                if (OnModified != null) OnModified(true);
            }
        }

        private void bEksportujModel_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.FileName = model.Nazwa + ".xmd";
            sfd.InitialDirectory = MenadzerKonfiguracji.Instance.Consts.SciezkaSchematowModeliSZ;
            sfd.Filter = MenadzerJezykow.Instance.GetMsg(this, "ModeleIxdavel") +"|*.xmd";
            if (sfd.ShowDialog() == DialogResult.OK)
                File.WriteAllText(sfd.FileName, "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + model.SerializeWithMembers().OuterXml);
        }

        private void bImportujModel_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = MenadzerJezykow.Instance.GetMsg(this, "ModeleIxdavel") + "|*.xmd";
            ofd.InitialDirectory = MenadzerKonfiguracji.Instance.Consts.SciezkaSchematowModeliSZ;
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                // This local string shadows the field, so the field is reached through this.model
                // from here on.
                string model = File.ReadAllText(ofd.FileName);
                // Only this exact declaration is removed; any other prologue is passed to
                // Deserialize unchanged.
                if (model.StartsWith(@"<?xml version=""1.0"" encoding=""UTF-8""?>")) model = model.Substring(@"<?xml version=""1.0"" encoding=""UTF-8""?>".Length);

                MireMex.Model.Model nowyModel = null;
                // On a parse failure the error is logged and shown, and the current model is left
                // untouched.
                try
                {
                    nowyModel = MireMex.Model.Model.Deserialize(int.MinValue, int.MinValue, "", "", false, model);
                }
                catch (Exception err)
                {
                    Log.Add(GetType(), LogObjects.Kategoria.Blad, MenadzerJezykow.Instance.GetMsg(this, "BladOtwieraniaXMD"), err);
                    Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "BladOtwieraniaXMD"), err);
                    return;
                }
                if (nowyModel != null)
                {
                    // The order matters: first copy the imported definition into this model and
                    // clear its object identifiers. Then re-initialise the structure editor four
                    // parents up; the cast throws if the control is hosted elsewhere. Finally move
                    // the existing attribute values to the deleted list before the imported list
                    // replaces them.
                    this.model.AktualizujImportowanymModelem(nowyModel);
                    this.model.ModelBiznesowy.WyczyscIdentyfikatoryObiektow();
                    ((MireMex.Model.Struktura.EdytujStruktureModelu)this.Parent.Parent.Parent.Parent).Init();
                    this.model.PrzeniesWszystkieWartosciAtrybutowDoUsunietych(null);

                    this.model.ListaWartosciAtrybutowWymiarow = nowyModel.ListaWartosciAtrybutowWymiarow;

                    // The imported values still point at nowyModel, so each one is re-parented and
                    // queues an add operation against this model.
                    foreach (WartoscAtrybutuWymiaru wa in this.model.ListaWartosciAtrybutowWymiarow)
                    {
                        wa.Model = this.model;
                        wa.DodajOperacjeDodaniaWartosciAtrybutuWymiaru();
                    }
                    if (OnModified != null) OnModified(true);
                }
            }
        }
    }
}
