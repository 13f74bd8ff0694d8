/*
 * Abstract contract for reading a file one record at a time: open, advance, read a field by index,
 * rewind and close.
 */
namespace MireMex.Model.AsystentImportu
{
    internal abstract class AsystentImportu_DostepSekwencyjnyDoPliku
    {
        public abstract string this[int index] { get; }
        public abstract bool ReadNextRecord();
        public abstract bool Open();
        public abstract void Close();
        public abstract bool Rewind();
    }
}
