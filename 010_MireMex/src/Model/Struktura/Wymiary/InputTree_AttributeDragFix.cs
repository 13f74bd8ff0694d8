/*
 * Provides two tree-view node types that show a dimension's attribute hierarchy as alternating
 * levels. An attribute node has value nodes (ObiektWymiaruNode) as children, and each value node
 * holds the node for the next lower attribute. WymiarNode serves dimensions in the model: it
 * checks renames against SQL naming, hierarchy length and uniqueness, then queues an edit
 * operation in ListaOperacji. WymiarWspolnyNode serves the shared-dimension editor and only checks
 * that the SQL name is non-empty. Both rebuild their subtree through OdswiezGalezie, which calls
 * UtworzGalazWymiaru and UtworzGalezieObiektowWymiaru recursively, and both mark "no values" with
 * a placeholder value whose Wartosc is null and whose identifier is int.MinValue.
 */
using System.Collections.Generic;

namespace MireMex.Model.Struktura.Wymiary {
    /// <summary>
    /// Node for one attribute level of a model dimension: Wymiar is the dimension, and
    /// AtrybutWymiaru is the level this node shows, either the dimension's root attribute or any
    /// lower one.
    /// </summary>
    public class WymiarNode : MireMex.Managers.MultilangNode {
        private Wymiar _wymiar;
        private AtrybutWymiaru _atrybutWymiaru;
        
        /// <summary>
        /// When set, AdresZmapowanejKomorki shows a localized label instead of the attribute's own
        /// mapped cell address.
        /// </summary>
        private bool _nalezyDoTabeliPrzestawnej;
        
        public Wymiar Wymiar {
            get {
                return _wymiar;
            }
            set {
                _wymiar = value;
            }
        }
        
        public AtrybutWymiaru AtrybutWymiaru {
            get {
                return _atrybutWymiaru;
            }
            set {
                _atrybutWymiaru = value;
            }
        }
        
