/*
 * Evaluates spreadsheet functions over ledger data and analysis cubes. A ledger formula is parsed
 * into a list of ElementFk entries, and FkZbudujZapytanieDlaAccess turns that list into one Access
 * SQL expression. FkZbudujWarunekZakresOlap turns an account range into MDX sums over the ko1,
 * ko2, … digit levels. ZBD turns its date argument into a date or a "yyyy-MM-dd" string and hands
 * it to FKD, which cuts out the year and month for FK. XFILTR reads the values chosen in a
 * workbook filter. The ELEMENT helpers parse a cell's ELEMENT formula, check the cells it refers
 * to and query the cube; each cube query connects to the server and disconnects in a finally
 * block.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using AkcjeKonsolidacji;
using ExcelConnector;
using Microsoft.AnalysisServices.AdomdClient;
using Serwery;
using MireMex.BuforStruktury;
using MireMex.BuforStruktury.Obiekty;
using static MireMex.ModulStartowy;
using MireMex.Managers;
using MireMex.Model;
using MireMex.Model.Zrodla;
using MireMex.Properties;
using Lib;
using Lib.LogObjects;
using Aga.Controls.Tree;
using Aga.Controls.Tree.NodeControls;

namespace Ixdavel
{
	public partial class BI
	{
		/// <summary>
		/// Splits the account range sKonto1..sKonto2 into pairs of bounds that share a prefix. Each
		/// pair becomes a SUM over a crossjoin of digit-level ranges on the measure sPole, and the
		/// sums are joined with + when bPlus is set and with - otherwise.
		/// </summary>
		private string FkZbudujWarunekZakresOlap(string sKonto1, string sKonto2, string sPole, bool bPlus)
		{
			// Pads the shorter bound so both have the same length: the upper bound gets 9s, the
			// lower bound gets 0s. For example "1059" and "11" become "1059" and "1199", and "10"
			// and "1059" become "1000" and "1059".
			if (sKonto1.Length != sKonto2.Length)
				if (sKonto1.Length > sKonto2.Length)
					while (sKonto1.Length > sKonto2.Length)
						sKonto2 += "9";
				else
					while (sKonto1.Length < sKonto2.Length)
						sKonto1 += "0";
			string sFormatKonta = "{0}";
			// int.Parse drops leading zeros, so a lower bound such as "012" gets the format
			// "{0:000}". That brings 12 back to "012" and keeps the digit levels aligned.
			if (sKonto1[0] == '0')
			{
				sFormatKonta = "{0:";
				int i = 0;
				while (i++ < sKonto1.Length)
					sFormatKonta += "0";
				sFormatKonta += "}";
			}
			ArrayList alKonta = new ArrayList();
			// When the bounds differ only in the last digit, one pair is enough. "100".."105"
			// gives the pair 100, 105.
			if ((sKonto1.Substring(0, sKonto1.Length - 1) == sKonto2.Substring(0, sKonto2.Length - 1)) && (int.Parse(sKonto1) < int.Parse(sKonto2)))
			{
				alKonta.Add(String.Format(sFormatKonta, int.Parse(sKonto1)));
				alKonta.Add(String.Format(sFormatKonta, int.Parse(sKonto2)));
			}
			else
			{
				// General case. It trims whole decades off both ends and moves up one digit level
				// each pass. Example 100..235: the first pass adds 100–109 and 230–235, then
				// leaves jeden=11 and cztery=22. The second pass adds 11–19 and 20–22, then leaves
				// jeden=2 and cztery=1, so the loop stops. Shorter bounds match fewer levels, so
				// 11–19 covers 110–199.
				int dwa;
				int jeden = dwa = int.Parse(sKonto1);
				int trzy;
				int cztery = trzy = int.Parse(sKonto2);
				string s9 = "";
				string s0 = "";
				while (jeden > 10 && jeden + 9 < cztery)
				{
					s9 = jeden.ToString().Substring(0, jeden.ToString().Length - 1) + "9";
					alKonta.Add(String.Format(sFormatKonta, jeden));
					alKonta.Add(String.Format(sFormatKonta, int.Parse(s9)));
					// Moves the lower bound up one level, past the decade it just emitted: 100
					// becomes 10 and then 11.
					jeden /= 10;
					jeden++;
					s0 = cztery.ToString().Substring(0, cztery.ToString().Length - 1) + "0";
					alKonta.Add(String.Format(sFormatKonta, int.Parse(s0)));
					alKonta.Add(String.Format(sFormatKonta, cztery));
					// Moves the upper bound down one level, below the decade it just emitted: 230
					// becomes 23 and then 22.
					s0 = (int.Parse(s0) / 10).ToString();
					cztery = int.Parse(s0);
					cztery--;
					// Numbers now have one digit fewer, so the zero-padded format loses one '0' to
					// match.
					if (sFormatKonta.Length > 3 && sKonto1[0] == '0')
						sFormatKonta = sFormatKonta.Substring(0, sFormatKonta.Length - 2) + "}";
				}
				// While the leading digits still differ, each remaining value is added as its own
				// single-value pair.
				while (jeden > 10 && jeden < cztery && jeden.ToString()[0] != cztery.ToString()[0])
				{
					alKonta.Add(String.Format(sFormatKonta, jeden));
					alKonta.Add(String.Format(sFormatKonta, jeden));
					jeden++;
				}
				// Whatever range is left becomes the last pair. Nothing is added when the bounds
				// have crossed.
				if (jeden <= cztery)
				{
					alKonta.Add(String.Format(sFormatKonta, jeden));
					alKonta.Add(String.Format(sFormatKonta, cztery));
				}
			}
			string warunek = "";
			string znak = bPlus ? "+" : "-";
			// alKonta always holds an even number of entries, lower then upper. The ++i inside the
			// body reads the upper bound and skips it.
			for (int i = 0; i < alKonta.Count; i++)
			{
				sKonto1 = alKonta[i].ToString();
				sKonto2 = alKonta[++i].ToString();
				warunek += "SUM(";
				// Position z of each bound becomes a member range on the hierarchy ko(z+1). The
				// ranges are joined with '*' and the trailing '*' is replaced by the measure. For
				// 100..105 this gives
				// SUM({[ko1].[1]:[ko1].[1]}*{[ko2].[0]:[ko2].[0]}*{[ko3].[0]:[ko3].[5]},[Measures].[sPole]).
				for (int z = 0; (z < sKonto1.Length) && (z < sKonto2.Length); z++)
					warunek += "{[ko" + (z + 1) + "].[" + sKonto1[z] + "]" + ":[ko" + (z + 1) + "].[" + sKonto2[z] + "]}*";
				warunek = warunek.Substring(0, warunek.Length - 1) + ",[Measures].[" + sPole + "])" + znak;
			}
			// Drops the sign that follows the last SUM.
			return warunek.Substring(0, warunek.Length - 1);
		}

		/// <summary>
		/// Builds one Access SELECT that adds or subtracts a subquery sum for each parsed formula
		/// element. The subqueries filter on the year and month columns and on KONTO. On a parse
		/// error, the error message is both set in sBlad and returned in place of SQL, so callers
		/// must check sBlad.
		/// </summary>
		private string FkZbudujZapytanieDlaAccess(WersjaJezykowaZrodlaFK wersjaJezykowaZrodlaFK, string sFormula, string sObiekt, string sMiesiac, string sRok, out string sBlad)
		{
			bool defMasking = MenadzerKonfiguracji.Instance.Consts.Zaawansowane_domyslnieStosujGwiazdkeSQL;
			ArrayList alElementy;
			sBlad = FkPrzygotujElementyFormuly(sFormula, out alElementy, "isAccess");
			if (sBlad.Length > 0)
				return sBlad;
			string q = "SELECT 0";
			for (int i = 0; i < alElementy.Count; i++)
			{
				ElementFk element = (ElementFk)alElementy[i];
				q += element.Plus ? "+" : "-";
				string zapytanie = String.Format("(SELECT SUM(IIF({0} IS NULL, 0, {0})) FROM [{1}] WHERE {2} = '{3}' AND {4} = '{5}'", element.Pole, sObiekt, FkGetYearName(wersjaJezykowaZrodlaFK), FkLiteralSql(sRok), FkGetMonthName(wersjaJezykowaZrodlaFK), FkLiteralSql(sMiesiac));
				// Without masking, the trimmed account must also have exactly the typed length, so
				// "40" does not match "401".
				if (!defMasking && !element.Maskowanie)
					zapytanie += " AND LEN(TRIM(KONTO)) = " + element.Konto.Length;
				// A range element uses the next element's account as the upper BETWEEN bound and
				// consumes that element. Only the first element's sign counts.
				if (element.Zakres)
				{
					ElementFk element2 = (ElementFk)alElementy[i + 1];
					zapytanie += " AND TRIM(KONTO) BETWEEN '" + FkLiteralSql(element.Konto) + "' AND '" + FkLiteralSql(element2.Konto) + "'";
					i++;
				}
				else
				{
					string equal = "=";
					// With masking, '=' becomes LIKE. When masking is the default, '%' is appended
					// so the account acts as a prefix.
					if (defMasking || element.Maskowanie)
						equal = "LIKE";
					zapytanie += String.Format(" AND TRIM(KONTO) {0} '{1}{2}'", equal, FkLiteralSql(element.Konto), defMasking ? "%" : "");
				}
				zapytanie += ")";
				q += " IIF(" + zapytanie + " IS NULL, 0, " + zapytanie + ") ";
			}
			// SELECT COUNT(*) over the object always yields one row, so the whole expression is
			// evaluated once.
			q += " FROM (SELECT COUNT(*) FROM [" + sObiekt + "])";
			return q;
		}

		/// <summary>
		/// Parses formulas of the form [sign]field/account{(&gt;|&lt;|:)account} with more signed
		/// groups after it, for example "+WN/40&gt;41&lt;42-MA/50". Each account becomes an
		/// ElementFk added to alElementy. Returns "" on success or a localized error message.
		/// </summary>
		private string FkPrzygotujElementyFormuly(string sFormula, out ArrayList alElementy, string sTypZrodla)
		{
			alElementy = new ArrayList();
			bool isFirst = true;
			bool bBlad = false;
			int i = 0;
			while (i < sFormula.Length && !bBlad)
			{
				string sPole = "";
				// The loop trims the formula again on each pass while i still indexes into it.
				sFormula = sFormula.Trim();
				bool bPlus = true;
				// Only the first group may omit its sign; a later group without + or - is an
				// error.
				if (sFormula[i] == '+' || sFormula[i] == '-')
					bPlus = sFormula[i++] == '+';
				else
					if (!isFirst)
						bBlad = true;
				int iPomPos;
				if (!bBlad)
				{
					// The field name is the text before '/', and i moves past the '/'. With no
					// '/', the offset is -1, so i does not move and the field is "".
					sPole = FkPobierzNazwePola(sFormula.Substring(i), out iPomPos);
					i += (iPomPos + 1);
				}
				if (!bBlad)
				{
					// The field must be followed by an account, not by the end of the text or an
					// operator.
					if (i == sFormula.Length || (sFormula[i] == '>' || sFormula[i] == '<' || sFormula[i] == '+' || sFormula[i] == '-' || sFormula[i] == ':'))
						bBlad = true;
				}
				// The first account of each group is read without a leading operator. After that,
				// each account must be preceded by '>', '<' or ':'.
				isFirst = true;
				bool bPomKontoOk = true;
				// Reading of accounts stops at the first character that is not one of these
				// operators, such as the sign of the next group, or when no account could be read.
				while (i < sFormula.Length && (isFirst || (sFormula[i] == '>' || sFormula[i] == '<' || sFormula[i] == ':')) && bPomKontoOk)
				{
					int iKierunekWiekszosc = i + 1;
					bool bZnalezionoZnak = true;
					if (sFormula.Length > iKierunekWiekszosc)
					{
						// Rejects the pairs ">:", "<:", ":>", ":<", ":+" and ":-". The reported
						// position, i+2, is the 1-based position of the second character.
						if (sFormula[iKierunekWiekszosc] == ':')
						{
							if (sFormula[i] == '>')
								return Lang.GetMsg("BledneWystapienieZnakuWFormuleKsiegowej", ':', i + 2);
							if (sFormula[i] == '<')
								return Lang.GetMsg("BledneWystapienieZnakuWFormuleKsiegowej", ':', i + 2);
						}
						if (sFormula[i] == ':')
							if (sFormula[iKierunekWiekszosc] == '>')
								return Lang.GetMsg("BledneWystapienieZnakuWFormuleKsiegowej", '>', i + 2);
							else
							if (sFormula[iKierunekWiekszosc] == '<' || sFormula[iKierunekWiekszosc] == '+' || sFormula[iKierunekWiekszosc] == '-')
								return Lang.GetMsg("BledneWystapienieZnakuWFormuleKsiegowej", sFormula[iKierunekWiekszosc], i + 2);
					}
					// An operator as the last character is reported as misplaced.
					if (sFormula.Length == iKierunekWiekszosc)
					{
						if (sFormula[i] == ':')
							return Lang.GetMsg("BledneWystapienieZnakuWFormuleKsiegowej", ':', iKierunekWiekszosc);
						if (sFormula[i] == '>')
							return Lang.GetMsg("BledneWystapienieZnakuWFormuleKsiegowej", '>', iKierunekWiekszosc);
						if (sFormula[i] == '<')
							return Lang.GetMsg("BledneWystapienieZnakuWFormuleKsiegowej", '<', iKierunekWiekszosc);
					}

					if (isFirst)
						isFirst = false;
					else
						bZnalezionoZnak = sFormula[i++] == '>';
					if (sFormula.Length < i) return Lang.GetMsg("NiedokonczonaFormula");
					// When another operator follows directly, the pass ends here and the next pass
					// of the loop checks that operator.
					if (sFormula[i] == '>' || sFormula[i] == '<' || sFormula[i] == ':') continue;
					bPomKontoOk = FkPobierzKontoZFormuly(sFormula.Substring(i), out iPomPos, out string sPomKonto, out bool bMaskowanie, out bool bZakres, sTypZrodla);
					
					// Two range starts in a row, as in "a:b:c", are rejected.
					if (alElementy.Count > 0 && bZakres && ((ElementFk)alElementy[alElementy.Count - 1]).Zakres)
					{
						return Lang.GetMsg("BlednieUzytyZnak", ":");
					}
					if (!bPomKontoOk)
					{
						continue;
					}
					// After conversion, a '*' appears as '%' and may only end the account. The
					// list is cleared before returning the error.
					if (!FkPoprawneMiejsceZnakuGwiazdka(sPomKonto.Trim()))
					{
						alElementy.RemoveRange(0, alElementy.Count);
						return Lang.GetMsg("ZnakNiePowinienZnajdowacSieWSrodkuKonta", "*");
					}
					// Range bounds may not contain masking characters after their first character.
					if (bZakres && sPomKonto.IndexOfAny(new[] { '_', '%', '?', '*' }) > 0)
						return Lang.GetMsg("ZakresKontNieDopuszczaUzywaniaZnakowMaskowania");
					// iPomPos is measured from i, so i now points at the operator that ends the
					// account, or at the end of the text.
					i += iPomPos;
					// Plus is the XNOR of the group sign and the operator. In "+WN/40>41<42", 40
					// and 41 are added and 42 is subtracted.
					ElementFk element = new ElementFk { Pole = sPole.Trim(), Konto = sPomKonto.Trim(), Plus = ((bZnalezionoZnak && bPlus) || (!bZnalezionoZnak && !bPlus)), Zakres = bZakres, Maskowanie = bMaskowanie };
					alElementy.Add(element);
					
				}
			}
			// bBlad is set only for a missing sign or a missing account after the field, and both
			// give the same message.
			return bBlad ? Lang.GetMsg("NiedokonczonaFormula") : "";
		}

		/// <summary>
		/// Reads one account from the start of sFormula up to the next '&lt;', '&gt;', '+', '-' or
		/// ':'. iKoniec is set to that offset, or to the text length when no such character
		/// follows. Returns false for an empty account or on an exception.
		/// </summary>
		private bool FkPobierzKontoZFormuly(string sFormula, out int iKoniec, out string sKonto, out bool bMaskowanie, out bool bZakres, string sTypZrodla)
		{
			iKoniec = 0;
			sKonto = "";
			bZakres = bMaskowanie = false;
			try
			{
				iKoniec = sFormula.IndexOfAny(new[] { '<', '>', '+', '-', ':' });
				if (iKoniec > -1)
				{
					sKonto = sFormula.Substring(0, iKoniec);
					if (sKonto.Length == 0) return false;
				}
				else
				{
					sKonto = sFormula;
					iKoniec = sFormula.Length;
				}
				// Spreadsheet wildcards become SQL LIKE wildcards: '?' becomes '_' and '*' becomes
				// '%'.
				if (sKonto.IndexOfAny(new[] { '*', '?' }) > -1)
				{
					sKonto = sKonto.Replace('?', '_');
					sKonto = sKonto.Replace('*', '%');
					bMaskowanie = true;
				}
				// A ':' right after the account makes this account the lower bound of a range.
				if (iKoniec < sFormula.Length && sFormula[iKoniec] == ':')
					bZakres = true;
			}
			catch (Exception ex)
			{
				// The exception is logged and shown to the user, and false stops the caller's
				// inner loop.
				Log.Add(typeof(BuforStruktury), Kategoria.Error, "Nie udało się pobranie konta z formuły", ex);
				Lib.Komunikaty.ShowError(Lang.GetMsg("NieUdaloSiePobranieKontaZFormuly"), ex);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Returns the text before the first '/', or "" when there is none. iPozycja is -1 in that
		/// case.
		/// </summary>
		private string FkPobierzNazwePola(string sFormula, out int iPozycja)
		{
			iPozycja = sFormula.IndexOf("/");
			return iPozycja == -1 ? "" : sFormula.Substring(0, iPozycja);
		}

		/// <summary>
		/// Turns a month number, with or without a leading zero, or a Polish, English or German
		/// month name into two digits. Input is trimmed and lower-cased first. Null, empty or
		/// unknown input returns false and leaves sMiesiacOk as "".
		/// </summary>
		private bool FkPoprawnaNazwaMiesiaca(string sMiesiac, out string sMiesiacOk)
		{
			sMiesiacOk = "";
			if (string.IsNullOrEmpty(sMiesiac))
				return false;
			switch (sMiesiac.Trim().ToLower())
			{
				case "1":
				case "01":
				case "styczeń":
				case "january":
				case "januar":
					sMiesiacOk = "01";
					return true;
				case "2":
				case "02":
				case "luty":
				case "february":
				case "februar":
					sMiesiacOk = "02";
					return true;
				case "3":
				case "03":
				case "marzec":
				case "march":
				case "märz":
					sMiesiacOk = "03";
					return true;
				case "4":
				case "04":
				case "kwiecień":
				case "april":
					sMiesiacOk = "04";
					return true;
				case "5":
				case "05":
				case "maj":
				case "may":
				case "mai":
					sMiesiacOk = "05";
					return true;
				case "6":
				case "06":
				case "czerwiec":
				case "june":
				case "juni":
					sMiesiacOk = "06";
					return true;
				case "7":
				case "07":
				case "lipiec":
				case "july":
				case "juli":
					sMiesiacOk = "07";
					return true;
				case "8":
				case "08":
				case "sierpień":
				case "august":
					sMiesiacOk = "08";
					return true;
				case "9":
				case "09":
				case "wrzesień":
				case "september":
					sMiesiacOk = "09";
					return true;
				case "10":
				case "październik":
				case "october":
				case "oktober":
					sMiesiacOk = "10";
					return true;
				case "11":
				case "listopad":
				case "november":
					sMiesiacOk = "11";
					return true;
				case "12":
				case "grudzień":
				case "december":
				case "dezember":
					sMiesiacOk = "12";
					return true;
			}
			return false;
		}

		/// <summary>
		/// Checks only the first '%'. "4%" passes, while "4%1" and "4%%" fail. Text without '%'
		/// passes.
		/// </summary>
		private bool FkPoprawneMiejsceZnakuGwiazdka(string sFormula)
		{
			int i = sFormula.IndexOf("%", StringComparison.Ordinal);
			return i <= -1 || i == sFormula.Length - 1;
		}

		/// <summary>
		/// Gets the year and month from the date and passes them to FK. A non-DateTime value must
		/// read as text with the year in characters 0–3 and the month in characters 5–6. Shorter
		/// text makes Substring throw.
		/// </summary>
		public object FKD(object formula_ksiegowa, object data, [Optional] object zrodlo)
		{
			if (NIE_PRZELICZAJ_NICZEGO) return null;

			object wynik = (double) 0;
			string miesiac = "", rok = "";
			if (data is DateTime)
			{
				rok = ((DateTime) data).ToString("yyyy-MM-dd").Trim().Substring(0, 4);
				miesiac = ((DateTime) data).ToString("yyyy-MM-dd").Trim().Substring(5, 2);
			}
			else
			{
				// A COM object, such as an Excel cell reference, is read through Connector. Any
				// other value is turned into text.
				string s = data.GetType().Name == "__ComObject" ? Connector.PodajWartoscParametru(data) : data.ToString();
				rok = s.Trim().Substring(0, 4);
				miesiac = s.Trim().Substring(5, 2);
			}
			wynik = FK(formula_ksiegowa, miesiac, rok, zrodlo);
			return wynik;
		}

		/// <summary>
		/// Normalizes the data argument and then calls FKD. A number from 1 to 24 selects an entry
		/// in the configured date list. Any other value is parsed as a date, or failing that as an
		/// OLE Automation serial date. Any exception while normalizing returns an error result
		/// instead.
		/// </summary>
		public object ZBD(int konfiguracja, object formula_ksiegowa, object data, [Optional] object zrodlo)
		{
			if (NIE_PRZELICZAJ_NICZEGO) return null;
			object wynik = null;
			try
			{
				data = Connector.PodajWartoscParametru(data);
				//w przypadku gdyby użytkownik sam podał parametr data jako liczbę z przedziału 1-24
				if (Conv.ToDouble(data) >= 1 && Conv.ToDouble(data) <= 24)
				{
					// The value is rounded to the nearest whole number before indexing: 2.6
					// becomes 3, which reads entry 2 of ListaDat.
					var dataFormularza = MenadzerKonfiguracji.Instance.ListaDat[Conv.ToInt32(Math.Round(Conv.ToDouble(data))) - 1];
					if (!dataFormularza.Wlaczona)
					{
						wynik = BladZwrocWynik("Data o podanym numerze jest wyłączona");
						return wynik;
					}
						
					// This branch and the serial-date branch produce "yyyy-MM-dd" text, which is
					// the layout FKD cuts the year and month from.
					data = dataFormularza.Data.ToString("yyyy-MM-dd");
				}
				else
				{
					string s = Connector.PodajWartoscParametru(data);
					if (DateTime.TryParse(s, out DateTime dataObiektFormularza))
						data = dataObiektFormularza;
					else
						data = DateTime.FromOADate(long.Parse(s)).ToString("yyyy-MM-dd");
				}
			}
			catch
			{
				wynik = BladZwrocWynik("Nieprawidłowa wartość parametru data dla funkcji ZBD");
				return wynik;
			}
			wynik = FKD(formula_ksiegowa, data, zrodlo);
			return wynik;
		}

		/// <summary>
		/// Returns the display name of a value chosen in a named filter of the calling workbook.
		/// The value is picked by level, by name or number, and optionally by an offset from the
		/// chosen value. A filter with several levels and no level given returns all its chosen
		/// values joined by the separator.
		/// </summary>
		[ComVisible(false)]
		public object XFILTR(object nazwa_filtru, [Optional] object poziom, [Optional] object przesuniecie, [Optional] object separator)
		{
			if (NIE_PRZELICZAJ_NICZEGO) return null;
			nazwa_filtru = Connector.PodajWartoscParametruObj(nazwa_filtru);
			poziom = Connector.PodajWartoscParametruObj(poziom);
			przesuniecie = Connector.PodajWartoscParametruObj(przesuniecie);
			separator = Connector.PodajWartoscParametruObj(separator);
			// Sprawdzenie istnienia filtra
			Filtr filtr = MenadzerFiltrow.Instancja.ZnajdzPoNazwie(Connector.GetCallerWorkBook(), nazwa_filtru.ToString());
			// No filter with this name in the caller's workbook gives error 001.
			if (filtr == null)
				return Resources.XFILTR_ERROR_001;
			// With one level, level and separator are cleared, so the code below reads the single
			// chosen value at level 1.
			if (filtr.LiczbaPoziomow == 1)
			{
				// Nie znaczenia poziom, ani separator
				object missing = Missing.Value;
				separator = missing;
				poziom = missing;
			}
			else if (filtr.LiczbaPoziomow > 0)
			{
				// An offset given without a level gives error 002. A missing separator defaults to
				// "-".
				if (!(przesuniecie is Missing) || (przesuniecie is int && (int)przesuniecie != 0 ))
				{
					if (poziom is Missing)
						return Resources.XFILTR_ERROR_002;
				}
				//gdy podany w przesuniecię, a nie ma poziomu
				
				
					
				if (separator is Missing)
					separator = "-";
			}
			// Ustalenie poziomu
			int lp_poziomu = 1;
			// A text level is looked up by name. A numeric level is rounded and must lie between 1
			// and LiczbaPoziomow; 2.4 becomes level 2. Any other type gives error 005.
			if (!(poziom is Missing))
			{
				if (poziom is string)
				{
					lp_poziomu = filtr.NumerPoziomu(poziom.ToString());
					if (!(lp_poziomu > 0))
						return Resources.XFILTR_ERROR_003;
				}
				else if (poziom is double)
				{
					int lp = (int)Math.Round((double)poziom);
					if (lp < 1 || lp > filtr.LiczbaPoziomow)
						return Resources.XFILTR_ERROR_004;
					lp_poziomu = lp;
				}
				else
				{
					// Ni string, ani double
					return Resources.XFILTR_ERROR_005;
				}
			}
			// Example: chosen values A, B and C with separator "/" give "A/B/C". An empty level
			// shows the "no value chosen" message.
			if (filtr.LiczbaPoziomow > 1 && poziom is Missing)
			{
				// Dla filtrów wielopoziomowych, jesli nie podano poziomu,
				// zwracany jest ciag wszystkich wartosci oddzielonych podanym ogranicznikiem
				StringBuilder sb = new StringBuilder();
				bool pierwsza = true;
				foreach (Obiekt o in filtr.WybraneWartosci)
				{
					if (pierwsza)
						pierwsza = false;
					else
						sb.Append(separator);
					if (o == null)
						sb.Append(Lang.GetMsg("NieWybranoWartosci"));
					else
						sb.Append(o.NazwaWyswietlana);
				}
				return sb.ToString();
			}
			else if (filtr.WybraneWartosci.Count > 0 && filtr.WybraneWartosci.Count >= lp_poziomu)
			{
				// lp_poziomu is 1-based and has been checked against the count, so index
				// lp_poziomu - 1 exists.
				if (filtr.WybraneWartosci[lp_poziomu - 1] == null)
					return Lang.GetMsg("NieWybranoWartosci");
				// A missing offset or an offset of 0 returns the chosen value itself. Otherwise
				// the offset is rounded and passed to PobierzPrzesunietaWartosc, and error 007 is
				// returned if nothing is found.
				if (przesuniecie is Missing || (przesuniecie is double && (double)przesuniecie == 0.0))
				{
					return filtr.WybraneWartosci[lp_poziomu - 1].NazwaWyswietlana;
				}
				else
				{
					int lp_przes = (int)Math.Round((double)przesuniecie);
					Obiekt ob = filtr.PobierzPrzesunietaWartosc(lp_poziomu, lp_przes);
					if (ob != null)
						return ob.NazwaWyswietlana;
					else
						return Resources.XFILTR_ERROR_007;
				}
			}
			else
			{
				return Resources.XFILTR_ERROR_007;
			}
		}

		/// <summary>
		/// Splits "=ELEMENT(source;object;hierarchy;related…)" into its arguments. Parsing is
		/// case-insensitive because the whole formula is lower-cased first, and quotes are kept
		/// inside the values. Returns true only when the object argument is not empty.
		/// </summary>
		[ComVisible(false)]
		public static bool ParsujElement(string formula, out string zrodlo, out string obiekt, out bool cala_hierarchia, List<string> elementyPowiazane)
		{
			string warunekPoHierarchii = "";
			zrodlo = obiekt = "";
			cala_hierarchia = true;
			if (formula == null)
				return false;
			formula = formula.ToLower();
			if (!formula.StartsWith("=element("))
				return false;
			// Skips the 9 characters of "=element(".
			formula = formula.Substring(9);
			int pozycja = 0;
			bool wZnakach = false;
			string elementPowiazany = "";

			foreach (char c in formula)
			{
				// Separators inside double quotes are part of a value. Each separator past the
				// third finishes one related element, and the last one is added after the loop.
				if (c == SEPARATOR_PARAMETROW_FORMULY && !wZnakach)
				{
					pozycja++;
					if (pozycja > 3)
					{
						if (elementyPowiazane != null)
							elementyPowiazane.Add(elementPowiazany);
						elementPowiazany = "";
					}
				}
				else
				{
					// A pair of quote characters toggles the flag twice. A ')' outside quotes ends
					// the argument list.
					if (c == '"')
						wZnakach = !wZnakach;
					if (!wZnakach && c == ')')
						break;
					// Position 0 is the source, 1 the object, 2 the whole-hierarchy condition, and
					// 3 and later are the related elements.
					switch (pozycja)
					{
						case 0:
							zrodlo += c;
							break;
						case 1:
							obiekt += c;
							break;
						case 2:
							warunekPoHierarchii += c;
							break;
						default:
							elementPowiazany += c;
							break;
					}
				}
			}
			// Doubled quotes inside the object collapse to single quotes.
			if (!string.IsNullOrEmpty(obiekt))
				obiekt = obiekt.Replace("\"\"", "\"");
			if (elementPowiazany != "" && elementyPowiazane != null)
				elementyPowiazane.Add(elementPowiazany);

			if (!string.IsNullOrEmpty(warunekPoHierarchii))
			{
				// The hierarchy argument is evaluated as an Excel formula. A false bool, a numeric
				// 0, or the text "FAŁSZ" or "FALSE" clears cala_hierarchia; any other result
				// leaves it true.
				object pom_cala_hierarchia = Connector.Evaluate("=" + warunekPoHierarchii);
				if (pom_cala_hierarchia is bool)
					cala_hierarchia = (bool)pom_cala_hierarchia;
				else if (pom_cala_hierarchia is int && Conv.ToInt32(pom_cala_hierarchia, false, -1) == 0)
					cala_hierarchia = false;
				else if (pom_cala_hierarchia is double && Conv.ToDouble(pom_cala_hierarchia, false, -1) == 0)
					cala_hierarchia = false;
				else if (pom_cala_hierarchia is string && ((Conv.ToString(pom_cala_hierarchia).ToUpper() == "FAŁSZ") || (Conv.ToString(pom_cala_hierarchia).ToUpper() == "FALSE")))
					cala_hierarchia = false;
			}
			return obiekt.Length > 0;
		}

		/// <summary>
		/// Runs "select non empty (object,related…) on 0" on the source's cube and reports whether
		/// a scalar came back. Returns false when the source has no cube server, the connection
		/// fails, or the query throws; the query error is only logged.
		/// </summary>
		[ComVisible(false)]
		public static bool SprawdzElementyPowiazane(IZrodlo zrodlo, string nazwaObiektu, List<string> powiazaneObiekty)
		{
			double result = double.MinValue;
			ISerwerKostek serwer = zrodlo.Serwer as ISerwerKostek;
			if (serwer == null)
				return false;
			try
			{
				if (serwer.Polaczony() || serwer.Polacz(zrodlo.Katalog))
				{
					string filtr = "";
					foreach (string powiazaneObiekt in powiazaneObiekty)
						filtr += "," + powiazaneObiekt;
					string sql = String.Format("select non empty ( {0} {1}) on 0 from {2}", nazwaObiektu, filtr, zrodlo.ObiektDanych);
					result = Conv.ToDouble(serwer.ExecuteScalar(sql));
				}
			}
			catch (Exception ex)
			{
				Log.Add(typeof(BI), Kategoria.Warning, "Nie udało się sprawdzenie elementów powiązanych", ex);
			}
			finally
			{
				// Disconnects even when the query failed. Errors from disconnecting are ignored.
				try
				{
					serwer.Rozlacz();
				}
				catch
				{
				}
			}
			// result keeps the sentinel double.MinValue unless ExecuteScalar's value was
			// converted.
			return result != double.MinValue;
		}

		/// <summary>
		/// Compares the first two '['-separated parts of two MDX names, with dots removed and case
		/// ignored. When either name has only one part, only the first parts are compared.
		/// "[Time].[Year].[A]" and "[time].[year].[B]" both give "Time]" and "Year]", so they
		/// match.
		/// </summary>
		[ComVisible(false)]
		public static bool ObiektyZTegoSamegoWymiaru(string obiekt1, string obiekt2)
		{
			if (obiekt1 == null || obiekt2 == null)
				return false;
			string[] s1, s2;
			s1 = obiekt1.Split(new char[] { '[' }, StringSplitOptions.RemoveEmptyEntries);
			s2 = obiekt2.Split(new char[] { '[' }, StringSplitOptions.RemoveEmptyEntries);
			if (s1.Length > 1 && s2.Length > 1)
			{
				s1[0] = s1[0].Replace(".", "");
				s1[1] = s1[1].Replace(".", "");
				s2[0] = s2[0].Replace(".", "");
				s2[1] = s2[1].Replace(".", "");
				return s1[0].Equals(s2[0], StringComparison.InvariantCultureIgnoreCase) &&
					  s1[1].Equals(s2[1], StringComparison.InvariantCultureIgnoreCase);
			}
			else if (s1.Length > 0 && s2.Length > 0)
			{
				s1[0] = s1[0].Replace(".", "");
				s2[0] = s2[0].Replace(".", "");
				return s1[0].Equals(s2[0], StringComparison.InvariantCultureIgnoreCase);
			}
			return false;
		}

		/// <summary>
		/// Returns the unique names of the members of nazwaObiektu's hierarchy, or of the
		/// descendants of rootPowiazanejHierarchii, that the cube query returns together with the
		/// related objects. On any failure the list is returned empty or as far as it was filled.
		/// </summary>
		[ComVisible(false)]
		public static List<string> PobierzListePasujacychElementow(IZrodlo zrodlo, string nazwaObiektu, List<string> powiazaneObiekty, string rootPowiazanejHierarchii)
		{
			List<string> result = new List<string>();
			ISerwerKostek serwer = null;
			// Model sources keep their cube server in SerwerKostek; other sources cast their
			// server.
			if (zrodlo.TypZrodla == TypZrodla.Model)
				serwer = ((ZrodloModel)zrodlo).SerwerKostek;
			else
				serwer = zrodlo.Serwer as ISerwerKostek;
			if (serwer == null)
				return result;
			try
			{
				if (serwer.Polaczony() || serwer.Polacz(zrodlo.Katalog))
				{
					string filtr = "";
					// In both branches, related objects from the same dimension and hierarchy as
					// nazwaObiektu are left out of the filter.
					if (!string.IsNullOrEmpty(rootPowiazanejHierarchii))
					{
						foreach (string powiazaneObiekt in powiazaneObiekty)
							if (!ObiektyZTegoSamegoWymiaru(nazwaObiektu, powiazaneObiekt))
								filtr += "," + powiazaneObiekt;
					}
					else
					{
						foreach (string powiazaneObiekt in powiazaneObiekty)
							if (!ObiektyZTegoSamegoWymiaru(nazwaObiektu, powiazaneObiekt))
								filtr += "," + powiazaneObiekt;
					}

					AdomdCommand cmd = serwer.Connection.CreateCommand();
					cmd.CommandType = System.Data.CommandType.Text;
					// With a root, the query takes the root's descendants, minus the object's
					// default member when an object is named. "non empty" is used only when there
					// is a filter.
					if (!string.IsNullOrEmpty(rootPowiazanejHierarchii))
					{
						string wyrMember = string.IsNullOrEmpty(nazwaObiektu) ? "" : " - " + nazwaObiektu + ".HIERARCHY.DEFAULTMEMBER";
						// Without a root, the query takes all members of the object's hierarchy
						// except its default member, always with "non empty".
						cmd.CommandText = String.Format("select {4} ( descendants({3}) {0} {1}) on 0 from {2}", wyrMember, filtr, zrodlo.ObiektDanych, rootPowiazanejHierarchii, string.IsNullOrEmpty(filtr) ? "" : "non empty");
					}
					else
						cmd.CommandText = String.Format("select non empty ( {0}.HIERARCHY.ALLMEMBERS - {0}.HIERARCHY.DEFAULTMEMBER {1}) on 0 from {2}", nazwaObiektu, filtr, zrodlo.ObiektDanych);
					CellSet cs = cmd.ExecuteCellSet();
					// Only the first member of each position on axis 0 is collected.
					if (cs != null && cs.Axes.Count > 0 && cs.Axes[0].Positions.Count > 0)
					{
						foreach(Position p in cs.Axes[0].Positions)
						{
							if (p.Members.Count  > 0)
								result.Add(p.Members[0].UniqueName);
						}
					}
					cmd.Dispose();
				}
			}
			catch (Exception ex)
			{
				Log.Add(typeof(BI), Kategoria.Warning, "Nie udało się pobranie listy elementów powiązanych", ex);
			}
			finally
			{
				try
				{
					serwer.Rozlacz();
				}
				catch
				{
				}
			}
			return result;
		}

		/// <summary>
		/// Backs the ELEMENT function. It resolves the source and checks every related cell's own
		/// ELEMENT formula. It then looks up the object in the structure cache and returns an
		/// ElementWartosc holding the measure and the result dimension name. Errors go through
		/// bi.BladZwrocWynik when bi is given and are returned as plain text otherwise.
		/// </summary>
		[ComVisible(false)]
		public static object ElementW(object nazwa_zrodla, object nazwa_obiektu, BI bi, object cala_hierarchia, ArrayList alParametry)
		{
			IZrodlo zrodlo = null;
			List<string> listZlozoneOperacje = new List<string>();
			List<string> listZlozoneAdresy = new List<string>();
			string bladPowiazanej = null;
			//walidacja atrybutu nazwa_obiektu
			if (nazwa_obiektu == Type.Missing || nazwa_obiektu == null || nazwa_obiektu.ToString() == "")
			{
				if (bi != null)
					return bi.BladZwrocWynik(Lang.GetMsg("ELEMENT_ERROR_003"));
				else
					return Lang.GetMsg("ELEMENT_ERROR_003"); 
			}
			//rozwiązanie parametru źródło
			if (nazwa_zrodla != Type.Missing && nazwa_zrodla != null && nazwa_zrodla.ToString().Length > 0)
				zrodlo = MenadzerKonfiguracji.Instance.PobierzZrodloKostekLubZrodloModelSkoroszytu(Connector.GetCallerWorkBook(), nazwa_zrodla.ToString());
			else
			{
				// With no source name, the default source is looked up in the calling workbook.
				string wybraneZrodlo = PodajZrodloDomyslne();
				zrodlo = MenadzerKonfiguracji.Instance.PobierzZrodloKostekLubZrodloModelSkoroszytu(Connector.GetCallerWorkBook(), wybraneZrodlo);
			}
			if (zrodlo == null)
			{
				if (bi != null)
					return bi.BladZwrocWynik(Lang.GetMsg("ELEMENT_ERROR_001"));
				else
					return Lang.GetMsg("ELEMENT_ERROR_001"); 
			}
			//weryfikacja komórek wskazanych jako powiazane
			foreach (object komorka in alParametry)
			{
				// The related-cell list ends at the first Missing entry or the first value that is
				// not a cell reference.
				if (komorka is Missing)
					break;
				ExcelAddress addressKom = Connector.PodajAdresKomorki(komorka);
				if (addressKom == null)
					break;
				listZlozoneAdresy.Add(addressKom.AsLocalCanonicalAddress);
				string formulaKomorki = Connector.PodajWartosciFormulElement(komorka);
				string zrodloRef, obiektRef;
				bool hierRef;
				//jeżeli istnieje parametr źródło podany w formule to musimy sprawdzić czy jest to te same źródło co podane w aktualnej formule
				if (ParsujElement(formulaKomorki, out zrodloRef, out obiektRef, out hierRef, null))
				{
					// If either formula names a source, the related cell's source must equal the
					// quoted name of the resolved source, ignoring case. A related "\"abc\""
					// passes only when zrodlo.NazwaZrodla is "abc" in any letter case.
					if ((!string.IsNullOrEmpty(Conv.ToString(nazwa_zrodla)) || !string.IsNullOrEmpty(zrodloRef)) &&
						(zrodloRef == null || !zrodloRef.Equals("\"" + zrodlo.NazwaZrodla + "\"", StringComparison.InvariantCultureIgnoreCase)))
					{
						bladPowiazanej = "W komórce wskazanej jako powiązana parametr ŹRÓDŁO jest nieprawidłowy";
						break;
					}
					else if (string.IsNullOrEmpty(obiektRef))
					{
						bladPowiazanej = "W komórce wskazanej jako powiązana parametr OBIEKT jest nieprawidłowy";
						break;
					}
					else
					{
						// The related object is stored without its quotes.
						listZlozoneOperacje.Add(obiektRef.Replace("\"", ""));
					}
				}
				else
				{
					bladPowiazanej = "w komórce wskazanej jako powiązana nie ma poprawnej funkcji ELEMENT";
					break;
				}
			}
			if (bladPowiazanej != null)
				return bi != null ? bi.BladZwrocWynik(bladPowiazanej) : bladPowiazanej;
			string miara;
			string nazwaWymiaruWynikowego;
			string komunikatBledu;
			// Only the exact text "False" or a value that Conv.ToInt32 reads as 0 turns the flag
			// off; everything else, including a missing argument, turns it on.
			if (cala_hierarchia is string && cala_hierarchia.ToString().Equals(bool.FalseString))
				cala_hierarchia = false;
			else if (0 == Conv.ToInt32(cala_hierarchia, false, -1))
				cala_hierarchia = false;
			else
				cala_hierarchia = true; 
			//sprawdz czy istnieje dany obiekt w cachu
			bool wynik = BuforStruktury.ZawieraObiektDlaFunkcjiElement2(zrodlo, nazwa_obiektu.ToString(), (bool)cala_hierarchia, out miara, out nazwaWymiaruWynikowego, out komunikatBledu);
			// A cache hit returns the measure and the result dimension. Otherwise komunikatBledu
			// holds the reason.
			if (wynik)
				return new ElementWartosc(miara, nazwaWymiaruWynikowego);
			//zwracamy ewentualne niepowodzenie dotyczące pozyskania obiektu
			if (bi != null)
				return bi.BladZwrocWynik(komunikatBledu);
			else
				return komunikatBledu;
		}
	}
}
