/*
 * Models one OLAP dimension of a Model: its names, a shared flag, time-dimension settings and a
 * chain of AtrybutWymiaru levels that hangs from the root field. Most members walk that chain
 * downward from the root through AtrybutPodrzedny, or upward from Leaf through AtrybutNadrzedny.
 * The object round-trips through Lib.Serializer XML. It can be updated in place from an edited
 * copy, which queues a database operation when the SQL name or value type changes, and it can be
 * cloned with a freshly linked attribute chain. The Publikuj methods return XML fragments for the
 * cube definition (database dimension, cube dimension, measure-group dimension, data-source-view
 * tables, keys and key references), so an ID chosen in one fragment must match the one referenced
 * in another.
 */
using System;
using System.Xml;
using System.Text;
using System.Collections.Generic;
using Lib;
using Lib.Serializer;
using MireMex.Model.Struktura;
using System.Data;

namespace MireMex.Model
{
    /// <summary>
    /// Implements IXmlSerializable through the Serialize and Deserialize pairs below and ICloneable
    /// through Clone; the error text in the Nazwa setter comes from Lang.
    /// </summary>
    [Serializable]
    public class Wymiar : MireMex.Managers.MultilangClass, IXmlSerializable, ICloneable
    {
        /// <summary>
        /// Kind of time dimension; Brak is what the short constructor and Clone assign.
        /// </summary>
        public enum RodzajWymiaruCzasuEnum
        {
            Brak = 0,
            Klasyczny = 1,
            Finansowy = 2,
            Finansowy2 = 3,
            Logistyczny = 4,
            Sprzedazowy = 5
        }

        private Model _model;
        private string _nazwa;
        private string _nazwaSQL;
        private string _opisUzytkownika;
        /// <summary>
        /// Top level of a two-way linked chain: AtrybutPodrzedny leads down toward Leaf and
        /// AtrybutNadrzedny leads back up; null until assigned or deserialized.
        /// </summary>
        private AtrybutWymiaru _atrybutWymiaru;
        private bool _zablokowany;
        private bool _wspolny;
        private bool _wymiarCzasu;
        private RodzajWymiaruCzasuEnum _rodzajWymiaruCzasu;
        private DateTime _wymiarCzasuOd;
        private DateTime _wymiarCzasuDo;
        private bool _wymiarCzasuNumeryczny;

        /// <summary>
        /// Setting the model also passes it to the root attribute when one exists, so the dimension
        /// and its chain refer to the same Model.
        /// </summary>
        public Model Model { get { return _model; } set { _model = value; if (_atrybutWymiaru != null) _atrybutWymiaru.Model = value; } }
        public string Nazwa
        {
            get { return _nazwa; }
            // Both checks go through Model, so it must be set first. When the OLAP check fails the
            // value is dropped with no message; when only the SQL check fails an error is shown;
            // in both cases the old name and SQL name stay. On success the SQL name is recomputed,
            // replacing anything set through NazwaSQL.
            set
            {
                if (Model.CzyNazwaOLAPPoprawna(value))
                    if (Model.CzyNazwaSQLPoprawna(Model.KonwertujNaNazweSQL(value)))
                    {
                        _nazwa = value;
                        _nazwaSQL = Model.KonwertujNaNazweSQL(value);
                    }
                    else
                        Komunikaty.ShowError(Lang("NazwaWymiaruBledna"), null);
            }
        }
        /// <summary>
        /// No checks here; the Nazwa setter and the constructor overwrite this from the converted
        /// name.
        /// </summary>
        public string NazwaSQL { get { return _nazwaSQL; } set { _nazwaSQL = value; } }
        public string OpisUzytkownika { get { return _opisUzytkownika; } set { _opisUzytkownika = value; } }
        public AtrybutWymiaru AtrybutWymiaru { get { return _atrybutWymiaru; } set { _atrybutWymiaru = value; } }
        public bool Zablokowany { get { return _zablokowany; } set { _zablokowany = value; } }
        public bool Wspolny { get { return _wspolny; } set { _wspolny = value; } }
        /// <summary>
        /// Read from the root attribute, so with no root this throws NullReferenceException;
        /// IloscPoziomow and the Publikuj methods depend on it.
        /// </summary>
        public AtrybutWymiaru Leaf { get { return _atrybutWymiaru.Leaf; } }
        /// <summary>
        /// True only when a root exists and has at least one child level, i.e. two or more levels;
        /// a dimension with no root counts as non-hierarchical.
        /// </summary>
        public bool WymiarHierarchiczny
        {
            get
            {
                return _atrybutWymiaru != null && _atrybutWymiaru.AtrybutPodrzedny != null;
            }
        }
        public bool WymiarCzasu { get { return _wymiarCzasu; } set { _wymiarCzasu = value; } }
        public RodzajWymiaruCzasuEnum RodzajWymiaruCzasu { get { return _rodzajWymiaruCzasu; } set { _rodzajWymiaruCzasu = value; } }
        public DateTime WymiarCzasuOd { get { return _wymiarCzasuOd; } set { _wymiarCzasuOd = value; } }
        public DateTime WymiarCzasuDo { get { return _wymiarCzasuDo; } set { _wymiarCzasuDo = value; } }
        public bool WymiarCzasuNumeryczny { get { return _wymiarCzasuNumeryczny; } set { _wymiarCzasuNumeryczny = value; } }
        public int IloscPoziomow
        {
            get
            { 
                // Counts levels by climbing from Leaf to the top: for a chain Rok, Kwartal,
                // Miesiac it starts at Miesiac with 1 and stops at Rok with 3.
                AtrybutWymiaru atrybutWymiaru = Leaf;
                int poziom = 1;
                while (atrybutWymiaru.AtrybutNadrzedny != null)
                {
                    atrybutWymiaru = atrybutWymiaru.AtrybutNadrzedny;
                    poziom++;         
                }
                return poziom;
            }
        }

