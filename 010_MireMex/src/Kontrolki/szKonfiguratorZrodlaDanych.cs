/*
 * Provides a WinForms user control that shows the locally configured data sources in a tree and
 * lets the user add, edit, delete and connection-test them, and export an OLAP-backed source to an
 * HTML file. Init loads the sources from MenadzerKonfiguracji into a single-root TreeModel.
 * Selection then decides which button panel shows and which buttons are enabled, partly from
 * license features in MenadzerLicencji. Each add, edit or delete handler updates
 * MenadzerKonfiguracji, saves at once with ZapiszZmiany, patches the tree in place rather than
 * rebuilding it, and raises OdswiezListeZrodel. Init must run before any add handler, because
 * those append to the root node of the model Init builds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Aga.Controls.Tree;
using MireMex.Managers;
using MireMex.Model.Serwery;
using MireMex.Model.Zrodla;
using MireMex.Dialogs;
using Aga.Controls.Tree.NodeControls;
using MireMex.Properties;
using Lib;
using Serwery;

using Licencja;

namespace MireMex.Kontrolki
{
    using SerwerDanychMsSQL = MireMex.Model.Serwery.SerwerDanychMsSQL;
    using SerwerDanychMsAccess = MireMex.Model.Serwery.SerwerDanychMsAccess;
    using SerwerKostekAnalysisServices = MireMex.Model.Serwery.SerwerKostekAnalysisServices;
    using SerwerKostekLocalCube = MireMex.Model.Serwery.SerwerKostekLocalCube;
    /// <summary>
    /// Implements IKonfigurator through Init and Zapisz; the tree and button panels are laid out in
    /// InitializeComponent, and all logic hangs off button clicks and tree selection.
    /// </summary>
    public class szKonfiguratorZrodlaDanych : UserControl, IKonfigurator
    {
        #region Types

        /// <summary>
        /// Signature of the OdswiezListeZrodel event: no arguments, so subscribers must re-read the
        /// source list themselves.
        /// </summary>
        public delegate void OnUaktualnionoKonfiguracjeDelegate();

        /// <summary>
        /// Kind of a tree node; tvKonfiguracja_SelectionChanged switches button panels on it, and
        /// the edit/test/export handlers use it to pick the cast applied to KonfiguracjaNode.Obj.
        /// </summary>
        private enum TypWezlaKonfiguracji
        {
            ListaZrodel=0,
            Zrodlo_MsSQL=1,
            Zrodlo_Access=2,
            Zrodlo_OLAP_AS=3,
            Zrodlo_OLAP_Local=4,
            Zrodlo_Model=5,
            Serwer_MsSQL = 6,
            Serwer_Access = 7
        }

        /// <summary>
        /// Tree model node carrying its kind, icon and the source object it stands for; Obj holds a
        /// ZrodloDanych, ZrodloKostek or ZrodloModel for source nodes and is null for the root list
        /// node.
        /// </summary>
        private class KonfiguracjaNode : Node
        {
            private TypWezlaKonfiguracji typWezla = TypWezlaKonfiguracji.ListaZrodel;
            private Image ikona = null;
            private object obj = null;
            public TypWezlaKonfiguracji TypWezla { get { return typWezla; } }
            /// <summary>
            /// Read by name through nodeIcon1.DataPropertyName ("Ikona"), and Text through
            /// nodeTextBoxName ("Text"), so renaming these properties breaks the tree display
            /// without a compile error.
            /// </summary>
            public Image Ikona { get { return ikona; } }
            public object Obj { get { return obj; } }

            public KonfiguracjaNode(TypWezlaKonfiguracji typWezla, string text, Image ikona, object obj)
            {
                Text = text;
                this.typWezla = typWezla;
                this.ikona = ikona;
                this.obj = obj;
            }
        }
        #endregion Types

        #region Construction and Destruction

        /// <summary>
        /// Backing delegate for OdswiezListeZrodel; null while nobody subscribes, which is why
        /// every raise site checks it first.
        /// </summary>
        private OnUaktualnionoKonfiguracjeDelegate odswiezListeZrodel; 

        /// <summary>
        /// Raised after a confirmed add, edit or delete, after the change has been saved and the
        /// tree patched.
        /// </summary>
        public event OnUaktualnionoKonfiguracjeDelegate OdswiezListeZrodel
        {
            add { odswiezListeZrodel += value; }
            remove { odswiezListeZrodel -= value; }
        }

        /// <summary>
        /// Built only in Init; until then it is null and the add handlers, which index Nodes[0],
        /// would fail.
        /// </summary>
        Aga.Controls.Tree.TreeModel tvKonfiguracjaModel;

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Panel ZestawPrzyciskow_SerwerOLAP;
        private System.Windows.Forms.Button bKonfiguracja_KostkaOLAP_Edytuj;
        private System.Windows.Forms.Button bKonfiguracja_KostkaOLAP_Usun;
        private System.Windows.Forms.Button bKonfiguracja_KostkaOLAP_Testuj;
        private System.Windows.Forms.Panel ZestawPrzyciskow_SerwerSQL;
        private System.Windows.Forms.Button bKonfiguracja_SerwerSQL_Edytuj;
        private System.Windows.Forms.Button bKonfiguracja_SerwerSQL_Usun;
        private System.Windows.Forms.Button bKonfiguracja_SerwerSQL_Testuj;
        private System.Windows.Forms.Button bKonfiguracja_KostkaOLAP_Dodaj;
        private System.Windows.Forms.Panel ZestawPrzyciskow_ListaZrodel;
        private System.Windows.Forms.Button bKonfiguracja_SerwerSQL_Dodaj;
        private Aga.Controls.Tree.TreeViewAdv tvKonfiguracja;
        private Aga.Controls.Tree.NodeControls.NodeTextBox nodeTextBoxName;
        private System.Windows.Forms.Button bKonfiguracja_Model_Dodaj;
        private System.Windows.Forms.Panel ZestawPrzyciskow_Model;
        private System.Windows.Forms.Button bKonfiguracja_Model_Usun;
        private Aga.Controls.Tree.NodeControls.NodeIcon nodeIcon1;
        private System.Windows.Forms.Button bEksportujDoWeb;

        /// <summary>
        /// Only the "add" buttons are gated by license here; the edit buttons are gated per
        /// selected node in tvKonfiguracja_SelectionChanged, and delete and test are not gated in
        /// this class.
        /// </summary>
        public szKonfiguratorZrodlaDanych()
        {
            InitializeComponent();

            MenadzerJezykow.Instance.ApplyForControl(this);

            // Enabled if either SQL-style feature is licensed, since one dialog adds both MS SQL
            // and Access sources.
            bKonfiguracja_SerwerSQL_Dodaj.Enabled = MenadzerLicencji.Instance.Licencja.FeatureZrodlaDanychMsAccess ||
                                                    MenadzerLicencji.Instance.Licencja.FeatureZrodlaDanychMsSQL;
            bKonfiguracja_KostkaOLAP_Dodaj.Enabled = MenadzerLicencji.Instance.Licencja.FeatureZrodlaKostekLocalCube ||
                                                     MenadzerLicencji.Instance.Licencja.FeatureZrodlaKostekAnalysisServices;
            bKonfiguracja_Model_Dodaj.Enabled = MenadzerLicencji.Instance.Licencja.FeatureZrodlaModel;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Construction and Destruction

        #region Methods

        /// <summary>
        /// Moves the selection-dependent panels flush with the right edge at the control's real
        /// width, then hides them and disables export until a node is selected.
        /// </summary>
        void ZrodlaDanych_Load(object sender, EventArgs e)
        {
            ZestawPrzyciskow_SerwerOLAP.Left = Width - ZestawPrzyciskow_SerwerOLAP.Width;
            ZestawPrzyciskow_SerwerSQL.Left = Width - ZestawPrzyciskow_SerwerSQL.Width;
            ZestawPrzyciskow_Model.Left = Width - ZestawPrzyciskow_Model.Width;

            ZestawPrzyciskow_SerwerOLAP.Visible = false;
            ZestawPrzyciskow_SerwerSQL.Visible = false;
            ZestawPrzyciskow_Model.Visible = false;
            bEksportujDoWeb.Enabled = false;
        }

        /// <summary>
        /// TreeViewAdv keeps the model node in the view node's Tag, so the cast recovers our
        /// KonfiguracjaNode; with no current node every panel hides and export turns off.
        /// </summary>
        private void tvKonfiguracja_SelectionChanged(object sender, EventArgs e)
        {
            KonfiguracjaNode node = (tvKonfiguracja.CurrentNode != null) ? (KonfiguracjaNode)tvKonfiguracja.CurrentNode.Tag : null;

            ZestawPrzyciskow_SerwerSQL.Visible = (node != null) &&
                                                 ((node.TypWezla == TypWezlaKonfiguracji.Zrodlo_MsSQL) ||
                                                  (node.TypWezla == TypWezlaKonfiguracji.Zrodlo_Access));
            ZestawPrzyciskow_SerwerOLAP.Visible = (node != null) &&
                                                  ((node.TypWezla == TypWezlaKonfiguracji.Zrodlo_OLAP_AS) ||
                                                   (node.TypWezla == TypWezlaKonfiguracji.Zrodlo_OLAP_Local));
            ZestawPrzyciskow_Model.Visible = (node != null) &&
                                                  (node.TypWezla == TypWezlaKonfiguracji.Zrodlo_Model);

            // Editing needs the license for the node's specific server type. Example: an Access
            // node with only the MS SQL feature licensed shows the panel but leaves Edytuj
            // disabled, while delete and test stay usable.
            if (ZestawPrzyciskow_SerwerSQL.Visible)
            {
                bKonfiguracja_SerwerSQL_Edytuj.Enabled =
                    ((node.TypWezla == TypWezlaKonfiguracji.Zrodlo_MsSQL) &&
                     MenadzerLicencji.Instance.Licencja.FeatureZrodlaDanychMsSQL) ||
                    ((node.TypWezla == TypWezlaKonfiguracji.Zrodlo_Access) &&
                     MenadzerLicencji.Instance.Licencja.FeatureZrodlaDanychMsAccess);
            }

            if (ZestawPrzyciskow_SerwerOLAP.Visible)
            {
                bKonfiguracja_KostkaOLAP_Edytuj.Enabled =
                    ((node.TypWezla == TypWezlaKonfiguracji.Zrodlo_OLAP_AS) &&
                     MenadzerLicencji.Instance.Licencja.FeatureZrodlaKostekAnalysisServices) ||
                    ((node.TypWezla == TypWezlaKonfiguracji.Zrodlo_OLAP_Local) &&
                     MenadzerLicencji.Instance.Licencja.FeatureZrodlaKostekLocalCube);
            }

            // Export is allowed for both cube kinds and for a model source only when its
            // KostkaOLAP is set, matching the two branches of bEksportujDoWeb_Click.
            bEksportujDoWeb.Enabled = node != null && (
                            node.TypWezla == TypWezlaKonfiguracji.Zrodlo_OLAP_AS ||
                            node.TypWezla == TypWezlaKonfiguracji.Zrodlo_OLAP_Local ||
                            (node.TypWezla == TypWezlaKonfiguracji.Zrodlo_Model && ((ZrodloModel)((KonfiguracjaNode)tvKonfiguracja.CurrentNode.Tag).Obj).KostkaOLAP != null));
        }

        /// <summary>
        /// The dialog calls SprawdzCzyDodanieZrodlaMozliwe before accepting, so a duplicate name or
        /// empty cube never reaches DodajLokalneZrodlo; on OK the source is stored, saved, and a
        /// child node of the matching kind and icon is appended under the root.
        /// </summary>
        private void bKonfiguracja_SerwerSQL_Dodaj_Click(object sender, EventArgs e)
        {
            DodajEdytujZrodloDanych frmDodajEdytujZrodloDanych = new DodajEdytujZrodloDanych();
            frmDodajEdytujZrodloDanych.CzyDodanieZrodlaMozliwe += new DodajEdytujZrodloDanych.CzyDodanieZrodlaMozliweDelegate(SprawdzCzyDodanieZrodlaMozliwe);
            if (frmDodajEdytujZrodloDanych.ShowDialog() == DialogResult.OK)
            {
                MenadzerKonfiguracji.Instance.DodajLokalneZrodlo(frmDodajEdytujZrodloDanych.ZrodloDanych);
                MenadzerKonfiguracji.Instance.ZapiszZmiany();

                ((KonfiguracjaNode)(tvKonfiguracjaModel.Nodes[0])).Nodes.Add(new KonfiguracjaNode(
                    frmDodajEdytujZrodloDanych.ZrodloDanych.Serwer is SerwerDanychMsSQL ? TypWezlaKonfiguracji.Zrodlo_MsSQL : TypWezlaKonfiguracji.Zrodlo_Access,
                    frmDodajEdytujZrodloDanych.ZrodloDanych.NazwaZrodla, 
                    frmDodajEdytujZrodloDanych.ZrodloDanych.Serwer is SerwerDanychMsSQL ? Resources.ikona_zrodla_baza_mssql : Resources.ikona_zrodla_baza_access, 
                    frmDodajEdytujZrodloDanych.ZrodloDanych));

                if (odswiezListeZrodel != null)
                    odswiezListeZrodel();
            }
        }

        /// <summary>
        /// Unlike the add path, no CzyDodanieZrodlaMozliwe handler is attached to this dialog. The
        /// dialog is given the existing object, and on OK its result is copied into that same
        /// object with Aktualizuj, so the tree node's Obj stays the instance held in ListaZrodel2.
        /// </summary>
        private void bKonfiguracja_SerwerSQL_Edytuj_Click(object sender, EventArgs e)
        {
            DodajEdytujZrodloDanych frmDodajEdytujZrodloDanych = new DodajEdytujZrodloDanych((ZrodloDanych)((KonfiguracjaNode)tvKonfiguracja.CurrentNode.Tag).Obj);
            if (frmDodajEdytujZrodloDanych.ShowDialog() == DialogResult.OK)
            {
                ZrodloDanych z = (ZrodloDanych)((KonfiguracjaNode)tvKonfiguracja.CurrentNode.Tag).Obj;

                // Removing before Aktualizuj and adding after it keys the entry by NazwaUniq as it
                // stands after the update, so a changed identity doesn't leave the entry under its
                // old key; if the key isn't present, nothing is updated or saved, but the event is
                // still raised.
                if (MenadzerKonfiguracji.Instance.ListaZrodel2.ContainsKey(z.NazwaUniq))
                {
                    MenadzerKonfiguracji.Instance.ListaZrodel2.Remove(z.NazwaUniq);

                    z.Aktualizuj(frmDodajEdytujZrodloDanych.ZrodloDanych);

                    MenadzerKonfiguracji.Instance.ListaZrodel2.Add(z.NazwaUniq, z);

                    MenadzerKonfiguracji.Instance.ZapiszZmiany();

                    ((KonfiguracjaNode)tvKonfiguracja.CurrentNode.Tag).Text = frmDodajEdytujZrodloDanych.ZrodloDanych.NazwaZrodla;
                }

                if (odswiezListeZrodel != null)
                    odswiezListeZrodel();
            }
        }

        /// <summary>
        /// Shared shape of all three delete handlers: confirm with the source name, remove from
        /// configuration, save, then detach the node from its parent so the tree matches without a
        /// reload.
        /// </summary>
        private void bKonfiguracja_SerwerSQL_Usun_Click(object sender, EventArgs e)
        {
            IZrodlo z = (IZrodlo)((KonfiguracjaNode)tvKonfiguracja.CurrentNode.Tag).Obj;

            if (Komunikaty.ShowQuestionYesNo(string.Format(MenadzerJezykow.Instance.GetMsg(this, "CzyNaPewnoUsunacZrodlo"), z.NazwaZrodla)) == DialogResult.Yes)
            {
                MenadzerKonfiguracji.Instance.UsunLokalneZrodlo(z);
                MenadzerKonfiguracji.Instance.ZapiszZmiany();

                KonfiguracjaNode node = (KonfiguracjaNode)tvKonfiguracja.CurrentNode.Tag;
                node.Parent.Nodes.Remove(node);

                if (odswiezListeZrodel != null)
                    odswiezListeZrodel();
            }
        }

        /// <summary>
        /// The wait cursor covers the blocking TestujPolaczenie call; the SQL-style test passes the
        /// source's Katalog, while the cube test takes no argument.
        /// </summary>
        private void bKonfiguracja_SerwerSQL_Testuj_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            
            KonfiguracjaNode node = (KonfiguracjaNode)tvKonfiguracja.CurrentNode.Tag;
            ZrodloDanych z = (ZrodloDanych)node.Obj;
            bool connection_ok = z.SerwerDanych.TestujPolaczenie(z.Katalog);
            Cursor.Current = Cursors.Default;

            if (connection_ok)
                Komunikaty.ShowInfo(MenadzerJezykow.Instance.GetMsg(this, "PolaczenieNawiazane"));
            else
                Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "PolaczenieNieNawiazane"));
            
        }

        /// <summary>
        /// Same flow as the SQL add; the node kind and icon follow the server type, with anything
        /// not SerwerKostekAnalysisServices treated as a local cube.
        /// </summary>
        private void bKonfiguracja_KostkaOLAP_Dodaj_Click(object sender, EventArgs e)
        {
            DodajEdytujZrodloKostek frmZrodloKostek = new DodajEdytujZrodloKostek();
            frmZrodloKostek.CzyDodanieZrodlaMozliwe += new DodajEdytujZrodloKostek.CzyDodanieZrodlaMozliweDelegate(SprawdzCzyDodanieZrodlaMozliwe);
            if (frmZrodloKostek.ShowDialog() == DialogResult.OK)
            {
                MenadzerKonfiguracji.Instance.DodajLokalneZrodlo(frmZrodloKostek.ZrodloKostek);
                MenadzerKonfiguracji.Instance.ZapiszZmiany();

                ((KonfiguracjaNode)(tvKonfiguracjaModel.Nodes[0])).Nodes.Add(new KonfiguracjaNode(
                    frmZrodloKostek.ZrodloKostek.Serwer is SerwerKostekAnalysisServices ? TypWezlaKonfiguracji.Zrodlo_OLAP_AS : TypWezlaKonfiguracji.Zrodlo_OLAP_Local,
                    frmZrodloKostek.ZrodloKostek.NazwaZrodla,
                    frmZrodloKostek.ZrodloKostek.Serwer is SerwerKostekAnalysisServices ? Resources.ikona_zrodla_kostka_as : Resources.ikona_zrodla_kostka_lokalna,
                    frmZrodloKostek.ZrodloKostek));

                if (odswiezListeZrodel != null)
                    odswiezListeZrodel();
            }
        }

        /// <summary>
        /// Mirrors the SQL edit: update in place via Aktualizuj, re-key ListaZrodel2 by NazwaUniq,
        /// save, then rename the node.
        /// </summary>
        private void bKonfiguracja_KostkaOLAP_Edytuj_Click(object sender, EventArgs e)
        {
            DodajEdytujZrodloKostek frmZrodloKostek = new DodajEdytujZrodloKostek((ZrodloKostek)((KonfiguracjaNode)tvKonfiguracja.CurrentNode.Tag).Obj);
            if (frmZrodloKostek.ShowDialog() == DialogResult.OK)
            {
                ZrodloKostek z = (ZrodloKostek)((KonfiguracjaNode)tvKonfiguracja.CurrentNode.Tag).Obj;

                if (MenadzerKonfiguracji.Instance.ListaZrodel2.ContainsKey(z.NazwaUniq))
                {
                    MenadzerKonfiguracji.Instance.ListaZrodel2.Remove(z.NazwaUniq);

                    z.Aktualizuj(frmZrodloKostek.ZrodloKostek);

                    MenadzerKonfiguracji.Instance.ListaZrodel2.Add(z.NazwaUniq, z);

                    MenadzerKonfiguracji.Instance.ZapiszZmiany();

                    ((KonfiguracjaNode)tvKonfiguracja.CurrentNode.Tag).Text = frmZrodloKostek.ZrodloKostek.NazwaZrodla;
                }

                if (odswiezListeZrodel != null)
                    odswiezListeZrodel();
            }
        }

        private void bKonfiguracja_KostkaOLAP_Usun_Click(object sender, EventArgs e)
        {
            IZrodlo z = (IZrodlo)((KonfiguracjaNode)tvKonfiguracja.CurrentNode.Tag).Obj;

            if (Komunikaty.ShowQuestionYesNo(string.Format(MenadzerJezykow.Instance.GetMsg(this, "CzyNaPewnoUsunacZrodlo"), z.NazwaZrodla)) == DialogResult.Yes)
            {
                MenadzerKonfiguracji.Instance.UsunLokalneZrodlo(z);
                MenadzerKonfiguracji.Instance.ZapiszZmiany();

                KonfiguracjaNode node = (KonfiguracjaNode)tvKonfiguracja.CurrentNode.Tag;
                node.Parent.Nodes.Remove(node);

                if (odswiezListeZrodel != null)
                    odswiezListeZrodel();
            }
        }

        /// <summary>
        /// Here the result message is shown before the cursor is reset, so the wait cursor stays
        /// set while the message box is open.
        /// </summary>
        private void bKonfiguracja_KostkaOLAP_Testuj_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            KonfiguracjaNode node = (KonfiguracjaNode)tvKonfiguracja.CurrentNode.Tag;
            ZrodloKostek z = (ZrodloKostek)node.Obj;
            bool czyPolaczenieNawiazane = z.SerwerKostek.TestujPolaczenie();

            if (czyPolaczenieNawiazane)
                Komunikaty.ShowInfo(MenadzerJezykow.Instance.GetMsg(this, "PolaczenieNawiazane"));
            else
                Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "PolaczenieNieNawiazane"));

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Model sources get a single node kind and icon regardless of server, unlike SQL and cube
        /// sources.
        /// </summary>
        private void bKonfiguracja_Model_Dodaj_Click(object sender, EventArgs e)
        {
            WyborModeluZrodla wyborModeluZrodla = new WyborModeluZrodla();
            wyborModeluZrodla.CzyDodanieZrodlaMozliwe += new WyborModeluZrodla.CzyDodanieZrodlaMozliweDelegate(SprawdzCzyDodanieZrodlaMozliwe);
            if (wyborModeluZrodla.ShowDialog() == DialogResult.OK)
            {
                MenadzerKonfiguracji.Instance.DodajLokalneZrodlo(wyborModeluZrodla.ZrodloModel);
                MenadzerKonfiguracji.Instance.ZapiszZmiany();

                ((KonfiguracjaNode)(tvKonfiguracjaModel.Nodes[0])).Nodes.Add(new KonfiguracjaNode(
                    TypWezlaKonfiguracji.Zrodlo_Model, wyborModeluZrodla.ZrodloModel.NazwaZrodla,
                    Resources.ikona_zrodla_model, wyborModeluZrodla.ZrodloModel));

                if (odswiezListeZrodel != null)
                    odswiezListeZrodel();
            }
        }

        private void bKonfiguracja_Model_Usun_Click(object sender, EventArgs e)
        {
            IZrodlo z = (IZrodlo)((KonfiguracjaNode)tvKonfiguracja.CurrentNode.Tag).Obj;

            if (Komunikaty.ShowQuestionYesNo(string.Format(MenadzerJezykow.Instance.GetMsg(this, "CzyNaPewnoUsunacZrodlo"), z.NazwaZrodla)) == DialogResult.Yes)
            {
                MenadzerKonfiguracji.Instance.UsunLokalneZrodlo(z);
                MenadzerKonfiguracji.Instance.ZapiszZmiany();

                KonfiguracjaNode node = (KonfiguracjaNode)tvKonfiguracja.CurrentNode.Tag;
                node.Parent.Nodes.Remove(node);

                if (odswiezListeZrodel != null)
                    odswiezListeZrodel();
            }
        }

        /// <summary>
        /// Validation callback handed to all three add dialogs; returning false keeps the dialog
        /// from completing. A name already returned by PobierzLokalneZrodlo is rejected, e.g.
        /// adding a second source named "Sprzedaz" shows ZrodloJuzIstnieje; a cube source whose
        /// ObiektDanych is empty is rejected with its own message box.
        /// </summary>
        private bool SprawdzCzyDodanieZrodlaMozliwe(IZrodlo Zrodlo)
        {
            if (MenadzerKonfiguracji.Instance.PobierzLokalneZrodlo(Zrodlo.NazwaZrodla) != null)
            {
                Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "ZrodloJuzIstnieje"));
                return false;
            }

            if (Zrodlo is ZrodloKostek)
            {
                if (((ZrodloKostek)Zrodlo).ObiektDanych.Length == 0)
                {
                    MessageBox.Show(
                        MenadzerJezykow.Instance.GetMsg(this, "PlikNieZawieraKostki"),
                        MenadzerJezykow.Instance.GetMsg(this, "NoweZrodlo"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error,
                        MessageBoxDefaultButton.Button1);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Rebuilds the whole model on each call: one root list node with one child per configured
        /// source, so selection and expansion state from any earlier model are lost.
        /// </summary>
        public void Init()
        {
            tvKonfiguracjaModel = new Aga.Controls.Tree.TreeModel();

            KonfiguracjaNode konfiguracjaNode = new KonfiguracjaNode(
                TypWezlaKonfiguracji.ListaZrodel, MenadzerJezykow.Instance.GetMsg(this, "Zrodla"),
                Resources.zrodla_lista, null);

            foreach (IZrodlo z in MenadzerKonfiguracji.Instance.PobierzListeLokalnychZrodel().Values)
            {
                // Model sources are tested first so they get the model kind no matter what server
                // they hold; the rest are classified by server type, and a source whose server
                // matches none of the four types gets no node.
                if (z is ZrodloModel)
                    konfiguracjaNode.Nodes.Add(new KonfiguracjaNode(
                        TypWezlaKonfiguracji.Zrodlo_Model, z.NazwaZrodla, Resources.ikona_zrodla_model, z));
                else
                {
                    if (z.Serwer is SerwerDanychMsSQL)
                        konfiguracjaNode.Nodes.Add(new KonfiguracjaNode(
                            TypWezlaKonfiguracji.Zrodlo_MsSQL, z.NazwaZrodla, Resources.ikona_zrodla_baza_mssql, z));
                    if (z.Serwer is SerwerDanychMsAccess)
                        konfiguracjaNode.Nodes.Add(new KonfiguracjaNode(
                            TypWezlaKonfiguracji.Zrodlo_Access, z.NazwaZrodla, Resources.ikona_zrodla_baza_access, z));
                    if (z.Serwer is SerwerKostekAnalysisServices)
                        konfiguracjaNode.Nodes.Add(new KonfiguracjaNode(
                            TypWezlaKonfiguracji.Zrodlo_OLAP_AS, z.NazwaZrodla, Resources.ikona_zrodla_kostka_as, z));
                    if (z.Serwer is SerwerKostekLocalCube)
                        konfiguracjaNode.Nodes.Add(new KonfiguracjaNode(
                            TypWezlaKonfiguracji.Zrodlo_OLAP_Local, z.NazwaZrodla, Resources.ikona_zrodla_kostka_lokalna, z));
                }
            }

            // The root is expanded only after the model is attached to tvKonfiguracja.
            tvKonfiguracjaModel.Nodes.Add(konfiguracjaNode);
            tvKonfiguracja.Model = tvKonfiguracjaModel;

            konfiguracjaNode.AdvNode.Expand();
        }

        /// <summary>
        /// Left empty: every add, edit and delete handler already calls ZapiszZmiany when the
        /// change is made.
        /// </summary>
        public void Zapisz()
        {
        }

        #endregion Methods

        /// <summary>
        /// Builds an HTML file from the odc_template resource for the selected cube or cube-backed
        /// model. It resolves the server as either a local cube (sklc) or Analysis Services (ksas),
        /// asks for a file name and then for a cube description and pivot layout via
        /// OpisPublikowanejKostki, fills the template placeholders and writes the result.
        /// </summary>
        private void bEksportujDoWeb_Click(object sender, EventArgs e)
        {
            string Katalog = null;
            string ObiektDanych = null;
            SerwerKostekLocalCube sklc = null;
            SerwerKostekAnalysisServices ksas = null;

            KonfiguracjaNode node = tvKonfiguracja.CurrentNode != null ? (KonfiguracjaNode)tvKonfiguracja.CurrentNode.Tag : null;
            // The model branch takes its server from the model's KostkaOLAP but Katalog and
            // ObiektDanych from the model itself; every other export-enabled node is a
            // ZrodloKostek.
            if (node.TypWezla == TypWezlaKonfiguracji.Zrodlo_Model &&
                ((ZrodloModel)((KonfiguracjaNode)tvKonfiguracja.CurrentNode.Tag).Obj).KostkaOLAP != null)
            {
                ZrodloModel zm = (ZrodloModel)((KonfiguracjaNode)tvKonfiguracja.CurrentNode.Tag).Obj;

                if (zm.KostkaOLAP.SerwerKostek is SerwerKostekLocalCube)
                    sklc = (SerwerKostekLocalCube)zm.KostkaOLAP.SerwerKostek;
                else
                    ksas = (SerwerKostekAnalysisServices)zm.KostkaOLAP.SerwerKostek;

                Katalog = zm.Katalog;
                ObiektDanych = zm.ObiektDanych;
            }
            else
            {
                ZrodloKostek zk = (ZrodloKostek)((KonfiguracjaNode)tvKonfiguracja.CurrentNode.Tag).Obj;

                if (node.TypWezla == TypWezlaKonfiguracji.Zrodlo_OLAP_Local)
                    sklc = (SerwerKostekLocalCube)zk.SerwerKostek;
                else
                    ksas = (SerwerKostekAnalysisServices)zk.SerwerKostek;

                Katalog = zk.Katalog;
                ObiektDanych = zk.ObiektDanych;
            }

            SaveFileDialog sfd = new SaveFileDialog();
            sfd.AddExtension = true;
            sfd.DefaultExt = "html";
            sfd.CheckPathExists = true;
            sfd.Filter = "Plik HTML|*.html";
            // Exactly one of sklc and ksas is set at this point, so the suggested file name is
            // that server's NazwaSerwera plus ".html".
            sfd.FileName = (sklc != null ? sklc.NazwaSerwera : ksas.NazwaSerwera) + ".html";

            string ConnectionString = null;
			
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                string ConnectionStringLocalCube = "";
                string Catalog1 = "";
                string ObiektDanych1 = "";

                OpisPublikowanejKostki o = new OpisPublikowanejKostki(((KonfiguracjaNode)tvKonfiguracja.CurrentNode.Tag).Obj as IZrodlo, sklc != null ? sklc.NazwaSerwera : ksas.NazwaSerwera, "");
                if (o.ShowDialog() == DialogResult.OK)
                {
                    if (sklc != null)
                    {
                        // The local-cube branch fills two connection strings from the cube file
                        // location: the one with Persist Security Info goes to placeholder {4},
                        // the shorter one to {2}; for Analysis Services {4} and {5} stay empty.
                        ConnectionStringLocalCube = string.Format("Provider=" +  MenadzerProviderow.GetMSOLAPProvider() + ";Persist Security Info=True;Data Source={0}", sklc.Lokalizacja);
                        Catalog1 = Katalog;
                        ObiektDanych1 = ObiektDanych;
                        ConnectionString = string.Format("Provider=" + MenadzerProviderow.GetMSOLAPProvider() + ";Data Source={0}", sklc.Lokalizacja);
                        Katalog = "OCWCube";
                    }
                    else
                    {
                        // With Windows authentication no credentials go into the connection
                        // string. Otherwise the user is written into it, and from there into the
                        // exported file; the password is not.
                        if (ksas.Autoryzacja.TypAutoryzacji == TypAutoryzacjiOLAP.taAutoryzacjaWidows)
                            ConnectionString = string.Format("Provider=" + MenadzerProviderow.GetMSOLAPProvider() + ";Data Source={0};Initial Catalog={1}", ksas.Adres, Katalog);
                        else
                            ConnectionString = string.Format("Provider=" + MenadzerProviderow.GetMSOLAPProvider() + ";Data Source={0};User Id={1};Initial Catalog={2}", ksas.Adres, 
                                ksas.Autoryzacja.AutoryzacjaUzytkownikOLAP, Katalog);
                    }

                    // Placeholders: {0} cube name and {1} description from the dialog, {2} main
                    // connection string, {3} data object, {4} local-cube connection string, {5}
                    // data object again for the local cube, and {6} the generated pivot-layout
                    // script.
                    string res = Resources.odc_template;
                    res = res.Replace("{0}", o.NazwaKostki);
                    res = res.Replace("{1}", o.OpisKostki);
                    res = res.Replace("{2}", ConnectionString);
                    res = res.Replace("{3}", ObiektDanych);
                    res = res.Replace("{4}", ConnectionStringLocalCube);
                    res = res.Replace("{5}", ObiektDanych1);

                    // Emits one script line per field, in the order filters, columns, rows,
                    // measures. Example: a filter "[Czas]" becomes
                    // FilterAxis.InsertFieldSet(FieldSets('[Czas]')); and a measure "[Kwota]"
                    // becomes DataAxis.InsertTotal(Totals('[Kwota]'));.
                    StringBuilder sb = new StringBuilder();
                    foreach (string s in o.TabelaPrzestawna.FiltryStr)
                        sb.AppendLine(string.Format("FilterAxis.InsertFieldSet(FieldSets('{0}'));", s));
                    foreach (string s in o.TabelaPrzestawna.Kolumny)
                        sb.AppendLine(string.Format("ColumnAxis.InsertFieldSet(FieldSets('{0}'));", s));
                    foreach (string s in o.TabelaPrzestawna.Wiersze)
                        sb.AppendLine(string.Format("RowAxis.InsertFieldSet(FieldSets('{0}'));", s));
                    foreach (string s in o.TabelaPrzestawna.Miary)
                        sb.AppendLine(string.Format("DataAxis.InsertTotal(Totals('{0}'));", s));
                    res = res.Replace("{6}", sb.ToString());

                    // A write failure, such as a locked or read-only target, is reported to the
                    // user instead of propagating; the file is written as UTF-8.
                    try
                    {
                        File.WriteAllText(sfd.FileName, res, Encoding.UTF8);
                    }
                    catch (Exception ex)
                    {
                        Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "NieUdaloSieStworzycPliku"), ex);
                    }
                }
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Designer layout. The three context panels get fixed design coordinates that
        /// ZrodlaDanych_Load later overrides. Each button's Click and the tree's SelectionChanged
        /// are wired here, and the tree shows an icon and a non-editable text column bound by
        /// property name to KonfiguracjaNode.
        /// </summary>
        private void InitializeComponent()
        {
            this.ZestawPrzyciskow_SerwerOLAP = new System.Windows.Forms.Panel();
            this.bKonfiguracja_KostkaOLAP_Edytuj = new System.Windows.Forms.Button();
            this.bKonfiguracja_KostkaOLAP_Usun = new System.Windows.Forms.Button();
            this.bKonfiguracja_KostkaOLAP_Testuj = new System.Windows.Forms.Button();
            this.ZestawPrzyciskow_SerwerSQL = new System.Windows.Forms.Panel();
            this.bKonfiguracja_SerwerSQL_Edytuj = new System.Windows.Forms.Button();
            this.bKonfiguracja_SerwerSQL_Usun = new System.Windows.Forms.Button();
            this.bKonfiguracja_SerwerSQL_Testuj = new System.Windows.Forms.Button();
            this.bKonfiguracja_KostkaOLAP_Dodaj = new System.Windows.Forms.Button();
            this.ZestawPrzyciskow_ListaZrodel = new System.Windows.Forms.Panel();
            this.bKonfiguracja_Model_Dodaj = new System.Windows.Forms.Button();
            this.bKonfiguracja_SerwerSQL_Dodaj = new System.Windows.Forms.Button();
            this.tvKonfiguracja = new Aga.Controls.Tree.TreeViewAdv();
            this.nodeIcon1 = new Aga.Controls.Tree.NodeControls.NodeIcon();
            this.nodeTextBoxName = new Aga.Controls.Tree.NodeControls.NodeTextBox();
            this.ZestawPrzyciskow_Model = new System.Windows.Forms.Panel();
            this.bKonfiguracja_Model_Usun = new System.Windows.Forms.Button();
            this.bEksportujDoWeb = new System.Windows.Forms.Button();
            this.ZestawPrzyciskow_SerwerOLAP.SuspendLayout();
            this.ZestawPrzyciskow_SerwerSQL.SuspendLayout();
            this.ZestawPrzyciskow_ListaZrodel.SuspendLayout();
            this.ZestawPrzyciskow_Model.SuspendLayout();
            this.SuspendLayout();
            // 
            // ZestawPrzyciskow_SerwerOLAP
            // 
            this.ZestawPrzyciskow_SerwerOLAP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ZestawPrzyciskow_SerwerOLAP.Controls.Add(this.bKonfiguracja_KostkaOLAP_Edytuj);
            this.ZestawPrzyciskow_SerwerOLAP.Controls.Add(this.bKonfiguracja_KostkaOLAP_Usun);
            this.ZestawPrzyciskow_SerwerOLAP.Controls.Add(this.bKonfiguracja_KostkaOLAP_Testuj);
            this.ZestawPrzyciskow_SerwerOLAP.Location = new System.Drawing.Point(356, 96);
            this.ZestawPrzyciskow_SerwerOLAP.Name = "ZestawPrzyciskow_SerwerOLAP";
            this.ZestawPrzyciskow_SerwerOLAP.Size = new System.Drawing.Size(160, 100);
            this.ZestawPrzyciskow_SerwerOLAP.TabIndex = 28;
            // 
            // bKonfiguracja_KostkaOLAP_Edytuj
            // 
            this.bKonfiguracja_KostkaOLAP_Edytuj.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.bKonfiguracja_KostkaOLAP_Edytuj.BackgroundImage = Resources.kostka_edytuj;
            this.bKonfiguracja_KostkaOLAP_Edytuj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bKonfiguracja_KostkaOLAP_Edytuj.Location = new System.Drawing.Point(0, 0);
            this.bKonfiguracja_KostkaOLAP_Edytuj.Name = "bKonfiguracja_KostkaOLAP_Edytuj";
            this.bKonfiguracja_KostkaOLAP_Edytuj.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bKonfiguracja_KostkaOLAP_Edytuj.Size = new System.Drawing.Size(160, 26);
            this.bKonfiguracja_KostkaOLAP_Edytuj.TabIndex = 11;
            this.bKonfiguracja_KostkaOLAP_Edytuj.Text = "Edytuj";
            this.bKonfiguracja_KostkaOLAP_Edytuj.UseVisualStyleBackColor = true;
            this.bKonfiguracja_KostkaOLAP_Edytuj.Click += new System.EventHandler(this.bKonfiguracja_KostkaOLAP_Edytuj_Click);
            // 
            // bKonfiguracja_KostkaOLAP_Usun
            // 
            this.bKonfiguracja_KostkaOLAP_Usun.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.bKonfiguracja_KostkaOLAP_Usun.BackgroundImage = Resources.kostka_usun;
            this.bKonfiguracja_KostkaOLAP_Usun.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bKonfiguracja_KostkaOLAP_Usun.Location = new System.Drawing.Point(0, 32);
            this.bKonfiguracja_KostkaOLAP_Usun.Name = "bKonfiguracja_KostkaOLAP_Usun";
            this.bKonfiguracja_KostkaOLAP_Usun.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bKonfiguracja_KostkaOLAP_Usun.Size = new System.Drawing.Size(160, 26);
            this.bKonfiguracja_KostkaOLAP_Usun.TabIndex = 12;
            this.bKonfiguracja_KostkaOLAP_Usun.Text = "Usuń";
            this.bKonfiguracja_KostkaOLAP_Usun.UseVisualStyleBackColor = true;
            this.bKonfiguracja_KostkaOLAP_Usun.Click += new System.EventHandler(this.bKonfiguracja_KostkaOLAP_Usun_Click);
            // 
            // bKonfiguracja_KostkaOLAP_Testuj
            // 
            this.bKonfiguracja_KostkaOLAP_Testuj.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.bKonfiguracja_KostkaOLAP_Testuj.BackgroundImage = Resources.kostka_testuj;
            this.bKonfiguracja_KostkaOLAP_Testuj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bKonfiguracja_KostkaOLAP_Testuj.Location = new System.Drawing.Point(0, 64);
            this.bKonfiguracja_KostkaOLAP_Testuj.Name = "bKonfiguracja_KostkaOLAP_Testuj";
            this.bKonfiguracja_KostkaOLAP_Testuj.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bKonfiguracja_KostkaOLAP_Testuj.Size = new System.Drawing.Size(160, 26);
            this.bKonfiguracja_KostkaOLAP_Testuj.TabIndex = 13;
            this.bKonfiguracja_KostkaOLAP_Testuj.Text = "Testuj";
            this.bKonfiguracja_KostkaOLAP_Testuj.UseVisualStyleBackColor = true;
            this.bKonfiguracja_KostkaOLAP_Testuj.Click += new System.EventHandler(this.bKonfiguracja_KostkaOLAP_Testuj_Click);
            // 
            // ZestawPrzyciskow_SerwerSQL
            // 
            this.ZestawPrzyciskow_SerwerSQL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ZestawPrzyciskow_SerwerSQL.Controls.Add(this.bKonfiguracja_SerwerSQL_Edytuj);
            this.ZestawPrzyciskow_SerwerSQL.Controls.Add(this.bKonfiguracja_SerwerSQL_Usun);
            this.ZestawPrzyciskow_SerwerSQL.Controls.Add(this.bKonfiguracja_SerwerSQL_Testuj);
            this.ZestawPrzyciskow_SerwerSQL.Location = new System.Drawing.Point(190, 96);
            this.ZestawPrzyciskow_SerwerSQL.Name = "ZestawPrzyciskow_SerwerSQL";
            this.ZestawPrzyciskow_SerwerSQL.Size = new System.Drawing.Size(160, 100);
            this.ZestawPrzyciskow_SerwerSQL.TabIndex = 26;
            // 
            // bKonfiguracja_SerwerSQL_Edytuj
            // 
            this.bKonfiguracja_SerwerSQL_Edytuj.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.bKonfiguracja_SerwerSQL_Edytuj.BackgroundImage = Resources.tabela_edytuj;
            this.bKonfiguracja_SerwerSQL_Edytuj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bKonfiguracja_SerwerSQL_Edytuj.Location = new System.Drawing.Point(0, 0);
            this.bKonfiguracja_SerwerSQL_Edytuj.Name = "bKonfiguracja_SerwerSQL_Edytuj";
            this.bKonfiguracja_SerwerSQL_Edytuj.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bKonfiguracja_SerwerSQL_Edytuj.Size = new System.Drawing.Size(160, 26);
            this.bKonfiguracja_SerwerSQL_Edytuj.TabIndex = 6;
            this.bKonfiguracja_SerwerSQL_Edytuj.Text = "Edytuj";
            this.bKonfiguracja_SerwerSQL_Edytuj.UseVisualStyleBackColor = true;
            this.bKonfiguracja_SerwerSQL_Edytuj.Click += new System.EventHandler(this.bKonfiguracja_SerwerSQL_Edytuj_Click);
            // 
            // bKonfiguracja_SerwerSQL_Usun
            // 
            this.bKonfiguracja_SerwerSQL_Usun.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.bKonfiguracja_SerwerSQL_Usun.BackgroundImage = Resources.tabela_usun;
            this.bKonfiguracja_SerwerSQL_Usun.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bKonfiguracja_SerwerSQL_Usun.Location = new System.Drawing.Point(0, 32);
            this.bKonfiguracja_SerwerSQL_Usun.Name = "bKonfiguracja_SerwerSQL_Usun";
            this.bKonfiguracja_SerwerSQL_Usun.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bKonfiguracja_SerwerSQL_Usun.Size = new System.Drawing.Size(160, 26);
            this.bKonfiguracja_SerwerSQL_Usun.TabIndex = 7;
            this.bKonfiguracja_SerwerSQL_Usun.Text = "Usuń";
            this.bKonfiguracja_SerwerSQL_Usun.UseVisualStyleBackColor = true;
            this.bKonfiguracja_SerwerSQL_Usun.Click += new System.EventHandler(this.bKonfiguracja_SerwerSQL_Usun_Click);
            // 
            // bKonfiguracja_SerwerSQL_Testuj
            // 
            this.bKonfiguracja_SerwerSQL_Testuj.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.bKonfiguracja_SerwerSQL_Testuj.BackgroundImage = Resources.tabela_testuj;
            this.bKonfiguracja_SerwerSQL_Testuj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bKonfiguracja_SerwerSQL_Testuj.Location = new System.Drawing.Point(0, 64);
            this.bKonfiguracja_SerwerSQL_Testuj.Name = "bKonfiguracja_SerwerSQL_Testuj";
            this.bKonfiguracja_SerwerSQL_Testuj.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bKonfiguracja_SerwerSQL_Testuj.Size = new System.Drawing.Size(160, 26);
            this.bKonfiguracja_SerwerSQL_Testuj.TabIndex = 8;
            this.bKonfiguracja_SerwerSQL_Testuj.Text = "Testuj";
            this.bKonfiguracja_SerwerSQL_Testuj.UseVisualStyleBackColor = true;
            this.bKonfiguracja_SerwerSQL_Testuj.Click += new System.EventHandler(this.bKonfiguracja_SerwerSQL_Testuj_Click);
            // 
            // bKonfiguracja_KostkaOLAP_Dodaj
            // 
            this.bKonfiguracja_KostkaOLAP_Dodaj.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.bKonfiguracja_KostkaOLAP_Dodaj.BackgroundImage = Resources.kostka_dodaj;
            this.bKonfiguracja_KostkaOLAP_Dodaj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bKonfiguracja_KostkaOLAP_Dodaj.Location = new System.Drawing.Point(0, 32);
            this.bKonfiguracja_KostkaOLAP_Dodaj.Name = "bKonfiguracja_KostkaOLAP_Dodaj";
            this.bKonfiguracja_KostkaOLAP_Dodaj.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bKonfiguracja_KostkaOLAP_Dodaj.Size = new System.Drawing.Size(160, 26);
            this.bKonfiguracja_KostkaOLAP_Dodaj.TabIndex = 10;
            this.bKonfiguracja_KostkaOLAP_Dodaj.Text = "Dodaj źródło OLAP";
            this.bKonfiguracja_KostkaOLAP_Dodaj.UseVisualStyleBackColor = true;
            this.bKonfiguracja_KostkaOLAP_Dodaj.Click += new System.EventHandler(this.bKonfiguracja_KostkaOLAP_Dodaj_Click);
            // 
            // ZestawPrzyciskow_ListaZrodel
            // 
            this.ZestawPrzyciskow_ListaZrodel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ZestawPrzyciskow_ListaZrodel.Controls.Add(this.bKonfiguracja_Model_Dodaj);
            this.ZestawPrzyciskow_ListaZrodel.Controls.Add(this.bKonfiguracja_KostkaOLAP_Dodaj);
            this.ZestawPrzyciskow_ListaZrodel.Controls.Add(this.bKonfiguracja_SerwerSQL_Dodaj);
            this.ZestawPrzyciskow_ListaZrodel.Location = new System.Drawing.Point(522, 0);
            this.ZestawPrzyciskow_ListaZrodel.Name = "ZestawPrzyciskow_ListaZrodel";
            this.ZestawPrzyciskow_ListaZrodel.Size = new System.Drawing.Size(160, 90);
            this.ZestawPrzyciskow_ListaZrodel.TabIndex = 25;
            // 
            // bKonfiguracja_Model_Dodaj
            // 
            this.bKonfiguracja_Model_Dodaj.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.bKonfiguracja_Model_Dodaj.BackgroundImage = Resources.model_dodaj;
            this.bKonfiguracja_Model_Dodaj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bKonfiguracja_Model_Dodaj.Location = new System.Drawing.Point(0, 64);
            this.bKonfiguracja_Model_Dodaj.Name = "bKonfiguracja_Model_Dodaj";
            this.bKonfiguracja_Model_Dodaj.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bKonfiguracja_Model_Dodaj.Size = new System.Drawing.Size(160, 26);
            this.bKonfiguracja_Model_Dodaj.TabIndex = 11;
            this.bKonfiguracja_Model_Dodaj.Text = "Dodaj źródło model";
            this.bKonfiguracja_Model_Dodaj.UseVisualStyleBackColor = true;
            this.bKonfiguracja_Model_Dodaj.Click += new System.EventHandler(this.bKonfiguracja_Model_Dodaj_Click);
            // 
            // bKonfiguracja_SerwerSQL_Dodaj
            // 
            this.bKonfiguracja_SerwerSQL_Dodaj.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.bKonfiguracja_SerwerSQL_Dodaj.BackgroundImage = Resources.tabela_dodaj;
            this.bKonfiguracja_SerwerSQL_Dodaj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bKonfiguracja_SerwerSQL_Dodaj.Location = new System.Drawing.Point(0, 0);
            this.bKonfiguracja_SerwerSQL_Dodaj.Name = "bKonfiguracja_SerwerSQL_Dodaj";
            this.bKonfiguracja_SerwerSQL_Dodaj.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bKonfiguracja_SerwerSQL_Dodaj.Size = new System.Drawing.Size(160, 26);
            this.bKonfiguracja_SerwerSQL_Dodaj.TabIndex = 5;
            this.bKonfiguracja_SerwerSQL_Dodaj.Text = "Dodaj źródło SQL";
            this.bKonfiguracja_SerwerSQL_Dodaj.UseVisualStyleBackColor = true;
            this.bKonfiguracja_SerwerSQL_Dodaj.Click += new System.EventHandler(this.bKonfiguracja_SerwerSQL_Dodaj_Click);
            // 
            // tvKonfiguracja
            // 
            this.tvKonfiguracja.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tvKonfiguracja.BackColor = System.Drawing.SystemColors.Window;
            this.tvKonfiguracja.CurrentNode = null;
            this.tvKonfiguracja.Cursor = System.Windows.Forms.Cursors.Default;
            this.tvKonfiguracja.DefaultToolTipProvider = null;
            this.tvKonfiguracja.DragDropMarkColor = System.Drawing.Color.Black;
            this.tvKonfiguracja.LineColor = System.Drawing.SystemColors.ControlDark;
            this.tvKonfiguracja.Location = new System.Drawing.Point(0, 0);
            this.tvKonfiguracja.Model = null;
            this.tvKonfiguracja.Name = "tvKonfiguracja";
            this.tvKonfiguracja.NodeControls.Add(this.nodeIcon1);
            this.tvKonfiguracja.NodeControls.Add(this.nodeTextBoxName);
            this.tvKonfiguracja.RowHeight = 18;
            this.tvKonfiguracja.SelectedNode = null;
            this.tvKonfiguracja.Size = new System.Drawing.Size(516, 469);
            this.tvKonfiguracja.TabIndex = 24;
            this.tvKonfiguracja.Text = "treeViewAdv1";
            this.tvKonfiguracja.SelectionChanged += new System.EventHandler(this.tvKonfiguracja_SelectionChanged);
            // 
            // nodeIcon1
            // 
            this.nodeIcon1.DataPropertyName = "Ikona";
            this.nodeIcon1.LeftMargin = 1;
            this.nodeIcon1.ParentColumn = null;
            // 
            // nodeTextBoxName
            // 
            this.nodeTextBoxName.DataPropertyName = "Text";
            this.nodeTextBoxName.EditEnabled = false;
            this.nodeTextBoxName.IncrementalSearchEnabled = true;
            this.nodeTextBoxName.LeftMargin = 3;
            this.nodeTextBoxName.ParentColumn = null;
            // 
            // ZestawPrzyciskow_Model
            // 
            this.ZestawPrzyciskow_Model.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ZestawPrzyciskow_Model.Controls.Add(this.bKonfiguracja_Model_Usun);
            this.ZestawPrzyciskow_Model.Location = new System.Drawing.Point(522, 96);
            this.ZestawPrzyciskow_Model.Name = "ZestawPrzyciskow_Model";
            this.ZestawPrzyciskow_Model.Size = new System.Drawing.Size(160, 100);
            this.ZestawPrzyciskow_Model.TabIndex = 30;
            // 
            // bKonfiguracja_Model_Usun
            // 
            this.bKonfiguracja_Model_Usun.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.bKonfiguracja_Model_Usun.BackgroundImage = Resources.model_usun;
            this.bKonfiguracja_Model_Usun.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bKonfiguracja_Model_Usun.Location = new System.Drawing.Point(0, 0);
            this.bKonfiguracja_Model_Usun.Name = "bKonfiguracja_Model_Usun";
            this.bKonfiguracja_Model_Usun.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bKonfiguracja_Model_Usun.Size = new System.Drawing.Size(160, 26);
            this.bKonfiguracja_Model_Usun.TabIndex = 12;
            this.bKonfiguracja_Model_Usun.Text = "Usuń";
            this.bKonfiguracja_Model_Usun.UseVisualStyleBackColor = true;
            this.bKonfiguracja_Model_Usun.Click += new System.EventHandler(this.bKonfiguracja_Model_Usun_Click);
            // 
            // bEksportujDoWeb
            // 
            this.bEksportujDoWeb.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bEksportujDoWeb.BackgroundImage = Resources.eksportuj_do_web;
            this.bEksportujDoWeb.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bEksportujDoWeb.Location = new System.Drawing.Point(522, 440);
            this.bEksportujDoWeb.Name = "bEksportujDoWeb";
            this.bEksportujDoWeb.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bEksportujDoWeb.Size = new System.Drawing.Size(157, 26);
            this.bEksportujDoWeb.TabIndex = 31;
            this.bEksportujDoWeb.Text = "Eksportuj do Web";
            this.bEksportujDoWeb.UseVisualStyleBackColor = true;
            this.bEksportujDoWeb.Click += new System.EventHandler(this.bEksportujDoWeb_Click);
            // 
            // szKonfiguratorZrodlaDanych
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.bEksportujDoWeb);
            this.Controls.Add(this.ZestawPrzyciskow_Model);
            this.Controls.Add(this.ZestawPrzyciskow_SerwerOLAP);
            this.Controls.Add(this.ZestawPrzyciskow_SerwerSQL);
            this.Controls.Add(this.ZestawPrzyciskow_ListaZrodel);
            this.Controls.Add(this.tvKonfiguracja);
            this.Name = "szKonfiguratorZrodlaDanych";
            this.Size = new System.Drawing.Size(682, 469);
            this.Load += new System.EventHandler(this.ZrodlaDanych_Load);
            this.ZestawPrzyciskow_SerwerOLAP.ResumeLayout(false);
            this.ZestawPrzyciskow_SerwerSQL.ResumeLayout(false);
            this.ZestawPrzyciskow_ListaZrodel.ResumeLayout(false);
            this.ZestawPrzyciskow_Model.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
