namespace MireMex.Plugins {
    /// <summary>
    /// Klasa abstrakcyjna filtru.
    /// </summary>
    public abstract class Filtr {
        /// <summary>
        /// Pełna nazwa pliku.
        /// </summary>
        protected string _fileName;

        /// <summary>
        /// Czy używane transakcje?
        /// </summary>
        protected bool _transakcje;

        /// <summary>
        /// Nazwa filtra.
        /// </summary>
        public abstract string NazwaFiltra { get; }

        /// <summary>
        /// Opis filtra.
        /// </summary>
        public abstract string OpisFiltra { get; }

        /// <summary>
        /// Indexer do pobierania wartości w bieżącym rekordzie.
        /// </summary>
        public abstract string this[int index] { get; }

        /// <summary>
        /// Wczytuje kolejny rekord - zwraca true, gdy taki istnieje.
        /// </summary>
        public abstract bool ReadNextRecord();

        /// <summary>
        /// Otwiera plik, ale tylko do odczytu - zwraca false, gdy nie udało się otworzyć.
        /// </summary>
        public abstract bool Open(string fileName, bool transakcje);

        /// <summary>
        /// Zamyka plik.
        /// </summary>
        public abstract void Close();

        /// <summary>
        /// Przewija plik od początku - zwraca false, gdy nie udało się.
        /// </summary>
        public abstract bool Rewind();

        #region Właściwości filtra na serwerze konsoli
        /// <summary>
        /// Location of the assembly and class name used for this filter on the console server.
        /// </summary>
        private string sciezkaDLL;
        public string SciezkaDLL {
            get { return sciezkaDLL; }
            set { sciezkaDLL = value; }
        }

        private string klasa;
        public string Klasa {
            get { return klasa; }
            set { klasa = value; }
        }
        #endregion
    }
}
