namespace Lib.LogObjects
{
	/// <summary>
	/// Kategoria wpisu do logu
	/// </summary>
	public enum Kategoria
	{
		Informacja, Info, Zdarzenie, Import, Firma, Ikona, Ostrzezenie, Warning, Problem,
		Blad, blad, błąd, Error, error, Exception, ObslugaWynatkow, Bug,
		BladND, BladSQL, NieudaneZapytanieSql, BladExcelConnector, BladProgramu, BladSystemu,
		UdostepnianiePrzeliczanieDanychOBszarach,
		BladKrytyczny, BladKrityczny, Krytyczna, Critical, Fatal, FATAL
	}
}
