/*
 * Holds a form date with an on/off flag, writes both as XML attributes and reads them back, and
 * orders instances by date alone.
 */
using System;
using Lib.Serializer;
using System.Xml;
using Lib;

namespace MireMex.Managers
{
    /// <summary>
    /// Klasa reprezentująca datę formularza i jej włączenie
    /// </summary>
    public class DataFormularza : IXmlSerializable, IComparable
    {
        #region Zmienne
        private DateTime data;
        private bool wlaczona;
        #endregion

        #region Properties
        public DateTime Data
        {
            get { return data; }
            set { data = value; }
        }

        public bool Wlaczona
        {
            get { return wlaczona; }
            set { wlaczona = value; }
        }
        #endregion

        #region Konstruktor
        public DataFormularza()
        {
        }

        public DataFormularza(DateTime data, bool wlaczona)
        {
            this.data = data;
            this.wlaczona = wlaczona;
        }
        #endregion

        #region Implementacja IXmlSerializable
        public void Serialize(XmlSerializer doc, XmlNode node)
        {
            // Only the date part is written, so any time of day in data is lost on a round trip
            // through Deserialize.
            doc.CreateAttribute(node, "value", data.ToString("yyyy-MM-dd"));
            doc.CreateAttribute(node, "isEnabled", wlaczona ? "yes" : "no");
        }

        public static DataFormularza Deserialize(System.Xml.XmlNode node)
        {
            DataFormularza df = new DataFormularza();
            df.Data = Conv.ToDateTime(node.Attributes["value"].Value);
            // Any value other than exactly "yes", including other casing, reads back as disabled;
            // a missing attribute throws rather than defaulting.
            df.Wlaczona = "yes" == node.Attributes["isEnabled"].Value;

            return df;
        }
        #endregion
        #region Implementacja IComparable
        public int CompareTo(object obj)
        {
            // A null argument also fails this test and throws; the Wlaczona flag plays no part in
            // the ordering.
            if (!(obj is DataFormularza))
                throw new ArgumentException();

            return Data.CompareTo(((DataFormularza)obj).Data);
        }
        #endregion
    }
}
