using System;
using System.Collections.Generic;

namespace MireMex.Model.Struktura.KreatorBazyDanych.Obiekty
{
	public class Tabela
	{
		private readonly string _nazwa;
		private readonly List<Kolumna> _kolumny;


		public string Nazwa { get { return _nazwa; } }
		public List<Kolumna> Kolumny { get { return _kolumny; } }

		/// <summary>
		/// Looks up a column by exact, case-sensitive name; null when the list is null or nothing
		/// matches.
		/// </summary>
		public Kolumna this[string nazwaSQLKolumny]
		{
			get
			{
				if (_kolumny == null)
					return null;

				foreach (Kolumna k in _kolumny)
					if(k.Nazwa == nazwaSQLKolumny)
						return k;
				return null;
			}
		}
		
		public Tabela(string nazwa, List<Kolumna> kolumny)
		{
			_nazwa = nazwa;
			_kolumny = kolumny;
		}

		/// <summary>
		/// Zwraca listę referencyjnych tabel, tzn. takich, do których występuje klucz obcy
		/// w obiekcie <code>this</code>.
		/// </summary>
		/// <returns></returns>
		public List<String> ListaTabelReferencyjnych()
		{
			List<String> tabele = new List<string>();
			foreach (Kolumna kol in _kolumny)
				if(kol.Nazwa.StartsWith("_") && kol.Nazwa.EndsWith("_id"))
					tabele.Add(kol.Nazwa.Substring(1, kol.Nazwa.Length - 1 - 3).ToLower());
			return tabele;
		}


		public bool PosiadaReferencjeNaTabele(String nazwaTabeli)
		{
			// Unlike the indexer, this comparison ignores case on both sides.
			nazwaTabeli = nazwaTabeli.ToLower();
			foreach (Kolumna kol in _kolumny)
				if (kol.Nazwa.ToLower() == "_" + nazwaTabeli + "_id")
					return true;

			return false;
		}

		/// <summary>
		/// Sprawdza czy dana tabela posiada kolumnę o podanej nazwie
		/// </summary>
		/// <param name="nazwaKolumny">Nazwa kolumny do sprawdzenia</param>
		/// <returns>True jeżeli kolumna istnieje</returns>
		public bool PosiadaKolumneONazwie(string nazwaKolumny)
		{
			nazwaKolumny=nazwaKolumny.ToLower();
			foreach (Kolumna kol in _kolumny)
				if (kol.Nazwa.ToLower() == nazwaKolumny)
					return true;
			return false;
		}

		/// <summary>
		/// Falls back to text when the table has no column named exactly "wartosc".
		/// </summary>
		public TypWartosci TypWartosci()
		{
			foreach(Kolumna col in _kolumny)
				if(col.Nazwa == "wartosc")
					return col.TypWartosci;

			return MireMex.Model.Struktura.TypWartosci.twTekst;
		}

	}
}
