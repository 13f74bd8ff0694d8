/*
 * Keeps the filters of each workbook and drives the command bars whose drop-downs let the user
 * pick one value per filter level. Filters sit in a dictionary keyed by workbook name and then by
 * lower-cased filter name, created on first lookup. Each level's drop-down carries the tag
 * "name|level", and slowniki keeps the objects listed in that drop-down under the same tag, so a
 * 1-based list index maps back to an object. Filling runs top-down: a level is loaded from the
 * selection one level up, then the next level is filled recursively. UstawWartoscFiltru copies the
 * current selections into the filter, and all UI work goes through ModulStartowy.Connector.
 */
using System;
using System.Collections.Generic;

using Lib.LogObjects;

using MireMex;
using MireMex.Managers;

namespace MireMex.Managers
{
	/// <summary>
	/// Menadżer filtrów
	/// </summary>
	public class MenadzerFiltrow : MultilangClass
	{
		/// <summary>
		/// Single shared instance, created on first use of Instancja.
		/// </summary>
		private static MenadzerFiltrow instancja;

		#region Pola
		private Dictionary<string, Dictionary<string, Model.Filtr>> filtry = new Dictionary<string, Dictionary<string, Model.Filtr>>();

		private object tm = Type.Missing;

		private Dictionary<string, object> paskiFiltrow = new Dictionary<string, object>();
		private Dictionary<string, object> listyFiltrow = new Dictionary<string, object>();
		/// <summary>
		/// Per drop-down tag, the objects in the order they were added to the control; position i
		/// here is list index i + 1.
		/// </summary>
		private Dictionary<string, List<BuforStruktury.Obiekty.Obiekt>> slowniki = new Dictionary<string, List<BuforStruktury.Obiekty.Obiekt>>();
		/// <summary>
		/// When set, drop-downs and label buttons are neither created nor filled, and
		/// OdswiezPasekFiltru does not store selections after building a bar.
		/// </summary>
		private bool blokujPaski;
		#endregion

		#region Konstruktor
		private MenadzerFiltrow()
		{
			
		}
		#endregion

		#region Tworzenie instancji singletona
		public static MenadzerFiltrow Instancja
		{
			get
			{
				// MenadzerKonfiguracji.Init runs once, right after the instance is first created.
				if (instancja == null)
				{
					instancja = new MenadzerFiltrow();
                    MenadzerKonfiguracji.Init();
				}
				return instancja;
			}
		}
		#endregion

		#region Filtry właściwości
		/// <summary>
		/// Zwraca słownik filtrów
		/// </summary>
		public Dictionary<string, Dictionary<string, Model.Filtr>> Filtry
		{
			get
			{
				return filtry;
			}
		}

		public object AktywnySkoroszyt
		{
			get
			{
                // This is read anew on every access, so overloads without a workbook act on
                // whichever workbook is active at the time of the call.
                return ModulStartowy.Connector.GetActiveWorkBook();
			}
		}

		public bool BlokujPaski
		{
			get
			{
				return blokujPaski;
			}
			set
			{
				blokujPaski = value;
			}
		}
		#endregion

		#region Pobieranie filtrów
		public Dictionary<string, Model.Filtr> PobierzFiltry()
		{
			return PobierzFiltry(AktywnySkoroszyt);
		}

		public Dictionary<string, Model.Filtr> PobierzFiltry(object wb)
		{
            string nazwa = ModulStartowy.Connector.GetWorkBookName(wb);
			// An unknown workbook gets an empty dictionary here, so this never returns null and
			// later calls for that workbook share the same dictionary.
			if (!filtry.ContainsKey(nazwa))
                filtry.Add(nazwa, new Dictionary<string, Model.Filtr>());
			return filtry[nazwa];
		}
		#endregion

		#region Tworzenie i usuwanie filtrów
		private void UtworzFiltry()
		{
			UtworzFiltry(AktywnySkoroszyt);
		}

		private void UtworzFiltry(object wb)
		{
            string nazwa = ModulStartowy.Connector.GetWorkBookName(wb);
			if (!filtry.ContainsKey(nazwa))
                filtry.Add(nazwa, new Dictionary<string, Model.Filtr>());
		}

