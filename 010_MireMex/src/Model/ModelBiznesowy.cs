/*
 * Holds a tree of business-model objects that belong to one Model. The tree is rebuilt from a
 * DataTable, or read back from and written to XML through Lib.Serializer. In the table, rows whose
 * _model_id is DBNull become roots, and each other row hangs under the row whose id equals its
 * _model_id. ModelBiznesowy owns the root list, and every ModelBiznesowyObiekt recurses into its
 * ObiektyPodrzedne for searches, collection, identifier reset and Model propagation. The
 * Dodaj/Usun methods append operations to the shared ListaOperacji.Instance list: deletions come
 * children first and additions parent first. An Identyfikator of int.MinValue marks an object
 * without a stored identifier.
 */
using System;
using System.Collections.Generic;
using MireMex.Model.Struktura.KreatorBazyDanych.Operacje;
using System.Data;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;
using Lib;
using Lib.Serializer;
using MireMex.Model.Serwery;

namespace MireMex.Model
{
    [Serializable]
    public class ModelBiznesowy : IXmlSerializable
    {
        #region Pola prywatne
        /// <summary>
        /// Owning model; assigning it through the Model property also pushes it to every object in
        /// the tree.
        /// </summary>
        private Model _model;
        /// <summary>
        /// Root objects only; deeper objects are reached through each root's ObiektyPodrzedne.
        /// </summary>
        private List<ModelBiznesowyObiekt> _obiekty;
        private List<string> _nazwyPoziomow;
        private string _nazwaModeluBiznesowego;
        #endregion
        #region properties
        public Model Model
        {
            get { return _model; }
            // Assigns the field before walking the roots, and each root's setter recurses into its
            // own children, so the whole tree ends up referring to the same Model.
            set
            {
                _model = value;
                foreach (ModelBiznesowyObiekt mbo in _obiekty)
                {
                    mbo.Model = value;
                }
            }
        }
        public List<ModelBiznesowyObiekt> Obiekty
        {
            get { return _obiekty; }
            set { _obiekty = value; }
        }
        public List<string> NazwyPoziomow
        {
            get { return _nazwyPoziomow; }
            set { _nazwyPoziomow = value; }
        }
        /// <summary>
        /// Pusty string albo <NamingTemplate>Dostawca;Towar</NamingTemplate>
        /// </summary>
        public string NazwyPoziomowDoPublikacji
        {
            // Joins the level names with ';' and wraps the result in NamingTemplate tags, e.g.
            // ["Dostawca","Towar"] gives "<NamingTemplate>Dostawca;Towar</NamingTemplate>"; an
            // empty list gives "".
            get { 
                string s = "";
                foreach (string sPoz in _nazwyPoziomow)
                {
                    // The separator is added only once s is non-empty, so no leading ';' appears.
                    s = s + (s == "" ?"":";") + sPoz;
                }
                return s == "" 
                    ? "" 
                    : "<NamingTemplate>" + s + "</NamingTemplate>"; 
            }
        }
        public string NazwaModeluBiznesowego
        {
            get { return _nazwaModeluBiznesowego; }
            set { _nazwaModeluBiznesowego = value; }
        }
        #endregion
        public static readonly IManagerJezykow Lang = MenadzerJezykow.ForClass(typeof(ModelBiznesowy));

        #region Konstruktor
        /// <summary>
        /// Starts with empty lists and a default name taken from the Lang message "ModelBiznesowy";
        /// Deserialize relies on this constructor and then replaces the fields.
        /// </summary>
        public ModelBiznesowy(Model model)
        {
            this._model = model;
            this._obiekty = new List<ModelBiznesowyObiekt>();
            this._nazwyPoziomow = new List<string>();
            this._nazwaModeluBiznesowego = Lang.GetMsg("ModelBiznesowy", new object[0]);
        }
        #endregion

