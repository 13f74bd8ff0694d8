/*
 * Keeps one shared logger that writes entries to a monthly text file in the directory named by the
 * LogPath app setting. The constructor runs once, on first use of Instance. It makes sure the
 * directory exists, settles the current month's file name and writes a header if that file is new.
 * Add then appends timestamped entries to that file and swallows any I/O error.
 */
namespace Aktualizator {
    using System;
    using System.IO;
    using System.Text.RegularExpressions;
    using System.Configuration;

    public class MenadzerLogu {
        private MenadzerLogu() {
            // ok stays false if creating the directory throws; the file name then stays null, and
            // every later Add fails inside its own catch.
            bool ok = false;
            this._nazwaAktualnegoPlikuLogu = null;

            //Tworzenie katalogu, jesli go nie ma.
            if (!Directory.Exists(ConfigurationManager.AppSettings["LogPath"])) {
                try {
                    Directory.CreateDirectory(ConfigurationManager.AppSettings["LogPath"]);

                    //Usuwanie plików logów starszych niż 6 miesięcy.
                    DateTime granica = DateTime.Now.AddMonths(-6);
                    Regex reWzorzecNazwyPlikow = new Regex("[0-9]{4}-[0-9]{2}\\.txt");
                    DirectoryInfo infoKatalogu = new DirectoryInfo(ConfigurationManager.AppSettings["LogPath"]);
                    FileInfo[] pliki = infoKatalogu.GetFiles();

                    foreach (FileInfo plik in pliki) {
                        Match nazwa = reWzorzecNazwyPlikow.Match(plik.Name);
                        if (nazwa.Success) {
                            int rok = Conv.ToInt32(nazwa.Captures[1].Value);
                            int miesiac = Conv.ToInt32(nazwa.Captures[2].Value);
                            // Deletes files for months before the boundary month: with the
                            // boundary in month 3 of a year, that year's month 2 file goes and
                            // month 3 stays.
                            if (rok < granica.Year || (rok == granica.Year && miesiac < granica.Month)) {
                                //usunięcie pliku
                                File.Delete(plik.FullName);
                            }
                        }
                    }

                    ok = true;
                } catch {
                }
            } else
                ok = true;


            if (ok) {
                // LogPath is joined without a separator, so it must end with one; month 7 gives
                // the suffix -07.txt.
                this._nazwaAktualnegoPlikuLogu = ConfigurationManager.AppSettings["LogPath"] + System.DateTime.Now.Year + "-" + (System.DateTime.Now.Month < 10 ? "0" : "") + System.DateTime.Now.Month + ".txt";
                if (!File.Exists(this._nazwaAktualnegoPlikuLogu)) {
                    StreamWriter strWriter = File.CreateText(this._nazwaAktualnegoPlikuLogu);

                    string str = "Data utworzenia pliku logu: " + System.DateTime.Now.ToLongDateString() + " " + System.DateTime.Now.ToLongTimeString();
                    strWriter.WriteLine(str);
                    string linia = "";
                    // Builds an underline of equals signs exactly as long as the header line.
                    for (int i = 0; i < str.Length; i++)
                        linia += "=";
                    strWriter.WriteLine(linia);
                    strWriter.WriteLine();

                    strWriter.Close();
                    strWriter.Dispose();
                }
            }
        }

        private readonly string _nazwaAktualnegoPlikuLogu;

        private static MenadzerLogu _instance;
        public static MenadzerLogu Instance {
            get {
                // The first access builds the logger; later accesses reuse it, so the file name is
                // fixed for the process's lifetime.
                return _instance ?? (_instance = new MenadzerLogu());
            }
        }

        public void Add(string wpis) {
            try {
                // Each call opens, writes and closes the file, so every entry is on disk when Add
                // returns.
                StreamWriter strWriter = File.AppendText(this._nazwaAktualnegoPlikuLogu);
                strWriter.WriteLine("\r\nData: " + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                strWriter.WriteLine(wpis);
                strWriter.Close();
                strWriter.Dispose();
            }
            catch {
            }
        }
    }
}
