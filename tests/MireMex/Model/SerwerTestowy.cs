using System.Collections.Generic;
using System.Data;
using Microsoft.AnalysisServices.AdomdClient;
using S = global::Serwery;
using M = global::MireMex.Model.Serwery;

namespace Tests.MireMex.Model
{
	/// <summary>
	/// Serwer danych i kostek dla testów: zapisuje polecenia zamiast je wysyłać. Pierwsza próba połączenia
	/// z serwerem kostek (odczyt uprawnień OLAP) się nie udaje, następne się udają.
	/// </summary>
	internal class SerwerTestowy : M.ISerwerDanych, M.ISerwerKostek
	{
		public readonly List<string> Polecenia = new List<string>();
		public object Skalar;
		private int _proby;
		public string NazwaSerwera { get; set; }
		public void Aktualizuj(S.ISerwer serwer) { }
		public bool Porownaj(S.ISerwer serwer) => serwer == this;
		S.ISerwer S.ISerwer.Klonuj() => this;
		M.ISerwerDanych M.ISerwerDanych.Klonuj() => this;
		M.ISerwerKostek M.ISerwerKostek.Klonuj() => this;
		public void Rozlacz() { }
		public void Rozlacz(bool robRevert) { }
		public bool TestujPolaczenie() => true;
		public bool TestujPolaczenie(string baza) => true;
		public bool Polaczony() => false;
		public bool Polaczony(string baza) => false;
		public bool Polacz() => Polacz("", true);
		public bool Polacz(string baza) => true;
		public bool Polacz(string hurtownia, bool plikMusiIstniec) => _proby++ > 0;
		public bool Polacz(string hurtownia, bool plikMusiIstniec, bool robRevert) => Polacz(hurtownia, plikMusiIstniec);
		public int ExecuteNonQuery(string polecenie) { Polecenia.Add(polecenie); return 1; }
		bool S.ISerwerKostek.ExecuteNonQuery(string polecenie) => ExecuteNonQuery(polecenie) == 1;
		public object ExecuteScalar(string polecenie) => Skalar;
		public DataSet ExecuteQuery(string polecenie) => null;
		public DataTable ExecuteQueryTable(string polecenie) => null;
		public bool WyswietlajBledySQL() => false;
		public M.IMenadzerDanych Instance => null;
		public bool CzyMozePrzechowywacModele() => true;
		public AdomdConnection Connection => null;
		public string OpisOstatniegoBledu => "";
		public bool CzyObiektDanychIstnieje(string hurtownia, string kostka) => false;
	}
}