        /// <summary>
        /// Reading returns the node text. Assigning runs the checks below in order and returns
        /// without changing node, attribute or dimension on the first failure. Every check except
        /// CzyNazwaOLAPPoprawna shows an error here.
        /// </summary>
        public string Nazwa {
            get {
                return Text;
            }
            set {
                // The SQL form of the name is what the validity and uniqueness checks and the
                // queued operation use; the raw value becomes the display name.
                string nazwaSQL = Model.KonwertujNaNazweSQL(value);
                
                // Shared dimensions cannot be renamed through this node; their names are edited
                // through WymiarWspolnyNode.
                if (this.Wymiar.Wspolny) {    
                    Lib.Komunikaty.ShowError(Lang.GetMsg("NieJestMozliwaEdycjaWymiaruWspolnego", new object[0]), null);
                } else if ((nazwaSQL.Length == 0) || (!Model.CzyNazwaSQLPoprawna(nazwaSQL))) {
                    // sprawdzenie poprawności nazwy wymiaru
                    Lib.Komunikaty.ShowError(Lang.GetMsg("NazwaWymiaruOdLiteryBadzCyfry", new object[] {
                                    nazwaSQL}), null);
                } else {
                    // sprawdzenie liczby znaków dla hierarchii wymiaru
                    if (_wymiar.Model.KostkaOLAP != null) {
                        // This check runs only when the model has an OLAP cube. It joins the names
                        // of all levels from the dimension's root attribute down the
                        // AtrybutPodrzedny chain with " - ", puts the new value in place of the
                        // renamed level, and rejects the result if it is over 100 characters. For
                        // example, levels Year, Q and Month give "Year - Q - Month", which is 16
                        // characters.
                        string w = "";
                        AtrybutWymiaru awTemp = _wymiar.AtrybutWymiaru;
                        while (awTemp != null) {
                            w += (w == "" ? "" : " - ") + (awTemp.Equals(_atrybutWymiaru) ? value : awTemp.Nazwa);
                            awTemp = awTemp.AtrybutPodrzedny;
                        }
                        if (w.Length > 100) {
                            Lib.Komunikaty.ShowError(Lang.GetMsg("NazwaHierarchiiWymiaruZbytDluga", new object[] {
                                            nazwaSQL}), null);
                            return;
                        }
                    }
                    
                    // sprawdzenie unikalności nazwy wymiaru
                    if (!this.Wymiar.Model.CzyNazwaSQLWymiaruUnikalna(null, nazwaSQL)) {
                        Lib.Komunikaty.ShowError(Lang.GetMsg("NazwaWymiaruNieunikalna", new object[] {
                                        nazwaSQL}), null);
                    } else
                        if (!this.Wymiar.Model.CzyNazwaSQLAtrybutuWymiaruUnikalna(null, nazwaSQL)) {
                            Lib.Komunikaty.ShowError(Lang.GetMsg("NazwaAtrybutuWymiaruNieunikalna", new object[] {
                                            nazwaSQL}), null);
                        } else
                            if (this.Wymiar.Wspolny && (!this.Wymiar.Model.CzyNazwaAtrybutuWymiaruWspolnegoUnikalna(nazwaSQL))) {
                                Lib.Komunikaty.ShowError(Lang.GetMsg("NazwaAtrybutuWymiaruNieunikalnaZeWspolnym", new object[] {
                                                nazwaSQL}), null);
                            } else {
                                // sprawdzenie poprawności nazwy
                                if (!Model.CzyNazwaOLAPPoprawna(value))
                                    return;
                                
                                // zmień nazwę atrybutu wymiaru w drzewie wartości atrybutów wymiarów
                                if (_atrybutWymiaru.NazwaSQL != nazwaSQL)
                                    _atrybutWymiaru.Model.UaktualnijNazweAtrybutuWymiaruWDrzewieWartosciAtrybutowWymiarow(null, _atrybutWymiaru.NazwaSQL, nazwaSQL);
                                
                                // dodaj operację
                                List<string> listaNazwSQLWymiarowPodrzednych = new List<string>();
                                // Collects the SQL names of every level below the renamed one,
                                // from top to bottom; the list is empty when the lowest level is
                                // renamed.
                                AtrybutWymiaru awTemp = _atrybutWymiaru.AtrybutPodrzedny;
                                while (awTemp != null) {
                                    listaNazwSQLWymiarowPodrzednych.Add(awTemp.NazwaSQL);
                                    awTemp = awTemp.AtrybutPodrzedny;
                                }
                                // The operation gets the parent level's SQL name, which is null
                                // for the root level. It also gets the old and new SQL names and
                                // the value type twice, because a rename keeps the type.
                                Struktura.KreatorBazyDanych.Operacje.ListaOperacji.Instance.Operacje.Add(new Struktura.KreatorBazyDanych.Operacje.AtrybutWymiaru_Edytuj(_atrybutWymiaru.AtrybutNadrzedny == null ? null : _atrybutWymiaru.AtrybutNadrzedny.NazwaSQL, listaNazwSQLWymiarowPodrzednych, _atrybutWymiaru.NazwaSQL, nazwaSQL, _atrybutWymiaru.TypWartosci, _atrybutWymiaru.TypWartosci, false));
                                
                                // aktualizuj węzeł i atrybut wymiaru
                                Text = value;
                                // The attribute's SQL name is overwritten only here, after the
                                // value-tree update and the queued operation have both read the
                                // old name. Moving these assignments earlier would hand both of
                                // them the new name in place of the old one.
                                _atrybutWymiaru.Nazwa = value;
                                _atrybutWymiaru.NazwaSQL = nazwaSQL;
                                
                                // Renaming the root attribute also renames the dimension itself,
                                // so both names stay in step.
                                if (_wymiar.AtrybutWymiaru.Equals(_atrybutWymiaru)) {
                                    _wymiar.Nazwa = value;
                                    _wymiar.NazwaSQL = nazwaSQL;
                                }
                            }
                }
            }
        }
        
        /// <summary>
        /// Returns an empty string when the node has no attribute; otherwise DBTools renders the
        /// value type as text.
        /// </summary>
        public string TypWartosci {
            get {
                return _atrybutWymiaru == null ? "" : Serwery.DBTools.TypWartosciToString(_atrybutWymiaru.TypWartosci);
            }
        }
        
