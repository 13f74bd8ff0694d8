/*
 * Lets a user edit a model in two modes: designing its structure (Projektowanie) and mapping it
 * onto the active Excel workbook (Mapowanie). GetInstance builds the control, and Init fills the
 * header, shows the button row and editor for the chosen context, and hooks Excel events the first
 * time it runs. The button handlers move between the modes and publish, save or restore the model
 * or the workbook mapping, all working through the shared fields model, activeWorkBook and
 * context. Closing asks about unsaved changes, saves settings and unhooks Excel events, then
 * either raises OnClose or disposes the static instance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MireMex.Model.Serwery;
using MireMex.Model.Zrodla;
using MireMex.Model.DaneSkoroszytu;
using MireMex.Model.Struktura.Uprawnienia;
using MireMex.Model.Struktura.Uprawnienia.Menadzer;
using Lib;
using MireMex.Managers;
using MireMex.Dialogs;
using MireMex.Model.Struktura.KreatorBazyDanych.Operacje;
using MireMex.Kontrolki;
using ExcelConnector;
using MireMex.Properties;
using Lib.LogObjects;
using System.Threading;
using Serwery;

namespace MireMex.Model.Struktura
{
    using SerwerDanychMsAccess = MireMex.Model.Serwery.SerwerDanychMsAccess;
    using SerwerDanychMsSQL = MireMex.Model.Serwery.SerwerDanychMsSQL;
    using SerwerKostekAnalysisServices = MireMex.Model.Serwery.SerwerKostekAnalysisServices;
    using SerwerKostekLocalCube = MireMex.Model.Serwery.SerwerKostekLocalCube;
    public partial class EdytujStruktureModelu : UserControl
    {
        /// <summary>
        /// Messages looked up by key alone through this manager, which is bound to ModulStartowy,
        /// are the permission errors; every other message goes through
        /// MenadzerJezykow.Instance.GetMsg(this, key).
        /// </summary>
        public static readonly IManagerJezykow Lang = MenadzerJezykow.ForClass(typeof(ModulStartowy));
		
        /// <summary>
        /// Set by GetInstance and read by Opened; it is cleared only when the control closes with
        /// no OnClose subscriber, or when Opened is set to false.
        /// </summary>
        private static EdytujStruktureModelu instance;

        /// <summary>
        /// Replaced on every Init, so restoring from the server or choosing another model swaps it
        /// out completely.
        /// </summary>
        private Model model;
        /// <summary>
        /// Excel workbook object from the connector. It is null when no workbook is open, which
        /// blocks the switch to mapping. It is updated on workbook activation and cleared on close.
        /// </summary>
        private object activeWorkBook;

        public enum EdytujModelContext { Projektowanie, Mapowanie }
        /// <summary>
        /// Decides which button row and editor are visible, the window caption, and whether the
        /// Excel event handlers act at all.
        /// </summary>
        private EdytujModelContext context;

        public delegate void OnCloseDelegate();
        private OnCloseDelegate onClose;

		/// <summary>
		/// Lock-free accessors: each one reads the current delegate, builds the combined or reduced
		/// delegate, and swaps it in with CompareExchange only if the field still holds the value
		/// that was read; otherwise it retries. A concurrent subscription therefore cannot
		/// overwrite another one.
		/// </summary>
		public event OnCloseDelegate OnClose
		{
			add
			{
				OnCloseDelegate tmp;
				OnCloseDelegate tmp2 = this.onClose;
				do 
				{
					tmp = tmp2;
					OnCloseDelegate value2 = (OnCloseDelegate)Delegate.Combine(tmp, value);
					// CompareExchange returns the value that was in the field; when it equals tmp
					// the swap took effect and the loop ends, and otherwise tmp2 carries the newer
					// value into the next pass.
					tmp2 = Interlocked.CompareExchange<OnCloseDelegate>(ref this.onClose, value2, tmp);
				}
				while (tmp2 != tmp);
			}
			remove
			{
				OnCloseDelegate tmp;
				OnCloseDelegate tmp2 = this.onClose;
				do
				{
					tmp = tmp2;
					OnCloseDelegate value2 = (OnCloseDelegate)Delegate.Remove(tmp, value);
					// Same retry scheme as add, but Delegate.Remove drops one occurrence of the
					// handler; removing a handler that is not subscribed leaves the list
					// unchanged.
					tmp2 = Interlocked.CompareExchange<OnCloseDelegate>(ref this.onClose, value2, tmp);
				}
				while (tmp2 != tmp);
			}
		}

        protected enum TypWezlaDrzewaWymiarow
        {
            twPoziom,
            twAtrybut
        }

        /// <summary>
        /// True while a static instance exists. Assigning false clears it; assigning true does
        /// nothing.
        /// </summary>
        public static bool Opened
        {
            get { return instance != null; }
            set { if (!value) instance = null; }
        }

        public EdytujStruktureModelu()
        {
            // Language texts are applied only after InitializeComponent, because the controls they
            // are written into must exist first.
            InitializeComponent();

            MenadzerJezykow.Instance.ApplyForControl(this);
        }

        /// <summary>
        /// Always creates a fresh control and overwrites the static reference without disposing the
        /// previous one.
        /// </summary>
        public static EdytujStruktureModelu GetInstance(Model _model, EdytujModelContext _context)
        {
            instance = new EdytujStruktureModelu();
            instance.Init(_model, _context);
            return instance;
        }

        /// <summary>
        /// Keeps the four Excel event handlers from being subscribed again when Init runs a second
        /// time, as it does on restore or when another model is chosen.
        /// </summary>
        private bool initialized = false;
        
        /// <param name="_model">Model, poprzez który następuje edycja modelu</param>
        /// <param name="_context">Kontekst edycji modelu: Mapowanie (mapujemy model na skoroszyt), Projektowanie (przerabiamy model)</param>
        public void Init(Model _model, EdytujModelContext _context)
        {
            // A published model loads the dimension attribute elements and business-model elements
            // from its server. An unpublished one instead makes sure the shared operation list
            // holds a BazaDanych_Utworz operation, adding one only when none is present, so
            // duplicates are not queued.
            if (_model.Opublikowany)
            {
                _model.OdczytajElementyAtrybutowWymiarow();
                _model.OdczytajElementyModeluBiznesowego();
            }
            else
            {
                bool czyUtworzBD = false;

                foreach (IOperacja operacja in ListaOperacji.Instance.Operacje)
                    if (operacja is BazaDanych_Utworz)
                        czyUtworzBD = true;

                if (!czyUtworzBD)
                    ListaOperacji.Instance.Operacje.Add(new BazaDanych_Utworz());
            }

            // The model must be assigned before ZmienContext and before the header labels are
            // filled, since both read it.
            model = _model;
            ZmienContext(_context);
            // May return null; the workbook label then becomes empty, and the mapping editor gets
            // a null workbook if Mapowanie is requested.
            activeWorkBook = ModulStartowy.Connector.GetActiveWorkBook();

            lNazwaModelu.Text = model.Nazwa;
            lNazwaSkoroszytu.Text = activeWorkBook == null ? "" : ModulStartowy.Connector.GetWorkBookName(activeWorkBook);

            // Only MS SQL and Access data servers, and Analysis Services or local-cube servers,
            // set an icon. Any other type, or a model without a cube, leaves whatever image the
            // PictureBox already had.
            if (model.SerwerDanych is SerwerDanychMsSQL) pbSerwerSQL.Image = Resources.serwer_mssql;
            if (model.SerwerDanych is SerwerDanychMsAccess) pbSerwerSQL.Image = Resources.serwer_access;
            if (model.KostkaOLAP != null)
            {
                if (model.KostkaOLAP.SerwerKostek is SerwerKostekAnalysisServices) pbSerwerOLAP.Image = Resources.serwer_kostek_as;
                if (model.KostkaOLAP.SerwerKostek is SerwerKostekLocalCube) pbSerwerOLAP.Image = Resources.serwer_kostek_lokalny;
            }
                        
            // Restores the header's collapsed state saved by bZamknijOkno_Click on the previous
            // close.
            pInformacjeGorne.Collapsed = Settings.Default.Dialogs_EdytujModel_pInformacjeGorne_Collapsed;

            // At 32 px the panel holds one row, so both button rows are moved to the same top
            // offset and overlap; the visibility flags below keep exactly one of them shown.
            panelPrzyciski.Height = 32;
            panelPrzyciski_Mapowanie.Top = 3;
            panelPrzyciski_Projektowanie.Top = 3;

            // Docked controls are laid out in reverse z-order, so bringing the fill editors to the
            // front makes them take only the space left between the top header and the bottom
            // button panel.
            kontrolkaProjektowanie.Dock = DockStyle.Fill;
            kontrolkaProjektowanie.BringToFront();

            kontrolkaMapowanie.Dock = DockStyle.Fill;
            kontrolkaMapowanie.BringToFront();

            panelPrzyciski_Mapowanie.Visible = (_context == EdytujModelContext.Mapowanie);
            panelPrzyciski_Projektowanie.Visible = (_context == EdytujModelContext.Projektowanie);
            kontrolkaMapowanie.Visible = (_context == EdytujModelContext.Mapowanie);
            kontrolkaProjektowanie.Visible = (_context == EdytujModelContext.Projektowanie);

            // These handlers keep the mode-switch buttons disabled while an editor holds unsaved
            // changes.
            kontrolkaMapowanie.OnModified += new szMapowanieModelu.OnModifiedDelegate(kontrolkaMapowanie_OnModified);
            kontrolkaProjektowanie.OnModified += new szProjektowanieModelu.OnModifiedDelegate(kontrolkaProjektowanie_OnModified);
            
            // The design editor is always initialized first because the mapping editor is given
            // its Wymiary. The mapping editor is set up only in mapping context and only once,
            // until it is deactivated.
            kontrolkaProjektowanie.Init(_model);
            if (_context == EdytujModelContext.Mapowanie && !kontrolkaMapowanie.Initialized)
                kontrolkaMapowanie.Init(_model, kontrolkaProjektowanie.Wymiary, activeWorkBook);

            // An unpublished model can be saved as a draft but cannot be mapped. A published model
            // can switch modes, and its draft save stays disabled.
            bProjektZapiszZmiany.Enabled = !model.Opublikowany;
            bProjektMapujModel.Enabled = model.Opublikowany;
            bMapowanieProjektujModel.Enabled = model.Opublikowany;

            if (!initialized)
            	PodepnijZdarzeniaPodExcela();
            
            initialized = true;
        }

        /// <summary>
        /// Re-runs the full setup with the current model and context.
        /// </summary>
        public void Init()
        {
            Init(model, context);
        }

        /// <summary>
        /// Example: for a published model, modified=true disables mapping and modified=false
        /// enables it again; an unpublished model keeps it disabled either way.
        /// </summary>
        void kontrolkaProjektowanie_OnModified(bool modified)
        {
            bProjektMapujModel.Enabled = model.Opublikowany && !modified;
        }

        /// <summary>
        /// Mirror of the design handler: returning to design is blocked while the mapping has
        /// unsaved changes.
        /// </summary>
        void kontrolkaMapowanie_OnModified(bool modified)
        {
            bMapowanieProjektujModel.Enabled = model.Opublikowany && !modified;
        }

        /// <summary>
        /// Validates the design and then publishes the model to its data server. The unpublished
        /// path also registers the model as a local source. Every early exit resets the wait cursor
        /// itself.
        /// </summary>
        private void bProjektAktualizuj_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                // Only the first missing part is reported, checked in the order measures,
                // dimensions, business model.
                if (kontrolkaProjektowanie != null && kontrolkaProjektowanie.ProjektNiekompletny)
                {
                    if (kontrolkaProjektowanie.BrakMiar) Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "BrakMiar"), null);
                    else
                        if (kontrolkaProjektowanie.BrakWymiarow) Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "BrakWymiarow"), null);
                    else
                        if (kontrolkaProjektowanie.BrakModeluBiznesowego) Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "BrakObiektowModeluBiznesowego"), null);

                    Cursor.Current = Cursors.Default;
                    return;
                }

                // When the queued operations change the structure, the object identifiers are
                // cleared and the user must confirm; any answer other than Yes returns without
                // publishing.
                if (model.Opublikowany)
                {
                    if (ListaOperacji.Instance.ModyfikujeStrukture)
                        model.WyczyscIdentyfikatoryObiektow();
                
                    if (ListaOperacji.Instance.ModyfikujeStrukture)
                        if (Komunikaty.ShowWarningYesNo(MenadzerJezykow.Instance.GetMsg(this, "ModelZmodyfikowany")) != DialogResult.Yes)
                        {
                            Cursor.Current = Cursors.Default;
                            return;
                        }

                    try
                    {
                        try
                        {
                            List<object[]> wylaczonePolaczenia = null;

                            // Before a local cube is republished, Excel connections to its file
                            // are disabled and remembered in wylaczonePolaczenia. Every connected
                            // local-cube server held by the sources of open workbooks is then
                            // disconnected.
                            if (model.KostkaOLAP != null && model.KostkaOLAP.SerwerKostek is SerwerKostekLocalCube)
                            {
                                wylaczonePolaczenia = ModulStartowy.Connector.DisableAllConnections(((SerwerKostekLocalCube)model.KostkaOLAP.SerwerKostek).Lokalizacja);

                                List<object> otwarteSkoroszyty = ModulStartowy.Connector.GetOpenedWorkBooks();
                                foreach (object skoroszyt in otwarteSkoroszyty)
                                {
                                    DaneSkoroszytu.DaneSkoroszytu daneSkoroszytu = MenadzerDanychSkoroszytu.Instance.Odczytaj(skoroszyt);
                                    foreach (IZrodlo zrodlo in daneSkoroszytu.ListaZrodel.Values)
                                    {
                                        if (zrodlo is ZrodloKostek)
                                        {
                                            ZrodloKostek zrodloKostek = (ZrodloKostek)zrodlo;
                                            if (zrodloKostek.Serwer is SerwerKostekLocalCube && zrodloKostek.SerwerKostek.Polaczony())
                                                zrodloKostek.SerwerKostek.Rozlacz();
                                        }
                                        else if (zrodlo is ZrodloModel)
                                        {
                                            ZrodloModel zrodloModel = (ZrodloModel)zrodlo;
                                            if (zrodloModel.KostkaOLAP != null && zrodloModel.KostkaOLAP.SerwerKostek is SerwerKostekLocalCube && zrodloModel.SerwerKostek.Polaczony())
                                                zrodloModel.SerwerKostek.Rozlacz();
                                            if (zrodloModel.KostkaOLAP != null && zrodloModel.KostkaOLAP.SerwerKostek is SerwerKostekLocalCube && zrodloModel.KostkaOLAP.SerwerKostek.Polaczony())
                                                zrodloModel.KostkaOLAP.SerwerKostek.Rozlacz();
                                        }
                                    }
                                }

                                // The same disconnection is applied to the configured sources,
                                // except that for a model source the data server is disconnected
                                // unconditionally.
                                foreach (IZrodlo zrodlo in MenadzerKonfiguracji.Instance.ListaZrodel2.Values)
                                {
                                    if (zrodlo is ZrodloKostek)
                                    {
                                        ZrodloKostek zrodloKostek = (ZrodloKostek)zrodlo;
                                        if (zrodloKostek.Serwer is SerwerKostekLocalCube && zrodloKostek.SerwerKostek.Polaczony())
                                            zrodloKostek.SerwerKostek.Rozlacz();
                                    }
                                    else if (zrodlo is ZrodloModel)
                                    {
                                        ZrodloModel zrodloModel = (ZrodloModel)zrodlo;
                                        zrodloModel.SerwerDanych.Rozlacz();
                                        if (zrodloModel.KostkaOLAP != null && zrodloModel.KostkaOLAP.SerwerKostek is SerwerKostekLocalCube && zrodloModel.KostkaOLAP.SerwerKostek.Polaczony())
                                            zrodloModel.KostkaOLAP.SerwerKostek.Rozlacz();
                                    }
                                }
                            }

                            try
                            {
                                // A failed connection throws an exception whose message names the
                                // server; the catch below reports it.
                                if (model.SerwerDanych.Polacz("MireMex"))
                                {
                                    model.Publikuj();

                                    // When the permissions publish, the cached permissions and
                                    // users are cleared and the model is saved. The OLAP cube is
                                    // then published if one exists, and the local-cube connections
                                    // are re-enabled. If the permissions fail, a bare exception is
                                    // thrown so that the catch below shows the error.
                                    if (kontrolkaProjektowanie.PublikujUprawnienia())
                                    {
                                        MenadzerUprawnien.Instance.WyczyscUprawnienia();
                                        MenadzerAutentykacji.Instance.WyczyscUzytkownikow();

                                        model.SerwerDanych.Rozlacz();

                                        MenadzerModelu.Instance.ZapiszModel(model.SerwerDanych, model);

                                        bProjektZapiszZmiany.Enabled = false;

                                        if (model.KostkaOLAP != null)
                                        {
                                            model.PublikujKostkeOLAP();
                                        }

                                        if (model.KostkaOLAP != null && model.KostkaOLAP.SerwerKostek is SerwerKostekLocalCube)
                                            ModulStartowy.Connector.EnableAllConnections(wylaczonePolaczenia);
                                    }
                                    else
                                        throw new Exception();
                                }
                                else
                                    throw new Exception(string.Format(MenadzerJezykow.Instance.GetMsg(this, "NieUdaloSiePolaczycZSerwerem"), model.SerwerDanych));
                            }
                            catch (Exception exept)
                            {
                                // Reports the failure, re-enables the connections disabled above,
                                // if any, and returns; the finally block still disconnects.
                                Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "BladPodczasPublikowania"), exept);
                                if (wylaczonePolaczenia != null)
                                    ModulStartowy.Connector.EnableAllConnections(wylaczonePolaczenia);
                                Cursor.Current = Cursors.Default;
                                return;
                            }
                        }
                        catch (Exception exept)
                        {
                            Log.Add(this.GetType(), Kategoria.Fatal, MenadzerJezykow.Instance.GetMsg(this, "BladPodczasPublikowania"), exept);
                            Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "BladPodczasPublikowania"), exept);
                            Cursor.Current = Cursors.Default;
                            return;
                        }
                    }
                    finally
                    {
                        // Runs on every exit path, including the returns in the catch blocks, so
                        // the data server connection is always closed.
                        model.SerwerDanych.Rozlacz();
                    }
                }
                else
                {
                    // First publication: publish, publish the cube, mark the model published, save
                    // it, and write the mapping into the workbook. The model is then added as a
                    // local source and the configuration is saved.
                    try
                    {
                        if (model.SerwerDanych.Polacz("MireMex"))
                        {
                            model.Publikuj();

                            model.PublikujKostkeOLAP();
                            
                            model.Opublikowany = true;

                            MenadzerModelu.Instance.ZapiszModel(model.SerwerDanych, model);
                            
                            if (kontrolkaMapowanie != null)
                                kontrolkaMapowanie.ZapiszDaneDoSkoroszytu(false);

                            MenadzerKonfiguracji.Instance.DodajLokalneZrodlo(model.GetZrodlo());
                            MenadzerKonfiguracji.Instance.ZapiszZmiany();

                            bProjektZapiszZmiany.Enabled = false;
                        }
                        else
                            throw new Exception(string.Format(MenadzerJezykow.Instance.GetMsg(this, "NieUdaloSiePolaczycZSerwerem"), model.SerwerDanych));
                    }
                    catch (Exception exept)
                    {
                        Log.Add(this.GetType(), Kategoria.Fatal, MenadzerJezykow.Instance.GetMsg(this, "BladPodczasPublikowania"), exept);
                        Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "BladPodczasPublikowania"), exept);
                        Cursor.Current = Cursors.Default;
                        return;
                    }
                    finally
                    {
                        model.SerwerDanych.Rozlacz();
                    }
                }

                // Reached only when publishing succeeded, because every failure path above returns
                // first.
                kontrolkaProjektowanie.Modified = false;
                bProjektMapujModel.Enabled = true;
            }
            catch (Exception exept)
            {
                // Catches what escapes both branches, such as errors thrown by clearing
                // identifiers, by the confirmation dialog or by the finally block's Rozlacz.
                Log.Add(this.GetType(), Kategoria.Fatal, MenadzerJezykow.Instance.GetMsg(this, "BladPodczasPublikowania"), exept);
                Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "BladPodczasPublikowania"), exept);
            }

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Saves the model to its server without publishing it. The modified flag is cleared only
        /// if the save does not throw.
        /// </summary>
        private void bProjektZapiszZmiany_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                MenadzerModelu.Instance.ZapiszModel( model.SerwerDanych, model);
                kontrolkaProjektowanie.Modified = false;
            }
            catch (Exception exept)
            {
                Log.Add(this.GetType(), Kategoria.Fatal, MenadzerJezykow.Instance.GetMsg(this, "BladPodczasZapisywaniaDanych"), exept);
                Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "BladPodczasZapisywaniaDanych"), exept);
            }

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Asks for confirmation only when there are unsaved changes. It then reloads the model by
        /// its identifier and re-runs Init in design context; Excel events are not hooked again
        /// because initialized is already true.
        /// </summary>
        private void bProjektPrzywroc_Click(object sender, EventArgs e)
        {
            if (kontrolkaProjektowanie.Modified)
                if (Komunikaty.ShowQuestionYesNo(string.Format(MenadzerJezykow.Instance.GetMsg(this, "CzyAnulowacZmianyModelu"), model.Nazwa)) == DialogResult.No)
                    return;

            Cursor.Current = Cursors.WaitCursor;

            Model tmpModel = MenadzerModelu.Instance.PobierzModel(model.SerwerDanych, model.Identyfikator);
            Init(tmpModel, EdytujModelContext.Projektowanie);
            bProjektMapujModel.Enabled = true;

            Cursor.Current = Cursors.Default;
        }

        private void bProjektZakoncz_Click(object sender, EventArgs e)
        {
            bZamknijOkno_Click(this, new EventArgs());
        }

        /// <summary>
        /// Checks in order for an open workbook, business-model objects, measures, dimensions and
        /// publication, and shows only the first failing reason. Otherwise it re-initializes the
        /// mapping editor with the current dimensions and switches the visible row and editor.
        /// </summary>
        private void bProjektMapujModel_Click(object sender, EventArgs e)
        {
            if (activeWorkBook == null)
                Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "AbyPrzejscOtworzSkoroszyt"), null);
            else
                if (kontrolkaProjektowanie.BrakModeluBiznesowego)
                    Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "AbyPrzejscZdefiniujObiektyModeluBiznesowego"), null);
            else
                if (kontrolkaProjektowanie.BrakMiar)
                    Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "AbyPrzejscZdefiniujMiary"), null);
            else
                if (kontrolkaProjektowanie.BrakWymiarow)
                    Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "AbyPrzejscZdefiniujWymiary"), null);
            else
                if (!model.Opublikowany)
                    Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "AbyPrzejscOpublikujModel"), null);
            else
            {
                if (kontrolkaMapowanie != null)
                    kontrolkaMapowanie.Init(model, kontrolkaProjektowanie.Wymiary, activeWorkBook);
                else
                {
                    kontrolkaMapowanie.OdczytajDaneSkoroszytu(activeWorkBook, true);
                }
                
                ZmienContext(EdytujModelContext.Mapowanie);

                panelPrzyciski_Mapowanie.Visible = true;
                kontrolkaMapowanie.Visible = true;
                panelPrzyciski_Projektowanie.Visible = false;
                kontrolkaProjektowanie.Visible = false;
            }
        }

        /// <summary>
        /// For a model under permission control, the user returned by the authentication manager
        /// for this server and database must belong to the Architekt group; a null user is reported
        /// as a wrong login or password.
        /// </summary>
        private void bMapowanieProjektujModel_Click(object sender, EventArgs e)
        {
            if (model != null && model.PosiadaKontroleUprawnien)
            {
                AutentykacjaUzytkownik autentykacja = MenadzerAutentykacji.Instance.PobierzUzytkownika(model.SerwerDanych, model.NazwaSQLBazy);
                if (autentykacja == null)
                {
                    Komunikaty.ShowError(Lang.GetMsg("PodanoBlednyLoginLubHaslo"), null);
                    return;
                }

                if (autentykacja.Grupa.Typ != TypGrupy.Architekt)
                {
                    Komunikaty.ShowError(Lang.GetMsg("BrakUprawnienDoEdycjiModelu"), null);
                    return;
                }
            }

            // Mapping highlights are reset before the editor is hidden, and then the context,
            // caption and visibility are switched to design.
            kontrolkaMapowanie.ZresetujKolory();

            ZmienContext(EdytujModelContext.Projektowanie);

            panelPrzyciski_Projektowanie.Visible = true;
            kontrolkaProjektowanie.Visible = true;
            panelPrzyciski_Mapowanie.Visible = false;
            kontrolkaMapowanie.Visible = false;
        }

        /// <summary>
        /// Writes the mapping into the workbook only when the mapping editor reports changes.
        /// </summary>
        private void bMapowanieZapiszZmiany_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            if (kontrolkaMapowanie.Modified)
                kontrolkaMapowanie.ZapiszDaneDoSkoroszytu(false);

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Asks, naming the workbook, before discarding changes, and then reloads the mapping
        /// editor from the workbook.
        /// </summary>
        private void bMapowaniePrzywroc_Click(object sender, EventArgs e)
        {
            if (kontrolkaMapowanie.Modified)
            {
                string workbookName = ModulStartowy.Connector.GetWorkBookName(activeWorkBook);
                if (Komunikaty.ShowQuestionYesNo(string.Format(MenadzerJezykow.Instance.GetMsg(this, "CzyAnulowacZmianySkoroszytu"), workbookName)) == DialogResult.No)
                    return;
            }

            Cursor.Current = Cursors.WaitCursor;

            kontrolkaMapowanie.OdswiezDaneSkoroszytu();

            Cursor.Current = Cursors.Default;
        }

        private void bMapowanieZakoncz_Click(object sender, EventArgs e)
        {
            bZamknijOkno_Click(this, new EventArgs());
        }

        /// <summary>
        /// Applies the same Architekt permission check as the switch to design, but to the newly
        /// chosen model. The current context is kept, and an initialized mapping editor is
        /// deactivated before Init runs with the new model.
        /// </summary>
        private void bWyborModelu_Click(object sender, EventArgs e)
        {
            WyborModelu wyborModelu = new WyborModelu();
            if (wyborModelu.ShowDialog() == DialogResult.OK)
            {
                if (wyborModelu.Model.PosiadaKontroleUprawnien)
                {
                    AutentykacjaUzytkownik autentykacja = MenadzerAutentykacji.Instance.PobierzUzytkownika(wyborModelu.Model.SerwerDanych, wyborModelu.Model.NazwaSQLBazy);
                    if (autentykacja == null)
                    {
                        Komunikaty.ShowError(Lang.GetMsg("PodanoBlednyLoginLubHaslo"), null);
                        return;
                    }

                    if (autentykacja.Grupa.Typ != TypGrupy.Architekt)
                    {
                        Komunikaty.ShowError(Lang.GetMsg("BrakUprawnienDoEdycjiModelu"), null);
                        return;
                    }
                }

                EdytujModelContext _context = context;

                if (kontrolkaMapowanie.Initialized)
                    kontrolkaMapowanie.Deactivate();

                Init(wyborModelu.Model, _context);
            }
        }

        /// <summary>
        /// Besides storing the context, it sets the control's Text to the mapping or architect
        /// caption.
        /// </summary>
        private void ZmienContext(EdytujModelContext _context)
        {
            context = _context;
            this.Text = (_context == EdytujModelContext.Mapowanie)
                ? MenadzerJezykow.Instance.GetMsg(this, "MapowanieModeli")
                : MenadzerJezykow.Instance.GetMsg(this, "ArchitektModeli");
        }

        /// <summary>
        /// Subscribes the four connector events. It is called only from the first Init, and the
        /// matching removal happens on close.
        /// </summary>
        public void PodepnijZdarzeniaPodExcela()
        {
            ModulStartowy.Connector.OnWorkbookActivate += 
                new ExcelConnector.ExcelConnector.OnWorkbookActivateDelegate(Connector_OnWorkbookActivate);
            ModulStartowy.Connector.OnWorkbookDeactivate +=
                new ExcelConnector.ExcelConnector.OnWorkbookDeactivateDelegate(Connector_OnWorkbookDeactivate);
            ModulStartowy.Connector.OnWorkbookBeforeClose +=
                new ExcelConnector.ExcelConnector.OnWorkbookBeforeCloseDelegate(Connector_OnWorkbookBeforeClose);
            ModulStartowy.Connector.OnSheetSelectionChange +=
                new ExcelConnector.ExcelConnector.OnSheetSelectionChangeDelegate(Connector_OnSheetSelectionChange);
        }

        public void OdepnijZdarzeniaOdExcela()
        {
            // Removal works with new delegate instances because delegates compare equal when
            // target and method match.
            ModulStartowy.Connector.OnWorkbookActivate -=
                new ExcelConnector.ExcelConnector.OnWorkbookActivateDelegate(Connector_OnWorkbookActivate);
            ModulStartowy.Connector.OnWorkbookDeactivate -=
                new ExcelConnector.ExcelConnector.OnWorkbookDeactivateDelegate(Connector_OnWorkbookDeactivate);
            ModulStartowy.Connector.OnWorkbookBeforeClose -=
                new ExcelConnector.ExcelConnector.OnWorkbookBeforeCloseDelegate(Connector_OnWorkbookBeforeClose);
            ModulStartowy.Connector.OnSheetSelectionChange -=
                new ExcelConnector.ExcelConnector.OnSheetSelectionChangeDelegate(Connector_OnSheetSelectionChange);
        }

        /// <summary>
        /// Returns true only in mapping context when the workbook being closed is the one being
        /// mapped, after showing an error; in every other case it returns false.
        /// </summary>
        bool Connector_OnWorkbookBeforeClose(object Workbook)
        {
            if (context == EdytujModelContext.Mapowanie && activeWorkBook.Equals(Workbook))
            {
                Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "NieMoznaZamknacSkoroszytu"), null);
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Follows whichever workbook Excel activates. In mapping context the editor rereads that
        /// workbook, and its modified flag is cleared because the data now matches the new
        /// workbook.
        /// </summary>
        void Connector_OnWorkbookActivate(object Workbook)
        {
            activeWorkBook = Workbook;
            lNazwaSkoroszytu.Text = ModulStartowy.Connector.GetWorkBookName(activeWorkBook);

            if (context == EdytujModelContext.Mapowanie)
            {
                kontrolkaMapowanie.OdczytajDaneSkoroszytu(activeWorkBook, true);
                kontrolkaMapowanie.Modified = false;
            }
        }

        /// <summary>
        /// In mapping context with unsaved changes, it asks, naming the workbook being left,
        /// whether to save; Yes writes the mapping with ZapiszDaneDoSkoroszytu.
        /// </summary>
        void Connector_OnWorkbookDeactivate(object Workbook)
        {
            if (context == EdytujModelContext.Mapowanie)
                if (kontrolkaMapowanie.Modified)
                {
                    string workbookName = ModulStartowy.Connector.GetWorkBookName(Workbook);

                    if (Komunikaty.ShowQuestionYesNo(string.Format(MenadzerJezykow.Instance.GetMsg(this, "CzyZapisacZmianySkoroszytu"), workbookName)) == DialogResult.Yes)
                        kontrolkaMapowanie.ZapiszDaneDoSkoroszytu(false);
                }
        }

        /// <summary>
        /// Merges all selected Excel areas into one z-rows by p-columns block and compares it with
        /// the mapping grid's selection. Int32.MinValue marks areas that cannot be merged.
        /// </summary>
        void Connector_OnSheetSelectionChange(object Sh, object Target)
        {
            if (context == EdytujModelContext.Mapowanie)
            {
                int z = 0;
                int p = 0;

                List<ExcelArea> zaznaczone = ModulStartowy.Connector.GetSelectedAreas();

                // Horizontal merging places areas side by side: columns add up and every area must
                // have the first area's row count. Example: 3x2 and 3x4 give 3x6, while 3x2 and
                // 4x1 set z to Int32.MinValue. Once set, the marker stays because no area has that
                // row count.
                if (MenadzerKonfiguracji.Instance.Consts.KierunekScalaniaZaznaczonychZakresow == ConstsClass.KierunkiScalaniaZaznaczonychZakresow.Poziomo)
                {
                    z = zaznaczone[0].Rows; // Zapisuje wielkość wierszy pierwszego zaznaczonego zakresu
                    foreach (ExcelArea zakres in zaznaczone)
                    {
                        p += zakres.Columns; // Liczy sumę kolumn wszystkich zakresów
                        if (zakres.Rows != z) // Jeżeli dany zakres ma innych wierszy niż pierwszy zakres
                            z = Int32.MinValue; // Oznacza to zaznaczenie o innej wielkości niż pierwszy zakres
                    }
                }
                else
                {
                    // Vertical merging stacks the areas: rows add up and every area must match the
                    // first area's column count.
                    p = zaznaczone[0].Columns;
                    foreach (ExcelArea zakres in zaznaczone)
                    {
                        z += zakres.Rows;
                        if (zakres.Columns != p)
                            p = Int32.MinValue;
                    }
                }

                if (p != Int32.MinValue && z != Int32.MinValue)
                {
                    kontrolkaMapowanie.LExcelRozmiarZaznaczenia.Text = Convert.ToString(z) + "x" + Convert.ToString(p);

                    // Fewer grid cells than Excel cells shows zaznacz_wiecej, and more shows
                    // zaznacz_mniej. An equal count with a different shape shows cancel: a 3-wide,
                    // 2-high grid against 3 rows by 2 columns in Excel gives 6 = 6, but Width 3
                    // differs from p 2. Only a matching shape shows accept.
                    int zaznaczenie = kontrolkaMapowanie.SGMapowanie.Selection.Width * kontrolkaMapowanie.SGMapowanie.Selection.Height;
                    int excel = p * z;

                    if (zaznaczenie < excel)
                        kontrolkaMapowanie.PBZaznaczenie.Image = Resources.zaznacz_wiecej;
                    else if (zaznaczenie > excel)
                        kontrolkaMapowanie.PBZaznaczenie.Image = Resources.zaznacz_mniej;
                    else if (kontrolkaMapowanie.SGMapowanie.Selection.Width != p ||
                        kontrolkaMapowanie.SGMapowanie.Selection.Height != z)
                        kontrolkaMapowanie.PBZaznaczenie.Image = Resources.cancel;
                    else
                        kontrolkaMapowanie.PBZaznaczenie.Image = Resources.accept;

                    kontrolkaMapowanie.PBZaznaczenie.Visible = true;
                }
                else
                {
                    // For an unmergeable selection the size reads 0x0 and the indicator is hidden.
                    kontrolkaMapowanie.LExcelRozmiarZaznaczenia.Text = Convert.ToString(0) + "x" + Convert.ToString(0);
                    kontrolkaMapowanie.PBZaznaczenie.Visible = false;
                }
            }
        }


        /// <summary>
        /// In design context with changes, a published model is offered an update through the
        /// publish handler (Yes/No/Cancel) and an unpublished one a draft save. An unchanged
        /// unpublished model warns that the dimensions will be lost. Mapping changes are offered a
        /// save with Cancel. Any cancel returns before the control is torn down.
        /// </summary>
        private void bZamknijOkno_Click(object sender, EventArgs e)
        {
            if (context == EdytujModelContext.Projektowanie)
            {
                if (kontrolkaProjektowanie.Modified)
                {
                    if (model.Opublikowany)
                    {
                        DialogResult result = Komunikaty.ShowQuestionYesNoCancel(string.Format(MenadzerJezykow.Instance.GetMsg(this, "CzyZaktualizowacModel"), model.Nazwa));
                        if (result == DialogResult.Yes)
                            bProjektAktualizuj_Click(bProjektAktualizuj, new EventArgs());
                        else if (result == DialogResult.Cancel) return;
                    }
                    else
                    {
                        DialogResult result = Komunikaty.ShowQuestionYesNo(string.Format(MenadzerJezykow.Instance.GetMsg(this, "CzyZapisacZmianyModelu"), model.Nazwa));
                        if (result == DialogResult.Yes)
                            bProjektZapiszZmiany_Click(bProjektAktualizuj, new EventArgs());
                        else if (result == DialogResult.Cancel) return;
                    }
                }
                else if (!model.Opublikowany)
                {
                    DialogResult result = Komunikaty.ShowQuestionYesNo(MenadzerJezykow.Instance.GetMsg(this, "UwagaWymiaryZostanaUtracone"));
                    if (result == DialogResult.No) return;
                }
            }

            if (context == EdytujModelContext.Mapowanie && kontrolkaMapowanie.Modified)
            {
                string workbookName = ModulStartowy.Connector.GetWorkBookName(activeWorkBook);
                DialogResult result = Komunikaty.ShowQuestionYesNoCancel(string.Format(MenadzerJezykow.Instance.GetMsg(this, "CzyZapisacZmianySkoroszytu"), workbookName));

                if (result == DialogResult.Yes)
                    kontrolkaMapowanie.ZapiszDaneDoSkoroszytu(false);
                else if (result == DialogResult.Cancel) return;
            }

            // Refreshes the stored data of the mapped workbook before the reference is dropped and
            // the Excel events are unhooked.
            if (context == EdytujModelContext.Mapowanie && activeWorkBook != null)
                MenadzerDanychSkoroszytu.Instance.Odswiez(activeWorkBook);

            activeWorkBook = null;
            OdepnijZdarzeniaOdExcela();

            if (kontrolkaMapowanie.Initialized)
                kontrolkaMapowanie.Deactivate();

            // Saves the header's collapsed state and the design editor's settings, which the next
            // Init reads back.
            Settings.Default.Dialogs_EdytujModel_pInformacjeGorne_Collapsed = pInformacjeGorne.Collapsed;
            kontrolkaProjektowanie.ZapiszUstawienia();
            Settings.Default.Save();

            // A subscriber takes over closing. Without one, the static instance is disposed and
            // cleared, so Opened becomes false.
            if (onClose != null)
                onClose();
            else
            {
                instance.Dispose();
                instance = null;
            }
        }

        /// <summary>
        /// The operation list opens only on a left click with Shift held.
        /// </summary>
        private void szListaOperacji_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
                if ((ModifierKeys & Keys.Shift) == Keys.Shift)
                {
                    ListaOperacji.Instance.Show();
                }
        }
    }
}
