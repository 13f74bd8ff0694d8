/*
 * Represents one measure of an OLAP model. It holds the measure's display name and the SQL name
 * derived from it, its value type, its aggregation, whether it is calculated or cumulative, and
 * its formula. Renaming through Nazwa is checked against the owning model, and Aktualizuj copies
 * another instance's fields while flagging renames of a published model. Serialize writes the
 * fields as child nodes, and Deserialize rebuilds the measure through the full constructor. For
 * publishing, it emits an XML Measure element bound to a column of tbl__dane, except for
 * calculated measures and for measures the permissions of a local cube do not let the user read.
 */
using System;
using System.Xml;
using Lib.Serializer;

namespace MireMex.Model
{
    [Serializable]
    public class Measure : MireMex.Managers.MultilangClass, IXmlSerializable, ICloneable
    {
        #region Zmienne prywatne
            /// <summary>
            /// The owning model, used by the Nazwa setter for validation and by Aktualizuj for the
            /// published check, so it must be set before either is used.
            /// </summary>
            private Model model;
            private string nazwa;
            private string nazwaSQL;
            private string opisUzytkownika;
            private bool kalkulowana;
            private bool narastajaca;
            private string formulaWyliczeniowa;
            private bool nowoDodana;
            private bool zmienionaNazwa;
            private string poprzedniaNazwaSQL;
            private Struktura.TypWartosci typWartosci;
            private Struktura.TypAgregacjiMiary typAgregacji;
        #endregion

        #region Wlasciwosci

            public Model Model
            {
                get { return model; }
                set { model = value; }
            }

            public string Nazwa
            {
                get { return nazwa; }
                set
                {
                    // An invalid OLAP name is rejected silently, leaving both names unchanged. A
                    // valid OLAP name whose SQL conversion is invalid is rejected with an error
                    // message.
                    if (Model.CzyNazwaOLAPPoprawna(value))
                    {
                        if (Model.CzyNazwaSQLPoprawna(MireMex.Model.Model.KonwertujNaNazweSQL(value)))
                        {
                            nazwa = value;
                            nazwaSQL = Model.KonwertujNaNazweSQL(value);
                            // Runs after both name fields are updated, so the cumulative-measure
                            // helper sees the new names.
                            if (narastajaca) ZmienNazweMiaryNarastajacej();
                        }
                        else Lib.Komunikaty.ShowError(Lang("NazwaMiarySQLNiepoprawna"));
                    }
                }
            }

            public string NazwaSQL
            {
                get { return nazwaSQL; }
                set { nazwaSQL = value; }
            }

            public string OpisUzytkownika
            {
                get { return opisUzytkownika; }
                set { opisUzytkownika = value; }
            }

            public bool Kalkulowana
            {
                get { return kalkulowana; }
                set { kalkulowana = value; }
            }

            public bool Narastajaca
            {
                get { return narastajaca; }
                set { narastajaca = value; }
            }

            public string FormulaWyliczeniowa
            {
                get { return formulaWyliczeniowa; }
                set { formulaWyliczeniowa = value; }
            }

            public bool NowoDodana
            {
                get { return nowoDodana; }
                set { nowoDodana = value; }
            }

            public bool ZmienionaNazwa
            {
                get { return zmienionaNazwa; }
                set { zmienionaNazwa = value; }
            }

            public string PoprzedniaNazwaSQL
            {
                get { return poprzedniaNazwaSQL; }
                set 
                { 
                    // Recording a new baseline SQL name also clears any pending rename flag.
                    poprzedniaNazwaSQL = value;
                    zmienionaNazwa = false;
                }
            }

            public Struktura.TypWartosci TypWartosci
            {
                get { return typWartosci; }
                set { typWartosci = value; }
            }

            public Struktura.TypAgregacjiMiary TypAgregacji
            {
                get { return typAgregacji; }
                set { typAgregacji = value; }
            }

        #endregion

        #region Obsluga funkcji prywatnych

            /// <summary>
            /// Zmienia nazwe miary narastajacej
            /// </summary>
            private void ZmienNazweMiaryNarastajacej()
            {
                Struktura.Miary.DodajEdytujMiareNarastajaca.ZmienNazweMiaryNarastajacej(this);
            }

        #endregion

        #region Konstruktory

            /// <summary>
            /// Fills the fields directly without the Nazwa setter's validation, derives nazwaSQL
            /// from the name, and makes the previous SQL name equal to it, so a new instance starts
            /// with no pending rename.
            /// </summary>
            public Measure(Model _model, Struktura.TypWartosci _typWartosci, Struktura.TypAgregacjiMiary _typAgregacji, string _nazwa, string _opisUzytkownika,
                bool _kalkulowana, bool _narastajaca, string _formulaWyliczeniowa, bool _nowoDodana)
            {
                model = _model;
                typWartosci = _typWartosci;
                typAgregacji = _typAgregacji;
                nazwa = _nazwa;
                nazwaSQL = Model.KonwertujNaNazweSQL(_nazwa);
                opisUzytkownika = _opisUzytkownika;
                kalkulowana = _kalkulowana;
                narastajaca = _narastajaca;
                formulaWyliczeniowa = _formulaWyliczeniowa;
                nowoDodana = _nowoDodana;
                zmienionaNazwa = false;
                poprzedniaNazwaSQL = nazwaSQL;
            }

            /// <summary>
            /// Creates a plain measure: not calculated, not cumulative, with no formula, and marked
            /// as newly added.
            /// </summary>
            public Measure(Model _model, Struktura.TypWartosci _typWartosci, Struktura.TypAgregacjiMiary _typAgregacji, string _nazwa, string _opisUzytkownika)
                : this(_model, _typWartosci, _typAgregacji, _nazwa, _opisUzytkownika,
                false, false, null, true)
            { }

