/*
 * Holds, per user group, read and write rights to each measure, keyed by the measure's SQL name,
 * in one shared instance. Each pair of rights is a bool[2] indexed by the numeric values of Typ,
 * so the enum values double as array positions. Rights come in from DataTable rows or single calls
 * and go out as single flags or as the whole pair. They are also copied to and from the top-level
 * nodes of a measure TreeModel, and rename and clear work on whole groups.
 */
using System.Collections;
using System.Collections.Generic;
using Aga.Controls.Tree;
using System.Data;


namespace MireMex.Model.Struktura.Uprawnienia
{
    class UprawnieniaGrupyDoMiar
    {
        /// <summary>
        /// Odczyt = 0 and Zapis = 1 are the indices into each stored bool[2]; changing these values
        /// would misplace every stored pair.
        /// </summary>
        public enum Typ
        {
            Odczyt = 0,
            Zapis = 1
        }

        private static UprawnieniaGrupyDoMiar instance = null;//Tworzenie singletona

        private Hashtable listaUprawnien;//klucz - nazwaGrupy, zawartosc (wartosc) - dwuelementowa tablica z uprawnieniem do odczytu / zapisu

        /// <summary>
        /// Created on first read and then shared by all callers.
        /// </summary>
        public static UprawnieniaGrupyDoMiar Instance//Tworzenie singletona
        {
            get
            {
                if (instance == null)
                    instance = new UprawnieniaGrupyDoMiar();
                return instance;
            }
        }


        private UprawnieniaGrupyDoMiar()
        {
            this.listaUprawnien = new Hashtable();
        }

        /// <summary>
        /// Expects columns grupa, miara, odczyt and zapis. A null table adds nothing, and a later
        /// row for the same group and measure replaces both flags of the earlier one.
        /// </summary>
        public void DodajUprawnienia(DataTable dt)
        {
            if (dt != null)
            {
                foreach (DataRow row in dt.Rows) 
                    DodajUprawnienie(Lib.Conv.ToString(row["grupa"]), Lib.Conv.ToString(row["miara"]), Lib.Conv.ToBoolean(row["odczyt"]), Lib.Conv.ToBoolean(row["zapis"]));
            }
        }

        public void DodajUprawnienie(string nazwaGrupy, string nazwaSQLMiary, bool odczyt, bool zapis)
        {
            if (!this.listaUprawnien.ContainsKey(nazwaGrupy))
                this.listaUprawnien.Add(nazwaGrupy, new Hashtable());

            Hashtable listaUprawnienGrupy = (Hashtable)this.listaUprawnien[nazwaGrupy];
            if (!listaUprawnienGrupy.ContainsKey(nazwaSQLMiary))
                listaUprawnienGrupy.Add(nazwaSQLMiary, new bool[2] { odczyt, zapis });
            else
            {
                // The existing array is changed in place rather than replaced, so an array
                // returned earlier by PobierzUprawnienie(nazwaGrupy, nazwaSQLMiary) shows the new
                // values.
                bool[] dat = (bool[])listaUprawnienGrupy[nazwaSQLMiary];
                dat[(int)UprawnieniaGrupyDoMiar.Typ.Odczyt] = odczyt;
                dat[(int)UprawnieniaGrupyDoMiar.Typ.Zapis] = zapis;
            }
            
        }

        public void DodajUprawnienie(string nazwaGrupy, string nazwaSQLMiary, Typ typUprawnienia, bool wartosc)
        {
            if (!this.listaUprawnien.ContainsKey(nazwaGrupy))
                this.listaUprawnien.Add(nazwaGrupy, new Hashtable());

            Hashtable listaUprawnienGrupy = (Hashtable)this.listaUprawnien[nazwaGrupy];
            // A new bool[2] starts as { false, false }. Setting only Zapis to true therefore
            // yields { false, true }, so a measure created through this overload has the other
            // right denied.
            if (!listaUprawnienGrupy.ContainsKey(nazwaSQLMiary))
                listaUprawnienGrupy.Add(nazwaSQLMiary, new bool[2]);

            bool[] dat = (bool[])listaUprawnienGrupy[nazwaSQLMiary];
            // Any Typ value other than Odczyt lands on the Zapis index.
            dat[typUprawnienia == Typ.Odczyt ? (int)Typ.Odczyt : (int)Typ.Zapis] = wartosc;
        }

        /// <summary>
        /// A missing group or measure gives false.
        /// </summary>
        public bool PobierzUprawnienie(string nazwaGrupy, string nazwaSQLMiary, Typ typUprawnienia)
        {
            if (!this.listaUprawnien.ContainsKey(nazwaGrupy))
                return false;
            else
            {
                Hashtable listaUprawnienGrupy = (Hashtable)this.listaUprawnien[nazwaGrupy];
                if (!listaUprawnienGrupy.ContainsKey(nazwaSQLMiary))
                    return false;
                else
                {
                    bool[] dat = (bool[])listaUprawnienGrupy[nazwaSQLMiary];
                    return dat[typUprawnienia == Typ.Odczyt ? (int)Typ.Odczyt : (int)Typ.Zapis];
                }
            }
        }

