using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Globalization;

namespace Lib
{
	/// <summary>
	/// Biblioteka konwersji typów - tak aby nie nastepowaly wyjatki wyniesione a NULL'i
	/// oraz nieprawidlowy format danych.
	/// </summary>
	public static class Conv
	{
		/// <summary>
		/// Funkcja konwertuje obiekt o wartości daty na obiekt wartości daty.
		/// </summary>
		/// <param name="o">Obiekt do konwersji.</param>
		/// <param name="logujBledy">Czy błędy mają być logowane.</param>
		/// <param name="defaultValue">Wartośc domyślna gdy konwersja się nie powiedzie.</param>
		/// <param name="format">Format daty jaka ma być zwracana</param>
		/// <returns>Obiekt daty reprezentujący datę przekazaną przez obiekt o.</returns>
		/// <remarks>
		/// Obsługuje następujace formaty daty:
		/// - RRRR-MM-DD
		/// - RRRR-MM-DD GG:MM:SS
		/// - DD-MM-RRRR
		/// - DD-MM-RRRR GG:MM:SS
		/// </remarks>
		public static DateTime ToDateTime(object o, bool logujBledy, DateTime defaultValue, string format)
		{
			DateTime TmpDate;

			if (o == null) return defaultValue;
			if (o is DateTime) return (DateTime)o;

			string format1 = format.StartsWith("y") ? "dd-MM-yyyy" : "yyyy-MM-dd";
			string format2 = format;

			if (o.ToString().Contains("."))
			{
				format1 = format1.Replace('-', '.');
				format2 = format2.Replace('-', '.');
			}

			if (format.Length < 11 && o.ToString().Length > 10)
			{
				format1 += " HH:mm:ss";
				format2 += " HH:mm:ss";
			}

			if (DateTime.TryParseExact(o.ToString(), format, CultureInfo.InvariantCulture, DateTimeStyles.None, out TmpDate))
				return TmpDate;

			if (DateTime.TryParseExact(o.ToString(), format1, CultureInfo.InvariantCulture, DateTimeStyles.None, out TmpDate))
			{
				return TmpDate;
			}

			if (DateTime.TryParseExact(o.ToString(), format2, CultureInfo.InvariantCulture, DateTimeStyles.None, out TmpDate))
			{
				return TmpDate;
			}

			if (logujBledy)
			{
				string err = (o == null) ? "Podana wartosc: null, " : "Podana wartosc: `" + o.ToString() + "`, ";
				StackTrace st = new StackTrace();
			}

			return defaultValue;
		}



		/// <summary>
		/// Funkcja konwertuje obiekt o wartości daty na obiekt wartości daty.
		/// </summary>
		/// <param name="o">Obiekt do konwersji.</param>
		/// <param name="logujBledy">Czy błędy mają być logowane.</param>
		/// <param name="defaultValue">Wartość domyślna gdy konwersja się nie powiedzie.</param>
		/// <returns></returns>
		/// <remarks>
		/// Obsługuje następujace formaty daty:
		/// - RRRR-MM-DD
		/// - RRRR-MM-DD GG:MM:SS
		/// </remarks>
		public static DateTime ToDateTime(object o, bool logujBledy, DateTime defaultValue)
		{
			return ToDateTime(o, logujBledy, defaultValue, "yyyy-MM-dd");
		}

		/// <summary>
		/// Funkcja konwertuje obiekt o na wartosc daty reprezentujaca pierwszy dzien w miesiacu jaki podany jest
		/// przez obiekt o - z formatu rrrr-mm-dd
		/// </summary>
		/// <param name="o">Obiekt z data do konwersji.</param>
		/// <param name="logujBledy">Czy błędy mają być logowane.</param>
		/// <returns>Obiekt DateTime reprezentujący datę jaka przekazana jest przez obiekt o.</returns>
		public static DateTime ToDateTime(object o, bool logujBledy)
		{
			return ToDateTime(o, logujBledy, DateTime.MinValue, "yyyy-MM-dd");
		}

