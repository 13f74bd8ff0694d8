/*
 * Appends timestamped events, plain messages and exception details to a monthly log file that the
 * static constructor opens once. A new file starts each month, and writes within a month append to
 * it. If opening fails, the writer stays null and every write method returns silently. Each write
 * flushes at once, and ZamknijPlikLogu should follow the last write.
 */
using System;
using System.IO;
using System.Text;

namespace SolsaVia
{
    internal static class PlikLogu
    {
        private static readonly string Filename;

        private static readonly StreamWriter Streamwriter;

        static PlikLogu()
        {
            // Month is not zero-padded, so March gives a name starting "3-" rather than "03-".
            Filename = DateTime.Now.Month + "-" + DateTime.Now.Year + "_LogBledow.txt";
            try
            {
                var sciezkaLogu = Properties.Settings.Default.SciezkaLoguBledow;
                // An empty or missing setting falls back to the process's current directory.
                var folder = string.IsNullOrEmpty(sciezkaLogu) ? Directory.GetCurrentDirectory() : sciezkaLogu;
                // The true argument opens the file for appending.
                Streamwriter = new StreamWriter(folder + Path.DirectorySeparatorChar + Filename, true, Encoding.GetEncoding("iso-8859-2"));
            }
            catch
            {
                
            }
        }

        internal static void ZapiszZdarzenie(string wiadomoscZdarzenia)
        {
            if(Streamwriter == null)
                return;

            Streamwriter.WriteLine(DateTime.Now + ": " + wiadomoscZdarzenia);
            Streamwriter.Flush();
        }

        internal static void ZapiszWiadomosc(string wiadomosc)
        {
            if (Streamwriter == null)
                return;

            Streamwriter.WriteLine(wiadomosc);
            Streamwriter.Flush();
        }

        internal static void ZapiszWyjatek(string komentarz, Exception e)
        {
            if (Streamwriter == null)
                return;

            Streamwriter.WriteLine(DateTime.Now + ": " + komentarz);
            Streamwriter.WriteLine(e.Message);
            Streamwriter.WriteLine(e.Source);
            Streamwriter.WriteLine(e.StackTrace);
            Streamwriter.Flush();
        }

        /// <summary>
        /// Writes the same exception lines as the overload above, but with no timestamp or comment
        /// line.
        /// </summary>
        internal static void ZapiszWyjatek(Exception e)
        {
            if (Streamwriter == null)
                return;

            Streamwriter.WriteLine(e.Message);
            Streamwriter.WriteLine(e.Source);
            Streamwriter.WriteLine(e.StackTrace);
            Streamwriter.Flush();
        }


        internal static void ZamknijPlikLogu()
        {
            if(Streamwriter != null)
                Streamwriter.Close();
        }
    }
}
