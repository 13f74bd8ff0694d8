/*
 * Abstract plugin for an external system that supplies data for a zakres. A subclass describes
 * each zakres through its intermediate table structure, dimensions, levels, measures and their
 * types, and can also say which measures depend on others. It also builds the SQL and connection
 * strings for a cube, lists zakres names per application and reads interest tables through a
 * WtyczkaZrodlo. Long operations report progress through the ZmienionoPostep event, raised by
 * ZmienPostep.
 */
using System.Collections.Generic;
using System.Data;

using MireMex.Plugins.Model;
using MireMex.Model.Serwery;
using MireMex.Managers;

namespace MireMex.Plugins {
	public abstract class WtyczkaSystemZewnetrzny : Wtyczka {

		#region ABSTRACT FUNCTIONS

		public abstract DataTable PobierzStruktureTabeliPrzejsciowej(string zakres);

		public abstract string PrzygotujZapytaniePobierajaceDane(string zakres);
		public abstract List<string> PobierzWymiary(string zakres);
		public abstract List<string> PobierzPoziomy(string zakres, string wymiar);
		public abstract bool PoziomMoznaFiltrowac(string zakres, string wymiar, string poziom);
		public abstract bool MoznaZmienicNazwePoziomu(string zakres, string wymiar, string poziom);
		/// <summary>
		/// Returns the level type and also gives back its length and source column through out
		/// parameters.
		/// </summary>
		public abstract TypPoziomu PobierzTypPoziomu(string zakres, string wymiar, string poziom, out int dlugoscTypu, out string kolumna);
		public abstract List<string> PobierzElementyFiltru(string zakres, string wymiar, string poziom);
		public abstract List<string> PobierzMiary(string zakres);
		public abstract List<string> PobierzMiaryZalezne(string zakres, string miara);
		public abstract bool PosiadaMiaryZalezne(string zakres, string miara);
		/// <summary>
		/// Returns the measure type and also gives back its aggregation type and source column.
		/// </summary>
		public abstract TypMiary PobierzTypMiary(string zakres, string miara, out TypAgregacji typAgregacji, out string kolumna);
		public abstract bool MiaraZalezyOd(string zakres, string miara1, string miara2);
		public abstract bool MiaraJestUkryta(string zakres, string miara);

		public abstract bool ZawieraZrodloONazwie(string nazwaZrodla);
		public abstract bool CzyAutentykacjaWindowsDoZrodlaDlaKostki(WtyczkaKostka kostka);
		/// <summary>
		/// The pytajOHaslo flag here and in the other methods lets the caller say whether the user
		/// may be asked for a password.
		/// </summary>
		public abstract void PobierzDaneLogowaniaDoZrodlaDlaKostki(WtyczkaKostka kostka, bool pytajOHaslo, out string login, out string haslo);
		public abstract string UtworzZapytanieSQL(WtyczkaKostka kostka, string nazwaTabeliPosredniej, bool pytajOHaslo);
		public abstract string UtworzConnectionString(WtyczkaKostka kostka, bool pytajOHaslo);
		public abstract List<string> PobierzNazwyZakresow(string nazwaAplikacji);
		public abstract void ZapiszKonfiguracje();
		public abstract string NazwaAplikacjiNaKod(string nazwaAplikacji);
		public abstract bool ZakresWymagaTabeliPrzejsciowej(string nazwaZakresu);
		public abstract bool ZakresWymagaDatAnaliz(string nazwaZakresu);
		public abstract bool ZakresWymagaTabelOdsetek(string nazwaZakresu);
		public abstract bool ZakresUmozliwiaTworzenieAtrybutow(string nazwaZakresu);
		/// <summary>
		/// Funkcja zwraca opisy pól
		/// </summary>
		public abstract List<string> PobierzListePolDlaAtrybutowDodatkowych(string nazwaZakresu);
		public abstract string PrzygotujSqlPrzeliczajacyDane(string nazwaTabeli, string zakres);
		public abstract DataTable PobierzTabeleOdsetekBankowych(WtyczkaZrodlo zrodlo, bool pytajOHaslo);
		public abstract DataTable PobierzTabeleOdsetekUstawowych(WtyczkaZrodlo zrodlo, bool pytajOHaslo);

		#endregion
		#region FUNCTIONS

		/// <summary>
		/// Works the same as the string overload, passing the source's NazwaAplikacji.
		/// </summary>
		public List<string> PobierzNazwyZakresow(WtyczkaZrodlo zrodlo) {
			return PobierzNazwyZakresow(zrodlo.NazwaAplikacji);
		}

		/// <summary>
		/// The doklejTmp flag selects whether the temporary name gets an extra suffix; the actual
		/// naming is left to the subclass.
		/// </summary>
		public abstract string PrzygotujNazweTabeliTymczasowej(string nazwaZakresu, string nazwaZrodla, string nazwaAplikacji, bool doklejTmp);
		public abstract SerwerDanychMsSQL PrzygotujSerwerDlaBazyZrodlowej(WtyczkaZrodlo zrodlo, bool pytajOHaslo);

		#endregion
		#region Eventy

		public event ZmienionoPostepEvent ZmienionoPostep;
		/// <summary>
		/// The arguments are the current value, the maximum and a message, for driving a progress
		/// display.
		/// </summary>
		public delegate void ZmienionoPostepEvent(int wartosc, int maksymalnaWartosc, string komunikat);

		#endregion
		#region HELPERS

		/// <summary>
		/// Raises ZmienionoPostep only when a handler is attached, so subclasses can call it
		/// whether or not anyone listens.
		/// </summary>
		protected void ZmienPostep(int wartosc, int maksWartosc, string komunikat) {
			if (ZmienionoPostep != null)
				ZmienionoPostep(wartosc, maksWartosc, komunikat);
		}

		#endregion
	}
}