        /// <summary>
        /// The name goes straight into the field, bypassing the Nazwa setter checks; the SQL name
        /// is derived from it with KonwertujNaNazweSQL. The chain starts empty and has to be
        /// assigned or deserialized afterwards.
        /// </summary>
        public Wymiar(Model model, string nazwa, string opisUzytkownika, bool wspolny, bool wymiarCzasu, RodzajWymiaruCzasuEnum rodzajWymiaruCzasu, DateTime wymiarCzasuOd, DateTime wymiarCzasuDo, bool wymiarCzasuNumeryczny)
        {
            _model = model;
            _nazwa = nazwa;
            NazwaSQL = Model.KonwertujNaNazweSQL(nazwa);
            _opisUzytkownika = opisUzytkownika;
            _wspolny = wspolny;
            _wymiarCzasu = wymiarCzasu;
            _rodzajWymiaruCzasu = rodzajWymiaruCzasu;
            _wymiarCzasuOd = wymiarCzasuOd;
            _wymiarCzasuDo = wymiarCzasuDo;
            _wymiarCzasuNumeryczny = wymiarCzasuNumeryczny;
            _atrybutWymiaru = null;
        }
        /// <summary>
        /// Short form for non-time dimensions: flag false, kind Brak, both dates DateTime.MinValue,
        /// not numeric.
        /// </summary>
        public Wymiar(Model model, string nazwa, string opisUzytkownika, bool wspolny)
            : this(model, nazwa, opisUzytkownika, wspolny, false, RodzajWymiaruCzasuEnum.Brak, DateTime.MinValue, DateTime.MinValue, false)
        {
        }

        /// <summary>
        /// Copies the editable parts of an edited copy into this instance, keeping this object and
        /// its chain in place; the time-dimension settings are not copied.
        /// </summary>
        public void Aktualizuj(Wymiar wymiar)
        {
            // Collects the SQL names of every level below the root, top down, e.g. Kwartal and
            // Miesiac for Rok, Kwartal, Miesiac; the root is left out. This reads
            // this.AtrybutWymiaru, so a root must exist.
            List<string> poczatkowyWymiarNazwyAtrybutow = new List<string>();
            for (AtrybutWymiaru atrybutWymiaru = this.AtrybutWymiaru.AtrybutPodrzedny; atrybutWymiaru != null; atrybutWymiaru = atrybutWymiaru.AtrybutPodrzedny)
            {
                poczatkowyWymiarNazwyAtrybutow.Add(atrybutWymiaru.NazwaSQL);
            }
            // The check and the queued values are read before the fields below are overwritten, so
            // the operation receives both old and new names and types. The root of wymiar must
            // exist here as well.
            if (NazwaSQL != wymiar.NazwaSQL ||
                this.AtrybutWymiaru.TypWartosci != wymiar.AtrybutWymiaru.TypWartosci)
            {
                // Adds to the shared ListaOperacji.Instance list: the root's parent SQL name (null
                // at the top), the child names, old and new SQL names, old and new value types,
                // and false.
                MireMex.Model.Struktura.KreatorBazyDanych.Operacje.ListaOperacji.Instance.Operacje.Add(new MireMex.Model.Struktura.KreatorBazyDanych.Operacje.AtrybutWymiaru_Edytuj(this.AtrybutWymiaru.AtrybutNadrzedny == null ? null : this.AtrybutWymiaru.AtrybutNadrzedny.NazwaSQL, poczatkowyWymiarNazwyAtrybutow, NazwaSQL, wymiar.NazwaSQL, this.AtrybutWymiaru.TypWartosci, wymiar.AtrybutWymiaru.TypWartosci, false));
            }
            _nazwa = wymiar.Nazwa;
            _nazwaSQL = wymiar.NazwaSQL;
            _opisUzytkownika = wymiar.OpisUzytkownika;
            _wspolny = wymiar.Wspolny;
            // The root attribute is updated field by field rather than replaced, so references to
            // this chain held elsewhere stay valid; lower levels are not changed.
            if (_atrybutWymiaru != null && wymiar._atrybutWymiaru != null)
            {
                _atrybutWymiaru.Nazwa = wymiar._atrybutWymiaru.Nazwa;
                _atrybutWymiaru.NazwaSQL = wymiar._atrybutWymiaru.NazwaSQL;
                _atrybutWymiaru.TypWartosci = wymiar._atrybutWymiaru.TypWartosci;
                _atrybutWymiaru.OgraniczWartosciDoZdefiniowanejListy = wymiar._atrybutWymiaru.OgraniczWartosciDoZdefiniowanejListy;
                _atrybutWymiaru.WidocznyJakoWiecejPolWKostce = wymiar._atrybutWymiaru.WidocznyJakoWiecejPolWKostce;
            }
        }

