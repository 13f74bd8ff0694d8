using System;
using System.IO;
using LumenWorks.Framework.IO.Csv;

namespace MireMex.Model.AsystentImportu
{
    /// <summary>
    /// Sekwencyjny odczyt pliku CSV (pola rozdzielane średnikiem, kodowanie ANSI), jak w FiltrSekwencyjnyCSV.
    /// Puste pola zwracane są jako null, a rekordy bez wartości w kolumnach 0..maksymalnyIndeksKolumny są pomijane.
    /// </summary>
    internal class AsystentImportu_DostepSekwencyjnyDoPlikuCSV : AsystentImportu_DostepSekwencyjnyDoPliku
    {
        readonly string _fileName;
        readonly bool _saNaglowkiKolumn;
        readonly int _maksymalnyIndeksKolumny;
        StreamReader _streamReader;
        CsvReader _csvFile;

        public AsystentImportu_DostepSekwencyjnyDoPlikuCSV(string fileName, bool saNaglowkiKolumn, int maksymalnyIndeksKolumny)
        {
            _fileName = fileName;
            _saNaglowkiKolumn = saNaglowkiKolumn;
            _maksymalnyIndeksKolumny = maksymalnyIndeksKolumny;
        }

        public override bool Open()
        {
            try
            {
                _streamReader = new StreamReader(_fileName, System.Text.Encoding.Default);
                _csvFile = new CsvReader(_streamReader, _saNaglowkiKolumn, ';');
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        public override bool ReadNextRecord()
        {
            while (_csvFile.ReadNextRecord())
            {
                for (int i = 0; i <= _maksymalnyIndeksKolumny; i++)
                    if (this[i] != null) return true;
            }
            return false;
        }

        public override void Close()
        {
            _streamReader.Close();
            _csvFile.Dispose();
        }

        public override bool Rewind()
        {
            Close();
            return Open();
        }

        /// <summary>
        /// Pole, którego brakuje w wierszu krótszym niż pierwszy, jest puste (jak komórka poza danymi w odczycie XLS):
        /// wiersz oceniają testy importu (brak wymaganej wartości czyni go błędnym), a import trwa dalej.
        /// </summary>
        public override string this[int index]
        {
            get { try { return index < 0 || index >= _csvFile.FieldCount || string.IsNullOrEmpty(_csvFile[index]) ? null : _csvFile[index]; } catch { return null; } }
        }
    }
}
