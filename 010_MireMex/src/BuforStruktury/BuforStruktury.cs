/*
 * Caches the structure of OLAP cubes read over ADOMD.NET from Analysis Services or local cube
 * sources, and answers name lookups against it. Measures, dimensions, hierarchies and levels are
 * read once per cube; hierarchy members are fetched later, either a whole hierarchy at a time or
 * one parent's children at a time. Cubes sit in a dictionary keyed by server address or file
 * location, catalog and cube name, and are created on first lookup through ZnajdzKostke, which
 * throttles retries after a failed connection. Every server round trip follows one order: Polacz
 * stores the connection in the shared static field, a loader runs MDX on it, and Rozlacz
 * disconnects and clears the field. Most public entry points enter the Blokada monitor and call a
 * private worker, so workers can call each other without locking again.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.AnalysisServices.AdomdClient;
using Microsoft.AnalysisServices;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using MireMex.BuforStruktury.Obiekty;
using Aga.Controls.Tree;
using Common;
using System.Threading;
using MireMex.Model.Serwery;
using MireMex.Model.Zrodla;
using Lib;
using Lib.LogObjects;

namespace MireMex.BuforStruktury
{
    /// <summary>
    /// klasa odpowiedzialna za zarzadzanie struktura hierarchii wymiarów z Analysis Services
    /// </summary>
    public static class BuforStruktury
    {
        /// <summary>
        /// Message lookup for this class; every user-facing error text here comes from Lang.GetMsg
        /// with a key, sometimes with format arguments such as the cube or hierarchy name.
        /// </summary>
        public static readonly IManagerJezykow Lang = MenadzerJezykow.ForClass(typeof(BuforStruktury));

        /// <summary>
        /// Time of the last failed load per source. Zaladuj skips any new attempt for the same
        /// source within 60 seconds of the stored time, so ZnajdzKostke returns null instead of
        /// reconnecting. Entries are only overwritten, never removed.
        /// </summary>
        private static readonly Dictionary<IZrodlo, DateTime> OstatnieBledneProbyPolaczenia = new Dictionary<IZrodlo, DateTime>();

        /// <summary>
        /// Object that the public entry points pass to Monitor.Enter and Monitor.Exit; it guards
        /// the cube dictionary, the shared connection field and the cached trees.
        /// </summary>
        private static readonly object Blokada = "";

        //powyzej tej liczby obiektow nie beda zaciagane (trzeba uzyc funkcji MDX)
        public static long MAKS_LICZBA_OBIEKTOW = 50000;

        //powyzej tej liczby dzieci nie beda zaciagane (filtry nie beda wspolpracowac z tym obiektem)
        public static long MAKS_LICZBA_DZIECI = 50000;

        /// <summary>
        /// Joins dimension and hierarchy names and member path segments. The string overload of
        /// ZawieraObiekt splits on it, and the array overload uses it for message text; a name that
        /// itself contains it splits into extra parts.
        /// </summary>
        public static string SEPARATOR = "|";

        /// <summary>
        /// Separator between the three parts of a cube cache key built by ZbudujKlucz.
        /// </summary>
        public static string SEPARATOR_KLUCZA = "~;~";

        /// <summary>
        /// biezace polaczenie z serwerem kostek
        /// </summary>
        private static ISerwerKostek _polaczenie;

        /// <summary>
        /// lista dostepnych kostek
        /// </summary>
        private static readonly Dictionary<String, Kostka> kostki = new Dictionary<string, Kostka>();

        /// <summary>
        /// lista dostepnych kostek
        /// </summary>
        public static Dictionary<String, Kostka> Kostki
        {
            // Returns the live cache dictionary itself, so changes made through it affect every
            // later lookup; reading it does not take Blokada.
            get
            {
                return kostki;
            }
        }

        /// <summary>
        /// nawiazuje polaczenie z serwerem AS na ktorym jest zainstalowana kostka.
        /// </summary>
        /// <param name="zrodlo">zrodlo kostki wskazujace serwer</param>
        public static void Polacz(IZrodlo zrodlo)
        {
            // Rejects a missing source, or one without a server, with ArgumentException before
            // anything is stored in _polaczenie.
            if (zrodlo == null)
                throw new ArgumentException(Lang.GetMsg("NiePodanoZrodlaKostek"));
            if (zrodlo.Serwer == null)
                throw new ArgumentException(Lang.GetMsg("PodaneZrodloKostekNieMaPrzypisanegoSerwera"));

            PolaczZdalnie(zrodlo);
        }

        /// <summary>
        /// Nawiązuje połączenie co zewnętrznego serwera AS
        /// </summary>
        /// <param name="iserwer"></param>
        private static void PolaczZdalnie(IZrodlo iserwer)
        {            
            // Overwrites the shared connection field. A null result means the source is not
            // AnalysisServices, not LocalCube, and not a Model source with an OLAP cube, and it is
            // reported as an invalid source type.
            _polaczenie = PobierzSerwerZeZrodla(iserwer);

            if (_polaczenie == null)
                throw new Exception(Lang.GetMsg("ZrodloDlaKostkiJestNieprawidlowegoTypu"));

            // Opens the connection on the source's catalog; success is not taken from this call
            // but checked with Polaczony right after.
            _polaczenie.Polacz(iserwer.Katalog, true);
            
            if (!_polaczenie.Polaczony())
                throw new Exception(Lang.GetMsg("NieUdaloSiePolaczycZSerwerem", _polaczenie.NazwaSerwera));
        }

        /// <summary>
        /// kończy połączenie z serwerem
        /// </summary>
        private static void Rozlacz()
        {
            // Rozlacz and Revert are attempted only when a connection is stored; any exception
            // from them is logged and swallowed, so the field is cleared regardless.
            try
            {
                if (_polaczenie != null)
                {
                    _polaczenie.Rozlacz();
                    Tozsamosci.Instance.Revert();
                }
            }
            catch (Exception e)
            {
                Log.Add(typeof(BuforStruktury), Kategoria.Blad, "", e);
            }
            // A null field marks that no connection is open. The loaders read
            // _polaczenie.Connection without a null check, so they must run after Polacz and
            // before this point.
            _polaczenie = null;
            // Forces a full garbage collection after every disconnect, which happens once per
            // server round trip.
            GC.Collect();
        }

        /// <summary>
        /// laduje cala strukture wymiaru
        /// </summary>
        /// <param name="w"></param>
        public static void ZaladujCalyWymiar(Wymiar w)
        {
            // Full load of every matching hierarchy, not only the first level. Returns at once
            // when the dimension is already marked Zaladowany; failures are logged as warnings,
            // not thrown.
            ZaladujWymiar(w, false);
        }

        #region Zaladuj

        /// <summary>
        /// laduje strukture wszystkich wymiarow dla okreslonego serwera i kostki.
        /// </summary>
        /// <param name="iserwer"></param>
        private static void Zaladuj(IZrodlo iserwer)
        {
            // Throttle: within 60 seconds of a recorded failure for this source, the method
            // returns without loading and leaves the cache unchanged. A failure recorded at time t
            // makes a call at t+59 s return here, while a call at t+60 s tries again.
            if (OstatnieBledneProbyPolaczenia.ContainsKey(iserwer) &&
                DateTime.Now.Subtract(OstatnieBledneProbyPolaczenia[iserwer]).TotalSeconds < 60)
                return;
            else
            {
                try
                {
                    // Connect, read the cube metadata and disconnect; a failure in any of the
                    // three steps goes to the catch below.
                    Polacz(iserwer);
                    ZaladujZdalny(iserwer);
                    Rozlacz();
                }
                catch (Exception e)
                {
                    Log.Add(typeof(BuforStruktury), Kategoria.Blad, "Wystąpił problem z połączeniem!", e);
                    // The error is shown to the user and also rethrown, wrapped in a generic
                    // connection message, so callers such as ZnajdzKostke see the exception as
                    // well.
                    Komunikaty.ShowError(Lang.GetMsg("WystapilProblemZPolaczeniem"), e);
                    try
                    {
                        // Second disconnect attempt, since the failure may have come after Polacz
                        // stored a connection. Its own errors are ignored so that the failure time
                        // is still recorded.
                        Rozlacz();
                    }
                    catch
                    {
                    }
                    
                    // Records or refreshes the failure time that the check at the top compares
                    // against.
                    if (OstatnieBledneProbyPolaczenia.ContainsKey(iserwer))
                        OstatnieBledneProbyPolaczenia[iserwer] = DateTime.Now;
                    else OstatnieBledneProbyPolaczenia.Add(iserwer, DateTime.Now);
                    throw new Exception(Lang.GetMsg("WystapilProblemZPolaczeniem"), e);
                }
            }
        }

        /// <summary>
        /// zaladuje tylko wybrane kostki
        /// </summary>
        /// <param name="iserwer"></param>
        private static void ZaladujZdalny(IZrodlo iserwer)
        {
            // Reads the server object from the source again and stores it in the shared field; the
            // cube list below is read from its Connection.
            _polaczenie = PobierzSerwerZeZrodla(iserwer);
            if (_polaczenie == null)
                throw new Exception(Lang.GetMsg("NieprawidloweZrodloDanychDlaKostki"));

            if (string.IsNullOrEmpty(iserwer.ObiektDanych))
                throw new Exception(Lang.GetMsg("ZrodloDanychNieMaPodanejNazwyKostki"));
            // The wanted cube name is trimmed and lowercased, and server cube names are lowercased
            // before comparing, so matching ignores case.
            string nazwa = iserwer.ObiektDanych.Trim().ToLower();

            foreach (CubeDef cube in _polaczenie.Connection.Cubes)
            {
                // Only objects of type Cube are considered; other entries in the Cubes collection
                // are skipped.
                if (cube.Type != CubeType.Cube)
                    continue;

                string cdn = cube.Name.ToLower();
                // Skips every cube except the requested one, and also any name starting with '$'.
                if (cdn != nazwa || cdn.StartsWith("$"))
                    continue;

                // Same key that ZnajdzKostke uses, so the cube stored here is the one that later
                // lookups for this source hit.
                string klucz = ZbudujKlucz(iserwer);

                Kostka kostkaObj;
                // An existing Kostka is reused and only refreshed; a new one is named with the
                // lowercased server name.
                if (kostki.ContainsKey(klucz))
                    kostkaObj = kostki[klucz];
                else
                {
                    kostkaObj = new Kostka(cdn);
                    kostki.Add(klucz, kostkaObj);
                }
                kostkaObj.Zrodlo = iserwer;
                kostkaObj.LadowanaZdalnie = true;
                // The connection string is copied onto the cube while the connection is still
                // open.
                kostkaObj.ConnectionString = _polaczenie.Connection.ConnectionString;

                // Measures are read only when the cube has none yet, so reloading an existing
                // Kostka does not duplicate them.
                if (kostkaObj.Miary.Count == 0)
                {
                    foreach (Microsoft.AnalysisServices.AdomdClient.Measure measure in cube.Measures)
                    {
                        // Names are stored lowercased for lookups, the original spelling goes to
                        // NazwaWyswietlana and the server unique name to NazwaUnikalna.
                        // Dimensions, hierarchies, levels and members below follow the same
                        // pattern.
                        Obiekty.Measure m = new
                            Obiekty.Measure(measure.Name.ToLower());
                        m.NazwaWyswietlana = measure.Name;
                        m.Kostka = kostkaObj;
                        m.NazwaUnikalna = measure.UniqueName;

                        kostkaObj.Miary.Add(m);
                    }
                }

                foreach (Dimension dimension in cube.Dimensions)
                {
                    // The measures dimension is skipped both by type and by name, so it never
                    // appears in Wymiary.
                    if (dimension.DimensionType == DimensionTypeEnum.Measure)
                        continue;

                    if (dimension.Name.ToLower() == "measures")
                        continue;

                    // Each remaining dimension gets a new Wymiar appended to the cube. Members are
                    // not read here, only hierarchies and levels.
                    Wymiar wymiar_obiekt = new Wymiar(dimension.Name.ToLower());

                    wymiar_obiekt.NazwaWyswietlana = dimension.Name;
                    wymiar_obiekt.Kostka = kostkaObj;
                    wymiar_obiekt.NazwaUnikalna = dimension.UniqueName;
                    kostkaObj.Wymiary.Add(wymiar_obiekt);

                    foreach (Hierarchy hierarchy in dimension.Hierarchies)
                    {
                        string nazwa_hierarchii = hierarchy.Name.ToLower();
                        string unikalna_nazwa_hierarchii = hierarchy.UniqueName;
                        // Hierarchies keep their server unique name. The MDX built later in this
                        // class concatenates it directly, for example into '<unique
                        // name>.Members'.
                        Hierarchia hierarchia_obiekt = new Hierarchia(nazwa_hierarchii, unikalna_nazwa_hierarchii);
                        hierarchia_obiekt.NazwaWyswietlana = hierarchy.Name;
                        hierarchia_obiekt.Wymiar = wymiar_obiekt;
                        wymiar_obiekt.Hierarchie.Add(hierarchia_obiekt);
                        
                        //ladujemy tutaj tylko poziomy, nie musimy zaciagac nic wiecej,
                        //reszta do zaciagniecia dynamicznie po otwarciu wezla
                        foreach (Level level in hierarchy.Levels)
                        {
                            // Skipping '(All)' makes Poziomy[0] the first level below it. The
                            // member loaders rely on this: they map a member at LevelDepth d to
                            // Poziomy[d - 1], so a depth-2 member gets Poziomy[1].
                            if (level.Name.ToLower() == "(all)") //pomijamy poziom (All)
                                continue;

                            Poziom pziomObj = new Poziom();
                            pziomObj.Nazwa = level.Name.ToLower();
                            pziomObj.NazwaWyswietlana = level.Name;
                            pziomObj.NazwaUnikalna = level.UniqueName;

                            hierarchia_obiekt.Poziomy.Add(pziomObj);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Picks the cube server for a source. AnalysisServices and LocalCube sources use their
        /// Serwer cast with 'as'; Model sources use the server of their OLAP cube. Returns null for
        /// any other source type, for a Model source without an OLAP cube, and when Serwer is not
        /// an ISerwerKostek. It opens no connection.
        /// </summary>
        public static Model.Serwery.ISerwerKostek PobierzSerwerZeZrodla(IZrodlo izrodlo)
        {
            Model.Serwery.ISerwerKostek result = null;

            if (izrodlo.TypZrodla == TypZrodla.AnalysisServices || izrodlo.TypZrodla == TypZrodla.LocalCube)
                result = izrodlo.Serwer as Model.Serwery.ISerwerKostek;
            else if (izrodlo.TypZrodla == TypZrodla.Model && ((ZrodloModel)izrodlo).KostkaOLAP != null)
                result = ((ZrodloModel)izrodlo).KostkaOLAP.SerwerKostek;

            return result;
        }

        /// <summary>
        /// laduje informacje o zawartosci hierarchii.
        /// </summary>
        /// <param name="hierarchia"></param>
        /// <param name="h"></param>
        /// <param name="tylkoPierwszyPoziom"></param>
        private static void ZaladujHierarchieZdalnie(Hierarchia hierarchia, Hierarchy h, bool tylkoPierwszyPoziom)
        {
            // Full mode first checks every level's MemberCount. If any level exceeds
            // MAKS_LICZBA_OBIEKTOW, the hierarchy is flagged ZaDuzoObiektow and nothing is read,
            // so formula lookups later fail with code 106 or 107. With the default 50000, one
            // level of 60000 members stops the load.
            if (!tylkoPierwszyPoziom)
            {
                foreach (Level level in h.Levels)
                    if (level.MemberCount > MAKS_LICZBA_OBIEKTOW)
                    {
                        hierarchia.ZaDuzoObiektow = true;
                        return;
                    }
            }

            if (tylkoPierwszyPoziom)
            {
                // First-level mode does work only for a hierarchy that has levels, and only while
                // PierwszyPoziomZaladowany is still false.
                if (hierarchia.Poziomy.Count > 0 && !hierarchia.PierwszyPoziomZaladowany)
                {
                    // Counts the children of the hierarchy's own unique name, because a null
                    // object name falls back to it. A failed count returns int.MinValue, which
                    // never exceeds the limit and so takes the else branch.
                    int liczbaDzieci = PobierzLiczbeDzieci(hierarchia, null);

                    if (liczbaDzieci > MAKS_LICZBA_DZIECI)
                    {
                        // Too many top-level children: the hierarchy is flagged and the first
                        // level stays not loaded, so PrzetlumaczNaWezel runs this check again on
                        // its next lookup.
                        hierarchia.ZaDuzoDzieci = true;
                        hierarchia.PierwszyPoziomZaladowany = false;
                    }
                    else
                    {
                        // This branch adds no members. It clears ZaDuzoObiektow, and it sets
                        // PierwszyPoziomZaladowany only for a hierarchy without server levels.
                        hierarchia.ZaDuzoObiektow = false;
                        if (h.Levels.Count == 0)
                            hierarchia.PierwszyPoziomZaladowany = true;

                    }
                }
            }
            else
            {
                using (AdomdCommand command = _polaczenie.Connection.CreateCommand())
                {
                    // Selects every member of the hierarchy on rows, with a calculated measure on
                    // columns; the FROM target is the value of Properties[2] of the server
                    // hierarchy. The Members set comes back in hierarchy order, each parent before
                    // its children, and the parents array below depends on that.
                    command.CommandText = "WITH MEMBER [Measures].[poziom] AS '" + hierarchia.NazwaUnikalna +
                                          ".CurrentMember.Level.NAME' " +
                                          " SELECT " +
                                          " {[Measures].[poziom]} on 0, {" + hierarchia.NazwaUnikalna + ".Members} ON 1 " +
                                          " FROM [" + h.Properties[2].Value + "]";

                    //szukamy miejsca, do ktorego dolaczyc wezel
                    var parents = new INode<Obiekt>[h.Levels.Count];
                    // parents[d] holds the latest node placed at depth d. Slot 0 is the tree's own
                    // root node, so depth-1 members attach directly under it. The array has one
                    // slot per server level, including (All).
                    parents[0] = hierarchia.DrzewoObiektow.Root;

                    CellSet cellset = command.ExecuteCellSet();
                    foreach (Position position in cellset.Axes[1].Positions)
                    {
                        Member member = position.Members[0];
                        int level = member.LevelDepth;

                        // A depth-0 member, normally the All member, is not added as a child. It
                        // becomes hierarchia.Root and is passed with the tree root node to
                        // Kostka.DodajElement under its unique name; only the first such member is
                        // kept.
                        if (level == 0)
                        {
                            if (hierarchia.Root == null)
                            {
                                Obiekt obiekt = new Obiekt(member.Caption.ToLower());
                                obiekt.NazwaUnikalna = member.UniqueName;
                                obiekt.Hierarchia = hierarchia;
                                obiekt.ZaladowanoDzieci = true;
                                obiekt.NazwaWyswietlana = member.Caption;

                                hierarchia.Root = obiekt;
                                hierarchia.Wymiar.Kostka.DodajElement(hierarchia.DrzewoObiektow.Root, obiekt.NazwaUnikalna);
                            }
                        }
                        else
                        {
                            // The parent is the most recent node one level up. For members
                            // arriving as All (0), 2023 (1), Q1 (2), Q2 (2): 2023 attaches to
                            // parents[0] and sets parents[1], and both quarters attach to
                            // parents[1].
                            INode<Obiekt> parent = parents[level - 1];
                            // A member already in the cube index is reused instead of being added
                            // again, and it still becomes the parent of its own descendants.
                            INode<Obiekt> existing = hierarchia.Wymiar.Kostka.PobierzElement(member.UniqueName);
                            if (existing == null)
                            {
                                Obiekt obiekt = new Obiekt(member.Caption.ToLower());
                                obiekt.NazwaUnikalna = member.UniqueName;
                                obiekt.Hierarchia = hierarchia;
                                // ZaladowanoDzieci is set because the whole hierarchy is read
                                // here, so child loading skips these nodes later.
                                obiekt.ZaladowanoDzieci = true;
                                obiekt.NazwaWyswietlana = member.Caption;
                                // The level is assigned only when Poziomy has an entry for this
                                // depth.
                                if (member.LevelDepth > 0 && member.LevelDepth <= hierarchia.Poziomy.Count)
                                    obiekt.Poziom = hierarchia.Poziomy[member.LevelDepth - 1];

                                // The node returned by AddChild, not the Obiekt, is what goes into
                                // the index and the parents array.
                                existing = parent.AddChild(obiekt);
                                hierarchia.Wymiar.Kostka.DodajElement(existing);
                            }
                            hierarchia.PierwszyPoziomZaladowany = true;
                            parents[level] = existing;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// laduje strukture jednego wymiaru z serwera
        /// </summary>
        /// <param name="w"></param>
        /// <param name="tylkoPierwszyPoziom"></param>
        private static void ZaladujWymiarZdalnie(Wymiar w, bool tylkoPierwszyPoziom)
        {
            // Needs an open shared connection. The server cube is looked up by the Kostka's name,
            // which ZaladujZdalny stored lowercased; a null result skips the whole load silently.
            CubeDef kostkaAdomd = _polaczenie.Connection.Cubes[w.Kostka.Nazwa];
            if (kostkaAdomd != null)
                foreach (Dimension dimension in kostkaAdomd.Dimensions)
                {                
                    // Only dimensions whose name matches the Wymiar are processed. Inside them,
                    // each server hierarchy is loaded into every local hierarchy whose name
                    // matches it.
                    if (!w.SprawdzNazwe(dimension.Name))
                        continue;

                    foreach (Hierarchy hierarchy in dimension.Hierarchies)
                    {
                        foreach (Hierarchia hierarchia in w.Hierarchie)
                        {
                            if (hierarchia.SprawdzNazwe(hierarchy.Name))
                                ZaladujHierarchieZdalnie(hierarchia, hierarchy, tylkoPierwszyPoziom);
                        }
                    }

                    // Only a full load marks the dimension as loaded. The flag is set even when a
                    // hierarchy stopped early on ZaDuzoObiektow, so ZaladujWymiar does not try
                    // that dimension again.
                    if (!tylkoPierwszyPoziom)
                        w.Zaladowany = true;
                }
        }

        /// <summary>
        /// Loads one dimension in its own connection. Returns at once when Zaladowany is set, logs
        /// any failure as a warning instead of throwing, and always disconnects in the finally
        /// block, even when Polacz failed. Callers learn whether anything was loaded only by
        /// checking the cache afterwards.
        /// </summary>
        private static void ZaladujWymiar(Wymiar w, bool tylkoPierwszyPoziom = false)
        {
            if (w.Zaladowany)
                return;

            try
            {
                try
                {
                    Polacz(w.Kostka.Zrodlo);
                    ZaladujWymiarZdalnie(w, tylkoPierwszyPoziom);
                }
                catch (Exception e)
                {
                    Log.Add(typeof(BuforStruktury), Kategoria.Ostrzezenie, "Nie udało się załadować struktury wymiaru " + w.NazwaUnikalna, e);
                }
            }
            finally
            {
                Rozlacz();
            }
        }

        /// <summary>
        /// Fetches the direct children of one member, or of the hierarchy when obiekt is empty, as
        /// new Obiekt instances not yet attached to any tree. member receives the server member
        /// that owns them: for a childless member, the member itself from a SELECT of it alone;
        /// otherwise the Parent of the first child. It stays null when the query returns no
        /// positions. zaDuzoDzieci only reports the count against MAKS_LICZBA_DZIECI; all children
        /// are still read. Requires an open shared connection.
        /// </summary>
        private static IEnumerable<Obiekt> ZaladujDzieciMDX(Hierarchia h, string obiekt, out Member member, out bool zaDuzoDzieci)
        {
            member = null;

            if (string.IsNullOrEmpty(obiekt))
                obiekt = h.NazwaUnikalna;

            List<Obiekt> Elementy = new List<Obiekt>();

            int liczbaDzieci = PobierzLiczbeDzieci(h, obiekt);
            zaDuzoDzieci = liczbaDzieci > MAKS_LICZBA_DZIECI;

            // Only a count of exactly zero takes this branch, and the result list stays empty; a
            // failed count (int.MinValue) goes on to the children query.
            if (liczbaDzieci == 0)
            {
                string mdx = String.Format("SELECT {0} ON 0 FROM [{1}]", obiekt, h.Wymiar.Kostka.Nazwa);

                using (AdomdCommand command = _polaczenie.Connection.CreateCommand())
                {
                    command.CommandType = CommandType.Text;
                    command.CommandText = mdx;

                    CellSet cellset = command.ExecuteCellSet();
                    if (cellset.Axes.Count > 0 && cellset.Axes[0].Positions.Count > 0)
                        member = cellset.Axes[0].Positions[0].Members[0];
                }
            }
            else
            {
                string mdx = String.Format("SELECT {0}.children ON 0 FROM [{1}]", obiekt, h.Wymiar.Kostka.Nazwa);
                
                using (AdomdCommand command = _polaczenie.Connection.CreateCommand())
                {
                    command.CommandType = CommandType.Text;
                    command.CommandText = mdx;

                    CellSet cellset = command.ExecuteCellSet();
                    if (cellset.Axes.Count > 0 && cellset.Axes[0].Positions.Count > 0)
                    {
                        foreach (Position position in cellset.Axes[0].Positions)
                        {
                            Obiekt element = new Obiekt(position.Members[0].Caption.ToLower());
                            element.NazwaUnikalna = position.Members[0].UniqueName;
                            element.NazwaWyswietlana = position.Members[0].Caption;
                            element.Hierarchia = h;
                             if (position.Members[0].LevelDepth > 0 &&
                                position.Members[0].LevelDepth <= h.Poziomy.Count)
                                element.Poziom = h.Poziomy[position.Members[0].LevelDepth - 1];

                            Elementy.Add(element);
                        }

                        // All children share one parent, so the first child's Parent identifies
                        // the requested member on the server.
                        member = cellset.Axes[0].Positions[0].Members[0].Parent;
                    }
                }
            }
            return Elementy;
        }


        /// <summary>
        /// Attaches fetched children under an existing tree node and registers that node and every
        /// newly created child node in the cube index. Children for which root.Contains returns
        /// true are skipped, so a repeat call adds nothing new. A null root attaches nothing. The
        /// tree's data-less root node is neither registered nor marked. Any exception is logged and
        /// swallowed, and the caller goes on as if the attach had worked.
        /// </summary>
        private static void DolaczDzieci(Hierarchia h, INode<Obiekt> root, IEnumerable<Obiekt> dzieci)
        {
            try
            {
                if (root != null && root.Data != null)
                    h.Wymiar.Kostka.DodajElement(root);

                foreach (Obiekt child in dzieci)
                {
                     if (root != null && !root.Contains(child))
                     {
                         INode<Obiekt> created = root.AddChild(child);
                         if (created != null && created.Data != null)
                            h.Wymiar.Kostka.DodajElement(created);
                     }
                }
                if (root != null && root.Data != null)
                    root.Data.ZaladowanoDzieci = true;                
            }
            catch(Exception e)
            {
                Log.Add(typeof(BuforStruktury), Kategoria.Blad, "Wystąpił błąd podczas wykonywania metody DolaczDzieci", e);
            }
        }

        #endregion

        /// <summary>
        /// Locked entry for loading one member's children by source and hierarchy name.
        /// </summary>
        public static void ZaladujDzieci2(IZrodlo zrodlo, string hierarchia, string obiekt)
        {
            try
            {
                Monitor.Enter(Blokada);
                ZaladujDzieci2W(zrodlo, hierarchia, obiekt);
            }
            finally
            {
                Monitor.Exit(Blokada);
            }
        }

        private static void ZaladujDzieci2W(IZrodlo zrodlo, string hierarchia, string obiekt)
        {
            // Null arguments throw. An empty obiekt is allowed and means the hierarchy's top
            // level.
            if (zrodlo == null)
                throw new ArgumentException(Lang.GetMsg("PodanoPusteZrodlo"));
            if (hierarchia == null)
                throw new ArgumentException(Lang.GetMsg("PodanoPustaHierarchie"));
            if (obiekt == null)
                throw new ArgumentException(Lang.GetMsg("PodanoPustyObiekt"));

            // May load the cube metadata first. Returns without loading when the cube cannot be
            // found, for example within 60 seconds of a failed connection.
            Kostka kostka = ZnajdzKostke(zrodlo);
            if (kostka == null)
                return;
            Hierarchia h = kostka.ZnajdzHierarchie(hierarchia);

            ZaladujDzieci2W(h, obiekt);
        }

        /// <summary>
        /// Locked entry for when the Hierarchia is already known; ZaladujDzieci2W also calls it to
        /// load a missing ancestor.
        /// </summary>
        public static void ZaladujDzieci2(Hierarchia h, string obiekt)
        {
            try
            {
                Monitor.Enter(Blokada);
                ZaladujDzieci2W(h, obiekt);
            }
            finally
            {
                Monitor.Exit(Blokada);
            }
        }

        private static void ZaladujDzieci2W(Hierarchia h, string obiekt)
        {
            // A node whose children are already marked as loaded needs no server round trip.
            INode<Obiekt> node = h.ZnajdzWezel(obiekt);
            if (node != null && node.Data != null && node.Data.ZaladowanoDzieci)
                return; // dzieci dla tego obietku i tak zostaly juz zaladowane
            try
            {
                // Opens the shared connection; the finally block below always closes it.
                Polacz(h.Wymiar.Kostka.Zrodlo);

                string nazwa = obiekt;

                Member parent;
                bool zaDuzoDzieci;
                // parent is the server member the children belong to, which is the requested
                // member itself whether or not it has children.
                IEnumerable<Obiekt> dzieci = ZaladujDzieciMDX(h, nazwa, out parent, out zaDuzoDzieci);

                // When the tree already has a node for that member, the children simply go under
                // it.
                INode<Obiekt> n2 = h.ZnajdzWezel(parent.UniqueName);

                if (n2 != null)
                {
                    DolaczDzieci(h, n2, dzieci);
                }
                else
                { 
                    // Otherwise the missing node is created by first loading its server parent's
                    // children, recursively up to a member already in the tree. A member without a
                    // server parent is the top, so its children go under the tree root. The nested
                    // call re-enters Blokada on the same thread and ends with its own Rozlacz, so
                    // after it only in-memory work remains. Asking for Q1's children before Q1 is
                    // in the tree loads its year's children, which creates Q1's node, and then
                    // looks Q1 up again.
                    if (parent.Parent != null)
                    {
                        ZaladujDzieci2(h, parent.Parent.UniqueName);
                        n2 = h.ZnajdzWezel(parent.UniqueName);
                    }
                    else
                        n2 = h.DrzewoObiektow.Root;

                    DolaczDzieci(h, n2, dzieci);
        
                    // Loading the top member's children counts as loading the first level.
                    if (parent.Parent == null)
                        h.PierwszyPoziomZaladowany = true;

                    // The tree root has no Data. In that case a top member's children mark the
                    // hierarchy's Root object instead, which is created from the server member
                    // when the hierarchy has none yet.
                    if (n2.Data != null)
                        n2.Data.ZaladowanoDzieci = true;
                    else if (parent.Parent == null)
                    {
                        if (h.Root == null)
                        {
                            Obiekt obiektRoot = new Obiekt(parent.Name.ToLower());
                            obiektRoot.NazwaUnikalna = parent.UniqueName;
                            obiektRoot.Hierarchia = h;
                            obiektRoot.NazwaWyswietlana = parent.Name;
                            obiektRoot.ZaladowanoDzieci = true;

                            h.Root = obiektRoot;
                        }
                    }
                }
            }
            finally
            {
                // Also runs after a nested call has already disconnected; Rozlacz accepts an empty
                // field.
                Rozlacz();
            }
        }
        #region ZnajdzKostke

        /// <summary>
        /// Builds the cache key for a source. Model sources take server, catalog and cube name from
        /// the ZrodloModel and its OLAP cube; other sources cast Serwer directly, which throws when
        /// it is not an ISerwerKostek. The local variable hides the shared connection field and
        /// does not change it.
        /// </summary>
        private static string ZbudujKlucz(IZrodlo iserwer)
        {
            ISerwerKostek _polaczenie;
            string catalog, nazwaKostki;

            if (iserwer.TypZrodla == TypZrodla.Model)
            {
                _polaczenie = ((ZrodloModel)iserwer).KostkaOLAP.SerwerKostek;
                catalog = ((ZrodloModel)iserwer).Katalog;
                nazwaKostki = ((ZrodloModel)iserwer).ObiektDanych;
            }
            else
            {
                _polaczenie = (ISerwerKostek)iserwer.Serwer;
                catalog = iserwer.Katalog;
                nazwaKostki = iserwer.ObiektDanych;
            }

            // A local cube file is keyed by its location, with the cube name in both the catalog
            // and cube slots. An Analysis Services server is keyed by its address, catalog and
            // cube. Any other server type throws.
            if (_polaczenie is SerwerKostekLocalCube)
            {
                SerwerKostekLocalCube sklc = _polaczenie as SerwerKostekLocalCube;
                return ZbudujKlucz(sklc.Lokalizacja, nazwaKostki, nazwaKostki);
            }
            else if (_polaczenie is SerwerKostekAnalysisServices)
            {
                SerwerKostekAnalysisServices sksa =
                    _polaczenie as SerwerKostekAnalysisServices;
                return ZbudujKlucz (sksa.Adres, catalog, nazwaKostki);
            }
            else
                throw new Exception(Lang.GetMsg("NieznanyTypZrodlaDanych"));
        }

        /// <summary>
        /// Lowercases each part and turns null into an empty string, so keys ignore case. ('Srv',
        /// 'Sales', 'Budget') gives 'srv~;~sales~;~budget', and a null catalog gives
        /// 'srv~;~~;~budget'.
        /// </summary>
        private static string ZbudujKlucz(string dataSource, string catalog, string nazwaKostki)
        {
            dataSource = dataSource == null ? "" : dataSource.ToLower();
            catalog = catalog == null ? "" : catalog.ToLower();
            nazwaKostki = nazwaKostki == null ? "" : nazwaKostki.ToLower();
            return dataSource + SEPARATOR_KLUCZA + catalog + SEPARATOR_KLUCZA + nazwaKostki;

        }

        #endregion

        /// <summary>
        /// Locked entry returning the tree depth of a member, or -1.
        /// </summary>
        public static int PoziomObiektu(IZrodlo zrodlo, string nazwaHierarchii, string nazwaObiektu)
        {
            int result;

            try
            {
                Monitor.Enter(Blokada);
                result = PoziomObiektuW(zrodlo, nazwaHierarchii, nazwaObiektu);
            }
            finally
            {
                Monitor.Exit(Blokada);
            }

            return result;
        }

        /// <summary>
        /// sprawdza jaki jest poziom wezla w strukturze okreslonej przez podane zrodlo i hierarchie.
        /// jezeli okreslony wezel nie istnieje po zaladowaniu wymiaru to funkcja zwraca -1.
        /// </summary>
        /// <param name="zrodlo"></param>
        /// <param name="nazwaHierarchii"></param>
        /// <param name="nazwaObiektu"></param>
        /// <returns></returns>
        private static int PoziomObiektuW(IZrodlo zrodlo, string nazwaHierarchii, string nazwaObiektu)
        {
            // First attempt uses what is already loaded; PrzetlumaczNaWezel may itself run a
            // first-level check.
            INode<Obiekt> node = PrzetlumaczNaWezel(zrodlo, nazwaHierarchii, nazwaObiektu);
            if (node == null)
            {
                Kostka kostka = ZnajdzKostke(zrodlo);
                if (kostka != null)
                {
                    Hierarchia hierarchia = kostka.ZnajdzHierarchie(nazwaHierarchii);
                    // A retry happens only when the dimension is not fully loaded yet. Remote
                    // cubes fetch that member's children, which also creates its node and any
                    // missing ancestors; other cubes load the whole dimension. If the dimension
                    // was already loaded, a missing node gives -1 without a server call.
                    if (hierarchia != null && hierarchia.Wymiar != null)
                        if (!hierarchia.Wymiar.Zaladowany)
                        {
                            if (kostka.LadowanaZdalnie)
                                ZaladujDzieci2W(hierarchia, nazwaObiektu);
                            else
                                ZaladujWymiar(hierarchia.Wymiar, false);

                            node = PrzetlumaczNaWezel(zrodlo, nazwaHierarchii, nazwaObiektu);
                            if (node == null)
                                return -1;
                        }
                }
            }

            if (node == null)
                return -1;

            // Depth is counted from the tree's data-less root node, so a member attached directly
            // under it returns 1 and its children return 2.
            int poziom = 0;
            // Counts edges up to the tree root.
            while (node != null && !node.IsRoot)
            {
                node = node.Parent;
                poziom++;
            }

            return poziom;
        }

        /// <summary>
        /// znajduje kostke dla okreslonego zrodla, jeżeli kostki nie bylo wczesniej w strukturach to laduje ja z serwera
        /// </summary>
        /// <param name="iserwer"></param>
        /// <returns></returns>
        private static Kostka ZnajdzKostke(IZrodlo iserwer)
        {
            // A cache hit returns at once. On a miss, Zaladuj reads the cube metadata and may
            // throw on connection failure or return quietly inside the 60-second window; then the
            // dictionary is checked again. null also results when the server has no cube of that
            // name.
            string klucz = ZbudujKlucz(iserwer);

            if (kostki.ContainsKey(klucz))
                return kostki[klucz];
            else
            {                
                Zaladuj(iserwer);

                if (kostki.ContainsKey(klucz))
                    return kostki[klucz];
                else
                    return null;
            }
        }

        /// <summary>
        /// Locked check of whether the source's cube has a measure of the given name; komunikat
        /// carries the reason when it does not.
        /// </summary>
        public static bool ZawieraMiare(IZrodlo zrodlo, string nazwaMiary, out string komunikat)
        {
            bool result;
            try
            {
                Monitor.Enter(Blokada);
                result = ZawieraMiare2(zrodlo, nazwaMiary, out komunikat);
            }
            finally
            {
                Monitor.Exit(Blokada);
            }

            return result;
        }

        private static bool ZawieraMiare2(IZrodlo zrodlo, string nazwaMiary, out string komunikat)
        {
            // A missing cube gives false with its own message; otherwise Kostka.ZawieraMiare
            // decides and fills komunikat.
            Kostka kostka = ZnajdzKostke(zrodlo);

            if (kostka == null)
            {
                komunikat = Lang.GetMsg("NieZnalezionoKostki");
                return false;
            }
            else
                return kostka.ZawieraMiare(nazwaMiary, out komunikat);
        }

        /// <summary>
        /// wyszukuje rekurencyjnie wsrod juz zaladowanych potomkow wezla obiekty o podanej nazwie
        /// </summary>
        /// <param name="root">wezel, od ktorego zaczyna sie wyszukiwanie</param>
        /// <param name="obiekt">nazwa obiektu do wyszukania</param>
        /// <param name="znalezione">lista, do ktorej dodawane sa znalezione wezly</param>
        private static void ZnajdzObiektyWDzieciach(INode<Obiekt> root, string obiekt, List<INode<Obiekt>> znalezione)
        {
            // Depth-first walk over every loaded descendant, not only direct children. A match at
            // any depth is collected, and the walk still continues beneath it. Members not yet
            // loaded from the server are not seen, and child.Data is read without a null check.
            foreach (INode<Obiekt> child in root.DirectChildren.Nodes)
            {
                if (child.Data.SprawdzNazwe(obiekt))
                    znalezione.Add(child);
                ZnajdzObiektyWDzieciach(child, obiekt, znalezione);
            }            
        }

        /// <summary>
        /// pobiera liczbe dzieci dla zadanego obiektu
        /// </summary>
        /// <param name="h"></param>
        /// <param name="unikalnaNazwaObiektu"></param>
        /// <returns></returns>
        private static int PobierzLiczbeDzieci(Hierarchia h, string unikalnaNazwaObiektu)
        {
            // A null or empty name counts the children of the hierarchy's own unique name.
            if (string.IsNullOrEmpty(unikalnaNazwaObiektu))
                unikalnaNazwaObiektu = h.NazwaUnikalna;

            using (AdomdCommand command = _polaczenie.Connection.CreateCommand())
            {
                try
                {
                    // A calculated measure returns the Children.Count of the member. The name is
                    // concatenated into the MDX, so it must already be a valid MDX member or
                    // hierarchy expression. Needs an open shared connection.
                    command.CommandText = "with member measures.x as " + unikalnaNazwaObiektu + ".children.count select measures.x on 0 from [" + h.Wymiar.Kostka.Nazwa + "]";

                    CellSet cellset = command.ExecuteCellSet();
                    // Only a cell value of type int is accepted. Any other value, like a logged
                    // exception, yields int.MinValue, which the size checks never treat as over
                    // the limit.
                    if (cellset.Cells.Count > 0 && cellset.Cells[0].Value is int)
                        return (int)cellset.Cells[0].Value;
                    else
                        return int.MinValue;
                }
                catch (Exception e)
                {
                    Log.Add(typeof(BuforStruktury), Kategoria.Blad, "Wystąpił błąd podczas wykonywania metody PobierzLiczbeDzieci", e);
                }
                finally
                {
                    command.Dispose();
                }
            }

            return int.MinValue;
        }

        private static bool ZawieraObiekt(IZrodlo zrodlo, string[] nazwy, string[] obiekty,
                                          out string sciezkaWymiarMDX, out string sciezkaMDX, 
                                          out string sciezkaWymiarIxdavel, out string sciezkaIxdavel,
                                          out string komunikat, out int kodBledu)
        {
            // Unlocked pass-through to the array overload of ZawieraObiekt2; the string overload
            // reaches it while the public ZawieraObiekt already holds Blokada.
            bool result = ZawieraObiekt2(zrodlo, nazwy, obiekty, out sciezkaWymiarMDX, out sciezkaMDX,
                                                         out sciezkaWymiarIxdavel, out sciezkaIxdavel,
                                                         out komunikat, out kodBledu);

            return result;
        }

        /// <summary>
        /// Resolves one formula reference. nazwy holds a hierarchy or dimension name, or dimension
        /// and hierarchy; obiekty is a path of member names from top to bottom. On success the MDX
        /// and Ixdavel paths are filled and kodBledu is 0. Error codes: 4 no names, 101 more than
        /// two, 102 no members, 103 null member, 104 empty name, 105 no cube, 3 unknown hierarchy,
        /// 106 and 107 too many objects, 5 no match, 108 ambiguous. Exceptions are logged and
        /// return false with kodBledu 0.
        /// </summary>
        private static bool ZawieraObiekt2(IZrodlo zrodlo, string[] nazwy, string[] obiekty,
                                            out string sciezkaWymiarMDX, out string sciezkaMDX, 
                                            out string sciezkaWymiarIxdavel, out string sciezkaIxdavel,
                                            out string komunikat, out int kodBledu)
        {
            // All four paths start as null, so every return, including the error returns, leaves
            // them defined.
            sciezkaWymiarMDX = null;
            sciezkaMDX = null;
            sciezkaIxdavel = null;
            sciezkaWymiarIxdavel = null;

            if (nazwy == null)
            {
                kodBledu = 4;
                komunikat = Lang.GetMsg("BrakZdefiniowanegoWymiaruHierarchiiDlaObiektu", null);
                return false;
            }

            kodBledu = 0;
            komunikat = null;
            // zrodloNazwa, nazwa and objects are built only for messages. nazwa joins up to two
            // names and objects joins the member path with SEPARATOR, so ['czas','kalendarz']
            // gives 'czas|kalendarz'.
            string zrodloNazwa = zrodlo.ObiektDanych == null ? "" : zrodlo.ObiektDanych.ToLower();
            string nazwa = "";
            if (nazwy.Length == 1)
                nazwa = nazwy[0];
            else if (nazwy.Length == 2)
                nazwa = nazwy[0] + SEPARATOR + nazwy[1];
            
            string objects = "";
            bool first = true;
            if (obiekty != null)
            {
                foreach (string os in obiekty)
                {
                    if (!first)
                        objects += SEPARATOR;
                    objects += os;
                    first = false;
                }
            }

            try
            {
                if (nazwy.Length == 0)
                {
                    kodBledu = 4;
                    komunikat = Lang.GetMsg("BrakZdefiniowanegoWymiaruHierarchiiDlaObiektu", objects);
                    return false;
                }
                else if (nazwy.Length > 2)
                {
                    kodBledu = 101;
                    komunikat = Lang.GetMsg("PodanoZbytWieleNazwDlaWymiaruHierarchii");
                    return false;
                }

                if (obiekty == null || obiekty.Length == 0)
                {
                    kodBledu = 102;
                    komunikat = Lang.GetMsg("BrakZdefiniowanejNazwyObiektu");
                    return false;
                }

                // Member names here, and hierarchy names below, are lowercased in place, so the
                // caller's arrays are changed; later comparisons assume lowercase input.
                for (int i = 0; i < obiekty.Length; i++)
                {
                    if (obiekty[i] == null)
                    {
                        kodBledu = 103;
                        komunikat = Lang.GetMsg("NazwaObiektuNieMozeBycPusta");
                        return false;
                    }
                    obiekty[i] = obiekty[i].ToLower();
                }

                for (int i = 0; i < nazwy.Length; i++)
                {
                    if (nazwy[i] == null || nazwy[i].Length == 0)
                    {
                        kodBledu = 104;
                        komunikat = Lang.GetMsg("JednaZPodanychNazwDlaWymiaruHierarchiiJestPusta");
                        return false;
                    }

                    nazwy[i] = nazwy[i].ToLower();
                }

                // Can trigger the metadata load and a connection; an exception from it is caught
                // below and reported with kodBledu 0.
                Kostka kostka = ZnajdzKostke(zrodlo);
                if (kostka == null)
                {
                    kodBledu = 105;
                    komunikat = Lang.GetMsg("NieZnalezionoKostkiNazwa", zrodloNazwa);
                    return false;
                }

                // A cube without a source takes this one, so later loads through Kostka.Zrodlo can
                // connect.
                if (kostka.Zrodlo == null)
                    kostka.Zrodlo = zrodlo;

                List<object> hierarchie = new List<object>();
                // With one name, every hierarchy of that name is collected from all dimensions. A
                // dimension whose own name matches adds all its hierarchies, but only when none of
                // them matched by name. 'czas' matching a dimension czas with hierarchies rok and
                // kalendarz gives both.
                if (nazwy.Length == 1)
                {
                    string nazwaSzukana = nazwy[0];

                    foreach (Wymiar w in kostka.Wymiary)
                    {
                        bool znaleziony = false;
                        foreach (Hierarchia hierarchia in w.Hierarchie)
                        {
                            if (hierarchia.SprawdzNazwe(nazwaSzukana))
                            {                               
                                hierarchie.Add(hierarchia);
                                znaleziony = true;
                            }
                        }

                        if (!znaleziony && w.Nazwa == nazwaSzukana)
                            hierarchie.Add(w);
                    }
                }
                // With two names, the first must match the dimension and the second one of its
                // hierarchies.
                if (nazwy.Length == 2)
                {
                    foreach (Wymiar w in kostka.Wymiary)
                    {
                        if (!w.SprawdzNazwe(nazwy[0]))
                            continue;
    
                        foreach (Hierarchia hierarchia in w.Hierarchie)
                            if (hierarchia.SprawdzNazwe(nazwy[1]))
                                hierarchie.Add(hierarchia);
                    }
                }

                // Dimensions are expanded into their hierarchies, so the rest of the method works
                // on hierarchies only.
                List<Hierarchia> hierarchie2 = new List<Hierarchia>();
                foreach (object o in hierarchie)
                {
                    if (o is Wymiar)
                        hierarchie2.AddRange(((Wymiar)o).Hierarchie);
                    else
                        hierarchie2.Add((Hierarchia)o);
                }
                hierarchie = null;

                if (hierarchie2.Count == 0)
                {
                    kodBledu = 3;
                    komunikat = Lang.GetMsg("NiepoprawnieZdefiniowanaNazwaWymiaruHierarchiiNazwa", nazwa);
                    return false;
                }

                // Each not-yet-loaded dimension that owns a candidate hierarchy is fully loaded,
                // all in one shared connection; hierarchies over the object limit stay empty and
                // are flagged.
                List<Wymiar> wymiary = new List<Wymiar>();
                foreach (Hierarchia h in hierarchie2)
                    if (!wymiary.Contains(h.Wymiar) && !h.Wymiar.Zaladowany)
                        wymiary.Add(h.Wymiar);

                if (wymiary.Count > 0)
                {                    
                    Polacz(zrodlo);
                    foreach (Wymiar w in wymiary)
                        if (!w.Zaladowany)
                            ZaladujWymiarZdalnie(w, false);
                    Rozlacz();
                }

                // A single member name is first looked up in the cube-wide index WszystkieObiekty,
                // which is not limited to the candidate hierarchies found above. A hit returns its
                // MDX paths at once; a miss falls through to the tree search.
                if (obiekty.Length == 1)
                {
                    string obiekt = obiekty[0].ToLower();
                    if (kostka.WszystkieObiekty.ContainsKey(obiekt))
                    {
                        INode<Obiekt> node = kostka.WszystkieObiekty[obiekt];
           
                        // A hit on a tree root node is resolved through ZnajdzHierarchieDlaRoota
                        // to the hierarchy whose Root has that name, and its Root's unique name is
                        // returned. When no hierarchy is found, the search continues below.
                        if (node.IsRoot)
                        {
                            Hierarchia h = kostka.ZnajdzHierarchieDlaRoota(obiekt);
                            if (h != null)
                            {
                                sciezkaMDX = h.Root.NazwaUnikalna;
                                sciezkaWymiarMDX = h.NazwaUnikalna;
                                
                                // PobierzSciezke turns the MDX path into the Ixdavel path and
                                // fills its dimension part.
                                sciezkaIxdavel = kostka.PobierzSciezke(sciezkaMDX, out sciezkaWymiarIxdavel);

                                return true;
                            }
                        }
                        else
                        {
                            sciezkaMDX = node.Data.NazwaUnikalna;
                            sciezkaWymiarMDX = node.Data.Hierarchia.NazwaUnikalna;
                            sciezkaIxdavel = kostka.PobierzSciezke(sciezkaMDX, out sciezkaWymiarIxdavel);

                            return true;
                        }
                    }
                }
                // Any flagged hierarchy among the candidates stops the search, with 106 for a
                // single candidate and 107 for several, because its members were never loaded.
                if (hierarchie2.Count == 1 && hierarchie2[0].ZaDuzoObiektow)
                {
                    kodBledu = 106;
                    komunikat = Lang.GetMsg("SzukanaHierarchiaMaZbytDuzoElementow");
                    return false;
                }
                if (hierarchie2.Count > 1)
                {
                    bool jest = false;
                    foreach (Hierarchia h in hierarchie2)
                        if (h.ZaDuzoObiektow)
                        {
                            jest = true;
                            break;
                        }
                    if (jest)
                    {
                        kodBledu = 107;
                        komunikat = Lang.GetMsg("JednaZSzukanychHierarchiiMaZbytDuzoElementow");
                        return false;
                    }
                }

                List<INode<Obiekt>> znalezione = new List<INode<Obiekt>>();

                foreach (Hierarchia h in hierarchie2)
                {
                    // Path walk per hierarchy: the current set starts at the tree root, and each
                    // path element replaces it with every matching descendant at any depth below.
                    // ['2023','q1'] first finds all nodes named 2023, then all nodes named q1
                    // below them, so intermediate levels may be left out.
                    List<INode<Obiekt>> wchodzace = new List<INode<Obiekt>>() { h.DrzewoObiektow.Root };

                    bool primary = true;
                    foreach (string objectString in obiekty)
                    {
                        List<INode<Obiekt>> nowe = new List<INode<Obiekt>>();
                        // Only the first element may also match the hierarchy's Root object, which
                        // the tree root node itself stands for.
                        if (primary)
                        {
                            if (h.Root != null)
                                if (h.Root.SprawdzNazwe(objectString))
                                    nowe.Add(h.DrzewoObiektow.Root);
                        }
                        primary = false;
                        foreach (INode<Obiekt> w in wchodzace)
                            ZnajdzObiektyWDzieciach(w, objectString, nowe);

                        wchodzace = nowe;
                    }

                    // Matches from all candidate hierarchies are pooled, so the same name found in
                    // two hierarchies counts as ambiguous.
                    znalezione.AddRange(wchodzace);
                }

                if (znalezione.Count == 1)
                {
                    // A single match on the tree root means the path named the Root object, and
                    // the hierarchy is taken from the first child's data. With no children, the
                    // method falls through and returns false with kodBledu 0 and no message.
                    if (znalezione[0].IsRoot)
                    {
                        if (znalezione[0].HasChild)
                        {
                            Hierarchia h = znalezione[0].Child.Data.Hierarchia;

                            sciezkaMDX = h.Root.NazwaUnikalna;
                            sciezkaWymiarMDX = h.NazwaUnikalna;
                            sciezkaIxdavel = h.Wymiar.Kostka.PobierzSciezke(sciezkaMDX, out sciezkaWymiarIxdavel);
                            return true;
                        }
                    }
                    else if (znalezione[0].Data != null)
                    {
                        sciezkaMDX = znalezione[0].Data.NazwaUnikalna;
                        sciezkaWymiarMDX = znalezione[0].Data.Hierarchia.NazwaUnikalna;
                        sciezkaIxdavel = znalezione[0].Data.Hierarchia.Wymiar.Kostka.PobierzSciezke(sciezkaMDX, out sciezkaWymiarIxdavel); 
                        return true;
                    }
                }
                else
                {
                    if (znalezione.Count == 0)
                    {
                        kodBledu = 5;
                        komunikat = Lang.GetMsg("NiezgodnoscWymiaruHierarchiiObiektu", nazwa, objects);
                        return false;
                    }
                    else
                    {
                        kodBledu = 108;
                        komunikat = Lang.GetMsg("PodaneNazwyNieSaJednoznaczne");
                        return false;
                    }
                }
            }
            catch (Exception e)
            {
                Log.Add(typeof(BuforStruktury), Kategoria.Blad, "Wystąpił błąd podczas wykonywania metody ZawieraObiekt2", e);
                // The exception text is appended to the message; kodBledu stays 0, as set before
                // the try.
                komunikat = "Wystąpił błąd: " + e.Message;
                return false;
            }
            finally
            {
                // Runs on every return inside the try, including the early ones before any
                // connection was made.
                Rozlacz();
            }

            return false;
        }

        /// <summary>
        /// Locked string form of the lookup: the names and the member path each arrive as one
        /// string joined with SEPARATOR.
        /// </summary>
        public static bool ZawieraObiekt(IZrodlo zrodlo, string nazwy, string obiekty,
                                          out string sciezkaWymiarMDX, out string sciezkaMDX,
                                          out string sciezkaWymiarIxdavel, out string sciezkaIxdavel,
                                          out string komunikat, out int kodBledu)
        {
            bool result;
            try
            {
                Monitor.Enter(Blokada);
                result = ZawieraObiekt2(zrodlo, nazwy, obiekty, out sciezkaWymiarMDX, out sciezkaMDX,
                        out sciezkaWymiarIxdavel, out sciezkaIxdavel, out komunikat,
                        out kodBledu);
            }
            finally
            {
                Monitor.Exit(Blokada);
            }

            return result;
        }

        private static bool ZawieraObiekt2(IZrodlo zrodlo, string nazwy, string obiekty, out string sciezkaWymiarMDX, out string sciezkaMDX, out string sciezkaWymiarIxdavel, out string sciezkaIxdavel, out string komunikat, out int kodBledu)
        {
            // Split keeps empty segments. Names 'czas||x' give three parts (code 101), and a
            // trailing separator leaves an empty name (code 104); an empty member segment is
            // passed on as an empty name. A null string throws before any lookup.
            string[] temp = nazwy.Split(new string[] { SEPARATOR }, StringSplitOptions.None);
            string[] temp2 = obiekty.Split(new string[] { SEPARATOR }, StringSplitOptions.None);

            return ZawieraObiekt(zrodlo, temp, temp2, out sciezkaWymiarMDX, out sciezkaMDX, out sciezkaWymiarIxdavel, out sciezkaIxdavel, out komunikat, out kodBledu);
        }

        /// <summary>
        /// uzywane przy obsludze funkcji ELEMENT
        /// </summary>
        /// <param name="zrodlo"></param>
        /// <param name="nazwaObiektu"></param>
        /// <param name="calaHierarchia"></param>
        /// <param name="sciezkaWymiarMDX"></param>
        /// <param name="nazwaDlaFunkcjiElement"></param>
        /// <param name="komunikat"></param>
        /// <returns></returns>
        public static bool ZawieraObiektDlaFunkcjiElement2(IZrodlo zrodlo, string nazwaObiektu, bool calaHierarchia, out string sciezkaWymiarMDX, out string nazwaDlaFunkcjiElement, out string komunikat)
        {
            // Locked entry for the ELEMENT lookup by member unique name.
            bool result;
            try
            {
                Monitor.Enter(Blokada);
                result = ZawieraObiekt4(zrodlo, nazwaObiektu, calaHierarchia, out sciezkaWymiarMDX, out nazwaDlaFunkcjiElement, out komunikat);
            }
            finally
            {
                Monitor.Exit(Blokada);
            }

            return result;
        }

        /// <summary>
        /// jezeli obiekt istnieje to funkcja przekazuje jego sformatowana nazwe (uzywane przez funkcje element)
        /// </summary>
        /// <param name="zrodlo"></param>
        /// <param name="nazwaObiektu"></param>
        /// <param name="calaHierarchia"></param>
        /// <param name="sciezkaWymiarMDX"></param>
        /// <param name="nazwaDlaFunkcjiElement"></param>
        /// <param name="komunikat"></param>
        /// <returns></returns>
        private static bool ZawieraObiekt4(IZrodlo zrodlo, string nazwaObiektu, bool calaHierarchia, out string sciezkaWymiarMDX, out string nazwaDlaFunkcjiElement, out string komunikat)
        {
            // Outputs start as null; a null name and a missing cube each return false with a
            // message.
            sciezkaWymiarMDX = nazwaDlaFunkcjiElement = komunikat = null;
            if (nazwaObiektu == null)
            {
                komunikat = Lang.GetMsg("PodanoNullJakoNazweObiektu");
                return false;
            }

            Kostka k = ZnajdzKostke(zrodlo);
            if (k == null)
            {
                komunikat = Lang.GetMsg("NieZnalezionoKostki");
                return false;
            }

            // Each dimension not yet loaded that owns a hierarchy whose unique name begins the
            // requested name, compared without case, is loaded fully. break leaves only the
            // hierarchy loop, so the other dimensions are still checked. '[Czas].[Rok].&[2023]'
            // begins with the hierarchy name '[Czas].[Rok]'.
            foreach (Wymiar w in k.Wymiary)
                foreach (Hierarchia h in w.Hierarchie)
                    if (nazwaObiektu.StartsWith(h.NazwaUnikalna, StringComparison.InvariantCultureIgnoreCase)
                        && !w.Zaladowany)
                    {
                        if (k.LadowanaZdalnie)
                            ZaladujWymiar(w, false);
                        else
                            ZaladujWymiar(w, false);
                        break;
                    }

            // The member is then looked up by its unique name in the cube index.
            INode<Obiekt> obiekt = k.PobierzElement(nazwaObiektu);
            if (obiekt != null && obiekt.Data != null)
            {
                // Without calaHierarchia the result is just the display name. With it, the display
                // names of all ancestors that have Data are put in front, joined by '|': Q1 under
                // 2023 gives '2023|Q1', and the data-less tree root adds nothing.
                if (!calaHierarchia)
                    nazwaDlaFunkcjiElement = obiekt.Data.NazwaWyswietlana;
                else
                {
                    StringBuilder formatted = new StringBuilder();
                    formatted.Append(obiekt.Data.NazwaWyswietlana);
                    INode<Obiekt> n = obiekt;
                    while (n.Parent != null)
                    {
                        n = n.Parent;
                        if (n.Data != null)
                        {
                            formatted.Insert(0, "|");
                            formatted.Insert(0, n.Data.NazwaWyswietlana);
                        }
                    }
                    nazwaDlaFunkcjiElement = formatted.ToString();
                }
                sciezkaWymiarMDX = obiekt.Data.Hierarchia.NazwaUnikalna;
                return true;
            }
            else
            {
                // A name without a data node may still be the unique name of a hierarchy's Root
                // object, resolved through ZnajdzHierarchieDlaRoota; otherwise the result is false
                // with komunikat left null.
                Hierarchia h = k.ZnajdzHierarchieDlaRoota(nazwaObiektu);
                if (h != null)
                {
                    nazwaDlaFunkcjiElement = h.Root.NazwaWyswietlana;
                    sciezkaWymiarMDX = h.NazwaUnikalna;
                    return true;
                }
                else return false;
            }
        }

        /// <summary>
        /// zwraca wszystkie wymiary dla okreslonego zrodla
        /// </summary>
        /// <param name="iserwer"></param>
        /// <returns></returns>
        public static List<Wymiar> PobierzWymiary(IZrodlo iserwer)
        {
            // Locked entry; the worker may load the cube metadata first.
            List<Wymiar> result;

            try
            {
                Monitor.Enter(Blokada);
                result = PobierzWymiaryW(iserwer);
            }
            finally
            {
                Monitor.Exit(Blokada);
            }

            return result;
        }

        private static List<Wymiar> PobierzWymiaryW(IZrodlo iserwer)
        {
            Kostka kostka = ZnajdzKostke(iserwer);
            if (kostka == null)
                return null;
            // Returns the Kostka's own list, not a copy, so callers see later changes to it; null
            // when no cube is found for the source.
            return kostka.Wymiary;
        }

        public static List<Obiekt> PobierzObiektyDzieci(Hierarchia h, string rodzic, bool wezZUchwytem)
        {
            // Locked entry for the direct children of a member in a known hierarchy.
            List<Obiekt> result;

            try
            {
                Monitor.Enter(Blokada);
                result = PobierzObiektyDzieciW(h, rodzic, wezZUchwytem);
            }
            finally
            {
                Monitor.Exit(Blokada);
            }

            return result;
        }
        private static List<Obiekt> PobierzObiektyDzieciW(Hierarchia h, string rodzic, bool wezZUchwytem)
        {
            // An empty parent means the top level: the dimension gets a first-level load, skipped
            // once it is fully loaded, and remote cubes then fetch the top-level children. For a
            // named parent on a remote cube, its children are fetched when the dimension is not
            // fully loaded or the hierarchy is flagged too large, since a full load would not
            // contain them.
            if (string.IsNullOrEmpty(rodzic))
            {
                ZaladujWymiar(h.Wymiar, true);
                if (h.Wymiar.Kostka.LadowanaZdalnie)
                    ZaladujDzieci2W(h, rodzic);
            }
            else if (h.Wymiar.Kostka.LadowanaZdalnie && (!h.Wymiar.Zaladowany || h.ZaDuzoObiektow))
                ZaladujDzieci2W(h, rodzic);

            // Cubes not loaded remotely are loaded whole instead.
            if (!h.Wymiar.Kostka.LadowanaZdalnie && !h.Wymiar.Zaladowany)
                ZaladujWymiar(h.Wymiar, false);

            // Only null maps straight to the tree root; an empty string goes through ZnajdzWezel
            // like any other name.
            INode<Obiekt> n = rodzic == null ? h.DrzewoObiektow.Root : h.ZnajdzWezel(rodzic);
            if (n == null)
            {
                // A missing node falls back to the top level when wezZUchwytem is set; otherwise
                // it throws.
                if (wezZUchwytem)
                    n = h.DrzewoObiektow.Root;
                else throw new Exception(Lang.GetMsg("NieZnalezionoElementuFiltru"));
            }

            List<Obiekt> result = new List<Obiekt>();           

            // Returns the Data of direct children only; the list is new, but the Obiekt instances
            // are the cached ones.
            foreach (INode<Obiekt> item in n.DirectChildren.Nodes)
                result.Add(item.Data);

            return result;
        }

        /// <summary>
        /// pobiera bezposrednie dzieci okreslonego elementu w hierarchii
        /// </summary>
        /// <param name="iserwer"></param>
        /// <param name="hierarchia"></param>
        /// <param name="rodzic"></param>
        /// <param name="wezZUchwytem"></param>
        /// <returns></returns>
        public static List<Obiekt> PobierzObiektyDzieci(IZrodlo iserwer, string hierarchia, string rodzic, bool wezZUchwytem)
        {
            // Locked entry that first resolves the cube and the hierarchy from the source and the
            // hierarchy name.
            List<Obiekt> result;

            try
            {
                Monitor.Enter(Blokada);
                result = PobierzObiektyDzieciW(iserwer, hierarchia, rodzic, wezZUchwytem);
            }
            finally
            {
                Monitor.Exit(Blokada);
            }

            return result;
        }
        private static List<Obiekt> PobierzObiektyDzieciW(IZrodlo iserwer, string hierarchia, string rodzic, bool wezZUchwytem)
        {
            // Returns null when the cube or the hierarchy cannot be found; neither case throws.
            Kostka kostka = ZnajdzKostke(iserwer);
            if (kostka == null)
                return null;

            Hierarchia h = kostka.ZnajdzHierarchie(hierarchia);
            if (h == null)
                return null;

            return PobierzObiektyDzieciW(h, rodzic, wezZUchwytem);
        }


        /// <summary>
        /// zwraca obiekt dla okreslonego zrodla, hierarchii i nazwy elementu.
        /// </summary>
        /// <param name="zrodlo"></param>
        /// <param name="nazwaHierarchii"></param>
        /// <param name="nazwaElementu"></param>
        /// <returns></returns>
        public static Obiekt PrzetlumaczNaObiekt(IZrodlo zrodlo, string nazwaHierarchii, string nazwaElementu)
        {
            // Locked entry returning the cached Obiekt for a member name, or null.
            Obiekt result;

            try
            {
                Monitor.Enter(Blokada);
                result = PrzetlumaczNaObiekt2(zrodlo, nazwaHierarchii, nazwaElementu);
            }
            finally
            {
                Monitor.Exit(Blokada);
            }

            return result;
        }

        private static Obiekt PrzetlumaczNaObiekt2(IZrodlo zrodlo, string nazwaHierarchii, string nazwaElementu)
        {
            INode<Obiekt> node = PrzetlumaczNaWezel(zrodlo, nazwaHierarchii, nazwaElementu);
            return node != null ? node.Data : null;
        }

        /// <summary>
        /// Resolves a member name to its tree node. It takes no lock itself; within this class it
        /// is called from workers that already hold Blokada.
        /// </summary>
        public static INode<Obiekt> PrzetlumaczNaWezel(IZrodlo iserwer, string nazwaHierarchii, string nazwaElementu)
        {   
            Kostka kostka = ZnajdzKostke(iserwer);
            if (kostka == null)
                return null;

            Hierarchia h = kostka.ZnajdzHierarchie(nazwaHierarchii);
            if (h == null)
                return null;

            // Remote cubes get a first-level check in a separate connection until
            // PierwszyPoziomZaladowany is set. That mode only counts top-level children and sets
            // flags, so a node is found only if an earlier load created it.
            if (!h.PierwszyPoziomZaladowany && kostka.LadowanaZdalnie)
            {
                try
                {
                    Polacz(h.Wymiar.Kostka.Zrodlo);
                    ZaladujWymiarZdalnie(h.Wymiar, true);
                }
                finally
                {
                    Rozlacz();
                }
            }

            // Cubes not loaded remotely load the whole dimension once.
            if (!kostka.LadowanaZdalnie && !h.Wymiar.Zaladowany)
                ZaladujWymiar(h.Wymiar, false);


            // null when the member is not in the loaded tree.
            INode<Obiekt> node = h.ZnajdzWezel(nazwaElementu);
            return node;
        }
    }
}
