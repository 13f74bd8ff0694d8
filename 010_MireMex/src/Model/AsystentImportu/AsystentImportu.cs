/*
 * Shows a dialog with a two-level tree: the models on the chosen data server, and each model's
 * stored import projects. From it the user can add, edit, delete, search for and run those
 * projects. Picking a server rebuilds the whole tree through PobierzModeleSwiataZmiennych, which
 * calls OdczytajProjektyModelu to open that model's server connection and read its project rows.
 * Model nodes hold a ModelInfo in Tag and project nodes hold their DataRow; the handlers tell the
 * two levels apart by whether the node's Parent.Tag is null. AktualizujAktywnoscPrzyciskow reruns
 * on selection and server changes, and the button handlers depend on it having enabled only the
 * buttons that fit the selected level.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Licencja;
using MireMex.Model.Serwery;
using Lib;
using MireMex.Managers;
using MireMex.Model;
using MireMex.Model.AsystentImportu;
using MireMex.Model.AsystentImportu.ProjektImportu;
using MireMex.Properties;
using Aga.Controls.Tree;

namespace MireMex.Model.AsystentImportu
{
    public partial class AsystentImportu : Form
    {
        /// <summary>
        /// konstruktor
        /// </summary>
        public AsystentImportu()
        {
            InitializeComponent();

            MenadzerJezykow.Instance.ApplyForForm(this);

            // A server is offered only if the license allows its type: MS Access and MS SQL
            // servers are each skipped when their feature flag is false, and servers of any other
            // type are always added.
            foreach (ISerwerDanych serwer in MenadzerKonfiguracji.Instance.ListaSerwerowDanych.Values)
            {
                ISerwerDanych serwerInterfejs = serwer;

                if (serwerInterfejs is SerwerDanychMsAccess && MenadzerLicencji.Instance.Licencja.FeatureDodajPrzegladajSerweryDanychMsAccess == false)
                    continue;

                if (serwerInterfejs is SerwerDanychMsSQL && MenadzerLicencji.Instance.Licencja.FeatureDodajPrzegladajSerweryDanychMsSQL == false)
                    continue;

                cbSerwer.Items.Add(serwerInterfejs);
            }

            if (cbSerwer.Items.Count > 0)
            {
                if (MenadzerKonfiguracji.Instance.Consts.DomyslnySerwerDanych == null)
                    cbSerwer.SelectedIndex = -1;
                else
                {
                    foreach (ISerwerDanych serwerDanych in cbSerwer.Items)
                    {
                        // The server name is lowercased before it is compared with the configured
                        // default, which is used as stored.
                        if (serwerDanych.NazwaSerwera.ToLower() == MenadzerKonfiguracji.Instance.Consts.DomyslnySerwerDanych)
                        {
                            // The handler is detached while the default is selected, so the tree
                            // is loaded once further down rather than also inside the event.
                            cbSerwer.SelectedIndexChanged -= cbSerwer_SelectedIndexChanged;
                            cbSerwer.SelectedIndex = cbSerwer.Items.IndexOf(serwerDanych);
                            cbSerwer.SelectedIndexChanged += cbSerwer_SelectedIndexChanged;
                            break;
                        }
                    }
                }

                // With no default match and exactly one server, that server is chosen; this
                // assignment runs with the handler attached, so it also loads the tree and updates
                // the buttons.
                if (cbSerwer.SelectedIndex == -1 && cbSerwer.Items.Count == 1)
                    cbSerwer.SelectedIndex = 0;

                if (cbSerwer.SelectedIndex > -1)
                    PobierzModeleSwiataZmiennych();
            }

            // Fits the column to the tree's starting size in place of the designer's 250-pixel
            // width.
            tvProjekty_Resize(tvProjekty, new EventArgs());
        }

        /// <summary>
        /// pobiera modele świata zmiennych z bazy
        /// </summary>
        private void PobierzModeleSwiataZmiennych()
        {
            // A fresh model is built on every call and assigned at the end, so when no server is
            // selected or the model list is null the tree is emptied.
            TreeModel model = new TreeModel();

            if (cbSerwer.SelectedItem != null)
            {
                System.Collections.Generic.List<ModelInfo> listaModeli = MenadzerModelu.Instance.PobierzListeModeli((ISerwerDanych)cbSerwer.SelectedItem, false, true);

                if (listaModeli != null)
                {
                    Node node;

                    foreach (ModelInfo mi in listaModeli)
                    {
                        node = new Node(mi.Nazwa);
                        node.Image = mi.KostkaOLAP ? Resources.model_kostka : Resources.model;
                        node.Tag = mi;

                        // Project children are read while the tree is built, so each model costs
                        // one connect and disconnect on its server.
                        OdczytajProjektyModelu(mi, node);

                        model.Nodes.Add(node);
                    }
                }
            }

            tvProjekty.Model = model;
            tvProjekty.Refresh();
        }

        /// <summary>
        /// odczytuje projekty dla danego modelu
        /// </summary>
        /// <param name="mi"></param>
        /// <param name="nd"></param>
        private static void OdczytajProjektyModelu(ModelInfo mi, Node nd)
        {
            // Polacz is tried only when Polaczony reports no connection; if both fail, the model
            // node gets no children.
            if (mi.SerwerDanych.Polaczony("MireMex") == true || mi.SerwerDanych.Polacz("MireMex") == true)
            {
                DataTable dtProjekty = mi.SerwerDanych.Instance.PobierzListeProjektowImportu(mi.Identyfikator);

                if (dtProjekty != null)
                {
                    Node ndProjekt;

                    foreach (DataRow drProjekt in dtProjekty.Rows)
                    {
                        ndProjekt = new Node(Lib.Conv.ToString(drProjekt["nazwa"]));
                        ndProjekt.Image = Resources.projektowanie_male;
                        // The whole row is kept in Tag because edit, delete and import later read
                        // its id and dane columns.
                        ndProjekt.Tag = drProjekt;

                        nd.Nodes.Add(ndProjekt);
                    }
                }

                // The connection is closed after reading, even when it was already open before
                // this call.
                mi.SerwerDanych.Rozlacz();
            }
        }

        /// <summary>
        /// pobiera ikone dla itemu
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private System.Drawing.Bitmap cbSerwer_GetItemIcon(int index)
        {
            if (cbSerwer.Items[index] is SerwerDanychMsSQL)
                return Resources.serwer_mssql;
            else if (cbSerwer.Items[index] is SerwerDanychMsAccess)
                return Resources.serwer_access;
            else
                return null;
        }

        /// <summary>
        /// odświeża listę modeli
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbSerwer_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The wait cursor covers the tree reload, which talks to the server once per model.
            Cursor.Current = Cursors.WaitCursor;
            PobierzModeleSwiataZmiennych();
            AktualizujAktywnoscPrzyciskow();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// odświeża wielkość kolumny
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tvProjekty_Resize(object sender, EventArgs e)
        {
            // Making the column four pixels narrower than the control keeps it inside the tree;
            // for example, a 387-pixel tree gets a 383-pixel column.
            tcKolumna.Width = tvProjekty.Width - 4;
        }

        /// <summary>
        /// doddaje nowy projekt
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bDodajProjekt_Click(object sender, EventArgs e)
        {
            // SelectedNode is the view's node, and its Tag holds the model Node; this button is
            // enabled only when AktualizujAktywnoscPrzyciskow found a model row selected.
            Node nd = (Node)tvProjekty.SelectedNode.Tag;

            if (nd != null)
            {
                // If a project row is selected, it is replaced by its parent model so that the new
                // project attaches to that model.
                if (nd.Parent.Tag != null)
                    nd = nd.Parent;

                ModelInfo mi = (ModelInfo)nd.Tag;
                Model modelSwiataZmiennych = MenadzerModelu.Instance.PobierzModel(mi.SerwerDanych, mi.Identyfikator);

                if (modelSwiataZmiennych != null)
                {
                    // int.MinValue is passed where editing passes the row's stored id.
                    ProjektAsystentaImportu dp = new ProjektAsystentaImportu(int.MinValue, modelSwiataZmiennych);
                    dp.ShowDialog();

                    if (dp.Success == true)
                    {
                        // The children are cleared first so that reloading does not duplicate the
                        // existing project nodes.
                        nd.Nodes.Clear();

                        OdczytajProjektyModelu(mi, nd);

                        tvProjekty.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// usuwa projekt
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bUsunProjekt_Click(object sender, EventArgs e)
        {
            Node nd = (Node)tvProjekty.SelectedNode.Tag;

            // Only project rows qualify, because their parent is a model node whose Tag holds a
            // ModelInfo.
            if (nd != null && nd.Parent.Tag != null)
            {
                DataRow drProjekt = (DataRow)nd.Tag;
                ModelInfo mi = (ModelInfo)nd.Parent.Tag;
                Model m = MenadzerModelu.Instance.PobierzModel(mi.SerwerDanych, mi.Identyfikator);

                if (m != null && (m.SerwerDanych.Polaczony("MireMex") == true || m.SerwerDanych.Polacz("MireMex") == true))
                {
                    // The project is deleted by the id column of the row kept in the node's Tag.
                    m.SerwerDanych.Instance.UsunProjektImportu(Lib.Conv.ToInt32(drProjekt["id"]));

                    Node ndParent = nd.Parent;
                    ndParent.Nodes.Clear();

                    OdczytajProjektyModelu(mi, ndParent);
                    m.SerwerDanych.Rozlacz();

                    // Afterwards the whole tree is rebuilt and the buttons are updated, because
                    // the deleted node was the selection.
                    cbSerwer_SelectedIndexChanged(cbSerwer, new EventArgs());
                }
            }
        }

        /// <summary>
        /// modyfikuje projekt
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bWlasciwosciProjektu_Click(object sender, EventArgs e)
        {
            Node nd = (Node)tvProjekty.SelectedNode.Tag;

            if (nd != null && nd.Parent.Tag != null)
            {
                DataRow drProjekt = (DataRow)nd.Tag;
                ModelInfo mi = (ModelInfo)nd.Parent.Tag;
                Model modelSwiataZmiennych = MenadzerModelu.Instance.PobierzModel(mi.SerwerDanych, mi.Identyfikator);

                if (modelSwiataZmiennych != null)
                {
                    // The row's id tells the dialog which stored project to open, and the model
                    // gives it the context.
                    ProjektAsystentaImportu dp = new ProjektAsystentaImportu(Lib.Conv.ToInt32(drProjekt["id"]), modelSwiataZmiennych);
                    dp.ShowDialog();

                    if (dp.Success == true)
                    {
                        Node ndParent = nd.Parent;
                        ndParent.Nodes.Clear();

                        // On success, only this model's project children are reread, so the rest
                        // of the tree keeps its state.
                        OdczytajProjektyModelu(mi, ndParent);

                        tvProjekty.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// zamyka okno
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bZamknij_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void bImportuj_Click(object sender, EventArgs e)
        {
            Node nd = (Node)tvProjekty.SelectedNode.Tag;

            if (nd != null && nd.Parent.Tag != null)
            {
                DataRow drProjekt = (DataRow)nd.Tag;
                ModelInfo mi = (ModelInfo)nd.Parent.Tag;

                // The dane column holds the serialized project; it is deserialized here and run
                // against the model's data server.
                MenadzerAsystentaImportu.Instance.ImportujKatalog(mi.SerwerDanych, ProjektImportu.ProjektImportu.Deserialize(Lib.Conv.ToString(drProjekt["dane"])), null);
            }
        }

        private void tvProjekty_SelectionChanged(object sender, EventArgs e)
        {
            AktualizujAktywnoscPrzyciskow();
        }

        private void AktualizujAktywnoscPrzyciskow()
        {
            // A null Parent.Tag marks a top-level model row, and a non-null one marks a project
            // row. For example, no selection disables all four buttons, while a model row enables
            // only Dodaj.
            Node nd = tvProjekty.SelectedNode == null || tvProjekty.SelectedNode.Tag == null ? null : (Node)tvProjekty.SelectedNode.Tag;
            this.bDodajProjekt.Enabled = nd != null && nd.Parent.Tag == null;
            this.bWlasciwosciProjektu.Enabled = nd != null && nd.Parent.Tag != null;
            this.bUsunProjekt.Enabled = nd != null && nd.Parent.Tag != null;
            this.bImportuj.Enabled = nd != null && nd.Parent.Tag != null;
        }

        private void btSzukaj_Click(object sender, EventArgs e)
        {
            // Both sides are uppercased so matching ignores case; the text is trimmed, so an empty
            // or blank entry matches the first model.
            string szukanaWartosc = tbSzukaj.Text.Trim().ToUpper();
            TreeModel model = (TreeModel)tvProjekty.Model;

            // Models are checked in tree order, each followed by its projects; the first hit is
            // selected and the search stops, through break for a model or return for a project.
            foreach (Node n in model.Nodes)
            {
                if (n.Text.ToUpper().Contains(szukanaWartosc))
                {
                    tvProjekty.SelectedNode = n.AdvNode;
                    break;
                }
                else
                {
                    foreach (Node nc in n.Nodes)
                    {
                        if (nc.Text.ToUpper().Contains(szukanaWartosc))
                        {
                            tvProjekty.SelectedNode = nc.AdvNode;
                            return;
                        }
                    }
                }
            }
        }
    }
}
