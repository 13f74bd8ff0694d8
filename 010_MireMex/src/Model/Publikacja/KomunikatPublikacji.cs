/*
 * Holds the outcome of publishing one file: its path and a message. A null message means success
 * and selects the accept icon; any other message selects the cancel icon. The path is split into
 * folder and file name for display.
 */
using System;
using System.Drawing;
using MireMex.Properties;

namespace MireMex.Model.Publikacja
{
    public class KomunikatPublikacji
    {
        private readonly string _sciezkaPliku;
        private readonly string _komunikat;

        public KomunikatPublikacji(string sciezkaPliku, string komunikat)
        {
            _sciezkaPliku = sciezkaPliku;
            _komunikat = komunikat;
        }

        /// <summary>
        /// Takes the text after the last backslash, otherwise after the last slash. A trailing
        /// separator, or no separator, returns the whole path; C:\Pub\Plik.xlsx gives Plik.xlsx.
        /// </summary>
        private string PobierzNazwePliku(string sciezka)
        {
            int idx = sciezka.LastIndexOf("\\", StringComparison.Ordinal);
            if (idx >= 0 && idx < sciezka.Length - 1)
            {
                return sciezka.Substring(idx + 1);
            }
            idx = sciezka.LastIndexOf("/", StringComparison.Ordinal);
            if (idx >= 0 && idx < sciezka.Length - 1)
            {
                return sciezka.Substring(idx + 1);
            }
            return sciezka;
        }

        public Image Image { get { return _komunikat == null ? Resources.accept : Resources.cancel; } }

        public string Lokalizacja
        {
            get
            {
                // Removes the file-name text from the path, so C:\Pub\Plik.xlsx gives C:\Pub\, and
                // a path with no separator gives empty text.
                return (_sciezkaPliku).Replace(PobierzNazwePliku(_sciezkaPliku), "");
            }
        }

        public string NazwaPliku
        {
            get
            {
                return PobierzNazwePliku(_sciezkaPliku);
            }
        }

        public string Komunikat
        {
            get
            {
                return _komunikat;
            }
        }

        public string SciezkaPliku { get { return _sciezkaPliku; } }
    }
}