        /// <summary>
        /// Returns null both when there is no attribute and for a value type outside the four
        /// handled here.
        /// </summary>
        public System.Drawing.Image TypWartosciIkona {
            get {
                if (_atrybutWymiaru == null)
                    return null;
                else
                    switch (_atrybutWymiaru.TypWartosci) {
                        case Struktura.TypWartosci.twLiczbaZmiennoprzecinkowa:
                            return Properties.Resources.wartosc_zmiennoprzecinkowa;
                        case Struktura.TypWartosci.twLiczba:
                            return Properties.Resources.wartosc_liczbowa;
                        case Struktura.TypWartosci.twMoneta:
                            return Properties.Resources.wartosc_monetarna;
                        case Struktura.TypWartosci.twTekst:
                            return Properties.Resources.wartosc_tekstowa;
                    }
                
                return null;
            }
        }
        /// <summary>
        /// A locked dimension gets the locked clock icon if it is a time dimension and the
        /// shared-dimension icon otherwise. An unlocked one gets the plain clock or the plain
        /// dimension icon.
        /// </summary>
        public System.Drawing.Image Ikona {
            get {
                if (this.Wymiar.Zablokowany)
                    return this.Wymiar.WymiarCzasu ? Properties.Resources.clock_zablokowany : Properties.Resources.wymiar_wspolny;
                else
                    return this.Wymiar.WymiarCzasu ? Properties.Resources.clock : Properties.Resources.wymiar;
            }
        }
        
        public bool NalezyDoTabeliPrzestawnej {
            get {
                return _nalezyDoTabeliPrzestawnej;
            }
            set {
                _nalezyDoTabeliPrzestawnej = value;
            }
        }
        
        /// <summary>
        /// Inside a pivot table the address is replaced by a localized label; otherwise it comes
        /// from the attribute.
        /// </summary>
        public string AdresZmapowanejKomorki {
            get {
                return NalezyDoTabeliPrzestawnej ? Lang.GetMsg("KolumnaWiersz", new object[0]) : this.AtrybutWymiaru.AdresZmapowanejKomorki;
            }
            // Assignments are discarded; the value shown is always derived in the getter.
            set {
            }
        }
        
        /// <summary>
        /// atrybutWymiaru must be non-null, since its name becomes the initial text. The node has
        /// no children until OdswiezGalezie or the branch builders fill it.
        /// </summary>
        public WymiarNode(Wymiar wymiar, AtrybutWymiaru atrybutWymiaru) {
            _wymiar = wymiar;
            _atrybutWymiaru = atrybutWymiaru;
            Text = atrybutWymiaru.Nazwa;
        }
        
        /// <summary>
        /// Removes the first child value node whose Wartosc is null, which is the placeholder that
        /// DodajWezelBrakuWartosci adds. The break ends the foreach right after Remove, so the
        /// enumerator never moves over the changed collection and at most one node is removed.
        /// </summary>
        public void UsunWezelBrakuWartosci() {
            foreach (Aga.Controls.Tree.Node n in Nodes)
                if ((n is ObiektWymiaruNode) && (((ObiektWymiaruNode)n).WartoscAtrybutuWymiaru.Wartosc == null)) {
                    Nodes.Remove(n);
                    break;
                }
        }
        
        /// <summary>
        /// Replaces all children with one placeholder value. It has identifier and sort order
        /// int.MinValue and a null Wartosc, and it is built for the dimension's root attribute
        /// rather than this node's level.
        /// </summary>
        public void DodajWezelBrakuWartosci() {
            Nodes.Clear();
            Nodes.Add(new ObiektWymiaruNode(new WartoscAtrybutuWymiaru(Wymiar.Model, Wymiar.AtrybutWymiaru.NazwaSQL, Wymiar.AtrybutWymiaru.TypWartosci, int.MinValue, null, int.MinValue, Wymiar.WymiarCzasu)));
        }
        
        /// <summary>
        /// Copies the data from w into this node's dimension, then rebuilds the subtree so the tree
        /// reflects it; obiektyWymiaruWidoczne decides whether value nodes are built.
        /// </summary>
        public void Aktualizuj(Wymiar w, bool obiektyWymiaruWidoczne) {
            Wymiar.Aktualizuj(w);
            
            OdswiezGalezie(obiektyWymiaruWidoczne);
        }
        