		private void UsunFiltry()
		{
			UsunFiltry(AktywnySkoroszyt);
		}

		private void UsunFiltry(object wb)
		{
            string nazwa = ModulStartowy.Connector.GetWorkBookName(wb);
			if (filtry.ContainsKey(nazwa))
				filtry.Remove(nazwa);
		}
		#endregion

		#region Operacje na filtrach
		/// <summary>
		/// Znajduje filtr o podanej nazwie
		/// </summary>
		/// <param name="nazwaFiltru">Nazwa filtru</param>
		/// <returns>Filtr o podanej nazwie</returns>
		public Model.Filtr ZnajdzPoNazwie(string nazwaFiltru)
		{
			return ZnajdzPoNazwie(AktywnySkoroszyt, nazwaFiltru);
		}

		/// <summary>
		/// Znajduje filtr o podanej nazwie w skoroszycie
		/// </summary>
		/// <param name="wb">Skoroszyt</param>
		/// <param name="nazwaFiltru">Nazwa filtru</param>
		/// <returns>Filtr o podanej nazwie</returns>
		public Model.Filtr ZnajdzPoNazwie(object wb, string nazwaFiltru)
		{
			Dictionary<string, MireMex.Model.Filtr> fltrdic = PobierzFiltry(wb);
			if (fltrdic == null) return null;
			// Names are matched lower-cased, as DodajFiltr stores them, so "Okres" finds a filter
			// added as "OKRES". A null name is looked up as the empty name.
			nazwaFiltru = nazwaFiltru != null ? nazwaFiltru.ToLower() : "";
			Model.Filtr f = fltrdic.ContainsKey(nazwaFiltru) ? fltrdic[nazwaFiltru] : null;
			return f;
		}

		/// <summary>
		/// Znajduje wybrane wartości filtru
		/// </summary>
		/// <param name="nazwaFiltru">Nazwa filtru</param>
		/// <returns>Wybrane wartości filru</returns>
		public List<BuforStruktury.Obiekty.Obiekt> PobierzWybraneWartosciFiltru(string nazwaFiltru)
		{
            // Reads from the workbook that made the call, not from the active workbook used by
            // most other single-argument overloads.
            return PobierzWybraneWartosciFiltru((object)ModulStartowy.Connector.GetCallerWorkBook(), nazwaFiltru);
		}

		/// <summary>
		/// Znajduje wybrane wartości filtru w skoroszycie
		/// </summary>
		/// <param name="wb">Skoroszyt</param>
		/// <param name="nazwaFiltru">Nazwa Filtru</param>
		/// <returns>Wybrane wartości filtru</returns>
		public List<BuforStruktury.Obiekty.Obiekt> PobierzWybraneWartosciFiltru(object wb, string nazwaFiltru)
		{
			Model.Filtr f = ZnajdzPoNazwie(wb, nazwaFiltru);
			if (f == null) return null;
			return f.WybraneWartosci;
		}

		/// <summary>
		/// Pobiera wszystkie wartości filtru
		/// </summary>
		/// <param name="nazwaFiltru">Nazwa filtru</param>
		/// <param name="nazwaObiektu">Nazwa obiektu nadrzędnego</param>
		/// <returns>Wartości filtru</returns>
		public List<BuforStruktury.Obiekty.Obiekt> PobierzWszystkieWartosciFiltru(string nazwaFiltru, string nazwaObiektu)
		{
			return PobierzWszystkieWartosciFiltru(AktywnySkoroszyt, nazwaFiltru, nazwaObiektu);
		}

		/// <summary>
		/// Pobiera wszystkie wartości filtru z definicji w podanym skoroszycie
		/// </summary>
		/// <param name="wb">Skoroszyt</param>
		/// <param name="nazwaFiltru">Nazwa filtru</param>
		/// <param name="nazwaObiektu">Nazwa obiektu nadrzędnego</param>
		/// <returns>Wszystkie wartości filtru</returns>
		public List<BuforStruktury.Obiekty.Obiekt> PobierzWszystkieWartosciFiltru(object wb, string nazwaFiltru, string nazwaObiektu)
		{
			Model.Filtr f = ZnajdzPoNazwie(wb, nazwaFiltru);
			if (f == null) return null;
			return f.PobierzWszystkieWartosci(nazwaObiektu);
		}

