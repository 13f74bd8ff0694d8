/*
 * Describes a filter on one hierarchy of a data source (IZrodlo): its name, the hierarchy's unique
 * name in wymiar, an optional uchwyt, szczegolowosc, a visualization style, the values chosen per
 * level, and a level count. Levels and child values are fetched on demand from BuforStruktury.
 * Child lookups are made only when the source is not a local cube or its local cube file exists.
 * The filter is stored as XML with the selected values kept by unique name, and Deserialize needs
 * the parent source to turn those names back into objects.
 */
using System;
using System.Collections.Generic;
using Lib.Serializer;
using System.Xml;

using MireMex.Model.Zrodla;

namespace MireMex.Model
{
    public class Filtr : IXmlSerializable
    {
        /// <summary>
        /// Holds the selected values one per level; PobierzPrzesunietaWartosc treats index n as
        /// level n + 1.
        /// </summary>
        private List<BuforStruktury.Obiekty.Obiekt> wybraneWartosci = new List<MireMex.BuforStruktury.Obiekty.Obiekt>();
        public List<BuforStruktury.Obiekty.Poziom> poziomy = new List<MireMex.BuforStruktury.Obiekty.Poziom>();
        
        private string _nazwa;
        /// <summary>
        /// Kept only in memory; neither Serialize nor Deserialize touches it.
        /// </summary>
        private string staraNazwa;
        private string wymiar;
        private string uchwyt;
        private string szczegolowosc;
        private IZrodlo zrodlo;
        private SposobWizualizacji sposobWizualizacji;
        /// <summary>
        /// Limits how many levels Poziomy returns; see there for the exact count.
        /// </summary>
        private int liczbaPoziomow;

        public string Nazwa
        {
            get
            { 
                return _nazwa; 
            }

            set
            {
                _nazwa = value;
            }
        }

        public string StaraNazwa
        {
            get
            {
                return staraNazwa;
            }
            set
            {
                staraNazwa = value;
            }
        }

        public string Wymiar
        {
            get
            {
                return wymiar;
            }
            set
            {
                wymiar = value;
            }
        }

        public string Uchwyt
        {
            get
            {
                return uchwyt;
            }
            set
            {
                uchwyt = value;
            }
        }

        public string Szczegolowosc
        {
            get
            {
                return szczegolowosc;
            }
            set
            {
                szczegolowosc = value;
            }
        }

        public IZrodlo Zrodlo
        {
            get
            {
                return zrodlo;
            }
            set
            {
                zrodlo = value;
            }
        }

        public SposobWizualizacji SposobWizualizacji
        {
            get
            {
                return sposobWizualizacji;
            }
            set
            {
                sposobWizualizacji = value;
            }
        }

        public List<BuforStruktury.Obiekty.Obiekt> WybraneWartosci
        {
            get
            {
                return wybraneWartosci;
            }
            set
            {
                wybraneWartosci = value;
            }
        }


        public int LiczbaPoziomow
        {
            get
            {
                return liczbaPoziomow;
            }
            set
            {
                liczbaPoziomow = value;
            }
        }

        /// <summary>
        /// Rebuilt on every read. It searches all dimensions of the source for a hierarchy whose
        /// unique name equals the wymiar field, and if several match the last one wins. The loop
        /// variable shadows that field, which is why this.wymiar is used. No dimensions or no match
        /// gives an empty list.
        /// </summary>
        public List<BuforStruktury.Obiekty.Poziom> Poziomy
        {
            get
            {
                List<BuforStruktury.Obiekty.Poziom> result = new List<MireMex.BuforStruktury.Obiekty.Poziom>();
                List<BuforStruktury.Obiekty.Wymiar> listaWymiarow = BuforStruktury.BuforStruktury.PobierzWymiary(zrodlo);

                BuforStruktury.Obiekty.Hierarchia hiearchiaWymiaru = null;

                if (listaWymiarow != null)
                {
                    foreach (BuforStruktury.Obiekty.Wymiar wymiar in listaWymiarow)
                    {
                        foreach (BuforStruktury.Obiekty.Hierarchia hierarchia in wymiar.Hierarchie)
                            if (hierarchia.NazwaUnikalna == this.wymiar)
                                hiearchiaWymiaru = hierarchia;
                    }

                }

                if (!String.IsNullOrEmpty(uchwyt))
                    BuforStruktury.BuforStruktury.PrzetlumaczNaObiekt(zrodlo, wymiar, uchwyt);

                // The count is checked after each add, so liczbaPoziomow + 1 levels come back when
                // the hierarchy has enough: with liczbaPoziomow 2, levels 1, 2 and 3 are returned,
                // and with 0 only the first.
                int licznik = 0;
                if (hiearchiaWymiaru != null)
                    foreach (MireMex.BuforStruktury.Obiekty.Poziom poziom in hiearchiaWymiaru.Poziomy)
                    {
                        result.Add(poziom);

                        licznik++;

                        if (licznik > liczbaPoziomow)
                        {
                            break;
                        }
                    }

                return result;
            }
        }

