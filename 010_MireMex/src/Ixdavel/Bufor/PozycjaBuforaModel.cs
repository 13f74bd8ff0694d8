/*
 * Takes a snapshot of a model's metadata, built once from a Model and kept by Bufor. The
 * constructor flattens the measures, the calculated measures, the business model object tree and
 * each dimension's attribute chain into dictionaries. Measures and attributes are keyed by
 * lowercased name, and business objects by their text value. It also copies the versioning and
 * permission flags. Every dictionary is filled with Dictionary.Add, so a repeated key in the model
 * makes construction throw.
 */
using System;
using System.Collections.Generic;
using MireMex.Model;
using MireMex.Model.Struktura;

namespace MireMex.Ixdavel.Bufor
{
    public class PozycjaBuforaModel
    {
        private readonly string _nazwaSQL;
        /// <summary>
        /// NazwaSQL modelu
        /// </summary>
        public string NazwaSQL { get { return _nazwaSQL; } }

        /// <summary>
        /// Maps the lowercased name of every measure to its SQL name.
        /// </summary>
        private readonly Dictionary<string, string> _listaMiar;
        /// <summary>
        /// Zawiera Nazwa => NazwaSQL
        /// </summary>
        public Dictionary<string, string> ListaMiar { get { return _listaMiar; } }
        /// <summary>
        /// Uses the same mapping, limited to measures flagged Kalkulowana.
        /// </summary>
        private readonly Dictionary<string, string> _listaMiarKalkulowanych;
        /// <summary>
        /// Zawiera Nazwa => NazwaSQL
        /// </summary>
        public Dictionary<string, string> ListaMiarKalkulowanych { get { return _listaMiarKalkulowanych; } }

        #region Model biznesowy

        /// <summary>
        /// Holds every business model object at any depth, not only the top level.
        /// </summary>
        private readonly Dictionary<string, ObiektModeluBiznesowego> _listaObiektowModeluBiznesowego;
        /// <summary>
        /// Zawiera Wartość tekstowa obiektu => ObiektModeluBiznesowego
        /// </summary>
        public Dictionary<string, ObiektModeluBiznesowego> ListaObiektowModeluBiznesowego
        { get { return _listaObiektowModeluBiznesowego; } }
        /// <summary>
        /// Stores the ids of a business object and its parent; a top-level object gets int.MinValue
        /// as its parent.
        /// </summary>
        public class ObiektModeluBiznesowego
        {
            private readonly int _nadrzedny;
            public int Nadrzedny
            {
                get { return _nadrzedny; }
            }
            private readonly int _id;
            public int Id
            {
                get { return _id; }
            }

            public ObiektModeluBiznesowego(int nadrzedny, int id)
            {
                _nadrzedny = nadrzedny;
                _id = id;
            }
            public ObiektModeluBiznesowego(int id)
                : this(int.MinValue, id)
            {
            }
        }
        /// <summary>
        /// Dodaje wartość tekstową obiektu modelu biznesowego do listy
        /// </summary>
        /// <param name="mbo">Obiekt</param>
        /// <param name="listaObiektowModeluBiznesowego">Słownik do którego dodajemy</param>
        private void DodajWartosciObiektowModeluBiznesowego(ModelBiznesowyObiekt mbo, Dictionary<string, ObiektModeluBiznesowego> listaObiektowModeluBiznesowego)
        {
            // Works depth-first: each object is added before its children, and a repeated text
            // value anywhere in the tree throws.
            listaObiektowModeluBiznesowego.Add(mbo.Wartosc, (mbo.ObiektNadrzedny != null ? new ObiektModeluBiznesowego(mbo.ObiektNadrzedny.Identyfikator, mbo.Identyfikator) : new ObiektModeluBiznesowego(mbo.Identyfikator)));
            foreach (ModelBiznesowyObiekt mboPodrzedny in mbo.ObiektyPodrzedne)
                DodajWartosciObiektowModeluBiznesowego(mboPodrzedny, listaObiektowModeluBiznesowego);
        }

        #endregion

        /// <summary>
        /// Maps lowercased attribute names to attributes across all dimensions, and can also hold
        /// the synthetic wersja entry.
        /// </summary>
        private readonly Dictionary<string, AtrybutWymiaru> _listaAtrybutowWymiaru;
        /// <summary>
        /// AtrybutWymiaru
        /// </summary>
        public Dictionary<string, AtrybutWymiaru> ListaAtrybutowWymiaru
        { get { return _listaAtrybutowWymiaru; } }

        private readonly List<string> _listaAtrybutyWymiarowWWersjonowaniuMiar;
        /// <summary>
        /// Lista atrybutów wymiarów w wersjonowaniu miar, którzy także posiadają wersjonowanie miar
        /// </summary>
        public List<string> ListaAtrybutyWymiarowWWersjonowaniuMiar { get { return _listaAtrybutyWymiarowWWersjonowaniuMiar; } }