		/// <summary>
		/// Ustawia wartość filtru podczas zmiany wartości wybranej w kontrolce
		/// </summary>
		/// <param name="nazwaFiltru">Nazwa filtru</param>
		public void UstawWartoscFiltru(string nazwaFiltru)
		{
            UstawWartoscFiltru(AktywnySkoroszyt, nazwaFiltru);
		}

        /// <summary>
        /// Ustawia wartość filtru podczas zmiany wartości wybranej w kontrolce
        /// </summary>
        /// <param name="nazwaFiltru">Nazwa filtru</param>
		/// <param name="wb">Wskaźnik do skoroszytu</param>
		public void UstawWartoscFiltru(object wb, string nazwaFiltru)
		{
			Model.Filtr f = ZnajdzPoNazwie(wb, nazwaFiltru);
			if (f == null) return;
			List<BuforStruktury.Obiekty.Obiekt> wybrane = new List<BuforStruktury.Obiekty.Obiekt>();
			// One entry is read per level from the drop-downs. A level without a control or a
			// selection adds null, so the new list has exactly LiczbaPoziomow entries.
			for (int i = 0; i < f.LiczbaPoziomow; i++)
			{
				BuforStruktury.Obiekty.Obiekt o = WybranaWartosc(nazwaFiltru, i);
				wybrane.Add(o);
			}
			f.WybraneWartosci = wybrane;
		}

		/// <summary>
		/// Dodaje filtr do listy
		/// </summary>
		/// <param name="f">Dodawany filtr</param>
		public bool DodajFiltr(Model.Filtr f)
		{
			return DodajFiltr(AktywnySkoroszyt, f);
		}

		/// <summary>
		/// Dodaje filtr do filtrów w określonym skoroszycie
		/// </summary>
		/// <param name="wb">Skoroszyt</param>
		/// <param name="f">Filtr</param>
		public bool DodajFiltr(object wb, Model.Filtr f)
		{
			Dictionary<string, Model.Filtr> fltrdic = PobierzFiltry(wb);
			// A second filter with the same lower-cased name is refused with false, and the first
			// one stays.
			if (!fltrdic.ContainsKey(f.Nazwa.ToLower()))
			{
				fltrdic.Add(f.Nazwa.ToLower(), f);
				return true;
			}
			else return false;
		}

		/// <summary>
		/// Usuwa filtr z listy filtrów
		/// </summary>
		/// <param name="f">Usuwany filtr</param>
		public void UsunFiltr(Model.Filtr f)
		{
			UsunFiltr(AktywnySkoroszyt, f);
		}

		public void UsunFiltr(string nazwaFiltru)
		{
			UsunFiltr(AktywnySkoroszyt, nazwaFiltru);
		}

		/// <summary>
		/// Usuwa filtr z filtrów podanego skoroszytu
		/// </summary>
		/// <param name="wb">Skoroszyt</param>
		/// <param name="f">Filtr</param>
		public void UsunFiltr(object wb, Model.Filtr f)
		{
			Dictionary<string, Model.Filtr> fltrdic = PobierzFiltry(wb);
			if (fltrdic.ContainsKey(f.Nazwa.ToLower()))
				fltrdic.Remove(f.Nazwa.ToLower());
		}

		public void UsunFiltr(object wb, string nazwaFiltru)
		{
			Dictionary<string, Model.Filtr> fltrdic = PobierzFiltry(wb);
			if (fltrdic.ContainsKey(nazwaFiltru.ToLower()))
				fltrdic.Remove(nazwaFiltru.ToLower());
		}

		/// <summary>
		/// Odświeża nazwę filtru
		/// </summary>
		/// <param name="f">Filtr</param>
		public void OdswiezFiltr(Model.Filtr f)
		{
			OdswiezFiltr(AktywnySkoroszyt, f);
		}