        #endregion

        public void Aktualizuj(Measure miara)
        {
            // The comparison must come before nazwaSQL is overwritten. The flag is only ever
            // raised here, never cleared, so an earlier rename stays flagged even if a later
            // update restores the old name. The fields model and nowoDodana are not copied.
            if (nazwaSQL != miara.nazwaSQL && model.Opublikowany) zmienionaNazwa = true;
            nazwa = miara.Nazwa;
            nazwaSQL = miara.NazwaSQL;
            opisUzytkownika = miara.OpisUzytkownika;
            typWartosci = miara.TypWartosci;
            typAgregacji = miara.TypAgregacji;
            kalkulowana = miara.Kalkulowana;
            narastajaca = miara.Narastajaca;
            formulaWyliczeniowa = miara.FormulaWyliczeniowa;
        }

        /// <summary>
        /// Rename state (zmienionaNazwa, poprzedniaNazwaSQL) is not written. nazwaSQL is written,
        /// but Deserialize ignores it and recomputes it from nazwa.
        /// </summary>
        public void Serialize(XmlSerializer doc, XmlNode node)
        {
            doc.CreateNode(node, "nazwa", nazwa);
            doc.CreateNode(node, "nazwaSQL", nazwaSQL);
            doc.CreateNode(node, "opisUzytkownika", opisUzytkownika);
            doc.CreateNode(node, "typWartosci", typWartosci);
            doc.CreateNode(node, "typAgregacji", typAgregacji);
            doc.CreateNode(node, "kalkulowana", kalkulowana);
            doc.CreateNode(node, "narastajaca", narastajaca);
            doc.CreateNode(node, "formulaWyliczeniowa", formulaWyliczeniowa);
            doc.CreateNode(node, "nowoDodana", nowoDodana);            
        }

        public static Measure Deserialize(object parentObject, XmlSerializer doc, XmlNode node)
        {
            return new Measure((Model)parentObject,
                (Struktura.TypWartosci)Enum.Parse(typeof(Struktura.TypWartosci), doc.GetAsString(node, "typWartosci")),
                (Struktura.TypAgregacjiMiary)Enum.Parse(typeof(Struktura.TypAgregacjiMiary), doc.GetAsString(node, "typAgregacji", Struktura.TypAgregacjiMiary.Sum.ToString())),
                doc.GetAsString(node, "nazwa"), 
                doc.GetAsString(node, "opisUzytkownika"), 
                doc.GetAsBool(node, "kalkulowana"),
                doc.GetAsBool(node, "narastajaca"),
                doc.GetAsString(node, "formulaWyliczeniowa"),
                doc.GetAsBool(node, "nowoDodana")
            );
        }

        #region ICloneable Members

        public object Clone()
        {
            // Because the clone goes through the full constructor, nazwaSQL is recomputed from
            // nazwa and the rename state is reset. A clone therefore does not carry zmienionaNazwa
            // or poprzedniaNazwaSQL.
            return new Measure(model, typWartosci, typAgregacji, nazwa, opisUzytkownika, kalkulowana, narastajaca, formulaWyliczeniowa, nowoDodana);
        }

        #endregion

        public string PublikujKostkeOLAP_ObjectDefinition_Database_Cubes_Cube_MeasureGroups_MeasureGroup_Measures_Measure()
        {
            // Calculated measures contribute no element to the measure group.
            if(kalkulowana) return "";

            // Permissions are checked only when the model has permission control and its cube
            // server is a local cube. The permission map is indexed by the SQL name.
            if (model.PosiadaKontroleUprawnien && model.KostkaOLAP.SerwerKostek is MireMex.Model.Serwery.SerwerKostekLocalCube)
                if (!model.UPRAWNIENIA.UprawnieniaMiar[nazwaSQL].Odczyt) 
                    return "";
 
            // {0} is the SQL name, used both in the ID with the suffix _Wartosc and as the
            // ColumnID. {1} is the DataType fragment, {2} the display name and {3} the aggregation
            // enum's name. For example, the SQL name Obrot gives the ID Obrot_Wartosc bound to
            // column Obrot.
            return string.Format(@"
              <Measure>
                <ID>{0}_Wartosc</ID>
                <Name>{2}</Name>
                <AggregateFunction>{3}</AggregateFunction>
                <Source>
                  {1}
                  <Source xsi:type='ColumnBinding'>
                    <TableID>tbl__dane</TableID>
                    <ColumnID>{0}</ColumnID>                    
                  </Source>
                  <NullProcessing>Preserve</NullProcessing>
                </Source>
              </Measure>", NazwaSQL, PublikujKostkeOLAP_TypWartosci(), Nazwa, TypAgregacji.ToString());
        }

        public string PublikujKostkeOLAP_TypWartosci()
        {
            // Mirrors the guard above, so a direct call for a calculated measure also yields
            // nothing.
            if (kalkulowana) return "";

            switch (typWartosci)
            {
                case Struktura.TypWartosci.twLiczba:
                    return "<DataType>Integer</DataType>";
                case Struktura.TypWartosci.twLiczbaZmiennoprzecinkowa:
                // Floating-point and money values share the Double data type.
                case Struktura.TypWartosci.twMoneta:
                    return "<DataType>Double</DataType>";
                case Struktura.TypWartosci.twTekst:
                    // Text values map to WChar with a fixed size of 128. Unlisted value types fall
                    // to default and emit no DataType element.
                    return "<DataType>WChar</DataType><DataSize>128</DataSize>";
                default:
                    return "";
            }            
        }

        public override string ToString()
        {
            // Returns the display name, not the SQL name.
            return nazwa;
        }       
    }
}