        #region Serializacja i deserializacja
        /// <summary>
        /// Writes the child nodes obiekty, nazwyPoziomow and nazwaModeluBiznesowego, which
        /// Deserialize reads back by the same names.
        /// </summary>
        public void Serialize(Lib.Serializer.XmlSerializer doc, XmlNode node)
        {
            doc.CreateNode(node, "obiekty", _obiekty);
            doc.CreateNode(node, "nazwyPoziomow", _nazwyPoziomow);
            doc.CreateNode(node, "nazwaModeluBiznesowego", _nazwaModeluBiznesowego);
        }
        /// <summary>
        /// parentObject is cast to Model, so it must be the owning Model. Each root object is
        /// deserialized with mb as its parent object, which leaves its ObiektNadrzedny null.
        /// </summary>
        public static ModelBiznesowy Deserialize(object parentObject, Lib.Serializer.XmlSerializer doc, XmlNode node)
        {
            ModelBiznesowy mb = new ModelBiznesowy((Model)(parentObject));
            XmlNode childNode;

            foreach (XmlNode childNode_loopVariable in doc.GetChild(node, "obiekty").ChildNodes)
            {
                childNode = childNode_loopVariable;
                mb.Obiekty.Add(ModelBiznesowyObiekt.Deserialize(mb, doc, childNode));
            }

            mb._nazwyPoziomow = new List<string>();
            // nazwyPoziomow is read only when the node exists, so XML without it yields an empty
            // level list.
            if (doc.GetChild(node, "nazwyPoziomow") != null)
            {
                foreach (XmlNode childNode_loopVariable in doc.GetChild(node, "nazwyPoziomow").ChildNodes)
                {
                    childNode = childNode_loopVariable;
                    mb._nazwyPoziomow.Add(childNode.InnerText);
                }
            }

            // Falls back to the same default name as the constructor when the node is absent.
            mb.NazwaModeluBiznesowego = doc.GetAsString(node, "nazwaModeluBiznesowego", Lang.GetMsg("ModelBiznesowy", new object[0]));

            return mb;
        }
        #endregion

        #region Dodatkowe metody
        /// <summary>
        /// Gathers leaf values depth-first in root order; with sciezka true each entry is the full
        /// path, e.g. "Dostawca|Towar" instead of "Towar".
        /// </summary>
        public List<string> ZbierzWartosciNaNajnizszymPoziomie(bool sciezka)
        {
            List<string> listaWartosci = new List<string>();
            foreach (ModelBiznesowyObiekt mbo in _obiekty)
            {
                mbo.ZbierzWartosciNaNajnizszymPoziomie(listaWartosci, sciezka);
            }
            return listaWartosci;
        }
        /// <summary>
        /// Sets every Identyfikator in the tree to int.MinValue, which ZbierzIdentyfikatory then
        /// skips.
        /// </summary>
        public void WyczyscIdentyfikatoryObiektow()
        {
            foreach (ModelBiznesowyObiekt mbo in _obiekty)
            {
                mbo.WyczyscIdentyfikatoryObiektow();
            }
        }
        /// <summary>
        /// Returns the path from the first root subtree that yields one, or null when no leaf
        /// carries that value.
        /// </summary>
        public List<string> ZnajdzSciezkeDoObiektuModeluBiznesowego(string obiektModeluBiznesowego)
        {
            List<string> sciezka;
            foreach (ModelBiznesowyObiekt mbo in _obiekty)
            {
                sciezka = mbo.ZnajdzSciezkeDoObiektuModeluBiznesowego(obiektModeluBiznesowego);
                if (sciezka != null)
                    return sciezka;
            }
            return null;
        }
        /// <summary>
        /// Replaces the roots with an empty list first, so the result is empty when the model flag
        /// ModelBiznesowyNiewykorzystywany is set or dt is null.
        /// </summary>
        public void OdczytajElementyModeluBiznesowego(DataTable dt)
        {
            _obiekty = new List<ModelBiznesowyObiekt>();
            if (_model.ModelBiznesowyNiewykorzystywany || dt == null)
            {
                return;
            }
            // DataView.FindRows searches on the sort key, so the view must be sorted by _model_id
            // before looking up roots (DBNull) or children (the parent id).
            dt.DefaultView.Sort = "_model_id";
            DataRowView drv;
            ModelBiznesowyObiekt mbo;
            foreach (DataRowView drv_loopVariable in dt.DefaultView.FindRows(DBNull.Value))
            {
                drv = drv_loopVariable;
                // Objects built from the table get an empty user description; the children are
                // then read recursively from the same table.
                mbo = new ModelBiznesowyObiekt(_model, Lib.Conv.ToInt32(drv["id"]), Lib.Conv.ToString(drv["wartosc"]), "");
                mbo.OdczytajElementyModeluBiznesowego(drv, dt);
                _obiekty.Add(mbo);
            }
        }
        /// <summary>
        /// Each root subtree emits the deletions of its descendants before its own.
        /// </summary>
        public void DodajOperacjeUsunieciaObiektowModeluBiznesowego()
        {
            foreach (ModelBiznesowyObiekt mbo in _obiekty)
            {
                mbo.DodajOperacjeUsunieciaObiektuModeluBiznesowego();
            }
        }
        /// <summary>
        /// Each root emits its own addition before those of its descendants.
        /// </summary>
        public void DodajOperacjeDodaniaObiektowModeluBiznesowego()
        {
            foreach (ModelBiznesowyObiekt mbo in _obiekty)
            {
                mbo.DodajOperacjeDodaniaObiektuModeluBiznesowego();
            }
        }
        #endregion
    }

