/*
 * Converts loosely typed values, usually text, into dates, numbers, booleans and strings without
 * throwing on bad input, returning a fallback instead. The shorter overloads fill in defaults and
 * pass through to the full overloads: a MinValue sentinel for numbers and dates, and "yyyy-MM-dd"
 * as the date format. Numeric parsing accepts either '.' or ',' as the decimal mark. The class
 * also picks one of three word forms for a count, parses enum names, and reversibly encodes text
 * as Base64 after XORing each byte with 76.
 */
using System;
using System.Globalization;

namespace Aktualizator
{
    /// <summary>
    /// Zestaw niezbednych konwersji
    /// </summary>
    public static class Conv
    {
        /// <summary>
        /// Tries up to three exact patterns with the invariant culture: the given format, the
        /// opposite day/year order, and the given format again. Example: "05.03.2024" with
        /// "yyyy-MM-dd" fails the given format and then matches the alternative "dd.MM.yyyy".
        /// </summary>
        public static DateTime ToDateTime(object o, bool logujBledy, DateTime defaultValue, string format)
        {
            DateTime result;

            if (o == null)
                return defaultValue;

            string altFormat = format.StartsWith("y") ? "dd-MM-yyyy" : "yyyy-MM-dd";
            string altFormat2 = format;

            // If the value contains a dot, both alternatives switch their dashes to dots. The
            // primary format keeps its dashes.
            if (o.ToString().Contains("."))
            {
                altFormat = altFormat.Replace('-', '.');
                altFormat2 = altFormat2.Replace('-', '.');
            }

            // Input longer than ten characters with a date-only format gets a time part on both
            // alternatives. Example: "2024-03-05 10:20:30" matches "yyyy-MM-dd HH:mm:ss".
            if (format.Length < 11 && o.ToString().Length > 10)
            {
                altFormat += " HH:mm:ss";
                altFormat2 += " HH:mm:ss";
            }

            if (DateTime.TryParseExact(o.ToString(), format, DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out result)) return result;
            if (DateTime.TryParseExact(o.ToString(), altFormat, DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out result)) return result;
            if (DateTime.TryParseExact(o.ToString(), altFormat2, DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out result)) return result;

            return defaultValue;
        }

        public static DateTime ToDateTime(object o, bool logujBledy, DateTime defaultValue)
        {
            return ToDateTime(o, logujBledy, defaultValue, "yyyy-MM-dd");
        }

        public static DateTime ToDateTime(object o, bool logujBledy)
        {
            return ToDateTime(o, logujBledy, DateTime.MinValue, "yyyy-MM-dd");
        }

        public static double ToDouble(object o, bool logujBledy, double defaultValue)
        {
            double result;
            if (o == null) return defaultValue;

            // Both '.' and ',' become the current culture's currency decimal separator before
            // parsing. As a result, "1.5" and "1,5" give the same number.
            if (double.TryParse(o.ToString().Replace('.', NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator[0]).Replace(',', NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator[0]), out result)) return result;

            return defaultValue;
        }

        public static double ToDouble(object o, bool logujBledy)
        {
            return ToDouble(o, logujBledy, double.MinValue);
        }

        public static decimal ToDecimal(object o, bool logujBledy)
        {
            decimal result;
            // Unlike the other numeric converters, this method has no defaultValue parameter. Both
            // null and unparsable input return decimal.MinValue.
            if (o == null) return decimal.MinValue;

            if (decimal.TryParse(o.ToString().Replace('.', NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator[0]).Replace(',', NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator[0]), out result)) return result;

            return decimal.MinValue;
        }

        public static float ToFloat(object o, bool logujBledy, float defaultValue)
        {
            float result;
            if (o == null) return defaultValue;

            if (float.TryParse(o.ToString().Replace('.', NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator[0]).Replace(',', NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator[0]), out result)) return result;

            return defaultValue;
        }

        public static float ToFloat(object o, bool logujBledy)
        {
            return ToFloat(o, logujBledy, float.MinValue);
        }

        public static int ToInt32(object o, bool logujBledy, int defaultValue)
        {
            int result;
            if (o == null) return defaultValue;
            if (int.TryParse(o.ToString(), out result)) return result;
            return defaultValue;
        }

        public static int ToInt32(object o, bool logujBledy)
        {
            return ToInt32(o, logujBledy, Int32.MinValue);
        }

        public static string ToString(object o, bool logujBledy)
        {
            if (o == null) return null;
            return o.ToString();
        }

        public static bool ToBoolean(object o, bool logujBledy)
        {
            bool result;
            // When the text is not "true" or "false", any integer above zero counts as true. "0",
            // negative numbers and non-numeric text give false, because ToInt32 returns
            // Int32.MinValue for text it cannot parse.
            if (o == null) return false;
            if (bool.TryParse(o.ToString(), out result)) return result;
            if (ToInt32(o) > 0) result = true;
            return result;
        }

        public static DateTime ToDateTime(object o)
        {
            return ToDateTime(o, true);
        }

        public static double ToDouble(object o)
        {
            return ToDouble(o, true);
        }

        public static float ToFloat(object o)
        {
            return ToFloat(o, true);
        }

        public static int ToInt32(object o)
        {
            return ToInt32(o, true);
        }

        public static string ToString(object o)
        {
            return ToString(o, true);
        }

        public static decimal ToDecimal(object o)
        {
            return ToDecimal(o, true);
        }

        public static bool ToBoolean(object o)
        {
            return ToBoolean(o, true);
        }

        /// <summary>
        /// Chooses the noun form for a count. 1 gives variant1. 2-4 and 22-24, 32-34 and so on give
        /// variant2. Everything else gives variant5, including 0, 12-14 and 21.
        /// </summary>
        public static string FormatSuffix(string variant1, string variant2, string variant5, int value)
        {
            int result;
            if (value == 1) return variant1;
            result = value % 10;
            if (result >= 2 && result <= 4 && value > 21) return variant2;
            if (result >= 2 && result <= 4 && value < 10) return variant2;
            return variant5;
        }

        /// <summary>
        /// Matching ignores case. A name that does not exist in the enum throws instead of
        /// returning a default.
        /// </summary>
        public static object EnumFromString(Type enumType, string value) => Enum.Parse(enumType, value, true);

        public static string ZakodujHaslo(string text)
        {
            if (text == null) return null;
            char[] characters = text.ToCharArray();
            byte[] bytes = new byte[characters.Length];
            // Each character is cast to a byte, keeping only its low 8 bits, and XORed with 76.
            // The bytes are then Base64-encoded.
            for (int i = 0; i < characters.Length; i++) bytes[i] = Convert.ToByte((byte)(characters[i]) ^ 76);
            return Convert.ToBase64String(bytes);
        }

        public static string OdkodujHaslo(string text)
        {
            char[] characters;
            // Reverses ZakodujHaslo: Base64-decode, then XOR each byte with 76 again. Unlike the
            // encoder, this method does not return null for null input.
            byte[] bytes = Convert.FromBase64String(text);
            characters = new char[bytes.Length];
            for (int i = 0; i < bytes.Length; i++) characters[i] = Convert.ToChar(bytes[i] ^ 76);
            return new string(characters);
        }
    }
}
