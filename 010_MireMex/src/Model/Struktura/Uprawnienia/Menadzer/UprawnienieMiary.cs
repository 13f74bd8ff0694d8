/*
 * Holds the read and write permissions for a measure as two independent flags. Both can be set at
 * once through the constructor or UstalWartosci, or one at a time through the properties; nothing
 * ties write to read.
 */
namespace MireMex.Model.Struktura.Uprawnienia.Menadzer
{
    /// <summary>
    /// Przechowuje uprawnienia do miary
    /// </summary>
    public class UprawnienieMiary
    {
        private bool odczyt;

        public bool Odczyt
        {
            get { return odczyt; }
            set { odczyt = value; }
        }

        private bool zapis;

        public bool Zapis
        {
            get { return zapis; }
            set { zapis = value; }
        }

        /// <summary>
        /// tworzy uprowanienie miary
        /// </summary>
        /// <param name="_odczyt"></param>
        /// <param name="_zapis"></param>
        public UprawnienieMiary(bool _odczyt, bool _zapis)
        {
            odczyt = _odczyt;
            zapis = _zapis;           
        }


        /// <summary>
        /// Overwrites both flags in one call, the same way the constructor does, so an existing
        /// object can be reused.
        /// </summary>
        public void UstalWartosci(bool _odczyt, bool _zapis)
        {
            odczyt = _odczyt;
            zapis = _zapis;
        }
    }
}
