namespace ExcelConnector
{
	/// <summary>
	/// Tabela przestawna skoroszytu z danymi jej bufora (połączenie, polecenie).
	/// </summary>
	public class InformacjaOTabeliPrzestawnej
	{
		public object PivotTable;
		public string Tag;
		public int CacheIndex;
		public string Nazwa;
		public string Arkusz;
		public string ConnectionString;
		public string CommandText;
		public object CommandType;

		public InformacjaOTabeliPrzestawnej(object pivotTable, string tag, int cacheIndex, string nazwa, string arkusz, string connectionString, string commandText, object commandType)
		{
			PivotTable = pivotTable;
			Tag = tag;
			CacheIndex = cacheIndex;
			Nazwa = nazwa;
			Arkusz = arkusz;
			ConnectionString = connectionString;
			CommandText = commandText;
			CommandType = commandType;
		}
	}

	/// <summary>
	/// Obszar tabeli przestawnej: pierwsza komórka, liczba wierszy i kolumn oraz wartości.
	/// </summary>
	public class ObszarTabeliPrzestawnej
	{
		public int Row;
		public int Col;
		public int Rows;
		public int Cols;
		public object[,] Dane;

		public ObszarTabeliPrzestawnej(int row, int col, int rows, int cols, object[,] dane)
		{
			Row = row;
			Col = col;
			Rows = rows;
			Cols = cols;
			Dane = dane;
		}
	}
}