		/// <summary>
		/// Funkcja konwertuje wartośc zapisana w obiekcie o na obiekt o wartości zmiennoprzecinkowej.
		/// </summary>
		/// <param name="o">Obiekt wartości do konwersji.</param>
		/// <param name="logujBledy">Czy błędy mają być logowane.</param>
		/// <param name="defaultValue">Wartość domyślna zwracana przy błędzie konwersji.</param>
		/// <returns>Zwraca obiekt wartości typu double.</returns>
		public static double ToDouble(object o, bool logujBledy, double defaultValue)
		{
			if (o == null)
			{
				if (logujBledy)
				{
					string err = (o == null) ? "Podana wartosc: null, " : "Podana wartosc: `" + o.ToString() + "`, ";
					StackTrace st = new StackTrace();
				}

				return defaultValue;
			}
			else
			{
				double tmp;

				if (double.TryParse(o.ToString().Replace('.', CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator[0]).Replace(',', CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator[0]), out tmp))
					return tmp;
				else
				{
					if (logujBledy)
					{
						string err = (o == null) ? "Podana wartosc: null, " : "Podana wartosc: `" + o.ToString() + "`, ";
						StackTrace st = new StackTrace();
					}

					return defaultValue;
				}
			}
		}

		/// <summary>
		/// Funkcja konwertuje wartośc zapisana w obiekcie o na obiekt o wartości zmiennoprzecinkowej.
		/// </summary>
		/// <param name="o">Obiekt wartości do konwersji.</param>
		/// <param name="logujBledy">Czy błędy mają być logowane.</param>
		/// <returns>Zwraca obiekt wartości typu double.</returns>
		public static double ToDouble(object o, bool logujBledy)
		{
			return ToDouble(o, logujBledy, double.MinValue);
		}

		/// <summary>
		/// Funkcja konwertuje wartośc zapisana w obiekcie o na obiekt o wartości typu decimal.
		/// </summary>
		/// <param name="o">Obiekt wartości do konwersji.</param>
		/// <param name="logujBledy">Czy błędy mają być logowane.</param>
		/// <returns>Zwraca obiekt wartości typu decimal.</returns>
		public static decimal ToDecimal(object o, bool logujBledy)
		{
			return ToDecimal(o, logujBledy, decimal.MinValue);
		}

		/// <summary>
		/// Funkcja konwertuje wartośc zapisana w obiekcie o na obiekt o wartości typu decimal.
		/// </summary>
		/// <param name="o">Obiekt wartości do konwersji.</param>
		/// <param name="logujBledy">Czy błędy mają być logowane.</param>
		/// <param name="defaultValue">Wartość domyślna zwracana przy błędzie konwersji.</param>
		/// <returns>Zwraca obiekt wartości typu decimal.</returns>
		public static decimal ToDecimal(object o, bool logujBledy, decimal defaultValue)
		{
			if (o == null)
			{
				if (logujBledy)
				{
					string err = (o == null) ? "Podana wartosc: null, " : "Podana wartosc: `" + o.ToString() + "`, ";
					StackTrace st = new StackTrace();
				}

				return defaultValue;
			}
			else
			{
				decimal tmp;

				if (decimal.TryParse(o.ToString().Replace('.', CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator[0]).Replace(',', CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator[0]), out tmp))
					return tmp;
				else
				{
					if (logujBledy)
					{
						string err = (o == null) ? "Podana wartosc: null, " : "Podana wartosc: `" + o.ToString() + "`, ";
						StackTrace st = new StackTrace();
					}

					return defaultValue;
				}
			}
		}

