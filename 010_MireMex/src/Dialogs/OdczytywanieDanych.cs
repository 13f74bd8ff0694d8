/*
 * Reads measure values from a data server into mapped spreadsheet cells and collects a result for
 * each mapping. The constructor fills _workbooks with the workbooks and mappings to process,
 * chosen by the RodzajOdczytywaniaDanych mode. OdczytajDane then walks that map and calls
 * OdczytajDaneModelu once per mapping. For each mapped cell, that method validates dimension
 * values with SprawdzPoprawnoscMapowaniaWymiarow and turns them into identifiers with
 * OdczytajIdentyfikatoryWartosciWymiarow. When the model uses business objects it also looks up a
 * business-object identifier, and then it fetches the value and writes it into the sheet. Results
 * go to WynikOdczytywaniaDanych, which OdczytywanieDanychBledy displays when any mapping failed or
 * warned.
 */
using Lib;
using LogObjects = Lib.LogObjects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ExcelConnector;
using Serwery;
using MireMex.Kontrolki;
using MireMex.Managers;
using MireMex.Model;
using MireMex.Model.DaneSkoroszytu;
using MireMex.Properties;
using Measure = MireMex.Model.Measure;
using Struktura = MireMex.Model.Struktura;

namespace MireMex.Dialogs
{
	#region Dialog

	public class OdczytywanieDanych : Form
	{

		#region Tlumaczenia

		/// <summary>
		/// Static so that the static reading methods below, which have no form instance, can fetch
		/// localized messages; instance code calls MenadzerJezykow.Instance.GetMsg(this, ...)
		/// instead.
		/// </summary>
		public static readonly IManagerJezykow Lang = MenadzerJezykow.ForDialog(typeof(OdczytywanieDanych));

		#endregion
	
		#region RodzajOdczytywaniaDanych

		/// <summary>
		/// Selects what the constructor collects: one mapping chosen by the user from the active
		/// workbook, every mapping of the active workbook, or every mapping of every open workbook.
		/// </summary>
		public enum RodzajOdczytywaniaDanych
		{
			OdczytajJedenModel,
			OdczytajAktywnySkoroszyt,
			OdczytajWszystkieOtwarteSkoroszyty,
		}

		/// <summary>
		/// Maps a workbook object to its mappings, each with the list of results produced for it.
		/// Workbook keys are added only by the constructor. Mapping entries are added by the
		/// constructor or, in single-model mode, by bOdczytaj_Click. OdczytajDane appends one
		/// result per mapping.
		/// </summary>
		private readonly Dictionary<object, Dictionary<ZmapowanyMireMex, List<WynikOdczytywaniaDanych>>> _workbooks;

		private readonly RodzajOdczytywaniaDanych _rodzajOdczytywaniaDanych;

		#endregion

		#region WynikOdczytywaniaDanych

		/// <summary>
		/// Outcome of reading one mapping. It starts as a success with no warning and empty lists.
		/// The reading methods only ever set OdczytZakonczonyPoprawnie to false and
		/// OdczytZakonczonyZOstrzezeniem to true, so a failure or warning recorded anywhere stays
		/// for the rest of the mapping.
		/// </summary>
		public class WynikOdczytywaniaDanych
		{

			#region ZmapowanyMireMex

			private ZmapowanyMireMex zmapowanyMireMex;

			public ZmapowanyMireMex ZmapowanyMireMex
			{
				get { return zmapowanyMireMex; }
				set { zmapowanyMireMex = value; }
			}

			#endregion

			#region OdczytZakonczonyPoprawnie

			private bool odczytZakonczonyPoprawnie;

			public bool OdczytZakonczonyPoprawnie
			{
				get { return odczytZakonczonyPoprawnie; }
				set { odczytZakonczonyPoprawnie = value; }
			}

			#endregion

			#region OdczytZakonczonyZOstrzezeniem

			private bool odczytZakonczonyZOstrzezeniem;

			public bool OdczytZakonczonyZOstrzezeniem
			{
				get { return odczytZakonczonyZOstrzezeniem; }
				set { odczytZakonczonyZOstrzezeniem = value; }
			}

			#endregion

			#region OpisBleduOgolnego

			/// <summary>
			/// Set when a problem stops the whole mapping rather than one cell: the model is not
			/// found, the user or group permissions are missing, a workbook-level attribute cell is
			/// invalid, or an exception occurs during the cell loop.
			/// </summary>
			private string opisBleduOgolnego;

			public string OpisBleduOgolnego
			{
				get { return opisBleduOgolnego; }
				set { opisBleduOgolnego = value; }
			}

			#endregion

			#region KomorkiPoprawne

			/// <summary>
			/// Entries for cells that passed identifier resolution and the business-object check. A
			/// cell with no value, no read right or a conflicting value is added to
			/// KomorkiNiepoprawne first and then lands here as well.
			/// </summary>
			private List<Dictionary<OdczytywanieDanych.Wlasciwosc, object>> komorkiPoprawne;

			public List<Dictionary<OdczytywanieDanych.Wlasciwosc, object>> KomorkiPoprawne
			{
				get { return komorkiPoprawne; }
				set { komorkiPoprawne = value; }
			}

			#endregion

			#region KomorkiNiepoprawne

			/// <summary>
			/// Each entry here also carries OpisZnalezionegoBledu with the localized description of
			/// the problem.
			/// </summary>
			private List<Dictionary<OdczytywanieDanych.Wlasciwosc, object>> komorkiNiepoprawne;

			public List<Dictionary<OdczytywanieDanych.Wlasciwosc, object>> KomorkiNiepoprawne
			{
				get { return komorkiNiepoprawne; }
				set { komorkiNiepoprawne = value; }
			}

			#endregion

			#region Konstruktor

			public WynikOdczytywaniaDanych(ZmapowanyMireMex zmapowanyMireMex)
			{
				this.ZmapowanyMireMex = zmapowanyMireMex;
				this.OdczytZakonczonyPoprawnie = true;
				this.OdczytZakonczonyZOstrzezeniem = false;
				this.OpisBleduOgolnego = null;
				this.KomorkiPoprawne = new List<Dictionary<OdczytywanieDanych.Wlasciwosc, object>>();
				this.KomorkiNiepoprawne = new List<Dictionary<OdczytywanieDanych.Wlasciwosc, object>>();
			}

			#endregion
		}

		#endregion

		#region Wlasciwosc

		/// <summary>
		/// Keys of the per-cell entry dictionaries. Every entry holds ZmapowanaKomorka;
		/// OpisZnalezionegoBledu is present only when a problem or warning was recorded for that
		/// cell.
		/// </summary>
		public enum Wlasciwosc
		{
			ZmapowanaKomorka,
			OpisZnalezionegoBledu
		}

		#endregion

		#region OdczytywanieDanychMozliwe

		/// <summary>
		/// Set only in the constructor; it becomes false when no mapping is found for the chosen
		/// mode.
		/// </summary>
		private readonly bool _odczytywanieDanychMozliwe;

		public bool OdczytywanieDanychMozliwe
		{
			get { return _odczytywanieDanychMozliwe; }
		}

		#endregion

		#region Konstruktor

