/*
 * Holds one cell as a sheet name plus row and column numbers, and converts it to and from text
 * addresses, both A1 style and R1C1 style whose letters follow the RCNames value given at
 * construction. Both parsers first reset to a null sheet and Int32.MinValue coordinates, so input
 * that fails to parse leaves a state that Correct reports as false.
 */
using System;
using System.Text.RegularExpressions;

namespace ExcelConnector
{
	public class ExcelAddress
	{
		private static readonly Regex RxPl = new Regex(@"^[W]([0-9]+)[K]([0-9]+)$");
		private static readonly Regex RxEn = new Regex(@"^[R]([0-9]+)[C]([0-9]+)$");
		private static readonly Regex RxDe = new Regex(@"^[Z]([0-9]+)[S]([0-9]+)$");
		private static readonly Regex RxDefault = new Regex(@"^([A-Z]+)([0-9]+)$");
		private readonly RCNames rcNames;
		private string worksheet;
		private int row;
		private int column;

		public string Worksheet
		{
			get { return worksheet; }
			set { worksheet = value; }
		}

		public int Row
		{
			get { return row; }
			set { row = value; }
		}

		public int Column
		{
			get { return column; }
			set { column = value; }
		}

		public string AsCanonicalAddress
		{
			// The sheet name is wrapped in apostrophes with inner apostrophes doubled, so sheet
			// Q1, row 3, column 2 gives 'Q1'!B3, while a null sheet gives just B3.
			get { return (((worksheet != null) ? ("'" + worksheet.Replace("'", "''") + "'!") : "") + ExcelAddress.ToColumnName(column)) + row; }
		}

		public string AsLocalCanonicalAddress
		{
			get { return (ExcelAddress.ToColumnName(column)) + row; }
		}

		public string AsCanonicalAddressR1C1
		{
			get
			{
				switch (rcNames)
				{
					case RCNames.Pl_WK: return ((worksheet != null) ? ("'" + worksheet.Replace("'", "''") + "'!") : "") + "W" + row + "K" + column;
					case RCNames.En_RC: return ((worksheet != null) ? ("'" + worksheet.Replace("'", "''") + "'!") : "") + "R" + row + "C" + column;
					case RCNames.De_ZS: return ((worksheet != null) ? ("'" + worksheet.Replace("'", "''") + "'!") : "") + "Z" + row + "S" + column;
					default: return ((worksheet != null) ? ("'" + worksheet.Replace("'", "''") + "'!") : "") + "W" + row + "K" + column;
				}
			}
		}

		public string AsLocalCanonicalAddressR1C1
		{
			get
			{
				switch (rcNames)
				{
					case RCNames.Pl_WK: return "W" + row + "K" + column;
					case RCNames.En_RC: return "R" + row + "C" + column;
					case RCNames.De_ZS: return "Z" + row + "S" + column;
					default: return "W" + row + "K" + column;
				}
			}
		}

		public bool Correct
		{
			// A null sheet still passes; only an empty name or a row or column left at
			// Int32.MinValue fails.
			get { return row != Int32.MinValue && column != Int32.MinValue && worksheet != ""; }
		}

		public object[] RangeArray
		{
			// The same cell appears twice, so the range starts and ends at this one cell.
			get { return new object[] { AsLocalCanonicalAddress, AsLocalCanonicalAddress }; }
		}

		public ExcelAddress(RCNames _rcNames, string _worksheet, int _row, int _column)
		{
			rcNames = _rcNames;
			worksheet = _worksheet;
			row = _row;
			column = _column;
		}

		public ExcelAddress(RCNames _rcNames, string _R1C1Address)
		{
			rcNames = _rcNames;
			worksheet = null;
			row = Int32.MinValue;
			column = Int32.MinValue;
			// Only text with exactly one '!' is parsed, so a bare cell without a sheet part stays
			// unparsed. After stripping a leading '=', surrounding apostrophes and doubled
			// apostrophes, the W/K, R/C and Z/S forms are tried in that order before A1, all
			// case-sensitively.
			string[] chunks = _R1C1Address.Split('!');
			if (chunks.Length == 2)
			{
				if (chunks[0].StartsWith("=")) chunks[0] = chunks[0].Substring(1);
				if (chunks[0].StartsWith("'") && chunks[0].EndsWith("'")) chunks[0] = chunks[0].Substring(1, chunks[0].Length - 2);
				chunks[0] = chunks[0].Replace("''", "'");
				if (CheckMatch(RxPl, chunks)) return;
				if (CheckMatch(RxEn, chunks)) return;
				if (CheckMatch(RxDe, chunks)) return;
				Match m = RxDefault.Match(chunks[1]);
				if (!m.Success) return;
				worksheet = chunks[0];
				column = FromColumnName(m.Groups[1].Value);
				row = Convert.ToInt32(m.Groups[2].Value);
			}
		}

		public ExcelAddress(RCNames _rcNames)
			: this(_rcNames, null, Int32.MinValue, Int32.MaxValue)
		{
		}

		/// <summary>
		/// On a match it sets the sheet, reads group 1 as the row and group 2 as the column, and
		/// leaves the fields untouched otherwise. Digit runs beyond Int32 range make
		/// Convert.ToInt32 throw OverflowException.
		/// </summary>
		public bool CheckMatch(Regex rx, string[] chunks)
		{
			Match m = rx.Match(chunks[1]);
			if (!m.Success) return false;
			worksheet = chunks[0];
			row = Convert.ToInt32(m.Groups[1].Value);
			column = Convert.ToInt32(m.Groups[2].Value);
			return true;
		}

		public void DecodeCanonicalAddress(string canonicalAddress)
		{
			worksheet = null;
			row = Int32.MinValue;
			column = Int32.MinValue;
			string[] chunks = canonicalAddress.Split('!');
			if (chunks.Length == 2)
			{
				if (chunks[0].StartsWith("=")) chunks[0] = chunks[0].Substring(1);
				if (chunks[0].StartsWith("'") && chunks[0].EndsWith("'")) chunks[0] = chunks[0].Substring(1, chunks[0].Length - 2);
				chunks[0] = chunks[0].Replace("''", "'");
				// Unlike the constructor, only the A1 form is accepted here, and the cell part is
				// upper-cased first, so b3 reads as column 2, row 3.
				Match m = RxDefault.Match(chunks[1].ToUpper());
				if (!m.Success) return;
				worksheet = chunks[0];
				column = FromColumnName(m.Groups[1].Value);
				row = Convert.ToInt32(m.Groups[2].Value);
			}
		}

		public static string ToColumnName(int columnIndex)
		{
			string result = "";
			// This is bijective base 26 with no zero digit: 28 gives (27 % 26) = B, then 27 / 26 =
			// 1 gives A, so the result is AB. Zero or negative input yields an empty string.
			for (; columnIndex > 0; columnIndex = (columnIndex - 1) / 26)
			{
				char c = (char)('A' + (columnIndex - 1) % 26);
				result = c + result;
			}
			return result;
		}

		public static int FromColumnName(string columnName)
		{
			int result = 0;
			for (; columnName != null; columnName = columnName.Length > 1 ? columnName.Substring(1) : null)
			{
				// '@' comes just before 'A', so A counts as 1, and AB gives 1 * 26 + 2 = 28. It
				// expects upper-case letters, and null returns 0.
				result = (result * 26) + (columnName[0] - '@');
			}
			return result;
		}

		public bool Porownaj(ExcelAddress ea)
		{
			// Sheet names are compared ordinally and case-sensitively, and rcNames is not
			// compared.
			return (worksheet == ea.worksheet && row == ea.Row && column == ea.Column);
		}
	}
}