		/// <summary>
		/// Funkcja konwertuje wartośc zapisana w obiekcie o na obiekt o wartości zmiennoprzecinkowej.
		/// </summary>
		/// <param name="o">Obiekt wartości do konwersji.</param>
		/// <param name="logujBledy">Czy błędy mają być logowane.</param>
		/// <param name="defaultValue">Wartość domyślna zwracana przy błędzie konwersji.</param>
		/// <returns>Zwraca obiekt wartości typu float.</returns>
		public static float ToFloat(object o, bool logujBledy, float defaultValue)
		{
			if (o == null)
			{
				if (logujBledy)
				{
					string err = (o == null) ? "Podana wartosc: null, " : "Podana wartosc: `" + o.ToString() + "`, ";
					StackTrace st = new StackTrace();
				}

				return defaultValue;
			}
			else
			{
				float tmp;

				if (float.TryParse(o.ToString().Replace('.', CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator[0]).Replace(',', CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator[0]), out tmp))
					return tmp;
				else
				{
					if (logujBledy)
					{
						string err = (o == null) ? "Podana wartosc: null, " : "Podana wartosc: `" + o.ToString() + "`, ";
						StackTrace st = new StackTrace();
					}

					return defaultValue;
				}
			}
		}

		/// <summary>
		/// Funkcja konwertuje wartośc zapisana w obiekcie o na obiekt o wartości zmiennoprzecinkowej z uwzględnieniem ustawień regionalnych.
		/// </summary>
		/// <param name="o">Obiekt wartości do konwersji.</param>
		/// <param name="logujBledy">Czy błędy mają być logowane.</param>
		/// <returns>Zwraca obiekt wartości typu float.</returns>
		public static float ToFloat(object o, bool logujBledy)
		{
			return ToFloat(o, logujBledy, float.MinValue);
		}

		/// <summary>
		/// Funkcja konwertuje wartośc zapisana w obiekcie o na obiekt o wartości integer.
		/// </summary>
		/// <param name="o">Obiekt wartości do konwersji.</param>
		/// <param name="logujBledy">Czy błędy mają być logowane.</param>
		/// <param name="defaultValue">Wartośc domyślna gdy wstąpił błąd konwersji.</param>
		/// <returns>Zwraca obiekt wartości typu int.</returns>
		public static int ToInt32(object o, bool logujBledy, int defaultValue)
		{
			if (o == null)
			{
				if (logujBledy)
				{
					string err = (o == null) ? "Podana wartosc: null, " : "Podana wartosc: `" + o.ToString() + "`, ";
					StackTrace st = new StackTrace();
				}

				return defaultValue;
			}
			else
			{
				int tmp;

				if (int.TryParse(o.ToString(), out tmp))
					return tmp;
				else
				{
					if (logujBledy)
					{
						string err = (o == null) ? "Podana wartosc: null, " : "Podana wartosc: `" + o.ToString() + "`, ";
						StackTrace st = new StackTrace();
					}

					return defaultValue;
				}
			}
		}

		/// <summary>
		/// Funkcja konwertuje wartośc zapisana w obiekcie o na obiekt o wartości integer.
		/// </summary>
		/// <param name="o">Obiekt wartości do konwersji.</param>
		/// <param name="logujBledy">Czy błędy mają być logowane.</param>
		/// <returns>Zwraca obiekt wartości typu int.</returns>
		public static int ToInt32(object o, bool logujBledy)
		{
			return ToInt32(o, logujBledy, int.MinValue);
		}

		/// <summary>
		/// Funkcja konwertuje wartośc zapisana w obiekcie o na obiekt o wartości typu string.
		/// </summary>
		/// <param name="o">Obiekt wartości do konwersji.</param>
		/// <param name="logujBledy">Czy błędy mają być logowane. [DEPRECATED]</param>
		/// <returns>Zwraca obiekt wartości typu string.</returns>
		public static string ToString(object o, bool logujBledy)
		{
			if (o == null)
			{
				if (logujBledy)
				{
					string err = (o == null) ? "Podana wartosc: null, " : "Podana wartosc: `" + o.ToString() + "`, ";
					StackTrace st = new StackTrace();
				}

				return null;
			}
			else if (o is decimal)
				return Conv.ToDouble(o).ToString(); // Wymusza usuniecie .00
			else
				return o.ToString();
		}