		/// <summary>
		/// Odświeża nazwę filtru w filtrach podanego skoroszytu
		/// </summary>
		/// <param name="wb">Skoroszyt</param>
		/// <param name="f">Filtr</param>
		public void OdswiezFiltr(object wb, Model.Filtr f)
		{
			Dictionary<string, Model.Filtr> fltrdic = PobierzFiltry(wb);
			// On a rename, the entry under the old name is dropped and any entry already under the
			// new name is replaced. With StaraNazwa "Rok" and Nazwa "Lata", the key "rok"
			// disappears and "lata" points to f.
			if (fltrdic.ContainsKey(f.StaraNazwa.ToLower()))
				fltrdic.Remove(f.StaraNazwa.ToLower());

			if (fltrdic.ContainsKey(f.Nazwa.ToLower()))
				fltrdic.Remove(f.Nazwa.ToLower());

			if (!fltrdic.ContainsKey(f.Nazwa.ToLower()))
				fltrdic.Add(f.Nazwa.ToLower(), f);
		}
		#endregion

		#region Operacje na Paskach filtrów

		/// <summary>
		/// Tworzy wszystkie paski filtrów
		/// </summary>
		public void UtworzPaskiFiltrow()
		{
			// Works on the workbook of the caller.
			object wbActiveWorkbook = ModulStartowy.Connector.GetCallerWorkBook();
			Dictionary<string, Model.Filtr> fltrs = PobierzFiltry(wbActiveWorkbook);

			try
			{
				if (fltrs == null)
				{
					return;
				}

				// An exception stops the creation of further bars but is only logged; filling
				// below still runs for every filter.
				foreach (Model.Filtr f in fltrs.Values)
				{
					UtworzPasekFiltru(f);
				}
			}
			catch (Exception ex)
			{
                Lib.Log.Add(GetType(), Kategoria.Ikona, string.Format("Wystąpił błąd tworzenia pasków filtrów"), ex);
			}
			// Each filter is filled on its own thread, so this method returns before the
			// drop-downs hold their values.
			foreach (Model.Filtr f in fltrs.Values)
			{
				WypelnijKontrolkiFiltru(f);
			}
		}

		public void UtworzPasekFiltru(object fltr)
		{
			Model.Filtr f = (Model.Filtr)fltr;

            object sb = ModulStartowy.Connector.MenadzerFiltrow_UtworzPasek(f.Nazwa, false);

			// Without a bar nothing is created. Otherwise one drop-down is added per level, then a
			// button carrying the filter name.
			if (sb == null) return;

            ModulStartowy.Connector.MenadzerFiltrow_UstawVisibleObiektu(sb, true);

			string tag;
			for (int i = 0; i < f.LiczbaPoziomow; i++)
			{
				tag = UtworzTagKontrolki(f.Nazwa, i);
			
				UtworzKontrolkeDlaPoziomuFiltru(f, i, sb);
			}
			UtworzEtykieteDlaPaska(f, sb);
		}

		/// <summary>
		/// Usuwa wszystkie paski filtrów
		/// </summary>
		public void UsunPaskiFiltrow()
		{
			try
			{
                //Nazwy predefiniowane
                object sbF = ModulStartowy.Connector.MenadzerFiltrow_PobierzPasekFiltru();
                ModulStartowy.Connector.MenadzerFiltrow_UsunPasek(sbF);
                object sbYBC = ModulStartowy.Connector.MenadzerFiltrow_PobierzPasekFiltruYBC();
                ModulStartowy.Connector.MenadzerFiltrow_UsunPasek(sbYBC);
			}
			catch (Exception ex)
			{
                Lib.Log.Add(GetType(), Kategoria.Ikona, string.Format("Wystąpił błąd usuwania pasków filtrów"), ex);
			}
		}

