/*
 * Lets the user pick a data server and one of its models, and add, edit, delete or copy models
 * there. The constructor fills cbSerwer with the servers the licence allows, selects the default
 * server and model, and loads the model list; later server changes reload the list through
 * cbSerwer_SelectedIndexChanged. Every change of list selection goes through
 * UstalAktywnoscKontrolek, which enables the buttons and sizes the description strip. Accepting
 * loads the full model into _model, which callers read through Model after the dialog closes.
 * Copying reuses the loaded model as the copy, creates its database, and then copies data with
 * cross-database SQL on MS SQL or by copying the .mdb file otherwise.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Lib;
using LogObjects = Lib.LogObjects;
using MireMex.Model;
using MireMex.Model.Serwery;
using MireMex.Model.Struktura.Uprawnienia;
using MireMex.Model.Struktura.Uprawnienia.Menadzer;
using MireMex.Model.Zrodla;
using MireMex.Managers;
using MireMex.Kontrolki;

namespace MireMex.Dialogs
{
    public partial class WyborModelu : Form
    {
        /// <summary>
        /// Full model for the chosen list item, loaded through MenadzerModelu.PobierzModel; stays
        /// null until a default model is found or the accept button is used.
        /// </summary>
        private Model.Model _model;
        /// <summary>
        /// Passed as the third argument of each PobierzListeModeli call, in the constructor and on
        /// every server change.
        /// </summary>
        private readonly bool _tylkoOpublikowane;

        /// <summary>
        /// Can already be non-null after a cancel, because the constructor preloads the default
        /// model when it is found in the list.
        /// </summary>
        public Model.Model Model
        {
            get { return _model; }
        }

        /// <summary>
        /// Lets a caller relabel the accept button to suit the action the dialog is opened for.
        /// </summary>
        public string AcceptButtonText
        {
            get
            {
                return bOtworzModelDoProjektowania.Text;
            }
            set
            {
                bOtworzModelDoProjektowania.Text = value;
            }
        }

        /// <summary>
        /// tylkoWybor hides the four model management buttons. Any exception while loading is only
        /// logged, so the dialog still opens with whatever servers and models were loaded before
        /// the failure.
        /// </summary>
        public WyborModelu(bool tylkoOpublikowane, bool tylkoWybor)
        {
            InitializeComponent();
            // Runs after InitializeComponent so that the controls it translates already exist.
            Lib.MenadzerJezykow.Instance.ApplyForForm(this);
            _tylkoOpublikowane = tylkoOpublikowane;
            _model = null;
            try
            {
                //Wypelnienie listy serwerów

                foreach (ISerwerDanych o in MenadzerKonfiguracji.Instance.ListaSerwerowDanych.Values)
                {
                    ISerwerDanych sd = o as ISerwerDanych;

                    // Servers are skipped when the licence lacks the matching feature; server
                    // types other than these two are added without a licence check.
                    if (sd is SerwerDanychMsAccess && !Licencja.MenadzerLicencji.Instance.Licencja.FeatureDodajPrzegladajSerweryDanychMsAccess)
                    {
                        continue;
                    }
                    else if (sd is SerwerDanychMsSQL &&
                             !Licencja.MenadzerLicencji.Instance.Licencja.FeatureDodajPrzegladajSerweryDanychMsSQL)
                    {
                        continue;
                    }
                    cbSerwer.Items.Add(sd);
                }
                //Ustalenie serwera domyślnego
                if (cbSerwer.Items.Count > 0)
                {
                    // A null default leaves no server selected. The loop below lowercases only the
                    // server name, so the stored default matches when it is held in lower case.
                    if (MenadzerKonfiguracji.Instance.Consts.DomyslnySerwerDanych == null)
                        cbSerwer.SelectedIndex = -1;
                    else
                    {
                        foreach (ISerwerDanych o in cbSerwer.Items)
                        {
                            if (o.NazwaSerwera.ToLower() == MenadzerKonfiguracji.Instance.Consts.DomyslnySerwerDanych)
                            {
                                // The SelectedIndexChanged handler is already attached, so this
                                // selection runs cbSerwer_SelectedIndexChanged; the Clear below
                                // stops the models from being listed twice.
                                cbSerwer.SelectedIndex = cbSerwer.Items.IndexOf(o);
                                break;
                            }
                        }
                    }
                    // With exactly one licensed server and no matched default, that server is
                    // picked, e.g. Items.Count 1 gives index 0.
                    if (cbSerwer.SelectedIndex == -1 && cbSerwer.Items.Count == 1)
                        cbSerwer.SelectedIndex = 0;
                    //Wypełnienie listy modeli
                    lbListaModeli.Items.Clear();
                    if (cbSerwer.SelectedIndex > -1)
                    {
                        // A null result leaves the list empty and no default model is sought.
                        List<ModelInfo> modele = MireMex.Model.MenadzerModelu.Instance.PobierzListeModeli(((ISerwerDanych) cbSerwer.SelectedItem), false, _tylkoOpublikowane);
                        if (modele != null)
                            lbListaModeli.Items.AddRange(modele.ToArray());

                        //Ustalenie modelu domyślnego
                        if (lbListaModeli.Items.Count > 0)
                        {
                            // The default model is matched by Identyfikator, not by name;
                            // selecting it runs UstalAktywnoscKontrolek through the list's
                            // SelectedIndexChanged handler.
                            if (MenadzerKonfiguracji.Instance.Consts.DomyslnyModel == null)
                                lbListaModeli.SelectedIndex = -1;
                            else
                            {
                                foreach (ModelInfo mi in lbListaModeli.Items)
                                    if (mi.Identyfikator == MenadzerKonfiguracji.Instance.Consts.DomyslnyModel.Identyfikator)
                                    {
                                        lbListaModeli.SelectedIndex = lbListaModeli.Items.IndexOf(mi);
                                        break;
                                    }

                                // Loads the full default model so that Model returns it even if
                                // the user accepts nothing.
                                if (lbListaModeli.SelectedItem != null)
                                    _model = MireMex.Model.MenadzerModelu.Instance.PobierzModel(((ISerwerDanych)cbSerwer.SelectedItem), ((ModelInfo)lbListaModeli.SelectedItem).Identyfikator);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is written to the log and not shown to the user.
                Log.Add(GetType(), LogObjects.Kategoria.Blad, Lib.MenadzerJezykow.Instance.GetMsg(this, "BladInicjowaniaOkna"), ex);
            }
            if (tylkoWybor == true)
            {
                bModelDodaj.Visible = false;
                bModelUsun.Visible = false;
                bModelWlasciwosci.Visible = false;
                bModelKopiuj.Visible = false;

                //Trochę pozmieniać rozmiar komponentów
                groupBox1.Width = 429;
                // The list and group box start at x = 12, so 12 + 429 = 441 reaches across the
                // area freed by the hidden buttons.
                lbListaModeli.Width = 429;
            }
        }

        /// <summary>
        /// Uses the full model management mode.
        /// </summary>
        public WyborModelu(bool tylkoOpublikowane)
            : this(tylkoOpublikowane, false)
        {
        }
        
        /// <summary>
        /// Lists every model and uses the full model management mode.
        /// </summary>
        public WyborModelu()
            : this(false, false)
        {
        }

        /// <summary>
        /// Doubles each closing bracket so a name fits inside [ ] in T-SQL, e.g. "a]b" becomes
        /// "a]]b"; null is returned unchanged.
        /// </summary>
        private static string EscapujNazwe(string nazwa)
        {
            return nazwa == null ? nazwa : nazwa.Replace("]", "]]");
        }

        /// <summary>
        /// Every action except Zamknij needs a selected server; properties, delete, copy and accept
        /// also need a selected model. The description label is shown only for a model with a
        /// non-empty OpisUzytkownika, and the bottom panel grows to fit it.
        /// </summary>
        private void UstalAktywnoscKontrolek()
        {
            ModelInfo mi = (ModelInfo)lbListaModeli.SelectedItem;
            lbListaModeli.Enabled = (cbSerwer.SelectedIndex != -1);
            bModelDodaj.Enabled = (cbSerwer.SelectedIndex != -1);
            bModelWlasciwosci.Enabled = (cbSerwer.SelectedIndex != -1 && lbListaModeli.SelectedIndex != -1);
            bModelUsun.Enabled = (cbSerwer.SelectedIndex != -1 && lbListaModeli.SelectedIndex != -1);
            bModelKopiuj.Enabled = (cbSerwer.SelectedIndex != -1 && lbListaModeli.SelectedIndex != -1);
            bOtworzModelDoProjektowania.Enabled = (cbSerwer.SelectedIndex != -1 && lbListaModeli.SelectedIndex != -1);
            lbOpisModelu.Text = mi != null ? mi.OpisUzytkownika : "";
            if(lbOpisModelu.Text != "")
            {
                lbOpisModelu.Visible = true;
                Graphics g = lbOpisModelu.CreateGraphics();
                // Measures the text wrapped to the label width; the label height is that measure
                // rounded plus 4, e.g. 26.4 px gives 30.
                SizeF siz = g.MeasureString(lbOpisModelu.Text, lbOpisModelu.Font, lbOpisModelu.Width);
                lbOpisModelu.Height = (int)Math.Round(siz.Height) + 4;

                // pnlButtons is docked at the bottom, so a taller panel moves its Top up; with a
                // 30 px label the panel becomes 80 px high. The list is then cut to end 6 px above
                // the panel, and the 26 px copy button sits 32 px above it, leaving the same 6 px
                // gap.
                pnlButtons.Height = 50 + lbOpisModelu.Height;
                lbListaModeli.Height = pnlButtons.Top - lbListaModeli.Top - 6;
                bModelKopiuj.Top = pnlButtons.Top - 32;
            }
            else
            {
                // Restores the 50 px panel that holds only the accept and close buttons.
                lbOpisModelu.Visible = false;
                pnlButtons.Height = 50;
                lbListaModeli.Height = pnlButtons.Top - lbListaModeli.Top - 6;
                bModelKopiuj.Top = pnlButtons.Top - 32;
            }
        }

        /// <summary>
        /// Clearing first keeps the previous server's models from staying listed. On a null result
        /// only the four named buttons are disabled and UstalAktywnoscKontrolek is not called.
        /// </summary>
        private void cbSerwer_SelectedIndexChanged(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            lbListaModeli.Items.Clear();
            if (cbSerwer.SelectedItem != null)
            {
                List<ModelInfo> modele = MireMex.Model.MenadzerModelu.Instance.PobierzListeModeli(((ISerwerDanych)cbSerwer.SelectedItem), false, _tylkoOpublikowane);
                if (modele == null)
                {
                    Komunikaty.ShowError(Lib.MenadzerJezykow.Instance.GetMsg(this, "PolaczenieNieNawiazane"), null);
                    bModelDodaj.Enabled = false;
                    bModelWlasciwosci.Enabled = false;
                    bModelUsun.Enabled = false;
                    bOtworzModelDoProjektowania.Enabled = false;
                }
                else
                {
                    lbListaModeli.Items.AddRange(modele.ToArray());
                    UstalAktywnoscKontrolek();
                }
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Supplies the icon SmartComboBox draws for an item, chosen by the server's type; other
        /// server types get no icon.
        /// </summary>
        private Bitmap cbSerwer_GetItemIcon(int index)
        {
            if (cbSerwer.Items[index] is SerwerDanychMsSQL)
                return Properties.Resources.serwer_mssql;
            else if (cbSerwer.Items[index] is SerwerDanychMsAccess)
                return Properties.Resources.serwer_access;
            return null;
        }

        /// <summary>
        /// Returns without closing when either selection is missing. Setting DialogResult here
        /// matters when this runs from a double-click, since then the button's own DialogResult
        /// plays no part.
        /// </summary>
        private void bOtworzModelDoProjektowania_Click(object sender, EventArgs e)
        {
            if (cbSerwer.SelectedItem == null || lbListaModeli.SelectedItem == null)
                return;
            _model = MireMex.Model.MenadzerModelu.Instance.PobierzModel(((ISerwerDanych)cbSerwer.SelectedItem), ((ModelInfo)lbListaModeli.SelectedItem).Identyfikator);
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// The button's DialogResult is Cancel and it is the form's CancelButton, so closing with
        /// it or with Esc reports Cancel.
        /// </summary>
        private void bAnuluj_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Opens DodajModel bound to the current server; on OK the new model's info is appended and
        /// selected, which updates the buttons.
        /// </summary>
        private void bModelDodaj_Click(object sender, EventArgs e)
        {
            Model.Struktura.DodajModel dm = new Model.Struktura.DodajModel();
            dm.SetSerwer((ISerwerDanych)cbSerwer.SelectedItem);
            if (dm.ShowDialog() == DialogResult.OK)
            {
                lbListaModeli.Items.Add(dm.Model.GetInfo());
                lbListaModeli.SelectedIndex = lbListaModeli.Items.Count - 1;
            }
        }

        /// <summary>
        /// Whatever the result of the edit dialog, the selected item's name and cube flag are
        /// refreshed from m, and Refresh redraws it with the matching icon.
        /// </summary>
        private void bModelWlasciwosci_Click(object sender, EventArgs e)
        {
            if (lbListaModeli.SelectedItem != null)
            {
                ISerwerDanych serwerDanych = (ISerwerDanych)cbSerwer.SelectedItem;
                ModelInfo mi = (ModelInfo)lbListaModeli.SelectedItem;
                Model.Model m = MireMex.Model.MenadzerModelu.Instance.PobierzModel(serwerDanych, mi.Identyfikator);
                Model.Struktura.DodajModel form = new Model.Struktura.DodajModel(m);
                form.ShowDialog();
                (((ModelInfo)lbListaModeli.SelectedItem)).Nazwa = m.Nazwa;
                (((ModelInfo)lbListaModeli.SelectedItem)).KostkaOLAP = (m.KostkaOLAP != null);
                lbListaModeli.Refresh();
            }
        }

        /// <summary>
        /// Asks for confirmation, loads the model and removes its list item only when UsunModel
        /// reports success.
        /// </summary>
        private void bModelUsun_Click(object sender, EventArgs e)
        {
            if (lbListaModeli.SelectedIndex == -1)
                return;

            if (Komunikaty.ShowQuestionYesNo(MenadzerJezykow.Instance.GetMsg(this, "CzyNaPewnoUsunac")) == DialogResult.Yes)
            {
                Cursor.Current = Cursors.WaitCursor;
                ModelInfo mi = (ModelInfo)lbListaModeli.SelectedItem;
                Model.Model m = MireMex.Model.MenadzerModelu.Instance.PobierzModel(((ISerwerDanych)cbSerwer.SelectedItem), mi.Identyfikator);
                bool usunieto = false;
                if (m != null)
                    if (MireMex.Model.MenadzerModelu.Instance.UsunModel(((ISerwerDanych)cbSerwer.SelectedItem), m))
                    {
                        lbListaModeli.Items.RemoveAt(lbListaModeli.SelectedIndex);
                        usunieto = true;
                    }

                // When the deleted model had an OLAP cube, the first ZrodloModel in ListaZrodel2
                // with the same server and identifier is replaced by a ZrodloKostek on the cube's
                // server, and the configuration is saved.
                if (usunieto && (m != null) && (m.KostkaOLAP != null))
                    foreach (string key in MenadzerKonfiguracji.Instance.ListaZrodel2.Keys)
                        if (MenadzerKonfiguracji.Instance.ListaZrodel2[key] is ZrodloModel)
                        {
                            ZrodloModel zm = (ZrodloModel)MenadzerKonfiguracji.Instance.ListaZrodel2[key];
                            if (zm.Serwer.Porownaj(mi.SerwerDanych) && zm.Identyfikator == mi.Identyfikator)
                            {
                                MenadzerKonfiguracji.Instance.ListaZrodel2[key] = new ZrodloKostek(key, zm.KostkaOLAP.SerwerKostek, m.NazwaSQL, m.NazwaSQL);
                                MenadzerKonfiguracji.Instance.ZapiszZmiany();
                                break;
                            }
                        }
                Cursor.Current = Cursors.Default;
            }
        }

        private void lbListaModeli_SelectedIndexChanged(object sender, EventArgs e)
        {
            UstalAktywnoscKontrolek();
        }

        /// <summary>
        /// Owner-drawn rows, 18 px high: the icon depends on the Opublikowany and KostkaOLAP flags,
        /// giving four cases. The name is drawn 18 px from the left, in white on a selected row and
        /// black otherwise.
        /// </summary>
        private void lbListaModeli_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Index is -1 when the list has no item to draw.
            if (e.Index == -1)
                return;
            ModelInfo mi = ((ModelInfo)lbListaModeli.Items[e.Index]);
            System.Drawing.Image ikona;
            if (mi.Opublikowany)
                ikona = (mi.KostkaOLAP) ? Properties.Resources.model_kostka : Properties.Resources.model;
            else if (mi.KostkaOLAP)
                ikona = Properties.Resources.model_tymczasowy_kostka;
            else
                ikona = Properties.Resources.model_tymczasowy;
            System.Drawing.Brush brush = ((e.State & DrawItemState.Selected) == DrawItemState.Selected) ? System.Drawing.Brushes.White : System.Drawing.Brushes.Black;

            e.DrawBackground();
            e.Graphics.DrawImageUnscaled(ikona, e.Bounds.Left + 2, e.Bounds.Top + 1);
            e.Graphics.DrawString(mi.Nazwa, e.Font, brush, e.Bounds.Left + 18, e.Bounds.Top + 3);
        }

        /// <summary>
        /// Double-clicking a row does the same as the accept button.
        /// </summary>
        private void lbListaModeli_DoubleClick(object sender, EventArgs e)
        {
            this.bOtworzModelDoProjektowania_Click(this.bOtworzModelDoProjektowania, new System.EventArgs());
        }

        /// <summary>
        /// Creates a copy of the selected model under a new name, server and cube chosen in
        /// DodajModel. Once that dialog returns OK, the copy is added to the list unless publishing
        /// or the file copy throws first.
        /// </summary>
        private void bModelKopiuj_Click(object sender, EventArgs e)
        {
            if (lbListaModeli.SelectedIndex == -1)
                return;

            #region Pobranie modelu z wybranej pozycji w liście

            ModelInfo mi = (ModelInfo)lbListaModeli.SelectedItem;
            Model.Model m = MireMex.Model.MenadzerModelu.Instance.PobierzModel(((ISerwerDanych)cbSerwer.SelectedItem), mi.Identyfikator);
            if (m == null)
                return;
            #endregion

            #region Obsługa uprawnień

            // For models with permission control, the current user must be found and belong to the
            // Architekt group type, or the copy stops with an error.
            if (m.PosiadaKontroleUprawnien == true)
            {
                AutentykacjaUzytkownik au = MenadzerAutentykacji.Instance.PobierzUzytkownika(m.SerwerDanych, m.NazwaSQLBazy);
                if (au == null)
                {
                    Komunikaty.ShowError(ModulStartowy.Lang.GetMsg("PodanoBlednyLoginLubHaslo"), null);
                    return;
                }
                if (au.Grupa.Typ != TypGrupy.Architekt)
                {
                    Komunikaty.ShowError(ModulStartowy.Lang.GetMsg("BrakUprawnienDoEdycjiModelu"), null);
                    return;
                }
            }
            #endregion

            // m.NazwaSQLBazy is read again later as the target name, so the source database name
            // is kept here before m's properties are overwritten.
            string tmpNazwaSQLModelu = m.NazwaSQLBazy;
            
            // Passing null as the model makes DodajModel collect fresh settings; only Nazwa,
            // SerwerDanych and KostkaOLAP of its model are used.
            Model.Struktura.DodajModel form = new Model.Struktura.DodajModel(null, ((ISerwerDanych)cbSerwer.SelectedItem), m.KostkaOLAP != null ? m.KostkaOLAP.SerwerKostek : null, false);
            if (form.ShowDialog() == DialogResult.OK)
            {
                //Tworzenie "nowego" modelu
                m.Opublikowany = false;
                // The loaded source object itself becomes the copy, so its publication flag,
                // identifiers, attribute value lists and permission control are reset before the
                // new settings are applied.
                m.Identyfikator = int.MinValue;
                m.IdentyfikatorModeluMacierzystego = int.MinValue;
                m.ListaWartosciAtrybutowWymiarow.Clear();
                m.ListaWartosciAtrybutowWymiarowUsunietych.Clear();
                m.PosiadaKontroleUprawnien = false;

                #region Ustalenie właściwości modelu

                m.Nazwa = form.Model.Nazwa;
                m.SerwerDanych = form.Model.SerwerDanych;
                m.KostkaOLAP = form.Model.KostkaOLAP;

                #endregion

                #region Tworzenie bazy danych MS SQL (jeśli należy)

                // Clearing the shared operation list leaves only the database creation step and
                // the model's own structure steps in it when Publikuj runs.
                MireMex.Model.Struktura.KreatorBazyDanych.Operacje.ListaOperacji.Instance.Operacje.Clear();
                //Dodanie do listy operacji koniecznych do wykonania operacji tworzenia nowej bazy danych
                MireMex.Model.Struktura.KreatorBazyDanych.Operacje.ListaOperacji.Instance.Operacje.Add(new Model.Struktura.KreatorBazyDanych.Operacje.BazaDanych_Utworz());

                //Dodanie do listy operacji konieczjnych do wykonania operacji tworzenia struktury bazy danych specyfcznej dla modelu
                m.UtworzOperacjeKreatoraBazyDanychTworzaceStruktureModelu();

                // An exception from Publikuj is shown and ends the method, so nothing is copied
                // and the copy is not added to the list.
                if (m.SerwerDanych is SerwerDanychMsSQL)
                {
                    bool sukces = true;
                    try
                    {
                        //Wykonanie operacji z listy...
                        m.Publikuj();
                    }
                    catch (Exception ex)
                    {
                        sukces = false;
                        Komunikaty.ShowError(ex.Message, null);
                        return;
                    }
                    if (sukces)
                    {
                        //Nawiązanie nowego połączenia do bazy danych
                        if (m.SerwerDanych.Polaczony("MireMex") || m.SerwerDanych.Polacz("MireMex"))
                        {
                            #region Kopiowanie danych

                            ExcelConnector.PostepOperacji po = new ExcelConnector.PostepOperacji();
                            po.Opis = "Kopiowanie danych";
                            po.Minimum = 0;
                            // One step per dimension, one for the business model when it is used,
                            // and one for measure values, e.g. 3 dimensions with the business
                            // model give 5. Attribute levels also step the bar, so each increment
                            // checks against Maximum.
                            po.Maximum = m.Wymiary.Count + ((!m.ModelBiznesowyNiewykorzystywany) ? 1 : 0) + 1;
                            po.Value = 0;
                            po.Show();
                            po.Invalidate(true);
                            Application.DoEvents();

                            // Walks each dimension's attribute chain from its top attribute
                            // through AtrybutPodrzedny, copying each level's data from the source
                            // database.
                            foreach (Model.Wymiar w in m.Wymiary)
                                for (Model.AtrybutWymiaru a = w.AtrybutWymiaru; a != null; a = a.AtrybutPodrzedny)
                                {
                                    po.Opis = "Kopiowanie danych (wymiar " + a.Nazwa + ")";
                                    if (po.Value < po.Maximum)
                                        po.Value += 1;
                                    po.Invalidate();
                                    Application.DoEvents();
                                    a.KopiujDane(tmpNazwaSQLModelu);
                                }
                            if (!m.ModelBiznesowyNiewykorzystywany)
                            {
                                po.Opis = "Kopiowanie danych (model biznesowy)";
                                if (po.Value < po.Maximum)
                                    po.Value += 1;
                                po.Invalidate();
                                Application.DoEvents();
                                // identity_insert keeps the source ids in the target _model table;
                                // {0} is the source database and {1} the target.
                                m.SerwerDanych.ExecuteNonQuery(String.Format(
@"
                                            set identity_insert [{1}].dbo.[_model] on
                                            insert into [{1}].dbo.[_model] (id,[_model_id],wartosc)
                                            select id,[_model_id],wartosc from [{0}].dbo.[_model]
                                            set identity_insert [{1}].dbo.[_model] off", EscapujNazwe(tmpNazwaSQLModelu), EscapujNazwe(m.NazwaSQLBazy)));
                            }
                            po.Opis = "Kopiowanie danych (wartości miar)";
                            if (po.Value < po.Maximum)
                                po.Value += 1;
                            po.Invalidate();
                            Application.DoEvents();
                            // Columns copied into _dane: id, [_model_id] when the business model
                            // is used, one leaf key per dimension and one column per physical
                            // measure, e.g. "id,[_model_id],[_czas_id],[kwota]".
                            String pola = "id";
                            if (!m.ModelBiznesowyNiewykorzystywany)
                                pola += ",[_model_id]";
                            foreach (Model.Wymiar w in m.Wymiary)
                                pola += ",[_" + EscapujNazwe(w.Leaf.NazwaSQL) + "_id]";
                            foreach (Model.Measure me in m.MiaryFizyczne)
                                pola += ",[" + EscapujNazwe(me.NazwaSQL) + "]";
                            m.SerwerDanych.ExecuteNonQuery(String.Format(
@"
                                        set identity_insert [{1}].dbo.[_dane] on
                                        insert into [{1}].dbo.[_dane] ({2})
                                        select {2} from [{0}].dbo.[_dane]
                                        set identity_insert [{1}].dbo.[_dane] off", EscapujNazwe(tmpNazwaSQLModelu), EscapujNazwe(m.NazwaSQLBazy), pola));
                            if (m.KostkaOLAP != null)
                            {
                                po.Opis = "Aktualizowanie kostki OLAP";
                                po.Invalidate();
                                Application.DoEvents();
                                m.PublikujKostkeOLAP();
                            }
                            // The copy is marked published and saved only after its data is in
                            // place; the connection is closed afterwards.
                            m.Opublikowany = true;
                            MireMex.Model.MenadzerModelu.Instance.ZapiszModel(m.SerwerDanych, m);
                            po.Close();
                            po.Dispose();

                            #endregion

                            //End connection
                            m.SerwerDanych.Rozlacz();
                        }
                    }
                }

                #endregion

                #region Tworzenie nowej bazy danych na dysku (jeśli należy)

                else
                {
                    // Any server that is not MS SQL is cast to the MS Access type here. Data is
                    // copied only when the source .mdb exists in the folder of Lokalizacja and the
                    // target .mdb does not.
                    SerwerDanychMsAccess serwerDanychMsAccess = (SerwerDanychMsAccess)m.SerwerDanych;
                    String dir = System.IO.Path.GetDirectoryName(serwerDanychMsAccess.Lokalizacja);
                    if ((dir != null) && (System.IO.Directory.Exists(dir)))
                    {
                        if (System.IO.File.Exists(dir + "\\" + tmpNazwaSQLModelu + ".mdb"))
                            if (!System.IO.File.Exists(dir + "\\" + m.NazwaSQLBazy + ".mdb"))
                            {
                                #region Kopiowanie danych

                                ExcelConnector.PostepOperacji po = new ExcelConnector.PostepOperacji();
                                po.Opis = "Kopiowanie danych";
                                po.Minimum = 0;
                                po.Maximum = m.Wymiary.Count + ((!m.ModelBiznesowyNiewykorzystywany) ? 1 : 0) + 1;
                                po.Value = 0;
                                po.Show();
                                po.Invalidate(true);
                                Application.DoEvents();
                                try
                                {
                                    // File.Copy with two arguments does not overwrite; on failure
                                    // the progress window is closed, the error shown and the copy
                                    // not added to the list.
                                    System.IO.File.Copy(dir + "\\" + tmpNazwaSQLModelu + ".mdb", dir + "\\" + m.NazwaSQLBazy + ".mdb");
                                }
                                catch (Exception ex)
                                {
                                    po.Close();
                                    po.Dispose();
                                    Komunikaty.ShowError(ex.Message, null);
                                    return;
                                }
                                m.Opublikowany = true;
                                MireMex.Model.MenadzerModelu.Instance.ZapiszModel(m.SerwerDanych, m);

                                if (m.KostkaOLAP != null)
                                {
                                    po.Opis = "Aktualizowanie kostki OLAP";
                                    po.Invalidate();
                                    Application.DoEvents();
                                    m.PublikujKostkeOLAP();
                                }
                                po.Close();
                                po.Dispose();

                                #endregion
                            }
                    }
                }

                #endregion

                // The copy is appended and selected, which runs UstalAktywnoscKontrolek for it.
                lbListaModeli.Items.Add(m.GetInfo());
                lbListaModeli.SelectedIndex = lbListaModeli.Items.Count - 1;
            }
        }
    }
}
