/*
 * Keeps the settings for one drill-down into transaction records in static fields shared by the
 * whole process: the table name, the year and month, the connection, the formula, the name, the
 * Access flag and a list of WHERE conditions. Callers set the properties, can check them with
 * Correct, then call ZbudujZapytanieSQL, which builds one SELECT for each condition and joins them
 * with UNION ALL. Clear puts every field back to its unset value. Each FKWarunekWhere pairs a
 * condition's text with an ElementFk, whose Pole decides which amount filter is added.
 */
using System.Collections.Generic;
using MireMex.Managers;
using System.Text;

namespace Ixdavel
{
	public class FKDrill
	{
		private static List<FKWarunekWhere> _listaWarunkowWhere = new List<FKWarunekWhere>();
		public static List<FKWarunekWhere> ListaWarunkowWhere { get { return _listaWarunkowWhere; } set { _listaWarunkowWhere = value; } }

		/// <summary>
		/// int.MinValue means the value is not set; Clear restores it and Correct rejects it, both
		/// here and for the month.
		/// </summary>
		private static int _rok = int.MinValue;
		public static int Rok { get { return _rok; } set { _rok = value; } }

		private static int _miesiac = int.MinValue;
		public static int Miesiac { get { return _miesiac; } set { _miesiac = value; } }

		private static string _connection;
		public static string Connection
		{
			get { return _connection; }
			set { _connection = value; }
		}

		private static string _formula;
		public static string Formula
		{
			get { return _formula; }
			set { _formula = value; }
		}

		private static string _nazwaTabeliTransakcji;
		public static string NazwaTabeliTransakcji
		{
			get { return _nazwaTabeliTransakcji; }
			set { _nazwaTabeliTransakcji = value; }
		}

		private static string _name;
		public static string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		private static bool _access;
		public static bool Access
		{
			get { return _access; }
			set { _access = value; }
		}

		public static void Clear()
		{
			ListaWarunkowWhere.Clear();
			Rok = int.MinValue;
			Miesiac = int.MinValue;
			Connection = null;
			Formula = null;
			NazwaTabeliTransakcji = null;
			Name = null;
			Access = false;
		}

		/// <summary>
		/// The connection must not be empty, the table name must not be null (an empty name
		/// passes), the year and month must be set and at least one condition must exist; Formula,
		/// Name and Access are not checked.
		/// </summary>
		public static bool Correct()
		{
			return (!string.IsNullOrEmpty(Connection) &&
			       NazwaTabeliTransakcji != null &&
			       Rok != int.MinValue &&
			       Miesiac != int.MinValue &&
			       ListaWarunkowWhere.Count > 0);
		}

		public static string ZbudujZapytanieSQL(List<int> miesiace, bool zgodnieZFormulaFK)
		{
			// A configured limit of 0 means no TOP clause. A limit of 500 gives " top 500" in each
			// SELECT, so the union can return up to 500 rows per condition.
			string top = MenadzerKonfiguracji.Instance.Consts.DrilowanieTransakcjiMaksymalnaIloscRekordow != 0? 
				" top " + MenadzerKonfiguracji.Instance.Consts.DrilowanieTransakcjiMaksymalnaIloscRekordow : "";
			string zapytanie = "";
			string slownik_mc = "";
			// Builds a comma list of quoted two-digit months: [3, 11] gives "'03','11'". An empty
			// list gives "MC in ()".
			foreach (int miesiac in miesiace)
				slownik_mc = slownik_mc + (slownik_mc == "" ? "" : ",") + "'" + (miesiac < 10 ? "0" : "") + miesiac + "'";

			// With no conditions the loop never runs and the result is an empty string.
			foreach (FKWarunekWhere warunek in ListaWarunkowWhere)
			{
				if (zapytanie != "") zapytanie += "\n\n UNION ALL ";
			    // Doubling each ] keeps the table name inside its bracket quoting.
			    zapytanie = zapytanie + "SELECT " + top + " * FROM [" + NazwaTabeliTransakcji.Replace("]", "]]") + "] \n";
                zapytanie = zapytanie + "WHERE ROK = '" + Rok + "' ";
                zapytanie = zapytanie + "AND MC in (" + slownik_mc + ") \n";
                if (zgodnieZFormulaFK)
                {
                    // Access SQL uses the one-argument ISNULL test; the other branch uses the SQL
                    // Server form ISNULL(value, replacement).
                    if (Access)
                    {
                        // A Pole ending in "w" (compared without case) requires a nonzero MW, and
                        // one ending in "m" requires a nonzero MM; any other ending adds neither
                        // filter.
                        if (warunek.Element.Pole.ToLower().EndsWith("w")) zapytanie += "AND NOT ISNULL(MW) AND MW <> 0 \n";
                        if (warunek.Element.Pole.ToLower().EndsWith("m")) zapytanie += "AND NOT ISNULL(MM) AND MM <> 0 \n";
                    }
                    else
                    {
                        if (warunek.Element.Pole.ToLower().EndsWith("w")) zapytanie += "AND ISNULL(MW,0) <> 0 \n";
                        if (warunek.Element.Pole.ToLower().EndsWith("m")) zapytanie += "AND ISNULL(MM,0) <> 0 \n";
                    }
                }
                // The condition text is added as it stands, so it must be a valid expression for
                // this table.
                zapytanie = zapytanie + "AND " + warunek.TrescWarunku + "\n";
			}
			return zapytanie;
		}

		public static string ToString()
		{
			var wynik = new StringBuilder();
			wynik.AppendFormat("rok: {0}\n", _rok);
			wynik.AppendFormat("miesiac: {0}\n", _miesiac);
			wynik.AppendFormat("connection: {0}\n", _connection);
			wynik.AppendFormat("formula: {0}\n", _formula);
			wynik.AppendFormat("nazwaTabeliTransakcji: {0}\n", _nazwaTabeliTransakcji);
			wynik.AppendFormat("name: {0}\n", _name);
			wynik.AppendFormat("access: {0}\n", _access);
			foreach (var warunek in _listaWarunkowWhere) wynik.AppendFormat(warunek.ToString());
			return wynik.ToString();
		}
	}

	/// <summary>
	/// Holds a condition's text and its element; both are fixed when the object is built.
	/// </summary>
	public class FKWarunekWhere
	{
		private ElementFk _element;

		public ElementFk Element
		{
			get { return _element; }
		}

		private readonly string _trescWarunku;

		public string TrescWarunku
		{
			get { return _trescWarunku; }
		}

		public FKWarunekWhere(ElementFk element, string trescWarunku)
		{
			_element = element;
			_trescWarunku = trescWarunku;
		}

		public override string ToString()
		{
			var wynik = new StringBuilder();
			wynik.AppendFormat("FKWarunekWhere:\n");
			wynik.AppendFormat("   trescWarunku = {0}\n", _trescWarunku);
			wynik.AppendFormat("   element sPole = {0}\n", _element.Pole);
			wynik.AppendFormat("   element sKonto = {0}\n", _element.Konto);
			wynik.AppendFormat("   element bPlus = {0}\n", _element.Plus);
			wynik.AppendFormat("   element bZakres = {0}\n", _element.Zakres);
			wynik.AppendFormat("   element bMaskowanie = {0}\n", _element.Maskowanie);
			return wynik.ToString();
		}
	}
}