		public void UsunPasekFiltru(Model.Filtr f)
		{
            object sb = ModulStartowy.Connector.MenadzerFiltrow_PobierzPasekFiltru(ModulStartowy.Connector.GetCallerWorkBook(), f.Nazwa);


			// Controls are gathered first and removed after the loop, so removal does not change
			// the 1-based indexes being read. Each control is taken only once.
			List<object> usunt = new List<Object>();
            for (int i = 0; i < ModulStartowy.Connector.MenadzerFiltrow_PobierzIleControls(sb); i++)//Przejdz po kontrolkach
			{
				object o = ModulStartowy.Connector.MenadzerFiltrow_PobierzControl(sb, i + 1);
				if (o == null) continue;

				string tag = null;
				try
				{
                    tag = ModulStartowy.Connector.MenadzerFiltrow_PobierzTagObiektu(o);
				}
				catch (Exception ex)
				{
                    Lib.Log.Add(GetType(), Kategoria.Ikona, "Wystąpił błąd usuwania paska filtru " + f.Nazwa, ex);
				}

				if (!usunt.Contains(o))
				{
					usunt.Add(o);
				}
			}

			foreach (object o in usunt)
			{
                ModulStartowy.Connector.MenadzerFiltrow_UsunPrzyciskFiltrow(o);
			}

            ModulStartowy.Connector.MenadzerFiltrow_UsunPasek(sb);
		}

		/// <summary>
		/// Odświeża pasek filtrów
		/// </summary>
		/// <param name="f">Filtr, którego pasek chcemy odświeżyć</param>
		public void OdswiezPasekFiltru(Model.Filtr f)
		{
            string nazwaPaska = f.Nazwa;

			object pasek = null;

			int id = ModulStartowy.Connector.MenadzerFiltrow_IleKontrolekPaskaFiltru(nazwaPaska);

			// If the bar has no controls but the filter has levels, its bar is built, each level is
			// filled and the selections are stored.
			if (id == 0 && f.LiczbaPoziomow > 0)
			{
				UtworzPasekFiltru(f);
				pasek = ModulStartowy.Connector.MenadzerFiltrow_PobierzPasekFiltru(ModulStartowy.Connector.GetCallerWorkBook(), nazwaPaska);
				// Levels are 1-based on the bar but 0-based for WypelnijKontrolkeFiltru.
				for (int i = 1; i <= f.LiczbaPoziomow; i++)
				{
                    object o = ModulStartowy.Connector.MenadzerFiltrow_PobierzControlFiltru(pasek, i);
					if (o == null) continue;
					WypelnijKontrolkeFiltru(f, i - 1);
				}
				if (!blokujPaski) UstawWartoscFiltru(f.Nazwa);
				return;
			}

            // Otherwise each existing control is matched to this filter by its tag and reloaded
            // according to its level.
            for (int i = 0; i < ModulStartowy.Connector.MenadzerFiltrow_IleKontrolekPaskaFiltru(nazwaPaska); i++)
			{
                object o = ModulStartowy.Connector.MenadzerFiltrow_PobierzControlFiltru(nazwaPaska, (i + 1));
				// A missing control or an unreadable tag ends the refresh with a log entry, and
				// later controls are not touched.
				if (o == null)
				{
                    Lib.Log.Add(GetType(), Kategoria.Ikona, "Nie udało się załadować paska filtru, prawdopodobnie definicja została zmieniona, odśwież definicje (i upewnij się, że głównym skoroszytem jest rozliczenie)");
					return;
				}
				string tag = null;

				try
				{
                    tag = ModulStartowy.Connector.MenadzerFiltrow_PobierzTagObiektu(o);
				}
				catch (Exception ex)
				{
                    Lib.Log.Add(GetType(), Kategoria.Ikona, "Nie udało się załadować paska filtru, prawdopodobnie definicja została zmieniona, odśwież definicje (i upewnij się, że głównym skoroszytem jest rozliczenie)");
					return;
				}
				if (tag == null) continue;

				if (tag.Split('|').Length <= 1) continue;//Paski zadeklarowane na sztywno mają tag bez |

				string nazwaFiltra = tag.Split('|')[0];
				int poziom;
				// A level that fails to parse stays 0 and is handled as the top level.
				int.TryParse(tag.Split('|')[1], out poziom);

				// Tags hold the lower-cased name, so they are compared with the lower-cased filter
				// name.
				if (nazwaFiltra != f.Nazwa.ToLower()) continue;

				switch (poziom)
				{
					case 0:
						// The top level refills itself and, through recursion, every level below
						// it, then stores the selections.
						WypelnijKontrolkeFiltru(f, 0);
						UstawWartoscFiltru(f.Nazwa);
						break;
					default:
                        ModulStartowy.Connector.MenadzerFiltrow_WyczyscKontrolke(o);

						// A level needs a stored selection for each level above it. With "okres|2"
						// and only one stored value, the whole chain is rebuilt from level 0 and
						// the refresh stops.
						if (poziom != 0 && f.WybraneWartosci.Count < poziom)
						{
							WypelnijKontrolkeFiltru(f, 0);
							UstawWartoscFiltru(f.Nazwa);
                            Lib.Log.Add(GetType(), Kategoria.Ikona, "Nie udało się załadować paska filtru, prawdopodobnie definicja została zmieniona, odśwież definicje (i upewnij się, że głównym skoroszytem jest rozliczenie)");
							return;
						}

						try
						{
							// The parent comes from the drop-down one level up. If there is none,
							// reading its NazwaUnikalna throws; the exception is only logged, and
							// the level is still refilled below.
							BuforStruktury.Obiekty.Obiekt parent = WybranaWartosc(nazwaFiltra, poziom - 1);
							f.ZaladujWartosciParent(parent.NazwaUnikalna);
							List<BuforStruktury.Obiekty.Obiekt> nbudwane = f.PobierzWszystkieWartosci(parent.NazwaUnikalna);
						}
						catch(Exception ex)
						{
                            Lib.Log.Add(GetType(), Kategoria.Ikona, "Nie udało się załadować paska filtru, prawdopodobnie definicja została zmieniona, odśwież definicje (i upewnij się, że głównym skoroszytem jest rozliczenie) lub właściwość BlokujPaski jest ustawiona na true", ex);
						}
						WypelnijKontrolkeFiltru(f, poziom);
						break;
				}
			}
		}
		#endregion

