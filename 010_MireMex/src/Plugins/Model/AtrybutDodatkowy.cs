/*
 * Describes an extra column cut from a substring of a source field, optionally mapped through an
 * alias table. The class reads and writes itself as XML attributes plus "Alias" child nodes, and
 * renders itself as a SQL CASE expression. Serialize and Deserialize use the same attribute names,
 * so a saved object can be read back. The alias table is written and read only while
 * UzyjTabeliAliasow is true. ToSql builds its output from the substring bounds, the alias table
 * and NazwaKolumnySql.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Lib.Serializer;
using System.Xml;

using MireMex.Model;

namespace MireMex.Plugins.Model
{
    public class AtrybutDodatkowy : IXmlSerializable
    {
        #region Definicje pól

        private string nazwa;
        private string pole;
        /// <summary>
        /// znakOd and znakDo are treated by ToSql as inclusive character positions passed to SQL
        /// SUBSTRING.
        /// </summary>
        int znakOd = 0;
        int znakDo = 100;
        bool uzyjTabeliAliasow;
        private string obszar;
        /// <summary>
        /// Sorted by key, so aliases are serialized and emitted as WHEN clauses in key order.
        /// </summary>
        SortedDictionary<string, string> tabelaAliasow = new SortedDictionary<string, string>();
        #endregion //Definicje pól
        #region Definicje właściwości

        public string Nazwa
        {
            get { return nazwa; }
            set { nazwa = value; }
        }

        public string Pole
        {
            get { return pole; }
            set { pole = value; }
        }

        public int ZnakOd
        {
            get { return znakOd; }
            set { znakOd = value; }
        }

        public int ZnakDo
        {
            get { return znakDo; }
            set { znakDo = value; }
        }

        public bool UzyjTabeliAliasow
        {
            get { return uzyjTabeliAliasow; }
            set { uzyjTabeliAliasow = value; }
        }

        public string Obszar
        {
            get { return obszar; }
            set { obszar = value; }
        }

        /// <summary>
        /// There is no setter. Callers fill the dictionary that already exists.
        /// </summary>
        public SortedDictionary<string, string> TabelaAliasow
        {
            get { return tabelaAliasow; }
        }
        #endregion //Definicje właściwości
        #region Konstruktory

        public AtrybutDodatkowy()
        {
        }

        public AtrybutDodatkowy(string obszar, string nazwa, string pole, int znakOd, int znakDo, bool uzyjTabeliAliasow)
        {
            this.obszar = obszar;
            this.nazwa = nazwa;
            this.pole = pole;
            this.znakOd = znakOd;
            this.znakDo = znakDo;
            this.uzyjTabeliAliasow = uzyjTabeliAliasow;
        }
        #endregion //Konstruktory
        #region Funkcje deserializujące

        public static AtrybutDodatkowy Deserialize(object parentObject, XmlSerializer doc, XmlNode node)
        {
            AtrybutDodatkowy atrybut = new AtrybutDodatkowy();

            if (node.Attributes["obszar"] != null) atrybut.obszar = node.Attributes["obszar"].Value;
            if (node.Attributes["nazwa"] != null) atrybut.nazwa = node.Attributes["nazwa"].Value;
            if (node.Attributes["pole"] != null) atrybut.pole = node.Attributes["pole"].Value;
            if (node.Attributes["znakOd"] != null) atrybut.znakOd = Lib.Conv.ToInt32(node.Attributes["znakOd"].Value,false,1);
            if (node.Attributes["znakDo"] != null) atrybut.znakDo = Lib.Conv.ToInt32(node.Attributes["znakDo"].Value,false,100);
            // The flag is true only when the text equals bool.TrueString, "True", exactly. The
            // comparison is case-sensitive, so "true" reads as false.
            if (node.Attributes["uzyjTabeliAliasow"] != null) atrybut.uzyjTabeliAliasow = Lib.Conv.ToString(node.Attributes["uzyjTabeliAliasow"].Value) == bool.TrueString;

            // Alias children are ignored when the flag is false. An Alias node missing either
            // attribute is skipped. For a duplicate key, the first value wins.
            if (atrybut.uzyjTabeliAliasow)
            {
                foreach (XmlNode aliasNode in node.ChildNodes)
                {
                    if (aliasNode.Name == "Alias")
                    {
                        if (aliasNode.Attributes["klucz"] != null && aliasNode.Attributes["wartosc"] != null)
                        {
                            string klucz = aliasNode.Attributes["klucz"].Value;
                            string wartosc = aliasNode.Attributes["wartosc"].Value;
                            if (!atrybut.tabelaAliasow.ContainsKey(klucz))
                                atrybut.tabelaAliasow.Add(klucz, wartosc);
                        }
                    }
                }
            }

            return atrybut;
        }
        #endregion //Funkcje deserializujące
        #region Funkcje serializujące

        public void Serialize(XmlSerializer doc, XmlNode node)
        {
            // obszar is omitted when null. Every other attribute is always written, even when its
            // value is null.
            if (this.obszar != null) doc.CreateAttribute(node, "obszar", this.obszar);
            doc.CreateAttribute(node, "nazwa", this.nazwa);
            doc.CreateAttribute(node, "pole", this.pole);
            doc.CreateAttribute(node, "znakOd", this.znakOd.ToString());
            doc.CreateAttribute(node, "znakDo", this.znakDo.ToString());
            doc.CreateAttribute(node, "uzyjTabeliAliasow", this.uzyjTabeliAliasow.ToString());
            // Aliases are saved only while the flag is set, so a filled table with the flag off is
            // lost on save and reload.
            if (uzyjTabeliAliasow)
            {
                foreach (string klucz in tabelaAliasow.Keys)
                {
                    XmlNode aliasNode = node.AppendChild(doc.CreateNode(node, "Alias"));
                    doc.CreateAttribute(aliasNode, "klucz", klucz);
                    doc.CreateAttribute(aliasNode, "wartosc", tabelaAliasow[klucz]);
                }
            }
        }
        #endregion //Funkcje serializujące

        public override string ToString()
        {
            return nazwa;
        }

        public string NazwaKolumnySql
        {
            get
            {
                // The "_ad_" prefix keeps these generated columns apart from other columns in the
                // same select list.
                return "_ad_" + MireMex.Model.Model.KonwertujNaNazweSQL(nazwa);
            }
        }
        public string ToSql()
        {
            // Inclusive length. For example, znakOd 3 and znakDo 5 give 5 - 3 + 1 = 3, which
            // renders as SUBSTRING(pole, 3, 3).
            int charsCount = znakDo - znakOd + 1;
            StringBuilder sb = new StringBuilder();
            // The leading comma makes this a fragment appended after earlier select-list columns.
            // "WHEN 0=1" never matches, so it only opens the CASE and lets each alias add a WHEN
            // clause the same way, even when there are none.
            sb.Append("\r\n, CASE WHEN 0=1 THEN NULL ");
            if (uzyjTabeliAliasow)
            {
                foreach (string klucz in tabelaAliasow.Keys)
                {
                    // Single quotes in keys and values are doubled to stay valid SQL literals.
                    // pole is inserted unescaped as a column expression.
                    sb.AppendFormat(" WHEN SUBSTRING({0}, {1}, {2}) = '{3}' THEN '{4}' ",
                        pole, znakOd, charsCount, klucz.Replace("'", "''"), tabelaAliasow[klucz].Replace("'", "''"));
                }
            }
            // When no alias matches, or aliases are off, the raw substring is the column value.
            sb.AppendFormat(" ELSE SUBSTRING({0}, {1}, {2}) ", pole, znakOd, charsCount);
            sb.AppendFormat(" END AS {0} \r\n", NazwaKolumnySql);

            return sb.ToString();
        }
    }
}
