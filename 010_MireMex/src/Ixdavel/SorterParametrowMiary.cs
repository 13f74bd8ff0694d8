namespace Ixdavel {
	public class SorterParametrowMiary {

		#region Pola prywatne

		private bool _wystapiloMissing;
		private bool _wystapiloMissingPary;
		private bool _wystapilyParametryPoMissingPary;

		/// <summary>
		/// Klucz to pierwsza część nazwy wymiaru uporządkowanego (do pierwszego znaku |)
		/// Wartość to lista parametrów miary należących do danego przedrostka wymiaru
		/// </summary>
		private readonly System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<ParametrMiary>> _parametry =
			new System.Collections.Generic.Dictionary
				<string, System.Collections.Generic.List<ParametrMiary>>();

		#endregion

		#region Metody

		/// <summary>
		/// Both arguments Missing marks the end of the supplied pairs. Any real pair after that, or
		/// a pair with only one side Missing, is reported by CzyWystapiloMissing.
		/// </summary>
		public void Rejestruj(object w, object o) {
			if (w is System.Reflection.Missing && o is System.Reflection.Missing) {
				_wystapiloMissingPary = true;
			} else {
				if (_wystapiloMissingPary) _wystapilyParametryPoMissingPary = true;
				if (w is System.Reflection.Missing || o is System.Reflection.Missing) {
					_wystapiloMissing = true;
				} else {
					var parametr = new ParametrMiary(w, o);
					// Pairs whose dimension name is null or empty have no prefix and are dropped
					// silently, so they never reach the output list or the duplicate check.
					if (parametr.Przedrostek == null) return;
					// A new prefix gets its list on first use. All later pairs with the same
					// prefix are appended to that list, which keeps them together in the output.
					if (!_parametry.ContainsKey(parametr.Przedrostek)) _parametry.Add(parametr.Przedrostek, new System.Collections.Generic.List<ParametrMiary>());
					_parametry[parametr.Przedrostek].Add(parametr);
				}
			}
		}

		/// <summary>
		/// Metoda zwraca listę parametrów miary (na przemian wymiar i wartość) pogrupowaną według przedrostka wymiaru
		/// </summary>
		/// <returns>Lista parametrów miary</returns>
		public System.Collections.Generic.List<string> ZwrocPosortowanaListeParametrow() {
			// Output alternates dimension and value, e.g. ["A|x","1","A|y","2","B","3"]. The order
			// of groups follows the dictionary's enumeration order, and within a group pairs keep
			// their registration order.
			var lista = new System.Collections.Generic.List<string>();
			foreach (var para in _parametry.Values) {
				foreach (var parametr in para) {
					lista.Add(parametr.Wymiar);
					lista.Add(parametr.Wartosc);
				}
			}
			return lista;
		}

		/// <summary>
		/// Metoda sprawdza czy wśród wymiarów parametrów miary występują duplikaty (bez rozróżniania wielkości liter)
		/// </summary>
		/// <param name="duplikowanyWymiar">Nazwa pierwszego zduplikowanego wymiaru lub null</param>
		/// <returns>Prawda jeżeli wystąpiły wymiary duplikowane</returns>
		public bool CzyWystepujaDuplikaty(out string duplikowanyWymiar) {
			duplikowanyWymiar = null;
			// Full dimension names are compared after lower-casing, not prefixes. "Konto|A" and
			// "konto|a" count as duplicates, while "Konto|A" and "Konto|B" do not.
			var listaPrzedrostkowWymiarow = new System.Collections.Generic.List<string>();
			string przedrostek;
			foreach (string przedrostekWymiaru in _parametry.Keys) {
				foreach (ParametrMiary parametrMiary in _parametry[przedrostekWymiaru]) {
					przedrostek = parametrMiary.ZnormalizowanaNazwaWymiaru;
					if (listaPrzedrostkowWymiarow.Contains(przedrostek)) {
						duplikowanyWymiar = parametrMiary.Wymiar;
						return true;
					}
					listaPrzedrostkowWymiarow.Add(przedrostek);
				}
			}
			return false;
		}

		/// <summary>
		/// Returns false when no pair was registered at all. A trailing all-Missing pair on its own
		/// is not reported.
		/// </summary>
		public bool CzyWystapiloMissing() {
			return _wystapiloMissing || _wystapilyParametryPoMissingPary;
		}

		#endregion
	}
}