        /// <summary>
        /// When the pair exists, the stored array itself is returned, so writing into it changes
        /// the cache. When it does not, a fresh { false, false } that is not kept anywhere is
        /// returned.
        /// </summary>
        public bool[] PobierzUprawnienie(string nazwaGrupy, string nazwaSQLMiary)
        {
            if (!this.listaUprawnien.ContainsKey(nazwaGrupy))
                return new bool[2];
            else
            {
                Hashtable listaUprawnienGrupy = (Hashtable)this.listaUprawnien[nazwaGrupy];
                if (!listaUprawnienGrupy.ContainsKey(nazwaSQLMiary))
                    return new bool[2];
                else
                    return (bool[])listaUprawnienGrupy[nazwaSQLMiary];
            }
        }


        /// <summary>
        /// Only the model's top-level nodes are read, each cast to MiaraNode by the foreach.
        /// Measures absent from the tree keep their cached rights, and existing arrays are updated
        /// in place.
        /// </summary>
        public void PrzeniesDostepnoscZDrzewaDoCache(string nazwaGrupy, TreeModel MiaryModel)
        {
            if (!this.listaUprawnien.ContainsKey(nazwaGrupy))
                this.listaUprawnien.Add(nazwaGrupy, new Hashtable());

            Hashtable listaUprawnienGrupy = (Hashtable)this.listaUprawnien[nazwaGrupy];            

            foreach (MiaraNode m in MiaryModel.Nodes)
            {
                if (!listaUprawnienGrupy.ContainsKey(m.Miara.NazwaSQL))
                    listaUprawnienGrupy.Add(m.Miara.NazwaSQL, new bool[2] { m.Odczyt, m.Zapis });
                else
                {
                    bool[] dat = (bool[])listaUprawnienGrupy[m.Miara.NazwaSQL];
                    dat[(int)UprawnieniaGrupyDoMiar.Typ.Odczyt] = m.Odczyt;
                    dat[(int)UprawnieniaGrupyDoMiar.Typ.Zapis] = m.Zapis;
                }
            }
        }

        /// <summary>
        /// Creates an empty entry for an unknown group. A measure with no cached pair is shown with
        /// both rights off rather than keeping the tree's earlier values.
        /// </summary>
        public void PrzeniesDostepnoscZCacheDoDrzewa(string nazwaGrupy, TreeModel MiaryModel)
        {
            if (!this.listaUprawnien.ContainsKey(nazwaGrupy))
                this.listaUprawnien.Add(nazwaGrupy, new Hashtable());

            Hashtable listaUprawnienGrupy = (Hashtable)this.listaUprawnien[nazwaGrupy];

            foreach (MiaraNode m in MiaryModel.Nodes)
            {
                if (!listaUprawnienGrupy.ContainsKey(m.Miara.NazwaSQL))
                {
                    m.Odczyt = false;
                    m.Zapis = false;
                }
                else
                {
                    m.Odczyt = ((bool[])listaUprawnienGrupy[m.Miara.NazwaSQL])[(int)UprawnieniaGrupyDoMiar.Typ.Odczyt];
                    m.Zapis = ((bool[])listaUprawnienGrupy[m.Miara.NazwaSQL])[(int)UprawnieniaGrupyDoMiar.Typ.Zapis];
                }
            }
        }


        /// <summary>
        /// Because the instance is shared, every later query returns false until rights are loaded
        /// again.
        /// </summary>
        public void WyczyscListeUprawnien()
        {
            this.listaUprawnien.Clear();
        }

        public void WyczyscListeUprawnien(string nazwaGrupy)
        {
            if (this.listaUprawnien.ContainsKey(nazwaGrupy))
                this.listaUprawnien.Remove(nazwaGrupy);
        }

        /// <summary>
        /// Moves the same inner table without copying it. Add throws ArgumentException if the new
        /// name is already present, including when both names are equal, and the old entry then
        /// stays in place.
        /// </summary>
        public void ZmienNazweGrupy(string poprzedniaNazwaGrupy, string nowaNazwaGrupy)
        {
            if (this.listaUprawnien.ContainsKey(poprzedniaNazwaGrupy))
            {
                this.listaUprawnien.Add(nowaNazwaGrupy, this.listaUprawnien[poprzedniaNazwaGrupy]);
                this.listaUprawnien.Remove(poprzedniaNazwaGrupy);
            } 
        }

    }
}
