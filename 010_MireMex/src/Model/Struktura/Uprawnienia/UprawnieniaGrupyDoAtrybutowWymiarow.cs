/*
 * Keeps, per user group, which dimension attributes and which of their value ids the group may
 * access, and moves that state between DataTable rows, a TreeModel of attribute and value nodes,
 * and yes/no queries. One shared instance holds two maps keyed by group name: value ids per
 * attribute SQL name, and an attribute-level flag per attribute SQL name. The id int.MinValue
 * marks the attribute-level flag, so the add and query methods send it to the second map.
 * PrzeniesDostepnoscZDrzewaDoCache writes tree edits into the maps, and
 * PrzeniesDostepnoscZCacheDoDrzewa reads them back onto a tree; both walk the same attribute/value
 * nesting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Aga.Controls.Tree;

namespace MireMex.Model.Struktura.Uprawnienia
{
    class UprawnieniaGrupyDoAtrybutowWymiarow
    {
        private static UprawnieniaGrupyDoAtrybutowWymiarow instance = null;//Tworzenie singletona

        private Hashtable listaUprawnien;//klucz - nazwaGrupy, zawartosc (wartosc) - Hashtable: nazwa SQL atrybutu -> lista identyfikatorow uprawnionych wartosci

        //Hashtable dla atrybutow jest tablica postaci <List<int>> ze wzgledu na wziecie pod uwage hierarchii na poziomie SQL
        private Dictionary<string, Dictionary<string, bool>> listaUprawnienAtrybutow;

        /// <summary>
        /// Created on first read and then returned to every caller, so all code sees one set of
        /// maps, and clearing or renaming through it affects every user of the class.
        /// </summary>
        public static UprawnieniaGrupyDoAtrybutowWymiarow Instance//Tworzenie singletona
        {
            get
            {
                if (instance == null)
                    instance = new UprawnieniaGrupyDoAtrybutowWymiarow();
                return instance;
            }
        }

        
        private UprawnieniaGrupyDoAtrybutowWymiarow()
        {
            this.listaUprawnien = new Hashtable();
            this.listaUprawnienAtrybutow = new Dictionary<string, Dictionary<string, bool>>();
        }

        /// <summary>
        /// Expects columns grupa, atrybut and id, and passes each row to DodajUprawnienie. A row
        /// whose id converts to int.MinValue records an attribute-level right; any other row
        /// records a value id. A null table adds nothing.
        /// </summary>
        public void DodajUprawnienia(DataTable dt)
        {
            if (dt != null)
            {
                foreach (DataRow row in dt.Rows)
                    DodajUprawnienie(Lib.Conv.ToString(row["grupa"]), Lib.Conv.ToString(row["atrybut"]), Lib.Conv.ToInt32(row["id"]));
                    
            }
        }

        public void DodajUprawnienie(string nazwaGrupy, string nazwaSQLAtrybutuWymiaru, int idWartosciAtrybutuWymiaru)
        {
            // int.MinValue marks the right to the attribute itself rather than to one of its
            // values. An entry that is already present is left as it is, so a false written
            // earlier by PrzeniesDostepnoscZAtrybutu is not turned to true here.
            if (idWartosciAtrybutuWymiaru == int.MinValue)
            {
                if (!this.listaUprawnienAtrybutow.ContainsKey(nazwaGrupy))
                    this.listaUprawnienAtrybutow.Add(nazwaGrupy, new Dictionary<string, bool>());

                if (!this.listaUprawnienAtrybutow[nazwaGrupy].ContainsKey(nazwaSQLAtrybutuWymiaru))
                    this.listaUprawnienAtrybutow[nazwaGrupy].Add(nazwaSQLAtrybutuWymiaru, true);

            }
            else
            {
               // Group and attribute entries are created on demand. An id already in the list is
               // not added again, so loading the same rows twice leaves, for example, [3, 7]
               // unchanged.
               if (!this.listaUprawnien.ContainsKey(nazwaGrupy))
                    this.listaUprawnien.Add(nazwaGrupy, new Hashtable());

                Hashtable listaUprawnienGrupy = (Hashtable)this.listaUprawnien[nazwaGrupy];
                    
                if (!listaUprawnienGrupy.ContainsKey(nazwaSQLAtrybutuWymiaru))
                    listaUprawnienGrupy.Add(nazwaSQLAtrybutuWymiaru, new List<int>());

                List<int> list = (List<int>)listaUprawnienGrupy[nazwaSQLAtrybutuWymiaru];

                    if (!list.Contains(idWartosciAtrybutuWymiaru))
                        list.Add(idWartosciAtrybutuWymiaru);

            }
        }

        public void DodajUprawnienie(string nazwaGrupy, string nazwaSQLAtrybutuWymiaru)
        {
            DodajUprawnienie(nazwaGrupy, nazwaSQLAtrybutuWymiaru, int.MinValue);
        }

        /// <summary>
        /// Returns a new list, so changing it does not touch the cache. Example: ids 3 and 7 plus
        /// the attribute right give [3, 7, int.MinValue]. The marker is added whether or not the
        /// group has an entry in listaUprawnien.
        /// </summary>
        public List<int> PobierzUprawnienia(string nazwaGrupy, string nazwaSQLAtrybutuWymiaru)
        {
            List<int> returnValue = new List<int>();

            if (this.listaUprawnien.ContainsKey(nazwaGrupy))
            {
                Hashtable listaUprawnienGrupy = (Hashtable)this.listaUprawnien[nazwaGrupy];
                if (listaUprawnienGrupy.ContainsKey(nazwaSQLAtrybutuWymiaru))
                    returnValue.AddRange((List<int>)listaUprawnienGrupy[nazwaSQLAtrybutuWymiaru]);
            }
            if (this.listaUprawnienAtrybutow.ContainsKey(nazwaGrupy) && this.listaUprawnienAtrybutow[nazwaGrupy].ContainsKey(nazwaSQLAtrybutuWymiaru) && this.listaUprawnienAtrybutow[nazwaGrupy][nazwaSQLAtrybutuWymiaru])
                returnValue.Add(int.MinValue);

           return returnValue;
        }

        /// <summary>
        /// Answers from the map that matches the id: int.MinValue reads the stored attribute flag,
        /// and any other id is looked up in the attribute's value list. A missing group or
        /// attribute gives false in both branches rather than an exception.
        /// </summary>
        public bool PobierzUprawnienie(string nazwaGrupy, string nazwaSQLAtrybutuWymiaru, int idWartosciAtrybutuWymiaru)
        {
            if (idWartosciAtrybutuWymiaru == int.MinValue)
            {
                if (!this.listaUprawnienAtrybutow.ContainsKey(nazwaGrupy))
                    return false;
                else if (!this.listaUprawnienAtrybutow[nazwaGrupy].ContainsKey(nazwaSQLAtrybutuWymiaru))
                    return false;
                else
                    return this.listaUprawnienAtrybutow[nazwaGrupy][nazwaSQLAtrybutuWymiaru];



            }
            else
            {
            if (!this.listaUprawnien.ContainsKey(nazwaGrupy))
                return false;
            else
            {

                Hashtable listaUprawnienGrupy = (Hashtable)this.listaUprawnien[nazwaGrupy];

                if (!listaUprawnienGrupy.ContainsKey(nazwaSQLAtrybutuWymiaru))
                    return false;
                else
                {
                    List<int> list = (List<int>)listaUprawnienGrupy[nazwaSQLAtrybutuWymiaru];
                    return list.Contains(idWartosciAtrybutuWymiaru);
                }
            }
            }
        }

        public bool PobierzUprawnienie(string nazwaGrupy, string nazwaSQLAtrybutuWymiaru)
        {
            return PobierzUprawnienie(nazwaGrupy, nazwaSQLAtrybutuWymiaru, int.MinValue);
        }

        /// <summary>
        /// Empty entries for the group are created first, so the branch walkers can write into them
        /// even for a new group. Every top-level node is cast to AtrybutWymiaruNode, so the root of
        /// the tree must hold attribute nodes. The walk updates existing entries and never removes
        /// an attribute that is absent from the tree.
        /// </summary>
        public void PrzeniesDostepnoscZDrzewaDoCache(string nazwaGrupy, TreeModel WymiaryModel)
        {
            if (!this.listaUprawnien.ContainsKey(nazwaGrupy))
                this.listaUprawnien.Add(nazwaGrupy, new Hashtable());

            if (!this.listaUprawnienAtrybutow.ContainsKey(nazwaGrupy))
                this.listaUprawnienAtrybutow.Add(nazwaGrupy, new Dictionary<string, bool>());

            Hashtable listaUprawnienGrupy = (Hashtable)this.listaUprawnien[nazwaGrupy];
            Dictionary<string, bool> listaUprawnienAtrybutowGrupy = this.listaUprawnienAtrybutow[nazwaGrupy];

            foreach (Node n in WymiaryModel.Nodes)
            {
                PrzeniesDostepnoscZGalezi(listaUprawnienGrupy, listaUprawnienAtrybutowGrupy, (AtrybutWymiaruNode)n);
            }
        }

        /// <summary>
        /// Attribute nodes hold value nodes. A value node without children is a leaf, and its
        /// availability is recorded. A value node with children is only descended into: its
        /// children are attribute nodes, handled by this same recursion. The attribute's own flag
        /// is written before its values.
        /// </summary>
        private void PrzeniesDostepnoscZGalezi(Hashtable ht, Dictionary<string, bool> dc, AtrybutWymiaruNode awn)
        {
            PrzeniesDostepnoscZAtrybutu(ht, dc, awn);

            foreach (ObiektWymiaruNode obw in awn.Nodes)
            {
                if (obw.Nodes.Count == 0)
                    PrzeniesDostepnoscZWartosci(ht, dc, awn, obw);
                else
                {
                    foreach (AtrybutWymiaruNode awnSub in obw.Nodes)
                        PrzeniesDostepnoscZGalezi(ht, dc, awnSub);
                }
            }
        }

        private void PrzeniesDostepnoscZWartosci(Hashtable ht, Dictionary<string, bool> dc, AtrybutWymiaruNode awn, ObiektWymiaruNode obw)
        {
            // The list is created even when none of the values turns out to be available, which
            // leaves an empty list for the attribute.
            if (!ht.ContainsKey(awn.AtrybutWymiaru.NazwaSQL))
                ht.Add(awn.AtrybutWymiaru.NazwaSQL, new List<int>());

            List<int> list = (List<int>)ht[awn.AtrybutWymiaru.NazwaSQL];

            // Available values are added once and unavailable ones are removed, so the list
            // follows the visited leaves. For example, starting from [3, 7], an unavailable 7
            // gives [3], and an available 9 then gives [3, 9]. Ids that do not appear in the tree
            // stay in the list.
            if (obw.Dostepny)
            {
                if(!list.Contains(obw.WartoscAtrybutuWymiaru.Identyfikator))
                    list.Add(obw.WartoscAtrybutuWymiaru.Identyfikator);
            }
            else
                list.Remove(obw.WartoscAtrybutuWymiaru.Identyfikator);


        }

        private void PrzeniesDostepnoscZAtrybutu(Hashtable ht, Dictionary<string, bool> dc, AtrybutWymiaruNode awn)
        {
            // Unlike DodajUprawnienie, this overwrites an existing flag, so the tree's state wins,
            // including a false.
            if (!dc.ContainsKey(awn.AtrybutWymiaru.NazwaSQL))
                dc.Add(awn.AtrybutWymiaru.NazwaSQL, awn.Dostepny);
            else
                dc[awn.AtrybutWymiaru.NazwaSQL] = awn.Dostepny;
        }

        /// <summary>
        /// Also creates empty entries for a group not yet in the cache, so after this call the
        /// group exists in both maps. Top-level nodes are cast to AtrybutWymiaruNode, as in the
        /// opposite direction.
        /// </summary>
        public void PrzeniesDostepnoscZCacheDoDrzewa(string nazwaGrupy, TreeModel WymiaryModel)
        {
            if (!this.listaUprawnien.ContainsKey(nazwaGrupy))
                this.listaUprawnien.Add(nazwaGrupy, new Hashtable());

            if (!this.listaUprawnienAtrybutow.ContainsKey(nazwaGrupy))
                this.listaUprawnienAtrybutow.Add(nazwaGrupy, new Dictionary<string, bool>());

            Hashtable listaUprawnienGrupy = (Hashtable)this.listaUprawnien[nazwaGrupy];
            Dictionary<string, bool> listaUprawnienAtrybutowGrupy = this.listaUprawnienAtrybutow[nazwaGrupy];

            foreach (Node n in WymiaryModel.Nodes)
            {
                PrzeniesDostepnoscDoGalezi(listaUprawnienGrupy, listaUprawnienAtrybutowGrupy, (AtrybutWymiaruNode)n);
            }
        }

        private void PrzeniesDostepnoscDoGalezi(Hashtable ht, Dictionary<string, bool> dc, AtrybutWymiaruNode awn)
        {
            PrzeniesDostepnoscDoAtrybutu(ht, dc, awn);

            foreach (ObiektWymiaruNode obw in awn.Nodes)
            {
                if (obw.Nodes.Count == 0)
                    PrzeniesDostepnoscDoWartosci(ht, dc, awn, obw);
                else
                {
                    foreach (AtrybutWymiaruNode awnSub in obw.Nodes)
                        PrzeniesDostepnoscDoGalezi(ht, dc, awnSub);
                }
            }
        }

        private void PrzeniesDostepnoscDoWartosci(Hashtable ht, Dictionary<string, bool> dc, AtrybutWymiaruNode awn, ObiektWymiaruNode obw)
        {
            // Reset first, so a value with no cached list, or one missing from its list, ends up
            // unavailable instead of keeping what the tree showed before.
            obw.Dostepny = false;
            if (ht.ContainsKey(awn.AtrybutWymiaru.NazwaSQL))
            {
                List<int> list = (List<int>)ht[awn.AtrybutWymiaru.NazwaSQL];
                obw.Dostepny = list.Contains(obw.WartoscAtrybutuWymiaru.Identyfikator);                
            }
        }

        private void PrzeniesDostepnoscDoAtrybutu(Hashtable ht, Dictionary<string, bool> dc, AtrybutWymiaruNode awn)
        {
            // The same reset applies here: an attribute with no stored flag is shown as
            // unavailable.
            awn.Dostepny = false;
            if (dc.ContainsKey(awn.AtrybutWymiaru.NazwaSQL))
                awn.Dostepny = dc[awn.AtrybutWymiaru.NazwaSQL];
        }
        


        /// <summary>
        /// Empties both maps for every group. Because the instance is shared, all later queries
        /// return false until rights are loaded again.
        /// </summary>
        public void WyczyscListeUprawnien()
        {
            this.listaUprawnien.Clear();
            this.listaUprawnienAtrybutow.Clear();
        }

        public void WyczyscListeUprawnien(string nazwaGrupy)
        {
            if (this.listaUprawnien.ContainsKey(nazwaGrupy))
                this.listaUprawnien.Remove(nazwaGrupy);
            if (this.listaUprawnienAtrybutow.ContainsKey(nazwaGrupy))
                this.listaUprawnienAtrybutow.Remove(nazwaGrupy);
        }

        /// <summary>
        /// The inner tables are moved by reference, not copied. Add runs before Remove, so if the
        /// new name is already a key, including when it equals the old name, Add throws
        /// ArgumentException. If that happens in the second map, the first map has already been
        /// renamed.
        /// </summary>
        public void ZmienNazweGrupy(string poprzedniaNazwaGrupy, string nowaNazwaGrupy)
        {
            if (this.listaUprawnien.ContainsKey(poprzedniaNazwaGrupy))
            {
                this.listaUprawnien.Add(nowaNazwaGrupy, this.listaUprawnien[poprzedniaNazwaGrupy]);
                this.listaUprawnien.Remove(poprzedniaNazwaGrupy);
            }
            if (this.listaUprawnienAtrybutow.ContainsKey(poprzedniaNazwaGrupy))
            {
                this.listaUprawnienAtrybutow.Add(nowaNazwaGrupy, this.listaUprawnienAtrybutow[poprzedniaNazwaGrupy]);
                this.listaUprawnienAtrybutow.Remove(poprzedniaNazwaGrupy);
            }
        }
    }
}
