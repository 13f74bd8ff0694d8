using MireMex.Managers;
using Lib.Serializer;
using MireMex.Model;
using MireMex.Model.Zrodla;

namespace MireMex.Ixdavel.BuforZapisu
{
    /// <summary>
    /// Klasa przechowująca pojedynczy wpis w buforze danych zapisu
    /// </summary>
    public class PozycjaBuforaZapisu
    {
        /// <summary>
        /// Source and measure are fixed at construction; only the value can be replaced while the
        /// entry waits to be written back.
        /// </summary>
        private readonly IZrodlo _zrodlo;
        /// <summary>
        /// Źródło
        /// </summary>
        public IZrodlo Zrodlo
        {
            get { return _zrodlo; }
        }
        private readonly string _miara;
        /// <summary>
        /// Miara
        /// </summary>
        public string Miara
        {
            get { return _miara; }
        }
        /// <summary>
        /// Wartość
        /// </summary>
        public string Wartosc { get; set; }

        /// <summary>
        /// Nowa instancja pozycji buforu zapisu
        /// </summary>
        /// <param name="zrodlo">Źródło</param>
        /// <param name="miara">Nazwa miary</param>
        /// <param name="wartosc">Wartość</param>
        public PozycjaBuforaZapisu(IZrodlo zrodlo, string miara, string wartosc)
        {
            _zrodlo = zrodlo;
            _miara = miara;
            // The value is stored as given, so a null value is kept as null.
            Wartosc = wartosc;
        }
    }
}