		#region Tworzenie i ładowanie kontrolek paska
		private void UtworzKontrolkeDlaPoziomuFiltru(Model.Filtr f, int poziom, object bar)
		{
			// When bars are blocked, no control is made for the level and its buffer is not
			// touched.
			if (blokujPaski) return;

			string tag = UtworzTagKontrolki(f.Nazwa, poziom);

			// A bar created again replaces the control registered under the same tag.
			listyFiltrow[tag] = ModulStartowy.Connector.MenadzerFiltrow_UtworzControlDropDown(bar, tag, true, "");

			// The buffer for the tag starts empty, whether it is new or left over from an earlier
			// bar.
			if (!slowniki.ContainsKey(tag))
				slowniki.Add(tag, new List<BuforStruktury.Obiekty.Obiekt>());
			else
				slowniki[tag].Clear();
		}

		private void UtworzEtykieteDlaPaska(Model.Filtr f, object bar)
		{
			if (blokujPaski) return;

            object cntrl = ModulStartowy.Connector.MenadzerFiltrow_UtworzCommandBarButton(bar, f.Nazwa, true, false, 2);
		}

		private void WypelnijKontrolkiFiltru(Model.Filtr f)
		{
			System.Threading.Thread hThread;
			hThread = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(WypelnijKontrolkiFiltruW));
			// The apartment state must be set before Start; the thread receives the filter as its
			// argument.
			hThread.SetApartmentState(System.Threading.ApartmentState.STA);
			hThread.Start(f);
		}

		private void WypelnijKontrolkiFiltruW(object fltr)
		{
			Model.Filtr f = (Model.Filtr)fltr;
			if (blokujPaski)
			{
			}
			else
			{
				try
				{
					// Filling starts from the top so every level loads in order, then the
					// resulting selections are stored.
					WypelnijKontrolkeFiltru(f, 0);
					UstawWartoscFiltru(f.Nazwa);
				}
				catch (Exception ex)
				{
                    Lib.Log.Add(GetType(), Kategoria.Ikona, string.Format("Wystąpił błąd wypełniania kontrolki dla filtru {0}", f.Nazwa), ex);
				}
			}
		}