    #region ModelBiznesowyObiekt
    /// <summary>
    /// One node of the business-model tree: a value, a user description, an identifier
    /// (int.MinValue when none), a parent link and a list of children.
    /// </summary>
    [Serializable]
    public class ModelBiznesowyObiekt : IXmlSerializable, ICloneable
    {
        #region Pola prywatne
        Model _model;
        private int _identyfikator;
        private string _wartosc;
        private string _opisUzytkownika;
        private ModelBiznesowyObiekt _obiektNadrzedny;
        private List<ModelBiznesowyObiekt> _obiektyPodrzedne;
        #endregion
        #region Properties
        /// <summary>
        /// Recurses through the children so the assignment reaches the whole subtree below this
        /// object.
        /// </summary>
        public Model Model
        {
            get { return _model; }
            set
            {
                _model = value;
                foreach (ModelBiznesowyObiekt mbo in _obiektyPodrzedne)
                {
                    mbo.Model = value;
                }
            }
        }
        public int Identyfikator
        {
            get { return _identyfikator; }
            set { _identyfikator = value; }
        }
        public string Wartosc
        {
            get { return _wartosc; }
            set { _wartosc = value; }
        }
        public string OpisUzytkownika
        {
            get { return _opisUzytkownika; }
            set { _opisUzytkownika = value; }
        }
        public ModelBiznesowyObiekt ObiektNadrzedny
        {
            get { return _obiektNadrzedny; }
            set { _obiektNadrzedny = value; }
        }
        public List<ModelBiznesowyObiekt> ObiektyPodrzedne
        {
            get { return _obiektyPodrzedne; }
            set { _obiektyPodrzedne = value; }
        }
        /// <summary>
        /// Counts ancestors by following parent links: a root is level 0 and a child of a root is
        /// level 1.
        /// </summary>
        public int Level
        {
            get
            {
                int level = 0;
                ModelBiznesowyObiekt leaf = _obiektNadrzedny;
                while (leaf != null)
                {
                    level++;
                    leaf = leaf._obiektNadrzedny;
                }
                return level;
            }
        }
        /// <summary>
        /// Joins the values from the root down with '|', e.g. root "Dostawca" with child "Towar"
        /// gives "Dostawca|Towar".
        /// </summary>
        public string Sciezka
        {
            get
            {
                return (_obiektNadrzedny != null
                            ? _obiektNadrzedny.Sciezka + "|" + _wartosc
                            : _wartosc);
            }
        }
        #endregion
        #region Konstruktor
        public ModelBiznesowyObiekt(Model model, int id, string wartosc, string opisUzytkownika)
        {
            _model = model;
            _identyfikator = id;
            _wartosc = wartosc;
            _opisUzytkownika = opisUzytkownika;
            _obiektNadrzedny = null;
            _obiektyPodrzedne = new List<ModelBiznesowyObiekt>();
        }
        /// <summary>
        /// Used for objects without a stored identifier; Identyfikator is int.MinValue.
        /// </summary>
        public ModelBiznesowyObiekt(Model model, string wartosc, string opisUzytkownika)
            : this(model, int.MinValue, wartosc,opisUzytkownika)
        { 
        }
        #endregion