        public Filtr(string nazwa, IZrodlo zrodlo, string wymiar, string szczegolowosc, string uchwyt, SposobWizualizacji sposobWizualizacji, List<BuforStruktury.Obiekty.Obiekt> wybraneWartosci, int liczbaPoziomow)
        {
            this._nazwa = nazwa;
            this.zrodlo = zrodlo;
            this.wymiar = wymiar;
            this.szczegolowosc = szczegolowosc;
            this.uchwyt = uchwyt;
            this.sposobWizualizacji = sposobWizualizacji;
            this.wybraneWartosci = wybraneWartosci;
            this.liczbaPoziomow = liczbaPoziomow;
        }

        /// <summary>
        /// Jeżeli rodzic nie jest podany i uchwyt jest podany to rodzicem staje się uchwyt i należy zastosować filtr w szczegółowości
        /// </summary>
        public List<BuforStruktury.Obiekty.Obiekt> PobierzWszystkieWartosci(string rodzic)
        {
            bool czySzczegolowosc = false;
            if (String.IsNullOrEmpty(rodzic) && !String.IsNullOrEmpty(uchwyt))
            {
                rodzic = uchwyt;
                czySzczegolowosc = true;
            }

            // When the source is a local cube whose file is missing, an empty list comes back
            // without querying the buffer.
            if (CheckIfLocalCubeExists(zrodlo))
                return BuforStruktury.BuforStruktury.PobierzObiektyDzieci(zrodlo, wymiar, rodzic, czySzczegolowosc);
            else
                return new List<MireMex.BuforStruktury.Obiekty.Obiekt>();
        }

        /// <summary>
        /// Ładuje do bufora struktury dzieci podanej wartości (rodzica) wymiaru filtra.
        /// </summary>
        public void ZaladujWartosciParent(string rodzic)
        {
            // Does nothing when the source is a local cube whose file is missing.
            if (CheckIfLocalCubeExists(zrodlo))
                BuforStruktury.BuforStruktury.ZaladujDzieci2(zrodlo, wymiar, rodzic);
        }

        /// <summary>
        /// Rebuilds Poziomy on each call and matches names through Poziom.SprawdzNazwe.
        /// </summary>
        public bool ZawieraPoziom(string nazwa)
        {
            foreach (BuforStruktury.Obiekty.Poziom poziom in Poziomy)
                if (poziom.SprawdzNazwe(nazwa)) return true;
            return false;
        }

        

        /// <summary>
        /// Returns the 1-based position of the first level whose name matches, for example 2 for
        /// the second level, or -1 when no level matches.
        /// </summary>
        public int NumerPoziomu(string nazwa)
        {
            int licznik = 0;
            foreach (BuforStruktury.Obiekty.Poziom poziom in Poziomy)
            {
                licznik++;
                if (poziom.SprawdzNazwe(nazwa)) return licznik;
            }
            return -1;
        }

 

        /// <summary>
        /// Takes the selected value for a 1-based level and moves przesuniecie steps along its
        /// neighbours in the hierarchy, going backwards for negative values. Returns null for a
        /// level below 1 or beyond the selected values, and also when the list ends before all
        /// steps are taken. For level 2 and przesuniecie -1 it returns the node before
        /// wybraneWartosci[1], or null if that value has no previous node.
        /// </summary>
        public BuforStruktury.Obiekty.Obiekt PobierzPrzesunietaWartosc(int poziom, int przesuniecie)
        {
            poziom--;
            if (poziom < 0) return null;
            if (wybraneWartosci.Count <= 0) return null;
            if (wybraneWartosci.Count <= poziom) return null;

            BuforStruktury.Obiekty.Obiekt bazowaWartosc = wybraneWartosci[poziom];
            if (przesuniecie == 0) return bazowaWartosc;

            // The node is looked up by the value's unique name in the value's own hierarchy.
            Common.INode<BuforStruktury.Obiekty.Obiekt> node = bazowaWartosc.Hierarchia.ZnajdzWezel(bazowaWartosc.NazwaUnikalna);

            if (przesuniecie < 0)
            {
                for (; przesuniecie != 0 && node.HasPrevious; node = node.Previous)
                    przesuniecie++;
            }
            else
            {
                for (; przesuniecie != 0 && node.HasNext; node = node.Next)
                    przesuniecie--;

            }

            if (przesuniecie == 0) return node.Data;
            else return null;


        }

        #region IXmlSerializable Members