		/// <summary>
		/// Funkcja konwertuje wartość zapisaną w obiekcie o na obiekt o wartości typu bool.
		/// </summary>
		/// <param name="o">Obiekt wartości do konwersji.</param>
		/// <param name="logujBledy">Czy błędy mają być logowane.</param>
		/// <returns>Zwraca obiekt wartości typu bool.</returns>
		public static bool ToBoolean(object o, bool logujBledy)
		{
			if (o == null)
			{
				if (logujBledy)
				{
					string err = (o == null) ? "Podana wartosc: null, " : "Podana wartosc: `" + o.ToString() + "`, ";
					StackTrace st = new StackTrace();
				}

				return false;
			}
			else
			{
				bool result = false;
				bool.TryParse(o.ToString(), out result);

				if (!result && Conv.ToInt32(o) > 0) // Obsługa liczby 0 i 1
					result = true;

				return result;
			}
		}

		/// <summary>
		/// Funkcja konwertuje obiekt o wartości daty na obiekt wartości daty.
		/// <para>Przydatna do konwersji wartości z DataSet'ow, DataRowow.</para>
		/// </summary>
		/// <param name="o">Obiekt do konwersji.</param>
		/// <returns>Obiekt daty reprezentujący datę przekazaną przez obiekt o.</returns>
		public static DateTime ToDateTime(object o)
		{
			return ToDateTime(o, true);
		}

		/// <summary>
		/// Funkcja konwertuje wartośc zapisana w obiekcie o na obiekt o wartości zmiennoprzecinkowej.
		/// </summary>
		/// <param name="o">Obiekt wartości do konwersji.</param>
		/// <returns>Zwraca obiekt wartości typu double.</returns>
		public static double ToDouble(object o)
		{
			return ToDouble(o, true);
		}

		/// <summary>
		/// Funkcja konwertuje wartośc zapisana w obiekcie o na obiekt o wartości zmiennoprzecinkowej z uwzględnieniem ustawień regionalnych.
		/// </summary>
		/// <param name="o">Obiekt wartości do konwersji.</param>
		/// <returns>Zwraca obiekt wartości typu float.</returns>
		public static float ToFloat(object o)
		{
			return ToFloat(o, true);
		}

		/// <summary>
		/// Funkcja konwertuje wartośc zapisana w obiekcie o na obiekt o wartości integer.
		/// </summary>
		/// <param name="o">Obiekt wartości do konwersji.</param>
		/// <returns>Zwraca obiekt wartości typu int.</returns>
		public static int ToInt32(object o)
		{
			return ToInt32(o, true);
		}

		/// <summary>
		/// Funkcja konwertuje wartośc zapisana w obiekcie o na obiekt o wartości typu string.
		/// </summary>
		/// <param name="o">Obiekt wartości do konwersji.</param>
		/// <returns>Zwraca obiekt wartości typu string.</returns>
		public static string ToString(object o)
		{
			return ToString(o, true);
		}

		/// <summary>
		/// Funkcja konwertuje wartośc zapisana w obiekcie o na obiekt o wartości typu decimal.
		/// </summary>
		/// <param name="o">Obiekt wartości do konwersji.</param>
		/// <returns>Zwraca obiekt wartości typu decimal.</returns>
		public static decimal ToDecimal(object o)
		{
			return ToDecimal(o, true);
		}

		/// <summary>
		/// Funkcja konwertuje wartośc zapisana w obiekcie o na obiekt o wartości typu bool.
		/// </summary>
		/// <param name="o">Obiekt wartości do konwersji.</param>
		/// <returns>Zwraca obiekt wartości typu bool.</returns>
		public static bool ToBoolean(object o)
		{
			return ToBoolean(o, true);
		}


