/*
 * Stores a print area address with its column and row bounds. The one-argument constructor zeroes
 * all four bounds, which is exactly the case Empty reports as true.
 */
using System;

namespace ExcelConnector
{
	public class ExcelPrintArea
	{
		public string Adres;
		public int MinKolumna;
		public int MaxKolumna;
		public int MinWiersz;
		public int MaxWiersz;

		public ExcelPrintArea(string adres)
		{
			Adres = adres;
			MinKolumna = 0;
			MaxKolumna = 0;
			MinWiersz = 0;
			MaxWiersz = 0;
		}

		public ExcelPrintArea(string adres, int minKolumna, int maxKolumna, int minWiersz, int maxWiersz)
		{
			Adres = adres;
			MinKolumna = minKolumna;
			MaxKolumna = maxKolumna;
			MinWiersz = minWiersz;
			MaxWiersz = maxWiersz;
		}

		public Boolean Empty()
		{
			return MinKolumna == 0 && MaxKolumna == 0 && MinWiersz == 0 && MaxWiersz == 0;
		}
	}
}
