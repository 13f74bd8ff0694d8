/*
 * Base for filters that read a semicolon-separated text file with a header row, one record at a
 * time, through a CsvReader wrapped around a StreamReader.
 */
using System;
using System.IO;
using LumenWorks.Framework.IO.Csv;

namespace MireMex.Plugins {
    /// <summary>
    /// Klasa abstrakcyjna filtru występującego w postaci sekwencyjnego pliku Csv.
    /// </summary>
    public abstract class FiltrSekwencyjnyCSV : Filtr {
        protected StreamReader _streamReader;
        protected CsvReader _csvFile;

        public override bool Open(string fileName, bool transakcje) {
            try {
                // Reads with the system's default ANSI code page, and the true argument marks the
                // first line as a header. Any failure makes Open return false; _fileName and
                // _transakcje are stored only after both readers are created.
                _streamReader = new StreamReader(fileName, System.Text.Encoding.Default);
                _csvFile = new CsvReader(_streamReader, true, ';');
                _fileName = fileName;
                _transakcje = transakcje;
            }
            catch (Exception) {
                return false;
            }

            return true;
        }

        public override bool ReadNextRecord() {
            while (true) {
                if (_csvFile.ReadNextRecord()) {
                    // A record whose fields are all null according to the subclass indexer is
                    // skipped, so false means end of file rather than an empty line.
                    bool pustyRekord = true;
                    for (int i = 0; i < _csvFile.FieldCount; i++) 
                        pustyRekord = pustyRekord && this[i] == null;
                    if (pustyRekord)
                        continue;
                    return true;
                }
                else
                    return false;
            }
        }

        public override void Close() {
            _streamReader.Close();
            _streamReader.Dispose();
            _csvFile.Dispose();
        }

        public override bool Rewind() {
            if (_streamReader != null) {
                _streamReader.Close();
                _streamReader.Dispose();
            }

            // Reopens from the stored name and flag, which recreates both the stream and the CSV
            // reader at the start of the file.
            return Open(_fileName, _transakcje);
        }
    }
}