        /// <summary>
        /// Writes one child node per field under node; the chain is written under atrybutWymiaru by
        /// the attribute itself, and only when a root exists.
        /// </summary>
        public void Serialize(XmlSerializer doc, XmlNode node)
        {
            doc.CreateNode(node, "nazwa", _nazwa);
            doc.CreateNode(node, "nazwaSQL", _nazwaSQL);
            doc.CreateNode(node, "opisUzytkownika", _opisUzytkownika);
            doc.CreateNode(node, "wspolny", _wspolny);
            if (_atrybutWymiaru != null)
                doc.CreateNode(node, "atrybutWymiaru", _atrybutWymiaru);
            doc.CreateNode(node, "wymiarCzasu", _wymiarCzasu);
            doc.CreateNode(node, "rodzajWymiaruCzasu", _rodzajWymiaruCzasu);
            doc.CreateNode(node, "wymiarCzasuOd", _wymiarCzasuOd);
            doc.CreateNode(node, "wymiarCzasuDo", _wymiarCzasuDo);
            doc.CreateNode(node, "wymiarCzasuNumeryczny", _wymiarCzasuNumeryczny);
        }
        /// <summary>
        /// parentObject is cast to Model, so it must be a Model or null. The stored nazwaSQL node
        /// is not read back: the constructor derives the SQL name from nazwa again.
        /// </summary>
        public static Wymiar Deserialize(object parentObject, XmlSerializer doc, XmlNode node)
        {
            // Enum.Parse accepts a member name or its number, e.g. "Finansowy" or "2"; any other
            // text throws ArgumentException.
            Wymiar wymiar = new Wymiar((Model)parentObject,
                doc.GetAsString(node, "nazwa"),
                doc.GetAsString(node, "opisUzytkownika"),
                doc.GetAsBool(node, "wspolny"),
                doc.GetAsBool(node, "wymiarCzasu"),
                (RodzajWymiaruCzasuEnum)Enum.Parse(typeof(RodzajWymiaruCzasuEnum), doc.GetAsString(node, "rodzajWymiaruCzasu")),
                doc.GetAsDateTime(node, "wymiarCzasuOd"),
                doc.GetAsDateTime(node, "wymiarCzasuDo"),
                doc.GetAsBool(node, "wymiarCzasuNumeryczny"));
            // The chain comes from the first child of an atrybutyWymiaru container when one is
            // present, otherwise from the atrybutWymiaru node that Serialize writes; the new
            // dimension is passed as the attribute's parent.
            wymiar._atrybutWymiaru = AtrybutWymiaru.Deserialize(wymiar, doc,
doc.GetChild(node, "atrybutyWymiaru") != null ? doc.GetChild(node, "atrybutyWymiaru").ChildNodes[0] : doc.GetChild(node, "atrybutWymiaru"));
            return wymiar;
        }
        /// <summary>
        /// Wraps the fields in a new root node named wymiar and returns the whole document as text.
        /// </summary>
        public string Serialize()
        {
            XmlSerializer doc = new XmlSerializer();
            Serialize(doc, doc.CreateNode(null, "wymiar"));
            return doc.OuterXml;
        }
        /// <summary>
        /// Treats the first child node of the parsed document as the dimension and passes null as
        /// parent, so the result has no Model until one is assigned.
        /// </summary>
        public static Wymiar Deserialize(string xml)
        {
            XmlSerializer doc = new XmlSerializer();
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            return Deserialize(null, doc, doc.ChildNodes[0]);
        }

        /// <summary>
        /// The copy uses the four-argument constructor, so the time flag, kind, dates and numeric
        /// flag get defaults rather than this instance's values. A root attribute is required.
        /// </summary>
        public object Clone()
        {
            Wymiar wymiar = new Wymiar(_model, _nazwa, _opisUzytkownika, _wspolny);
            AtrybutWymiaru atrybutWymiaru = (AtrybutWymiaru)_atrybutWymiaru.Clone();
            // The root clone is detached from any parent. The loop then clones each lower level
            // and links it both ways to the previous clone: for Rok, Miesiac the new Rok gets the
            // new Miesiac as child and the new Miesiac gets the new Rok as parent.
            atrybutWymiaru.AtrybutNadrzedny = null;
            wymiar.AtrybutWymiaru = atrybutWymiaru;
            AtrybutWymiaru atrybutWymiaruNow = atrybutWymiaru;
            for (AtrybutWymiaru atrybutPodrzedny = _atrybutWymiaru.AtrybutPodrzedny; atrybutPodrzedny != null; atrybutPodrzedny = atrybutPodrzedny.AtrybutPodrzedny)
            {
                AtrybutWymiaru atrybutWymiaruPodrzednyNow = (AtrybutWymiaru)atrybutPodrzedny.Clone();
                atrybutWymiaruPodrzednyNow.AtrybutNadrzedny = atrybutWymiaruNow;
                atrybutWymiaruNow.AtrybutPodrzedny = atrybutWymiaruPodrzednyNow;
                atrybutWymiaruNow = atrybutWymiaruPodrzednyNow;
            }
            return wymiar;
        }

