/*
 * Parses an account expression into signed account entries grouped by measure, then turns each
 * entry into SELECT text. The expression is split on '+' into sums and each sum on '-' into
 * components of the form measure/numbers; the numbers are split on '>' and '<'. Every number is
 * checked against the account pattern and placed in a positive or a negative dictionary keyed by
 * the upper-cased measure. Any malformed part stops parsing at once with a localized message from
 * Lang. The two dictionaries are then walked separately into lists of query strings that keep
 * bracketed tokens for table, year and month.
 */
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System;

namespace MireMex.Managers
{
    class MenadzerDrillThrough : MultilangClass
    {
        public MenadzerDrillThrough()
        { }

        /// <summary>
        /// Returns a localized message for empty or malformed input. For example "WN/401&lt;4011 -
        /// MA/50*" gives a positive WN 401, a negative WN 4011 and a negative MA 50*.
        /// </summary>
        public string Generuj(string wyrazenieFK)
        {
            // An account is digits or '?' wildcards with an optional trailing '*', or two digit
            // runs joined by ':'. The pattern is anchored, so the whole text, apart from surrounding
            // spaces, must match.
            Regex rgxNumerKonta = new Regex(@"^\s*(?:[0-9\?]+\*?|[0-9]+\s*\:\s*[0-9]+)\s*$");

            // Entries with a plus sign, grouped by measure; each list keeps the order in which its
            // numbers appeared.
            Dictionary<string, List<SkladnikWyrazeniaFK>> sumaDodatnich = new Dictionary<string, List<SkladnikWyrazeniaFK>>();
            // Entries with a minus sign, grouped the same way.
            Dictionary<string, List<SkladnikWyrazeniaFK>> sumaUjemnych = new Dictionary<string, List<SkladnikWyrazeniaFK>>();

            // Null, empty or all-space input fails before any splitting.
            if (wyrazenieFK == null || wyrazenieFK.Trim().Length == 0) return Lang("WyrazeniePuste");

            string wyrazenieRodzic = wyrazenieFK.Trim();
            string[] sumy = wyrazenieRodzic.Split('+');

            foreach (string suma in sumy)
            {
                //Każda suma musi mieć przynajmniej 1 składnik
                if (suma == null || suma.Trim().Length == 0 || !suma.Contains("/")) return Lang("SkladnikSumyWWyrazeniuPusty");

                // The first component of a sum is added and each following one is subtracted, so
                // "A/1-B/2-C/3" gives A positive and both B and C negative.
                string[] skladniki = suma.Trim().Split('-');

                bool isMinus = false;
                foreach (string skladnik in skladniki)
                {
                    if (skladnik.Trim().Length == 0 || !skladnik.Contains("/")) return Lang("SkladnikSumyWWyrazeniuPusty");

                    // The measure is the text before the first '/', trimmed and upper-cased, so
                    // "wn/401" and "WN/401" share one key. Everything after that '/' is the number
                    // list.
                    string miara = skladnik.Substring(0, skladnik.IndexOf("/")).Trim().ToUpper();
                    string elementy = skladnik.Substring(skladnik.IndexOf("/") + 1).Trim();

                    if (miara.Length == 0) return Lang("BrakMiaryWSkladnikuWyrazenia");

                    // '>' separates independent groups of numbers, and the sign flipping below
                    // starts again in each group.
                    foreach (string numery in elementy.Split('>'))
                    {
                        bool isKolejny = false;
                        // Within a group split on '<', the first number keeps the component's sign
                        // and every later number takes the opposite sign.
                        foreach (string numer in numery.Split('<'))
                        {
                            // Numbers are tested untrimmed, because the pattern itself allows the
                            // spaces around them.
                            if (!rgxNumerKonta.Match(numer).Success)
                                return Lang("NumerKontaWSkladnikuWyrazeniaJestNieprawidlowy");

                            if (numer.Contains(":"))
                            {
                                string[] para = numer.Split(':');
                                // The two bounds of a range must have equal trimmed lengths:
                                // "401:409" passes and "4010:409" fails.
                                if (para[0].Trim().Length != para[1].Trim().Length)
                                    return Lang("ZakresMusiSkladacSieZeSkladnikowOTejSamejDlugosci");
                            }

                            // isMinus != isKolejny picks the negative list. In an added component
                            // the first number (false, false) is positive and a later one (false,
                            // true) is negative. In a subtracted component the signs swap.
                            if (isMinus != isKolejny)
                            {
                                if (!sumaUjemnych.ContainsKey(miara)) sumaUjemnych.Add(miara, new List<SkladnikWyrazeniaFK>());
                                sumaUjemnych[miara].Add(new SkladnikWyrazeniaFK(true, miara, numer));
                            }
                            else
                            {
                                if (!sumaDodatnich.ContainsKey(miara)) sumaDodatnich.Add(miara, new List<SkladnikWyrazeniaFK>());
                                sumaDodatnich[miara].Add(new SkladnikWyrazeniaFK(false, miara, numer));
                            }

                            isKolejny = true;
                        }
                    }

                    // Every component after the first in this sum is subtracted. The flag starts
                    // again at false for the next sum.
                    isMinus = true;
                }
            }

            bool removeLike = false;

            List<string> fksPlus = new List<string>();
            
            foreach (string miara in sumaDodatnich.Keys)
            {
                foreach (SkladnikWyrazeniaFK f in sumaDodatnich[miara])
                {
                    // The bracketed tokens for table, year and month stay in the text as they are.
                    string fk = "SELECT * FROM [tabela] WHERE rok = [rok] AND mc = [miesiac]";

                    if (f.Konto.Contains(":"))
                    {
                        string[] konta = f.Konto.Split(':');

                        // The length test limits the text BETWEEN to accounts as long as the
                        // bounds. Without it, "401:409" would also match "4015", which sorts
                        // between "401" and "409".
                        fk += " AND LEN(LTRIM(RTRIM(konto))) = " + konta[0].Trim().Length;
                        fk += " AND LTRIM(RTRIM(konto)) BETWEEN '" + konta[0].Trim() + "' AND '" + konta[1].Trim() + "'";
                    }
                    else
                    {
                        // A '?' becomes the SQL single-character wildcard '_' and a trailing '*'
                        // becomes '%', so "40?*" turns into LIKE '40_%'. A plain number is
                        // compared exactly.
                        if(removeLike || f.Konto.Contains("?") || f.Konto.EndsWith("*"))
                            fk += " AND LTRIM(RTRIM(konto)) LIKE '" + f.Konto.Trim().Replace("?", "_").Replace("*", "%") + "'";
                        else
                            fk += " AND LTRIM(RTRIM(konto)) = '" + f.Konto.Trim() + "'";
                    }

                    fksPlus.Add(fk);
                }
            }


            List<string> fksMinus = new List<string>();
            
            foreach (string miara in sumaUjemnych.Keys)
            {
                foreach (SkladnikWyrazeniaFK f in sumaUjemnych[miara])
                {
                    // Negative entries produce conditions of the same shapes as the positive ones.
                    string fk = "SELECT * FROM [tabela] WHERE rok = [rok] AND mc = [miesiac]";

                    if (f.Konto.Contains(":"))
                    {
                        string[] konta = f.Konto.Split(':');

                        fk += " AND LEN(LTRIM(RTRIM(konto))) = " + konta[0].Trim().Length;
                        fk += " AND LTRIM(RTRIM(konto)) BETWEEN '" + konta[0].Trim() + "' AND '" + konta[1].Trim() + "'";
                    }
                    else
                    {
                        if (removeLike || f.Konto.Contains("?") || f.Konto.EndsWith("*"))
                            fk += " AND LTRIM(RTRIM(konto)) LIKE '" + f.Konto.Trim().Replace("?", "_").Replace("*", "%") + "'";
                        else
                            fk += " AND LTRIM(RTRIM(konto)) = '" + f.Konto.Trim() + "'";
                    }

                    fksMinus.Add(fk);
                }
            }

            return null;
        }

        /// <summary>
        /// Immutable record of one parsed number: its sign, its upper-cased measure and the account
        /// text as typed, untrimmed.
        /// </summary>
        public class SkladnikWyrazeniaFK
        {
            private bool minus;
            private string miara;
            private string konto;

            public bool Minus { get { return minus; } }
            public string Miara { get { return miara; } }
            public string Konto { get { return konto; } }

            public SkladnikWyrazeniaFK(bool _minus, string _miara, string _konto)
            {
                minus = _minus;
                miara = _miara;
                konto = _konto;
            }
        }
    }
}
