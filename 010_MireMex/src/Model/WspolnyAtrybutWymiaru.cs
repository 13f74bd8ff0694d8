/*
 * Describes a dimension attribute shared in the model: id, display name, SQL name, value type and
 * accuracy, whether it is the time dimension with its kind and date range, and links to parent and
 * child attributes. Most values are fixed at construction in readonly fields; only the two links
 * and two flags stay settable.
 */
using System;

using MireMex.Model.Struktura;

namespace MireMex.Model
{
	public class WspolnyAtrybutWymiaru
	{
		/// <summary>
		/// Identifier and names are readonly, so an attribute cannot be renamed after construction;
		/// a new instance is needed.
		/// </summary>
		private readonly int _identyfikator;
		public int Identyfikator { get { return _identyfikator; } }

		private readonly string _nazwa;
		public string Nazwa { get { return _nazwa; } }

		private readonly string _nazwaSQL;
		public string NazwaSQL { get { return _nazwaSQL; } }

		public TypWartosci TypWartosci { get { return _typWartosci; } }
		private readonly TypWartosci _typWartosci;

		//jesli _typWartosci == TypWartosci.CML, to okresla jaki procent wystapien losowanej liczby wartosci (-dokladnosc;+dokladnosc) bedzie wystepowal rowniez poza wlasciwym przedzialem - w celu sprawdzenia poprawnego dzielenia liczby na kategorie w MapSet
		public int DokladnoscWartosci { get { return _dokladnoscWartosci; } }
		private readonly int _dokladnoscWartosci;

		//wymiar czasu chcemy posiadac tylko jeden dla wszystkich poziomow rozsianych po roznych atrybutach
		public bool WymiarCzasu => _wymiarCzasu;
		private readonly bool _wymiarCzasu;

		public Wymiar.RodzajWymiaruCzasuEnum RodzajWymiaruCzasu => _rodzajWymiaruCzasu;
		private readonly Wymiar.RodzajWymiaruCzasuEnum _rodzajWymiaruCzasu;

		public DateTime WymiarCzasuOd => _wymiarCzasuOd;
		private readonly DateTime _wymiarCzasuOd;

		public DateTime WymiarCzasuDo => _wymiarCzasuDo;
		private readonly DateTime _wymiarCzasuDo;

		/// <summary>
		/// The constructor does not set these links, so both stay null until a caller wires up the
		/// attribute hierarchy.
		/// </summary>
		public WspolnyAtrybutWymiaru AtrybutPodrzedny { get; set; }

		public WspolnyAtrybutWymiaru AtrybutNadrzedny { get; set; }

		public bool OgraniczWartoscDoZdefiniowanejListy { get; set; }

		public bool WidocznyJakoWiecejPolWKostce { get; set; }

		/// <summary>
		/// All readonly values must be supplied here; the two boolean flags are passed too but
		/// remain changeable later through their properties.
		/// </summary>
		public WspolnyAtrybutWymiaru(int identyfikator, string nazwa, string nazwaSQL, TypWartosci typWartosci, int dokladnoscWartosci, bool wymiarCzasu, Wymiar.RodzajWymiaruCzasuEnum rodzajWymiaruCzasu, DateTime wymiarCzasuOd, DateTime wymiarCzasuDo, bool ograniczWartoscDoZdefiniowanejListy, bool widocznyJakoWiecejPolWKostce)
		{
			_identyfikator = identyfikator;
			_nazwa = nazwa;
			_nazwaSQL = nazwaSQL;
			_typWartosci = typWartosci;
			_dokladnoscWartosci = dokladnoscWartosci;
			_wymiarCzasu = wymiarCzasu;
			_rodzajWymiaruCzasu = rodzajWymiaruCzasu;
			_wymiarCzasuOd = wymiarCzasuOd;
			_wymiarCzasuDo = wymiarCzasuDo;
			OgraniczWartoscDoZdefiniowanejListy = ograniczWartoscDoZdefiniowanejListy;
			WidocznyJakoWiecejPolWKostce = widocznyJakoWiecejPolWKostce;
		}

		/// <summary>
		/// Returns the display name, not the SQL name.
		/// </summary>
		public override string ToString()
		{
			return _nazwa;
		}
	}
}
