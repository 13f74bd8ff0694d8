/*
 * Caches string values per query, source and measure in one shared instance. Each key is the MD5
 * hex of the query text, and entries with the same query but a different source or measure go
 * under that hash with suffixes _1, _2 and so on. Reads and writes walk those suffixes from the
 * bare hash until a key is missing. Clearing by source therefore renumbers what is left, so that
 * each chain stays without gaps.
 */
using System;
using System.Collections.Generic;
using System.Text;
using MireMex.Model.Zrodla;

namespace MireMex.Ixdavel.BuforZapisu
{
    public class BuforZapisu
    {
        private static BuforZapisu _instance;
        public static BuforZapisu Instance
        {
            // Created lazily on first access, so every caller shares this one dictionary.
            get{ return _instance ?? (_instance = new BuforZapisu()); }
        }

        /// <summary>
        /// Keys are hash, hash_1, hash_2 and so on, and each chain runs contiguously from the bare
        /// hash.
        /// </summary>
        private Dictionary<string, PozycjaBuforaZapisu> _zapisaneWartosci = new Dictionary<string, PozycjaBuforaZapisu>();

        private static readonly System.Security.Cryptography.MD5 Md5 = System.Security.Cryptography.MD5.Create();

        private BuforZapisu()
        {
        }

        public string PobierzWartosc(IZrodlo zrodlo, string miara, string zapytanie)
        {
            string zapytanieMD5 = GetMD5(zapytanie);
            int counter = 0;
            string hashstr = zapytanieMD5 + (counter > 0 ? "_" + counter : "");
            // Stops at the first missing suffix, so a gap would hide later entries. For example,
            // if hash and hash_1 exist but neither matches, hash_2 is checked, found absent, and
            // null is returned.
            while(_zapisaneWartosci.ContainsKey(hashstr))
            {
                // The same query alone is not enough: the source, compared with Porownaj, and the
                // measure must both match.
                if (_zapisaneWartosci[hashstr].Zrodlo.Porownaj(zrodlo) &&
                    _zapisaneWartosci[hashstr].Miara == miara)
                    return _zapisaneWartosci[hashstr].Wartosc;
                counter++;
                hashstr = zapytanieMD5 + (counter > 0 ? "_" + counter : "");
            }
            return null;
        }

        public void ZapiszWartosc(IZrodlo zrodlo, string zapytanie, string miara, string wartosc)
        {
            string zapytanieMD5 = GetMD5(zapytanie);
            int counter = 0;
            string hashstr = zapytanieMD5 + (counter > 0 ? "_" + counter : "");
            while (_zapisaneWartosci.ContainsKey(hashstr))
            {
                if (_zapisaneWartosci[hashstr].Zrodlo.Porownaj(zrodlo) &&
                    _zapisaneWartosci[hashstr].Miara == miara)
                {
                    _zapisaneWartosci[hashstr].Wartosc = wartosc;
                    return;
                }
                counter++;
                hashstr = zapytanieMD5 + (counter > 0 ? "_" + counter : "");
            }
            // hashstr is now the first free suffix, which keeps the chain contiguous.
            _zapisaneWartosci.Add(hashstr, new PozycjaBuforaZapisu(zrodlo, miara, wartosc));
        }

        public void WyczyscBufor(IZrodlo zrodlo)
        {
            List<string> klucze = new List<string>();
            foreach(var k in _zapisaneWartosci.Keys)
            {
                if (_zapisaneWartosci[k].Zrodlo.Porownaj(zrodlo))
                    klucze.Add(k);
            }
            HashSet<string> bazy = new HashSet<string>();
            foreach(var k in klucze)
            {
                _zapisaneWartosci.Remove(k);
                // BitConverter hex uses hyphens and no underscores, so the part before '_' is the
                // bare hash.
                bazy.Add(k.Split('_')[0]);
            }
            // The remaining entries of each affected hash are renumbered so their suffixes run
            // without gaps again, in their previous order.
            foreach(var baza in bazy)
            {
                // Orders the survivors by their old suffix, with the bare hash counted as 0.
                SortedList<int, string> pozostale = new SortedList<int, string>();
                foreach(var k in _zapisaneWartosci.Keys)
                {
                    string[] czesci = k.Split('_');
                    if (czesci[0] == baza)
                        pozostale.Add(czesci.Length > 1 ? int.Parse(czesci[1]) : 0, k);
                }
                List<PozycjaBuforaZapisu> pozycje = new List<PozycjaBuforaZapisu>();
                foreach(var k in pozostale.Values)
                {
                    pozycje.Add(_zapisaneWartosci[k]);
                    _zapisaneWartosci.Remove(k);
                }
                // For example, surviving hash and hash_2 become hash and hash_1.
                for (int i = 0; i < pozycje.Count; i++)
                    _zapisaneWartosci.Add(baza + (i > 0 ? "_" + i : ""), pozycje[i]);
            }
        }

        public void WyczyscBufor()
        {
            _zapisaneWartosci = new Dictionary<string, PozycjaBuforaZapisu>();
        }

        public string GetMD5(string str)
        {
            // Gives uppercase hex pairs joined by hyphens, so the 16 MD5 bytes become 47
            // characters.
            return BitConverter.ToString(Md5.ComputeHash(Encoding.UTF8.GetBytes(str)));
        }
    }
}
