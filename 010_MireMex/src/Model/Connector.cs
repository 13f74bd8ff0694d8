/*
 * Defines two plain data holders that tie a workbook cell, identified by its hash and
 * ExcelAddress, to model structure. Mapowanie links a cell to a ModelBiznesowyObiekt, a Measure
 * and a set of dimension attribute values, while MapowanieAtrybutuWymiaru links a cell to one
 * AtrybutWymiaru. Both expose every field through a plain get/set property with no checks. Their
 * shorter constructors all chain to the full one, filling the parts they do not take with null or,
 * for the attribute-value dictionary, a new empty dictionary.
 */
using System.Collections.Generic;
using ExcelConnector;
using Lib;
using Lib.Serializer;
using System.Windows.Forms;
using MireMex.Model.DaneSkoroszytu;
using MireMex.Model.Serwery;

namespace MireMex.Model
{
    /// <summary>
    /// Holds no behaviour of its own; any consumer can replace any part, including setting the
    /// dictionary to null through its setter.
    /// </summary>
    public class Mapowanie
    {
        #region Pola i właściwości
        string hashKomorki;
        /// <summary>
        /// Właściwość przechowuje hash zmapowanej komórki
        /// </summary>
        public string HashKomorki
        {
            get { return hashKomorki; }
            set { hashKomorki = value; }
        }

        ExcelAddress adresKomorki;
        /// <summary>
        /// Właściwość przechowująca informacje o adresie zmapowanej komórki w skoroszycie
        /// </summary>
        public ExcelAddress AdresKomorki
        {
            get { return adresKomorki; }
            set { adresKomorki = value; }
        }

        ModelBiznesowyObiekt modelBiznesowyObiekt;
        /// <summary>
        /// Właściwość przechowująca informacje o świecie zmiennych, do którego dane pochodzą
        /// </summary>
        public ModelBiznesowyObiekt ModelBiznesowyObiekt
        {
            get { return modelBiznesowyObiekt; }
            set { modelBiznesowyObiekt = value; }
        }

        Measure miara; 
        /// <summary>
        /// Właściwość przechowująca informacje o mierze, do której dane pochodzą
        /// </summary>
        public Measure Miara
        {
            get { return miara; }
            set { miara = value; }
        }

        /// <summary>
        /// Keyed by AtrybutWymiaru, so two values for the same attribute cannot coexist; a second
        /// Add with an equal key throws ArgumentException, while the indexer setter overwrites.
        /// </summary>
        Dictionary<AtrybutWymiaru, string> wartosciAtrybutowWymiarow;
        /// <summary>
        /// Właściwość przechowująca identyfikatory oraz nazwy atrybutów wymiarów z których pochodzą dane
        /// </summary>
        public Dictionary<AtrybutWymiaru, string> WartosciAtrybutowWymiarow
        {
            get { return wartosciAtrybutowWymiarow; }
            set { wartosciAtrybutowWymiarow = value; }
        }
        #endregion

        #region Konstruktory
        /// <summary>
        /// Stores the dictionary reference as given rather than a copy, so later changes through
        /// either reference are seen by both.
        /// </summary>
        public Mapowanie(string hashKomorki, ExcelAddress adresKomorki, ModelBiznesowyObiekt modelBiznesowyObiekt, Measure miara, Dictionary<AtrybutWymiaru, string> wartosciAtrybutowWymiarow)
        {
            this.ModelBiznesowyObiekt = modelBiznesowyObiekt;
            this.Miara = miara;
            this.HashKomorki = hashKomorki;
            this.AdresKomorki = adresKomorki;
            this.WartosciAtrybutowWymiarow = wartosciAtrybutowWymiarow;
        }

        /// <summary>
        /// Creates a cell-only mapping whose model and measure stay null until set, with an empty
        /// attribute dictionary ready for Add.
        /// </summary>
        public Mapowanie(string hashKomorki, ExcelConnector.ExcelAddress adresKomorki)
            : this(hashKomorki, adresKomorki, null, null, new Dictionary<AtrybutWymiaru, string>())
        {
        }

        /// <summary>
        /// Copies only the hash and address from the ZmapowanaKomorka; a null argument throws
        /// NullReferenceException.
        /// </summary>
        public Mapowanie(ZmapowanaKomorka zk)
            : this(zk.HashKomorki, zk.AdresKomorki, null, null, new Dictionary<AtrybutWymiaru, string>())
        {
        }

        public Mapowanie()
            : this(null, null, null, null, new Dictionary<AtrybutWymiaru, string>())
        {
        }
        #endregion
    }

    public class MapowanieAtrybutuWymiaru
    {
        #region Pola i właściwości
        string hashKomorki;
        /// <summary>
        /// Właściwość przechowująca hash mapowanej komórki
        /// </summary>
        public string HashKomorki
        {
            get { return hashKomorki; }
            set { hashKomorki = value; }
        }

        ExcelAddress adresKomorki;
        /// <summary>
        /// Właściwość przechowująca adres mapowanej komórki w skoroszycie
        /// </summary>
        public ExcelAddress AdresKomorki
        {
            get { return adresKomorki; }
            set { adresKomorki = value; }
        }

        AtrybutWymiaru atrybutWymiaru;
        /// <summary>
        /// Właściwość przechowująca informacje o atrybucie wymiaru, do którego zmapowana jest komórka
        /// </summary>
        public AtrybutWymiaru AtrybutWymiaru
        {
            get { return atrybutWymiaru; }
            set { atrybutWymiaru = value; }
        }
        #endregion

        #region Konstruktory
        public MapowanieAtrybutuWymiaru(string hashKomorki, ExcelAddress adresKomorki, AtrybutWymiaru atrybutWymiaru)
        {
            HashKomorki = hashKomorki;
            AdresKomorki = adresKomorki;
            this.AtrybutWymiaru = atrybutWymiaru;
        }

        /// <summary>
        /// Leaves the hash null, for a cell known only by its address.
        /// </summary>
        public MapowanieAtrybutuWymiaru(ExcelAddress adresKomorki, AtrybutWymiaru atrybutWymiaru)
            : this(null, adresKomorki, atrybutWymiaru)
        {
        }
        /// <summary>
        /// Takes the hash and address from the ZmapowanyAtrybutWymiaru but the attribute from the
        /// separate argument; a null zaw throws NullReferenceException.
        /// </summary>
        public MapowanieAtrybutuWymiaru(ZmapowanyAtrybutWymiaru zaw, AtrybutWymiaru atrybutWymiaru)
            : this(zaw.HashKomorki, zaw.AdresKomorki, atrybutWymiaru)
        {
        }
        public MapowanieAtrybutuWymiaru()
            : this(null, null, null)
        {
        }
        #endregion
    }
}
