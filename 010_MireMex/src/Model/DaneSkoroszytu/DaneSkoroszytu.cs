/*
 * Holds the add-in's per-workbook state and stores it inside the workbook itself. That state
 * covers model mappings keyed by a variable-world hash, dynamic sheet mappings, sources,
 * import-assistant forms, sheet recalculation order and cell-highlight settings.
 * DodajMapowaniaModelu and DodajPivotPanel turn a Model and a pivot panel into per-cell records,
 * and OdtworzMapowaniaModelu and OdtworzPivotPanel rebuild the model lists and the panel from
 * those records. Zapisz refreshes cell addresses from workbook names and rewrites defined names
 * for changed mappings. It then serializes everything to XML, gzip-compresses and Base64-encodes
 * it, and writes it to custom document properties in 250-character chunks. Two dirty flags and a
 * list of changed hashes decide what the next save rewrites; Deserialize rebuilds an instance from
 * the XML, and Decompress undoes the encoding.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

using System.Windows.Forms;

using System.IO;
using System.IO.Compression;

using ExcelConnector;

using Lib;
using Lib.Serializer;

using Aga.Controls.Tree;

using MireMex.Kontrolki;
using MireMex.Model.Struktura;
using MireMex.Model.Struktura.Wymiary;
using MireMex.Model.Zrodla;
using MireMex.Model.Publikacja;
using MireMex.Managers;

using Cursors = System.Windows.Forms.Cursors;
using Serwery;

namespace MireMex.Model.DaneSkoroszytu
{
    /// <summary>
    /// One instance per workbook, registered with MenadzerDanychSkoroszytu; the static Instancja
    /// property looks up the instance for whichever workbook the connector reports as active, so
    /// its result changes when the user switches workbooks.
    /// </summary>
    public class DaneSkoroszytu : MultilangClass
    {
        #region Enumeracje
        // uwaga - zmiana kolejności powoduje zmianę serializacji!
        public enum IkonaWyroznieniaKomorki
        {
            /// <summary>
            /// These six values take the implicit numbers 0 to 5 in declaration order; Deserialize
            /// reads the stored text back with Enum.Parse, which accepts either a member name or
            /// its number and throws on anything else.
            /// </summary>
            ZoltaFlaga,
            ZoltaStrzalka,
            ZoltePole,
            ZoltePoleCzarnaObwodka,
            ZoltePoleWykrzyknik,
            ZoltyWykrzyknik,
            /// <summary>Bez ikony: SetFormatIcon usuwa formatowanie dla indeksu -1.</summary>
            brak_znacznika = -1
        }
        #endregion

        #region Pola prywatne
        /// <summary>
        /// Workbook object handed to connector calls; ListaZdefiniowanychNazw and the name
        /// deletions use it, while Zapisz and the sheet-pruning methods take the workbook as a
        /// parameter instead.
        /// </summary>
        private object _skoroszyt;
        /// <summary>
        /// General dirty flag: set by adding or removing a mapping, by DodajMapowaniaModelu and by
        /// DodajPivotPanel; Zapisz clears it only after every write succeeded.
        /// </summary>
        private bool _dokonanoZmian;
        /// <summary>
        /// Narrower flag: when true, Zapisz deletes and re-adds the workbook's defined names for
        /// every hash recorded in _hasheZmodyfikowanychZmapowanychSwiatowZmiennych; when false,
        /// names are left alone.
        /// </summary>
        private bool _dokonanoZmianMapowaniaNaModele;

        /// <summary>
        /// Keyed by variable-world hash (for example "SZ0" from KolejnyHash); DodajZmapowanyMireMex
        /// ignores a second entry for a key already present, so each hash maps to one record.
        /// </summary>
        private readonly Dictionary<string, ZmapowanyMireMex> _listaMapowan;
        /// <summary>
        /// DodajMapowanieDynamiczne keeps at most one entry per sheet name by replacing an existing
        /// entry in place.
        /// </summary>
        private readonly List<SzczegolyMapowaniaDynamicznego> _listaMapowanDynamicznych;
        /// <summary>
        /// Names and values of the custom document properties this instance owns; Zapisz deletes
        /// each listed property from the workbook and then refills the dictionary with the chunk
        /// names it writes.
        /// </summary>
        private Dictionary<string, string> _listaWpisow;
        /// <summary>
        /// Cache of workbook names to addresses, filled lazily on first read; cell hashes such as
        /// "SZ0_3" are stored here as names.
        /// </summary>
        private Dictionary<string, ExcelAddress> _listaZdefiniowanychNazw;
        /// <summary>
        /// Keyed by each source's NazwaUniq; Deserialize keeps the first source for a name and
        /// skips later duplicates.
        /// </summary>
        private Dictionary<string, IZrodlo> _listaZrodel;
        /// <summary>
        /// May stay null: the constructor never sets it, and Serialize writes its node only when it
        /// is not null.
        /// </summary>
        private List<ElementPublikacji> _listaElementowPublikacji;

        /// <summary>
        /// Sheet names in recalculation order; PoprawKolejnoscPrzeliczaniaArkuszy appends new
        /// sheets and drops names no longer in the workbook.
        /// </summary>
        private List<string> _kolejnoscPrzeliczaniaArkuszy;
        /// <summary>
        /// AktualizujArkuszeImportowe removes forms whose NazwaArkusza is no longer a sheet of the
        /// workbook.
        /// </summary>
        private List<FormularzAsystentaImportu> _formularzeAsystentaImportu;

        /// <summary>
        /// These five highlight settings are only held here and round-tripped through Serialize and
        /// Deserialize; no logic in this class reads them.
        /// </summary>
        private bool _oznaczKomorkiKolorem = false;
        private int _oznaczKomorkiKoloremIndex = 0;
        private bool _oznaczKomorkiIkona = false;
        private IkonaWyroznieniaKomorki _oznaczKomorkiIkonaIndex = IkonaWyroznieniaKomorki.ZoltaFlaga;
        private string _domyslneZrodlo = null;

        /// <summary>
        /// Hashes whose defined names the next Zapisz must delete and, if the mapping still exists,
        /// rebuild; filled by DodajZmapowanyMireMex, UsunZmapowanyMireMex and
        /// RejestrujModyfikacjeMapowaniaSwiataZmiennych.
        /// </summary>
        private readonly List<string> _hasheZmodyfikowanychZmapowanychSwiatowZmiennych;
        #endregion

        #region Pola publiczne
        /// <summary>Dane aktywnego skoroszytu (z MenadzerDanychSkoroszytu)</summary>
        public static DaneSkoroszytu Instancja { get { return MenadzerDanychSkoroszytu.Instance.Odczytaj(ModulStartowy.Connector.GetActiveWorkBook()); } }

        /// <summary>Ustawiana po zmianie wartości paska filtru</summary>
        public bool BlokujZapis { get; set; }

        public Object Skoroszyt { get { return _skoroszyt; } set { _skoroszyt = value; } }

        /// <summary>Flaga informujaca, czy dokonano zmian w danych skoroszytu i czeka na zapis</summary>
        public bool DokonanoZmian { get { return _dokonanoZmian; } set { _dokonanoZmian = value; } }

        /// <summary>Flaga informujaca, czy dokonano zmian mapowan na poszczegolne modele i czeka na zapis</summary>
        public bool DokonanoZmianMapowaniaNaModele { get { return _dokonanoZmianMapowaniaNaModele; } set { _dokonanoZmianMapowaniaNaModele = value; } }

        /// <summary>
        /// Live view over the mapping dictionary, not a copy; adding or removing a mapping while a
        /// caller enumerates it invalidates the enumerator.
        /// </summary>
        public Dictionary<string, ZmapowanyMireMex>.ValueCollection ListaMapowan { get { return _listaMapowan.Values; } }
        /// <summary>
        /// Returns the list itself, so callers that modify it directly skip the one-entry-per-sheet
        /// replacement done by DodajMapowanieDynamiczne.
        /// </summary>
        public List<SzczegolyMapowaniaDynamicznego> ListaMapowanDynamicznych { get { return _listaMapowanDynamicznych; } }
        public Dictionary<string, ZmapowanyMireMex>.KeyCollection ListaMapowanKeys { get { return _listaMapowan.Keys; } }

        public Dictionary<string, string> ListaWpisow { get { return _listaWpisow; } set { _listaWpisow = value; } }

        /// <summary>
        /// First read asks the connector for the workbook's names (second argument null) and caches
        /// the result; assigning null makes the next read fetch them again.
        /// </summary>
        public Dictionary<string, ExcelAddress> ListaZdefiniowanychNazw { get { return _listaZdefiniowanychNazw ?? (_listaZdefiniowanychNazw = ModulStartowy.Connector.Names_GetList(_skoroszyt, null)); } set { _listaZdefiniowanychNazw = value; } }

        public Dictionary<string, IZrodlo> ListaZrodel { get { return _listaZrodel; } set { _listaZrodel = value; } }

        public List<ElementPublikacji> ListaElementowPublikacji { get { return _listaElementowPublikacji; } set { _listaElementowPublikacji = value; } }

        /// <summary>Zwraca unikalny hash wskazujacy na unikalny obiekt Swiata Zmiennych</summary>
        public string KolejnyHash
        {
            get
            {
                // Tries "SZ0", "SZ1", ... and returns the first key not in use: with SZ0 and SZ1
                // present it gives "SZ2"; if only SZ1 is present it reuses "SZ0". It does not
                // reserve the key, so two reads before adding return the same hash.
                int i = 0;
                while (_listaMapowan.ContainsKey("SZ" + i.ToString())) i++;
                return "SZ" + i.ToString();
            }
        }

        public List<string> KolejnoscPrzeliczaniaArkuszy { get { return _kolejnoscPrzeliczaniaArkuszy; } set { _kolejnoscPrzeliczaniaArkuszy = value; } }

        public List<FormularzAsystentaImportu> FormularzeAsystentaImportu { get { return _formularzeAsystentaImportu; } set { _formularzeAsystentaImportu = value; } }

        public bool OznaczKomorkiKolorem { get { return _oznaczKomorkiKolorem; } set { _oznaczKomorkiKolorem = value; } }
        public int OznaczKomorkiKoloremIndex { get { return _oznaczKomorkiKoloremIndex; } set { _oznaczKomorkiKoloremIndex = value; } }
        public bool OznaczKomorkiIkona { get { return _oznaczKomorkiIkona; } set { _oznaczKomorkiIkona = value; } }
        public IkonaWyroznieniaKomorki OznaczKomorkiIkonaIndex { get { return _oznaczKomorkiIkonaIndex; } set { _oznaczKomorkiIkonaIndex = value; } }
        public string DomyslneZrodlo { get { return _domyslneZrodlo; } set { _domyslneZrodlo = value; } }
        #endregion

        /// <summary>
        /// Starts clean: every collection empty, both dirty flags false, the defined-name cache
        /// left for lazy loading and the publication list null.
        /// </summary>
        public DaneSkoroszytu(Object workbook, Dictionary<string, string> listaWpisow)
        {
            _skoroszyt = workbook;
            _listaWpisow = listaWpisow;
            _listaMapowan = new Dictionary<string, ZmapowanyMireMex>();
            _listaMapowanDynamicznych = new List<SzczegolyMapowaniaDynamicznego>();
            _listaZrodel = new Dictionary<string, IZrodlo>();
            _kolejnoscPrzeliczaniaArkuszy = new List<string>();
            _formularzeAsystentaImportu = new List<FormularzAsystentaImportu>();
            _dokonanoZmian = false;
            _dokonanoZmianMapowaniaNaModele = false;
            _hasheZmodyfikowanychZmapowanychSwiatowZmiennych = new List<string>();
        }

        #region Mapowania dynamiczne
        /// <summary>
        /// Replaces the first entry with the same NazwaArkusza and returns; otherwise appends.
        /// Example: with entries for "Arkusz1" and "Arkusz2", a new mapping for "Arkusz2"
        /// overwrites the second entry rather than adding a third.
        /// </summary>
        public void DodajMapowanieDynamiczne(SzczegolyMapowaniaDynamicznego mapowanie)
        {
            for (int i = 0; i < _listaMapowanDynamicznych.Count; i++)
                if (_listaMapowanDynamicznych[i].NazwaArkusza == mapowanie.NazwaArkusza)
                {
                    _listaMapowanDynamicznych[i] = mapowanie;
                    return;
                }
            // Reached only when no entry has this sheet name; Contains uses the element type's
            // equality, so an equal object is not appended twice.
            if (!ListaMapowanDynamicznych.Contains(mapowanie))
                _listaMapowanDynamicznych.Add(mapowanie);
        }

        /// <summary>
        /// Removes only the first entry for the sheet; a missing sheet name leaves the list
        /// unchanged and raises nothing.
        /// </summary>
        public void UsunMapowanieDynamiczne(string nazwaArkusza)
        {
            for (int i = 0; i < _listaMapowanDynamicznych.Count; i++)
                if (_listaMapowanDynamicznych[i].NazwaArkusza == nazwaArkusza)
                {
                    _listaMapowanDynamicznych.RemoveAt(i);
                    return;
                }
        }
        #endregion

        #region Zmapowany MireMex
        /// <summary>
        /// The deserializacja flag separates a load from a user change: only a user change marks
        /// the record as modified and records its hash for name rebuilding at the next save.
        /// </summary>
        public void DodajZmapowanyMireMex(string hashSwiataZmiennych, ZmapowanyMireMex zmapowanyMireMex, bool deserializacja)
        {
            // An existing hash wins: the call returns without replacing the record or touching any
            // flag.
            if (_listaMapowan.ContainsKey(hashSwiataZmiennych))
                return;

            _listaMapowan.Add(hashSwiataZmiennych, zmapowanyMireMex);
            // Both dirty flags are raised even during a load; Deserialize resets them once the
            // whole workbook state has been read.
            _dokonanoZmian = true;
            _dokonanoZmianMapowaniaNaModele = true;
            if (!deserializacja)
            {
                zmapowanyMireMex.Zmodyfikowany = true;
                if (!_hasheZmodyfikowanychZmapowanychSwiatowZmiennych.Contains(hashSwiataZmiennych))
                    _hasheZmodyfikowanychZmapowanychSwiatowZmiennych.Add(hashSwiataZmiennych);
            }
            else
            {
                zmapowanyMireMex.Zmodyfikowany = false;
            }
        }
        /// <summary>
        /// Overload for user-made additions: same as passing deserializacja = false.
        /// </summary>
        public void DodajZmapowanyMireMex(string hashSwiataZmiennych, ZmapowanyMireMex zmapowanyMireMex)
        {
            DodajZmapowanyMireMex(hashSwiataZmiennych, zmapowanyMireMex, false);
        }

        public void UsunZmapowanyMireMex(string hashSwiataZmiennych)
        {
            // Dictionary.Remove on a missing key does nothing, yet the flags are still raised and
            // the hash recorded below.
            _listaMapowan.Remove(hashSwiataZmiennych);
            _dokonanoZmian = true;
            _dokonanoZmianMapowaniaNaModele = true;

            // Recording the hash makes Zapisz delete the names "<hash>_0", "<hash>_1", ... still
            // in the workbook, and since the record is gone none are re-added.
            _hasheZmodyfikowanychZmapowanychSwiatowZmiennych.Add(hashSwiataZmiennych);
        }

        /// <summary>
        /// Marks a hash for name rebuilding without raising either dirty flag; Zapisz rebuilds
        /// names only while _dokonanoZmianMapowaniaNaModele is true.
        /// </summary>
        public void RejestrujModyfikacjeMapowaniaSwiataZmiennych(string hashSwiataZmiennych)
        {
            if (!_hasheZmodyfikowanychZmapowanychSwiatowZmiennych.Contains(hashSwiataZmiennych))
                _hasheZmodyfikowanychZmapowanychSwiatowZmiennych.Add(hashSwiataZmiennych);
        }

        /// <summary>
        /// Returns null for an unknown hash instead of throwing.
        /// </summary>
        public ZmapowanyMireMex PobierzZmapowanyMireMex(string hashSwiataZmiennych)
        {
            return _listaMapowan.ContainsKey(hashSwiataZmiennych) ? _listaMapowan[hashSwiataZmiennych] : null;
        }
        /// <summary>
        /// Rebuilds the record's cell list and dimension-attribute list from the model and returns
        /// it, creating and registering a new record under the next free hash when zsz is null. A
        /// progress window stays up for the whole pass.
        /// </summary>
        public ZmapowanyMireMex DodajMapowaniaModelu(ZmapowanyMireMex zsz, Model model)
        {
            // One progress step per model mapping and per attribute mapping; mappings skipped
            // below do not advance the bar.
            PostepOperacji po = new PostepOperacji { Opis = Lang("UaktualnianieInformacjiOMapowaniachSkoroszytu"), Minimum = 0, Maximum = model.ListaMapowan.Count + model.ListaMapowanAtrybutowWymiarow.Count, Value = 0 };
            po.Show();

            if (zsz == null)
            {
                zsz = new ZmapowanyMireMex(model.SerwerDanych, model.KostkaOLAP, model.Identyfikator, model.NazwaSQL, model.OpisUzytkownika, this.KolejnyHash);
                this.DodajZmapowanyMireMex(zsz.HashSwiataZmiennych, zsz);
            }

            int i;
            // Deletes the names "<hash>_0", "<hash>_1", ... from both the workbook and the cache,
            // stopping at the first number with no name, so numbering must be gap-free for every
            // old name to go.
            for (i = 0; ListaZdefiniowanychNazw.ContainsKey(zsz.HashSwiataZmiennych + "_" + i); i++)
            {
                ModulStartowy.Connector.Names_Delete(_skoroszyt, zsz.HashSwiataZmiennych + "_" + i);
                ListaZdefiniowanychNazw.Remove(zsz.HashSwiataZmiennych + "_" + i);
            }

            // Hands this instance back to MenadzerDanychSkoroszytu for the workbook right after
            // the old names were removed.
            MenadzerDanychSkoroszytu.Instance.Uaktualnij(_skoroszyt, this);
            // i restarts at 0 and keeps counting across cells and then attributes: with 3 kept
            // cells and 2 attributes under "SZ0" the hashes are SZ0_0 to SZ0_2 for cells and
            // SZ0_3, SZ0_4 for attributes.
            i = 0;

            zsz.ListaKomorek.Clear();
            foreach (Mapowanie mapowanie in model.ListaMapowan)
            {
                // A mapping without a measure produces no cell and uses no hash number.
                if (mapowanie.Miara == null)
                    continue;

                // Only leaf business-model objects are stored; a mapping to an object that still
                // has children is skipped.
                if (mapowanie.ModelBiznesowyObiekt != null && mapowanie.ModelBiznesowyObiekt.ObiektyPodrzedne.Count > 0)
                    continue;

                ZmapowanaKomorka zmapowanaKomorka = new ZmapowanaKomorka(zsz, zsz.HashSwiataZmiennych + "_" + i, mapowanie.AdresKomorki);
                // Walks from the mapped object up through its parents, adding one detail per level
                // with that object's Wartosc and Level; OdtworzMapowaniaModelu later rebuilds the
                // path from these levels.
                for (ModelBiznesowyObiekt mbo = mapowanie.ModelBiznesowyObiekt; mbo != null; mbo = mbo.ObiektNadrzedny)
                    zmapowanaKomorka.SzczegolyMapowania.Add(new ZmapowanaKomorkaSzczegol(zmapowanaKomorka, TypSzczegoluMapowaniaKomorki.ModelBiznesowy,
                        "", mbo.Wartosc, mbo.Level));
                // The measure detail carries the measure's SQL name and an empty value.
                zmapowanaKomorka.SzczegolyMapowania.Add(new ZmapowanaKomorkaSzczegol(zmapowanaKomorka, TypSzczegoluMapowaniaKomorki.Miara,
                    mapowanie.Miara.NazwaSQL, ""));
                // One detail per dimension attribute, holding the attribute's SQL name and the
                // mapped value.
                foreach (AtrybutWymiaru aw in mapowanie.WartosciAtrybutowWymiarow.Keys)
                    zmapowanaKomorka.SzczegolyMapowania.Add(new ZmapowanaKomorkaSzczegol(zmapowanaKomorka, TypSzczegoluMapowaniaKomorki.Wymiar,
                        aw.NazwaSQL, mapowanie.WartosciAtrybutowWymiarow[aw]));

                // The cell list was cleared above and i only grows, so each hash key is new and
                // Add does not throw.
                zsz.ListaKomorek.Add(zmapowanaKomorka.HashKomorki, zmapowanaKomorka);

                i++;
                po.Value += 1;
                po.Invalidate(true);
                // DoEvents lets the progress window repaint, and also lets other queued UI events
                // run in the middle of this method.
                Application.DoEvents();
            }

            zsz.ListaAtrybutowWymiarow.Clear();
            foreach (MapowanieAtrybutuWymiaru maw in model.ListaMapowanAtrybutowWymiarow)
            {
                // The hash is written back onto the model's attribute mapping, so the model object
                // and the stored record share the same name.
                maw.HashKomorki = zsz.HashSwiataZmiennych + "_" + i;
                zsz.ListaAtrybutowWymiarow.Add(maw.HashKomorki, new ZmapowanyAtrybutWymiaru(zsz, maw));

                i++;

                po.Value += 1;
                po.Invalidate(true);
                Application.DoEvents();
            }

            po.Close();
            po.Dispose();

            _dokonanoZmian = true;
            _dokonanoZmianMapowaniaNaModele = true;

            // Marks this record as changed so later code sees it differs from what was last saved.
            zsz.Zmodyfikowany = true;

            return zsz;
        }

        /// <summary>
        /// Stores the order and type of the elements in one pivot panel (row or column) on the
        /// record that matches the model's server and identifier, creating a record when none
        /// matches.
        /// </summary>
        public void DodajPivotPanel(Model model, szPivotPanel pivotPanel, OrientacjaPivotPanela orientacja)
        {
            PostepOperacji po = new PostepOperacji { Opis = Lang("UaktualnianieInformacjiOStrukturzeTabeliPrzestawnej"), Minimum = 0, Maximum = pivotPanel.Controls.Count, Value = 0 };
            po.Show();

            ZmapowanyMireMex zsz = null;
            // No break: when several records match, the last one in dictionary order is used.
            foreach (ZmapowanyMireMex z in _listaMapowan.Values)
                if (((ISerwer)z.SerwerDanych).Porownaj((ISerwer)model.SerwerDanych) && z.IdentyfikatorSwiataZmiennych == model.Identyfikator)
                    zsz = z;
            if (zsz == null)
            {
                zsz = new ZmapowanyMireMex(model.SerwerDanych, model.KostkaOLAP, model.Identyfikator, model.NazwaSQL,
                    model.OpisUzytkownika, this.KolejnyHash);
                this.DodajZmapowanyMireMex(zsz.HashSwiataZmiennych, zsz);
            }

            // Horizontal orientation stores into the column list, any other into the row list;
            // entries are keyed by the element's position in the panel.
            Dictionary<int, ZapisanyElementTabeliPrzestawnej> zapisanaTabela = orientacja == OrientacjaPivotPanela.Pozioma ? zsz.listaPivotTableKolumna : zsz.listaPivotTableWiersz;
            zapisanaTabela.Clear();

            int i = 0;
            // The foreach casts each control to szPivotPanelElement, so every control on the panel
            // must be one or the loop throws InvalidCastException.
            foreach (szPivotPanelElement element in pivotPanel.Controls)
            {
                // Model and measure elements store only their type; a dimension element also
                // stores its attribute's SQL name so it can be found again in the tree. Any other
                // type stores nothing, yet i still advances.
                switch (element.Type)
                {
                    case szPivotPanelElement.PivotPanelElementType.ppetModel:
                        zapisanaTabela.Add(i, new ZapisanyElementTabeliPrzestawnej(element.Type, null));
                        break;
                    case szPivotPanelElement.PivotPanelElementType.ppetMiary:
                        zapisanaTabela.Add(i, new ZapisanyElementTabeliPrzestawnej(element.Type, null));
                        break;
                    case szPivotPanelElement.PivotPanelElementType.ppetWymiar:
                        zapisanaTabela.Add(i, new ZapisanyElementTabeliPrzestawnej(element.Type, element.AsAtrybutWymiaru.NazwaSQL));
                        break;
                }

                i++;

                po.Value += 1;
                po.Invalidate(true);
                Application.DoEvents();
            }

            po.Close();
            po.Dispose();

            // Only the general flag is raised: the pivot layout goes into the serialized XML and
            // adds no defined names.
            _dokonanoZmian = true;
        }
        /// <summary>
        /// Rebuilds the model's mapping lists from a stored record; when zsz is null the model is
        /// left untouched.
        /// </summary>
        public void OdtworzMapowaniaModelu(ZmapowanyMireMex zsz, Model model)
        {
            if (zsz == null)
                return;

            // Both lists are cleared first, so anything that fails to resolve below is simply
            // absent afterwards.
            model.ListaMapowan.Clear();
            model.ListaMapowanAtrybutowWymiarow.Clear();

            foreach (ZmapowanaKomorka zk in zsz.ListaKomorek.Values)
            {
                // ok stays true only if every measure and dimension detail of this cell resolves
                // in the model.
                bool ok = true;
                Mapowanie m = new Mapowanie(zk);
                // Maps a business-model level to the label stored for it.
                Dictionary<int, string> MBOPoziomLabele = new Dictionary<int, string>();
                foreach (ZmapowanaKomorkaSzczegol szczegol in zk.SzczegolyMapowania)
                {
                    switch (szczegol.TypSzczegolu)
                    {
                        case TypSzczegoluMapowaniaKomorki.Miara:
                            Measure measure = model.ZnajdzMiarePoNazwieSQL(szczegol.NazwaSQL);
                            ok = ok && measure != null;
                            if (measure != null)
                                m.Miara = measure;
                            break;
                        case TypSzczegoluMapowaniaKomorki.ModelBiznesowy:
                            // Dictionary.Add throws on a repeated level; DodajMapowaniaModelu
                            // writes one detail per level along a single parent chain.
                            MBOPoziomLabele.Add(szczegol.Poziom, szczegol.Wartosc);
                            break;
                        case TypSzczegoluMapowaniaKomorki.Wymiar:
                            AtrybutWymiaru aw = model.ZnajdzAtrybutWymiaruPoNazwieSQL(szczegol.NazwaSQL);
                            ok = ok && aw != null;
                            if (aw != null)
                                m.WartosciAtrybutowWymiarow.Add(aw, szczegol.Wartosc);
                            break;
                    }
                }

                ModelBiznesowyObiekt obecny=null;
                // Follows the stored labels from the root down. Example: labels {0: "A", 1: "B"}
                // pick the root object "A", then its child "B"; a missing label or child leaves
                // obecny null.
                if (MBOPoziomLabele.ContainsKey(0))
                {
                    foreach (ModelBiznesowyObiekt mbo in model.ModelBiznesowy.Obiekty)
                        if (mbo.Wartosc == MBOPoziomLabele[0])
                        {
                            obecny = mbo;
                            break;
                        }
                    // Stops at the first level with no stored label or at a level where no child
                    // matches.
                    for(int i = 1; obecny != null && MBOPoziomLabele.ContainsKey(i); i++)
                    {
                        ModelBiznesowyObiekt nowy = null;
                        foreach (ModelBiznesowyObiekt mbo in obecny.ObiektyPodrzedne)
                            if (mbo.Wartosc == MBOPoziomLabele[i])
                            {
                                nowy = mbo;
                                break;
                            }
                        obecny = nowy;
                    }
                }
                // A cell is kept only when its business-model path resolved, or when the model
                // does not use the business model at all.
                ok = ok && (obecny != null || model.ModelBiznesowyNiewykorzystywany);

                m.ModelBiznesowyObiekt = obecny;
                if (ok)
                    model.ListaMapowan.Add(m);
            }
            foreach (ZmapowanyAtrybutWymiaru zaw in zsz.ListaAtrybutowWymiarow.Values)
            {
                // For a model with measure versioning, the "wersja" attribute is built on the spot
                // as a numeric attribute instead of being looked up by name.
                if (model.PosiadaWersjonowanieMiar && zaw.NazwaSQLAtrybutuWymiaru == "wersja")
                    model.ListaMapowanAtrybutowWymiarow.Add(new MapowanieAtrybutuWymiaru(zaw,
                    new AtrybutWymiaru(model, null, "wersja", TypWartosci.twLiczba, false, false)));
                else
                {
                    // Attributes the model no longer knows are dropped without any message.
                    AtrybutWymiaru atrybut = model.ZnajdzAtrybutWymiaruPoNazwieSQL(zaw.NazwaSQLAtrybutuWymiaru);
                    if (atrybut != null)
                        model.ListaMapowanAtrybutowWymiarow.Add(new MapowanieAtrybutuWymiaru(zaw, atrybut));
                }
            }
        }

        /// <summary>
        /// Rebuilds one pivot panel from the saved row or column list; a null record leaves the
        /// panel untouched.
        /// </summary>
        public void OdtworzPivotPanel(ZmapowanyMireMex zsz, Model model, TreeModel wymiary, szPivotPanel pivotPanel, OrientacjaPivotPanela orientacja)
        {
            if (zsz != null)
            {
                // The panel is cleared before validation, so if a saved dimension is missing from
                // the tree the method returns with the panel empty.
                pivotPanel.Controls.Clear();
                Dictionary<int, ZapisanyElementTabeliPrzestawnej> zapisanaTabela = orientacja == OrientacjaPivotPanela.Pozioma ? zsz.ListaPivotTableKolumna : zsz.ListaPivotTableWiersz;

                // Checks every saved dimension against the tree first, so the panel is either
                // rebuilt whole or left empty, never half-filled.
                foreach (ZapisanyElementTabeliPrzestawnej zapisanyElement in zapisanaTabela.Values)
                    if (zapisanyElement.Typ == szPivotPanelElement.PivotPanelElementType.ppetWymiar)
                        if (ZnajdzWymiarWDrzewie(wymiary, zapisanyElement.NazwaAtrybutuWymiaru) == null)
                            return;

                int i;
                // Reads keys 0, 1, 2, ... in order and stops at the first key that is absent, so
                // the saved positions give the element order.
                for (i = 0; zapisanaTabela.ContainsKey(i); i++)
                {
                    switch (zapisanaTabela[i].Typ)
                    {
                        case szPivotPanelElement.PivotPanelElementType.ppetMiary:
                            szPivotPanelElement eMiara = new szPivotPanelElement(szPivotPanelElement.PivotPanelElementType.ppetMiary, Lang("Miary"), model.MiaryFizyczne);
                            pivotPanel.DodajKontrolke(model, i, eMiara, false);
                            break;
                        case szPivotPanelElement.PivotPanelElementType.ppetModel:
                            // The model element is left out when the model does not use the
                            // business model.
                            if (!model.ModelBiznesowyNiewykorzystywany)
                            {
                                szPivotPanelElement eModel = new szPivotPanelElement(szPivotPanelElement.PivotPanelElementType.ppetModel, Lang("Model"), model.ModelBiznesowy);
                                pivotPanel.DodajKontrolke(model, i, eModel, false);
                            }
                            break;
                        case szPivotPanelElement.PivotPanelElementType.ppetWymiar:
                            // Looked up again to get the tree node; the earlier check means it is
                            // normally found.
                            Node nWymiar = ZnajdzWymiarWDrzewie(wymiary, zapisanaTabela[i].NazwaAtrybutuWymiaru);
                            if (nWymiar == null)
                                continue;
                            szPivotPanelElement eWymiar = new szPivotPanelElement(szPivotPanelElement.PivotPanelElementType.ppetWymiar, zapisanaTabela[i].NazwaAtrybutuWymiaru, nWymiar);
                            pivotPanel.DodajKontrolke(model, i, eWymiar, false);
                            break;
                    }
                }
            }
        }
        #endregion

        #region Związane z Excelem
        /// <summary>
        /// Zapisuje wszystkie dane w świecie zmiennych do pliku skoroszytu
        /// </summary>
        public void Zapisz(object workbook)
        {
            // Returns without writing only when nothing changed and every list is empty; otherwise
            // it rewrites everything even if _dokonanoZmian is false.
            if (!_dokonanoZmian && _listaMapowan.Count == 0 && _listaMapowanDynamicznych.Count == 0 && _listaZrodel.Count == 0 && _formularzeAsystentaImportu.Count == 0)
                return;

            Cursor.Current = Cursors.WaitCursor;
            // Reads the current names first so that cells the user moved are serialized at their
            // new addresses.
            this.AktualizujAdresyKomorek(ModulStartowy.Connector.Names_GetList(workbook));
            // Drops import forms for deleted sheets before serializing, so they are not written.
            AktualizujArkuszeImportowe(workbook);
            // Serialization runs before the progress window opens, so the chunk count can be
            // included in its maximum.
            string serializacja = Compress(Serialize().OuterXml);
            Cursor.Current = Cursors.Default;

            // Worked example: 3 old properties, 1 changed hash, 1,100 characters (1100 / 250 = 4)
            // and 2 sources (+1) give 3 + 1 + 4 + 3 = 11, plus every cell and attribute of every
            // mapping.
            int max = _listaWpisow.Count + _hasheZmodyfikowanychZmapowanychSwiatowZmiennych.Count;
            max += serializacja.Length / 250; // DocPropsy sa dzielone na mniejsze cześci
            max += _listaZrodel.Count + 1;
            foreach (ZmapowanyMireMex zsz in _listaMapowan.Values)
                max += zsz.ListaKomorek.Count + zsz.ListaAtrybutowWymiarow.Count;

            PostepOperacji po = new PostepOperacji { Minimum = 0, Maximum = max, Value = 0, };
            po.Show();
            // Screen updating is switched off for the bulk writes and restored in finally even if
            // a step throws.
            ModulStartowy.Connector.ScreenUpdating(false);
            // Set only after the last chunk is written; the dirty flags are cleared only when it
            // is true.
            bool zapisano = false;
            try
            {
                po.Opis = Lang("UaktualnianieDanychSkoroszytuCzyszczenieDanych");
                // Every property from the previous save is deleted first, so a shorter text cannot
                // leave stale higher-numbered chunks behind.
                foreach (string key in _listaWpisow.Keys)
                {
                    ModulStartowy.Connector.CustomDocumentProperties_Delete(workbook, key);
                    po.Value += 1;
                    po.Invalidate(true);
                    Application.DoEvents();
                }
                // Emptied here and refilled with the chunk names below, so the next save knows
                // exactly which properties to delete.
                _listaWpisow.Clear();

                if (_dokonanoZmianMapowaniaNaModele)
                {
                    po.Opis = Lang("UaktualnianieDanychSkoroszytuCzyszczenieNazw");
                    // Deletes "<hash>_0", "<hash>_1", ... for each changed hash, including hashes
                    // of removed mappings, until the first missing number.
                    foreach (string hash in _hasheZmodyfikowanychZmapowanychSwiatowZmiennych)
                    {
                        //usuwanie poprzednio dodanych nazw
                        for (int i = 0; ListaZdefiniowanychNazw.ContainsKey(hash + "_" + i.ToString()); i++)
                        {
                            ModulStartowy.Connector.Names_Delete(_skoroszyt, hash + "_" + i.ToString());
                            ListaZdefiniowanychNazw.Remove(hash + "_" + i.ToString());
                        }
                        po.Value += 1;
                        po.Invalidate(true);
                        Application.DoEvents();
                    }

                    // Re-adds names only for mappings that still exist and whose hash is in the
                    // changed list.
                    foreach (ZmapowanyMireMex zsz in _listaMapowan.Values)
                    {
                        if (_hasheZmodyfikowanychZmapowanychSwiatowZmiennych.Contains(zsz.HashSwiataZmiennych))
                        {
                            po.Opis = Lang("UaktualnianieDanychSkoroszytuNadawanieNazw", zsz.NazwaSwiataZmiennych);
                            foreach (ZmapowanaKomorka zk in zsz.ListaKomorek.Values)
                            {
                                // A cell whose address is not Correct gets no name; its record
                                // stays in the serialized XML.
                                if (zk.AdresKomorki.Correct)
                                {
                                    // The cache is updated along with the workbook so later
                                    // lookups in this session see the new name without refetching.
                                    ListaZdefiniowanychNazw[zk.HashKomorki] = zk.AdresKomorki;
                                    ModulStartowy.Connector.Names_Add(workbook, zk.HashKomorki, zk.AdresKomorki);
                                }

                                // The guard keeps Value from passing Maximum.
                                if (po.Maximum > po.Value) po.Value += 1;
                                po.Invalidate(true);
                                Application.DoEvents();
                            }

                            po.Opis = Lang("UaktualnianieDanychSkoroszytuZapamietywanieDanych", zsz.NazwaSwiataZmiennych);
                            foreach (ZmapowanyAtrybutWymiaru zaw in zsz.ListaAtrybutowWymiarow.Values)
                            {
                                if (zaw.AdresKomorki.Correct)
                                {
                                    ListaZdefiniowanychNazw[zaw.HashKomorki] = zaw.AdresKomorki;
                                    ModulStartowy.Connector.Names_Add(workbook, zaw.HashKomorki, zaw.AdresKomorki);
                                }

                                if (po.Maximum > po.Value) po.Value += 1;
                                po.Invalidate(true);
                                Application.DoEvents();
                            }

                            // Clears the record's modified mark once its names are written.
                            zsz.Zmodyfikowany = false;
                        }
                        else
                        //brak zmian w definicjach
                        {
                            // Unchanged mappings advance the bar by their cell count in one step,
                            // unless that would pass the maximum.
                            if (po.Maximum > po.Value + zsz.ListaKomorek.Values.Count) po.Value += zsz.ListaKomorek.Values.Count;
                            po.Invalidate(true);
                            Application.DoEvents();
                        }
                    }
                }

                po.Opis = Lang("KonczenieUaktualnianiaDanych");
                // Chunk index used in the property names below.
                int x = 0;
                // The compressed text is split into chunks of at most 250 characters, stored as
                // properties "Ixdavel_0", "Ixdavel_1", and so on. For example, 600 characters
                // give Ixdavel_0 (250), Ixdavel_1 (250) and Ixdavel_2 (100). Exactly 500
                // characters give two full chunks, the second written by the tail branch below.
                // Names are numbered without gaps from 0, so a reader can collect chunks in order
                // until a name is missing.
                while (serializacja.Length > 250)
                {
                    ModulStartowy.Connector.CustomDocumentProperties_Add(workbook, "Ixdavel_" + x, serializacja.Substring(0, 250));
                    _listaWpisow.Add("Ixdavel_" + x, serializacja.Substring(0, 250));
                    x++;
                    serializacja = serializacja.Substring(250);
                    if (po.Maximum > po.Value) po.Value += 1;
                    po.Invalidate(true);
                    Application.DoEvents();
                }
                if (serializacja.Length > 0)
                {
                    ModulStartowy.Connector.CustomDocumentProperties_Add(workbook, "Ixdavel_" + x, serializacja);
                    _listaWpisow.Add("Ixdavel_" + x, serializacja);
                }
                // Reached only when every delete, name write and chunk write succeeded.
                zapisano = true;
            }
            catch (Exception e) { Log.Add(this.GetType(), Lib.LogObjects.Kategoria.blad, "Wystąpił błąd podczas zapisywania danych do skoroszytu", e); Lib.Komunikaty.ShowError(e.Message); }
            finally { ModulStartowy.Connector.ScreenUpdating(true); }

            // The window closes after the finally block, whether or not the save succeeded.
            po.Close();
            po.Dispose();

            // The manager is given this instance even after a failed save; only the dirty flags
            // depend on success.
            MenadzerDanychSkoroszytu.Instance.Uaktualnij(workbook, this);

            // On failure both flags stay set, so the next save tries again.
            if (zapisano)
            {
                _dokonanoZmian = false;
                _dokonanoZmianMapowaniaNaModele = false;
            }
        }

        /// <summary>
        /// True when any mapping has a measure cell or an attribute cell whose address Porownaj
        /// matches; returns on the first match.
        /// </summary>
        public bool KomorkaArkuszaJestZmapowana(ExcelAddress excelAddress)
        {
            foreach (ZmapowanyMireMex zsz in ListaMapowan)
            {
                foreach (ZmapowanaKomorka zk in zsz.ListaKomorek.Values)
                    if (zk.AdresKomorki.Porownaj(excelAddress))
                        return true;
                foreach (ZmapowanyAtrybutWymiaru zaw in zsz.ListaAtrybutowWymiarow.Values)
                    if (zaw.AdresKomorki.Porownaj(excelAddress))
                        return true;
            }

            return false;
        }

        /// <summary>
        /// Brings the stored order in line with the workbook: sheets not yet listed are appended in
        /// workbook order, and names of sheets that no longer exist are removed.
        /// </summary>
        public void PoprawKolejnoscPrzeliczaniaArkuszy(Object workbook)
        {
            List<object> arkusze = ModulStartowy.Connector.GetWorksheets(workbook);
            List<string> arkuszeNazwy = new List<string>();

            foreach (object arkusz in arkusze)
            {
                string nazwaArkusza = ModulStartowy.Connector.GetWorkSheetName(arkusz);
                if (!KolejnoscPrzeliczaniaArkuszy.Contains(nazwaArkusza))
                    KolejnoscPrzeliczaniaArkuszy.Add(nazwaArkusza);
                arkuszeNazwy.Add(nazwaArkusza);
            }

            // Iterates backwards so RemoveAt does not shift the elements still to be checked.
            // Example: order ["A", "B", "C"] with "B" deleted and "D" added becomes ["A", "C",
            // "D"].
            for (int i = _kolejnoscPrzeliczaniaArkuszy.Count - 1; i > -1; i--)
            {
                if (!arkuszeNazwy.Contains(_kolejnoscPrzeliczaniaArkuszy[i]))
                    _kolejnoscPrzeliczaniaArkuszy.RemoveAt(i);
            }
        }

        /// <summary>
        /// Copies the current address of each defined name onto the cell or attribute with the same
        /// hash; hashes with no name keep their stored address.
        /// </summary>
        public void AktualizujAdresyKomorek(Dictionary<string, ExcelAddress> listaZdefiniowanychNazw)
        {
            foreach (ZmapowanyMireMex zsz in _listaMapowan.Values)
            {
                foreach (ZmapowanaKomorka zk in zsz.ListaKomorek.Values)
                {
                    if (listaZdefiniowanychNazw.ContainsKey(zk.HashKomorki))
                        zk.AdresKomorki = listaZdefiniowanychNazw[zk.HashKomorki];
                }
                foreach (ZmapowanyAtrybutWymiaru zaw in zsz.ListaAtrybutowWymiarow.Values)
                {
                    if (listaZdefiniowanychNazw.ContainsKey(zaw.HashKomorki))
                        zaw.AdresKomorki = listaZdefiniowanychNazw[zaw.HashKomorki];
                }
            }
        }

        /// <summary>
        /// Keeps only import forms whose sheet still exists; like
        /// PoprawKolejnoscPrzeliczaniaArkuszy, it walks backwards so removals don't skip entries.
        /// </summary>
        public void AktualizujArkuszeImportowe(Object workbook)
        {
            List<object> arkusze = ModulStartowy.Connector.GetWorksheets(workbook);
            List<string> arkuszeNazwy = new List<string>();

            foreach (object arkusz in arkusze)
            {
                string nazwaArkusza = ModulStartowy.Connector.GetWorkSheetName(arkusz);
                arkuszeNazwy.Add(nazwaArkusza);
            }

            for (int i = _formularzeAsystentaImportu.Count - 1; i > -1; i--)
            {
                if (!arkuszeNazwy.Contains(_formularzeAsystentaImportu[i].NazwaArkusza))
                    _formularzeAsystentaImportu.RemoveAt(i);
            }
        }

        /// <summary>
        /// Checks that the model still has the dimensions and measures the record refers to. When
        /// zsz is null, or its name or server differs from the model, no check runs and the result
        /// is true; errors are shown to the user before false is returned.
        /// </summary>
        public bool CzySkoroszytPoprawnieZmapowanyNaModel(ZmapowanyMireMex zsz, Model model)
        {
            if (zsz != null && zsz.NazwaSwiataZmiennych == model.NazwaSQL && ((ISerwer)zsz.SerwerDanych).Porownaj((ISerwer)model.SerwerDanych))
            {
                // A record without cells has nothing to check.
                if (zsz.ListaKomorek.Count == 0)
                    return true;

                List<string> miary = new List<string>(), wymiary = new List<string>();
                // Attribute mappings contribute their SQL names to the list of dimension names the
                // workbook uses.
                foreach (ZmapowanyAtrybutWymiaru zaw in zsz.ListaAtrybutowWymiarow.Values)
                    wymiary.Add(zaw.NazwaSQLAtrybutuWymiaru);
                foreach (string hashKomorki in zsz.ListaKomorek.Keys)
                {
                    foreach (ZmapowanaKomorkaSzczegol szczegol in zsz.ListaKomorek[hashKomorki].SzczegolyMapowania)
                    {
                        if (szczegol.TypSzczegolu == TypSzczegoluMapowaniaKomorki.Wymiar)
                            wymiary.Add(szczegol.NazwaSQL);
                        if (szczegol.TypSzczegolu == TypSzczegoluMapowaniaKomorki.Miara)
                            miary.Add(szczegol.NazwaSQL);
                    }
                    // The break ends the loop after the first cell, so only that cell's details
                    // join the lists.
                    break;
                }
                List<string> modelMiary = new List<string>(), modelWymiary = new List<string>();
                foreach (Wymiar w in model.Wymiary)
                {
                    // Each dimension adds its whole attribute chain, from the top attribute down
                    // through AtrybutPodrzedny.
                    for (AtrybutWymiaru aw = w.AtrybutWymiaru; aw != null; aw = aw.AtrybutPodrzedny)
                    {
                        modelWymiary.Add(aw.NazwaSQL);
                    }
                }
                foreach (Measure m in model.Miary)
                    modelMiary.Add(m.NazwaSQL);
                // Matches the synthetic "wersja" attribute that OdtworzMapowaniaModelu creates for
                // models with measure versioning.
                if (model.PosiadaWersjonowanieMiar)
                    modelWymiary.Add("wersja");
                // Example: 3 names in the workbook against 4 in the model passes on to the measure
                // check without comparing names; 4 against 3 lists every name the model lacks and
                // fails.
                if (wymiary.Count != modelWymiary.Count)
                {
                    if (wymiary.Count < modelWymiary.Count)
                    { // można kontynuować -> brak przypisania brakow
                    }
                    else
                    { // błąd krytyczny -> usunięte wymiary
                        string usunieteWymiary = "";
                        foreach (string wymiar in wymiary)
                            if (!modelWymiary.Contains(wymiar))
                                usunieteWymiary += (usunieteWymiary != "" ? ", " : "") + wymiar;
                        Lib.Komunikaty.ShowError(Lang("BledneMapowanieUsunieteWymiary", usunieteWymiary));
                        return false;
                    }
                }
                else
                {
                    // With equal counts, every name in the workbook must exist in the model.
                    foreach (string wymiar in wymiary)
                        if (!modelWymiary.Contains(wymiar))
                        { // błąd krytyczny brak wymiaru w modelu
                            Lib.Komunikaty.ShowError(Lang("BledneMapowanieUsunietoWymiar", wymiar));
                            return false;
                        }
                }
                // Any stored measure missing from the model fails the check.
                foreach (string miara in miary)
                    if (!modelMiary.Contains(miara))
                    { // błąd krytyczny -> usunieta miara
                        Lib.Komunikaty.ShowError(Lang("BledneMapowanieUsunietaMiara", miara));
                        return false;
                    }
            }

            return true;
        }

        #endregion

        #region Metody prywatne
        /// <summary>
        /// Recursively appends copies of every child of kopiowanyElement under drzewo, keeping
        /// Value and Tag; the node kopiowanyElement itself is not copied.
        /// </summary>
        private void KopiujDrzewoWartosci(Tree drzewo, Tree kopiowanyElement)
        {
            foreach (Tree tree in kopiowanyElement.Nodes)
            {
                Tree t = new Tree(tree.Value, tree.Tag);
                // The child's subtree is filled before the copy is attached to its parent.
                if (tree.Nodes.Count > 0)
                    KopiujDrzewoWartosci(t, tree);
                drzewo.Nodes.Add(t);
            }
        }

        /// <summary>
        /// Depth-first search over each top-level node; returns the first node whose attribute has
        /// the given SQL name, or null.
        /// </summary>
        private Node ZnajdzWymiarWDrzewie(TreeModel wymiary, string nazwaSql)
        {
            foreach (Node node in wymiary.Nodes)
            {
                Node nWymiar = ZnajdzWymiar(node, nazwaSql);
                if (nWymiar != null)
                    return nWymiar;
            }
            return null;
        }
        private Node ZnajdzWymiar(Node node, string nazwaSql)
        {
            // Every node in the tree must carry a WymiarNode in AdvNode.Tag: a different type
            // throws InvalidCastException and a null tag throws NullReferenceException.
            if (((WymiarNode)node.AdvNode.Tag).AtrybutWymiaru.NazwaSQL == nazwaSql)
                return node;
            else
            {
                foreach (Node n in node.Nodes)
                {
                    Node nWymiar = ZnajdzWymiar(n, nazwaSql);
                    if (nWymiar != null)
                        return nWymiar;
                }
                return null;
            }
        }
        #endregion

        #region Serializacja
        /// <summary>
        /// Builds the XML under a root "daneSkoroszytu"; the node names written here are the same
        /// ones Deserialize checks, so renaming one breaks loading.
        /// </summary>
        public XmlSerializer Serialize()
        {
            XmlSerializer xml = new XmlSerializer();

            XmlNode daneSkoroszytu = xml.CreateNode((XmlNode)null, "daneSkoroszytu", null);
            xml.CreateNode(daneSkoroszytu, "listaMapowan", _listaMapowan);
            xml.CreateNode(daneSkoroszytu, "listaMapowanDynamicznych", _listaMapowanDynamicznych);
            xml.CreateNode(daneSkoroszytu, "listaZrodel", _listaZrodel);
            if (_listaElementowPublikacji != null)
                xml.CreateNode(daneSkoroszytu, "listaElementowPublikacji", _listaElementowPublikacji);
            xml.CreateNode(daneSkoroszytu, "kolejnoscPrzeliczaniaArkuszy", _kolejnoscPrzeliczaniaArkuszy);
            xml.CreateNode(daneSkoroszytu, "formularzeAsystentaImportu", _formularzeAsystentaImportu);

            xml.CreateNode(daneSkoroszytu, "OznaczKomorkiKolorem", _oznaczKomorkiKolorem);
            xml.CreateNode(daneSkoroszytu, "OznaczKomorkiKolorem_Index", _oznaczKomorkiKoloremIndex);
            xml.CreateNode(daneSkoroszytu, "OznaczKomorkiIkona", _oznaczKomorkiIkona);
            xml.CreateNode(daneSkoroszytu, "OznaczKomorkiIkona_Index", _oznaczKomorkiIkonaIndex);
            xml.CreateNode(daneSkoroszytu, "DomyslneZrodlo", _domyslneZrodlo);
            return xml;
        }
        /// <summary>
        /// Rebuilds an instance from XML for the given workbook; children of the root with names it
        /// does not know are ignored, and lists are filled through the same methods used at
        /// runtime.
        /// </summary>
        public static DaneSkoroszytu Deserialize(Object workbook, string xml, Dictionary<string, string> _listaWpisow)
        {
            XmlSerializer x = new XmlSerializer();
            x.LoadXml(xml);
            DaneSkoroszytu daneSkoroszytu = new DaneSkoroszytu(workbook, _listaWpisow);

            foreach (XmlNode n in x.ChildNodes[0])
            {
                if (n.Name == "listaMapowan")
                    foreach (XmlNode child in n.ChildNodes)
                    {
                        // Each entry has a "key" child with the hash and a "value" child with the
                        // record; entries whose record deserializes to null are skipped.
                        ZmapowanyMireMex zsz = ZmapowanyMireMex.Deserialize(null, x, x.GetChild(child, "value"));
                        if (zsz != null)
                        {
                            // Passing true keeps the hash out of the changed list, so loading
                            // alone never triggers name rebuilding.
                            daneSkoroszytu.DodajZmapowanyMireMex(x.GetAsString(child, "key"),
                                zsz, true);
                            zsz.Zmodyfikowany = false;
                        }
                    }
                if (n.Name == "listaMapowanDynamicznych")
                    foreach (XmlNode child in n.ChildNodes)
                    {
                        SzczegolyMapowaniaDynamicznego smd = SzczegolyMapowaniaDynamicznego.Deserialize(null, x, child);
                        if (smd != null)
                            daneSkoroszytu.DodajMapowanieDynamiczne(smd);
                    }
                if (n.Name == "listaZrodel")
                    foreach (XmlNode child in n.ChildNodes)
                        if (child.ChildNodes.Count == 2 && child.ChildNodes[0].Name == "key" && child.ChildNodes[1].Name == "value")
                        {
                            XmlNode key = child.ChildNodes[0];
                            XmlNode value = child.ChildNodes[1];
                            // A value with no typZrodla attribute is skipped.
                            if (value.Attributes["typZrodla"] != null)
                            {
                                IZrodlo zrodlo;
                                switch (value.Attributes["typZrodla"].Value)
                                {
                                    // Each source type is accepted under two type names; unknown
                                    // names fall to default and the source is dropped. For a
                                    // repeated NazwaUniq the first source is kept.
                                    case "MireMex.Model.ZrodloDanych": // zgodnosc wsteczna
                                    case "MireMex.Model.Zrodla.ZrodloDanych":
                                        zrodlo = ZrodloDanych.Deserialize(null, x, value);
                                        if (zrodlo != null && !daneSkoroszytu.ListaZrodel.ContainsKey(zrodlo.NazwaUniq))
                                            daneSkoroszytu.ListaZrodel.Add(zrodlo.NazwaUniq, zrodlo);
                                        break;
                                    case "MireMex.Model.ZrodloKostek": // zgodnosc wsteczna
                                    case "MireMex.Model.Zrodla.ZrodloKostek":
                                        zrodlo = ZrodloKostek.Deserialize(null, x, value);
                                        if (zrodlo != null && !daneSkoroszytu.ListaZrodel.ContainsKey(zrodlo.NazwaUniq))
                                            daneSkoroszytu.ListaZrodel.Add(zrodlo.NazwaUniq, zrodlo);
                                        break;
                                    case "MireMex.Model.ZrodloModel":
                                    case "MireMex.Model.Zrodla.ZrodloModel":
                                        zrodlo = ZrodloModel.Deserialize(null, x, value);
                                        if (zrodlo != null && !daneSkoroszytu.ListaZrodel.ContainsKey(zrodlo.NazwaUniq))
                                            daneSkoroszytu.ListaZrodel.Add(zrodlo.NazwaUniq, zrodlo);
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                if (n.Name == "kolejnoscPrzeliczaniaArkuszy")
                    foreach (XmlNode child in n.ChildNodes)
                    {
                        // Repeated sheet names are kept once, in first-seen order.
                        if (!daneSkoroszytu._kolejnoscPrzeliczaniaArkuszy.Contains(child.InnerText))
                            daneSkoroszytu.KolejnoscPrzeliczaniaArkuszy.Add(child.InnerText);
                    }
                if (n.Name == "formularzeAsystentaImportu")
                {
                    // The list is replaced, not merged, and every child is appended as Deserialize
                    // returns it.
                    daneSkoroszytu.FormularzeAsystentaImportu = new List<FormularzAsystentaImportu>();
                    foreach (XmlNode child in n.ChildNodes)
                        daneSkoroszytu.FormularzeAsystentaImportu.Add(FormularzAsystentaImportu.Deserialize(x, child));
                }
                if (n.Name == "listaElementowPublikacji")
                {
                    daneSkoroszytu.ListaElementowPublikacji = new List<ElementPublikacji>();
                    foreach (XmlNode child in n.ChildNodes)
                        daneSkoroszytu.ListaElementowPublikacji.Add(ElementPublikacji.Deserialize(x, child));
                }
            }

            // The scalar settings are read from the root by name after the loop.
            daneSkoroszytu.OznaczKomorkiKolorem = x.GetAsBool(x.ChildNodes[0], "OznaczKomorkiKolorem");
            daneSkoroszytu.OznaczKomorkiKoloremIndex = x.GetAsInt(x.ChildNodes[0], "OznaczKomorkiKolorem_Index");
            daneSkoroszytu.OznaczKomorkiIkona = x.GetAsBool(x.ChildNodes[0], "OznaczKomorkiIkona");
            // Enum.Parse throws if the stored text is neither a member name nor a number.
            daneSkoroszytu.OznaczKomorkiIkonaIndex = (IkonaWyroznieniaKomorki)Enum.Parse(typeof(IkonaWyroznieniaKomorki), x.GetAsString(x.ChildNodes[0], "OznaczKomorkiIkona_Index"));
            daneSkoroszytu.DomyslneZrodlo = x.GetAsString(x.ChildNodes[0], "DomyslneZrodlo");

            // Fixes the stored order against the workbook's current sheets.
            daneSkoroszytu.PoprawKolejnoscPrzeliczaniaArkuszy(workbook);

            // Reset because DodajZmapowanyMireMex raised both flags while records were being
            // loaded.
            daneSkoroszytu.DokonanoZmian = false;
            daneSkoroszytu.DokonanoZmianMapowaniaNaModele = false;

            return daneSkoroszytu;
        }
        /// <summary>
        /// Encodes text as UTF-8, gzips it, prefixes the compressed bytes with the 4-byte length of
        /// the uncompressed UTF-8 data, and returns Base64. Example: "abc" is 3 bytes, so the
        /// prefix holds 3. The Base64 alphabet has only letters, digits, "+", "/" and "=", so
        /// Zapisz can cut the result anywhere.
        /// </summary>
        public static string Compress(string text)
        {
            byte[] buffer = UTF8Encoding.UTF8.GetBytes(text);

            var memoryStream = new MemoryStream();
            // leaveOpen = true keeps memoryStream usable after the gzip stream is disposed, which
            // flushes the final compressed block.
            using (GZipStream gZipStream = new GZipStream(memoryStream, CompressionMode.Compress, true))
            {
                gZipStream.Write(buffer, 0, buffer.Length);
            }

            // Rewinds so the Read below copies from the first compressed byte.
            memoryStream.Position = 0;

            var compressedData = new byte[memoryStream.Length];
            memoryStream.Read(compressedData, 0, compressedData.Length);

            var gZipBuffer = new byte[compressedData.Length + 4];
            Buffer.BlockCopy(compressedData, 0, gZipBuffer, 4, compressedData.Length);
            // The length is written in BitConverter's machine byte order; Decompress reads it back
            // with BitConverter.ToInt32 in the same order.
            Buffer.BlockCopy(BitConverter.GetBytes(buffer.Length), 0, gZipBuffer, 0, 4);
            return Convert.ToBase64String(gZipBuffer);
        }

        /// <summary>
        /// Reverses Compress: Base64-decodes, reads the 4-byte length, puts the remaining bytes in
        /// a stream and inflates them into a buffer of exactly that length.
        /// </summary>
        public static string Decompress(string compressedText)
        {
            byte[] gZipBuffer = Convert.FromBase64String(compressedText);
            using (var memoryStream = new MemoryStream())
            {
                int dataLength = BitConverter.ToInt32(gZipBuffer, 0);
                // Skips the 4-byte prefix so the stream starts at the gzip data.
                memoryStream.Write(gZipBuffer, 4, gZipBuffer.Length - 4);

                var buffer = new byte[dataLength];

                memoryStream.Position = 0;
                using (var gZipStream = new GZipStream(memoryStream, CompressionMode.Decompress))
                {
                    int offset = 0, read;
                    // Read may return fewer bytes than asked, so it loops until the buffer is full
                    // or Read returns 0.
                    while (offset < buffer.Length && (read = gZipStream.Read(buffer, offset, buffer.Length - offset)) > 0)
                        offset += read;
                }

                // The whole buffer, sized by the stored length, is decoded as UTF-8.
                return Encoding.UTF8.GetString(buffer);
            }
        }
        #endregion
    }
}