		private void WypelnijKontrolkeFiltru(Model.Filtr filtr, int poziom)
		{
			try
			{
				if (blokujPaski) return;

				// An out-of-range level ends the recursion. A level without a control is skipped,
				// and so is every level below it.
				if (poziom < 0 || poziom >= filtr.LiczbaPoziomow) return;

				object c = ZnajdzKontrolkePoziomu(filtr.Nazwa, poziom);
				if (c == null) return;

				string keyDict = null;

				BuforStruktury.Obiekty.Obiekt parent;

				if (poziom > 0)
				{
					// A lower level lists the children of the object selected one level up. With
					// nothing selected there, this level and those below are left as they are.
					parent = WybranaWartosc(filtr.Nazwa, poziom - 1);

					if (parent == null)
					{
						return;
					}

					//Jeżeli to nie pierwszy poziom
					if (poziom > 0)
						keyDict = parent.NazwaUnikalna;
				}

				string tagName = UtworzTagKontrolki(filtr.Nazwa, poziom);

				// keyDict stays null for level 0, which asks the filter for its top values.
				List<BuforStruktury.Obiekty.Obiekt> wartosci = filtr.PobierzWszystkieWartosci(keyDict);

				ModulStartowy.Connector.MenadzerFiltrow_WyczyscKontrolke(c);
                ModulStartowy.Connector.MenadzerFiltrow_WyczyscKontrolkeClear(c);

				// The buffer and the control get the same items in the same order, so list index k
				// picks bufferWartosci[k - 1]. A tag never registered by
				// UtworzKontrolkeDlaPoziomuFiltru throws here, and the exception is logged below.
				List<BuforStruktury.Obiekty.Obiekt> bufferWartosci = slowniki[tagName];
				bufferWartosci.Clear();
				foreach (BuforStruktury.Obiekty.Obiekt wartosc in wartosci)
				{
					bufferWartosci.Add(wartosc);
                    ModulStartowy.Connector.MenadzerFiltrow_KontrolkaAddItem(c, wartosc.NazwaWyswietlana);
				}

				if (bufferWartosci.Count > 0)
				{
					// A stored selection for this level is chosen again if it is in the list,
					// matched by IndexOf. Found at position 2, it becomes list index 3. Otherwise
					// the first item is chosen.
					if (filtr.WybraneWartosci.Count > 0 && poziom < filtr.WybraneWartosci.Count && filtr.WybraneWartosci[poziom] != null)
					{
						int id = bufferWartosci.IndexOf(filtr.WybraneWartosci[poziom]);
                        if (id >= 0) ModulStartowy.Connector.MenadzerFiltrow_UstawListIndexObiektu(c, id + 1);
                        else ModulStartowy.Connector.MenadzerFiltrow_UstawListIndexObiektu(c, 1);
					}
					else
                        ModulStartowy.Connector.MenadzerFiltrow_UstawListIndexObiektu(c, 1);
				}


				// Lower levels are emptied first, since their items came from the old parent. The
				// recursive call then refills the next level from the selection just set.
				for (int i = poziom + 1; i < filtr.LiczbaPoziomow; i++)
				{
					object c2 = ZnajdzKontrolkePoziomu(filtr.Nazwa, i);
                    ModulStartowy.Connector.MenadzerFiltrow_WyczyscKontrolkeClear(c2);
				}

				if (poziom < filtr.LiczbaPoziomow - 1) WypelnijKontrolkeFiltru(filtr, poziom + 1);
			}
			catch (Exception ex)
			{
                Lib.Log.Add(GetType(), Kategoria.Ikona, "Błąd wypełniania kontrolki filtru: " + filtr.Nazwa + ", poziom: " + poziom, ex);
			}
		}

		private void RozbijTagKontrolki(string tag, out string nazwaFiltra, out int poziom)
		{
			// Only "name|level" with an integer level is accepted: "okres|2" gives ("okres", 2),
			// while "okres", "a|b|c" or "okres|x" give null and int.MinValue.
			string[] s = tag.Split('|');
			if (s.Length != 2)
			{
				nazwaFiltra = null;
				poziom = int.MinValue;
				return;
			}
			bool udalosieIntParse = int.TryParse(s[1], out poziom);
			if (!udalosieIntParse)
			{
				nazwaFiltra = null;
				poziom = int.MinValue;
				return;
			}
			nazwaFiltra = s[0];
		}

		private string UtworzTagKontrolki(string nazwaFiltru, int poziom)
		{
			// Lower-cased to match the keys used by ZnajdzPoNazwie; "Okres" at level 1 becomes
			// "okres|1".
			return nazwaFiltru.ToLower() + "|" + poziom;
		}

