/*
 * Holds one cached query: its type, text, source, result and calculation time, plus a flag showing
 * whether the result is still pending. The three-argument constructor creates a pending
 * placeholder. The other constructors, and any assignment to Wartosc, mark the entry as
 * calculated. Serialize writes every field out.
 */
using System;
using Lib.Serializer;
using System.Xml;
using MireMex.Managers;
using MireMex.Model;
using MireMex.Model.Zrodla;

namespace MireMex.Ixdavel.Bufor
{
    /// <summary>
    /// Klasa opisuje wpis w buforze
    /// </summary>
    public class PozycjaBufora : IXmlSerializable
    {

        #region TypZapytania

        /// <summary>
        /// Określa typ zapytania
        /// </summary>
        public enum TypZapytania
        {
            /// <summary>
            /// Zapytanie zwykłe SQL
            /// </summary>
            SQL = 0,
            SQL_IMMEDIATE_NONQUERY = 1,
            SQL_IMMEDIATE_SCALAR = 2,
            OLAP = 3
        }

        #endregion

        private TypZapytania _typ;
        /// <summary>
        /// Typ zapytania
        /// </summary>
        public TypZapytania Typ
        {
            get { return _typ; }
            set { _typ = value; }
        }

        /// <summary>
        /// True while the entry waits for a result; Bufor.PobierzNieprzeliczone collects the
        /// entries that have it set.
        /// </summary>
        private bool _wartoscNieprzeliczona;
        public bool WartoscNieprzeliczona
        {
            get { return _wartoscNieprzeliczona; }
            set { _wartoscNieprzeliczona = value; }
        }

        private readonly string _zapytanie;
        /// <summary>
        /// Treść zapytania
        /// </summary>
        public string Zapytanie
        {
            get { return _zapytanie; }
        }

        private readonly IZrodlo _zrodlo;
        /// <summary>
        /// Źródło
        /// </summary>
        public IZrodlo Zrodlo
        {
            get { return _zrodlo; }
        }

        private object _wartosc;
        /// <summary>
        /// Wartość zwrócona przez zapytanie
        /// </summary>
        public object Wartosc
        {
            get { return _wartosc; }
            set
            {
                // Assigning any value, null included, marks the entry as calculated.
                _wartosc = value;
                _wartoscNieprzeliczona = false;
            }
        }

        private TimeSpan _czasPrzeliczania;
        /// <summary>
        /// Czas, z jakim przeliczyło się zapytanie
        /// </summary>
        public TimeSpan CzasPrzeliczania
        {
            get { return _czasPrzeliczania; }
            set { _czasPrzeliczania = value; }
        }
        /// <summary>
        /// Czas, z jakim przeliczyło się zapytanie w wygodnej postaci Text
        /// </summary>
        public string CzasPrzeliczaniaString
        {
            // Joins the Seconds and Milliseconds components of the TimeSpan without padding: 2.345
            // s gives "2:345" and 2.05 s gives "2:50".
            get { return _czasPrzeliczania.Seconds.ToString() + ":" + _czasPrzeliczania.Milliseconds.ToString(); }
        }

        /// <summary>
        /// Creates an entry that already has a result, so the pending flag starts false.
        /// </summary>
        public PozycjaBufora(TypZapytania typ, string zapytanie, IZrodlo zrodlo, object wartosc, TimeSpan czasPrzeliczania)
        {
            _typ = typ;
            _zapytanie = zapytanie;
            _zrodlo = zrodlo;
            _wartosc = wartosc;
            _wartoscNieprzeliczona = false;
            _czasPrzeliczania = czasPrzeliczania;
        }

        public PozycjaBufora(TypZapytania typ, string zapytanie, IZrodlo zrodlo, object wartosc)
            : this(typ, zapytanie, zrodlo, wartosc, new TimeSpan(0))
        {
        }

        /// <summary>
        /// Creates a placeholder with no value; the flag is set here, after the chained constructor
        /// has cleared it.
        /// </summary>
        public PozycjaBufora(TypZapytania typ, string zapytanie, IZrodlo zrodlo)
            : this(typ, zapytanie, zrodlo, null, new TimeSpan(0))
        {
            _wartoscNieprzeliczona = true;
        }

        #region Serializacja

        /// <summary>
        /// Writes each field as a child of the given node, passing the source and the raw value to
        /// the serializer unchanged.
        /// </summary>
        public void Serialize(XmlSerializer doc, XmlNode node)
        {
            doc.CreateNode(node, "typ", _typ);
            doc.CreateNode(node, "wartoscNieprzeliczona", _wartoscNieprzeliczona);
            doc.CreateNode(node, "zapytanie", _zapytanie);
            doc.CreateNode(node, "zrodlo", _zrodlo);
            doc.CreateNode(node, "wartosc", _wartosc);
            doc.CreateNode(node, "czasPrzeliczania", _czasPrzeliczania);
        }

        #endregion
    }
}
