/*
 * Builds a published copy of the open workbook for one publication element. It saves a temporary
 * copy next to the source file, trims that copy according to the element's options and saves it
 * under the element's publication path. WykonajPublikacje fixes the order: copy, read sheet info,
 * cut to print areas, collect formula areas, process each sheet, delete hidden rows and columns,
 * recalculate, drop unselected sheets and save. _listaArkuszy and _usedCells must be filled before
 * the sheets are processed, and hidden-area lists are cached per sheet name so later steps reuse
 * them. The progress object is optional, and a cancel request ends the run with
 * CancelledException, which is reported and rethrown only after the copy is closed and its file
 * deleted.
 */
#region Przestrzenie nazw (using)

using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ExcelConnector;
using Lib;
using MireMex.Managers;
using MireMex.Properties;

#endregion Przestrzenie nazw (using)

namespace MireMex.Model.Publikacja
{
	public class PublikatorElementuPublikacji
	{
		#region Pola

		/// <summary>
		/// COM object of the source workbook. It is only used to make the copy and to read its
		/// path, name and defined names; all edits go to the copy.
		/// </summary>
		private readonly object _skoroszyt;
		private readonly ElementPublikacji _elementPublikacji;
		private readonly PostepPublikacji _postepPublikacji;
		/// <summary>
		/// Defined names grouped by sheet name, taken from the source workbook in the constructor.
		/// UtworzListeNazwPozaArkuszem reads it.
		/// </summary>
		private readonly Dictionary<string, List<String>> _slownikNazw;
		/// <summary>
		/// Replaced in PobierzInformacjeOArkuszach by the copy's sheets. Their order defines the
		/// 1-based keys of _usedCells.
		/// </summary>
		private List<WorksheetInfo> _listaArkuszy = new List<WorksheetInfo>();
		/// <summary>
		/// Names of all sheets in the copy. The link parser uses them to tell references to a sheet
		/// of this workbook from references to another workbook.
		/// </summary>
		private readonly List<string> _nazwyArkuszy = new List<string>();
		/// <summary>
		/// Sheets left out of a partial publication. They are removed only in ZakonczPublikacje, so
		/// formulas that point at them can still be cut first.
		/// </summary>
		private readonly List<string> _arkuszeDoUsuniecia = new List<string>();
		/// <summary>
		/// Formula-cell areas per sheet, keyed by the sheet's 1-based position in _listaArkuszy;
		/// non-worksheets get an empty list.
		/// </summary>
		private readonly Dictionary<int, List<ExcelArea>> _usedCells = new Dictionary<int, List<ExcelArea>>();
		/// <summary>
		/// Set by UtworzKopieSkoroszytu and deleted in the finally block of WykonajPublikacje.
		/// </summary>
		private string _sciezkaKopii;
		/// <summary>
		/// Hidden-column areas per sheet name, created lazily. UsunFormulyZalezneOdUkrytychKomorek
		/// and UsunUkryteKolumnyIWiersze share the same lists.
		/// </summary>
		private Dictionary<string, List<ExcelArea>> _listaUkrytychKolumn;
		private Dictionary<string, List<ExcelArea>> _listaUkrytychWierszy;
		/// <summary>
		/// Sum of the sizes of all formula areas. It is the progress maximum during cell processing
		/// and sets the progress step size.
		/// </summary>
		private int _calkowitaIloscKomorek;
		private static readonly IManagerJezykow Lang = MenadzerJezykow.ForClass(typeof(PublikatorElementuPublikacji));
	
		#endregion Pola
	
		#region Konstruktor
		
		public PublikatorElementuPublikacji(object skoroszyt, ElementPublikacji elementPublikacji, PostepPublikacji postepPublikacji)
		{
			_skoroszyt = skoroszyt;
			_elementPublikacji = elementPublikacji;
			_postepPublikacji = postepPublikacji;

			// Names are read from the source workbook, not from the copy, and are looked up by
			// sheet name later.
			_slownikNazw = ModulStartowy.Connector.GetWorkbookNames(skoroszyt);
		}

		#endregion Konstruktor
	
		#region Metody publiczne

		public void WykonajPublikacje()
		{
			// Stays null if copying fails, so the finally block closes only a workbook that was
			// really opened.
			object kopia = null;
			var bladGeneralny = false;
			// Cancellation is held here and rethrown after the finally block, so the copy is
			// closed and its file deleted before the caller sees it.
			CancelledException wyjatek = null;

			try
			{
				kopia = UtworzKopieSkoroszytu(out _sciezkaKopii);
				// Manual calculation keeps every cell edit below from recalculating the copy; a
				// single Calculate runs near the end.
				ModulStartowy.Connector.SetCalculationMode("manual");

				// Zebranie informacji o arkuszach w skoroszycie.
				// Należy dokonać tego już po skopiowaniu skoroszytu, gdyż nazwy mogą być
				// wymagane (np. przy usuwaniu formuł).
				PobierzInformacjeOArkuszach(kopia);
				ModulStartowy.Connector.ScreenUpdating(false);

				// Usunięcie danych poza obszarem wydruku
				OgraniczDoObszarowWydruku();

				// Zebranie informacji o obszarach arkuszy
				PobierzUzywaneObszary();
				// Replaces the sheet-count maximum set inside OgraniczDoObszarowWydruku with the
				// total formula-cell count used by PrzetworzArkusze.
				PostepPublikacji_UstalMaksymalnyPostep(_calkowitaIloscKomorek);

				#region Właściwe przetwarzanie skoroszytu

				// Poszczególnych arkuszy w skoroszycie
				PrzetworzArkusze();

				// Usunięcie ewentualnych ukrytych obszarów.
				UsunUkryteKolumnyIWiersze();

				#endregion Właściwe przetwarzanie skoroszytu

				// Ew. włączenie przeliczania skoroszytu docelowego.
				ModulStartowy.Connector.ScreenUpdating(true);
				ModulStartowy.Connector.Calculate();

				// Saving is the last step inside try, so any earlier exception leaves no published
				// file.
				ZakonczPublikacje(kopia);
			}
			catch (CancelledException ex)
			{
				// A cancel is logged against the publication path, the progress window shows the
				// message and its close button is unlocked.
				if (_postepPublikacji != null) _postepPublikacji.DodajPozycjeRaportu(_elementPublikacji.SciezkaPublikacjiZamienioneZnaczniki, ex.Message);
				bladGeneralny = true;
				if (_postepPublikacji != null)
				{
					_postepPublikacji.ZmienKomunikat(ex.Message);
					_postepPublikacji.OdblokujPrzyciskZamykania();
				}
				wyjatek = ex;
			}
			catch (Exception ex)
			{
				// Any other exception is logged with its stack trace and is not rethrown, so the
				// caller only learns of it through the report.
				if (_postepPublikacji != null) _postepPublikacji.DodajPozycjeRaportu(_elementPublikacji.SciezkaPublikacjiZamienioneZnaczniki, ex.Message + "\r\n" + ex.StackTrace);
				bladGeneralny = true;
			}
			finally
			{
				// Włączenie odświeżania ekranu dla skoroszytu źródłowego.
				ModulStartowy.Connector.ScreenUpdating(true);

				if (kopia != null)
				{
					// The copy is closed and its COM reference released even after a failure.
					ModulStartowy.Connector.CloseWorkbook(kopia, true);
					Marshal.ReleaseComObject(kopia);
				}
				File.Delete(_sciezkaKopii);
				// An entry with a null message is added only when neither catch block ran.
				if (_postepPublikacji != null && !bladGeneralny) _postepPublikacji.DodajPozycjeRaportu(_elementPublikacji.SciezkaPublikacjiZamienioneZnaczniki, null);
			}
			
			if (wyjatek != null) throw wyjatek;
		}

		/// <summary>
		/// Usuwa dane poza obszarami wydructu
		/// </summary>
		private void OgraniczDoObszarowWydruku()
		{
			// Runs only when the element publishes the print area; otherwise the whole used range
			// is kept.
			if(_elementPublikacji.ObszarPublikacji != ObszarPublikacji.Wydruku) return;

			PostepPublikacji_UstalMaksymalnyPostep(_listaArkuszy.Count);

			foreach (var arkusz in _listaArkuszy)
			{
				PostepPublikacji_SprawdzAnulowanie();
				PostepPublikacji_Next();
				PostepPublikacji_ZmienKomunikat(Lang.GetMsg("OgraniczamDaneDoZdefiniowanegoObszaruWydruku", arkusz.WorksheetName));

				// Obszar wydruku można zdefiniować tylko w arkuszu kalkulacyjnym
				if (arkusz.WorksheetType != SheetType.XlWorksheet) continue;

				// Only real worksheets reach this point; a sheet without a print area is left
				// whole.
				var obszarWydruku = ModulStartowy.Connector.GetPrintArea(arkusz.WorksheetObject);

				// Jeżeli w arkuszu nie zdefiniowano obszaru wydruku, idziemy dalej
				if (obszarWydruku == null || obszarWydruku.Empty()) continue;

				List<ExcelArea> kolumnyPozaObszaremWydruku, wierszePozaObszaremWydruku;

				// Dependent formulas are handled before the columns and rows go away, so cells
				// that read the deleted data are passed to RemoveFormulaImmediate while their
				// sources still exist.
				OgraniczDoObszarowWydruku_WyszukajKolumnyIWiersze(arkusz, obszarWydruku, out kolumnyPozaObszaremWydruku, out wierszePozaObszaremWydruku);
				OgraniczDoObszarowWydruku_UsunFormuly(arkusz, kolumnyPozaObszaremWydruku, wierszePozaObszaremWydruku);
				OgraniczDoObszarowWydruku_UsunKolumnyIWiersze(arkusz, kolumnyPozaObszaremWydruku, wierszePozaObszaremWydruku);
			}
		}