        /// <summary>
        /// Both lookups delegate to the root attribute, so they need a root to exist.
        /// </summary>
        public AtrybutWymiaru ZnajdzAtrybutWymiaruPoNazwieSQL(string nazwaSQL)
        {
            return _atrybutWymiaru.ZnajdzAtrybutWymiaruPoNazwieSQL(nazwaSQL);
        }
        public AtrybutWymiaru ZnajdzAtrybutWymiaruPoNazwie(string nazwa)
        {
            return _atrybutWymiaru.ZnajdzAtrybutWymiaruPoNazwie(nazwa);
        }
        /// <summary>
        /// Builds a parallel top-down chain of AtrybutWymiaruNode objects. Each new node receives
        /// its parent node in the constructor and is then set as that parent's child. Returns the
        /// top node, or null when there is no root.
        /// </summary>
        public Struktura.Wymiary.AtrybutWymiaruNode KonwertujNaPlaskieDrzewoAtrybutow()
        {
            if (_atrybutWymiaru == null) return null;
            AtrybutWymiaru atrybut = AtrybutWymiaru;
            Struktura.Wymiary.AtrybutWymiaruNode aw = new Struktura.Wymiary.AtrybutWymiaruNode(_model, atrybut);
            Struktura.Wymiary.AtrybutWymiaruNode awTemp = aw;
            while (atrybut.AtrybutPodrzedny != null)
            {
                atrybut = atrybut.AtrybutPodrzedny;
                awTemp.AtrybutPodrzedny = new Struktura.Wymiary.AtrybutWymiaruNode(_model, atrybut, awTemp);
                awTemp = awTemp.AtrybutPodrzedny;
            }
            return aw;
        }

        /// <summary>
        /// Asks the root attribute to read its elements, passing null; does nothing when there is
        /// no root.
        /// </summary>
        public void OdczytajElementyAtrybutow()
        {
            if (_atrybutWymiaru != null)
                _atrybutWymiaru.OdczytajElementy(null);
        }


