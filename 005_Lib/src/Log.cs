using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Collections;

namespace Lib
{
	/// <summary>
	/// Obsluga logu aplikacji
	/// </summary>
	public class Log
	{
		#region Zmienne statyczne
		/// <summary>
		/// Kolejka wpisow w logu - zapamietanych w momencie odwolan do aplikacji
		/// </summary>
		private static readonly Queue pozycje = new Queue(100);
		public static Queue Pozycje
		{
			get { return Log.pozycje; }
		}

		/// <summary>
		/// Ścieżka katalogu, w którym ma być przechowywany plik logu z tego dnia.
		/// </summary>
		private static string _katalog;

		/// <summary>
		/// Ścieżka pliku, do którego mają być zapisywane komunikaty błędów systemowych.
		/// </summary>
		private static string _plik;


		#endregion

		#region Właściwości publiczne
		/// <summary>
		/// Katalog do którego zapisywane są pliki logu.
		/// </summary>
		public static string Katalog
		{
			get
			{
				if (_katalog != null)
					return _katalog;

				try
				{
					if (Directory.Exists(Sciezki.UserData))
					{
						if (!Directory.Exists(Sciezki.UserData + "Ixdavel\\"))
							Directory.CreateDirectory(Sciezki.UserData + "Ixdavel\\");

						if (!Directory.Exists(Sciezki.UserData + "Ixdavel\\Komunikaty\\"))
							Directory.CreateDirectory(Sciezki.UserData + "Ixdavel\\Komunikaty\\");

						_katalog = Sciezki.UserData + "Ixdavel\\Komunikaty\\";
					}
				}
				catch { }

				return _katalog;
			}
			set
			{
				_katalog = value;
			}
		}

		/// <summary>
		/// Pełna ścieżka pliku logu z bieżącego miesiąca.
		/// </summary>
		public static string Plik
		{
			get
			{
				if (_plik != null)
					return _plik;

				try
				{
					_plik = Log.UtworzPlikLogu(_katalog + DateTime.Now.Year + "-" + (DateTime.Now.Month < 10 ? "0" : "") + DateTime.Now.Month + ".txt");
				}
				catch { }

				return _plik;
			}
			set
			{
				_plik = value;
			}
		}
		#endregion

		/// <summary>
		/// Konstruktor zabroniony.
		/// </summary>
		private Log()
		{
		}

		/// <summary>
		/// Ustawia wartość katalogu plików log'u
		/// </summary>
		/// <param name="katalog">K ścieżka do katalogu </param>
		public static void Init(string katalog)
		{
			// Usuwanie plików z logu które są starsze niż 6 miesięcy.
			try
			{
				if (!katalog.EndsWith("\\"))
					katalog += "\\";

				if (!Directory.Exists(katalog))
				{
					Directory.CreateDirectory(katalog);
				}
				else
				{
					DateTime date = DateTime.Now.AddMonths(-6);

					Regex regex = new Regex(@"([0-9]{4})-([0-9]{2})\.txt");
					DirectoryInfo directoryInfo = new DirectoryInfo(katalog);
					FileInfo[] filesArray = directoryInfo.GetFiles();

					for (int i = 0; i < filesArray.Length; i++)
					{
						FileInfo file = filesArray[i];
						Match match = regex.Match(file.Name);

						if (!match.Success)
							continue;

						int year = Conv.ToInt32(match.Groups[1].Value);
						int month = Conv.ToInt32(match.Groups[2].Value);

						if (year < date.Year || (year == date.Year && month < date.Month))
							File.Delete(file.FullName);
					}
				}

				Log.Katalog = katalog;
			}
			catch
			{
			}

			// Ustalenie nazwy pliku logu dla bieżącego miesiąca
			try
			{
				string logpath = katalog + DateTime.Now.Year + "-" + (DateTime.Now.Month < 10 ? "0" : "") + DateTime.Now.Month + ".txt";
				Log.Plik = Log.UtworzPlikLogu(logpath);
			}
			catch
			{
			}
		}

		public static void Wyczysc()
		{
			Log.Pozycje.Clear();
		}

		public static void ShowDialog()
		{
			Lib.LogObjects.ZawartoscLogu log = new Lib.LogObjects.ZawartoscLogu();
			log.Show();
		}