		/// <summary>
		/// Wyszukuje kolumny i wiersze znajdujące się poza obszarem wydruku
		/// </summary>
		private void OgraniczDoObszarowWydruku_WyszukajKolumnyIWiersze(WorksheetInfo arkusz, ExcelPrintArea obszarWydruku, out List<ExcelArea> kolumnyPozaObszaremWydruku, out List<ExcelArea> wierszePozaObszaremWydruku)
		{
			// The last used column is StartColumn + Columns - 1 and the last used row is StartRow
			// + Rows - 1. Example: print area columns 3..5 and rows 2..10, used range from A1 with
			// 8 columns and 20 rows, gives columns 6..8 and 1..2 and rows 11..20 and 1..1.
			var uzywanyObszar = ModulStartowy.Connector.GetUsedRange(arkusz.WorksheetObject);

			kolumnyPozaObszaremWydruku = new List<ExcelArea>();
			wierszePozaObszaremWydruku = new List<ExcelArea>();

			// ExcelArea arguments here are start row, start column, row count and column count.
			// The area right of the print area is added before the one on its left, so deleting in
			// list order never shifts the later area.
			if (obszarWydruku.MaxKolumna < uzywanyObszar.StartColumn + uzywanyObszar.Columns - 1) 
				kolumnyPozaObszaremWydruku.Add(new ExcelArea(ModulStartowy.Connector.RCNames, arkusz.WorksheetName, 1, obszarWydruku.MaxKolumna + 1, uzywanyObszar.StartRow + uzywanyObszar.Rows - 1, uzywanyObszar.StartColumn + uzywanyObszar.Columns - 1 - obszarWydruku.MaxKolumna));

			if (obszarWydruku.MinKolumna > 1)
				kolumnyPozaObszaremWydruku.Add(new ExcelArea(ModulStartowy.Connector.RCNames, arkusz.WorksheetName, 1, 1, uzywanyObszar.StartRow + uzywanyObszar.Rows - 1, obszarWydruku.MinKolumna - 1));

			// Row areas span only the print-area columns, which is enough because deletion uses
			// EntireRow. The area below comes before the area above for the same reason as with
			// columns.
			if (obszarWydruku.MaxWiersz < uzywanyObszar.StartRow + uzywanyObszar.Rows - 1)
				wierszePozaObszaremWydruku.Add(new ExcelArea(ModulStartowy.Connector.RCNames, arkusz.WorksheetName, obszarWydruku.MaxWiersz + 1, obszarWydruku.MinKolumna, uzywanyObszar.StartRow + uzywanyObszar.Rows - 1 - obszarWydruku.MaxWiersz, obszarWydruku.MaxKolumna - obszarWydruku.MinKolumna + 1));

			if (obszarWydruku.MinWiersz > 1)
				wierszePozaObszaremWydruku.Add(new ExcelArea(ModulStartowy.Connector.RCNames, arkusz.WorksheetName, 1, obszarWydruku.MinKolumna, obszarWydruku.MinWiersz - 1, obszarWydruku.MaxKolumna - obszarWydruku.MinKolumna + 1));
		}

		/// <summary>
		/// Usuwa kolumny i wiersze poza obszarem wydruku
		/// </summary>
		private void OgraniczDoObszarowWydruku_UsunKolumnyIWiersze(WorksheetInfo arkusz, ICollection<ExcelArea> kolumnyPozaObszaremWydruku, ICollection<ExcelArea> wierszePozaObszaremWydruku)
		{
			// One counter runs over columns and then rows, so the message shows progress across
			// both lists.
			var iloscWszystkieObszary = kolumnyPozaObszaremWydruku.Count + wierszePozaObszaremWydruku.Count;
			var ktoryObszar = 0;

			foreach (var kolumnaPo in kolumnyPozaObszaremWydruku)
			{
				PostepPublikacji_SprawdzAnulowanie();
				ktoryObszar++;
				PostepPublikacji_ZmienKomunikat(Lang.GetMsg("UsuwamKolumneSpozaObszaruWydruku", ktoryObszar, iloscWszystkieObszary, arkusz.WorksheetName));
				var komorki = ModulStartowy.Connector.GetRange(arkusz.WorksheetObject, kolumnaPo);
				// The Excel range is reached by late binding, and the whole column under the area
				// is deleted, not only the used cells.
				var wzietyCalaKolumna = Reflection.GetProperty(komorki, "EntireColumn");
				Reflection.InvokeMethod(wzietyCalaKolumna, "Delete");
			}

			foreach (var wierszPo in wierszePozaObszaremWydruku)
			{
				PostepPublikacji_SprawdzAnulowanie();
				ktoryObszar++;
				PostepPublikacji_ZmienKomunikat(Lang.GetMsg("UsuwamWierszSpozaObszaruWydruku", ktoryObszar, iloscWszystkieObszary, arkusz.WorksheetName));
				var komorki = ModulStartowy.Connector.GetRange(arkusz.WorksheetObject, wierszPo);
				var wzietyCalaKolumna = Reflection.GetProperty(komorki, "EntireRow");
				Reflection.InvokeMethod(wzietyCalaKolumna, "Delete");
			}
		}

		/// <summary>
		/// Usuwa formuły zależne od komórek poza obszarem wydruku
		/// </summary>
		private void OgraniczDoObszarowWydruku_UsunFormuly(WorksheetInfo arkusz, IEnumerable<ExcelArea> kolumnyPozaObszaremWydruku, IEnumerable<ExcelArea> wierszePozaObszaremWydruku)
		{
			// Columns and rows are scanned together; each area's direct dependents are passed to
			// RemoveFormulaImmediate.
			var lista = new List<ExcelArea>();
			lista.AddRange(kolumnyPozaObszaremWydruku);
			lista.AddRange(wierszePozaObszaremWydruku);

			var ktoryObszar = 0;
			foreach (var pomArea in lista)
			{
				ktoryObszar++;

				PostepPublikacji_SprawdzAnulowanie();
				PostepPublikacji_ZmienKomunikat(Lang.GetMsg("UsuwamFormulyPozaObszaremWydruku", ktoryObszar, lista.Count, arkusz.WorksheetName));
				var komorki = ModulStartowy.Connector.GetRange(arkusz.WorksheetObject, pomArea);
				var zaleznosci = Reflection.GetProperty(komorki, "DirectDependents");

				// A null result means the area has no dependents.
				if(zaleznosci == null) continue;

				var usedAreas = Reflection.GetProperty(zaleznosci, "Areas");
				var liczenieObszarow = Convert.ToInt32(Reflection.GetProperty(usedAreas, "Count"));

				// The Areas collection is indexed from 1, as Excel collections are.
				for (var i = 1; i <= liczenieObszarow; i++)
				{
					PostepPublikacji_ZmienKomunikat(Lang.GetMsg("UsuwamFormulyPozaObszaremWydruku2", ktoryObszar, i, lista.Count, liczenieObszarow, arkusz.WorksheetName));
					var usedArea = Reflection.GetItem(usedAreas, i);
					ModulStartowy.Connector.RemoveFormulaImmediate(usedArea);
				}
			}
		}