        /// <summary>
        /// Builds the database-level Dimension element. The attribute and permission fragments are
        /// joined into the format string before AppendFormat runs, so any brace inside them would
        /// be parsed as a format item.
        /// </summary>
        public string PublikujKostkeOLAP_ObjectDefinition_Database_Dimensions_Dimension(global::Model.Struktura.MenadzerUprawnienKostkiOlap menadzerUprawnien)
        {
            StringBuilder sb = new StringBuilder();
            // Single-level case: the ID is the dimension's own SQL name. It gets a hidden integer
            // key attribute {NazwaSQL}_Id on column id and a hidden value attribute
            // {NazwaSQL}_Wartosc on column wartosc, both bound to tbl_{NazwaSQL}. This calls
            // methods on the root, so a root must exist.
            if (!WymiarHierarchiczny)
            {
                string attributeHierarchy = "";
                for (AtrybutWymiaru atr = _atrybutWymiaru; atr != null; atr = atr.AtrybutPodrzedny)
                {
                    attributeHierarchy += atr.PublikujKostkeOLAP_ObjectDefinition_Database_Dimensions_Dimension_Hierarchies_Hierarchy_Levels_Level();
                }
                // Format items: {0} is the model SQL name, so a model named Sprzedaz gives view ID
                // _sz_Sprzedaz; {1} is the dimension SQL name; {2} is the hierarchy name; {3} is
                // the display name.
                sb.AppendFormat(@"
                  <Dimension>
                    <ID>{1}</ID>
                    <Name>{3}</Name>
                    <Source xsi:type='DataSourceViewBinding'>
                      <DataSourceViewID>_sz_{0}</DataSourceViewID>
                    </Source>
                    <Attributes>
                      <Attribute>
                        <ID>{1}_Id</ID>
                        <Name>{1}_Id</Name>
                        <Usage>Key</Usage>
                        <EstimatedCount>1</EstimatedCount>
                        <KeyColumns>
                          <KeyColumn>
                            <DataType>Integer</DataType>
                            <Source xsi:type='ColumnBinding'>
                              <TableID>tbl_{1}</TableID>
                              <ColumnID>id</ColumnID>
                            </Source>
                          </KeyColumn>
                        </KeyColumns>
                        " + _atrybutWymiaru.PublikujKostkeOLAP_NameColumn() + @"                        
                        <AttributeRelationships>
                          <AttributeRelationship>
                            <AttributeID>{1}_Wartosc</AttributeID>
                            <Name>{1}_Wartosc</Name>
                          </AttributeRelationship>
                        </AttributeRelationships>
                        <OrderBy>Key</OrderBy>
                        <AttributeHierarchyVisible>false</AttributeHierarchyVisible>
                        <InstanceSelection>DropDown</InstanceSelection>
                      </Attribute>
                      <Attribute>
                        <ID>{1}_Wartosc</ID>
                        <Name>{1}_Wartosc</Name>
                        <EstimatedCount>1</EstimatedCount>
                        <KeyColumns>
                          <KeyColumn>
                            " + _atrybutWymiaru.PublikujKostkeOLAP_TypWartosci() + @"
                            <Source xsi:type='ColumnBinding'>
                              <TableID>tbl_{1}</TableID>
                              <ColumnID>wartosc</ColumnID>
                            </Source>
                          </KeyColumn>
                        </KeyColumns>
                        <OrderBy>Key</OrderBy>
                        <AttributeHierarchyVisible>false</AttributeHierarchyVisible>
                        <InstanceSelection>DropDown</InstanceSelection>
                      </Attribute>
                    </Attributes>
                    <Hierarchies>
                      <Hierarchy>
                        <ID>{2}</ID>
                        <Name>{2}</Name>
                        <Levels>
                          " + attributeHierarchy + @"
                        </Levels>
                      </Hierarchy>
                    </Hierarchies>
                    " + menadzerUprawnien.DimensionPermission(NazwaSQL) + @"
                  </Dimension>",
                      _model.NazwaSQL,
                      NazwaSQL,
                      PublikujKostkeOLAP_UtworzNazweHierarchii(),
                      Nazwa
                     );
            }
            else
            {
                // Hierarchical case: the ID is Leaf's SQL name, the attributes come from Leaf, and
                // the Level list still runs top down from the root. Permissions are requested for
                // the leaf's SQL name here, but for the dimension's own SQL name in the other
                // branch.
                string attributeHierarchy = "";
                for (AtrybutWymiaru atr = _atrybutWymiaru; atr != null; atr = atr.AtrybutPodrzedny)
                {
                    attributeHierarchy += atr.PublikujKostkeOLAP_ObjectDefinition_Database_Dimensions_Dimension_Hierarchies_Hierarchy_Levels_Level();
                }
                sb.AppendFormat(@"
                      <Dimension>
                        <ID>{1}</ID>
                        <Name>{2}</Name>
                        <Source xsi:type='DataSourceViewBinding'>
                          <DataSourceViewID>_sz_{0}</DataSourceViewID>
                        </Source>
                        <Attributes>
                          " + Leaf.PublikujKostkeOLAP_ObjectDefinition_Database_Dimensions_Dimension_Attributes_Attribute() + @"
                        </Attributes>
                        <Hierarchies>
                          <Hierarchy>
                            <ID>{3}</ID>
                            <Name>{3}</Name>
                            <Levels>
                              " + attributeHierarchy + @"
                            </Levels>
                          </Hierarchy>
                        </Hierarchies>
                        " + menadzerUprawnien.DimensionPermission(Leaf.NazwaSQL) + @"
                      </Dimension>",
                    _model.NazwaSQL,
                    Leaf.NazwaSQL,
                    _wymiarCzasu ? _nazwa : _nazwa,
                    PublikujKostkeOLAP_UtworzNazweHierarchii());
            }
            return sb.ToString();
        }
        /// <summary>
        /// DimensionID must equal the ID chosen in the database dimension: NazwaSQL for
        /// single-level dimensions and Leaf.NazwaSQL for hierarchical ones. Cube attributes come
        /// from Leaf in both branches.
        /// </summary>
        public string PublikujKostkeOLAP_ObjectDefinition_Database_Cubes_Cube_Dimensions_Dimension()
        {
            StringBuilder sb = new StringBuilder();
            if (!WymiarHierarchiczny)
            {
                sb.AppendFormat(@"
                  <Dimension>
                    <ID>{0}</ID>
                    <Name>{1}</Name>
                    <DimensionID>{0}</DimensionID>
                    <Attributes>
                      " + Leaf.PublikujKostkeOLAP_ObjectDefinition_Database_Cubes_Cube_Dimensions_Dimension_Attributes_Attribute() + @"                      
                    </Attributes>
                  </Dimension>"
                    , NazwaSQL
                    , Nazwa);
            }
            else
            {
                // Only the hierarchical form names its hierarchy, using the same
                // UtworzNazweHierarchii text that serves as the hierarchy ID in the database
                // dimension.
                sb.AppendFormat(@"
                  <Dimension>
                    <ID>{0}</ID>
                    <Name>{1}</Name>
                    <DimensionID>{0}</DimensionID>
                    <Attributes>
                      " + Leaf.PublikujKostkeOLAP_ObjectDefinition_Database_Cubes_Cube_Dimensions_Dimension_Attributes_Attribute() + @"
                    </Attributes>
                    <Hierarchies>
                      <Hierarchy>
                        <HierarchyID>{2}</HierarchyID>
                      </Hierarchy>
                    </Hierarchies>
                  </Dimension>"
                    , Leaf.NazwaSQL
                    , _wymiarCzasu ? _nazwa : _nazwa
                    , PublikujKostkeOLAP_UtworzNazweHierarchii());
            }
            return sb.ToString();
        }
        /// <summary>
        /// Links the dimension into a measure group at the granularity of its {leaf}_Id attribute,
        /// keyed by the integer column _{leaf}_id of tbl__dane. For a leaf Miesiac that gives
        /// attribute Miesiac_Id and column _Miesiac_id.
        /// </summary>
        public string PublikujKostkeOLAP_ObjectDefinition_Database_Cubes_Cube_MeasureGroups_MeasureGroup_Dimensions_Dimension()
        {
            return string.Format(@"
              <Dimension xsi:type='RegularMeasureGroupDimension'>
                <CubeDimensionID>{0}</CubeDimensionID>
                <Attributes>
                  <Attribute>
                    <AttributeID>{0}_Id</AttributeID>
                    <KeyColumns>
                      <KeyColumn>
                        <DataType>Integer</DataType>
                        <Source xsi:type='ColumnBinding'>
                          <TableID>tbl__dane</TableID>
                          <ColumnID>_{0}_id</ColumnID>
                        </Source>
                      </KeyColumn>
                    </KeyColumns>
                    <Type>Granularity</Type>
                  </Attribute>
                </Attributes>
              </Dimension>",
        Leaf.NazwaSQL);
        }

