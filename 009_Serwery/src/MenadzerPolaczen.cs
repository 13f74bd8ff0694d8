using System.Collections.Generic;

namespace Serwery
{
    /// <summary>
    /// Rejestr serwerów z nawiązanym połączeniem (serwery dopisują się po Polacz i wypisują w Rozlacz).
    /// </summary>
    public class MenadzerPolaczen
    {
        private static readonly MenadzerPolaczen _instance = new MenadzerPolaczen();
        public static MenadzerPolaczen Instance
        {
            get { return _instance; }
        }

        private readonly List<ISerwer> _nawiazanePolaczenia = new List<ISerwer>();
        public List<ISerwer> NawiazanePolaczenia
        {
            get { return _nawiazanePolaczenia; }
        }

        public bool TrwaPrzeliczanie { get; set; }

        public void ZamknijWszystkiePolaczenia()
        {
            // Rozlacz usuwa serwer z listy, dlatego przechodzimy po kopii.
            foreach (ISerwer serwer in _nawiazanePolaczenia.ToArray())
                serwer.Rozlacz();
            _nawiazanePolaczenia.Clear();
        }
    }
}