		/// <summary>
		/// Usuwa ukryte wiersze i kolumny. Musi się odbywać w skoroszycie a nie w kopii w pamieci
		/// Dlaczego? Ponieważ podczas usuwania aktywnego wiersza lub kolumny, niektóre funkcje
		/// nie działają poprawnie. Przykładowo funkcja .CurrentRegion potrafi zwrócić błędne wyniki.
		/// </summary>
		private void UsunUkryteKolumnyIWiersze()
		{
			// Skipped when hidden data is kept or the output is HTML. It runs after
			// PrzetworzArkusze, which never deletes rows or columns, so the cached lists still
			// match the sheet.
			if (!_elementPublikacji.UsunUkryte || _elementPublikacji.FormatPublikacji == FormatPublikacji.HTML)
				return;

			PostepPublikacji_UstalMaksymalnyPostep(_listaArkuszy.Count);

			foreach (var arkusz in _listaArkuszy)
			{
				PostepPublikacji_Next();

				if (arkusz.WorksheetType != SheetType.XlWorksheet)
					continue;

				// Both lists come from the caches and are ordered right to left and bottom to top,
				// so each deletion leaves the positions of the remaining areas unchanged.
				var kolumny = UtworzListeUkrytychKolumn(arkusz);
				var wiersze = UtworzListeUkrytychWierszy(arkusz);
				var iloscWszyskieObszary = kolumny.Count + wiersze.Count;
				var ktoryObszar = 0;

				foreach (var kolumna in kolumny)
				{
					PostepPublikacji_SprawdzAnulowanie();
					ktoryObszar++;
					PostepPublikacji_ZmienKomunikat(Lang.GetMsg("UsuwamUkrytaKolumne", ktoryObszar, iloscWszyskieObszary, arkusz.WorksheetName));
					var komorki = ModulStartowy.Connector.GetRange(arkusz.WorksheetObject, kolumna);
					var wzietyCalaKolumna = Reflection.GetProperty(komorki, "EntireColumn");
					Reflection.InvokeMethod(wzietyCalaKolumna, "Delete");
				}

				foreach (var wiersz in wiersze)
				{
					PostepPublikacji_SprawdzAnulowanie();
					ktoryObszar++;
					PostepPublikacji_ZmienKomunikat(Lang.GetMsg("UsuwamUkrytyWiersz", ktoryObszar, iloscWszyskieObszary, arkusz.WorksheetName));
					var komorki = ModulStartowy.Connector.GetRange(arkusz.WorksheetObject, wiersz);
					var wzietyCalyWiersz = Reflection.GetProperty(komorki, "EntireRow");
					Reflection.InvokeMethod(wzietyCalyWiersz, "Delete");
				}

				// Called after the deletions on each worksheet.
				ModulStartowy.Connector.ShowAll(arkusz.WorksheetObject);
			}
		}
			
		/// <summary>
		/// Poszczególne arkusze
		/// </summary>
		private void PrzetworzArkusze()
		{
			// lp is incremented before the sheet-type check so it stays equal to the _usedCells
			// key of every sheet, including skipped ones.
			var lp = 0;
			foreach (var arkusz in _listaArkuszy)
			{
				lp++;
				PostepPublikacji_SprawdzAnulowanie();
				PostepPublikacji_ZmienKomunikat(Lang.GetMsg("PublikujeArkuszWSkoroszycie", arkusz.WorksheetName, Path.GetFileName(_elementPublikacji.SciezkaPublikacjiZamienioneZnaczniki)));

				// Tylko arkusze 
				if (arkusz.WorksheetType != SheetType.XlWorksheet) continue;

				// Protection is lifted before any edit to the sheet.
				ModulStartowy.Connector.WorksheetUnprotect(arkusz.WorksheetObject);

				// Usunięcie komentarzy
				if (_elementPublikacji.UsunKomentarze) ModulStartowy.Connector.RemoveComments(arkusz.WorksheetObject);

				// HTML output stops after comment removal; VB objects, hidden-cell formulas and
				// cell processing are skipped.
				if (_elementPublikacji.FormatPublikacji == FormatPublikacji.HTML)
					continue;

				// Ew. usunięcie obiektów VB 
				if (_elementPublikacji.UsunObiektyVB) ModulStartowy.Connector.RemoveVBObjects(arkusz.WorksheetObject);

				// Ew. usunięcie formuł zależnych od ukrytych wierszy i kolumn
				if (_elementPublikacji.UsunUkryte) UsunFormulyZalezneOdUkrytychKomorek(arkusz);

				#region Przetwarzanie poszczególnych komórek aktualnego arkusza

				// The areas gathered by PobierzUzywaneObszary for this sheet position.
				PrzetworzKomorkiArkusza(arkusz, _usedCells[lp]);

				#endregion Przetwarzanie poszczególnych komórek aktualnego arkusza
			}
		}

		/// <summary>
		/// Uses the same dependents walk as the print-area step, but for hidden columns and rows.
		/// It also fills the hidden-area caches that UsunUkryteKolumnyIWiersze reuses.
		/// </summary>
		private void UsunFormulyZalezneOdUkrytychKomorek(WorksheetInfo arkusz)
		{
			PostepPublikacji_ZmienKomunikat(Lang.GetMsg("PoszukiwanieUkrytychObszarow", arkusz.WorksheetName));
			var areas = UtworzListeUkrytychObszarow(arkusz);
			var ktoryObszar = 0;
			foreach (var area in areas)
			{
				ktoryObszar++;
				PostepPublikacji_SprawdzAnulowanie();
				PostepPublikacji_ZmienKomunikat(Lang.GetMsg("PrzetwarzanieUkrytegoObszaru", ktoryObszar, areas.Count, arkusz.WorksheetName));
				var range = ModulStartowy.Connector.GetRange(arkusz.WorksheetObject, area);
				var direct = Reflection.GetProperty(range, "DirectDependents");

				if (direct == null) continue;

				var usedAreas = Reflection.GetProperty(direct, "Areas");
				var numberOfDepens = Convert.ToInt32(Reflection.GetProperty(usedAreas, "Count"));

				for (var ii = 1; ii <= numberOfDepens; ii++)
				{
					PostepPublikacji_ZmienKomunikat(Lang.GetMsg("PrzetwarzanieUkrytegoObszaru2", ktoryObszar, ii, areas.Count, numberOfDepens, arkusz.WorksheetName));
					var usedArea = Reflection.GetItem(usedAreas, ii);
					ModulStartowy.Connector.RemoveFormulaImmediate(usedArea);
				}
			}
		}

		/// <summary>
		/// Columns that hold any visible cell are collected first, then the used range is scanned
		/// from its last column leftward. lastVisible holds the rightmost hidden column of the run
		/// in progress, or -1. Example: used columns 1..6 with visible {1,2,5} gives column 6, then
		/// columns 3..4.
		/// </summary>
		private List<ExcelArea> UtworzListeUkrytychKolumn(WorksheetInfo arkusz)
		{
			if (_listaUkrytychKolumn == null) _listaUkrytychKolumn = new Dictionary<string, List<ExcelArea>>();
			// Repeat calls for the same sheet return the cached list without asking Excel again.
			if (_listaUkrytychKolumn.ContainsKey(arkusz.WorksheetName)) return _listaUkrytychKolumn[arkusz.WorksheetName];
			_listaUkrytychKolumn.Add(arkusz.WorksheetName, new List<ExcelArea>());

			var visibleColumns = new List<int>();
			var visibleAreas = ModulStartowy.Connector.GetUsedCellAreas(arkusz.WorksheetObject, arkusz.WorksheetName, ExcelConnector.ExcelConnector.XlCellType.xlCellTypeVisible);
			foreach (var area in visibleAreas)
			{
				for (var i = 0; i < area.Columns; i++)
				{
					PostepPublikacji_SprawdzAnulowanie();
					var col = area.StartColumn + i;
					if (!visibleColumns.Contains(col)) visibleColumns.Add(col);
				}
			}

			var used = ModulStartowy.Connector.GetUsedRange(arkusz.WorksheetObject);
			var lastVisible = -1;

			for (var i = used.Columns - 1; i > -1; i--)
			{
				PostepPublikacji_SprawdzAnulowanie();
				var col = used.StartColumn + i;
				if (visibleColumns.Contains(col))
				{
					if (lastVisible != -1)
					{
						// The run of hidden columns col+1..lastVisible ends at this visible
						// column; it spans rows 1 to the last used row.
						_listaUkrytychKolumn[arkusz.WorksheetName].Add(new ExcelArea(ModulStartowy.Connector.RCNames, arkusz.WorksheetName, 1, (col + 1), (used.StartRow + used.Rows - 1), (lastVisible - col)));
						lastVisible = -1;
					}
				}
				else if (lastVisible == -1)
					lastVisible = col;
			}

			// A hidden run reaching the start of the used range is recorded from column 1 through
			// lastVisible.
			if(lastVisible != -1)
				_listaUkrytychKolumn[arkusz.WorksheetName].Add(new ExcelArea(ModulStartowy.Connector.RCNames, arkusz.WorksheetName, 1, 1, (used.StartRow + used.Rows - 1), (lastVisible)));

			return _listaUkrytychKolumn[arkusz.WorksheetName];
		}