        /// <summary>
        /// Does the same as the overload above, but for this node's attribute.
        /// </summary>
        public void Aktualizuj(AtrybutWymiaru aw, bool obiektyWymiaruWidoczne) {
            AtrybutWymiaru.Aktualizuj(aw);
            
            OdswiezGalezie(obiektyWymiaruWidoczne);
        }
        
        public void OdswiezGalezie(bool obiektyWymiaruWidoczne) {
            // A node below a value node is one of several copies of the same level, one under each
            // value of the parent level. This branch walks every value node under the grandparent
            // and retitles and rebuilds the WymiarNode at index 0 of each, so all copies stay
            // alike. Each of those value nodes must have a WymiarNode as its first child, or the
            // index or the cast fails.
            if (Parent is ObiektWymiaruNode) {
                foreach (ObiektWymiaruNode on in Parent.Parent.Nodes) {
                    WymiarNode wn = (WymiarNode)on.Nodes[0];
                    
                    wn.Text = AtrybutWymiaru.Nazwa;
                    // Clearing first makes the rebuilt branches replace the old ones instead of
                    // being appended to them.
                    wn.Nodes.Clear();
                    
                    // With values visible, value nodes are built for this level and recurse into
                    // lower levels. Otherwise only the chain of lower attribute nodes is built,
                    // and the lowest level gets no children.
                    if (obiektyWymiaruWidoczne)
                        UtworzGalezieObiektowWymiaru(wn, wn.AtrybutWymiaru, true);
                    else
                        if (AtrybutWymiaru.AtrybutPodrzedny != null)
                            UtworzGalazWymiaru(wn, wn.Wymiar, wn.AtrybutWymiaru.AtrybutPodrzedny, false);
                }
            } else {
                // A node that is not under a value node rebuilds only itself.
                Text = AtrybutWymiaru.Nazwa;
                Nodes.Clear();
                
                if (obiektyWymiaruWidoczne)
                    UtworzGalezieObiektowWymiaru(this, AtrybutWymiaru, true);
                else
                    if (AtrybutWymiaru.AtrybutPodrzedny != null)
                        UtworzGalazWymiaru(this, Wymiar, AtrybutWymiaru.AtrybutPodrzedny, false);
            }
        }
        
        /// <summary>
        /// Adds a new node for level aw under wezelNadrzedny and fills it. With values hidden the
        /// recursion builds a plain chain: for levels A → B → C, starting at B yields node B
        /// holding node C.
        /// </summary>
        private void UtworzGalazWymiaru(Aga.Controls.Tree.Node wezelNadrzedny, Wymiar w, AtrybutWymiaru aw, bool obiektyWymiaruWidoczne) {
            WymiarNode wymiarNode = new WymiarNode(w, aw);
            wezelNadrzedny.Nodes.Add(wymiarNode);
            
            if (obiektyWymiaruWidoczne)
                UtworzGalezieObiektowWymiaru(wymiarNode, aw, true);
            else
                if (aw.AtrybutPodrzedny != null)
                    UtworzGalazWymiaru(wymiarNode, wymiarNode.Wymiar, aw.AtrybutPodrzedny, false);
        }
        
