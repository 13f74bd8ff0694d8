/*
 * Caches query results and loaded model metadata in memory for reuse. Query entries are keyed by
 * the MD5 of the source's connection string plus the query text. When sources that Porownaj does
 * not match produce the same key, later ones are stored under that key with suffixes _1, _2 and so
 * on, and lookups search them in order until the first missing suffix. A lookup that misses
 * registers a placeholder marked as not yet calculated and returns null; PobierzNieprzeliczone
 * then groups such placeholders by source, and ZapiszWartosc fills them in, which clears the flag.
 * Model metadata is cached separately by source name and built on first request.
 */
using System;
using System.Collections.Generic;
using System.Text;
using MireMex.Managers;
using Lib.Serializer;
using MireMex.Model;
using System.Security.Cryptography;
using MireMex.Model.Zrodla;

namespace MireMex.Ixdavel.Bufor
{
    public class Bufor : MultilangClass
    {
        /// <summary>
        /// One hash instance shared by every Bufor and used only by GetMD5.
        /// </summary>
        private static readonly MD5 Md5 = MD5.Create();

        /// <summary>
        /// Query entries by key: the plain hash for the first source, or hash_N for the Nth further
        /// source whose connection string and query hash the same.
        /// </summary>
        private readonly Dictionary<string, PozycjaBufora> _listaWpisow;
        /// <summary>
        /// Wpisy w buforze
        /// </summary>
        public Dictionary<string, PozycjaBufora>.ValueCollection PozycjeBufora
        {
            get { return _listaWpisow.Values; }
        }

        /// <summary>
        /// Model metadata keyed by the model source's NazwaZrodla.
        /// </summary>
        private readonly Dictionary<string, PozycjaBuforaModel> _listaWpisowModel;
        /// <summary>
        /// Wpisy modele w buforze
        /// </summary>
        public Dictionary<string, PozycjaBuforaModel>.ValueCollection PozycjeModeli
        {
            get { return _listaWpisowModel.Values; }
        }

        public Bufor()
        {
            _listaWpisow = new Dictionary<string, PozycjaBufora>();
            _listaWpisowModel = new Dictionary<string, PozycjaBuforaModel>();
        }

        /// <summary>
        /// Returns the stored value, or null when nothing is stored yet. On a miss it adds an
        /// uncalculated entry at the first free key, so the query is reported later by
        /// PobierzNieprzeliczone. A pending placeholder also returns null here. Example: if key H
        /// holds another source and H_1 is absent, the loop stops at i = 1 and the placeholder goes
        /// to H_1.
        /// </summary>
        public object PobierzWartosc(PozycjaBufora.TypZapytania typZapytania, IZrodlo zrodlo, string trescZapytania)
        {
            var hash = GetMD5(zrodlo.ConnectionString + trescZapytania);
            if (_listaWpisow.ContainsKey(hash))
            {
                PozycjaBufora p = _listaWpisow[hash];
                if (p.Zrodlo.Porownaj(zrodlo))
                {
                    return p.Wartosc;
                }
                else
                {
                    int i;
                    for (i = 1; i < int.MaxValue; i++)
                    {
                        string s = hash + "_" + i;
                        if (!_listaWpisow.ContainsKey(s))
                        {
                            break;
                        }
                        p = _listaWpisow[s];
                        if (p.Zrodlo.Porownaj(zrodlo))
                        {
                            return p.Wartosc;
                        }
                    }
                    _listaWpisow.Add(hash + "_" + i, new PozycjaBufora(typZapytania, trescZapytania, zrodlo));
                }
            }
            else
            {
                _listaWpisow.Add(hash, new PozycjaBufora(typZapytania, trescZapytania, zrodlo));
            }
            return null;
        }