		/// <summary>
		/// Mirror of UtworzListeUkrytychKolumn for rows. The used range is scanned upward, and each
		/// hidden run spans columns 1 to the last used column.
		/// </summary>
		private List<ExcelArea> UtworzListeUkrytychWierszy(WorksheetInfo arkusz)
		{
			if (_listaUkrytychWierszy == null) _listaUkrytychWierszy = new Dictionary<string, List<ExcelArea>>();
			if (_listaUkrytychWierszy.ContainsKey(arkusz.WorksheetName)) return _listaUkrytychWierszy[arkusz.WorksheetName];
			_listaUkrytychWierszy.Add(arkusz.WorksheetName, new List<ExcelArea>());

			var visibleRows = new List<int>();
			var visibleAreas = ModulStartowy.Connector.GetUsedCellAreas(arkusz.WorksheetObject, arkusz.WorksheetName, ExcelConnector.ExcelConnector.XlCellType.xlCellTypeVisible);
			foreach (var area in visibleAreas)
			{
				for (var i = 0; i < area.Rows; i++)
				{
					PostepPublikacji_SprawdzAnulowanie();
					var row = area.StartRow + i;
					if (!visibleRows.Contains(row)) visibleRows.Add(row);
				}
			}

			var used = ModulStartowy.Connector.GetUsedRange(arkusz.WorksheetObject);
			var lastVisible = -1;

			for (var i = used.Rows - 1; i > -1; i--)
			{
				PostepPublikacji_SprawdzAnulowanie();
				var row = used.StartRow + i;
				if (visibleRows.Contains(row))
				{
					if (lastVisible != -1)
					{
						_listaUkrytychWierszy[arkusz.WorksheetName].Add(new ExcelArea(ModulStartowy.Connector.RCNames, arkusz.WorksheetName, (row + 1), 1, (lastVisible - row), (used.StartColumn + used.Columns - 1)));
						lastVisible = -1;
					}
				}
				else if (lastVisible == -1)
					lastVisible = row;
			}

			if(lastVisible != -1)
				_listaUkrytychWierszy[arkusz.WorksheetName].Add(new ExcelArea(ModulStartowy.Connector.RCNames, arkusz.WorksheetName, 1, 1, (lastVisible), (used.StartColumn + used.Columns - 1)));

			return _listaUkrytychWierszy[arkusz.WorksheetName];
		}

		/// <summary>
		/// Columns come first and rows second. Both lists come from the per-sheet caches, so the
		/// result also primes them.
		/// </summary>
		private List<ExcelArea> UtworzListeUkrytychObszarow(WorksheetInfo arkusz)
		{
			var lista = new List<ExcelArea>();
			lista.AddRange(UtworzListeUkrytychKolumn(arkusz));
			lista.AddRange(UtworzListeUkrytychWierszy(arkusz));
			return lista;

		}

		private void PrzetworzKomorkiArkusza(WorksheetInfo arkusz, IEnumerable<ExcelArea> usedAreas)
		{
			// Link parsing is needed when sheets are to be removed or either link-cutting option
			// is on; otherwise the other-sheet name list stays empty.
			var przetwarzac = (_arkuszeDoUsuniecia != null && _arkuszeDoUsuniecia.Count > 0) || _elementPublikacji.TnijLaczaMiedzyskoroszytowe || _elementPublikacji.TnijLaczaWewnatrzskoroszytowe;

			#region Przygotowanie listy nazw z pominięciem arkusza, na którym pracujemy.

			// Ta lista będzie potrzebna do sprawdzenia, czy funkcja zawiera
			// odwołanie do arkusza. Odwołanie może wystąpić z pominięciem 
			// skoroszytu i/lub nazwy arkusza, więc sprawdzając występowanie
			// odwołania, należy rozważyć wszystkie przypadki odwołań do
			// danych spoza arkusza.
			// Na tym etapie wykluczymy arkusz, którego dotyczy funkcja, bo
			// w funkcjach nie będzie zawarte odwołanie do niego, w przypadku
			// gdyby się zdarzyło, że nazwa arkusza jest umieszczona w funkcji,
			// będzie można to określić na podstawie skoroszytu i nazwy arkusza,
			// które występują przed nazwą arkusza w funkcji.
			var nazwyPozaAktArkuszem = przetwarzac ? UtworzListeNazwPozaArkuszem(arkusz) : new List<string>();

			#endregion Przygotowanie listy nazw z pominięciem arkusza, na którym pracujemy.
		
			var _liczbaOdnalezionychFunkcji = 0;
			var formuly = new List<FormulaInfo>();
			var aktObszary = new List<AreaInfo>();

			foreach (var area in usedAreas)
			{
				// Array of local formulas for the area; its bounds drive every index below.
				var _formulas = new FormulasInfo((object[,])ModulStartowy.Connector._GetFormulasLocalWorksheet(area));

				#region Usunięcie funkcji - zamiana na wartości

				// Values-only mode replaces the whole area at once and advances progress by its
				// size, skipping every per-cell step.
				if (_elementPublikacji.TylkoWartosci)
				{
					PrzetworzKomorkiArkusza_ZamienObszarNaWartosci(arkusz, area, _formulas);

					PostepPublikacji_Next(area.Size);
					PostepPublikacji_SprawdzAnulowanie();
					continue;
				}

				#endregion Usunięcie funkcji - zamiana na wartości
	
				#region 27.12.2013 Poszukiwanie funkcji IXDAVEL z wykorzystaniem zmiennej klasowej

				AreaInfo aktAreaInfo = null;
				object[,] vals = null;

				// In function-removal mode the values are read once per area; vals is indexed with
				// the same r and c as the formula array, so both must share bounds. Otherwise the
				// area is kept for the batch recalculation.
				if (_elementPublikacji.UsunFunkcje)
					vals = ModulStartowy.Connector.GetValuesWorksheet(arkusz.WorksheetObject, area);
				else
				{
					aktAreaInfo = new AreaInfo { ExcelArea = area, FormulasInfo = _formulas };
					aktObszary.Add(aktAreaInfo);
				}

				var iteracja = 0;

				for (var r = _formulas.Dimensions.LowerRow; r <= _formulas.Dimensions.UpperRow; r++)
				{
					for (var c = _formulas.Dimensions.LowerCol; c <= _formulas.Dimensions.UpperCol; c++)
					{
						iteracja++;
						// Progress moves in steps of about one percent of all formula cells.
						// Example: 25,000 cells gives n = 250; fewer than 100 cells gives n = 1.
						// The remainder is reported after the loop.
						var n = Math.Max(1, _calkowitaIloscKomorek / 100);
						if (iteracja%n == 0)
						{
							PostepPublikacji_Next(iteracja);
							iteracja = 0;
						}

						PostepPublikacji_SprawdzAnulowanie();

						var aktFormulaObj = _formulas.Formulas[r, c];
						if(aktFormulaObj == null)
							continue;

						var aktFormula = aktFormulaObj.ToString();

						// puste formuły, których może być nawet do 200.000
						if (aktFormula == "")
							continue;

						#region Usuwanie powiązań i ich wartości - 13.07.2013

						if (przetwarzac)
						{
							// The cell offset inside the area is counted from the array's lower
							// bounds.
							var excelCell = area.GetAddress(r - _formulas.Dimensions.LowerRow, c - _formulas.Dimensions.LowerCol);
							var range = ModulStartowy.Connector.GetRange(excelCell);
							bool workbookLinks;
							bool worksheetLinks;
							var links = OpcjeDodatkowe_ParsujFormuleWPoszukiwaniuOdnosnikow(aktFormula, nazwyPozaAktArkuszem, _nazwyArkuszy, out workbookLinks, out worksheetLinks);
							// Link flags count only when their option is enabled, so a detected
							// link of a disabled kind cannot trigger removal.
							var czyUsunacLink = OpcjeDodatkowe_PrzetworzZnalezioneLinki(links, range, _arkuszeDoUsuniecia, _elementPublikacji.TnijLaczaWewnatrzskoroszytowe ? worksheetLinks : false, _elementPublikacji.TnijLaczaMiedzyskoroszytowe ? workbookLinks : false);
							if (czyUsunacLink)
								ModulStartowy.Connector.RemoveFormulaImmediate(range);
						}

						#endregion Usuwanie powiązań i ich wartości - 13.07.2013

						// A formula with a listed function is replaced by the cell's current value
						// only when LookForIxdavelFunctionsExacly accepts it; otherwise it stays
						// as it is.
						if (_elementPublikacji.UsunFunkcje)
						{
							// jeżeli formuła nie zawiera funkcji IXDAVEL, przechodzimy dalej
							if (!ModulStartowy.Connector.LookForIxdavelFunctions(aktFormula, global::Ixdavel.BI.ListaFunkcji))
								continue;

							if (ModulStartowy.Connector.LookForIxdavelFunctionsExacly(aktFormula, global::Ixdavel.BI.ListaFunkcji))
								_formulas.SetNewFormula(r, c, vals[r, c]);
							continue;
						}

						// In the default mode each function occurrence becomes a chunk, and the
						// whole list is computed later in one batch.
						var tmpIxdavelFunctions = ModulStartowy.Connector.FindIxdavelFunctions(aktFormula, global::Ixdavel.BI.ListaFunkcji);

						if (tmpIxdavelFunctions.Count <= 0) continue;

						_liczbaOdnalezionychFunkcji += tmpIxdavelFunctions.Count;
						formuly.Add(new FormulaInfo {AreaInfo = aktAreaInfo, R = r, C = c, Formula = aktFormula, Chunks = tmpIxdavelFunctions });
					}
				}

				PostepPublikacji_Next(iteracja);

				#endregion 27.12.2013 Poszukiwanie funkcji IXDAVEL z wykorzystaniem zmiennej klasowej

				// Only areas with recorded changes are written back.
				if (_formulas.ChangedRows.Count == 0)
					continue;

				PrzetworzKomorkiArkusza_WyodrebnijIZapiszObszaryDoExcela(arkusz, area, _formulas);
			}

			// Function-removal mode has already written its changes, so no batch runs.
			if (_elementPublikacji.UsunFunkcje) return;
			
			if (_liczbaOdnalezionychFunkcji <= 0) return;

			PrzeliczZnalezioneFormuly(arkusz.WorksheetObject, arkusz.WorksheetName, _liczbaOdnalezionychFunkcji, formuly);

			// The batch writes its results into the FormulasInfo objects kept in aktObszary, which
			// are written to the sheet here.
			foreach (var aktAreaInfo in aktObszary)
				if (aktAreaInfo.FormulasInfo.ChangedRows.Count > 0)
					PrzetworzKomorkiArkusza_WyodrebnijIZapiszObszaryDoExcela(arkusz, aktAreaInfo.ExcelArea, aktAreaInfo.FormulasInfo); 
		}