        #region IXmlSerializable Members
        /// <summary>
        /// Copies only the value and the description; identifier, parent and children stay as they
        /// were.
        /// </summary>
        public void Aktualizuj(ModelBiznesowyObiekt modelBiznesowyObiekt)
        {
            _wartosc = modelBiznesowyObiekt.Wartosc;
            _opisUzytkownika = modelBiznesowyObiekt.OpisUzytkownika;
        }
        public void Serialize(Lib.Serializer.XmlSerializer doc, XmlNode node)
        {
            doc.CreateNode(node, "identyfikator", _identyfikator);
            doc.CreateNode(node, "wartosc", _wartosc);
            doc.CreateNode(node, "opisUzytkownika", _opisUzytkownika);
            doc.CreateNode(node, "obiektyPodrzedne", _obiektyPodrzedne);
        }
        /// <summary>
        /// Returns null when any argument is null. The parent is either a ModelBiznesowyObiekt,
        /// which becomes ObiektNadrzedny, or a ModelBiznesowy, which leaves ObiektNadrzedny null.
        /// Either way the Model comes from the parent.
        /// </summary>
        public static ModelBiznesowyObiekt Deserialize(object parentObject, Lib.Serializer.XmlSerializer doc, XmlNode node)
        {
            if (parentObject == null || doc == null || node == null)
                return null;

            Model mod = null;
            ModelBiznesowyObiekt mbo = null;
            if (parentObject is ModelBiznesowyObiekt)
            {
                mbo = (ModelBiznesowyObiekt)(parentObject);
                mod = ((ModelBiznesowyObiekt)(parentObject)).Model;
            }
            else
            {
                mod = ((ModelBiznesowy)(parentObject)).Model;
            }

            // The identifier read from XML overrides the int.MinValue set by the constructor.
            ModelBiznesowyObiekt o = new ModelBiznesowyObiekt(mod,doc.GetAsString(node, "wartosc"), doc.GetAsString(node, "opisUzytkownika"))
                                         {
                                             Identyfikator = doc.GetAsInt(node, "identyfikator"),
                                             ObiektNadrzedny = mbo
                                         };
            foreach (XmlNode childNode in doc.GetChild(node, "obiektyPodrzedne").ChildNodes)
            {
                // Each child is deserialized with o as its parent, so its parent link and Model
                // point at o.
                o.ObiektyPodrzedne.Add(ModelBiznesowyObiekt.Deserialize(o, doc, childNode));
            }
            return o;
        }

        #endregion

        #region Operator =
        /// <summary>
        /// The copy gets Identyfikator int.MinValue and shares both the parent and the same
        /// ObiektyPodrzedne list instance, so adding or removing children through either object
        /// changes both.
        /// </summary>
        public object Clone()
        {
            ModelBiznesowyObiekt o = new ModelBiznesowyObiekt(_model, _wartosc, _opisUzytkownika);
            o.ObiektNadrzedny = _obiektNadrzedny;
            o.ObiektyPodrzedne = _obiektyPodrzedne;
            return o;
        }
        #endregion

