/*
 * Maps each row of a spreadsheet page to numbered import columns. The indexer reads cells of the
 * current row through GetIndex and passes most of them through unchanged. It also normalises the
 * account code and computes the difference between the two balances. Year and month come from the
 * input file name, not from the cells.
 */
using System;
using MireMex.Plugins;
using System.Globalization;
using System.IO;

namespace Filtr_BrideDex
{
    public class Filtr : FiltrSekwencyjnyXLS
    {
        //akcesory informacji wymaganych w obiekcie
        public override string NazwaFiltra => "BrideDex";

        public override string OpisFiltra => "To jest filtr FK powodujący przystosowanie pliku wejściowego BrideDex do wymogów importu danych dla funkcji FK";

        /// <summary>
        /// The file name without its folder and extension; Rok and Miesiac split it on spaces.
        /// </summary>
        public string BaseFileName => System.IO.Path.GetFileNameWithoutExtension(this._fileName);
        public string Rok
        {
            get
            {
                if (string.IsNullOrEmpty(this.BaseFileName)) return null;
                else
                {
                    // Empty entries are dropped, so repeated spaces do not add tokens. For
                    // example, "a  b c d" gives Rok "d" and Miesiac "c".
                    string[] Tokens = this.BaseFileName.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    if (Tokens.Length != 4) return null;
                    else return Tokens[3];
                }
            }
        }

        public string Miesiac
        {
            get
            {
                if (string.IsNullOrEmpty(this.BaseFileName)) return null;
                else
                {
                    string[] Tokens = this.BaseFileName.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    if (Tokens.Length != 4) return null;
                    else return Tokens[2];
                }
            }
        }

        public string GetIndex(int index)
        {
            object v = null;
            // Column index+1 is read, so index 0 reads array column 1. A failed cast or an
            // out-of-range index leaves v null.
            try { v = ((object[,])this.pageData)[this.currentPageRowIndex, index + 1]; }
            catch { }
            // An empty cell, whether null, Type.Missing or DBNull, becomes null.
            return v == null || v == Type.Missing || v == DBNull.Value ? null : v.ToString();
        }

        public override string this[int index]
        {
            get
            {
                // While _transakcje is set, every column is null.
                if (this._transakcje) return null;

                string Ki6;
                double amount, amountHC;

                Ki6 = this.GetIndex(0);

                switch (index)
                {
                    case 0:
                        // Every hyphen becomes a dot, so "201-01" becomes "201.01".
                        if (!string.IsNullOrEmpty(Ki6)) Ki6 = Ki6.Replace("-", "."); return Ki6;
                    case 1: return null;
                    case 2: return this.GetIndex(1);  // Polskie "Konto Rozliczeniowe"
                    case 3: return this.GetIndex(2);  // Nazwa konta rozliczeniowego
                    case 4: return null;
                    case 5: return null;
                    case 6: return this.GetIndex(3);  // Rodzaj obciążania
                    case 7: return this.GetIndex(4);  // Nazwa rodzaju obciążenia
                    case 8: return this.GetIndex(7);  // Saldo we Walucie Zagranicznej
                    case 9: return this.GetIndex(8);  // Saldo obecne w PLN
                    case 10:
                        // Parsing uses the current culture, but the result is formatted
                        // invariantly. For example, 150.5 and 120 give "30.5".
                        if (double.TryParse(this.GetIndex(7), out amount) && double.TryParse(this.GetIndex(8), out amountHC)) return (amount - amountHC).ToString(CultureInfo.InvariantCulture);
                        else return null;  //"Odchylenie kursu",
                    case 11: return this.Rok;
                    case 12: return this.Miesiac;
                }

                // Any index outside 0–12 yields null.
                return null;
            }
        }
    }
}
