/*
 * Shows the configured data servers as a tree and lets the user create, add, edit, remove, test
 * them and mark one as the default. Init builds a TreeModel with one root node and one child per
 * entry in MenadzerKonfiguracji.Instance.ListaSerwerowDanych. Init must run before the create and
 * add buttons are used, because they append under tvKonfiguracjaModel.Nodes[0]. The dictionary is
 * keyed by the lowercased server name. Every handler that changes it calls ZapiszZmiany and then
 * raises OdswiezListeSerwerowDanych. Button availability is recomputed whenever the tree selection
 * changes, from the license features and the kind of the selected node.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Aga.Controls.Tree;
using Aga.Controls.Tree.NodeControls;


using Serwery;
using MireMex.Model.Serwery;
using MireMex.Managers;
using ISerwerDanych = MireMex.Model.Serwery.ISerwerDanych;


namespace MireMex.Kontrolki
{
    using SerwerDanychMsSQL = MireMex.Model.Serwery.SerwerDanychMsSQL;
    using SerwerDanychMsAccess = MireMex.Model.Serwery.SerwerDanychMsAccess;
    public partial class szKonfiguratorSerwerySwiatowZmiennych : UserControl, IKonfigurator
    {
        /// <summary>
        /// Kind of a tree node: the root list node or a server of one of two types. It decides the
        /// icon and which buttons are enabled.
        /// </summary>
        private enum TypWezlaKonfiguracji
        {
            ListaSerwerowDanych,
            Serwer_MsSQL,
            Serwer_Access
        }

        /// <summary>
        /// Tree node that carries its kind, its icon and the server object. The designer binds the
        /// Domyslne, Ikona and Text properties to the tree's node controls by property name.
        /// </summary>
        private class KonfiguracjaNode : Node
        {
            private TypWezlaKonfiguracji typWezla;
            private Image ikona;
            private object obj;

            public TypWezlaKonfiguracji TypWezla { get { return typWezla; } }
            public Image Ikona { get { return ikona; } }
            /// <summary>
            /// The root gets no icon. A server node shows the checked icon only when the stored
            /// default name equals its lowercased name. The stored value is compared as it is, so
            /// it must be kept lowercased. Example: server "Baza1" with default "baza1" is shown as
            /// checked.
            /// </summary>
            public Image Domyslne
            {
                get
                {
                    if (typWezla == TypWezlaKonfiguracji.ListaSerwerowDanych) return null;
                    else
                        if (MenadzerKonfiguracji.Instance.Consts.DomyslnySerwerDanych != null &&
                            MenadzerKonfiguracji.Instance.Consts.DomyslnySerwerDanych == ((ISerwer)obj).NazwaSerwera.ToLower()) return Properties.Resources._checked;
                        else
                            return Properties.Resources._unchecked;
                }
            }
            /// <summary>
            /// Null for the root node; for server nodes it holds the ISerwerDanych object that is
            /// also stored in the configuration dictionary.
            /// </summary>
            public object Obj { get { return obj; } }
            public KonfiguracjaNode(TypWezlaKonfiguracji typWezla, string text, Image ikona, object obj)
            {
                Text = text;
                this.typWezla = typWezla;
                this.ikona = ikona;
                this.obj = obj;
            }
        }



        /// <summary>
        /// No model is set yet, so CurrentNode is null. Only the create and add buttons can be
        /// enabled at this point, depending on the license.
        /// </summary>
        public szKonfiguratorSerwerySwiatowZmiennych()
        {
            InitializeComponent();
            Lib.MenadzerJezykow.Instance.ApplyForControl(this);
            UstalAktywnoscKontrolek(this, new EventArgs());
        }

        /// <summary>
        /// Signature of the notification raised after the server list has changed.
        /// </summary>
        public delegate void OnUaktualnionoKonfiguracjeDelegate();

        /// <summary>
        /// Raised after every successful create, add, edit or remove so that other views can reload
        /// the server list.
        /// </summary>
        public event OnUaktualnionoKonfiguracjeDelegate OdswiezListeSerwerowDanych;

        /// <summary>
        /// Duplicates are detected by lowercased name, so "Baza" and "baza" clash. On success the
        /// steps are: add to the dictionary, save, append a node under the root, notify.
        /// </summary>
        private void bUtworz_Click(object sender, EventArgs e)
        {
            UtworzSerwerDanych dlg = new UtworzSerwerDanych();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                if (!MenadzerKonfiguracji.Instance.ListaSerwerowDanych.ContainsKey(dlg.SerwerDanych.NazwaSerwera.ToLower()))
                {
                    MenadzerKonfiguracji.Instance.ListaSerwerowDanych.Add(dlg.SerwerDanych.NazwaSerwera.ToLower(), dlg.SerwerDanych);
                    MenadzerKonfiguracji.Instance.ZapiszZmiany();
                    // A server that is not SerwerDanychMsSQL is shown with the Access kind and
                    // icon.
                    tvKonfiguracjaModel.Nodes[0].Nodes.Add(new KonfiguracjaNode((dlg.SerwerDanych is SerwerDanychMsSQL) ? TypWezlaKonfiguracji.Serwer_MsSQL : TypWezlaKonfiguracji.Serwer_Access, dlg.SerwerDanych.NazwaSerwera,
                                                                                (dlg.SerwerDanych is SerwerDanychMsSQL) ? Properties.Resources.serwer_mssql : Properties.Resources.serwer_access,
                                                                                dlg.SerwerDanych));
                    if (OdswiezListeSerwerowDanych != null) OdswiezListeSerwerowDanych();
                }
                else Lib.Komunikaty.ShowError(Lib.MenadzerJezykow.Instance.GetMsg(this, "SerwerJuzIstnieje"), null);
            }
        }

        /// <summary>
        /// Same flow as creating, but it uses the add/edit dialog. It returns silently when neither
        /// add feature is licensed.
        /// </summary>
        private void bDodaj_Click(object sender, EventArgs e)
        {
            if (!Licencja.MenadzerLicencji.Instance.Licencja.FeatureDodajPrzegladajSerweryDanychMsAccess && 
                !Licencja.MenadzerLicencji.Instance.Licencja.FeatureDodajPrzegladajSerweryDanychMsSQL)
                return;
            DodajEdytujSerwerDanych dlg = new DodajEdytujSerwerDanych();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                if (!MenadzerKonfiguracji.Instance.ListaSerwerowDanych.ContainsKey(dlg.SerwerDanych.NazwaSerwera.ToLower()))
                {
                    MenadzerKonfiguracji.Instance.ListaSerwerowDanych.Add(dlg.SerwerDanych.NazwaSerwera.ToLower(), dlg.SerwerDanych);
                    MenadzerKonfiguracji.Instance.ZapiszZmiany();
                    tvKonfiguracjaModel.Nodes[0].Nodes.Add(new KonfiguracjaNode((dlg.SerwerDanych is SerwerDanychMsSQL) ? TypWezlaKonfiguracji.Serwer_MsSQL : TypWezlaKonfiguracji.Serwer_Access, dlg.SerwerDanych.NazwaSerwera,
                                                                                (dlg.SerwerDanych is SerwerDanychMsSQL) ? Properties.Resources.serwer_mssql : Properties.Resources.serwer_access,
                                                                                dlg.SerwerDanych));
                    if (OdswiezListeSerwerowDanych != null) OdswiezListeSerwerowDanych();
                }
                else Lib.Komunikaty.ShowError(Lib.MenadzerJezykow.Instance.GetMsg(this, "SerwerJuzIstnieje"), null);
            }
        }

        /// <summary>
        /// The dialog is built around the selected object before the license checks. A server type
        /// that is not licensed makes the method return without showing anything.
        /// </summary>
        private void bEdytuj_Click(object sender, EventArgs e)
        {
            ISerwerDanych obj = (ISerwerDanych)((KonfiguracjaNode)tvSerweryDanych.CurrentNode.Tag).Obj;
            DodajEdytujSerwerDanych dlg = new DodajEdytujSerwerDanych(obj);
            if ((obj is SerwerDanychMsAccess) && !Licencja.MenadzerLicencji.Instance.Licencja.FeatureDodajPrzegladajSerweryDanychMsAccess) return;
            if ((obj is SerwerDanychMsSQL) && !Licencja.MenadzerLicencji.Instance.Licencja.FeatureDodajPrzegladajSerweryDanychMsSQL) return;
            if (obj is SerwerDanychMsSQL) dlg.UstalDomyslnySerwer_MsSQL();
            if (obj is SerwerDanychMsAccess) dlg.UstalDomyslnySerwer_Access();
            // The old key is captured before the dialog runs, because Aktualizuj may change the
            // object's name.
            string staraNazwa = obj.NazwaSerwera.ToLower();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                string nowaNazwa = dlg.SerwerDanych.NazwaSerwera.ToLower();
                // A rename onto a name already used by another server is rejected. A change only
                // in letter case passes: "Baza" to "BAZA" gives "baza" both times, so nothing is
                // re-keyed.
                if (nowaNazwa != staraNazwa && MenadzerKonfiguracji.Instance.ListaSerwerowDanych.ContainsKey(nowaNazwa))
                {
                    Lib.Komunikaty.ShowError(Lib.MenadzerJezykow.Instance.GetMsg(this, "SerwerJuzIstnieje"), null);
                    return;
                }
                ((ISerwerDanych)((KonfiguracjaNode)tvSerweryDanych.CurrentNode.Tag).Obj).Aktualizuj(dlg.SerwerDanych);
                // On a rename the dictionary entry is moved to the new key. If this server was the
                // default, the default name is moved with it.
                if (nowaNazwa != staraNazwa)
                {
                    MenadzerKonfiguracji.Instance.ListaSerwerowDanych.Remove(staraNazwa);
                    MenadzerKonfiguracji.Instance.ListaSerwerowDanych.Add(nowaNazwa, obj);
                    if (MenadzerKonfiguracji.Instance.Consts.DomyslnySerwerDanych == staraNazwa)
                        MenadzerKonfiguracji.Instance.Consts.DomyslnySerwerDanych = nowaNazwa;
                }
                ((KonfiguracjaNode)tvSerweryDanych.CurrentNode.Tag).Text = dlg.SerwerDanych.NazwaSerwera;

                // Saved only after the dictionary, the default name and the node text have all
                // been updated.
                MenadzerKonfiguracji.Instance.ZapiszZmiany();
                if (OdswiezListeSerwerowDanych != null) OdswiezListeSerwerowDanych();
            }
        }

        /// <summary>
        /// Runs only after the user confirms. The entry is removed from the dictionary by its
        /// lowercased name, the configuration is saved, and then the node is detached from its
        /// parent.
        /// </summary>
        private void bUsun_Click(object sender, EventArgs e)
        {
            if (Lib.Komunikaty.ShowQuestionYesNo(Lib.MenadzerJezykow.Instance.GetMsg(this, "CzyUsunac")) == DialogResult.Yes)
            {
                MenadzerKonfiguracji.Instance.ListaSerwerowDanych.Remove(((ISerwerDanych)((KonfiguracjaNode)tvSerweryDanych.CurrentNode.Tag).Obj).NazwaSerwera.ToLower());
                MenadzerKonfiguracji.Instance.ZapiszZmiany();

                KonfiguracjaNode nodeREF = (KonfiguracjaNode)tvSerweryDanych.CurrentNode.Tag;

                nodeREF.Parent.Nodes.Remove(nodeREF);
                if (OdswiezListeSerwerowDanych != null) OdswiezListeSerwerowDanych();
            }
          

        }

        /// <summary>
        /// The connection test runs synchronously on the UI thread, so a wait cursor is shown until
        /// it returns. The result picks either the success message or the error message.
        /// </summary>
        private void bTestuj_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor; 
            KonfiguracjaNode nodeREF = (KonfiguracjaNode)tvSerweryDanych.CurrentNode.Tag;
            ISerwerDanych obj = (ISerwerDanych)nodeREF.Obj;
            bool result = obj.TestujPolaczenie("MireMex");
            Cursor.Current = Cursors.Default;

            if (result) Lib.Komunikaty.ShowInfo(Lib.MenadzerJezykow.Instance.GetMsg(this, "PolaczenieNawiazane"));
            else Lib.Komunikaty.ShowError(Lib.MenadzerJezykow.Instance.GetMsg(this, "PolaczenieNieNawiazane"), null);
        }

        private void UstalAktywnoscKontrolek(object sender, EventArgs e)
        {
            // The selected node's Tag is cast to KonfiguracjaNode. Obj is null both when nothing
            // is selected and when the root is selected.
            object obj = (tvSerweryDanych.CurrentNode != null) ? ((KonfiguracjaNode)tvSerweryDanych.CurrentNode.Tag).Obj : null; ;

            bUtworz.Enabled = (Licencja.MenadzerLicencji.Instance.Licencja.FeatureUtworzNowySerweryDanychMsAccess ||
                               Licencja.MenadzerLicencji.Instance.Licencja.FeatureUtworzNowySerweryDanychMsSQL);

            bDodaj.Enabled = (Licencja.MenadzerLicencji.Instance.Licencja.FeatureDodajPrzegladajSerweryDanychMsAccess ||
                              Licencja.MenadzerLicencji.Instance.Licencja.FeatureDodajPrzegladajSerweryDanychMsSQL);

            // Editing needs a selected server node plus the license feature for that server's
            // type. Remove, test and default only need a selected server node.
            bEdytuj.Enabled = (obj != null) && (tvSerweryDanych.CurrentNode != null) &&
                              (((KonfiguracjaNode)tvSerweryDanych.CurrentNode.Tag).TypWezla != TypWezlaKonfiguracji.ListaSerwerowDanych) &&
                              (((obj is SerwerDanychMsSQL) && Licencja.MenadzerLicencji.Instance.Licencja.FeatureDodajPrzegladajSerweryDanychMsSQL) ||
                               ((obj is SerwerDanychMsAccess) && Licencja.MenadzerLicencji.Instance.Licencja.FeatureDodajPrzegladajSerweryDanychMsAccess));
            bUsun.Enabled = (tvSerweryDanych.CurrentNode != null) && (((KonfiguracjaNode)tvSerweryDanych.CurrentNode.Tag).TypWezla != TypWezlaKonfiguracji.ListaSerwerowDanych);
            bTestuj.Enabled = (tvSerweryDanych.CurrentNode != null) && (((KonfiguracjaNode)tvSerweryDanych.CurrentNode.Tag).TypWezla != TypWezlaKonfiguracji.ListaSerwerowDanych);
            bDomyslny.Enabled = (tvSerweryDanych.CurrentNode != null) && (((KonfiguracjaNode)tvSerweryDanych.CurrentNode.Tag).TypWezla != TypWezlaKonfiguracji.ListaSerwerowDanych);
        }

        /// <summary>
        /// Toggles the default: clicking the current default clears it to null; otherwise it stores
        /// this server's lowercased name.
        /// </summary>
        private void bDomyslny_Click(object sender, EventArgs e)
        {
            if (MenadzerKonfiguracji.Instance.Consts.DomyslnySerwerDanych == ((ISerwerDanych)((KonfiguracjaNode)tvSerweryDanych.CurrentNode.Tag).Obj).NazwaSerwera.ToLower())
                MenadzerKonfiguracji.Instance.Consts.DomyslnySerwerDanych = null;
            else
                MenadzerKonfiguracji.Instance.Consts.DomyslnySerwerDanych = ((ISerwerDanych)((KonfiguracjaNode)tvSerweryDanych.CurrentNode.Tag).Obj).NazwaSerwera.ToLower();
            // Redraws the tree so that every node's Domyslne icon reflects the new default.
            tvSerweryDanych.Refresh();
        }

        #region IKonfigurator Members

        /// <summary>
        /// Null until Init runs. Nodes[0] is the root list node that the create and add handlers
        /// append to.
        /// </summary>
        TreeModel tvKonfiguracjaModel;

        /// <summary>
        /// Builds a fresh model on each call, replacing any previous one. Entries that are neither
        /// MsSQL nor Access servers get no node.
        /// </summary>
        public void Init()
        {
            tvKonfiguracjaModel = new TreeModel();

            KonfiguracjaNode nodeListaSerwerowDanych = new KonfiguracjaNode(TypWezlaKonfiguracji.ListaSerwerowDanych, Lib.MenadzerJezykow.Instance.GetMsg(this, "SerweryDanych"), Properties.Resources.serwer_lista, null);
            foreach (ISerwerDanych item in MenadzerKonfiguracji.Instance.ListaSerwerowDanych.Values)
            {
                if (item is SerwerDanychMsSQL)
                    nodeListaSerwerowDanych.Nodes.Add(new KonfiguracjaNode(TypWezlaKonfiguracji.Serwer_MsSQL, item.NazwaSerwera, Properties.Resources.serwer_mssql, item));

                if (item is SerwerDanychMsAccess)
                    nodeListaSerwerowDanych.Nodes.Add(new KonfiguracjaNode(TypWezlaKonfiguracji.Serwer_Access, item.NazwaSerwera, Properties.Resources.serwer_access, item));
            }
            tvKonfiguracjaModel.Nodes.Add(nodeListaSerwerowDanych);
            tvSerweryDanych.Model = tvKonfiguracjaModel;
            // Expands the root so the servers are visible straight away; this happens after the
            // model is assigned to the tree.
            nodeListaSerwerowDanych.AdvNode.Expand();
        }

        /// <summary>
        /// Empty, because each handler saves its changes as soon as they are made.
        /// </summary>
        public void Zapisz()
        {
            
        }

 #endregion

        private void tvSerweryDanych_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete on a server node goes through the same confirmation and removal path as the
            // remove button; the root node is ignored.
            if ((tvSerweryDanych.CurrentNode != null) && (((KonfiguracjaNode)tvSerweryDanych.CurrentNode.Tag).TypWezla != TypWezlaKonfiguracji.ListaSerwerowDanych))
                if (e.KeyCode == Keys.Delete) bUsun_Click(bUsun, new EventArgs());


            
        }


    }
}