		/// <summary>
		/// Writes changed cells back in contiguous bands, choosing whole rows or whole columns by
		/// comparing changed rows times width with changed columns times height. Example: changed
		/// rows 7, 3, 4 and 5 sort to 3,4,5,7 and produce two writes, rows 3..5 and row 7, each
		/// across all columns. Callers ensure ChangedRows is not empty, and SetNewFormula always
		/// fills ChangedCols together with it.
		/// </summary>
		private void PrzetworzKomorkiArkusza_WyodrebnijIZapiszObszaryDoExcela(WorksheetInfo arkusz, ExcelArea area,
			FormulasInfo formulas)
		{
			var powtRzedy = formulas.ChangedRows.Count*formulas.Width;
			var powtKolumny = formulas.ChangedCols.Count*formulas.Height;
			if (powtRzedy > powtKolumny)
			{
				formulas.ChangedRows.Sort();
				var start = formulas.ChangedRows[0];
				var stop = start;
				for (var i = 1; i < formulas.ChangedRows.Count; i++)
				{
					var r = formulas.ChangedRows[i];
					if (r - stop == 1)
					{
						stop = r;
					}
					else
					{
						var dim = new Dimensions(start, stop, formulas.Dimensions.LowerCol, formulas.Dimensions.UpperCol);
						PrzetworzKomorkiArkusza_ZapiszObszarDoExcela(arkusz, area, formulas, dim);
						start = stop = r;
					}
				}
				var dim2 = new Dimensions(start, stop, formulas.Dimensions.LowerCol, formulas.Dimensions.UpperCol);
				PrzetworzKomorkiArkusza_ZapiszObszarDoExcela(arkusz, area, formulas, dim2);
			}
			else
			{
				formulas.ChangedCols.Sort();
				var start = formulas.ChangedCols[0];
				var stop = start;
				for (var i = 1; i < formulas.ChangedCols.Count; i++)
				{
					var c = formulas.ChangedCols[i];
					if (c - stop == 1)
					{
						stop = c;
					}
					else
					{
						var dim = new Dimensions(formulas.Dimensions.LowerRow, formulas.Dimensions.UpperRow, start, stop);
						PrzetworzKomorkiArkusza_ZapiszObszarDoExcela(arkusz, area, formulas, dim);
						start = stop = c;
					}
				}
				var dim2 = new Dimensions(formulas.Dimensions.LowerRow, formulas.Dimensions.UpperRow, start, stop);
				PrzetworzKomorkiArkusza_ZapiszObszarDoExcela(arkusz, area, formulas, dim2);
			}
		}

		/// <summary>
		/// The band's offset from the array's lower bound moves the area start. Example: lower
		/// bound 1, area starting at row 10, band rows 3..5 gives StartRow 12 and 3 rows, copied
		/// into a zero-based array.
		/// </summary>
		private void PrzetworzKomorkiArkusza_ZapiszObszarDoExcela(WorksheetInfo arkusz, ExcelArea area, FormulasInfo formulas, Dimensions dimensions)
		{
			var iloscKolumn = dimensions.UpperCol - dimensions.LowerCol + 1;
			var iloscWierszy = dimensions.UpperRow - dimensions.LowerRow + 1;
			var newArea = area.Clone();
			newArea.StartRow += dimensions.LowerRow - formulas.Dimensions.LowerRow;
			newArea.StartColumn += dimensions.LowerCol - formulas.Dimensions.LowerCol;
			newArea.Rows = iloscWierszy;
			newArea.Columns = iloscKolumn;
			var newFormulas = new object[iloscWierszy, iloscKolumn];
			for (var ri = 0; ri < iloscWierszy; ri++)
			{
				for (var ci = 0; ci < iloscKolumn; ci++)
					newFormulas[ri, ci] = formulas.Formulas[dimensions.LowerRow + ri, dimensions.LowerCol + ci];
			}
			ModulStartowy.Connector.SetFormulasLocalWorksheet(arkusz.WorksheetObject, newArea, newFormulas);
		}

		private void PrzetworzKomorkiArkusza_ZamienObszarNaWartosci(WorksheetInfo arkusz, ExcelArea area,
			FormulasInfo formulas)
		{
			// Values are read before the formulas are cleared, so they hold the formulas' results;
			// the area is then blanked and those values written back.
			var vals = ModulStartowy.Connector.GetValuesWorksheet(arkusz.WorksheetObject, area);
			formulas.ClearFormulas();
			ModulStartowy.Connector.SetFormulasLocalWorksheet(arkusz.WorksheetObject, area, formulas.Formulas);
			ModulStartowy.Connector.SetValuesWorksheet(arkusz.WorksheetObject, area, vals);
		}

