/*
 * Keeps warning messages per worksheet, keyed by each cell's canonical address, in a single lazily
 * created instance. DodajKomunikat replaces the message already at an address or adds a new one,
 * and when it adds one to a full sheet it first evicts another. Adding and removing both ask the
 * messages window to refresh its list. Clearing does not.
 */
using System.Collections.Generic;
using ExcelConnector;

namespace MireMex.Managers
{
	public class MenadzerKomunikatow
	{
		//Klasa przechowuje informacje o adresach komórek i numerach kontrolek okreśonych zmiennych na pliku z jaskrawoczerwoną czcionką
		//Jest ona uzupełniana przez procedury poszczególnych formuł
		//Dzięki temu możliwe jest wyświetlenie użytkownikowi, które komórki mają wygenerowane na pliku jaskrawoczerwone (ostrzegawcze) komunikaty

		private Dictionary<string, Dictionary<string, Komunikat>> listaKomunikatow;

		#region komunikat

		/// <summary>
		/// Pairs a cell address with its text. ToString puts the bracketed canonical address
		/// directly before the text, with no separator.
		/// </summary>
		public class Komunikat
		{
			private ExcelAddress address;
			private string tresc;

			public ExcelAddress Address
			{
				get { return address; }
				set { address = value; }
			}

			public string Tresc
			{
				get { return tresc; }
				set { tresc = value; }
			}

			public Komunikat(ExcelAddress _address, string _tresc)
			{
				address = _address;
				tresc = _tresc;
			}

			public override string ToString()
			{
				return "[" + address.AsCanonicalAddress + "]" + tresc;
			}
		}

		#endregion komunikat

		/// <summary>
		/// The public setter lets callers swap the whole per-sheet dictionary.
		/// </summary>
		public Dictionary<string, Dictionary<string, Komunikat>> ListaKomunikatow
		{
			get { return listaKomunikatow; }
			set { listaKomunikatow = value; }
		}

		#region singleton

		private static MenadzerKomunikatow instance;
		public static MenadzerKomunikatow Instance
		{
			get { if (instance == null) instance = new MenadzerKomunikatow(); return instance; }
		}

		private MenadzerKomunikatow()
		{
			listaKomunikatow = new Dictionary<string, Dictionary<string, Komunikat>>();
		}

		#endregion

		#region funkcjonalnosc

		public void DodajKomunikat(ExcelAddress _address, string _tresc)
		{
			if (!listaKomunikatow.ContainsKey(_address.Worksheet)) listaKomunikatow.Add(_address.Worksheet, new Dictionary<string, Komunikat>());
			if (listaKomunikatow[_address.Worksheet].ContainsKey(_address.AsCanonicalAddress)) listaKomunikatow[_address.Worksheet][_address.AsCanonicalAddress] = new Komunikat(_address, _tresc);
			else
			{
				// With a limit of 50, a sheet holding 50 addresses loses one entry and gains the
				// new one, so it stays at 50. Replacing an existing address never evicts. The
				// break stops the loop right after Remove, so the changed collection is not
				// enumerated again. Which key goes first follows Dictionary enumeration order.
				if (listaKomunikatow[_address.Worksheet].Keys.Count == MenadzerKonfiguracji.Instance.Consts.MaksymalnaLiczbaKomunikatow)
					foreach (string s in listaKomunikatow[_address.Worksheet].Keys) { listaKomunikatow[_address.Worksheet].Remove(s); break; }
				listaKomunikatow[_address.Worksheet].Add(_address.AsCanonicalAddress, new Komunikat(_address, _tresc));
			}
			ModulStartowy.OknoKomunikaty.BledyOdswiezListe();
		}

		public void UsunKomunikat(ExcelAddress _address)
		{
			// Removing an address that is not stored changes nothing, but the window is still
			// refreshed.
			if (listaKomunikatow.ContainsKey(_address.Worksheet) && listaKomunikatow[_address.Worksheet].ContainsKey(_address.AsCanonicalAddress)) listaKomunikatow[_address.Worksheet].Remove(_address.AsCanonicalAddress);
			ModulStartowy.OknoKomunikaty.BledyOdswiezListe();
		}

		public void WyczyscListeKomunikatow()
		{
			listaKomunikatow.Clear();
		}

		#endregion
	}
}