		/// <summary>
		/// Funkcja formatuje wyrażenie (frazę) w zależności od wartości value.
		/// </summary>
		/// <param name="variant1">Wyrażenie dla 1</param>
		/// <param name="variant2">Wyrażenie dla 4</param>
		/// <param name="variant5">Wyrażenie dla 0, 5, 6, 7, 8, 9, 11, 12, 13, 14, 15, 16, 17, 18, 19</param>
		/// <param name="value">Wartość służąca do wyboru wyrażenia</param>
		/// <returns>Zwraca wyrażenie (lub frazę) dopasowaną do wartości value</returns>
		public static string FormatSuffix(string variant1, string variant2, string variant5, int value)
		{
			if (value == 1)
				return variant1;

			int module = value % 10;
			if (module >= 2 && module <= 4 && value > 21)
				return variant2;
			else if (module >= 2 && module <= 4 && value < 10)
				return variant2;

			return variant5;
		}

		/// <summary>
		/// Konwertuje wartość textową na enumerator
		/// </summary>
		/// <param name="enumType">Typ enumeratora</param>
		/// <param name="value">Wartość textowego enumeratora</param>
		/// <returns></returns>
		public static object EnumFromString(Type enumType, string value)
		{
			return Enum.Parse(enumType, value, true);
		}

		/// <summary>
		/// Zakoduj hasło. W chwili obecnej nie stosować dla haseł systemowych, logowania.
		/// Przeznaczone dla wygasów haseł do stron www i innych potrzeb niewymagających super wypasionego szyfrowania
		/// </summary>
		/// <param name="text">Tekst do zaszyfrowania</param>
		/// <returns></returns>
		public static string ZakodujHaslo(string text)
		{
			if (text == null)
				return null;

			char[] chars = text.ToCharArray();
			byte[] bytes = new byte[chars.Length];

			for (int i = 0; i < chars.Length; i++)
				bytes[i] = Convert.ToByte((byte)chars[i] ^ 76);

			return Convert.ToBase64String(bytes);
		}

		/// <summary>
		/// Odkoduj hasło. Patrz podpowiedź co do metody ZakodujHaslo
		/// </summary>
		/// <param name="text">Tekst do zaszyfrowania</param>
		/// <returns></returns>
		public static string OdkodujHaslo(string text)
		{
			byte[] bytes = Convert.FromBase64String(text);
			char[] chars = new char[bytes.Length];

			for (int i = 0; i < bytes.Length; i++)
				chars[i] = Convert.ToChar(bytes[i] ^ 76);

			return new string(chars);
		}

		/// <summary>
		/// Zwraca informację czy funkcja podana jako argument jest funkcją księgową
		/// </summary>
		/// <param name="s">Funkcja do sprawdzenia</param>
		/// <returns></returns>
		public static bool CzyFunkcjaKsiegowa(string s)
		{
			return s.StartsWith("=fa(", StringComparison.InvariantCultureIgnoreCase)
					|| s.StartsWith("=fb(", StringComparison.InvariantCultureIgnoreCase)
					|| s.StartsWith("=fk(", StringComparison.InvariantCultureIgnoreCase);
		}

		public static bool CzyFunkcjaKsiegowaD(string s)
		{
			return s.StartsWith("=fad(", StringComparison.InvariantCultureIgnoreCase)
					|| s.StartsWith("=fbd(", StringComparison.InvariantCultureIgnoreCase)
					|| s.StartsWith("=fkd(", StringComparison.InvariantCultureIgnoreCase);
		}

		/// <summary>
		/// Do jakiej dokładności może się różnić wartość od innej
		/// </summary>
		private const double Epsilon = 1e-9;

		public static bool AlmostEqual(double a, double b)
		{
			return Math.Abs(a - b) < Epsilon;
		}
	}
}