        /// <summary>
        /// Builds one value node under wn for each value of level aw, and under each value node the
        /// branch for the next lower level, so the tree alternates attribute node, value node,
        /// attribute node.
        /// </summary>
        private void UtworzGalezieObiektowWymiaru(WymiarNode wn, AtrybutWymiaru aw, bool obiektyWymiaruWidoczne) {
            List<WartoscAtrybutuWymiaru> listaWartosciAtrybutuWymiaru = new List<WartoscAtrybutuWymiaru>();
            // A shared dimension's values come from the data server, which is used if already
            // connected or connected here. If both fail, the list stays empty and a placeholder is
            // shown.
            if (aw.Wymiar.Wspolny) {
                if (Wymiar.Model.SerwerDanych.Polaczony("MireMex") || Wymiar.Model.SerwerDanych.Polacz("MireMex")) {
                    // For a lower level, values are filtered by the identifier of the value node
                    // above wn, so wn must sit under an ObiektWymiaruNode. The root level passes
                    // no parent name and int.MinValue.
                    Dictionary<int, string> listaWartosci = Wymiar.Model.SerwerDanych.Instance.AtrybutWymiaruWspolnego_PobierzWartosci(aw.NazwaSQL, aw.AtrybutNadrzedny != null ? aw.AtrybutNadrzedny.NazwaSQL : null, aw.AtrybutNadrzedny != null ? ((ObiektWymiaruNode)wn.Parent).WartoscAtrybutuWymiaru.Identyfikator : int.MinValue);
                    // Each dictionary entry becomes a value, with the key as identifier, the text
                    // as Wartosc and sort order 0.
                    foreach (int klucz in listaWartosci.Keys) listaWartosciAtrybutuWymiaru.Add(new WartoscAtrybutuWymiaru(aw.Model, aw.NazwaSQL, aw.TypWartosci, klucz, listaWartosci[klucz], 0, aw.Wymiar.WymiarCzasu));
                }
            } else {
                // Non-shared dimensions take their values from the model, which is given the node
                // to work from.
                listaWartosciAtrybutuWymiaru = Wymiar.Model.PobierzListeWartosciAtrybutuWymiaru(wn);
            }
            
            // An empty list still yields one placeholder value node, so lower levels have a parent
            // to hang under. For example, a level with no values above one lower level gives
            // placeholder → lower-level node.
            if (listaWartosciAtrybutuWymiaru.Count == 0) {
                ObiektWymiaruNode wymiarNode = new ObiektWymiaruNode(new WartoscAtrybutuWymiaru(aw.Model, aw.NazwaSQL, aw.TypWartosci, int.MinValue, null, int.MinValue, aw.Wymiar.WymiarCzasu));
                wn.Nodes.Add(wymiarNode);

                // rekurencyjna obsługa wymiarów podrzędnych
                if (aw.AtrybutPodrzedny != null)
                    UtworzGalazWymiaru(wymiarNode, wn.Wymiar, aw.AtrybutPodrzedny, obiektyWymiaruWidoczne);
            } else
                foreach (WartoscAtrybutuWymiaru waw in listaWartosciAtrybutuWymiaru) {
                    // Each value gets its own copy of the lower levels: two years above a quarter
                    // level give two value nodes, each holding its own quarter node.
                    ObiektWymiaruNode wymiarNode = new ObiektWymiaruNode(waw);
                    wn.Nodes.Add(wymiarNode);
                    
                    // rekurencyjna obsługa wymiarów podrzędnych
                    if (aw.AtrybutPodrzedny != null)
                        UtworzGalazWymiaru(wymiarNode, wn.Wymiar, aw.AtrybutPodrzedny, obiektyWymiaruWidoczne);
                }
        }
        
        /// <summary>
        /// Message lookup scoped to this class; it supplies the localized error texts for the
        /// rename checks.
        /// </summary>
        private static readonly Lib.IManagerJezykow Lang = Lib.MenadzerJezykow.ForClass(typeof(WymiarNode));
    }
}

namespace MireMex.Model.Struktura.Wymiary {
    /// <summary>
    /// Counterpart of WymiarNode for the shared-dimension editor: it builds the same tree shape,
    /// but values come from Edytor and renames skip most checks.
    /// </summary>
    public class WymiarWspolnyNode : MireMex.Managers.MultilangNode {
        /// <summary>
        /// Supplies the values for this level; it is handed to every node created below, so the
        /// whole subtree uses one editor.
        /// </summary>
        private EdytorWymiarowWspolnych _edytor;
        
        private Wymiar _wymiar;
        private AtrybutWymiaru _atrybutWymiaru;
        
        public EdytorWymiarowWspolnych Edytor {
            get {
                return _edytor;
            }
            set {
                _edytor = value;
            }
        }
        
        public Wymiar Wymiar {
            get {
                return _wymiar;
            }
            set {
                _wymiar = value;
            }
        }
        
        public AtrybutWymiaru AtrybutWymiaru {
            get {
                return _atrybutWymiaru;
            }
            set {
                _atrybutWymiaru = value;
            }
        }
        