		/// <summary>
		/// Tworzenie pliku logu dla określonej ścieżki.
		/// </summary>
		/// <param name="plik">Ścieżka do pliku.</param>
		private static string UtworzPlikLogu(string plik)
		{
			StreamWriter myFile;

			try
			{
				if (File.Exists(plik))
					return plik;

				myFile = File.CreateText(plik);

				string s = "Data utworzenia pliku logu: " + DateTime.Now.ToLongDateString() + " " + DateTime.Now.ToLongTimeString();
				myFile.WriteLine(s);
				string line = "";
				for (int i = 0; i < s.Length; i++)
					line += "=";
				myFile.WriteLine(line);
				myFile.WriteLine();
				myFile.Close();
				myFile.Dispose();

				return plik;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Zapisuje treść wpisu w logu.
		/// </summary>
		/// <param name="trescWpisu">Treść wpisu.</param>
		/// <param name="kategoria">Kategoria wpisu</param>
		/// <param name="sourceClass">Klasa, której metoda spowodowała błąd.</param>
		private static void WriteTextToLog(string trescWpisu, LogObjects.Kategoria kategoria = LogObjects.Kategoria.Informacja, Type sourceClass = null)
		{
			try
			{
				// Zapis do pliku.
				string fullName = sourceClass == null ? "" : sourceClass.FullName;
				StreamWriter myFile = File.AppendText(Plik);

				try
				{
					myFile.WriteLine("{0}Data: {1}, Kategoria: {2}{3}{0}{4}", Environment.NewLine, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), kategoria, sourceClass == null ? "" : ", Źródło: " + sourceClass.FullName, trescWpisu);
				
					System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
					string stackTrace = st.ToString();

					if (!String.IsNullOrEmpty(stackTrace))
					{
						myFile.WriteLine("Application stack trace:");
						myFile.WriteLine(stackTrace);
					}

					myFile.Close();
				}
				finally
				{
					if (myFile != null)
					{
						myFile.Dispose();
					}
				}
				
				// Zapis do kolejki
				Pozycje.Enqueue(new LogObjects.Pozycja(DateTime.Now, kategoria, fullName, trescWpisu));
			}
			catch
			{
			}
		}

		/// <summary>
		/// Zapisuje treść wpisu w logu.
		/// </summary>
		/// <param name="wpis">Treść wpisu.</param>
		public static void Add(string wpis)
		{
			WriteTextToLog(wpis);
		}

		/// <summary>
		/// Zapisuje treść wpisu w logu.
		/// </summary>
		/// <param name="sourceClass">Klasa która spowodowała błąd.</param>
		/// <param name="kategoria">Kategoria wpisu</param>
		/// <param name="wpis">Treść błędu.</param>
		public static void Add(Type sourceClass, LogObjects.Kategoria kategoria, string wpis)
		{
			WriteTextToLog(wpis, kategoria, sourceClass);
		}

		/// <summary>
		/// Zapisuje treść wpisu w logu.
		/// </summary>
		/// <param name="sourceClass">Klasa która spowodowała błąd.</param>
		/// <param name="kategoria">Kategoria wpisu</param>
		/// <param name="wpis">Treść błędu.</param>
		/// <param name="ex">Lib.Exception - wyjątek, charakterystyczny dla podanego wpisu</param>
		public static void Add(Type sourceClass, LogObjects.Kategoria kategoria, string wpis, Exception ex)
		{
			string exstr;
			if (ex != null)
				exstr = Environment.NewLine + "Treść wyjątku: " + ex.Message + Environment.NewLine + ex.Source + Environment.NewLine + ex.StackTrace;
			else
				exstr = "";

			WriteTextToLog(wpis + exstr, kategoria, sourceClass);
		}

		/// <summary>
		/// Zapisuje treść wpisu w logu.
		/// </summary>
		/// <param name="sourceClass">Klasa która spowodowała błąd.</param>
		/// <param name="kategoria">Kategoria wpisu</param>
		/// <param name="wpis">Treść błędu.</param>
		/// <param name="cmd">SqlCommand, które spowodowało błąd</param>
		public static void Add(Type sourceClass, LogObjects.Kategoria kategoria, string wpis, System.Data.Common.DbCommand cmd)
		{
			Add(sourceClass, kategoria, wpis, cmd, null);
		}

		/// <summary>
		/// Zapisuje treść wpisu w logu.
		/// </summary>
		/// <param name="sourceClass">Klasa która spowodowała błąd.</param>
		/// <param name="kategoria">Kategoria wpisu</param>
		/// <param name="wpis">Treść błędu.</param>
		/// <param name="cmd">DbCommand, które spowodowało błąd</param>
		/// <param name="ex">Związany wyjątek z obiektem DbCommand</param>
		public static void Add(Type sourceClass, LogObjects.Kategoria kategoria, string wpis, System.Data.Common.DbCommand cmd, Exception ex)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			if (cmd != null)
			{
				switch (cmd.CommandType)
				{
					case System.Data.CommandType.Text:
						{
							sb.Append(Environment.NewLine);
							sb.Append("Typ zapytania: Polecenie SQL.");
							sb.Append(Environment.NewLine);
							sb.Append("Treść zapytania: ");
							sb.Append(cmd.CommandText);
							break;
						}
					case System.Data.CommandType.StoredProcedure:
						{
							sb.Append(Environment.NewLine);
							sb.Append("Typ zapytania: Procedura składowana.");
							sb.Append(Environment.NewLine);
							sb.Append("Nazwa procedury składowanej: ");
							sb.Append(cmd.CommandText);
							sb.Append(".");

							if (cmd.Parameters.Count > 0)
							{
								sb.Append(Environment.NewLine);
								sb.Append("Parametry: (");
								int i = 0;

								foreach (System.Data.SqlClient.SqlParameter par in cmd.Parameters)
								{
									if (i > 0)
										sb.Append(", ");

									sb.Append('@');
									sb.Append(par.ParameterName);
									sb.Append(" = `");
									sb.Append(Conv.ToString(par.Value));
									sb.Append('`');
									i++;
								}
								sb.Append(')');
							}

							break;
						}
				}
			}

			Add(sourceClass, LogObjects.Kategoria.BladSQL, wpis + sb, ex);
		}

	}
}
