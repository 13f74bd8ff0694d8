/*
 * A tree node that pairs a dimension attribute with a value and an address, linked upward to a
 * parent node and downward to its child nodes. The two links are separate fields: setting
 * AtrybutNadrzedny does not add the node to the parent's AtrybutyPodrzedne, so callers must set
 * both sides themselves.
 */
using System.Collections.Generic;
using ExcelConnector;

namespace MireMex.Model.GenerowanieRaportow
{
    class AtrybutWymiaruParametryzacja
    {
        AtrybutWymiaru atrybutWymiaru;
        /// <summary>
        /// Stays null for a root node, since the constructor never sets it.
        /// </summary>
        AtrybutWymiaruParametryzacja atrybutNadrzedny;
        List<AtrybutWymiaruParametryzacja> atrybutyPodrzedne;
        string wartosc;
        string adres;
     

        public AtrybutWymiaru AtrybutWymiaru
        {
            get { return atrybutWymiaru; }
            set { atrybutWymiaru = value; }
        }

        public AtrybutWymiaruParametryzacja AtrybutNadrzedny
        {
            get { return atrybutNadrzedny; }
            set { atrybutNadrzedny = value; }
        }

        public List<AtrybutWymiaruParametryzacja> AtrybutyPodrzedne
        {
            get { return atrybutyPodrzedne; }
            set { atrybutyPodrzedne = value; }
        }

        public string Wartosc
        {
            get { return wartosc; }
            set { wartosc = value; }
        }

        public string Adres
        {
            get { return adres; }
            set { adres = value; }
        }

        public AtrybutWymiaruParametryzacja(AtrybutWymiaru _atrybutWymiaru, string _wartosc, string _adres)
        {
            atrybutWymiaru = _atrybutWymiaru;
            wartosc = _wartosc;
            adres = _adres;
            // Children start as an empty list, so callers can add to it without a null check.
            atrybutyPodrzedne = new List<AtrybutWymiaruParametryzacja>();
        }
    }
}