        /// <summary>
        /// Only an empty SQL form is rejected. No length or uniqueness check runs and no operation
        /// is queued. A successful rename clears WspolnyOpublikowany on the attribute.
        /// </summary>
        public string Nazwa {
            get {
                return Text;
            }
            set {
                string nazwaSQL = Model.KonwertujNaNazweSQL(value);
                
                // sprawdzenie poprawności nazwy wymiaru
                if (nazwaSQL.Length == 0) {
                    Lib.Komunikaty.ShowError(Lang.GetMsg("NazwaWymiaruOdLiteryBadzCyfry", new object[] {
                                    nazwaSQL}), null);
                } else {
                    // aktualizuj węzeł i atrybut wymiaru
                    Text = value;
                    _atrybutWymiaru.WspolnyOpublikowany = false;
                    _atrybutWymiaru.Nazwa = value;
                    _atrybutWymiaru.NazwaSQL = nazwaSQL;
                    
                    // Renaming the root attribute also renames the dimension.
                    if (_wymiar.AtrybutWymiaru.Equals(_atrybutWymiaru)) {
                        _wymiar.Nazwa = value;
                        _wymiar.NazwaSQL = nazwaSQL;
                    }
                }
            }
        }
        
        public string TypWartosci {
            get {
                return _atrybutWymiaru == null ? "" : Serwery.DBTools.TypWartosciToString(_atrybutWymiaru.TypWartosci);
            }
        }
        
        public System.Drawing.Image TypWartosciIkona {
            get {
                if (_atrybutWymiaru == null)
                    return null;
                else
                    switch (_atrybutWymiaru.TypWartosci) {
                        case Struktura.TypWartosci.twLiczbaZmiennoprzecinkowa:
                            return Properties.Resources.wartosc_zmiennoprzecinkowa;
                        case Struktura.TypWartosci.twLiczba:
                            return Properties.Resources.wartosc_liczbowa;
                        case Struktura.TypWartosci.twMoneta:
                            return Properties.Resources.wartosc_monetarna;
                        case Struktura.TypWartosci.twTekst:
                            return Properties.Resources.wartosc_tekstowa;
                    }
                
                return null;
            }
        }
        public System.Drawing.Image Ikona {
            get {
                if (this.Wymiar.Zablokowany)
                    return this.Wymiar.WymiarCzasu ? Properties.Resources.clock_zablokowany : Properties.Resources.wymiar_wspolny;
                else
                    return this.Wymiar.WymiarCzasu ? Properties.Resources.clock : Properties.Resources.wymiar;
            }
        }
        
        /// <summary>
        /// All three arguments are stored as given; atrybutWymiaru must be non-null because its
        /// name becomes the initial text.
        /// </summary>
        public WymiarWspolnyNode(EdytorWymiarowWspolnych edytor, Wymiar wymiar, AtrybutWymiaru atrybutWymiaru) {
            _edytor = edytor;
            _wymiar = wymiar;
            _atrybutWymiaru = atrybutWymiaru;
            Text = atrybutWymiaru.Nazwa;
        }
        
        public void UsunWezelBrakuWartosci() {
            foreach (Aga.Controls.Tree.Node n in Nodes)
                if ((n is ObiektWymiaruNode) && (((ObiektWymiaruNode)n).WartoscAtrybutuWymiaru.Wartosc == null)) {
                    Nodes.Remove(n);
                    break;
                }
        }
        
        /// <summary>
        /// Unlike the placeholder in WymiarNode, this one has no model, so operations queued from
        /// it go to ListaOperacjiWW.
        /// </summary>
        public void DodajWezelBrakuWartosci() {
            Nodes.Clear();
            Nodes.Add(new ObiektWymiaruNode(new WartoscAtrybutuWymiaru(null, Wymiar.AtrybutWymiaru.NazwaSQL, Wymiar.AtrybutWymiaru.TypWartosci, int.MinValue, null, int.MinValue, Wymiar.WymiarCzasu)));
        }
        
        public void Aktualizuj(Wymiar w, bool obiektyWymiaruWidoczne) {
            Wymiar.Aktualizuj(w);
            
            OdswiezGalezie(obiektyWymiaruWidoczne);
        }
        
        public void Aktualizuj(AtrybutWymiaru aw, bool obiektyWymiaruWidoczne) {
            AtrybutWymiaru.Aktualizuj(aw);
            
            OdswiezGalezie(obiektyWymiaruWidoczne);
        }
        