        /// <summary>
        /// Finds the matching entry by the same hash-and-suffix search as PobierzWartosc and
        /// overwrites its value, or adds a calculated entry at the first free key.
        /// </summary>
        public void ZapiszWartosc(PozycjaBufora.TypZapytania typZapytania, IZrodlo zrodlo, string trescZapytania, object wartosc, TimeSpan czas)
        {
            var hash = GetMD5(zrodlo.ConnectionString + trescZapytania);
            // Null is replaced by the localized BrakDanych text, so a stored result is not null.
            if (wartosc == null)
                wartosc = Lang("BrakDanych");
            if (_listaWpisow.ContainsKey(hash))
            {
                if (_listaWpisow[hash].Zrodlo.Porownaj(zrodlo))
                {
                    // Assigning Wartosc also clears the entry's uncalculated flag.
                    _listaWpisow[hash].Wartosc = wartosc;
                    _listaWpisow[hash].CzasPrzeliczania = czas;
                }
                else
                {
                    int i;
                    for (i = 1; i < int.MaxValue; i++)
                    {
                        string s = hash + "_" + i;
                        if (!_listaWpisow.ContainsKey(s))
                        {
                            break;
                        }
                        if (_listaWpisow[s].Zrodlo.Porownaj(zrodlo))
                        {
                            _listaWpisow[s].Wartosc = wartosc;
                            return;
                        }
                    }
                    _listaWpisow.Add(hash + "_" + i, new PozycjaBufora(typZapytania, trescZapytania, zrodlo, wartosc, czas));
                }
            }
            else
                _listaWpisow.Add(hash, new PozycjaBufora(typZapytania, trescZapytania, zrodlo, wartosc, czas));
        }

        /// <summary>
        /// Metoda zwraca listę zapytań, dla których na Obliczonych wartościach ustawiona jest wartość nieprzeliczone
        /// Wartości przygotowane w formie:
        /// [źródło]*[lista zapytań]
        /// </summary>
        /// <returns></returns>
        public Dictionary<IZrodlo, List<PozycjaBufora>> PobierzNieprzeliczone()
        {
            Dictionary<IZrodlo, List<PozycjaBufora>> retValue = new Dictionary<IZrodlo, List<PozycjaBufora>>();
            // Groups entries by the dictionary's equality for IZrodlo, not by Porownaj.
            foreach (PozycjaBufora p in _listaWpisow.Values)
                if (p.WartoscNieprzeliczona)
                {
                    if (!retValue.ContainsKey(p.Zrodlo))
                        retValue.Add(p.Zrodlo, new List<PozycjaBufora>());
                    retValue[p.Zrodlo].Add(p);
                }
            return retValue;
        }

        public void WyczyscBufor()
        {
            _listaWpisow.Clear();
            _listaWpisowModel.Clear();
        }

        /// <summary>
        /// Removes the entry at the given key and its suffixed siblings, stopping at the first
        /// missing suffix; the suffixes are still scanned when the plain key is absent.
        /// </summary>
        public void WyczyscBufor(string hash)
        {
            if (_listaWpisow.ContainsKey(hash))
                _listaWpisow.Remove(hash);
            for (int i = 1; i < int.MaxValue; i++)
            {
                if (!_listaWpisow.ContainsKey(hash + "_" + i))
                    break;
                _listaWpisow.Remove(hash + "_" + i);
            }
        }

        public PozycjaBuforaModel PobierzDaneModelu(ZrodloModel mz)
        {
            if (_listaWpisowModel.ContainsKey(mz.NazwaZrodla))
                return _listaWpisowModel[mz.NazwaZrodla];
            else
            {
                // On a miss, the model is loaded and its attribute elements and business model are
                // read before PozycjaBuforaModel copies them. A null model is not cached, so the
                // next call tries to load it again.
                Model.Model md = MenadzerModelu.Instance.PobierzModel(mz.SerwerDanych, mz.Identyfikator);
                if (md == null)
                    return null;
                md.OdczytajElementyAtrybutowWymiarow();
                md.OdczytajElementyModeluBiznesowego();
                _listaWpisowModel.Add(mz.NazwaZrodla, new PozycjaBuforaModel(md));
                return _listaWpisowModel[mz.NazwaZrodla];
            }
        }

        public void WyczyscBuforModeli()
        {
            _listaWpisowModel.Clear();
        }

        public void WyczyscBuforModeli(ZrodloModel mz)
        {
            if (_listaWpisowModel.ContainsKey(mz.NazwaZrodla))
                _listaWpisowModel.Remove(mz.NazwaZrodla);
        }

        #region Serializacja

        public XmlSerializer Serialize()
        {
            XmlSerializer xml = new XmlSerializer();
            
            // Only query entries are written under the bufor node; the model cache is not
            // serialized.
            var n = xml.CreateNode(null, "bufor");
            xml.CreateNode(n, "listaWpisow", _listaWpisow);

            return xml;
        }

        #endregion

        public string GetMD5(string str)
        {
            // Convert the input string to a byte array and compute the hash.
            byte[] data = Md5.ComputeHash(Encoding.UTF8.GetBytes(str));
            // Produces uppercase hex byte pairs joined by hyphens, which serve as the dictionary
            // key.
            return BitConverter.ToString(data);
        }
    }
}