        /// <summary>
        /// Emits one schema table per level, climbing from Leaf to the root, so the leaf table
        /// comes first.
        /// </summary>
        public string PublikujKostkeOLAP_ObjectDefinition_Database_DataSourceViews_DataSourceView_Schema_Element()
        {
            StringBuilder sb = new StringBuilder();
            for (AtrybutWymiaru atrybut = Leaf; atrybut != null; atrybut = atrybut.AtrybutNadrzedny)
            {
                string typWartosci = "";
                // Picks the wartosc column type: int for twLiczba, double for floating-point and
                // currency values, and string of up to 128 characters for text. Any other type
                // leaves it empty, so that table gets no wartosc column.
                switch (atrybut.TypWartosci)
                {
                    case TypWartosci.twLiczba: typWartosci = "<xs:element name='wartosc' msprop:FriendlyName='wartosc' msprop:DbColumnName='wartosc' type='xs:int'/>"; break;
                    case TypWartosci.twLiczbaZmiennoprzecinkowa:
                    case TypWartosci.twMoneta: typWartosci = "<xs:element name='wartosc' msprop:FriendlyName='wartosc' msprop:DbColumnName='wartosc' type='xs:double'/>"; break;
                    case TypWartosci.twTekst: typWartosci = @"
                            <xs:element name='wartosc' msprop:FriendlyName='wartosc' msprop:DbColumnName='wartosc'>
                                <xs:simpleType>
                                    <xs:restriction base='xs:string'>
                                        <xs:maxLength value='128'/>
                                    </xs:restriction>
                                </xs:simpleType>
                            </xs:element>"; break;
                }
                // With permission control on a local cube, each table becomes a logical view whose
                // SQL keeps only rows the user's group may see. Otherwise it maps directly to a
                // stored table.
                if (_model.PosiadaKontroleUprawnien && _model.KostkaOLAP.SerwerKostek is Serwery.SerwerKostekLocalCube)
                {
                    StringBuilder joinedEmbededSql = new StringBuilder();
                    // Shared dimensions read the _ww_ tables and get the permitted leaf ids from
                    // the data server, for this model's database, the user's group and the leaf's
                    // SQL name.
                    if (Wspolny)
                    {
                        AtrybutWymiaru atrybutWymiaruParent = atrybut.Leaf;
                        StringBuilder atrybutRodzicIdList = new StringBuilder();
                        DataTable uprawnieniaModelu = _model.SerwerDanych.Instance.UprawnieniaModelu_PobierzUprawnieniaDoAtrybutuWymiaru(_model.NazwaSQLBazy, _model.AU.Grupa.Nazwa, atrybutWymiaruParent.NazwaSQL);
                        // The ids form a comma list, e.g. rows 3, 7 and 9 give "3,7,9". With no
                        // rows the list holds NULL, so the WHERE below matches nothing.
                        foreach (DataRow row in uprawnieniaModelu.Rows) atrybutRodzicIdList.Append((atrybutRodzicIdList.Length > 0 ? "," : "") + Conv.ToInt32(row["id"]));
                        if (atrybutRodzicIdList.Length == 0) atrybutRodzicIdList.Append("NULL");
                        // The join grows outward from the leaf: each parent is prepended with
                        // INNER JOIN and its ON clause is appended. For Rok, Miesiac it becomes
                        // ([_ww_Rok] INNER JOIN ([_ww_Miesiac]) ON [_ww_Rok].id =
                        // [_ww_Miesiac].[_Rok_id]).
                        joinedEmbededSql.AppendFormat(@"([_ww_{0}])", atrybutWymiaruParent.NazwaSQL);
                        for (; atrybutWymiaruParent.AtrybutNadrzedny != null; atrybutWymiaruParent = atrybutWymiaruParent.AtrybutNadrzedny)
                        {
                            joinedEmbededSql.Insert(0, string.Format("([_ww_{0}] INNER JOIN ", atrybutWymiaruParent.AtrybutNadrzedny.NazwaSQL));
                            joinedEmbededSql.AppendFormat(" ON [_ww_{0}].id = [_ww_{1}].[_{0}_id])", atrybutWymiaruParent.AtrybutNadrzedny.NazwaSQL, atrybutWymiaruParent.NazwaSQL);
                        }
                        // DISTINCT over the current level's columns keeps one row per level value,
                        // even when many permitted leaf rows join to it.
                        joinedEmbededSql.Insert(0, string.Format("SELECT DISTINCT [_ww_{0}].* FROM ", atrybut.NazwaSQL));
                        joinedEmbededSql.AppendFormat(" WHERE [_ww_{0}].[id] IN ({1})", atrybut.Leaf.NazwaSQL, atrybutRodzicIdList);
                    }
                    else
                    {
                        // Non-shared dimensions join the leaf table with the two permission tables
                        // and filter by the group id and by a permission record named after the
                        // leaf's SQL name. Level table names here are neither prefixed nor
                        // bracketed.
                        AtrybutWymiaru atrybutWymiaruParent = atrybut.Leaf;
                        joinedEmbededSql.AppendFormat(@"({0} INNER JOIN ([_uprawnienia_do_atrybutowWymiarow] INNER JOIN [_uprawnienia_atrybutWymiaru] ON [_uprawnienia_do_atrybutowWymiarow].[_uprawnienia_atrybutWymiaru_id] = [_uprawnienia_atrybutWymiaru].[id]) ON [_uprawnienia_do_atrybutowWymiarow].[_wartosc_id] = {0}.id)", atrybutWymiaruParent.NazwaSQL);
                        for (; atrybutWymiaruParent.AtrybutNadrzedny != null; atrybutWymiaruParent = atrybutWymiaruParent.AtrybutNadrzedny)
                        {
                            joinedEmbededSql.Insert(0, string.Format("({0} INNER JOIN ", atrybutWymiaruParent.AtrybutNadrzedny.NazwaSQL));
                            joinedEmbededSql.AppendFormat(" ON {0}.id = {1}.[_{0}_id])", atrybutWymiaruParent.AtrybutNadrzedny.NazwaSQL, atrybutWymiaruParent.NazwaSQL);
                        }
                        joinedEmbededSql.Insert(0, string.Format("SELECT DISTINCT {0}.* FROM ", atrybut.NazwaSQL));
                        // The apostrophes are written as the XML entity &#x27; because this SQL
                        // goes inside the single-quoted QueryDefinition attribute below. A plain
                        // quote would end that attribute.
                        joinedEmbededSql.AppendFormat(" WHERE [_uprawnienia_do_atrybutowWymiarow].[_uprawnienia_grupa_id] = {0} AND [_uprawnienia_atrybutWymiaru].[nazwa] = &#x27;{1}&#x27;", _model.AU.Grupa.Id, atrybut.Leaf.NazwaSQL);
                    }
                    // Format items: {0} level SQL name; {1} data source ID for shared dimensions;
                    // {2} parent key column _{parent}_id when a parent exists; {3} value column;
                    // {4} sort column for a month level of a time dimension; {5} the view SQL.
                    sb.AppendFormat(@"
                        <xs:element name='tbl_{0}' msprop:FriendlyName='{0}' msprop:DbSchemaName='' {1} msprop:TableType='View' msprop:QueryDefinition='{5}' msprop:QueryBuilder='GenericQueryBuilder' msprop:IsLogical='True'>
                        <xs:complexType>
                          <xs:sequence>
                            <xs:element name='id' msdata:ReadOnly='true' msdata:AutoIncrement='true' msprop:FriendlyName='id' msprop:DbColumnName='id' type='xs:int'/>
                            {2}
                            {3}
                            {4}
                          </xs:sequence>
                        </xs:complexType>
                      </xs:element>",
                        atrybut.NazwaSQL,
                        atrybut.Wymiar.Wspolny ? "msprop:DataSourceID='MireMex'" : "",
                        atrybut.AtrybutNadrzedny != null ? string.Format("<xs:element name='_{0}_id' msprop:FriendlyName='_{0}_id' msprop:DbColumnName='_{0}_id' type='xs:int'/>", atrybut.AtrybutNadrzedny.NazwaSQL) : "",
                        typWartosci,
                        atrybut.CzyJestMiesiacemWWymiarzeCzasu ? "<xs:element name='sort' msprop:FriendlyName='sort' msprop:DbColumnName='sort' type='xs:int'/>" : "",
                        joinedEmbededSql
                    );
                }
                else
                {
                    // Physical table form: the stored name is the level's SQL name, prefixed with
                    // _ww_ when the dimension is shared, e.g. _ww_Rok rather than Rok.
                    sb.AppendFormat(@"
                      <xs:element name='tbl_{0}' msprop:FriendlyName='{0}' msprop:DbSchemaName='' msprop:DbTableName='{1}{0}' {2} msprop:TableType='Table'>
                        <xs:complexType>
                          <xs:sequence>
                            <xs:element name='id' msdata:ReadOnly='true' msdata:AutoIncrement='true' msprop:FriendlyName='id' msprop:DbColumnName='id' type='xs:int'/>
                            {3}
                            {4}
                            {5}
                          </xs:sequence>
                        </xs:complexType>
                      </xs:element>",
                    atrybut.NazwaSQL,
                    atrybut.Wymiar.Wspolny ? "_ww_" : "",
                    atrybut.Wymiar.Wspolny ? "msprop:DataSourceID='MireMex'" : "",
                    atrybut.AtrybutNadrzedny != null ? string.Format("<xs:element name='_{0}_id' msprop:FriendlyName='_{0}_id' msprop:DbColumnName='_{0}_id' type='xs:int'/>", atrybut.AtrybutNadrzedny.NazwaSQL) : "",
                    typWartosci,
                    atrybut.CzyJestMiesiacemWWymiarzeCzasu ? "<xs:element name='sort' msprop:FriendlyName='sort' msprop:DbColumnName='sort' type='xs:int'/>" : ""
                    );
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// Declares id as the primary key of each level table, leaf first. The key is marked
        /// logical for shared dimensions and for permission-filtered local cubes, where the tables
        /// come from the MireMex data source or are views.
        /// </summary>
        public string PublikujKostkeOLAP_ObjectDefinition_Database_DataSourceViews_DataSourceView_Schema_Unique()
        {
            StringBuilder sb = new StringBuilder();
            for (AtrybutWymiaru atrybut = Leaf; atrybut != null; atrybut = atrybut.AtrybutNadrzedny)
            {
                sb.AppendFormat(
                      @"
                  <xs:unique name='tbl_{0}_Constraint' {1} msdata:PrimaryKey='true'>
                    <xs:selector xpath='.//tbl_{0}'/>
                    <xs:field xpath='id'/>
                  </xs:unique>",
                    atrybut.NazwaSQL,
                    (atrybut.Wymiar.Wspolny || (_model.PosiadaKontroleUprawnien && _model.KostkaOLAP.SerwerKostek is Serwery.SerwerKostekLocalCube)) ? "msprop:IsLogical='True'" : ""
                    );
            }
            return sb.ToString();
        }
        public string PublikujKostkeOLAP_ObjectDefinition_Database_DataSourceViews_DataSourceView_Schema_KeyRef()
        {
            StringBuilder sb = new StringBuilder();
            // The root is dereferenced before the check, so a root is required. For
            // permission-filtered local cubes no keyrefs are emitted, matching the view form of
            // the tables above.
            AtrybutWymiaru atrybut = _atrybutWymiaru;
            if (!atrybut.Model.PosiadaKontroleUprawnien || !(atrybut.Model.KostkaOLAP.SerwerKostek is Serwery.SerwerKostekLocalCube))
                for (; atrybut != null; atrybut = atrybut.AtrybutPodrzedny)
                {
                    // Walking down from the root, each parent-child pair gets a keyref from the
                    // child's _{parent}_id to the parent's constraint. The leaf of a non-shared
                    // dimension gets one from tbl__dane's _{leaf}_id.
                    if (atrybut.AtrybutPodrzedny != null)
                    {
                        // For Rok, Miesiac this gives FK_Miesiac_Rok referring to
                        // tbl_Rok_Constraint; the _Rok suffix is literal for every level, so only
                        // the child's name tells the keyrefs apart.
                        sb.AppendFormat(
                              @"
                          <xs:keyref name='FK_{0}_Rok' refer='tbl_{1}_Constraint'>
                            <xs:selector xpath='.//tbl_{0}'/>
                            <xs:field xpath='_{1}_id'/>
                          </xs:keyref>",
                            atrybut.AtrybutPodrzedny.NazwaSQL,
                            atrybut.NazwaSQL
                            );
                    }
                    else if (!atrybut.Wymiar.Wspolny)
                    {
                        sb.AppendFormat(
                              @"
                              <xs:keyref name='FK_dane_{0}' refer='tbl_{0}_Constraint'>
                                <xs:selector xpath='.//tbl__dane'/>
                                <xs:field xpath='_{0}_id'/>
                              </xs:keyref>",
                            atrybut.NazwaSQL
                            );
                    }
                }
            return sb.ToString();
        }

        /// <summary>
        /// Joins the level display names from root to leaf with " - ": Rok, Kwartal, Miesiac gives
        /// "Rok - Kwartal - Miesiac". With no root it returns an empty string.
        /// </summary>
        public string PublikujKostkeOLAP_UtworzNazweHierarchii()
        {
            string nazwaHierarchi = "";
            for (AtrybutWymiaru atr = _atrybutWymiaru; atr != null; atr = atr.AtrybutPodrzedny)
            {
                nazwaHierarchi = nazwaHierarchi + (nazwaHierarchi == "" ? "" : " - ") + atr.Nazwa;
            }
            return nazwaHierarchi;
        }

        /// <summary>
        /// Returns the display name as it stands, not the SQL form.
        /// </summary>
        public override string ToString()
        {
            return _nazwa;
        }
    }
}
