/*
 * Works out the string value for one mapped column and picks the concrete importer for a project.
 * PobierzWartosc looks at the runtime type of the mapping's file-side object to choose the source.
 * The source is the current record of a sequential file reader, a constant stored in the mapping,
 * a segment of the file name, or a value typed into a dialog. It then applies the target column's
 * input conversion. Subclasses implement Importuj and call PobierzWartosc for each record and
 * mapped column, and UtworzAsystenta selects the subclass from the type of the project's
 * destination.
 */
using System;
using MireMex.Model.AsystentImportu.ProjektImportu;
using Aga.Controls.Tree;
using MireMex.Model.Serwery;
using System.Windows.Forms;
using MireMex.Dialogs;
using MireMex.Managers;

namespace MireMex.Model.AsystentImportu
{
    using Mapowanie = MireMex.Model.AsystentImportu.ProjektImportu.Mapowanie;
    abstract class AsystentImportu_Import : MultilangClass
    {
        public abstract bool Importuj(PostepAsystentaImportu pai, AsystentImportuPodsumowanieNowe aipn, string fileName);
        /// <summary>
        /// Input conversion is applied only when the database-side object is a table column; any
        /// other target gets KonwersjaDanychWejsciowych.Brak. A file-side object of any kind not
        /// handled below yields null.
        /// </summary>
        public string PobierzWartosc(ProjektImportu.ProjektImportu projektImportu, Mapowanie mapowanaKolumna, string fileName, AsystentImportu_DostepSekwencyjnyDoPliku file)
        {
            if (mapowanaKolumna.ObiektPliku is ObiektPlikuKolumna)
            {
                // A column source reads the reader's current record, so it needs a reader; without
                // one it throws with a localized message.
                if (file == null)
                    throw new Exception(Lang("BladPobieraniaWartosciKolumny"));
                return KonwertujDaneWejsciowe(file[mapowanaKolumna.ObiektPliku.AsKolumna.IndeksKolumny], (mapowanaKolumna.ObiektBazyDanych is ObiektBazyDanychKolumnaTabeli ? mapowanaKolumna.ObiektBazyDanych.AsKolumnaTabeli.KonwersjaDanychWejsciowych : KonwersjaDanychWejsciowych.Brak));
            }
            else if (mapowanaKolumna.ObiektPliku is ObiektPlikuStalaWartosc)
            {
                return KonwertujDaneWejsciowe(mapowanaKolumna.ObiektPliku.AsStalaWartosc.MapowanaWartosc, (mapowanaKolumna.ObiektBazyDanych is ObiektBazyDanychKolumnaTabeli ? mapowanaKolumna.ObiektBazyDanych.AsKolumnaTabeli.KonwersjaDanychWejsciowych : KonwersjaDanychWejsciowych.Brak));
            }
            else if (mapowanaKolumna.ObiektPliku is ObiektPlikuSegment)
            {
                // A segment source is cut from the file name, so it needs one.
                if (fileName == null)
                    throw new Exception(Lang("BladPobieraniaWartosciSegmentu"));
                string nazwaPliku = System.IO.Path.GetFileNameWithoutExtension(fileName);
                string[] segmenty = null;
                // Only the first character of the trimmed separator is used. For example,
                // "ab_cd_ef.xls" with separator "_" gives name "ab_cd_ef" and segments "ab", "cd",
                // "ef".
                if (projektImportu.ZrodloDanych.ZnakPodzialuNaSegmenty!=null && projektImportu.ZrodloDanych.ZnakPodzialuNaSegmenty.Trim().Length>0)
                    segmenty = nazwaPliku.Split(projektImportu.ZrodloDanych.ZnakPodzialuNaSegmenty.Trim()[0]);
                string wartosc = null;
                // A separator that is null or only whitespace leaves segmenty null, so the whole
                // name without extension becomes the value.
                if (projektImportu.ZrodloDanych.ZnakPodzialuNaSegmenty == null || segmenty == null)
                    wartosc = nazwaPliku;
                else
                {
                    // IndeksSegmentu is 1-based, so index 2 picks "cd". If that segment is missing
                    // or blank, wartosc stays null.
                    if (segmenty.Length >= mapowanaKolumna.ObiektPliku.AsSegment.IndeksSegmentu
                        && segmenty[mapowanaKolumna.ObiektPliku.AsSegment.IndeksSegmentu - 1] != null
                        && segmenty[mapowanaKolumna.ObiektPliku.AsSegment.IndeksSegmentu - 1].Trim().Length > 0)
                    {
                        string wartoscTmp = segmenty[mapowanaKolumna.ObiektPliku.AsSegment.IndeksSegmentu - 1].Trim();
                        // Start and end are 1-based and inclusive, and -1 turns cutting off. For
                        // segment "abcdef" with start 2 and end 4, Substring(1, 3) gives "bcd". If
                        // the segment is shorter than either bound, the whole trimmed segment is
                        // used.
                        if (wartoscTmp.Length >= mapowanaKolumna.ObiektPliku.AsSegment.IndeksStartowySegmentu
                            && wartoscTmp.Length >= mapowanaKolumna.ObiektPliku.AsSegment.IndeksKoncowySegmentu
                            && mapowanaKolumna.ObiektPliku.AsSegment.IndeksStartowySegmentu != -1
                            && mapowanaKolumna.ObiektPliku.AsSegment.IndeksKoncowySegmentu != -1)
                            wartosc = wartoscTmp.Substring(mapowanaKolumna.ObiektPliku.AsSegment.IndeksStartowySegmentu - 1, mapowanaKolumna.ObiektPliku.AsSegment.IndeksKoncowySegmentu - mapowanaKolumna.ObiektPliku.AsSegment.IndeksStartowySegmentu + 1);
                        else
                            wartosc = wartoscTmp;
                    }
                }
                return KonwertujDaneWejsciowe(wartosc, (mapowanaKolumna.ObiektBazyDanych is ObiektBazyDanychKolumnaTabeli ? mapowanaKolumna.ObiektBazyDanych.AsKolumnaTabeli.KonwersjaDanychWejsciowych : KonwersjaDanychWejsciowych.Brak));
            }
            else if (mapowanaKolumna.ObiektPliku is ObiektPlikuPytanie)
            {
                string wartosc = null;
                // The database-side object builds the prompt. If the dialog closes without OK,
                // wartosc stays null, and the conversion passes null through unchanged.
                InputForm iff = mapowanaKolumna.ObiektBazyDanych.PrzygotujOknoPytaniaOWartosc(mapowanaKolumna, fileName);
                if (iff.ShowDialog() == DialogResult.OK)
                    wartosc = iff.Value;
                return KonwertujDaneWejsciowe(wartosc, (mapowanaKolumna.ObiektBazyDanych is ObiektBazyDanychKolumnaTabeli ? mapowanaKolumna.ObiektBazyDanych.AsKolumnaTabeli.KonwersjaDanychWejsciowych : KonwersjaDanychWejsciowych.Brak));
            }
            else
                return null;
        }
        private string KonwertujDaneWejsciowe(string wartosc, KonwersjaDanychWejsciowych konwersja)
        {
            // Null and empty values come back unchanged, so callers still see the difference
            // between null and "".
            if (String.IsNullOrEmpty(wartosc))
                return wartosc;
            switch (konwersja)
            {
                case KonwersjaDanychWejsciowych.WypelnijWiadacymiZeramiMiesiacFK:
                    // A one-character value gets a single leading zero, so "5" becomes "05", while
                    // "12" and longer values are left as they are.
                    return (wartosc.Length < 2 ? "0" : "") + wartosc;
                default:
                    return wartosc;
            }
        }
        public static AsystentImportu_Import UtworzAsystenta(ISerwerDanych serwerDanych, ProjektImportu.ProjektImportu projektImportu)
        {
            // Uses no transactions.
            return UtworzAsystenta(serwerDanych, projektImportu, false);
        }
        /// <summary>
        /// A MiejsceDoceloweModel destination gets AsystentImportu_ImportKatalogu, which is not
        /// given the transaction flag. A MiejsceDoceloweTabela destination gets
        /// AsystentImportu_ImportFK with the flag. Any other destination returns null, which
        /// callers must handle.
        /// </summary>
        public static AsystentImportu_Import UtworzAsystenta(ISerwerDanych serwerDanych, ProjektImportu.ProjektImportu projektImportu, bool transakcje)
        {
            if (projektImportu.MiejsceDocelowe is MiejsceDoceloweModel)
                return new AsystentImportu_ImportKatalogu(serwerDanych, projektImportu);
            if (projektImportu.MiejsceDocelowe is MiejsceDoceloweTabela)
                return new AsystentImportu_ImportFK(serwerDanych, projektImportu, transakcje);
            return null;
        }
    }
}