        /// <summary>
        /// Zrodlo, staraNazwa and poziomy are not written, because the source comes from the parent
        /// object on deserialization. Selected values are stored by NazwaUnikalna with null entries
        /// skipped, and the wybraneWartosci node is written even when it is empty.
        /// </summary>
        void IXmlSerializable.Serialize(XmlSerializer doc, XmlNode node)
        {
            doc.CreateNode(node, "nazwa", _nazwa);
            doc.CreateNode(node, "wymiar", wymiar);
            doc.CreateNode(node, "szczegolowosc", szczegolowosc);
            doc.CreateNode(node, "uchwyt", uchwyt);
            doc.CreateNode(node, "sposobWizualizacji", sposobWizualizacji);
            doc.CreateNode(node, "liczbaPoziomow", liczbaPoziomow);

            XmlNode wartosciNode = doc.CreateNode(node, "wybraneWartosci");

            if (wybraneWartosci != null)
                foreach (BuforStruktury.Obiekty.Obiekt wartosc in wybraneWartosci)
                    if (wartosc != null)
                        doc.CreateNode(wartosciNode, "wartosc", wartosc.NazwaUnikalna);

        }

        /// <summary>
        /// Returns null unless the parent is a ZrodloKostek or ZrodloModel and both doc and node
        /// are given; the parent then becomes the filter's source.
        /// </summary>
        static public Filtr Deserialize(object parentObject, XmlSerializer doc, XmlNode node)
        {
            if (parentObject == null || (!(parentObject is ZrodloKostek) && !(parentObject is ZrodloModel))) return null;
            if (doc == null || node == null) return null;

            XmlNode wartosciNode = doc.GetChild(node, "wybraneWartosci");
            List<BuforStruktury.Obiekty.Obiekt> wybraneWartosci = new List<MireMex.BuforStruktury.Obiekty.Obiekt>();


            string wymiar = doc.GetAsString(node, "wymiar");

            if (wartosciNode != null)
            {
                // Values are resolved only when the local cube check passes; otherwise the filter
                // starts with no selected values.
                if (CheckIfLocalCubeExists(parentObject))
                    foreach (XmlNode wartoscNode in wartosciNode.ChildNodes)
                        if (wartoscNode.Name == "wartosc")
                        {
                            // Children of the stored value are loaded into the buffer first, and
                            // then the name is translated into an object.
                            BuforStruktury.BuforStruktury.ZaladujDzieci2(((IZrodlo)parentObject), wymiar, wartoscNode.InnerText);

                            BuforStruktury.Obiekty.Obiekt wartosc =
                                BuforStruktury.BuforStruktury.PrzetlumaczNaObiekt(((IZrodlo)parentObject), wymiar, wartoscNode.InnerText);


                            // The first value that cannot be resolved ends reading; the values
                            // before it are kept and the later ones are dropped.
                            if (wartosc == null) break;

                            wybraneWartosci.Add(wartosc);
                        }

            }

            // Both spellings of each style are accepted, and any other text leaves Plaski.
            SposobWizualizacji sposobWizualizacji = SposobWizualizacji.Plaski;
            switch (doc.GetAsString(node, "sposobWizualizacji"))
            {
                case "Plaska":
                case "Plaski":
                    sposobWizualizacji = SposobWizualizacji.Plaski;
                    break;
                case "Hierarchiczna":
                case "Hierarchiczny":
                    sposobWizualizacji = SposobWizualizacji.Hierarchiczny;
                    break;
            }

            Filtr wynik =
            new Filtr(
                doc.GetAsString(node, "nazwa"),
                (IZrodlo)parentObject,
                wymiar,
                doc.GetAsString(node, "szczegolowosc"),
                doc.GetAsString(node, "uchwyt"),
                sposobWizualizacji,
                wybraneWartosci,
                doc.GetAsInt(node, "liczbaPoziomow")
            );


            return wynik;
        }

        /// <summary>
        /// Returns true for any source that is not backed by a local cube, including parents of
        /// other types. For a local cube source, whether direct or reached through the model's OLAP
        /// cube, it returns whether the cube file exists.
        /// </summary>
        private static bool CheckIfLocalCubeExists(object parentObject)
        {
            if (parentObject is ZrodloKostek)
            {
                ZrodloKostek zrodlo = (ZrodloKostek)parentObject;
                if (zrodlo.Serwer is Serwery.SerwerKostekLocalCube)
                {
                    Serwery.SerwerKostekLocalCube serwer = (Serwery.SerwerKostekLocalCube)zrodlo.Serwer;
                    return System.IO.File.Exists(serwer.Lokalizacja);
                }
            }
            else if (parentObject is ZrodloModel)
            {
                ZrodloModel zrodlo = (ZrodloModel)parentObject;
                if (zrodlo.KostkaOLAP != null && zrodlo.KostkaOLAP.SerwerKostek is Serwery.SerwerKostekLocalCube)
                {
                    Serwery.SerwerKostekLocalCube serwer = (Serwery.SerwerKostekLocalCube)zrodlo.KostkaOLAP.SerwerKostek;
                    return System.IO.File.Exists(serwer.Lokalizacja);
                }
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Shows the filter's name, which is null when no name was set.
        /// </summary>
        public override string ToString()
        {
            return _nazwa;
        }
    }
}
