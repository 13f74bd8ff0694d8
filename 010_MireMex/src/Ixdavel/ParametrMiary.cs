using MireMex;

namespace Ixdavel {
	/// <summary>
	/// This is a value type, so copies taken from the sorter's lists are independent snapshots.
	/// </summary>
	public struct ParametrMiary {

		#region Pola publiczne

		/// <summary>
		/// Przedrostek nazwy wymiaru - część nazwy przed pierwszym znakiem <b>|</b>, a gdy go brak, cała nazwa wymiaru.
		/// Dla pustej nazwy wymiaru ma wartość <b>null</b>, co uwzględnia <see cref="SorterParametrowMiary.Rejestruj"/>
		/// </summary>
		public string Przedrostek;
		public string Wymiar;
		public string Wartosc;
		/// <summary>
		/// Throws when Wymiar is null. Only parameters with a non-empty dimension are stored by the
		/// sorter, so stored ones are safe to call.
		/// </summary>
		public string ZnormalizowanaNazwaWymiaru { get { return Wymiar.ToLowerInvariant(); } }

		#endregion

		#region Konstruktorowie

		public ParametrMiary(object w, object o) {
			Wymiar = ModulStartowy.Connector.PodajWartoscParametru(w);
			Wartosc = ModulStartowy.Connector.PodajWartoscParametru(o);
			Przedrostek = null;
			// "Konto|Syn|1" gives "Konto", and "Rok" without '|' gives "Rok".
			if (!string.IsNullOrEmpty(Wymiar)) Przedrostek = Wymiar.Contains("|") ? Wymiar.Substring(0, Wymiar.IndexOf("|", System.StringComparison.InvariantCulture)) : Wymiar;
		}

		#endregion

	}
}