		/// <summary>
		/// Metoda przelicza, znalezione wcześniej funkcje. Do każdego znalezionego łańcucha dodawany
		/// jest "=", by być pewnym, że funkcje będą się przeliczały.
		/// </summary>
		private void PrzeliczZnalezioneFormuly(object tmpWorksheet, string tmpWorksheetName, int ixdavelFunctionsCount, List<FormulaInfo> formulasInfo)
		{
			// At most 255 formulas per row for the Excel 2003 connector type (its sheets have 256
			// columns) and 16000 otherwise (16,384 columns), so each batch row fits on one sheet
			// row.
			var ixdavelFunctionsCountOnce = ModulStartowy.Connector.Type == (ExcelConnector.ExcelConnector.ConnectorType.Excel2003) ? 255 : 16000;

			#region Przygotowanie obszaru, w którym będą przeliczane funkcje

			PostepPublikacji_ZmienKomunikat(Lang.GetMsg("PrzygotowanieFormulDoPrzeliczenia", tmpWorksheetName));
			// Ceiling division. Example: 600 chunks with 255 per row gives 2 full rows and a
			// remainder of 90, so 3 rows.
			var rows = ((ixdavelFunctionsCount/ixdavelFunctionsCountOnce) + ((ixdavelFunctionsCount%ixdavelFunctionsCountOnce == 0) ? 0 : 1));
			var formulas = new object[rows, ixdavelFunctionsCountOnce];

			var idx = 0;
			var nrwiersz = 0;
			foreach (var formulaInfo in formulasInfo)
			{
				var info = formulaInfo;
				foreach (var chunk in info.Chunks)
				{
					if (idx == ixdavelFunctionsCountOnce)
					{
						idx = 0;
						nrwiersz++;
					}

					// Each chunk becomes a standalone formula. Example: chunk "B(2)" gives
					// "=B(2)". Cells after the last chunk in the final row stay null.
					formulas[nrwiersz, idx] = "=" + info.Formula.Substring(chunk.IndexFrom, chunk.IndexTo - chunk.IndexFrom);
					idx++; 
				}
			}

			#endregion Przygotowanie obszaru, w którym będą przeliczane funkcje

			#region Przeliczanie formuł

			var functionCount = 0;
			var kontynuujPrzeliczanie = true;
			var zrodlaPrzeliczaneMimoBledu = new List<string>();
			// Counts calls and reports waiting progress. Its return value lets later functions run
			// only while no source has been refused.
			global::Ixdavel.BIHooks.PublikacjaBeforeHook +=
				(a, b) =>
					{
						functionCount++;
						PostepPublikacji_ZmienKomunikat(Lang.GetMsg("OczekiwanieNaPrzeliczenieFormul", functionCount,
							ixdavelFunctionsCount, tmpWorksheetName));
						return kontynuujPrzeliczanie;
					};

			global::Ixdavel.BIHooks.PublikacjaAfterHook +=
				(functionName, sourceName, success, connectionFailed) =>
					{
						// Only connection failures prompt. Each source is asked about once; OK
						// remembers the source and Cancel sets the flag that stops further work.
						if (success || !connectionFailed) return;
						if (zrodlaPrzeliczaneMimoBledu.Contains(sourceName)) return;
						if (
							MessageBox.Show(Lang.GetMsg("BladPrzeliczaniaCzyKontynuowac", sourceName), Lang.GetMsg("Ostrzezenie"),
								MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) ==
							DialogResult.OK)
						{
							zrodlaPrzeliczaneMimoBledu.Add(sourceName);
							return;
						}
						kontynuujPrzeliczanie = false;
					};

			var usedRange = ModulStartowy.Connector.GetUsedRange(tmpWorksheet);
			// The temporary block starts two rows below the last used row, leaving one empty row
			// between it and the data.
			var location = usedRange.StartRow + usedRange.Rows + 1;
			var area = new ExcelArea(ModulStartowy.Connector.RCNames, tmpWorksheetName, location, 1, rows, ixdavelFunctionsCountOnce);
			
			// wstawienie zestawu funkcji, do których wykryto funkcje IXDAVEL
			ModulStartowy.Connector.SetFormulasLocalWorksheet(tmpWorksheet, area, formulas);

			// odczyt po przeliczeniu
			var results = ModulStartowy.Connector.GetValuesWorksheet(tmpWorksheet, area);

			// skasowanie wstawionych wierszy z zestawem funkcji
			for (var rr = 0; rr < rows; rr++) ModulStartowy.Connector.DeleteRow(tmpWorksheet, new ExcelAddress(ModulStartowy.Connector.RCNames, tmpWorksheetName, location, 1));

			// usunięcie obsługi zdarzeń
			global::Ixdavel.BIHooks.ClearPublikacjaBeforeHook();
			// Both clear calls remove all handlers of these hooks, including the two lambdas added
			// above.
			global::Ixdavel.BIHooks.ClearPublikacjaAfterHook();

			#endregion Przeliczanie formuł

			#region Gdy wystąpił problem z połączeniem

			// Raised after the temporary rows and hooks are removed, so a refusal leaves the sheet
			// without the helper block.
			if (!kontynuujPrzeliczanie)
				throw new CancelledException();

			#endregion Gdy wystąpił problem z połączeniem

			#region Wstawienie przeliczonych formuł

			PostepPublikacji_ZmienKomunikat(Lang.GetMsg("WstawianiePrzeliczonychFormul", tmpWorksheetName));
			idx = 0;
			nrwiersz = 0;
			// The same traversal as the filling loop, so idx and nrwiersz point to each chunk's
			// own result cell. results is read with +1 because the values array starts at 1.
			foreach (var formulaInfo in formulasInfo)
			{
				var info = formulaInfo;

				var offset = 0;
				var oneChunkAtLeast = false;
				var pominReszte = false;
				foreach (var chunk in info.Chunks)
				{
					if (idx == ixdavelFunctionsCountOnce)
					{
						idx = 0;
						nrwiersz++;
					}

					// wynik przeliczenia funkcji
					var newResult = results[nrwiersz + 1, idx + 1];

					idx++;
					if (pominReszte) continue;

					// Text results are quoted and numbers inserted as text. Any other result stops
					// substitution for the rest of this formula, while idx still advances to keep
					// the alignment.
					if (newResult is string)
						newResult = "\"" + newResult + "\"";
					else if (!(newResult is double))
					{
						pominReszte = true;
						continue;
					}

					var res = newResult.ToString();
					var chunkLength = chunk.IndexTo - chunk.IndexFrom;
					var pos = chunk.IndexFrom + offset;
					info.Formula = info.Formula.Remove(pos, chunkLength);
					info.Formula = info.Formula.Insert(pos, res);
					oneChunkAtLeast = true;

					// wyznaczenie nowego przesunięcia, przydatne w przypadku, gdy
					// w formule jest wiele funkcji, które będą zastępowane
					// wynikami przeliczenia funkcji
					offset = offset + res.Length - chunkLength;
				}
				
				// ustawienie nowego tekstu formuły
				if (oneChunkAtLeast) info.AreaInfo.FormulasInfo.SetNewFormula(info.R, info.C, info.Formula);
			}

			#endregion Wstawienie przeliczonych formuł
		}

		#region Opcje dodatkowe

		/// <summary>
		/// Sprawdza, czy adres komórki jest prawidłowym adresem w formacie A1 lub R1C1
		/// </summary>
		/// <param name="address">Adres komórki</param>
		/// <returns>true, jeżeli adres jest prawidłowy</returns>
		public bool ValidateCellAddress(string address)
		{
			// Accepts an address when either the A1 or the R1C1 pattern matches.
			return ExcelConnector.ExcelConnector.RegexA1.IsMatch(address) || ExcelConnector.ExcelConnector.RegexR1C1.IsMatch(address);
		}