		private BuforStruktury.Obiekty.Obiekt WybranaWartosc(object box)
		{
            string tag = ModulStartowy.Connector.MenadzerFiltrow_PobierzTagObiektu(box);

			// A tag without a buffer throws KeyNotFoundException to the caller.
			List<BuforStruktury.Obiekty.Obiekt> wrt = slowniki[tag];

			int idx = ModulStartowy.Connector.MenadzerFiltrow_PobierzListIndexObiektu(box);

			// List indexes are 1-based and 0 means no choice. Index 3 with five buffered values
			// returns wrt[2], while 0 or 6 returns null.
			if (idx > 0 && wrt.Count >= idx)
				return wrt[idx - 1];
			return null;
		}

		private BuforStruktury.Obiekty.Obiekt WybranaWartosc(string nazwaFiltru, int poziom)
		{
			object cmbx = ZnajdzKontrolkePoziomu(nazwaFiltru, poziom);

			if (cmbx == null) return null;

			return WybranaWartosc(cmbx);
		}

		private object ZnajdzKontrolkePoziomu(string nazwaFiltru, int poziom)
		{
			try
			{
				string tag = UtworzTagKontrolki(nazwaFiltru, poziom);

                // The bar is found by filter name, then the drop-down on it by tag. A failure is
                // logged and gives null.
                object pasekfiltru = ModulStartowy.Connector.MenadzerFiltrow_ZnajdzPasekFiltru(nazwaFiltru);

				if (pasekfiltru == null) return null;

                return ModulStartowy.Connector.MenadzerFiltrow_ZnajdzDropDown(pasekfiltru, tag);
			}
			catch (Exception ex)
			{
                Lib.Log.Add(GetType(), Kategoria.Ikona, string.Format("Nie udało się pobrać kontrolki filtru dla paska {0} i poziomu {1}", nazwaFiltru, poziom), ex);
			}
			return null;
		}
		#endregion

		#region Zdarzenia



        public void Connector_OnCommandBarComboBoxChange(object Ctrl)
		{
            // Only controls with a tag are handled, and a list index of 0, meaning nothing chosen,
            // is ignored.
            object cnr_t = ModulStartowy.Connector.MenadzerFiltrow_ZnajdzDropDownTag(Ctrl);
			if (cnr_t == null) return;
            int idx_cmbx = ModulStartowy.Connector.MenadzerFiltrow_PobierzListIndexObiektu(Ctrl);
			if (idx_cmbx == 0) return;

			string nazwaFiltra;
			int poziom;
			// A tag that doesn't split gives a null name, which ZnajdzPoNazwie looks up as the
			// empty name in the active workbook.
			RozbijTagKontrolki((string)cnr_t, out nazwaFiltra, out poziom);
			Model.Filtr f = ZnajdzPoNazwie(nazwaFiltra);
			if (f == null) return;
			// The choice is stored first, so the refill of the changed level keeps it and the
			// levels below are filled from it; their new selections are stored after the refill.
			UstawWartoscFiltru(f.Nazwa);
			WypelnijKontrolkeFiltru(f, poziom);

			BuforStruktury.Obiekty.Obiekt o;
			try
			{
				// If reading the chosen object fails, the whole chain is refilled from level 0 and
				// its selections are stored before leaving.
				o = WybranaWartosc(Ctrl);
			}
			catch (Exception ex)
			{
                Lib.Log.Add(GetType(), Kategoria.Ikona, string.Format("Wystąpił błąd wybierania obiektu kontrolki filtru {0} i poziomie {1}", f.Nazwa, poziom), ex);
				WypelnijKontrolkeFiltru(f, 0);
				UstawWartoscFiltru(f.Nazwa);
				return;
			}
			// Stores the selections that the refill left on the lower levels.
			UstawWartoscFiltru(f.Nazwa);

			// After each handled change, BlokujZapis is set on the shared DaneSkoroszytu instance.
			MireMex.Model.DaneSkoroszytu.DaneSkoroszytu.Instancja.BlokujZapis = true;
		}
		#endregion
	}
}
