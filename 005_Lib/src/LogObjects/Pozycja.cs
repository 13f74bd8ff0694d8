using System;

namespace Lib.LogObjects
{
	/// <summary>
	/// Obiekt definiujący pojedyńczą pozycję logu
	/// </summary>
	public class Pozycja
	{
		private DateTime data;
		private LogObjects.Kategoria kategoria;
		private string zrodlo;
		private string tresc;

		/// <summary>
		/// Data wykonania dodania komunikatu do logu
		/// </summary>
		public DateTime Data
		{
			get { return data; }
		}

		/// <summary>
		/// Kategoria wpisu do logu
		/// </summary>
		public Kategoria Kategoria
		{
			get { return kategoria; }
		}

		/// <summary>
		/// Źródło wpisu do logu
		/// </summary>
		public string Zrodlo
		{
			get { return zrodlo; }
		}

		/// <summary>
		/// Tekst wpisu
		/// </summary>
		public string Tresc
		{
			get { return tresc; }
		}

		/// <summary>
		/// Inicjalizuje obiekt Pozycja w kolejce komunikatów logu
		/// </summary>
		/// <param name="_data">Data wpisu</param>
		/// <param name="_kategoria">Kategoria wpisu</param>
		/// <param name="_zrodlo">Nazwa klasy która dodała komunikat</param>
		/// <param name="_tresc">Tresc komunikatu</param>
		public Pozycja(DateTime _data, Kategoria _kategoria, string _zrodlo, string _tresc)
		{
			this.data = _data;
			this.kategoria = _kategoria;
			this.zrodlo = _zrodlo;
			this.tresc = _tresc;
		}
	}
}
