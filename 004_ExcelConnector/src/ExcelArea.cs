namespace ExcelConnector
{
	/// <summary>
	/// Prostokątny obszar arkusza: pierwsza komórka (wiersz i kolumna od 1) oraz liczba wierszy i
	/// kolumn; opcjonalnie obiekt zakresu, z którego obszar odczytano.
	/// </summary>
	public class ExcelArea
	{
		private readonly RCNames rcNames;

		public string Worksheet { get; set; }
		public int StartRow { get; set; }
		public int StartColumn { get; set; }
		public int Rows { get; set; }
		public int Columns { get; set; }
		public object RangeObject { get; set; }

		// liczba komórek obszaru
		public int Size
		{
			get { return Rows * Columns; }
		}

		public RCNames RCNames
		{
			get { return rcNames; }
		}

		public string LeftTopAsLocalCanonicalAddress
		{
			get { return ExcelAddress.ToColumnName(StartColumn) + StartRow; }
		}

		public string RightBottomAsLocalCanonicalAddress
		{
			get { return ExcelAddress.ToColumnName(StartColumn + Columns - 1) + (StartRow + Rows - 1); }
		}

		public object[] RangeArray
		{
			get { return new object[] { LeftTopAsLocalCanonicalAddress, RightBottomAsLocalCanonicalAddress }; }
		}

		public ExcelAddress AsExcelAddress
		{
			get { return GetAddress(0, 0); }
		}

		public ExcelArea(RCNames _rcNames, string _worksheet, int _startRow, int _startColumn, int _rows, int _columns, object _range = null)
		{
			rcNames = _rcNames;
			Worksheet = _worksheet;
			StartRow = _startRow;
			StartColumn = _startColumn;
			Rows = _rows;
			Columns = _columns;
			RangeObject = _range;
		}

		/// <summary>
		/// Adres komórki przesuniętej o row wierszy i column kolumn od pierwszej komórki obszaru.
		/// </summary>
		public ExcelAddress GetAddress(int row, int column)
		{
			return new ExcelAddress(rcNames, Worksheet, StartRow + row, StartColumn + column);
		}

		public ExcelArea Clone()
		{
			return new ExcelArea(rcNames, Worksheet, StartRow, StartColumn, Rows, Columns, RangeObject);
		}
	}

	/// <summary>
	/// Zaznaczona komórka: jej wiersz i kolumna, obiekt zakresu oraz wiersz i kolumna, w które
	/// wstawiana jest formuła.
	/// </summary>
	public class ExcelRange
	{
		public int iRow;
		public int iColumn;
		public object oRange;
		public int iRowPoPrzesunieciu;
		public int iColumnPoPrzesunieciu;

		public ExcelRange(int row, int column, object range, int rowPoPrzesunieciu, int columnPoPrzesunieciu)
		{
			iRow = row;
			iColumn = column;
			oRange = range;
			iRowPoPrzesunieciu = rowPoPrzesunieciu;
			iColumnPoPrzesunieciu = columnPoPrzesunieciu;
		}
	}
}
