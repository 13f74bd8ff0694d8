/*
 * Edits a model's per-group permissions in three trees: user groups with their users, dimension
 * objects with an availability icon, and physical measures with read and write icons. Init loads
 * groups, users and stored permissions from the model's data server and builds the trees. Clicking
 * a group copies the previously shown group's tree state into the shared
 * UprawnieniaGrupyDoAtrybutowWymiarow and UprawnieniaGrupyDoMiar instances, then loads the new
 * group's state into the trees; Leave copies it back once more. Edits made through the trees and
 * group or user buttons raise OnModified(true). PublikujUprawnienia writes groups, users and
 * permissions to the database, reading permissions from those shared instances rather than from
 * the trees.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Aga.Controls.Tree;

namespace MireMex.Model.Struktura.Uprawnienia
{
    public partial class EdytorUprawnienModelu : UserControl
    {
        /// <summary>
        /// Raised with true after edits made through the trees, the group and user buttons and the
        /// checkbox; Init does not raise it.
        /// </summary>
        public delegate void OnModifiedDelegate(bool modified);
        public event OnModifiedDelegate OnModified;
        /// <summary>
        /// The model's PosiadaKontroleUprawnien value as read by Init, kept so later code knows
        /// whether permission tables already exist in the database. It decides whether
        /// CheckedChanged reloads data from the server and whether PublikujUprawnienia clears,
        /// creates or drops the tables.
        /// </summary>
        private bool modelPosiadalKontroleUprawnien = false;

        private Model model;

        /// <summary>
        /// The group whose permissions the dimension and measure trees currently show. Its name is
        /// the key under which tree state is copied back when another group is clicked or the
        /// control is left.
        /// </summary>
        private GrupaNode tvGrupyUzytkownicyPreviousSelectedNode = null;
        /// <summary>
        /// Previous and current clicked object nodes form the anchor pair for a shift-click range
        /// toggle in the dimension tree.
        /// </summary>
        private ObiektWymiaruNode tvWymiaryPreviousSelectedNode = null;
        private ObiektWymiaruNode tvWymiaryCurrentSelectedNode = null;
        /// <summary>
        /// Same anchor pair for shift-click range toggles in the measure tree.
        /// </summary>
        private MiaraNode tvMiaryPreviousSelectedNode = null;
        private MiaraNode tvMiaryCurrentSelectedNode = null;
        
        #region Konstruktor
        public EdytorUprawnienModelu()
        {
            this.InitializeComponent();
            // Headers set here replace the designer's fixed column texts, so the translated
            // messages win over the designer's strings.
            Lib.MenadzerJezykow.Instance.ApplyForControl(this);
            this.tcGrupaUzytkownikLogin.Header = Lib.MenadzerJezykow.Instance.GetMsg(this, "colGrupaUzytkownik_Login");
            this.tcGrupaUzytkownikNazwa.Header = Lib.MenadzerJezykow.Instance.GetMsg(this, "colGrupaUzytkownik_Nazwa");
            this.tcMiaraNazwa.Header = Lib.MenadzerJezykow.Instance.GetMsg(this, "colMiara_Nazwa");
            this.tcMiaraOdczyt.Header = Lib.MenadzerJezykow.Instance.GetMsg(this, "colMiara_Odczyt");
            this.tcMiaraZapis.Header = Lib.MenadzerJezykow.Instance.GetMsg(this, "colMiara_Zapis");
            this.tcWymiarNazwa.Header = Lib.MenadzerJezykow.Instance.GetMsg(this, "colWymiar_Nazwa");
            this.tcWymiarDostepny.Header = Lib.MenadzerJezykow.Instance.GetMsg(this, "colWymiar_Dostepny");
        }
        #endregion

        /// <summary>
        /// Inicjalizuje edytor dla wskazanego modelu
        /// </summary>
        public void Init(Model _model)
        {
            // The stored flag is a snapshot; the checkbox handler changes
            // model.PosiadaKontroleUprawnien later, but this field keeps the value seen at load
            // time.
            this.model = _model;
            this.modelPosiadalKontroleUprawnien = _model.PosiadaKontroleUprawnien;

            // Clearing every remembered node stops a group or shift-click anchor from a previously
            // edited model from being used with the new trees.
            this.tvGrupyUzytkownicyPreviousSelectedNode = null;
            this.tvWymiaryPreviousSelectedNode = null;
            this.tvWymiaryCurrentSelectedNode = null;
            this.tvMiaryPreviousSelectedNode = null;
            this.tvMiaryCurrentSelectedNode = null;

            // The handler is detached while Checked is set from the model, so loading does not
            // rebuild the trees a second time or raise OnModified(true).
            this.cbPosiadaKontroleUprawnien.CheckedChanged -= new EventHandler(this.cbPosiadaKontroleUprawnien_CheckedChanged);
            this.cbPosiadaKontroleUprawnien.Checked = model.PosiadaKontroleUprawnien;
            // Trees are rebuilt only when the model already had permission control; otherwise the
            // three trees keep the Model they already had.
            if (this.modelPosiadalKontroleUprawnien)
            {
                // Stored permissions are loaded before the trees are built, so the first group
                // click has data to copy into the trees.
                this.OdczytajCache();

                this.tvGrupyUzytkownicy.Model = UtworzDrzewoGrupIUzytkownikow(model);
                this.tvGrupyUzytkownicy.ExpandAll();
                this.tvWymiary.Model = UtworzDrzewoWymiarow(model);
                this.tvWymiary.ExpandAll();
                this.tvMiary.Model = UtworzDrzewoMiar(model);
                this.tvMiary.ExpandAll();
            }
            // Reattached after loading so that only user clicks on the checkbox run the rebuild
            // logic.
            this.cbPosiadaKontroleUprawnien.CheckedChanged += new EventHandler(this.cbPosiadaKontroleUprawnien_CheckedChanged);

            // Called last so that enabling reflects the new checkbox state and an empty selection.
            this.UstalAktywnoscKontrolek();
        }

        /// <summary>
        /// Deaktywuje odpowiednie kontrolki w zależności od ich istotności
        /// </summary>
        public void UstalAktywnoscKontrolek()
        {
            // The group tree and both add buttons depend only on the checkbox.
            this.tvGrupyUzytkownicy.Enabled = cbPosiadaKontroleUprawnien.Checked;
            this.bGroupAdd.Enabled = this.cbPosiadaKontroleUprawnien.Checked;
            this.bUserAdd.Enabled = this.cbPosiadaKontroleUprawnien.Checked;

            // Edit and delete buttons for groups appear only when a group node is selected, and
            // those for users only when a user node is selected. With the checkbox off, all four
            // are hidden.
            this.bGroupEdit.Visible = this.cbPosiadaKontroleUprawnien.Checked && this.tvGrupyUzytkownicy.SelectedNode != null && this.tvGrupyUzytkownicy.SelectedNode.Tag is GrupaNode;
            this.bGroupDelete.Visible = this.cbPosiadaKontroleUprawnien.Checked && this.tvGrupyUzytkownicy.SelectedNode != null && this.tvGrupyUzytkownicy.SelectedNode.Tag is GrupaNode;
            this.bUserEdit.Visible = this.cbPosiadaKontroleUprawnien.Checked && this.tvGrupyUzytkownicy.SelectedNode != null && this.tvGrupyUzytkownicy.SelectedNode.Tag is UzytkownikNode;
            this.bUserDelete.Visible = this.cbPosiadaKontroleUprawnien.Checked && this.tvGrupyUzytkownicy.SelectedNode != null && this.tvGrupyUzytkownicy.SelectedNode.Tag is UzytkownikNode;

            // Permission trees are editable only for a selected group whose TypGrupy is not
            // BrakDostepu. With a user selected they are disabled while still showing the last
            // group's values.
            this.tvWymiary.Enabled = this.cbPosiadaKontroleUprawnien.Checked && this.tvGrupyUzytkownicy.SelectedNode != null && this.tvGrupyUzytkownicy.SelectedNode.Tag is GrupaNode && !((tvGrupyUzytkownicy.SelectedNode.Tag as GrupaNode).TypGrupy == TypGrupy.BrakDostepu);
            this.tvMiary.Enabled = this.cbPosiadaKontroleUprawnien.Checked && this.tvGrupyUzytkownicy.SelectedNode != null && this.tvGrupyUzytkownicy.SelectedNode.Tag is GrupaNode && !((tvGrupyUzytkownicy.SelectedNode.Tag as GrupaNode).TypGrupy == TypGrupy.BrakDostepu);
        }

        /// <summary>
        /// Odczytuje cache uprawnień do atrybutów wymiarów i miar budowanego modelu (nie zapisanego)
        /// </summary>
        private void OdczytajCache()
        {
            // ładowanie uprawnień do atrybutów wymiarów
            if (((this.model.SerwerDanych is Serwery.SerwerDanychMsAccess && (((global::Serwery.ISerwerDanych)this.model.SerwerDanych).Polaczony(this.model.NazwaSQLBazy) || ((global::Serwery.ISerwerDanych)this.model.SerwerDanych).Polacz(this.model.NazwaSQLBazy)) || (this.model.SerwerDanych is Serwery.SerwerDanychMsSQL && (((global::Serwery.ISerwerDanych)this.model.SerwerDanych).Polaczony("MireMex") || ((global::Serwery.ISerwerDanych)this.model.SerwerDanych).Polacz("MireMex"))))))
            {
                // Reached only when the server is an MsAccess one connected, or now connected, to
                // the model's database, or an MsSQL one connected to the "MireMex" database.
                // Otherwise the stored lists are neither cleared nor reloaded.
                UprawnieniaGrupyDoAtrybutowWymiarow.Instance.WyczyscListeUprawnien();
                foreach (Wymiar wymiar in this.model.Wymiary)
                {
                    // Each dimension's attributes form a chain linked by AtrybutPodrzedny. For
                    // example, a chain of three levels triggers three fetches, one per attribute
                    // NazwaSQL, with null as the second argument.
                    AtrybutWymiaru atrybut = wymiar.AtrybutWymiaru;
                    while (atrybut != null)
                    {
                        UprawnieniaGrupyDoAtrybutowWymiarow.Instance.DodajUprawnienia(this.model.SerwerDanych.Instance.UprawnieniaModelu_PobierzUprawnieniaDoAtrybutuWymiaru(this.model.NazwaSQLBazy, null, atrybut.NazwaSQL));
                        atrybut = atrybut.AtrybutPodrzedny;
                    }
                }
                // ładowanie uprawnień do miar
                UprawnieniaGrupyDoMiar.Instance.WyczyscListeUprawnien();
                // Measure permissions come in one fetch for the whole database rather than one per
                // measure.
                UprawnieniaGrupyDoMiar.Instance.DodajUprawnienia(this.model.SerwerDanych.Instance.UprawnieniaModelu_PobierzUprawnieniaDoMiar(this.model.NazwaSQLBazy, null));
            }

            this.tvWymiary.Refresh();
        }

        /// <summary>
        /// Tworzy drzewo użytkowników i grup użytkowników
        /// </summary>
        private TreeModel UtworzDrzewoGrupIUzytkownikow(Model model)
        {
            // Both tables come from the server even when permission control was just switched on.
            // A null groups table yields an empty tree, and a null users table yields groups
            // without users.
            DataTable grupy = this.model.SerwerDanych.Instance.UprawnieniaModelu_PobierzGrupy(this.model.NazwaSQLBazy);
            DataTable uzytkownicy = this.model.SerwerDanych.Instance.UprawnieniaModelu_PobierzUzytkownikow(this.model.NazwaSQLBazy);
            TreeModel drzewo = new TreeModel();
            if (grupy != null)
            {
                GrupaNode grupa;
                UzytkownikNode uzytkownik;
                foreach (DataRow drGrupa in grupy.Rows)
                {
                    // Each group row becomes a root node; the "typ" column is converted to an int
                    // and cast to TypGrupy.
                    grupa = new GrupaNode(Lib.Conv.ToString(drGrupa["nazwa"]), (TypGrupy)Lib.Conv.ToInt32(drGrupa["typ"], false, 1));
                    if (uzytkownicy != null)
                    {
                        // FindRows looks up by the view's sort column, so sorting by the group id
                        // column lets each group pull exactly its users. Users whose group id
                        // matches no group row are never shown.
                        uzytkownicy.DefaultView.Sort = "_uprawnienia_grupa_id";
                        foreach (DataRowView drvUzytkownik in uzytkownicy.DefaultView.FindRows(drGrupa["id"]))
                        {
                            uzytkownik = new UzytkownikNode(Lib.Conv.ToString(drvUzytkownik["imie"]), Lib.Conv.ToString(drvUzytkownik["nazwisko"]),
                                                            Lib.Conv.ToString(drvUzytkownik["login"]), Lib.Conv.ToString(drvUzytkownik["haslo"]));
                            grupa.Nodes.Add(uzytkownik);
                        }
                    }
                    // The group is added to the tree after its users are attached.
                    drzewo.Nodes.Add(grupa);
                }
            }
            return drzewo;
        }

        /// <summary>
        /// Tworzy drzewo obiektów każdego wymiaru
        /// </summary>
        private TreeModel UtworzDrzewoWymiarow(Model model)
        {
            // One root per dimension, built from its top attribute;
            // AtrybutWymiaruNode.UtworzDrzewo is called after the node is in the tree and fills in
            // the levels below it.
            TreeModel drzewo = new TreeModel();
            AtrybutWymiaruNode atrybutNode;
            foreach (Wymiar wymiar in model.Wymiary)
            {
                atrybutNode = new AtrybutWymiaruNode(this.model, wymiar.AtrybutWymiaru);
                drzewo.Nodes.Add(atrybutNode);
                atrybutNode.UtworzDrzewo();
            }
            return drzewo;
        }

        /// <summary>
        /// Tworzy drzewo miar
        /// </summary>
        private TreeModel UtworzDrzewoMiar(Model model)
        {
            TreeModel drzewo = new TreeModel();
            MiaraNode miaraNode;
            // Only MiaryFizyczne are listed, all as direct children of the root, so the measure
            // tree is flat.
            foreach (Measure miara in model.MiaryFizyczne)
            {
                miaraNode = new MiaraNode(miara);
                drzewo.Nodes.Add(miaraNode);
            }
            return drzewo;
        }

        /// <summary>
        /// Runs after the tree has updated its selection, so SelectedNode is the node just clicked.
        /// </summary>
        private void tvGrupyUzytkownicy_NodeMouseClick(object sender, TreeNodeAdvMouseEventArgs e)
        {
            this.UstalAktywnoscKontrolek();
            if (this.tvGrupyUzytkownicy.SelectedNode != null)
            {
                // The trees still show the previously shown group's state. That state is written
                // back under that group's name before anything else, so edits are not lost when
                // the selection moves.
                if (this.tvGrupyUzytkownicyPreviousSelectedNode != null)
                {
                    UprawnieniaGrupyDoAtrybutowWymiarow.Instance.PrzeniesDostepnoscZDrzewaDoCache(this.tvGrupyUzytkownicyPreviousSelectedNode.Nazwa, this.tvWymiary.Model as TreeModel);
                    UprawnieniaGrupyDoMiar.Instance.PrzeniesDostepnoscZDrzewaDoCache(this.tvGrupyUzytkownicyPreviousSelectedNode.Nazwa, this.tvMiary.Model as TreeModel);
                }
                // With a user node selected, nothing is loaded and the remembered group stays the
                // same. The trees keep showing that group, and a later group click saves them
                // under that group's name again.
                if (this.tvGrupyUzytkownicy.SelectedNode.Tag is GrupaNode)
                {
                    this.tvGrupyUzytkownicyPreviousSelectedNode = this.tvGrupyUzytkownicy.SelectedNode.Tag as GrupaNode;
                    UprawnieniaGrupyDoAtrybutowWymiarow.Instance.PrzeniesDostepnoscZCacheDoDrzewa(this.tvGrupyUzytkownicyPreviousSelectedNode.Nazwa, this.tvWymiary.Model as TreeModel);
                    UprawnieniaGrupyDoMiar.Instance.PrzeniesDostepnoscZCacheDoDrzewa(this.tvGrupyUzytkownicyPreviousSelectedNode.Nazwa, this.tvMiary.Model as TreeModel);
                }
                this.tvWymiary.Refresh();
                this.tvMiary.Refresh();
            }
        }

        private void tvGrupyUzytkownicy_Resize(object sender, EventArgs e)
        {
            // Integer division splits the width left after 22 pixels into two thirds and one
            // third. For example, a width of 311 gives (311-22)/3 = 96, so the name column gets
            // 192 and the login column 96.
            this.tcGrupaUzytkownikNazwa.Width = (this.tvGrupyUzytkownicy.Width - 22) / 3 * 2;
            this.tcGrupaUzytkownikLogin.Width = (this.tvGrupyUzytkownicy.Width - 22) / 3;
        }

        private void tvGrupyUzytkownicy_SelectionChanged(object sender, EventArgs e)
        {
            this.UstalAktywnoscKontrolek();
        }

        /// <summary>
        /// Only clicks on the availability icon column change anything; clicks on names or icons in
        /// the first column are ignored.
        /// </summary>
        private void tvWymiary_NodeMouseClick(object sender, TreeNodeAdvMouseEventArgs e)
        {
            if (e.Control == this.niWymiarDostepny)
            {
                // Clicked rows are either dimension objects (ObiektWymiaruNode) or attribute
                // levels (AtrybutWymiaruNode); the else branch casts to the latter.
                if (e.Node.Tag is ObiektWymiaruNode)
                {
                    // The current selected object becomes the anchor, so each plain click moves
                    // the anchor forward.
                    this.tvWymiaryPreviousSelectedNode = this.tvWymiaryCurrentSelectedNode;
                    this.tvWymiaryCurrentSelectedNode = this.tvWymiary.SelectedNode.Tag as ObiektWymiaruNode;
                    // A shift-click range needs both anchors and only applies between siblings of
                    // the same attribute node.
                    if (e.ModifierKeys == Keys.Shift && this.tvWymiaryPreviousSelectedNode != null && this.tvWymiaryCurrentSelectedNode != null)
                    {
                        if (this.tvWymiaryCurrentSelectedNode.Parent.Equals(this.tvWymiaryPreviousSelectedNode.Parent))
                        {
                            int ind1 = tvWymiaryPreviousSelectedNode.Parent.Nodes.IndexOf(tvWymiaryPreviousSelectedNode);
                            int ind2 = tvWymiaryCurrentSelectedNode.Parent.Nodes.IndexOf(tvWymiaryCurrentSelectedNode);
                            if (ind1 != ind2)
                            {
                                for (int i = Math.Min(ind1, ind2) + 1; i < Math.Max(ind1, ind2); i++)
                                    (this.tvWymiaryCurrentSelectedNode.Parent.Nodes[i] as ObiektWymiaruNode).Dostepny = !((this.tvWymiaryCurrentSelectedNode.Parent.Nodes[i] as ObiektWymiaruNode).Dostepny);
                            }
                            else
                            {
                                // Equal indexes under one parent mean the same object was
                                // shift-clicked twice. Every object in its subordinate attribute
                                // levels then gets DostepnyFull set to the opposite of this
                                // object's value before it is itself inverted.
                                bool nowaWartosc = !this.tvWymiaryCurrentSelectedNode.Dostepny;
                                foreach(AtrybutWymiaruNode atrybutNode in this.tvWymiaryCurrentSelectedNode.Nodes)
                                    foreach(ObiektWymiaruNode obiektNode in atrybutNode.Nodes)
                                        obiektNode.DostepnyFull = nowaWartosc;
                            }
                        }
                    }
                    // The clicked object is always inverted last, whether or not a range was
                    // applied.
                    this.tvWymiaryCurrentSelectedNode.Dostepny = !this.tvWymiaryCurrentSelectedNode.Dostepny;
                }
                else
                {
                    AtrybutWymiaruNode atrybutNode = (AtrybutWymiaruNode)e.Node.Tag;
                    // Shift on an attribute row inverts each of its objects through DostepnyFull,
                    // so every object flips relative to its own current value.
                    if (e.ModifierKeys == Keys.Shift)
                    {
                        foreach (ObiektWymiaruNode obiektNode in atrybutNode.Nodes)
                            obiektNode.DostepnyFull = !obiektNode.Dostepny;
                    }
                    else
                    {
                        // For a subordinate attribute, the click applies to that level under every
                        // object of the superior attribute, not only under the clicked branch. An
                        // attribute row's parent is an object node, and that object's parent is
                        // the superior attribute node.
                        if (atrybutNode.AtrybutWymiaru.AtrybutNadrzedny != null)
                        {
                            AtrybutWymiaruNode atrybutNodeNadrzedny = (AtrybutWymiaruNode)atrybutNode.Parent.Parent;
                            foreach (ObiektWymiaruNode obiektNode in atrybutNodeNadrzedny.Nodes)
                            {
                                // Each object node of the superior attribute is expected to hold
                                // the subordinate attribute node as its first child.
                                AtrybutWymiaruNode atrybutNodePodrzedny = (AtrybutWymiaruNode)(obiektNode.Nodes[0]);
                                atrybutNodePodrzedny.Dostepny = !atrybutNodePodrzedny.Dostepny;
                            }
                        }
                        else
                            atrybutNode.Dostepny = !atrybutNode.Dostepny;
                    }
                    // Clicking an attribute row resets both anchors, so a following shift-click on
                    // objects cannot form a range across it.
                    this.tvWymiaryPreviousSelectedNode = null;
                    this.tvWymiaryCurrentSelectedNode = null;
                }
                this.tvWymiary.Refresh();
                if (OnModified != null)
                    OnModified(true);
            }
        }

        /// <summary>
        /// The availability column keeps a fixed 80 pixels and the name column takes the rest after
        /// 22 pixels; for example, 446 leaves 344 for names.
        /// </summary>
        private void tvWymiary_Resize(object sender, EventArgs e)
        {
            this.tcWymiarNazwa.Width = this.tvWymiary.Width - 22 - 80;
            this.tcWymiarDostepny.Width = 80;
        }

        private void tvMiary_NodeMouseClick(object sender, TreeNodeAdvMouseEventArgs e)
        {
            // Both permission columns share one path, and the clicked column decides whether
            // Odczyt or Zapis is inverted.
            if (e.Control == this.niMiaraOdczyt || e.Control == this.niMiaraZapis)
            {
                // Anchors move as in the dimension tree; SelectedNode is the clicked row.
                this.tvMiaryPreviousSelectedNode = this.tvMiaryCurrentSelectedNode;
                this.tvMiaryCurrentSelectedNode = this.tvMiary.SelectedNode.Tag as MiaraNode;
                // Measure nodes all share one parent, so no parent check is needed. Equal indexes
                // make the loop empty.
                if (e.ModifierKeys == Keys.Shift && this.tvMiaryPreviousSelectedNode != null && this.tvMiaryCurrentSelectedNode != null)
                {
                    int ind1 = tvMiaryPreviousSelectedNode.Parent.Nodes.IndexOf(tvMiaryPreviousSelectedNode);
                    int ind2 = tvMiaryCurrentSelectedNode.Parent.Nodes.IndexOf(tvMiaryCurrentSelectedNode);
                    // Only the clicked column is inverted across the range; the other permission
                    // of those measures stays as it was.
                    for (int i = Math.Min(ind1, ind2) + 1; i < Math.Max(ind1, ind2); i++)
                        if (e.Control == this.niMiaraOdczyt)
                            (this.tvMiaryCurrentSelectedNode.Parent.Nodes[i] as MiaraNode).Odczyt = !((this.tvMiaryCurrentSelectedNode.Parent.Nodes[i] as MiaraNode).Odczyt);
                        else
                            (this.tvMiaryCurrentSelectedNode.Parent.Nodes[i] as MiaraNode).Zapis = !((this.tvMiaryCurrentSelectedNode.Parent.Nodes[i] as MiaraNode).Zapis);
                }
                if (e.Control == this.niMiaraOdczyt)
                    this.tvMiaryCurrentSelectedNode.Odczyt = !this.tvMiaryCurrentSelectedNode.Odczyt;
                else
                    this.tvMiaryCurrentSelectedNode.Zapis = !this.tvMiaryCurrentSelectedNode.Zapis;
                this.tvMiary.Refresh();
                if (OnModified != null)
                    OnModified(true);
            }
        }

        private void tvMiary_Resize(object sender, EventArgs e)
        {
            // Two fixed 80-pixel columns, with the name column taking the rest after 22 pixels.
            this.tcMiaraNazwa.Width = tvMiary.Width - 22 - 160;
            this.tcMiaraOdczyt.Width = 80;
            this.tcMiaraZapis.Width = 80;
        }


        private void bUserAdd_Click(object sender, EventArgs e)
        {
            // Adding a user needs a selected group; with a user row or nothing selected, the click
            // does nothing.
            GrupaNode grupaNode = null;
            if (this.tvGrupyUzytkownicy.SelectedNode != null && this.tvGrupyUzytkownicy.SelectedNode.Tag is GrupaNode)
                grupaNode = this.tvGrupyUzytkownicy.SelectedNode.Tag as GrupaNode;
            if (grupaNode == null)
                return;

            // The form receives every group and the selected group as a preselection; null in the
            // middle means there is no existing user to edit.
            DodajEdytujUzytkownika form = new DodajEdytujUzytkownika(PobierzGrupy(), null, grupaNode);
            // Lets the form check for duplicate logins before it closes with OK.
            form.CzyMoznaDodacUzytkownika += new DodajEdytujUzytkownika.CzyMoznaDodacUzytkownikaDelegate(this.DodajEdytujUzytkownika_CzyMoznaDodacUzytkownika);
            if (form.ShowDialog() == DialogResult.OK)
            {
                // The user is placed in the group chosen in the form, found by exact name, which
                // may differ from the selected one. If no group matches, nothing is added, but
                // OnModified still fires.
                GrupaNode grupaWybranaNode = this.ZnajdzGrupeWgNazwy(form.Grupa);
                if (grupaWybranaNode != null)
                    grupaWybranaNode.Nodes.Add(new UzytkownikNode(form.Imie, form.Nazwisko, form.Login, form.Haslo));
                if (OnModified != null)
                    OnModified(true);
            }
            UstalAktywnoscKontrolek();
        }

        private void bGroupAdd_Click(object sender, EventArgs e)
        {
            // A new group gets its name and TypGrupy from the form and has no stored permissions
            // until the trees' state is copied back for it.
            DodajEdytujGrupe form = new DodajEdytujGrupe();
            form.CzyMoznaDodacGrupe += new DodajEdytujGrupe.CzyMoznaDodacGrupeDelegate(this.DodajEdytujGrupe_CzyMoznaDodacGrupe);
            if (form.ShowDialog() == DialogResult.OK)
            {
                (this.tvGrupyUzytkownicy.Model as TreeModel).Nodes.Add(new GrupaNode(form.Nazwa, form.TypGrupy));
                if (OnModified != null)
                    OnModified(true);
            }
            UstalAktywnoscKontrolek();
        }

        /// <summary>
        /// A user node is removed from its parent group's node list; stored group permissions are
        /// untouched because they are keyed by group name.
        /// </summary>
        private void bUserDelete_Click(object sender, EventArgs e)
        {
            if (this.tvGrupyUzytkownicy.SelectedNode != null && this.tvGrupyUzytkownicy.SelectedNode.Tag is UzytkownikNode)
            {
                UzytkownikNode uzytkownikNode = this.tvGrupyUzytkownicy.SelectedNode.Tag as UzytkownikNode;
                uzytkownikNode.Parent.Nodes.Remove(uzytkownikNode);
                this.tvGrupyUzytkownicy.Refresh();
                if (OnModified != null)
                    OnModified(true);
                UstalAktywnoscKontrolek();
            }
        }

        private void bUserEdit_Click(object sender, EventArgs e)
        {
            if (this.tvGrupyUzytkownicy.SelectedNode != null && this.tvGrupyUzytkownicy.SelectedNode.Tag is UzytkownikNode)
            {
                UzytkownikNode uzytkownikNode = this.tvGrupyUzytkownicy.SelectedNode.Tag as UzytkownikNode;

                // Only name, surname, login and password are written back, so the user stays in
                // the same group node.
                DodajEdytujUzytkownika form = new DodajEdytujUzytkownika(PobierzGrupy(), uzytkownikNode);
                form.CzyMoznaDodacUzytkownika += new DodajEdytujUzytkownika.CzyMoznaDodacUzytkownikaDelegate(this.DodajEdytujUzytkownika_CzyMoznaDodacUzytkownika);
                if (form.ShowDialog() == DialogResult.OK)
                {
                    uzytkownikNode.UaktualnijDane(form.Imie, form.Nazwisko, form.Login, form.Haslo);
                    this.tvGrupyUzytkownicy.Refresh();
                    if (OnModified != null)
                        OnModified(true);
                    UstalAktywnoscKontrolek();
                }
            }
        }

        /// <summary>
        /// Removing a group node also drops its user nodes from the tree. Stored attribute and
        /// measure permissions for that name are cleared, so a later group with the same name
        /// starts empty.
        /// </summary>
        private void bGroupDelete_Click(object sender, EventArgs e)
        {
            if (this.tvGrupyUzytkownicy.SelectedNode != null && this.tvGrupyUzytkownicy.SelectedNode.Tag is GrupaNode)
            {
                GrupaNode grupaNode = this.tvGrupyUzytkownicy.SelectedNode.Tag as GrupaNode;
                (this.tvGrupyUzytkownicy.Model as TreeModel).Nodes.Remove(grupaNode);
                UprawnieniaGrupyDoAtrybutowWymiarow.Instance.WyczyscListeUprawnien(grupaNode.Nazwa);
                UprawnieniaGrupyDoMiar.Instance.WyczyscListeUprawnien(grupaNode.Nazwa);
                this.tvGrupyUzytkownicy.Refresh();
                if (OnModified != null)
                    OnModified(true);
                UstalAktywnoscKontrolek();
            }
        }

        private void bGroupEdit_Click(object sender, EventArgs e)
        {
            if (this.tvGrupyUzytkownicy.SelectedNode != null && this.tvGrupyUzytkownicy.SelectedNode.Tag is GrupaNode)
            {
                GrupaNode grupaNode = this.tvGrupyUzytkownicy.SelectedNode.Tag as GrupaNode;

                DodajEdytujGrupe form = new DodajEdytujGrupe(grupaNode);
                form.CzyMoznaDodacGrupe += new DodajEdytujGrupe.CzyMoznaDodacGrupeDelegate(this.DodajEdytujGrupe_CzyMoznaDodacGrupe);
                if (form.ShowDialog() == DialogResult.OK)
                {
                    // Stored permissions are renamed before the node takes the new name, while the
                    // old name still identifies them.
                    if (grupaNode.Nazwa != form.Nazwa)
                    {
                        UprawnieniaGrupyDoAtrybutowWymiarow.Instance.ZmienNazweGrupy(grupaNode.Nazwa, form.Nazwa);
                        UprawnieniaGrupyDoMiar.Instance.ZmienNazweGrupy(grupaNode.Nazwa, form.Nazwa);
                    }
                    grupaNode.UaktualnijDane(form.Nazwa, form.TypGrupy);
                    this.tvGrupyUzytkownicy.Refresh();
                    if (OnModified != null)
                        OnModified(true);
                    UstalAktywnoscKontrolek();
                }
            }
        }

        /// <summary>
        /// Zwraca listę grup z drzewa grup i użytkowników
        /// </summary>
        private List<GrupaNode> PobierzGrupy()
        {
            // A fresh list of the root group nodes, in tree order, for the user form.
            List<GrupaNode> lista = new List<GrupaNode>();
            foreach (GrupaNode grupa in (this.tvGrupyUzytkownicy.Model as TreeModel).Nodes)
                lista.Add(grupa);
            return lista;
        }

        /// <summary>
        /// Logins are compared trimmed and case-insensitively, skipping the user being edited; on
        /// add that argument is null, so every user counts. For example, " Jan " clashes with
        /// "jan".
        /// </summary>
        private bool DodajEdytujUzytkownika_CzyMoznaDodacUzytkownika(DodajEdytujUzytkownika form, UzytkownikNode uzytkownik)
        {
            foreach (GrupaNode grupa in (this.tvGrupyUzytkownicy.Model as TreeModel).Nodes)
                foreach (UzytkownikNode u in grupa.Nodes)
                    if (u != uzytkownik && u.Login.Trim().ToLower() == form.Login.Trim().ToLower())
                    {
                        Lib.Komunikaty.ShowError("Nie można dodać użytkownika. Istnieje już użytkownik (" + u.Imie + " " + u.Nazwisko + ") o takim samym loginie", null);
                        return false;
                    }
            return true;
        }

        private bool DodajEdytujGrupe_CzyMoznaDodacGrupe(DodajEdytujGrupe form, GrupaNode grupa)
        {
            // Group names are compared trimmed but case-sensitively; unlike the login check, no
            // message is shown here.
            foreach (GrupaNode grupaWDrzewie in (this.tvGrupyUzytkownicy.Model as TreeModel).Nodes)
                if (grupaWDrzewie != grupa && grupaWDrzewie.Nazwa.Trim() == form.Nazwa.Trim())
                    return false;
            return true;
        }

        /// <summary>
        /// Returns the first group whose name matches exactly, or null.
        /// </summary>
        private GrupaNode ZnajdzGrupeWgNazwy(string nazwaGrupy)
        {
            foreach (GrupaNode grupa in (this.tvGrupyUzytkownicy.Model as TreeModel).Nodes)
                if (grupa.Nazwa == nazwaGrupy)
                    return grupa;
            return null;
        }

        private void cbPosiadaKontroleUprawnien_CheckedChanged(object sender, EventArgs e)
        {
            // The model flag follows the checkbox at once; the database is changed only later by
            // PublikujUprawnienia.
            this.model.PosiadaKontroleUprawnien = this.cbPosiadaKontroleUprawnien.Checked;
            // Server data is reloaded only when switching on a model that had permission tables at
            // load time. Switching on a new model gives an empty group tree to fill, and switching
            // off clears it.
            if (this.model.PosiadaKontroleUprawnien && this.modelPosiadalKontroleUprawnien)
            {
                this.OdczytajCache();

                this.tvGrupyUzytkownicy.Model = this.UtworzDrzewoGrupIUzytkownikow(this.model);
                this.tvGrupyUzytkownicy.ExpandAll();
            }
            else
                this.tvGrupyUzytkownicy.Model = new TreeModel();

            // Dimension and measure trees are rebuilt in either case; the remembered group and
            // anchors are not cleared here.
            this.tvWymiary.Model = this.UtworzDrzewoWymiarow(this.model);
            this.tvWymiary.ExpandAll();

            this.tvMiary.Model = this.UtworzDrzewoMiar(this.model);
            this.tvMiary.ExpandAll();

            if (OnModified != null)
                OnModified(true);

            this.UstalAktywnoscKontrolek();
        }

        /// <summary>
        /// Publikuje uprawnienia w bazie danych
        /// </summary>
        /// <returns>True w przypadku powodzenia lub false w przypadku wystąpienia błędu</returns>
        public bool PublikujUprawnienia()
        {
            // Four outcomes come from the flag now and the flag at Init. On/on clears the existing
            // tables and on/off creates them, then both publish everything. Off/on drops the
            // tables, and off/off does nothing and returns true.
            if (this.model.PosiadaKontroleUprawnien)
            {
                // Every failed server call, signalled by false or Int32.MinValue, throws here; the
                // catch turns it into a false result.
                try
                {
                    if (this.modelPosiadalKontroleUprawnien)
                    {
                        if (!this.model.SerwerDanych.Instance.UprawnieniaModelu_WyczyscTabeleUprawnien(this.model.NazwaSQLBazy)) throw new Exception();
                    }
                    else
                    {
                        if (!this.model.SerwerDanych.Instance.UprawnieniaModelu_PublikujTabeleUprawnien(this.model.NazwaSQLBazy)) throw new Exception();
                    }
                    // Maps each attribute's NazwaSQL to the id returned on publishing, later used
                    // to link group permissions. Dictionary.Add throws on a repeated NazwaSQL,
                    // which also ends in false.
                    Dictionary<string, int> mapaPublikacji_AtrybutWymiaru = new Dictionary<string, int>();
                    foreach (Wymiar wymiar in this.model.Wymiary)
                    {
                        AtrybutWymiaru atrybut = wymiar.AtrybutWymiaru;
                        int uprawnienia_atrybut_id;
                        while (atrybut != null)
                        {
                            uprawnienia_atrybut_id = this.model.SerwerDanych.Instance.UprawnieniaModelu_PublikujAtrybutWymiaru(this.model.NazwaSQLBazy, atrybut.NazwaSQL);
                            if (uprawnienia_atrybut_id != Int32.MinValue)
                                mapaPublikacji_AtrybutWymiaru.Add(atrybut.NazwaSQL, uprawnienia_atrybut_id);
                            else throw new Exception();
                            atrybut = atrybut.AtrybutPodrzedny;
                        }
                    }
                    // Same mapping for physical measures, keyed by NazwaSQL.
                    Dictionary<string, int> mapaPublikacji_Miara = new Dictionary<string, int>();
                    foreach (Measure miara in this.model.MiaryFizyczne)
                    {
                        int uprawnienia_miara_id;
                        uprawnienia_miara_id = this.model.SerwerDanych.Instance.UprawnieniaModelu_PublikujMiare(this.model.NazwaSQLBazy, miara.NazwaSQL);
                        if (uprawnienia_miara_id != Int32.MinValue)
                            mapaPublikacji_Miara.Add(miara.NazwaSQL, uprawnienia_miara_id);
                        else throw new Exception();
                    }
                    // Groups come from the tree, but their permissions come from the shared stored
                    // lists. Edits still shown in the trees for the current group reach those
                    // lists only after a group click or Leave has copied them back.
                    foreach (GrupaNode grupa in (this.tvGrupyUzytkownicy.Model as TreeModel).Nodes)
                    {
                        // The group's id links its users, attribute permissions and measure
                        // permissions; TypGrupy is sent as its int value.
                        int uprawnienia_grupa_id = this.model.SerwerDanych.Instance.UprawnieniaModelu_PublikujGrupe(this.model.NazwaSQLBazy, grupa.Nazwa, (int)grupa.TypGrupy);
                        if (uprawnienia_grupa_id == Int32.MinValue) throw new Exception();
                        foreach (UzytkownikNode uzytkownik in grupa.Nodes)
                            if (this.model.SerwerDanych.Instance.UprawnieniaModelu_PublikujUzytkownika(this.model.NazwaSQLBazy, uprawnienia_grupa_id, uzytkownik.Imie, uzytkownik.Nazwisko,
                                                                                              uzytkownik.Login, uzytkownik.Haslo) == Int32.MinValue) throw new Exception();

                        // Each published attribute contributes the stored permission ids for this
                        // group, each published with the group id and attribute id.
                        foreach (string nazwaAtrybutu in mapaPublikacji_AtrybutWymiaru.Keys)
                        {
                            List<int> uprawnienia = UprawnieniaGrupyDoAtrybutowWymiarow.Instance.PobierzUprawnienia(grupa.Nazwa, nazwaAtrybutu);
                            foreach (int uprawnienie_id in uprawnienia)
                                if (this.model.SerwerDanych.Instance.UprawnieniaModelu_PublikujUprawnienieDoAtrybutuWymiaru(this.model.NazwaSQLBazy, 
                                    uprawnienia_grupa_id, mapaPublikacji_AtrybutWymiaru[nazwaAtrybutu], uprawnienie_id) == Int32.MinValue) throw new Exception();
                        }
                        foreach (Measure miara in this.model.MiaryFizyczne)
                        {
                            // Index 0 is passed as the read flag and index 1 as the write flag, in
                            // that order, for every physical measure.
                            bool[] uprawnienia_miara = UprawnieniaGrupyDoMiar.Instance.PobierzUprawnienie(grupa.Nazwa, miara.NazwaSQL);
                            if (this.model.SerwerDanych.Instance.UprawnieniaModelu_PublikujUprawnienieDoMiary(this.model.NazwaSQLBazy,
                                uprawnienia_grupa_id, mapaPublikacji_Miara[miara.NazwaSQL], uprawnienia_miara[0], uprawnienia_miara[1]) == Int32.MinValue) throw new Exception();
                        }
                    }
                }
                catch
                {
                    return false;
                }
            }
            else
            {
                if (modelPosiadalKontroleUprawnien)
                {
                    // Tables are dropped only when the model had permission control at load time
                    // and it has now been switched off.
                    if (!this.model.SerwerDanych.Instance.UprawnieniaModelu_UsunTabeleUprawnien(this.model.NazwaSQLBazy)) return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Leaving the control copies the trees' current state back under the shown group's name,
        /// so stored lists match what the user sees.
        /// </summary>
        private void EdytorUprawnienModelu_Leave(object sender, EventArgs e)
        {
            if (this.tvGrupyUzytkownicyPreviousSelectedNode != null)
            {
                UprawnieniaGrupyDoAtrybutowWymiarow.Instance.PrzeniesDostepnoscZDrzewaDoCache(this.tvGrupyUzytkownicyPreviousSelectedNode.Nazwa, this.tvWymiary.Model as TreeModel);
                UprawnieniaGrupyDoMiar.Instance.PrzeniesDostepnoscZDrzewaDoCache(this.tvGrupyUzytkownicyPreviousSelectedNode.Nazwa, this.tvMiary.Model as TreeModel);
            }
        }
    }
}
