/*
 * Implements the record-reading contract by forwarding each call unchanged to a supplied Filtr;
 * the file name and transaction flag are kept only so Open can pass them on.
 */
using MireMex.Plugins;

namespace MireMex.Model.AsystentImportu
{
    using Filtr = MireMex.Plugins.Filtr;
    internal class AsystentImportu_DostepSekwencyjnyDoPlikuPoprzezFiltr : AsystentImportu_DostepSekwencyjnyDoPliku
    {
        readonly string _fileName;
        readonly Filtr _filtr;
        readonly bool _transakcje;

        public AsystentImportu_DostepSekwencyjnyDoPlikuPoprzezFiltr(string fileName, bool transakcje, Filtr filtr)
        {
            _transakcje = transakcje;
            _fileName = fileName;
            _filtr = filtr;
        }

        /// <summary>
        /// Nothing is opened here; the filter receives the stored name and flag, and its result is
        /// returned unchanged, so a false from the filter is the only failure signal.
        /// </summary>
        public override bool Open()
        {
            return _filtr.Open(_fileName, _transakcje);
        }
        public override void Close()
        {
            _filtr.Close();
        }
        public override bool ReadNextRecord()
        {
            return _filtr.ReadNextRecord();
        }
        public override bool Rewind()
        {
            return _filtr.Rewind();
        }
        public override string this[int index]
        {
            get { return _filtr[index]; }
        }
    }
}