        #region Dodatkowe metody
        public override string ToString()
        {
            return _wartosc.Trim();
        }
        /// <summary>
        /// Adds identifiers depth-first, this object before its descendants, and skips any still at
        /// int.MinValue.
        /// </summary>
        public void ZbierzIdentyfikatory(List<int> listaIdentyfikatorow)
        {
            if (_identyfikator != int.MinValue)
                listaIdentyfikatorow.Add(_identyfikator);
            foreach (ModelBiznesowyObiekt obiektPodrzedny in _obiektyPodrzedne)
            {
                obiektPodrzedny.ZbierzIdentyfikatory(listaIdentyfikatorow);
            }
        }
        /// <summary>
        /// Only objects without children contribute; inner objects just pass the call down.
        /// </summary>
        public void ZbierzWartosciNaNajnizszymPoziomie(List<string> listaWartosci, bool sciezka)
        {
            if (_obiektyPodrzedne.Count == 0)
                listaWartosci.Add(sciezka ? Sciezka : _wartosc);
            else
            {
                foreach (ModelBiznesowyObiekt obiektPodrzedny in _obiektyPodrzedne)
                {
                    obiektPodrzedny.ZbierzWartosciNaNajnizszymPoziomie(listaWartosci, sciezka);
                }
            }
        }
        public void WyczyscIdentyfikatoryObiektow()
        {
            _identyfikator = int.MinValue;
            foreach (ModelBiznesowyObiekt mbo in _obiektyPodrzedne)
            {
                mbo.WyczyscIdentyfikatoryObiektow();
            }
        }
        /// <summary>
        /// Builds this object's children from the rows whose _model_id equals this row's id. Each
        /// child is filled recursively before its parent link is set. Recursion ends at rows that
        /// no other row references.
        /// </summary>
        public void OdczytajElementyModeluBiznesowego(DataRowView drv, DataTable dt)
        {
            _obiektyPodrzedne = new List<ModelBiznesowyObiekt>();
                // The sort is set again because FindRows below searches the _model_id key.
                dt.DefaultView.Sort = "_model_id";
                DataRowView drv2;
                ModelBiznesowyObiekt mbo;
                foreach (DataRowView drv2_loopVariable in dt.DefaultView.FindRows(Lib.Conv.ToInt32(drv["id"])))
                {
                    drv2 = drv2_loopVariable;
                    mbo = new ModelBiznesowyObiekt(_model, Lib.Conv.ToInt32(drv2["id"]), Lib.Conv.ToString(drv2["wartosc"]), "");
                    mbo.OdczytajElementyModeluBiznesowego(drv2, dt);
                    mbo._obiektNadrzedny = this;
                    _obiektyPodrzedne.Add(mbo);
                }
        }
        /// <summary>
        /// Depth-first search for a leaf whose value equals the argument. On a leaf match it
        /// returns the values from the root down, e.g. ["Dostawca","Towar"]. If the matching object
        /// has children it returns null, and that subtree is not searched further.
        /// </summary>
        public List<string> ZnajdzSciezkeDoObiektuModeluBiznesowego(string obiektModeluBiznesowego)
        {
            List<string> sciezka;
            if (_wartosc == obiektModeluBiznesowego)
            {
                if (_obiektyPodrzedne.Count != 0)
                    return null;
                sciezka = new List<string>();
                for (ModelBiznesowyObiekt mbo = this; mbo != null; mbo = mbo.ObiektNadrzedny)
                {
                    // Walking up with Insert(0) puts the root's value first.
                    sciezka.Insert(0, mbo._wartosc);
                }
                return sciezka;
            }
            else
            {
                foreach (ModelBiznesowyObiekt mbo in _obiektyPodrzedne)
                {
                    sciezka = mbo.ZnajdzSciezkeDoObiektuModeluBiznesowego(obiektModeluBiznesowego);
                    if (sciezka != null)
                        return sciezka;
                }
                return null;
            }
        }
        public void DodajOperacjeUsunieciaObiektuModeluBiznesowego()
        {
            // Wywołanie rekurencyjne powinno być przed wywołaniem Operacji.
            foreach (ModelBiznesowyObiekt mbo in _obiektyPodrzedne)
            {
                // For a root A with child B this produces [Usun(B), Usun(A)].
                mbo.DodajOperacjeUsunieciaObiektuModeluBiznesowego();
            }
                // The deletion operation names the object only by its value.
                ListaOperacji.Instance.Operacje.Add(
                    new ModelBiznesowy_Element_Usun(_wartosc));
        }
        public void DodajOperacjeDodaniaObiektuModeluBiznesowego()
        {
                // A root passes null as the parent value; for root A with child B the list
                // receives [Dodaj(null,A), Dodaj(A,B)].
                ListaOperacji.Instance.Operacje.Add(
                    new ModelBiznesowy_Element_Dodaj(
                        _obiektNadrzedny != null ? _obiektNadrzedny._wartosc : null, _wartosc));

            // Wywołanie rekurencyjne powinno być po wywołaniu Operacji.
            foreach (ModelBiznesowyObiekt mbo in _obiektyPodrzedne)
            {
                mbo.DodajOperacjeDodaniaObiektuModeluBiznesowego();
            }
        }
        #endregion
    }
    #endregion
}