		/// <summary>
		/// Przechodzi po znakach przekazanej formuły. Wyszukuje adresów XlRC i A1, jednocześnie
		/// szuka nazw arkuszy i nazw skoroszytów. W przypadku odnalezienia adresu szuka
		/// odnośnika do innego arkusza/skoroszytu. Dwa odnośniki - do arkusza 
		/// oraz do skoroszytu lub innego arkusza skoroszytu można wyszukać jednocześnie.
		///
		/// Opis <paramref name="formula"/>:
		/// Parametr stanowi formułę, w której będą poszukiwane odnośniki.
		/// 
		/// Opis <paramref name="nazwyPozaArkuszem"/>:
		/// Lista nazw zdefiniowanych w pozostałych arkuszach skoroszytu.
		/// 
		/// Opis <paramref name="nazwyArkuszy"/>:
		/// Lista nazw arkuszy skoroszytu. 
		/// 
		/// Opis <paramref name="workbookLinks"/>:
		/// Zwrócenie wartości true oznacza, że w formule jest odwołanie do innego skoroszytu.
		/// 
		/// Opis <paramref name="worksheetLinks"/>:
		/// Zwrócenie wartości true oznacza, że w formule jest odwołanie do innego arkusza.
		/// </summary>
		public Dictionary<string, IxdavelLinkInfo> OpcjeDodatkowe_ParsujFormuleWPoszukiwaniuOdnosnikow(string formula, List<string> nazwyPozaArkuszem, List<string> nazwyArkuszy, out bool workbookLinks, out bool worksheetLinks)
		{
			workbookLinks = false;
			worksheetLinks = false;

			var links = new Dictionary<string, IxdavelLinkInfo>();
			bool quoteTail;
			var delimiters = new List<int>();

			#region Poszukiwanie ograniczników nazw arkuszy - '!'

			{
				// Counts '!' outside double-quoted text, so an exclamation mark inside a string
				// literal is not treated as a sheet separator.
				var quote = false;
				var aktIndex = -1;
				foreach (var c in formula)
				{
					aktIndex++;
					if (c == '"') quote = !quote;
					if (quote) continue;
					if (c == '!') delimiters.Add(aktIndex);
				}
			}

			#endregion  Poszukiwanie ograniczników nazw arkuszy - '!'

			#region Poszukiwanie odnośników - 'arkusz!RXCY' lub 'arkusz!A1'

			foreach (var delimiterIndex in delimiters)
			{
				if (delimiterIndex <= 0 || delimiterIndex >= formula.Length) throw new Exception("Nieprawidłowy indeks");

				var nazwaIndex = delimiterIndex;

				// A quote before '!' marks a quoted sheet name; the name is then read back to the
				// opening quote and keeps both quotes. An unquoted name ends at the nearest
				// parameter delimiter, which is excluded.
				quoteTail = (formula[delimiterIndex - 1] == '\'');

				if (!quoteTail && (ModulStartowy.Connector.FunctionParamsDelimiters.Contains(formula[delimiterIndex - 1])))
					continue;

				var posIndex = delimiterIndex - (quoteTail ? 2 : 1);

				for (; posIndex >= 0; posIndex--)
					if ((quoteTail && formula[posIndex] == '\'') || (!quoteTail && ModulStartowy.Connector.FunctionParamsDelimiters.Contains(formula[posIndex])))
					{
						nazwaIndex = posIndex;
						break;
					}

				var aktNazwa = formula.Substring(nazwaIndex + (quoteTail ? 0 : 1), delimiterIndex - nazwaIndex - (quoteTail ? 0 : 1));

				if (delimiterIndex >= formula.Length - 1) continue;

				// True for characters that cannot be part of an address; letters, digits, $, :, _
				// and . can.
				Func<char, bool> charsMatchAddress = (c) => (!char.IsLetterOrDigit(c) && c != '$' && c != ':' && c != '_' && c != '.');

				// po znaku '!' musi wystąpić znak adresu
				if(charsMatchAddress(formula[delimiterIndex + 1])) continue;

				posIndex = delimiterIndex + 2;

				// The first address character was checked above, so scanning starts at the one
				// after it. Example: "Dane!$A$1:B2)" gives the address "$A$1:B2".
				while (posIndex < formula.Length && !charsMatchAddress(formula[posIndex]))
					posIndex++;

				var indexTo = posIndex - 1;
				var adres = formula.Substring(delimiterIndex + 1, posIndex - delimiterIndex - 1);
				// worksheetLink is true when the name contains '[', which the next line counts as
				// a workbook reference.
				var worksheetLink = aktNazwa.Contains("[");

				// odwołanie do innego skoroszytu ('[...' lub nie występuje na liście arkuszy)
				var czyWorkbookLink = worksheetLink || (!nazwyArkuszy.Contains(aktNazwa) && !ValidateCellAddress(adres));
				workbookLinks = workbookLinks ? true : czyWorkbookLink;
				worksheetLinks = worksheetLinks || !czyWorkbookLink;

				// IndexFrom is the delimiter or opening-quote position and IndexTo is one past the
				// last address character. Duplicates with the same Address are kept once.
				var link = new IxdavelLinkInfo {IndexFrom = nazwaIndex, IndexTo = indexTo + 1, TargetSheet = aktNazwa, TargetRange = adres, IsWorkbookLink = czyWorkbookLink, IsWorksheetLink = !czyWorkbookLink };

				if (links.ContainsKey(link.Address))
					continue;

				links.Add(link.Address, link);
			}

			#endregion Poszukiwanie odnośników - 'arkusz!RXCY' lub 'arkusz!A1'

			#region Poszukiwanie odnośników - 'ArkuszRXCY' lub 'ArkuszA1'

			var foundWorksheetLinks = false;

			#region Funkcja pomocnicza (lokalna) - localFunction

			// Records a token that matches, ignoring case, a name defined on another sheet. Such a
			// link sets no TargetSheet, so PrzetworzZnalezioneLinki never matches it against
			// sheets to remove.
			Action<int, string> localFunction = (aktIndex, aktNazwa) => 
				{
					if (nazwyPozaArkuszem == null) return;

					aktNazwa = aktNazwa.ToLower();
					foreach (var sn in nazwyPozaArkuszem)
						if (sn.Equals(aktNazwa, StringComparison.InvariantCultureIgnoreCase))
						{
							var link = new IxdavelLinkInfo {IsWorksheetLink = true, TargetRange = aktNazwa, IndexTo = aktIndex, IndexFrom = aktIndex - aktNazwa.Length};

							if (links.ContainsKey(link.Address))
								continue;

							foundWorksheetLinks = true;	
							links.Add(link.Address, link);
						}
				};

			#endregion Funkcja pomocnicza (lokalna) - localFunction

			var chunk = "";		// wyszukiwany łańcuch
			quoteTail = false;	// czy to jest wyszukiwanie wewnątrz cudzysłowów?
			// Outside double quotes, letters, digits, '.' and '_' build a token. A parameter
			// delimiter or the last character passes it to localFunction; any other character
			// discards it.
			for (var iii = 0; iii < formula.Length; iii++)
			{
				var c = formula[iii];
				var ppc = (iii == 0) ? '!' : formula[iii - 1];

				if (c == '"')
				{
					quoteTail = !quoteTail;
					continue;
				}

				if (quoteTail)
					continue;

				if (chunk == "" && (c == '_' || char.IsLetter(c)) && ppc != '!' && ppc != ']')
				{
					chunk += c;
				}
				else if (char.IsLetterOrDigit(c) || c == '.' || c == '_')
				{
					chunk += c;
				}
				else if (ModulStartowy.Connector.FunctionParamsDelimiters.Contains(c) || iii == formula.Length - 1)
				{
					localFunction(iii, chunk);
					chunk = "";
				}
				else chunk = "";
			}

			// A token still open when the formula ends is checked with the formula length as its
			// end index.
			if (!String.IsNullOrEmpty(chunk))
				localFunction(formula.Length, chunk);

			#endregion Poszukiwanie odnośników - 'ArkuszRXCY' lub 'ArkuszA1'

			worksheetLinks = worksheetLinks || foundWorksheetLinks;

			return links;
		}

		/// <summary>
		/// Przechodzi po utworzonej przez funkcję (chyba) OpcjeDodatkowe_ParsujFormuleWPoszukiwaniuOdnosnikow
		/// tablicy linków. Po znalezieniu odnośnika do nazwy arkusza zawartego w parametrze arkuszeDoUsuniecia
		/// stwierdza, że funkcja odnosi się do arkusza (lub całego skoroszytu) do usunięcia występującego
		/// w parametrze <paramref name="arkuszeDoUsuniecia"/>.
		///
		/// Gdy znajdzie taki arkusz dalej sprawdza, to czy trzeba zamienic link na wartosć. Gdy tak:
		/// 1. Jeśli <paramref name="cutWorksheetLinks"/> wskazuje na odwołania wewnątrz 
		/// skoroszytu docelowego, usuwa powiązanie i zamienia wartość
		/// 2. Jeśli <paramref name="cutWorkbookLinks"/> wskazuje na odwołania do innych skoroszytów 
		/// niż skoroszyt docelowy (lub pomiędzy arkuszami docelowego skoroszytu) 
		/// usuwa powiązanie i zamienia wartość
		/// </summary>
		public bool OpcjeDodatkowe_PrzetworzZnalezioneLinki(
			Dictionary<string, IxdavelLinkInfo> links,
			object range,
			List<string> arkuszeDoUsuniecia,
			bool cutWorksheetLinks,
			bool cutWorkbookLinks)
		{
			// Without sheets to remove, the answer is just whether either enabled link kind was
			// detected.
			if (arkuszeDoUsuniecia == null || arkuszeDoUsuniecia.Count <= 0)
				return cutWorksheetLinks || cutWorkbookLinks;

			// sprawdzamy, czy dany link prowadzi do usuwanego arkusza/skoroszytu
			foreach (var link in links.Values)
				if (link.IsWorksheetLink)
				{
					if (String.IsNullOrEmpty(link.TargetSheet)) continue;

					// Quoted sheet names are compared without their quotes. Example: "'Dane 2'" is
					// looked up as "Dane 2".
					var na = (link.TargetSheet.StartsWith("'") && link.TargetSheet.EndsWith("'"))	// nazwa arkusza na to
						         ? link.TargetSheet.Substring(1, link.TargetSheet.Length - 2)
						         : link.TargetSheet;

					if (!arkuszeDoUsuniecia.Contains(na))
						continue;

					return true; // wszędzie zwraca true, bo robimy jedną z dwóch akcji, { TnijLaczaWewnatrzskoroszytowe || TnijLaczaMiedzyskoroszytowe } lub { TnijLaczaWewnatrzskoroszytowe && TnijLaczaMiedzyskoroszytowe }
				}

			// nie znaleziono żadnych odwołań do arkusza/skoroszytu do usuwania -	 sprawdź druga ewentualność, gdy usuwamy całe skoroszyty
			return cutWorksheetLinks || cutWorkbookLinks;
		}
		#endregion Opcje dodatkowe

		#region Inne metody

		/// <summary>
		/// Runs only after all sheets are processed, so formulas that read the removed sheets have
		/// already been handled. Any existing file at the target path is deleted before SaveAs.
		/// </summary>
		private void ZakonczPublikacje(object kopia)
		{
			#region Usunięcie zbędnych arkuszy i zapisanie pliku

			if (_arkuszeDoUsuniecia != null && _arkuszeDoUsuniecia.Count > 0)
				ModulStartowy.Connector.RemoveWorksheets(kopia, _arkuszeDoUsuniecia);

			if (File.Exists(_elementPublikacji.SciezkaPublikacjiZamienioneZnaczniki))
				File.Delete(_elementPublikacji.SciezkaPublikacjiZamienioneZnaczniki);
			ModulStartowy.Connector.SaveAs(kopia, _elementPublikacji.SciezkaPublikacjiZamienioneZnaczniki, ElementPublikacji.RozszerzenieFormatu(_elementPublikacji.FormatPublikacji));

			// Done after SaveAs, on the still-open copy.
			MenadzerDanychSkoroszytu.Instance.Usun(kopia);
			ModulStartowy.Connector.CustomDocumentProperties_DeleteAll(kopia);

			#endregion Usunięcie zbędnych arkuszy i zapisanie pliku
		}