		/// <summary>
		/// Loads each workbook's mapping data and builds _workbooks according to the mode. When no
		/// mapping is found, the constructor shows an error and makes OdczytywanieDanychMozliwe
		/// false, but still finishes constructing the form.
		/// </summary>
		public OdczytywanieDanych(RodzajOdczytywaniaDanych rodzajOdczytywaniaDanych)
		{
			InitializeComponent();
			MenadzerJezykow.Instance.ApplyForForm(this);

			this._odczytywanieDanychMozliwe = true;

			this.pnlWyborModeli.Visible = false;
			this.pnlPostepOperacji.Visible = false;

			// Both panels are placed at the same top and the window is shortened by 93 pixels.
			// bOdczytaj_Click adds the same 93 back and moves the progress panel below the
			// selection panel.
			pnlPostepOperacji.Top = pnlWyborModeli.Top;
			// skorygowanie rozmiaru okna
			this.Height = this.Height - 93;
			this._rodzajOdczytywaniaDanych = rodzajOdczytywaniaDanych;
			// One progress object is shared by every initial read of mapping data in the switch
			// below.
			PostepOperacji postepOperacji = new PostepOperacji();
			this._workbooks = new Dictionary<object, Dictionary<ZmapowanyMireMex, List<WynikOdczytywaniaDanych>>>();
			switch (rodzajOdczytywaniaDanych)
			{
				// Only the combo box is filled here. The chosen mapping is added to _workbooks
				// later by bOdczytaj_Click, so this workbook's mapping map stays empty until then.
				case RodzajOdczytywaniaDanych.OdczytajJedenModel:
					this.pnlWyborModeli.Visible = true;
					object workBookModelu = ModulStartowy.Connector.GetActiveWorkBook();
					DaneSkoroszytu daneSkoroszytuJM = MenadzerDanychSkoroszytu.Instance.Odczytaj(workBookModelu, false, postepOperacji);
					this._workbooks.Add(workBookModelu, new Dictionary<ZmapowanyMireMex, List<WynikOdczytywaniaDanych>>());
					this.cbModel.Items.Clear();
					foreach (ZmapowanyMireMex z in daneSkoroszytuJM.ListaMapowan)
					{
						this.cbModel.Items.Add(z);
					}
					if (this.cbModel.Items.Count > 0)
						this.cbModel.SelectedIndex = 0;
					else
					{
						Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "SkoroszytNieZmapowany"), null);
						this._odczytywanieDanychMozliwe = false;
					}
					break;
				// Every mapping of the active workbook gets an empty result list; a workbook with
				// zero mappings is reported as unmapped.
				case RodzajOdczytywaniaDanych.OdczytajAktywnySkoroszyt:
					this.pnlPostepOperacji.Visible = true;
					object workBookAktywny = ModulStartowy.Connector.GetActiveWorkBook();
					DaneSkoroszytu daneSkoroszytuAktywnySkoroszyt = MenadzerDanychSkoroszytu.Instance.Odczytaj(workBookAktywny, false, postepOperacji);
					this._workbooks.Add(workBookAktywny, new Dictionary<ZmapowanyMireMex, List<WynikOdczytywaniaDanych>>());
					foreach (ZmapowanyMireMex zmapowanyMireMex in daneSkoroszytuAktywnySkoroszyt.ListaMapowan)
					{
						_workbooks[workBookAktywny].Add(zmapowanyMireMex, new List<WynikOdczytywaniaDanych>());
					}
					if (this._workbooks[workBookAktywny].Keys.Count == 0)
					{
						Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "SkoroszytNieZmapowany"), null);
						this._odczytywanieDanychMozliwe = false;
					}
					break;
				// Each open workbook gets an entry even if it has no mappings, so OdczytajDane
				// counts every open workbook as a step. The error appears only when no workbook
				// has any mapping. Example: three open workbooks with 0, 2 and 1 mappings give
				// three steps and three mapping entries.
				case RodzajOdczytywaniaDanych.OdczytajWszystkieOtwarteSkoroszyty:
					this.pnlPostepOperacji.Visible = true;
					bool jakisModelZmapowany = false;
					foreach (object okno in ModulStartowy.Connector.GetOpenedWorkBooks())
					{
						object workBook = okno;
						DaneSkoroszytu daneSkoroszytu = MenadzerDanychSkoroszytu.Instance.Odczytaj(workBook, false, postepOperacji);
						this._workbooks.Add(workBook, new Dictionary<ZmapowanyMireMex, List<WynikOdczytywaniaDanych>>());
						foreach (ZmapowanyMireMex zmapowanyMireMex in daneSkoroszytu.ListaMapowan)
						{
							_workbooks[workBook].Add(zmapowanyMireMex, new List<WynikOdczytywaniaDanych>());
							jakisModelZmapowany = true;
						}
					}
					if (!jakisModelZmapowany)
					{
						Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "SkoroszytyNieZmapowane"), null);
						this._odczytywanieDanychMozliwe = false;
					}
					break;
			}
		}

		#endregion
	
		#region Zdarzenia

		/// <summary>
		/// In single-model mode, reading waits for bOdczytaj_Click; the other modes start reading
		/// as soon as the form is first shown.
		/// </summary>
		private void OdczytywanieDanych_Shown(object sender, EventArgs e)
		{
			if (this._rodzajOdczytywaniaDanych != RodzajOdczytywaniaDanych.OdczytajJedenModel)
				this.OdczytajDane();
		}

		#endregion

		#region Odczytywanie danych

		/// <summary>
		/// Runs synchronously on the UI thread and calls Application.DoEvents so labels and the
		/// progress bar repaint between steps. Overall success is the AND of every mapping's
		/// OdczytZakonczonyPoprawnie, and the warning flag is their OR. If either shows a problem,
		/// OdczytywanieDanychBledy is opened modelessly with the whole _workbooks map, and then
		/// this form closes itself.
		/// </summary>
		private void OdczytajDane()
		{
			Cursor.Current = Cursors.WaitCursor;
			
			object workBookModelu = ModulStartowy.Connector.GetActiveWorkBook();
			// The cell-marking options (colour and icon) are loaded once, from the active
			// workbook, and passed to every OdczytajDaneModelu call in the loop below.
			DaneSkoroszytu daneSkoroszytu = MenadzerDanychSkoroszytu.Instance.Odczytaj(workBookModelu, true);
			// Shared by every mapping in this run. It maps a cell's canonical address to the value
			// string first written there, so OdczytajDaneModelu can detect two mappings writing
			// different values to the same address.
			Dictionary<string, string> listaWartosciKomorek = new Dictionary<string, string>();

			bool odczytZakonczonyPoprawnie = true;
			bool odczytZakonczonyZOstrzezeniem = false;

			int krok = 1;
			foreach (object workBook in this._workbooks.Keys)
			{
				// Example: the second of three workbooks shows the Krok message formatted with 2
				// and 3.
				this.lKrok.Text = String.Format(MenadzerJezykow.Instance.GetMsg(this, "Krok"), krok, this._workbooks.Keys.Count);
				this.lNazwaSkoroszytuWartosc.Text = ModulStartowy.Connector.GetWorkBookName(workBook);
				this.lPostepOperacjiEtykieta.Text = MenadzerJezykow.Instance.GetMsg(this, "OdczytywanieDanychSkoroszytu");
				this.Invalidate();
				Application.DoEvents();
				// Workbooks without mappings only update the labels and advance the step counter.
				if (this._workbooks[workBook].Count > 0)
				{
					// The bar's range is the total cell count of all of this workbook's mappings,
					// so the bar fills once per workbook. Example: mappings with 120 and 80 cells
					// give a Maximum of 200.
					pbPostepOperacji.Value = 0;
					pbPostepOperacji.Minimum = 0;
					pbPostepOperacji.Maximum = 0;
					foreach (ZmapowanyMireMex zmapowanyMireMex in this._workbooks[workBook].Keys)
					{
						pbPostepOperacji.Maximum += zmapowanyMireMex.ListaKomorek.Count;
					}
					pbPostepOperacji.Invalidate();
					Application.DoEvents();
					foreach (ZmapowanyMireMex zmapowanyMireMex in this._workbooks[workBook].Keys)
					{
						this.lPostepOperacjiEtykieta.Text = String.Format(MenadzerJezykow.Instance.GetMsg(this, "OdczytywanieDanychModelu"), zmapowanyMireMex.NazwaSwiataZmiennych);
						this.lPostepOperacjiEtykieta.Visible = true;
						this.Invalidate();
						Application.DoEvents();

						// A fresh result for each mapping; it is appended to that mapping's list
						// once OdczytajDaneModelu returns.
						WynikOdczytywaniaDanych wynikOdczytywaniaDanych = new WynikOdczytywaniaDanych(zmapowanyMireMex);

						OdczytajDaneModelu(pbPostepOperacji, daneSkoroszytu, listaWartosciKomorek, workBook, zmapowanyMireMex, wynikOdczytywaniaDanych);

						odczytZakonczonyPoprawnie = odczytZakonczonyPoprawnie && wynikOdczytywaniaDanych.OdczytZakonczonyPoprawnie;
						odczytZakonczonyZOstrzezeniem = odczytZakonczonyZOstrzezeniem || wynikOdczytywaniaDanych.OdczytZakonczonyZOstrzezeniem;

						this._workbooks[workBook][zmapowanyMireMex].Add(wynikOdczytywaniaDanych);
					}
				}
				krok++;
			}

			if (!odczytZakonczonyPoprawnie || odczytZakonczonyZOstrzezeniem)
			{
				OdczytywanieDanychBledy f = new OdczytywanieDanychBledy(this._workbooks);
				f.Show();
			}

			Cursor.Current = Cursors.Default;

			this.Close();

		}

		/// <summary>
		/// Reads one mapping of workbook wb. It finds the model, checks user permissions and reads
		/// the workbook-level dimension attribute cells. Then, over one server connection, it
		/// resolves each mapped cell's measure and dimension identifiers, fetches the value and
		/// writes it into the sheet. Problems that stop the whole mapping go to OpisBleduOgolnego,
		/// and per-cell problems go to the result's lists. pbPostepOperacji may be null.
		/// </summary>
		public static void OdczytajDaneModelu(szProgressBar pbPostepOperacji, DaneSkoroszytu daneSkoroszytu, Dictionary<string, string> listaWartosciKomorek, object wb, ZmapowanyMireMex zsz, WynikOdczytywaniaDanych wynik)
		{
			// Together these make the overwrite question for formula cells appear at most once per
			// call; the first answer applies to every later formula cell of this mapping.
			bool bylaZapytajace = false;
			bool nadpisywanieWszystko = false;
			// Caches worksheet objects by sheet name, so each sheet is looked up once per call.
			Dictionary<string, object> sheety = new Dictionary<string, object>();

			// The model is looked up by the mapping's data server and identifier; a null result
			// ends the mapping in the final else with NieOdnalezionoModelu.
			Model.Model model = MenadzerModelu.Instance.PobierzModel(zsz.SerwerDanych, zsz.IdentyfikatorSwiataZmiennych);
			if (model != null)
			{
				#region Uprawnienia do komórek modelu

				// Stays null when the model has no permission control; the cell loop reads it only
				// inside its PosiadaKontroleUprawnien branch.
				Struktura.Uprawnienia.Menadzer.UprawnieniaGrupy uprawnienia = null;
				if (model.PosiadaKontroleUprawnien)
				{
					Struktura.Uprawnienia.Menadzer.AutentykacjaUzytkownik uzytkownik = Struktura.Uprawnienia.Menadzer.MenadzerAutentykacji.Instance.PobierzUzytkownika(model.SerwerDanych, model.NazwaSQLBazy);
					// A missing user or missing group permissions fails the whole mapping before
					// any cell is touched.
					if (uzytkownik == null)
					{
						wynik.OdczytZakonczonyPoprawnie = false;
						wynik.OpisBleduOgolnego = "";
						return;
					}
					uprawnienia = Struktura.Uprawnienia.Menadzer.MenadzerUprawnien.Instance.PobierzUprawnienia(model.SerwerDanych, model.NazwaSQLBazy, uzytkownik.Grupa.Nazwa);
					if (uprawnienia == null)
					{
						wynik.OdczytZakonczonyPoprawnie = false;
						wynik.OpisBleduOgolnego = "";
						return;
					}
				}

				#endregion

				// One flattened attribute chain per dimension. When measures are versioned, a
				// numeric wersja node is appended, so the version becomes one more coordinate for
				// the checks and lookups below.
				List<Struktura.Wymiary.AtrybutWymiaruNode> atrybutyWymiarow = new List<Struktura.Wymiary.AtrybutWymiaruNode>();
				foreach (Wymiar wymiar in model.Wymiary)
					atrybutyWymiarow.Add(wymiar.KonwertujNaPlaskieDrzewoAtrybutow());
				if (model.PosiadaWersjonowanieMiar)
					atrybutyWymiarow.Add(new Struktura.Wymiary.AtrybutWymiaruNode(model, new AtrybutWymiaru(model, null, "wersja", Struktura.TypWartosci.twLiczba, false, false)));
				// Values read from workbook-level attribute cells, keyed by attribute SQL name;
				// they are the starting point for every cell's dimension values. The first invalid
				// cell stops this loop via break. Because OdczytZakonczonyPoprawnie is then false,
				// the whole cell loop is skipped.
				Dictionary<string, object> aktualneWartosciWymiarow = new Dictionary<string, object>();
				foreach (ZmapowanyAtrybutWymiaru atrybutWymiaru in zsz.ListaAtrybutowWymiarow.Values)
				{
					// Under global versioning, an empty cell is accepted, and a value is accepted
					// when it parses as an integer after commas and dots are removed (2.1 or 2,1
					// becomes 21). Under other versioning, the value must convert to an integer as
					// it is, and an empty cell fails. Int32.MinValue from Conv.ToInt32 is treated
					// as a failed conversion.
					if (model.PosiadaWersjonowanieMiar && atrybutWymiaru.NazwaSQLAtrybutuWymiaru == "wersja")
					{
						object wersja = ModulStartowy.Connector.GetValue(wb, atrybutWymiaru.AdresKomorki.Worksheet, atrybutWymiaru.HashKomorki);
						bool aktualnaWersjaModeluPasuje = false;
						// przy wersjonowaniu globalnym wartość komórki musi być pusta, lub/oraz poprawnie wypełniona
						if (wersja == null && model.RodzajWersjonowaniaMiar == RodzajWersjonowaniaMiar.WersjonowanieGlobalne)
						{
							aktualnaWersjaModeluPasuje = true;
						}
						else if (wersja != null)
						{
							if (model.RodzajWersjonowaniaMiar == RodzajWersjonowaniaMiar.WersjonowanieGlobalne)
								aktualnaWersjaModeluPasuje = Conv.ToInt32(Conv.ToString(wersja).Replace(",", "").Replace(".", "")) != Int32.MinValue;
							else
								aktualnaWersjaModeluPasuje = Conv.ToInt32(wersja) != Int32.MinValue;
						}
						if (aktualnaWersjaModeluPasuje)
						{
							aktualneWartosciWymiarow.Add("wersja", wersja);
						}
						else
						{
							wynik.OdczytZakonczonyPoprawnie = false;
							wynik.OpisBleduOgolnego = Lang.GetMsg("BledneMapowanieAtrybutTyp", atrybutWymiaru.AdresKomorki.AsLocalCanonicalAddress, ModulStartowy.Connector.GetWorkBookName(wb), "wersja", model.Nazwa, "liczba");
							break;
						}
					}
					else
					{
						// Any other attribute must exist in the model under the mapped SQL name
						// and must pass the attribute's own TestujWartosc check, with the
						// configured StosujKonwersjeTypow flag passed through.
						AtrybutWymiaru atrybut = model.ZnajdzAtrybutWymiaruPoNazwieSQL(atrybutWymiaru.NazwaSQLAtrybutuWymiaru);
						object wartosc = ModulStartowy.Connector.GetValue(wb, atrybutWymiaru.AdresKomorki.Worksheet, atrybutWymiaru.HashKomorki);
						if (atrybut == null)
						{
							wynik.OdczytZakonczonyPoprawnie = false;
							wynik.OpisBleduOgolnego = Lang.GetMsg("BledneMapowanieAtrybut", atrybutWymiaru.AdresKomorki.AsLocalCanonicalAddress, ModulStartowy.Connector.GetWorkBookName(wb), atrybutWymiaru.NazwaSQLAtrybutuWymiaru, model.Nazwa);
							break;
						}
						if (!atrybut.TestujWartosc(wartosc, MenadzerKonfiguracji.Instance.Consts.StosujKonwersjeTypow))
						{
							wynik.OdczytZakonczonyPoprawnie = false;
							wynik.OpisBleduOgolnego = Lang.GetMsg("BledneMapowanieAtrybutTyp", atrybutWymiaru.AdresKomorki.AsLocalCanonicalAddress, ModulStartowy.Connector.GetWorkBookName(wb), atrybut.NazwaSQL, model.Nazwa, atrybut.TypWartosci.ToString());
							break;
						}
						aktualneWartosciWymiarow.Add(atrybut.NazwaSQL, wartosc);
					}
				}

				if (wynik.OdczytZakonczonyPoprawnie)
				{
					try
					{
						// One connection serves every cell of this mapping.
						// SprawdzPoprawnoscMapowaniaWymiarow may switch to the model database and
						// back again, and the finally block disconnects.
						model.SerwerDanych.Polacz("MireMex");

						// Business-object identifiers cached by the last-level business value, so
						// each distinct value is queried once per mapping. A failed lookup is
						// cached as Int32.MinValue, so later cells with the same value go straight
						// to the NieOdczytanoIdentyfikatoraObiektu branch without a new query.
						Dictionary<string, int> cachIdentyfikatorBiznesowy = new Dictionary<string, int>();
						foreach (ZmapowanaKomorka zk in zsz.ListaKomorek.Values)
						{
							// Screen updating is turned off for each cell and back on at the end
							// of each pass; the finally block turns it on again if an exception
							// ends the loop.
							ModulStartowy.Connector.ScreenUpdating(false);

							Dictionary<Wlasciwosc, object> sH = new Dictionary<Wlasciwosc, object> {{Wlasciwosc.ZmapowanaKomorka, zk}};

							ZmapowanaKomorkaSzczegol zmapowanaKomorkaSzczegolMiara = null;
							Measure miara = null;
							Dictionary<string, object> wartosciWymiarow = new Dictionary<string, object>();
							Dictionary<int, string> wartosciModeluBiznesowego = new Dictionary<int, string>();
							// Each cell starts from a copy of the workbook-level values, so
							// cell-specific dimensions and the version substitution in
							// SprawdzPoprawnoscMapowaniaWymiarow do not carry over to the next
							// cell. A cell detail that repeats a workbook-level attribute makes
							// Add throw, and the catch below turns that into a general error that
							// ends the loop.
							foreach (string wartosc in aktualneWartosciWymiarow.Keys) wartosciWymiarow.Add(wartosc, aktualneWartosciWymiarow[wartosc]);
							foreach (ZmapowanaKomorkaSzczegol zkS in zk.SzczegolyMapowania)
							{
								switch (zkS.TypSzczegolu)
								{
									// When several measure details are present, the last one wins.
									// The measure is matched by SQL name and stays null if the
									// model has none with that name, which leads to the BrakMiary
									// entry.
									case TypSzczegoluMapowaniaKomorki.Miara:
										zmapowanaKomorkaSzczegolMiara = zkS;
										foreach (Measure miara2 in model.Miary)
											if (miara2.NazwaSQL == zkS.NazwaSQL)
												miara = miara2;
										break;
									case TypSzczegoluMapowaniaKomorki.Wymiar:
										wartosciWymiarow.Add(zkS.NazwaSQL, zkS.Wartosc);
										break;
									// Business-model details are keyed by level number. Only the
									// entry under key Count - 1 is used below, so with levels 0, 1
									// and 2 it is level 2, and that key must exist whenever the
									// model uses a business model.
									case TypSzczegoluMapowaniaKomorki.ModelBiznesowy:
										wartosciModeluBiznesowego.Add(zkS.Poziom, zkS.Wartosc);
										break;
								}
							}
							if (zmapowanaKomorkaSzczegolMiara != null && miara != null)
							{
								// Identifiers are read only after validation succeeds, because
								// OdczytajIdentyfikatoryWartosciWymiarow indexes wartosciWymiarow
								// directly and relies on validation having found every attribute's
								// value. Both methods add their own error entry when they return
								// false.
								bool odczytIdentyfikatorowWymiarow = SprawdzPoprawnoscMapowaniaWymiarow(wynik, zk, wb, model, atrybutyWymiarow, wartosciWymiarow);
								odczytIdentyfikatorowWymiarow = odczytIdentyfikatorowWymiarow && OdczytajIdentyfikatoryWartosciWymiarow(wynik, zk, model, atrybutyWymiarow, wartosciWymiarow);
								if (odczytIdentyfikatorowWymiarow)
								{
									int identyfikatorModeluBiznesowego = Int32.MinValue;
									if (!model.ModelBiznesowyNiewykorzystywany)
									{
										if (cachIdentyfikatorBiznesowy.ContainsKey(wartosciModeluBiznesowego[wartosciModeluBiznesowego.Count - 1]))
											identyfikatorModeluBiznesowego = cachIdentyfikatorBiznesowy[wartosciModeluBiznesowego[wartosciModeluBiznesowego.Count - 1]];
										else
										{
											identyfikatorModeluBiznesowego = OdczytajIdentyfikatorObiektuModeluBiznesowego(wynik, zk, model, wartosciModeluBiznesowego[wartosciModeluBiznesowego.Count - 1]);
											cachIdentyfikatorBiznesowy.Add(wartosciModeluBiznesowego[wartosciModeluBiznesowego.Count - 1], identyfikatorModeluBiznesowego);
										}
									}
									// Reached when the model does not use business objects, or
									// when the identifier was found.
									if (model.ModelBiznesowyNiewykorzystywany || identyfikatorModeluBiznesowego != Int32.MinValue)
									{
										string log = null;
										bool d = true;
										// Reading needs the measure's read right and the right for
										// every non-version leaf identifier. log keeps the message
										// for the last denied attribute, or the measure message
										// when the measure itself is denied; it stays null without
										// permission control.
										if (model.PosiadaKontroleUprawnien)
										{
											d = d && uprawnienia.UprawnieniaMiar[miara.NazwaSQL].Odczyt;
											if (d)
											{
												foreach (Struktura.Wymiary.AtrybutWymiaruNode atrybut in atrybutyWymiarow)
													if (atrybut.AtrybutWymiaru.NazwaSQL != "wersja")
													{
														bool d2 = uprawnienia.UprawnieniaAtrybutowWymiaru[atrybut.Leaf.AtrybutWymiaru.NazwaSQL][atrybut.Leaf.Identyfikator];
														if (!d2)
															log = Lang.GetMsg("BrakUprawnienOdczyt_AtrybutWymiaru", atrybut.Leaf.Wartosc, atrybut.Leaf.Identyfikator, atrybut.Leaf.AtrybutWymiaru.Nazwa);
														d = d && d2;
													}
											}
											else
											{
												log = Lang.GetMsg("BrakUprawnienOdczyt_Miara", miara.Nazwa);
											}
										}
										object lm = null;
										if (d)
										{
											// The row is fetched using the leaf attribute of each
											// chain with its resolved identifier, plus the
											// business-object identifier and the measure.
											Dictionary<AtrybutWymiaru, int> atrybuty = new Dictionary<AtrybutWymiaru, int>();
											foreach (Struktura.Wymiary.AtrybutWymiaruNode atrybut in atrybutyWymiarow)
												atrybuty.Add(atrybut.Leaf.AtrybutWymiaru, atrybut.Leaf.Identyfikator);
											lm = MenadzerModelu.Instance.OdczytywanieDanych_OdczytajWiersz(model, atrybuty, identyfikatorModeluBiznesowego, miara);
										}
										// Missing rights or a missing value is a warning, not a
										// failure. The cell gets the marker selected by
										// Zaawansowane_informacjaOBledzie. The entry records
										// BrakWartosci when rights were granted and the denial
										// message otherwise.
										if (!d || lm == null)
										{
											switch (MenadzerKonfiguracji.Instance.Consts.Zaawansowane_informacjaOBledzie)
											{
												case ConstsClass.RodzajInformacjiOBledzie.Arg:
													ModulStartowy.Connector.SetValue(wb, zk.AdresKomorki.Worksheet, zk.HashKomorki, "#ARG!");
													break;
												case ConstsClass.RodzajInformacjiOBledzie.OpisBledu:
													ModulStartowy.Connector.SetValue(wb, zk.AdresKomorki.Worksheet, zk.HashKomorki, Lang.GetMsg(d ? "BrakDanych" : ""));
													break;
												case ConstsClass.RodzajInformacjiOBledzie.Zero:
													ModulStartowy.Connector.SetValue(wb, zk.AdresKomorki.Worksheet, zk.HashKomorki, "0");
													break;
											}
											sH.Add(Wlasciwosc.OpisZnalezionegoBledu, d ? Lang.GetMsg("BrakWartosci") : log);
											wynik.OdczytZakonczonyZOstrzezeniem = true;
											wynik.KomorkiNiepoprawne.Add(sH);
										}
										else
										{
											// Another mapping already wrote this address in this
											// run. A different value string counts as a failure,
											// and the cell gets the configured error marker; an
											// equal value is written again. Example: the first
											// mapping wrote 5 and this one reads 7, so "7" differs
											// from "5" and the cell is flagged with
											// MapowanieNaKilkaModeli.
											if (listaWartosciKomorek.ContainsKey(zk.AdresKomorki.AsCanonicalAddress))
											{
												if (listaWartosciKomorek[zk.AdresKomorki.AsCanonicalAddress] != lm.ToString())
												{
													sH.Add(Wlasciwosc.OpisZnalezionegoBledu, Lang.GetMsg("MapowanieNaKilkaModeli"));
													wynik.OdczytZakonczonyPoprawnie = false;
													wynik.KomorkiNiepoprawne.Add(sH);

													switch (MenadzerKonfiguracji.Instance.Consts.Zaawansowane_informacjaOBledzie)
													{
														case ConstsClass.RodzajInformacjiOBledzie.Arg:
															ModulStartowy.Connector.SetValue(wb, zk.AdresKomorki.Worksheet, zk.HashKomorki, "#ARG!");
															break;
														case ConstsClass.RodzajInformacjiOBledzie.OpisBledu:
															ModulStartowy.Connector.SetValue(wb, zk.AdresKomorki.Worksheet, zk.HashKomorki, Lang.GetMsg("MapowanieNaKilkaModeliOpisBledu"));
															break;
														case ConstsClass.RodzajInformacjiOBledzie.Zero:
															ModulStartowy.Connector.SetValue(wb, zk.AdresKomorki.Worksheet, zk.HashKomorki, "0");
															break;
													}
												}
												else
												{
													// A cell holding a formula is overwritten only if
													// the user agrees. After a No, every later formula
													// cell is skipped with continue, so it is neither
													// written nor added to either list.
													string f = ModulStartowy.Connector.GetFormula(wb, zk.AdresKomorki);
													if (f != null && f.Trim().StartsWith("="))
													{
														if (!bylaZapytajace)
														{
															if (Komunikaty.ShowQuestionYesNo(Lang.GetMsg("NadpisanieDanych")) == DialogResult.Yes)
																nadpisywanieWszystko = true;
															bylaZapytajace = true;
														}
														if (!nadpisywanieWszystko) continue;
													}
													if (!sheety.ContainsKey(zk.AdresKomorki.Worksheet))
														sheety.Add(zk.AdresKomorki.Worksheet, ModulStartowy.Connector.GetWorkSheetByName(wb, zk.AdresKomorki.Worksheet));

													// The old value is compared with the new one to
													// decide the marking. Equal values (both null, both
													// Type.Missing, or almost equal as doubles) get
													// colour -1 and the brak_znacznika icon. Changed
													// values get the workbook's configured colour and
													// icon. Example: an old 10.0 and a new 10 count as
													// equal.
													object wartoscKomorkiPrzedPodmiana = ModulStartowy.Connector.GetValue(wb, zk.AdresKomorki.Worksheet, zk.HashKomorki);
													ModulStartowy.Connector.SetValue(wb, sheety[zk.AdresKomorki.Worksheet], zk.HashKomorki, lm);
													bool wartosciTakieSame = ((wartoscKomorkiPrzedPodmiana == null && lm == null) || (wartoscKomorkiPrzedPodmiana == Type.Missing && lm == Type.Missing)) || Conv.AlmostEqual(Conv.ToDouble(lm), Conv.ToDouble(wartoscKomorkiPrzedPodmiana));
													if (daneSkoroszytu.OznaczKomorkiKolorem)
														ModulStartowy.Connector.SetBackgroundColor(wb, zk.AdresKomorki, wartosciTakieSame ? -1 : daneSkoroszytu.OznaczKomorkiKoloremIndex, true);
													if (daneSkoroszytu.OznaczKomorkiIkona)
														ModulStartowy.Connector.SetFormatIcon(wb, zk.AdresKomorki, (int)(wartosciTakieSame ? DaneSkoroszytu.IkonaWyroznieniaKomorki.brak_znacznika : daneSkoroszytu.OznaczKomorkiIkonaIndex));
												}
											}
											else
											{
												string f = ModulStartowy.Connector.GetFormula(wb, zk.AdresKomorki);
												if (f != null && f.Trim().StartsWith("="))
												{
													if (!bylaZapytajace)
													{
														if (Komunikaty.ShowQuestionYesNo(Lang.GetMsg("NadpisanieDanych")) == DialogResult.Yes)
															nadpisywanieWszystko = true;
														bylaZapytajace = true;
													}
													if (!nadpisywanieWszystko) continue;
												}
												if (!sheety.ContainsKey(zk.AdresKomorki.Worksheet))
													sheety.Add(zk.AdresKomorki.Worksheet, ModulStartowy.Connector.GetWorkSheetByName(wb, zk.AdresKomorki.Worksheet));

												// The first writer of an address records its value
												// string, which later mappings compare against.
												listaWartosciKomorek.Add(zk.AdresKomorki.AsCanonicalAddress, lm.ToString());
												object wartoscKomorkiPrzedPodmiana = ModulStartowy.Connector.GetValue(wb, zk.AdresKomorki.Worksheet, zk.HashKomorki);
												ModulStartowy.Connector.SetValue(wb, sheety[zk.AdresKomorki.Worksheet], zk.HashKomorki, lm);
												bool wartosciTakieSame = ((wartoscKomorkiPrzedPodmiana == null && lm == null) || (wartoscKomorkiPrzedPodmiana == Type.Missing && lm == Type.Missing)) || Conv.AlmostEqual(Conv.ToDouble(lm), Conv.ToDouble(wartoscKomorkiPrzedPodmiana));
												if (daneSkoroszytu.OznaczKomorkiKolorem)
													ModulStartowy.Connector.SetBackgroundColor(wb, zk.AdresKomorki, wartosciTakieSame ? -1 : daneSkoroszytu.OznaczKomorkiKoloremIndex, true);
												if (daneSkoroszytu.OznaczKomorkiIkona)
													ModulStartowy.Connector.SetFormatIcon(wb, zk.AdresKomorki, (int)(wartosciTakieSame ? DaneSkoroszytu.IkonaWyroznieniaKomorki.brak_znacznika : daneSkoroszytu.OznaczKomorkiIkonaIndex));
											}
										}
										wynik.KomorkiPoprawne.Add(sH);
									}
									else
									{
										// The business object could not be identified; this counts
										// as a failure, not a warning.
										sH.Add(Wlasciwosc.OpisZnalezionegoBledu, Lang.GetMsg("NieOdczytanoIdentyfikatoraObiektu"));
										wynik.OdczytZakonczonyPoprawnie = false;
										wynik.KomorkiNiepoprawne.Add(sH);
									}
								}
							}
							else
							{
								sH.Add(Wlasciwosc.OpisZnalezionegoBledu, Lang.GetMsg("BrakMiary", (zmapowanaKomorkaSzczegolMiara != null) ? zmapowanaKomorkaSzczegolMiara.NazwaSQL : ""));
								wynik.OdczytZakonczonyPoprawnie = false;
								wynik.KomorkiNiepoprawne.Add(sH);
							}

							// The bar advances once for each cell that reaches this point.
							// Example: with a Maximum of 250 it repaints at 100 and 200 only.
							if (pbPostepOperacji != null)
							{
								pbPostepOperacji.Value++;
								if (pbPostepOperacji.Value % 100 == 0)
								{
									// aby się nie było miganie, to odświeżam, tylko co 100 iteracji
									pbPostepOperacji.Invalidate();
									Application.DoEvents();
								}
							}
							ModulStartowy.Connector.ScreenUpdating(true);
						}
					}
					catch (Exception ex)
					{
						// Any exception ends the remaining cells of this mapping. It is logged,
						// and its message becomes the general error; cells already written keep
						// their new values.
						Log.Add(typeof(OdczytywanieDanych), LogObjects.Kategoria.BladProgramu, Lang.GetMsg("BladPodczasOdczytywaniaDanych"), ex);
						wynik.OpisBleduOgolnego = Lang.GetMsg("BladPodczasOdczytywaniaDanychTresc", ex.Message);
						wynik.OdczytZakonczonyPoprawnie = false;
					}
					finally
					{
						// Runs after success or after an exception, restoring screen updating and
						// closing the connection opened at the start of the try.
						ModulStartowy.Connector.ScreenUpdating(true);
						model.SerwerDanych.Rozlacz();
					}
				}
			}
			else
			{
				wynik.OdczytZakonczonyPoprawnie = false;
				wynik.OpisBleduOgolnego = Lang.GetMsg("NieOdnalezionoModelu", zsz.NazwaSwiataZmiennych);
			}
		}

		/// <summary>
		/// Validates the dimension values for one cell and fills in the global version number. It
		/// first collects every value found along all attribute chains into mapowanieWymiarCzasu,
		/// which feeds the current-version query. It then walks each chain from its top attribute
		/// down through AtrybutPodrzedny, checking each value's type and, for restricted
		/// attributes, the allowed list. The first problem adds one KomorkiNiepoprawne entry and
		/// returns false.
		/// </summary>
		public static bool SprawdzPoprawnoscMapowaniaWymiarow(WynikOdczytywaniaDanych wynik, ZmapowanaKomorka zk, object wb, Model.Model model, List<Struktura.Wymiary.AtrybutWymiaruNode> drzewoAtrybutowWymiarow, Dictionary<string, object> wartosciWymiarow)
		{
			Dictionary<string, string> mapowanieWymiarCzasu = new Dictionary<string, string>();

			foreach (Struktura.Wymiary.AtrybutWymiaruNode liscDrzewaWymiaru in drzewoAtrybutowWymiarow)
			{
				Struktura.Wymiary.AtrybutWymiaruNode liscDrzewaWymiaru1 = liscDrzewaWymiaru;
				liscDrzewaWymiaru1.Wyczysc();
				for (Struktura.Wymiary.AtrybutWymiaruNode atrybutWymiaruNodeWyszukany = liscDrzewaWymiaru1; atrybutWymiaruNodeWyszukany != null; atrybutWymiaruNodeWyszukany = atrybutWymiaruNodeWyszukany.AtrybutPodrzedny)
				{
					if (wartosciWymiarow.ContainsKey(atrybutWymiaruNodeWyszukany.AtrybutWymiaru.NazwaSQL))
						mapowanieWymiarCzasu.Add(atrybutWymiaruNodeWyszukany.AtrybutWymiaru.NazwaSQL, Conv.ToString(wartosciWymiarow[atrybutWymiaruNodeWyszukany.AtrybutWymiaru.NazwaSQL]));
				}
			}
			for (int atrybutWymiarov = 0; atrybutWymiarov < drzewoAtrybutowWymiarow.Count; atrybutWymiarov++)
			{
				// Parent values passed to restricted-list lookups; the list is reset for each
				// chain. Example: in chain A → B → C where B is restricted and C is not, A's value
				// is added before B is checked, and the list is cleared before C.
				List<WartoscAtrybutuWymiaru> kluczeDlaOgranicznikow = new List<WartoscAtrybutuWymiaru>();
				Struktura.Wymiary.AtrybutWymiaruNode atrybutWymiaruNode = drzewoAtrybutowWymiarow[atrybutWymiarov];
				#region Wersja modelu
				// Under global versioning, the version value is taken from the database and the
				// type checks are skipped. Under other versioning, the wersja node falls through
				// to the checks below as an integer attribute.
				if (atrybutWymiaruNode.AtrybutWymiaru.NazwaSQL == "wersja" && model.RodzajWersjonowaniaMiar == RodzajWersjonowaniaMiar.WersjonowanieGlobalne)
				{
					string sqlAktualnaWersja = model.UtworzZapytanieZwracajaceAktualnyNumerWersji(mapowanieWymiarCzasu);
					if (model.SerwerDanych.Polacz(model.NazwaSQLBazy))
					{
						#region Podstawienie wartości początkowej dla wersji modelu
						object tWersje = model.SerwerDanych.ExecuteScalar(sqlAktualnaWersja);
						// A version that is null, or does not parse after stripping separators, is
						// replaced by this server value. With decimal numbering any other version
						// is turned into tenths, the integer form of the server value, so "2"
						// becomes 20.
						int idWersji = Conv.ToInt32(tWersje, false, 1);
						if (wartosciWymiarow.ContainsKey(atrybutWymiaruNode.AtrybutWymiaru.NazwaSQL))
						{
							if (wartosciWymiarow[atrybutWymiaruNode.AtrybutWymiaru.NazwaSQL] == null || Conv.ToInt32(Conv.ToString(wartosciWymiarow[atrybutWymiaruNode.AtrybutWymiaru.NazwaSQL]).Replace(",", "").Replace(".", "")) == Int32.MinValue)
								wartosciWymiarow[atrybutWymiaruNode.AtrybutWymiaru.NazwaSQL] = idWersji;
							else if (model.RodzajNumerowaniaWersjonowaniaMiar == RodzajNumerowaniaWersjonowaniaMiar.LiczbyZCzesciaDziesietna)
								wartosciWymiarow[atrybutWymiaruNode.AtrybutWymiaru.NazwaSQL] = Model.Model.OdczytajNumerWersji(wartosciWymiarow[atrybutWymiaruNode.AtrybutWymiaru.NazwaSQL], model.RodzajWersjonowaniaMiar, model.RodzajNumerowaniaWersjonowaniaMiar);
						}
						else
							wartosciWymiarow.Add(atrybutWymiaruNode.AtrybutWymiaru.NazwaSQL, idWersji);
						#endregion
						// This switches back to the "MireMex" connection so the caller's
						// remaining cell reads use the connection they opened. If Polacz fails,
						// the version value is left as it was.
						model.SerwerDanych.Rozlacz();
						model.SerwerDanych.Polacz("MireMex");
					}
					continue;
				}
				#endregion
				while (atrybutWymiaruNode != null)
				{
					#region Podstawienie wartości początkowej dla atrybutu wymiaru
					object wartoscDlaAtrybut;
					if (wartosciWymiarow.ContainsKey(atrybutWymiaruNode.AtrybutWymiaru.NazwaSQL))
					{
						wartoscDlaAtrybut = wartosciWymiarow[atrybutWymiaruNode.AtrybutWymiaru.NazwaSQL];
						switch (atrybutWymiaruNode.AtrybutWymiaru.TypWartosci)
						{
							// Each numeric type treats the MinValue returned by Conv as a failed
							// conversion. Text fails only when Conv.ToString gives null. The
							// description shows the value, or the localized word for empty.
							case Struktura.TypWartosci.twLiczbaZmiennoprzecinkowa:
								double wartoscDlaAtrybutuLZ = Conv.ToDouble(wartoscDlaAtrybut);
								if (wartoscDlaAtrybutuLZ == Double.MinValue)
								{
									Dictionary<Wlasciwosc, object> sH = new Dictionary<Wlasciwosc, object> { { Wlasciwosc.ZmapowanaKomorka, zk }, { Wlasciwosc.OpisZnalezionegoBledu, Lang.GetMsg("NiezgodnyTypWymiaru", atrybutWymiaruNode.AtrybutWymiaru.NazwaSQL, wartoscDlaAtrybut != null ? wartoscDlaAtrybut.ToString() : Lang.GetMsg("Pusta")) } };
									wynik.OdczytZakonczonyPoprawnie = false;
									wynik.KomorkiNiepoprawne.Add(sH);
									return false;
								}
								break;
							case Struktura.TypWartosci.twLiczba:
								int wartoscDlaAtrybutuLC = Conv.ToInt32(wartoscDlaAtrybut);
								if (wartoscDlaAtrybutuLC == Int32.MinValue)
								{
									Dictionary<Wlasciwosc, object> sH = new Dictionary<Wlasciwosc, object> { { Wlasciwosc.ZmapowanaKomorka, zk }, { Wlasciwosc.OpisZnalezionegoBledu, Lang.GetMsg("NiezgodnyTypWymiaru", atrybutWymiaruNode.AtrybutWymiaru.NazwaSQL, wartoscDlaAtrybut != null ? wartoscDlaAtrybut.ToString() : Lang.GetMsg("Pusta")) } };
									wynik.OdczytZakonczonyPoprawnie = false;
									wynik.KomorkiNiepoprawne.Add(sH);
									return false;
								}
								break;
							case Struktura.TypWartosci.twMoneta:
								double wartoscDlaAtrybutuM = Conv.ToDouble(wartoscDlaAtrybut);
								if (wartoscDlaAtrybutuM == Double.MinValue)
								{
									Dictionary<Wlasciwosc, object> sH = new Dictionary<Wlasciwosc, object> { { Wlasciwosc.ZmapowanaKomorka, zk }, { Wlasciwosc.OpisZnalezionegoBledu, Lang.GetMsg("NiezgodnyTypWymiaru", atrybutWymiaruNode.AtrybutWymiaru.NazwaSQL, wartoscDlaAtrybut != null ? wartoscDlaAtrybut.ToString() : Lang.GetMsg("Pusta")) } };
									wynik.OdczytZakonczonyPoprawnie = false;
									wynik.KomorkiNiepoprawne.Add(sH);
									return false;
								}
								break;
							case Struktura.TypWartosci.twTekst:
								string wartoscDlaAtrybutuT = Conv.ToString(wartoscDlaAtrybut);
								if (wartoscDlaAtrybutuT == null)
								{
									Dictionary<Wlasciwosc, object> sH = new Dictionary<Wlasciwosc, object> { { Wlasciwosc.ZmapowanaKomorka, zk }, { Wlasciwosc.OpisZnalezionegoBledu, Lang.GetMsg("NiezgodnyTypWymiaru", atrybutWymiaruNode.AtrybutWymiaru.NazwaSQL, wartoscDlaAtrybut != null ? wartoscDlaAtrybut.ToString() : Lang.GetMsg("Pusta")) } };
									wynik.OdczytZakonczonyPoprawnie = false;
									wynik.KomorkiNiepoprawne.Add(sH);
									return false;
								}
								break;
						}
					}
					else
					{
						Dictionary<Wlasciwosc, object> sH = new Dictionary<Wlasciwosc, object> { { Wlasciwosc.ZmapowanaKomorka, zk }, { Wlasciwosc.OpisZnalezionegoBledu, Lang.GetMsg("BrakMapowaniaDlaWymiaru", atrybutWymiaruNode.AtrybutWymiaru.NazwaSQL) } };
						wynik.OdczytZakonczonyPoprawnie = false;
						wynik.KomorkiNiepoprawne.Add(sH);
						return false;
					}
					#endregion
					#region Sprawdzenie czy wartość atrybutu jest na liście ograniczeń
					// An empty allowed list accepts any value. Otherwise the value's string form
					// must equal an entry for this attribute in the list fetched with the parent
					// keys collected so far.
					if (atrybutWymiaruNode.AtrybutWymiaru.OgraniczWartosciDoZdefiniowanejListy)
					{
						// Pobierz dostępne wartości atrybutu
						List<WartoscAtrybutuWymiaru> listaOgraniczeniaAtrybutu = model.PobierzListeWartosciAtrybutuWymiaru(atrybutWymiaruNode.AtrybutWymiaru, kluczeDlaOgranicznikow);
						bool wartoscWymiaruPoprawna = listaOgraniczeniaAtrybutu.Count == 0;
						foreach (WartoscAtrybutuWymiaru wartoscAtrybutuWymiaru in listaOgraniczeniaAtrybutu)
							if (wartoscAtrybutuWymiaru.NazwaSQLAtrybutWymiaru == atrybutWymiaruNode.AtrybutWymiaru.NazwaSQL && wartoscAtrybutuWymiaru.Wartosc == Conv.ToString(wartoscDlaAtrybut))
							{
								wartoscWymiaruPoprawna = true;
								break;
							}
						if (!wartoscWymiaruPoprawna)
						{
							Dictionary<Wlasciwosc, object> sH = new Dictionary<Wlasciwosc, object> { { Wlasciwosc.ZmapowanaKomorka, zk }, { Wlasciwosc.OpisZnalezionegoBledu, Lang.GetMsg("WymiarOgraniczony", atrybutWymiaruNode.AtrybutWymiaru.NazwaSQL, Conv.ToString(wartoscDlaAtrybut)) } };
							wynik.OdczytZakonczonyPoprawnie = false;
							wynik.KomorkiNiepoprawne.Add(sH);
							return false;
						}
					}
					#endregion
					// przygotuj listę wymiarów ograniczających dla następnego wymiaru
					// jeżeli nie można oczekiwać ograniczeń, to wyczyść listę odgraniczników
					if (atrybutWymiaruNode.AtrybutPodrzedny != null && atrybutWymiaruNode.AtrybutPodrzedny.AtrybutWymiaru.OgraniczWartosciDoZdefiniowanejListy)
						kluczeDlaOgranicznikow.Add(new WartoscAtrybutuWymiaru(model, atrybutWymiaruNode.AtrybutWymiaru.NazwaSQL, atrybutWymiaruNode.AtrybutWymiaru.TypWartosci, Int32.MinValue, Conv.ToString(wartoscDlaAtrybut), Int32.MinValue, atrybutWymiaruNode.AtrybutWymiaru.Wymiar.WymiarCzasu));
					else
						kluczeDlaOgranicznikow.Clear();
					atrybutWymiaruNode = atrybutWymiaruNode.AtrybutPodrzedny;
				}
			}
			return true;
		}

		/// <summary>
		/// Turns validated values into identifiers on the attribute nodes. The global version node
		/// gets the version number as an integer, and other chain nodes fetch identifiers for their
		/// values. Every chain root must then report Complete. It must run after
		/// SprawdzPoprawnoscMapowaniaWymiarow, which guarantees that each value read here is
		/// present.
		/// </summary>
		public static bool OdczytajIdentyfikatoryWartosciWymiarow(WynikOdczytywaniaDanych wynik, ZmapowanaKomorka zk, Model.Model model, List<Struktura.Wymiary.AtrybutWymiaruNode> drzewoAtrybutowWymiarow, Dictionary<string, object> wartosciWymiarow)
		{
			for (int atrybutWymiarov = 0; atrybutWymiarov < drzewoAtrybutowWymiarow.Count; atrybutWymiarov++)
			{
				if (drzewoAtrybutowWymiarow[atrybutWymiarov].AtrybutWymiaru.NazwaSQL == "wersja" && model.RodzajWersjonowaniaMiar == RodzajWersjonowaniaMiar.WersjonowanieGlobalne)
				{
					// Example: a version value of 2.1 gives identifier 21 once commas and dots are
					// removed.
					if (wartosciWymiarow.ContainsKey(drzewoAtrybutowWymiarow[atrybutWymiarov].AtrybutWymiaru.NazwaSQL))
						drzewoAtrybutowWymiarow[atrybutWymiarov].Identyfikator = Conv.ToInt32(Conv.ToString(wartosciWymiarow[drzewoAtrybutowWymiarow[atrybutWymiarov].AtrybutWymiaru.NazwaSQL]).Replace(",", "").Replace(".", ""));
					else
						//Nie ma wersji wiec podstawy nie ma
						drzewoAtrybutowWymiarow[atrybutWymiarov].Identyfikator = Int32.MinValue;
				}
				else
				{
					drzewoAtrybutowWymiarow[atrybutWymiarov].Wyczysc();
					for (Struktura.Wymiary.AtrybutWymiaruNode atrybutWymiaruNode = drzewoAtrybutowWymiarow[atrybutWymiarov]; atrybutWymiaruNode != null; atrybutWymiaruNode = atrybutWymiaruNode.AtrybutPodrzedny)
					{
						object wartoscDlaAtrybut = wartosciWymiarow[atrybutWymiaruNode.AtrybutWymiaru.NazwaSQL];
						// The same atrybutyWymiarow list is reused for every cell of a mapping, so
						// nodes keep their Wartosc and Identyfikator between cells. A new lookup
						// happens only when the value changed or no identifier is set yet.
						if (atrybutWymiaruNode.Wartosc != Conv.ToString(wartoscDlaAtrybut) || atrybutWymiaruNode.Identyfikator == Int32.MinValue)
						{
							atrybutWymiaruNode.Wartosc = Conv.ToString(wartoscDlaAtrybut);
							atrybutWymiaruNode.PobierzIdentyfikatorWartosciAtrybutuWymiaru(drzewoAtrybutowWymiarow);	
						}
						else
						{
							atrybutWymiaruNode.Wyczysc();
						}
					}
				}
			}
			// Only the first incomplete chain is reported, with NazwaNiekompletnegoAtrybutu naming
			// the attribute that failed.
			foreach (Struktura.Wymiary.AtrybutWymiaruNode atrybutWymiaruNode in drzewoAtrybutowWymiarow)
				if (!atrybutWymiaruNode.Complete)
				{
					Dictionary<Wlasciwosc, object> sH = new Dictionary<Wlasciwosc, object> { { Wlasciwosc.ZmapowanaKomorka, zk }, { Wlasciwosc.OpisZnalezionegoBledu, Lang.GetMsg("BrakIdentyfikatoraAtrybut", atrybutWymiaruNode.NazwaNiekompletnegoAtrybutu, atrybutWymiaruNode.AtrybutWymiaru.NazwaSQL) } };
					wynik.OdczytZakonczonyPoprawnie = false;
					wynik.KomorkiNiepoprawne.Add(sH);
					return false;
				}
			return true;
		}

		/// <summary>
		/// Int32.MinValue means the object was not found. In that case it is returned and also
		/// recorded as a cell error.
		/// </summary>
		public static int OdczytajIdentyfikatorObiektuModeluBiznesowego(WynikOdczytywaniaDanych wynik, ZmapowanaKomorka zk, Model.Model model, string wartoscModelu)
		{
			int identyfikatorSwiataZmiennych = model.SerwerDanych.Instance.PobierzIdentyfikatorObiektuModeluBiznesowego(model, wartoscModelu, false);
			if (identyfikatorSwiataZmiennych == Int32.MinValue)
			{
				Dictionary<Wlasciwosc, object> sH = new Dictionary<Wlasciwosc, object> { { Wlasciwosc.ZmapowanaKomorka, zk }, { Wlasciwosc.OpisZnalezionegoBledu, Lang.GetMsg("BrakIdentyfikatoraModelBiznesowy", wartoscModelu) } };
				wynik.OdczytZakonczonyPoprawnie = false;
				wynik.KomorkiNiepoprawne.Add(sH);
				return Int32.MinValue;
			}
			return identyfikatorSwiataZmiennych;
		}

		/// <summary>
		/// Starts the single-model read, and does nothing when no mapping is selected. The chosen
		/// mapping is added to every workbook key (only the active workbook in this mode), and the
		/// window grows back by the 93 pixels removed in the constructor. The selection controls
		/// are disabled so the same mapping cannot be added again.
		/// </summary>
		private void bOdczytaj_Click(object sender, EventArgs e)
		{
			if (this.cbModel.SelectedItem != null)
			{
				foreach (object workBook in this._workbooks.Keys)
					this._workbooks[workBook].Add((ZmapowanyMireMex)cbModel.SelectedItem, new List<WynikOdczytywaniaDanych>());
				this.Height = this.Height + 93;
				this.bOdczytaj.Enabled = false;
				this.cbModel.Enabled = false;
				this.pnlPostepOperacji.Visible = true;

				// The progress panel moves 4 pixels below the selection panel, so both stay
				// visible during the read.
				pnlPostepOperacji.Top = pnlWyborModeli.Top + pnlWyborModeli.Height + 4;
				Application.DoEvents();
				this.OdczytajDane();
			}
		}

		#endregion
	
		#region Designer

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Label lPostepOperacjiEtykieta;
		private Line line1;
		private System.Windows.Forms.Label lNazwaSkoroszytuWartosc;
		private System.Windows.Forms.Label lNazwaSkoroszytu;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label lKrok;
		private szProgressBar pbPostepOperacji;
		private System.Windows.Forms.Label lNazwaModelu;
		private System.Windows.Forms.Label lNazwaModeluWartosc;
		private System.Windows.Forms.Panel pnlPostepOperacji;
		private System.Windows.Forms.Panel pnlWyborModeli;
		private System.Windows.Forms.Label lWybierzModel;
		private System.Windows.Forms.ComboBox cbModel;
		private System.Windows.Forms.Button bOdczytaj;

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OdczytywanieDanych));
			this.lPostepOperacjiEtykieta = new System.Windows.Forms.Label();
			this.lNazwaSkoroszytuWartosc = new System.Windows.Forms.Label();
			this.lNazwaSkoroszytu = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.lKrok = new System.Windows.Forms.Label();
			this.lNazwaModelu = new System.Windows.Forms.Label();
			this.lNazwaModeluWartosc = new System.Windows.Forms.Label();
			this.pnlPostepOperacji = new System.Windows.Forms.Panel();
			this.pbPostepOperacji = new MireMex.Kontrolki.szProgressBar();
			this.line1 = new MireMex.Kontrolki.Line();
			this.pnlWyborModeli = new System.Windows.Forms.Panel();
			this.bOdczytaj = new System.Windows.Forms.Button();
			this.lWybierzModel = new System.Windows.Forms.Label();
			this.cbModel = new System.Windows.Forms.ComboBox();
			this.panel1.SuspendLayout();
			this.pnlPostepOperacji.SuspendLayout();
			this.pnlWyborModeli.SuspendLayout();
			this.SuspendLayout();
			// 
			// lPostepOperacjiEtykieta
			// 
			this.lPostepOperacjiEtykieta.AutoSize = true;
			this.lPostepOperacjiEtykieta.Location = new System.Drawing.Point(-1, 48);
			this.lPostepOperacjiEtykieta.Name = "lPostepOperacjiEtykieta";
			this.lPostepOperacjiEtykieta.Size = new System.Drawing.Size(83, 13);
			this.lPostepOperacjiEtykieta.TabIndex = 9;
			this.lPostepOperacjiEtykieta.Text = "Postep operacji:";
			// 
			// lNazwaSkoroszytuWartosc
			// 
			this.lNazwaSkoroszytuWartosc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lNazwaSkoroszytuWartosc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lNazwaSkoroszytuWartosc.Location = new System.Drawing.Point(123, 0);
			this.lNazwaSkoroszytuWartosc.Name = "lNazwaSkoroszytuWartosc";
			this.lNazwaSkoroszytuWartosc.Size = new System.Drawing.Size(378, 13);
			this.lNazwaSkoroszytuWartosc.TabIndex = 7;
			this.lNazwaSkoroszytuWartosc.Text = "Nazwa skoroszytu";
			// 
			// lNazwaSkoroszytu
			// 
			this.lNazwaSkoroszytu.AutoSize = true;
			this.lNazwaSkoroszytu.Location = new System.Drawing.Point(-1, 0);
			this.lNazwaSkoroszytu.Name = "lNazwaSkoroszytu";
			this.lNazwaSkoroszytu.Size = new System.Drawing.Size(120, 13);
			this.lNazwaSkoroszytu.TabIndex = 6;
			this.lNazwaSkoroszytu.Text = "Przetwarzany skoroszyt:";
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.SystemColors.Control;
			this.panel1.Controls.Add(this.lKrok);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 199);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(542, 32);
			this.panel1.TabIndex = 11;
			// 
			// lKrok
			// 
			this.lKrok.AutoSize = true;
			this.lKrok.Location = new System.Drawing.Point(12, 9);
			this.lKrok.Name = "lKrok";
			this.lKrok.Size = new System.Drawing.Size(55, 13);
			this.lKrok.TabIndex = 0;
			this.lKrok.Text = "Krok 1 z 3";
			// 
			// lNazwaModelu
			// 
			this.lNazwaModelu.AutoSize = true;
			this.lNazwaModelu.Location = new System.Drawing.Point(-1, 19);
			this.lNazwaModelu.Name = "lNazwaModelu";
			this.lNazwaModelu.Size = new System.Drawing.Size(104, 13);
			this.lNazwaModelu.TabIndex = 12;
			this.lNazwaModelu.Text = "Przetwarzany model:";
			// 
			// lNazwaModeluWartosc
			// 
			this.lNazwaModeluWartosc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lNazwaModeluWartosc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lNazwaModeluWartosc.Location = new System.Drawing.Point(123, 19);
			this.lNazwaModeluWartosc.Name = "lNazwaModeluWartosc";
			this.lNazwaModeluWartosc.Size = new System.Drawing.Size(378, 13);
			this.lNazwaModeluWartosc.TabIndex = 13;
			this.lNazwaModeluWartosc.Text = "Nazwa modelu";
			// 
			// pnlPostepOperacji
			// 
			this.pnlPostepOperacji.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.pnlPostepOperacji.Controls.Add(this.pbPostepOperacji);
			this.pnlPostepOperacji.Controls.Add(this.lNazwaSkoroszytu);
			this.pnlPostepOperacji.Controls.Add(this.lNazwaModeluWartosc);
			this.pnlPostepOperacji.Controls.Add(this.lNazwaSkoroszytuWartosc);
			this.pnlPostepOperacji.Controls.Add(this.lNazwaModelu);
			this.pnlPostepOperacji.Controls.Add(this.line1);
			this.pnlPostepOperacji.Controls.Add(this.lPostepOperacjiEtykieta);
			this.pnlPostepOperacji.Location = new System.Drawing.Point(15, 105);
			this.pnlPostepOperacji.Name = "pnlPostepOperacji";
			this.pnlPostepOperacji.Size = new System.Drawing.Size(515, 87);
			this.pnlPostepOperacji.TabIndex = 14;
			// 
			// pbPostepOperacji
			// 
			this.pbPostepOperacji.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.pbPostepOperacji.DoNotClose = false;
			this.pbPostepOperacji.Location = new System.Drawing.Point(0, 64);
			this.pbPostepOperacji.Name = "pbPostepOperacji";
			this.pbPostepOperacji.Size = new System.Drawing.Size(501, 23);
			this.pbPostepOperacji.TabIndex = 10;
			// 
			// line1
			// 
			this.line1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.line1.DownRightColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.line1.Horizontal = true;
			this.line1.Location = new System.Drawing.Point(-3, 35);
			this.line1.Name = "line1";
			this.line1.Size = new System.Drawing.Size(504, 10);
			this.line1.TabIndex = 8;
			this.line1.UpperLeftColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(208)))), ((int)(((byte)(208)))));
			// 
			// pnlWyborModeli
			// 
			this.pnlWyborModeli.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.pnlWyborModeli.Controls.Add(this.bOdczytaj);
			this.pnlWyborModeli.Controls.Add(this.lWybierzModel);
			this.pnlWyborModeli.Controls.Add(this.cbModel);
			this.pnlWyborModeli.Location = new System.Drawing.Point(15, 12);
			this.pnlWyborModeli.Name = "pnlWyborModeli";
			this.pnlWyborModeli.Size = new System.Drawing.Size(515, 87);
			this.pnlWyborModeli.TabIndex = 15;
			// 
			// bOdczytaj
			// 
			this.bOdczytaj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bOdczytaj.BackgroundImage = global::MireMex.Properties.Resources.accept;
			this.bOdczytaj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.bOdczytaj.Location = new System.Drawing.Point(401, 62);
			this.bOdczytaj.Name = "bOdczytaj";
			this.bOdczytaj.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
			this.bOdczytaj.Size = new System.Drawing.Size(100, 25);
			this.bOdczytaj.TabIndex = 8;
			this.bOdczytaj.Text = "Odczytaj";
			this.bOdczytaj.UseVisualStyleBackColor = true;
			this.bOdczytaj.Click += new System.EventHandler(this.bOdczytaj_Click);
			// 
			// lWybierzModel
			// 
			this.lWybierzModel.AutoSize = true;
			this.lWybierzModel.Location = new System.Drawing.Point(-1, 0);
			this.lWybierzModel.Name = "lWybierzModel";
			this.lWybierzModel.Size = new System.Drawing.Size(235, 13);
			this.lWybierzModel.TabIndex = 7;
			this.lWybierzModel.Text = "Wybierz model, z którego należy odczytać dane:";
			// 
			// cbModel
			// 
			this.cbModel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cbModel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbModel.FormattingEnabled = true;
			this.cbModel.Location = new System.Drawing.Point(0, 18);
			this.cbModel.Name = "cbModel";
			this.cbModel.Size = new System.Drawing.Size(501, 21);
			this.cbModel.TabIndex = 0;
			// 
			// OdczytywanieDanych
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(542, 231);
			this.Controls.Add(this.pnlWyborModeli);
			this.Controls.Add(this.pnlPostepOperacji);
			this.Controls.Add(this.panel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "OdczytywanieDanych";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Odczytywanie danych";
			this.Shown += new System.EventHandler(this.OdczytywanieDanych_Shown);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.pnlPostepOperacji.ResumeLayout(false);
			this.pnlPostepOperacji.PerformLayout();
			this.pnlWyborModeli.ResumeLayout(false);
			this.pnlWyborModeli.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion
	}

	#endregion
}