        private bool _modelBiznesowyNiewykorzystany;
        public bool ModelBiznesowyNiewykorzystany
        {
            get { return _modelBiznesowyNiewykorzystany; }
            set { _modelBiznesowyNiewykorzystany = value; }
        }

        private bool _posiadaWersjonowanieMiar;
        /// <summary>
        /// Określa, czy model posiada wersjonowanie miar
        /// </summary>
        public bool PosiadaWersjonowanieMiar
        {
            get { return _posiadaWersjonowanieMiar; }
            set { _posiadaWersjonowanieMiar = value; }
        }

        private RodzajWersjonowaniaMiar _rodzajWersjonowaniaMiar;
        public RodzajWersjonowaniaMiar RodzajWersjonowaniaMiar
        {
            get { return _rodzajWersjonowaniaMiar; }
            set { _rodzajWersjonowaniaMiar = value; }
        }

        private RodzajNumerowaniaWersjonowaniaMiar _rodzajNumerowaniaWersjonowaniaMiar;
        public RodzajNumerowaniaWersjonowaniaMiar RodzajNumerowaniaWersjonowaniaMiar
        {
            get { return _rodzajNumerowaniaWersjonowaniaMiar; }
            set { _rodzajNumerowaniaWersjonowaniaMiar = value; }
        }

        private bool _posiadaKontroleUprawnien;
        public bool PosiadaKontroleUprawnien
        {
            get { return _posiadaKontroleUprawnien; }
            set { _posiadaKontroleUprawnien = value; }
        }

        public PozycjaBuforaModel(Model.Model model)
        {
            _nazwaSQL = model.NazwaSQL;
            _listaMiar = new Dictionary<string, string>();
            // Keys are lowercased, so measures named "Sales" and "sales" collide and the second
            // Add throws.
            foreach (Measure m in model.Miary)
            {
                _listaMiar.Add(m.Nazwa.ToLower(), m.NazwaSQL);
            }
            _listaMiarKalkulowanych = new Dictionary<string, string>();
            foreach (Measure m in model.Miary)
            {
                if (m.Kalkulowana)
                    _listaMiarKalkulowanych.Add(m.Nazwa.ToLower(), m.NazwaSQL);
            }
            _listaObiektowModeluBiznesowego = new Dictionary<string, ObiektModeluBiznesowego>();
            // Only top-level objects are passed in; the recursive helper reaches their
            // descendants.
            foreach (ModelBiznesowyObiekt mbo in model.ModelBiznesowy.Obiekty)
                DodajWartosciObiektowModeluBiznesowego(mbo, _listaObiektowModeluBiznesowego);
            _listaAtrybutowWymiaru = new Dictionary<string, AtrybutWymiaru>();
            foreach (Wymiar w in model.Wymiary)
            {
                AtrybutWymiaru a = w.AtrybutWymiaru;
                // Follows each dimension's chain from its top attribute through AtrybutPodrzedny
                // until null, adding each level. A dimension with no attribute adds nothing.
                while (a != null)
                {
                    _listaAtrybutowWymiaru.Add(a.Nazwa.ToLower(), a);
                    a = a.AtrybutPodrzedny;
                }
            }
            _listaAtrybutyWymiarowWWersjonowaniuMiar = new List<string>();
            // With versioning on, the empty list is replaced by the model's list, and a numeric
            // attribute named wersja is added. If an attribute with that lowercased name already
            // exists, the Add throws.
            if (model.PosiadaWersjonowanieMiar)
            {
                _listaAtrybutyWymiarowWWersjonowaniuMiar = model.AtrybutyWymiarowWWersjonowaniuMiar;
                //Dodajemy także atrybut Wersja jako atrybut, gdyż Identyfikator nie jest dostępny
                _listaAtrybutowWymiaru.Add("wersja", new AtrybutWymiaru(model, null, "wersja", Model.Struktura.TypWartosci.twLiczba, false, false));
            }
            // Copies the flags through the public setters, so they can be changed later without
            // touching the model.
            ModelBiznesowyNiewykorzystany = model.ModelBiznesowyNiewykorzystywany;
            PosiadaWersjonowanieMiar = model.PosiadaWersjonowanieMiar;
            RodzajWersjonowaniaMiar = model.RodzajWersjonowaniaMiar;
            RodzajNumerowaniaWersjonowaniaMiar = model.RodzajNumerowaniaWersjonowaniaMiar;
            PosiadaKontroleUprawnien = model.PosiadaKontroleUprawnien;
        }
    }
}