		/// <summary>
		/// Metoda wywoływana przez PrzetworzKomorkiArkusza. Zwraca listę nazw zdefiniowanych
		/// w arkuszach z pominięciem aktualnie przetwarzanego arkusza.
		/// </summary>
		private List<string> UtworzListeNazwPozaArkuszem(WorksheetInfo arkusz)
		{
			// Skips the current sheet ignoring case. A sheet with no entry, or a null entry, in
			// _slownikNazw adds nothing.
			var nazwyPoza = new List<string>();
			foreach (var nazwaAr in _listaArkuszy)
			{
				// Pomijamy bieżący arkusz.
				if (nazwaAr.WorksheetName.Equals(arkusz.WorksheetName, StringComparison.InvariantCultureIgnoreCase))
					continue;
				if (_slownikNazw == null) continue;
				if (!_slownikNazw.ContainsKey(nazwaAr.WorksheetName)) continue;
				if (_slownikNazw[nazwaAr.WorksheetName] == null) continue;
				nazwyPoza.AddRange(_slownikNazw[nazwaAr.WorksheetName]);
			}
			return nazwyPoza;
		}

		/// <summary>
		/// Pobiera obszary komórek z formułami w poszczególnych arkuszach
		/// i zlicza wszystkie komórki tych obszarów.
		/// </summary>
		private void PobierzUzywaneObszary()
		{
			PostepPublikacji_UstalMaksymalnyPostep(_listaArkuszy.Count);

			var ii = 0;
			
			foreach (var arkusz in _listaArkuszy)
			{
				ii ++;
				// Every sheet gets a list, even an empty one, so the keys follow the 1-based sheet
				// positions used by PrzetworzArkusze.
				_usedCells.Add(ii, new List<ExcelArea>());

				// Only worksheets hold cells; other sheet types still get an empty list
				// so the 1-based indices stay aligned with _listaArkuszy.
				if (arkusz.WorksheetType != SheetType.XlWorksheet)	// Nie wszystkie typy arkuszy zawierają komórki
					continue;
				
				#region Pobranie danych z poszczególnych arkuszy

				// Only formula cells are collected; constants are never visited by cell
				// processing.
				var _using = ModulStartowy.Connector.GetUsedCellAreas(arkusz.WorksheetObject, arkusz.WorksheetName, ExcelConnector.ExcelConnector.XlCellType.xlCellTypeFormulas);

				if (_using == null) continue;

				foreach (var area in _using)
					_calkowitaIloscKomorek += area.Size;

				_usedCells[ii].AddRange(_using);

				#endregion Pobranie danych z poszczególnych arkuszy
			}
		}

		/// <summary>
		/// Funkcja pobiera informację o arkuszach z kopii skoroszytu. Następnie gdy
		/// publikujemy tylko niektóre arkusze (nie cały skoroszyt), to dodaje do listy
		/// do usunięcia arkusze, które nie mają być publikowane.
		/// </summary>
		private void PobierzInformacjeOArkuszach(object kopia)
		{
			// Pobranie informacji o arkuszach (nazwa, rupa arkusza):
			_listaArkuszy = ModulStartowy.Connector.GetWorksheetsInfo(kopia);
			foreach (var ai in _listaArkuszy)
				_nazwyArkuszy.Add(ai.WorksheetName);

			// Publishing the whole workbook, or having no sheet list, leaves nothing to remove.
			if (_elementPublikacji.PublikujCalySkoroszyt || _elementPublikacji.Arkusze == null)
				return;

			foreach (var ai in _listaArkuszy)
				if (!_elementPublikacji.Arkusze.Contains(ai.WorksheetName))
					_arkuszeDoUsuniecia.Add(ai.WorksheetName);
		}

		private object UtworzKopieSkoroszytu(out string sciezkaKopii)
		{
			// Only the file name from Path.GetTempFileName is used; the copy is placed in the
			// source workbook's folder.
			sciezkaKopii = Path.GetDirectoryName(ModulStartowy.Connector.GetWorkBookFullName(_skoroszyt)) + @"\" + Path.GetFileName(Path.GetTempFileName());

			if (File.Exists(sciezkaKopii))
				File.Delete(sciezkaKopii);

			var rozszerzenie = Path.GetExtension(ModulStartowy.Connector.GetWorkBookName(_skoroszyt));

			// ".tmp" is replaced by the source extension, or the lower-case default one. Example:
			// a source "Plan.xlsm" with temp name "tmpAB12.tmp" gives "tmpAB12.xlsm" beside it.
			sciezkaKopii = sciezkaKopii.Replace(".tmp", ((rozszerzenie != null) && rozszerzenie.StartsWith(".")) ? rozszerzenie : ModulStartowy.Connector.GetDefaultExtension().ToLower());

			if (File.Exists(sciezkaKopii))
				File.Delete(sciezkaKopii);

			return ModulStartowy.Connector.SaveCopy(_skoroszyt, sciezkaKopii);
		}

		/// <summary>
		/// Called throughout the loops, so a cancel request surfaces as CancelledException at the
		/// next check.
		/// </summary>
		private void PostepPublikacji_SprawdzAnulowanie()
		{
			if (_postepPublikacji != null && _postepPublikacji.Anulowano)
				throw new CancelledException();
		}

		/// <summary>
		/// These helpers do nothing when no progress object was given.
		/// </summary>
		private void PostepPublikacji_UstalMaksymalnyPostep(int index)
		{
			if (_postepPublikacji != null)
				_postepPublikacji.UstalMaksymalnyPostep(index);
		}

		private void PostepPublikacji_Next(int idx = 1)
		{
			if (_postepPublikacji != null)
				_postepPublikacji.Next(idx);
		}

		private void PostepPublikacji_ZmienKomunikat(string komunikat)
		{
			if (_postepPublikacji != null)
				_postepPublikacji.ZmienKomunikat(komunikat);
		}

		#endregion Inne metody

		#endregion Metody publiczne

		/// <summary>
		/// Holds an area's formula array with its bounds and the rows and columns touched by
		/// SetNewFormula, each listed once. Width and Height are bound differences, one less than
		/// the counts, and are only compared with each other.
		/// </summary>
		private class FormulasInfo
		{
			public readonly object[,] Formulas;
			public readonly Dimensions Dimensions;
			private readonly List<int> _changedRows = new List<int>();
			private readonly List<int> _changedCols = new List<int>();
			public List<int> ChangedRows { get { return _changedRows; } }
			public List<int> ChangedCols { get { return _changedCols; } }
			public int Width { get { return Dimensions.UpperCol - Dimensions.LowerCol; } }
			public int Height { get { return Dimensions.UpperRow - Dimensions.LowerRow; } }
			public FormulasInfo(object[,] formulas)
			{
				Formulas = formulas;
				Dimensions = new Dimensions(formulas);
			}
			public void ClearFormulas()
			{
				for (var i = Dimensions.LowerRow; i <= Dimensions.UpperRow; i++)
				{
					for (var j = Dimensions.LowerCol; j <= Dimensions.UpperCol; j++)
						Formulas[i, j] = "";
				}
				_changedRows.Clear();
				_changedRows.Clear();
			}
			/// <summary>
			/// Every change records its row and column, which later decide the bands written back
			/// to the sheet.
			/// </summary>
			public void SetNewFormula(int row, int col, object value)
			{
				Formulas[row,col] = value;
				if (!_changedCols.Contains(col)) _changedCols.Add(col);
				if (!_changedRows.Contains(row)) _changedRows.Add(row);
			}
		}

		/// <summary>
		/// Inclusive row and column bounds, either read from an array or given as a band of one.
		/// </summary>
		private class Dimensions
		{
			public readonly int LowerRow;
			public readonly int UpperRow;
			public readonly int LowerCol;
			public readonly int UpperCol;
			public Dimensions(object[,] array)
			{
				LowerRow = array.GetLowerBound(0);
				LowerCol = array.GetLowerBound(1);
				UpperRow = array.GetUpperBound(0);
				UpperCol = array.GetUpperBound(1);
			}

			public Dimensions(int lowerRow, int upperRow, int lowerCol, int upperCol)
			{
				LowerRow = lowerRow;
				UpperRow = upperRow;
				LowerCol = lowerCol;
				UpperCol = upperCol;
			}
		}

		/// <summary>
		/// Links an Excel area to its formula array so the batch results reach the right array.
		/// </summary>
		private class AreaInfo
		{
			public ExcelArea ExcelArea;
			public FormulasInfo FormulasInfo;
		}

		/// <summary>
		/// One cell found to contain listed functions. R and C are indices in the area's formula
		/// array, and Chunks are the function spans inside Formula.
		/// </summary>
		private class FormulaInfo
		{
			public AreaInfo AreaInfo;
			public int R;
			public int C;
			public string Formula;
			public List<IxdavelFunctionInfo> Chunks;
		}
	}
}