        public void OdswiezGalezie(bool obiektyWymiaruWidoczne) {
            // Does the same refresh as WymiarNode.OdswiezGalezie, except that every copy at index
            // 0 must be a WymiarWspolnyNode.
            if (Parent is ObiektWymiaruNode) {
                foreach (ObiektWymiaruNode on in Parent.Parent.Nodes) {
                    WymiarWspolnyNode wwn = (WymiarWspolnyNode)on.Nodes[0];
                    
                    wwn.Text = AtrybutWymiaru.Nazwa;
                    wwn.Nodes.Clear();
                    
                    if (obiektyWymiaruWidoczne)
                        UtworzGalezieObiektowWymiaru(wwn, wwn.AtrybutWymiaru, true);
                    else
                        if (AtrybutWymiaru.AtrybutPodrzedny != null)
                            UtworzGalazWymiaru(wwn, wwn.Wymiar, wwn.AtrybutWymiaru.AtrybutPodrzedny, false);
                }
            } else {
                Text = AtrybutWymiaru.Nazwa;
                Nodes.Clear();
                
                if (obiektyWymiaruWidoczne)
                    UtworzGalezieObiektowWymiaru(this, AtrybutWymiaru, true);
                else
                    if (AtrybutWymiaru.AtrybutPodrzedny != null)
                        UtworzGalazWymiaru(this, Wymiar, AtrybutWymiaru.AtrybutPodrzedny, false);
            }
        }
        
        private void UtworzGalazWymiaru(Aga.Controls.Tree.Node wezelNadrzedny, Wymiar w, AtrybutWymiaru aw, bool obiektyWymiaruWidoczne) {
            // The new node inherits this node's editor.
            WymiarWspolnyNode wymiarWspolnyNode = new WymiarWspolnyNode(_edytor, w, aw);
            wezelNadrzedny.Nodes.Add(wymiarWspolnyNode);
            
            if (obiektyWymiaruWidoczne)
                UtworzGalezieObiektowWymiaru(wymiarWspolnyNode, aw, true);
            else
                if (aw.AtrybutPodrzedny != null)
                    UtworzGalazWymiaru(wymiarWspolnyNode, wymiarWspolnyNode.Wymiar, aw.AtrybutPodrzedny, false);
        }
        
        private void UtworzGalezieObiektowWymiaru(WymiarWspolnyNode wn, AtrybutWymiaru aw, bool obiektyWymiaruWidoczne) {
            // The editor supplies all values, so there is no server or model branch here.
            List<WartoscAtrybutuWymiaru> listaWartosciAtrybutuWymiaru = Edytor.PobierzListeWartosciAtrybutuWymiaru(wn);
            
            // An empty list still gets one placeholder value node, so the lower levels are built
            // beneath it.
            if (listaWartosciAtrybutuWymiaru.Count == 0) {
                ObiektWymiaruNode wymiarNode = new ObiektWymiaruNode(new WartoscAtrybutuWymiaru(aw.Model, aw.NazwaSQL, aw.TypWartosci, int.MinValue, null, int.MinValue, aw.Wymiar.WymiarCzasu));
                wn.Nodes.Add(wymiarNode);
                
                // rekurencyjna obsługa wymiarów podrzędnych
                if (aw.AtrybutPodrzedny != null)
                    UtworzGalazWymiaru(wymiarNode, wn.Wymiar, aw.AtrybutPodrzedny, obiektyWymiaruWidoczne);
            } else
                foreach (WartoscAtrybutuWymiaru waw in listaWartosciAtrybutuWymiaru) {
                    ObiektWymiaruNode wymiarNode = new ObiektWymiaruNode(waw);
                    wn.Nodes.Add(wymiarNode);
                    
                    // rekurencyjna obsługa wymiarów podrzędnych
                    if (aw.AtrybutPodrzedny != null)
                        UtworzGalazWymiaru(wymiarNode, wn.Wymiar, aw.AtrybutPodrzedny, obiektyWymiaruWidoczne);
                }
        }
        
        /// <summary>
        /// Message lookup scoped to this class, used for the rename error text.
        /// </summary>
        private static readonly Lib.IManagerJezykow Lang = Lib.MenadzerJezykow.ForClass(typeof(WymiarWspolnyNode));
    }
}
