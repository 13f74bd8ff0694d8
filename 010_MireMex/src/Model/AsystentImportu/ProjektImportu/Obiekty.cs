using System;
using System.Xml;
using System.Collections.Generic;
using System.IO;
using Lib;
using Lib.Serializer;
using static MireMex.Model.AsystentImportu.ProjektAsystentaImportu.StrukturaModelu;
using MireMex.Model.Serwery;

namespace MireMex.Model.AsystentImportu.ProjektImportu {

	/// <summary>
	/// Obiekt pliku, którego wartość jest segmentem nazwy pliku.
	/// </summary>
	public class ObiektPlikuSegment : ObiektPliku, IXmlSerializable {

		/// <summary>
		/// Numer segmentu w nazwie pliku.
		/// </summary>
		private int indeksSegmentu;

		/// <summary>
		/// Indeks pierwszego znaku od którego numeracja wystąpień mapowanego segmentu.
		/// </summary>
		private int indeksStartowySegmentu;

		/// <summary>
		/// Indeks ostatniego znaku od którego numeracja wystąpień mapowanego segmentu.
		/// </summary>
		private int indeksKoncowySegmentu;

		/// <summary>
		/// Wartość właściwości, zwracająca rodzaj mapowania: segment nazwy pliku przypisany do mapowanej kolumny.
		/// </summary>
		public override RodzajMapowaniaEnum RodzajMapowania {
			get {
				return RodzajMapowaniaEnum.segment;
			}
		}

		/// <summary>
		/// Zwraca numer segmentu w nazwie pliku.
		/// </summary>
		public int IndeksSegmentu {
			get {
				return indeksSegmentu;
			}
		}

		/// <summary>
		/// Zwraca indeks pierwszego znaku od którego numeracja wystąpień mapowanego segmentu.
		/// </summary>
		public int IndeksStartowySegmentu {
			get {
				return indeksStartowySegmentu;
			}
		}

		/// <summary>
		/// Zwraca indeks ostatniego znaku od którego numeracja wystąpień mapowanego segmentu.
		/// </summary>
		public int IndeksKoncowySegmentu {
			get {
				return indeksKoncowySegmentu;
			}
		}

		/// <summary>
		/// Tworzy nową instancję obiektu.
		/// <param name="indeksSegmentu">Numer segmentu w nazwie pliku.</param>
		/// <param name="indeksStartowySegmentu">Indeks pierwszego znaku od którego numeracja wystąpień mapowanego segmentu.</param>
		/// <param name="indeksKoncowySegmentu">Indeks ostatniego znaku od którego numeracja wystąpień mapowanego segmentu.</param>
		/// </summary>
		public ObiektPlikuSegment(int indeksSegmentu, int indeksStartowySegmentu, int indeksKoncowySegmentu) {
			this.indeksSegmentu = indeksSegmentu;
			this.indeksStartowySegmentu = indeksStartowySegmentu;
			this.indeksKoncowySegmentu = indeksKoncowySegmentu;
		}

		/// <summary>
		/// Wypełnia przekazany węzeł danymi obiektu w formacie XML.
		/// </summary>
		/// <param name="doc">Dokument XML.</param>
		/// <param name="node">Węzeł XML do wypełnienia.</param>
		public void Serialize(XmlSerializer doc, XmlNode node) {

			// The "typ" attribute holds the full class name, so renaming this class or its
			// namespace breaks loading of saved projects unless the reader handles the old name.
			doc.CreateAttribute(node, "typ", typeof(ObiektPlikuSegment).FullName);

			doc.CreateNode(node, "indeksSegmentu", indeksSegmentu);
			doc.CreateNode(node, "indeksStartowySegmentu", indeksStartowySegmentu);
			doc.CreateNode(node, "indeksKoncowySegmentu", indeksKoncowySegmentu);
		}

		/// <summary>
		/// Zwraca nową instancję obiektu na podstawie informacji w przekazanym węźle zapisanym w formacie XML.
		/// <param name="parentObject">Obiekt nadrzędny w stosunku do tworzonego.</param>
		/// <param name="doc">Dokument XML.</param>
		/// <param name="node">Węzeł XML z danymi obiektu.</param>
		/// <returns>Nowa instancja obiektu.</returns>
		/// </summary>
		public static ObiektPlikuSegment Deserialize(object parentObject, XmlSerializer doc, XmlNode node) {
			return new ObiektPlikuSegment(
					doc.GetAsInt(node, "indeksSegmentu"),
					doc.GetAsInt(node, "indeksStartowySegmentu"),
					doc.GetAsInt(node, "indeksKoncowySegmentu")
					);
		}

	}


	/// <summary>
	/// Obiekt pliku, którego wartością jest stała wartość.
	/// </summary>
	public class ObiektPlikuStalaWartosc : ObiektPliku, IXmlSerializable {

		/// <summary>
		/// Zawartość pliku, przypisana do kolumny bazy danych, zdefiniowana jako stała wartość.
		/// </summary>
		private string mapowanaWartosc;

		/// <summary>
		/// Wartość właściwości, zwracająca rodzaj mapowania: stała wartość przypisana do mapowanej kolumny.
		/// </summary>
		public override RodzajMapowaniaEnum RodzajMapowania {
			get {
				return RodzajMapowaniaEnum.wartoscStala;
			}
		}

		/// <summary>
		/// Zwraca zawartość pliku, przypisaną do kolumny bazy danych, zdefiniowaną jako stała wartość.
		/// </summary>
		public string MapowanaWartosc {
			get {
				return mapowanaWartosc;
			}
		}

		/// <summary>
		/// Tworzy nową instancję obiektu.
		/// <param name="mapowanaWartosc">Zawartość pliku, przypisana do kolumny bazy danych, zdefiniowana jako stała wartość..</param>
		/// </summary>
		public ObiektPlikuStalaWartosc(string mapowanaWartosc) {
			this.mapowanaWartosc = mapowanaWartosc;
		}

		/// <summary>
		/// Wypełnia przekazany węzeł danymi obiektu w formacie XML.
		/// </summary>
		/// <param name="doc">Dokument XML.</param>
		/// <param name="node">Węzeł XML do wypełnienia.</param>
		public void Serialize(XmlSerializer doc, XmlNode node) {

			// The same type-name rule applies as for the segment mapping: the saved "typ" value
			// depends on the class's full name.
			doc.CreateAttribute(node, "typ", typeof(ObiektPlikuStalaWartosc).FullName);

			doc.CreateNode(node, "mapowanaWartosc", mapowanaWartosc);
		}

		/// <summary>
		/// Zwraca nową instancję obiektu na podstawie informacji w przekazanym węźle zapisanym w formacie XML.
		/// <param name="parentObject">Obiekt nadrzędny w stosunku do tworzonego.</param>
		/// <param name="doc">Dokument XML.</param>
		/// <param name="node">Węzeł XML z danymi obiektu.</param>
		/// <returns>Nowa instancja obiektu.</returns>
		/// </summary>
		public static ObiektPlikuStalaWartosc Deserialize(object parentObject, XmlSerializer doc, XmlNode node) {
			return new ObiektPlikuStalaWartosc(
				doc.GetAsString(node, "mapowanaWartosc")
				);
		}

	}

	/// <summary>
	/// Klasa przechowująca informację o miejscu przechowywania pliku/plików z danymi źródłowymi importu oraz zawiera metody archiwizacji.
	/// </summary>
	public class ZrodloDanych : IXmlSerializable {

		/// <summary>
		/// Menadżer translacji klasy.
		/// </summary>
		public static readonly IManagerJezykow Lang = MenadzerJezykow.ForClass(typeof(ZrodloDanych));

		/// <summary>
		/// Zwraca/ustawia ścieżkę do katalogu z plikami danych źródłowych.
		/// </summary>
		private string _katalog;

		/// <summary>
		/// Zwraca wartość określającą czy docelowo plik po wykonaniu zmiany będzie archiwizowany.
		/// </summary>
		private bool _archiwizujPliki;

		// pola tylko do odczytu

		/// <summary>
		/// Zwraca wartość określającą czy plik zawiera nagłówki kolumn zawierające z nazwy mapowanych kolumn.
		/// </summary>
		private readonly bool _saNaglowkiKolumn;

		/// <summary>
		/// Zwraca wartość określającą czy konieczne jest pobranie informacji o mapowaniu z nazwy pliku.
		/// </summary>
		private readonly bool _mapujNazwePliku;

		/// <summary>
		/// Zwraca wartość określającą czy nazwa pliku skłąda się z kolejnych segmentów oddzielonych znakiem.
		/// </summary>
		private readonly bool _nazwaPlikuDzielonaNaSegmenty;

		/// <summary>
		/// Zwraca separator pomiędzy kolejnymi segmentami nazwy pliku.
		/// </summary>
		private readonly string _znakPodzialuNaSegmenty;

		/// <summary>
		/// Zwraca symbol znaku dziesiętnego pocyzbowego dla kolumn wartości typu decimal w pliku.
		/// </summary>
		private readonly ZnakDziesietny _symbolZnakuDziesietnego;

		/// <summary>
		/// Zwraca nazwę filtra zdefiniowanego w mapowaniu wartości typu date na typ tekstowy.
		/// </summary>
		private readonly string _nazwaFiltra;

		/// <summary>
		/// Zwraca ścieżkę do katalogu z plikami danych źródłowych.
		/// </summary>
		public string Katalog {
			get {
				return _katalog;
			}
			set {
				_katalog = value;
			}
		}

		/// <summary>
		/// Zwraca wartość określającą czy docelowo plik po wykonaniu zmiany będzie archiwizowany.
		/// </summary>
		public bool ArchiwizujPliki {
			get {
				return _archiwizujPliki;
			}
			set {
				_archiwizujPliki = value;
			}
		}

		/// <summary>
		/// Zwraca wartość określającą czy plik zawiera nagłówki kolumn zawierające z nazwy mapowanych kolumn.
		/// </summary>
		public bool SaNaglowkiKolumn {
			get {
				return _saNaglowkiKolumn;
			}
		}

		/// <summary>
		/// Zwraca wartość określającą czy konieczne jest pobranie informacji o mapowaniu z nazwy pliku.
		/// </summary>
		public bool MapujNazwePliku {
			get {
				return _mapujNazwePliku;
			}
		}

		/// <summary>
		/// Zwraca wartość określającą czy nazwa pliku skłąda się z kolejnych segmentów oddzielonych znakiem.
		/// </summary>
		public bool NazwaPlikuDzielonaNaSegmenty {
			get {
				return _nazwaPlikuDzielonaNaSegmenty;
			}
		}

		/// <summary>
		/// Zwraca separator pomiędzy kolejnymi segmentami nazwy pliku.
		/// </summary>
		public string ZnakPodzialuNaSegmenty {
			get {
				return _znakPodzialuNaSegmenty;
			}
		}

		/// <summary>
		/// Zwraca symbol znaku dziesiętnego pocyzbowego dla kolumn wartości typu decimal w pliku.
		/// </summary>
		public ZnakDziesietny SymbolZnakuDziesietnego {
			get {
				return _symbolZnakuDziesietnego;
			}
		}

		/// <summary>
		/// Zwraca nazwę filtra zdefiniowanego w mapowaniu wartości typu date na typ tekstowy.
		/// </summary>
		public string NazwaFiltra {
			get {
				return _nazwaFiltra;
			}
		}

		/// <summary>
		/// Prefiks do nazwy archiwum.
		/// </summary>
		private string _archiwumPrefix = null;

		/// <summary>
		/// Tworzy nową instancje klasy ZrodloDanych, wypełnia jej pola przekazanymi wartościami.
		/// <param name="katalog">Ścieżka do katalogu z plikami danych źródłowych.</param>
		/// <param name="archiwizujPliki">Informacja o tym czy plik po wykonaniu zmiany ma być archiwizowany.</param>
		/// <param name="saNaglowkiKolumn">Informacja o tym czy plik zawiera nagłówki kolumn zawierające z nazwy mapowanych kolumn.</param>
		/// <param name="mapujNazwePliku">Informacja o tym czy konieczne jest pobranie informacji o mapowaniu z nazwy pliku.</param>
		/// <param name="nazwaPlikuDzielonaNaSegmenty">Informacja o tym czy nazwa pliku skłąda się z kolejnych segmentów oddzielonych znakiem.</param>
		/// <param name="znakPodzialuNaSegmenty">Separator pomiędzy kolejnymi segmentami nazwy pliku ('-', '_' lub spacja).</param>
		/// <param name="symbolZnakuDziesietnego">Symbol znaku dziesiętnego pocyzbowego dla kolumn wartości typu decimal w pliku.</param>
		/// <param name="nazwaFiltra">Nazwa filtra zdefiniowanego w mapowaniu wartości typu date na typ tekstowy.</param>
		/// </summary>
		public ZrodloDanych(string katalog, bool archiwizujPliki, bool saNaglowkiKolumn, bool mapujNazwePliku, bool nazwaPlikuDzielonaNaSegmenty, string znakPodzialuNaSegmenty, ZnakDziesietny symbolZnakuDziesietnego, string nazwaFiltra) {

			//ustawienie wartości pól
			_katalog = katalog;
			_archiwizujPliki = archiwizujPliki;
			_saNaglowkiKolumn = saNaglowkiKolumn;
			_mapujNazwePliku = mapujNazwePliku;
			_nazwaPlikuDzielonaNaSegmenty = nazwaPlikuDzielonaNaSegmenty;
			_znakPodzialuNaSegmenty = znakPodzialuNaSegmenty;
			_symbolZnakuDziesietnego = symbolZnakuDziesietnego;
			_nazwaFiltra = nazwaFiltra;
		}

		/// <summary>
		/// Tworzy w katalogu ze źródłowymi plikami katalog do archiwizacji.
		/// </summary>
		public void UtworzKatalogArchiwum() {

			//pobranie nazwy katalogu archiwum z translacji
			string katalogArchiwum = Lang.GetMsg("NazwaKataloguArchiwum");

			//nie trzeba archiwizować plików
			if (!_archiwizujPliki) return;

			//przygotowanie prefiksu archiwum zgodnie z właściwą formą
			_archiwumPrefix = DateTime.Now.ToString("yyyy-MM-dd") + "_" + DateTime.Now.ToString("HH-mm-ss");

			//tworzenie katalogu archiwum
			try {
				// The archive folder name comes from the translation table, so the same key must
				// resolve to the same text here and in PrzeniesPlikDoArchiwum; a different
				// language between the two calls would move files to a folder that was never
				// created.
				if (!Directory.Exists(_katalog + "\\" + katalogArchiwum + "\\")) Directory.CreateDirectory(_katalog + "\\" + katalogArchiwum + "\\");
			} catch (Exception e) {
				Log.Add(GetType(), Lib.LogObjects.Kategoria.Error, "Wystąpił błąd podczas tworzenia katalogu archiwum", e);
				// Clearing the prefix after a failed create turns every later
				// PrzeniesPlikDoArchiwum call into a no-op, so source files stay in place instead
				// of being moved into a missing folder.
				_archiwumPrefix = null;
			}
		}

		/// <summary>
		/// Przenosi przekazany plik do katalogu archiwum.
		/// </summary>
		/// <param name="plik">Pełna ścieżka do przenoszonego pliku.</param>
		public void PrzeniesPlikDoArchiwum(string plik) {

			//sprawdzenie czy archiwizowanie plików jest włączone
			if (_archiwizujPliki && !string.IsNullOrEmpty(_archiwumPrefix)) {

				//nazwa pliku bez katalogu
				string nazwaPliku = null;

				//nazwa katalogu archiwum
				string katalogArchiwum = Lang.GetMsg("NazwaKataloguArchiwum");

				//pobranie nazwy pliku
				try {
					// Path.GetFileName can throw on a path with invalid characters; the file is
					// then logged and skipped, without an attempt to move it.
					nazwaPliku = Path.GetFileName(plik);
				} catch (Exception e) {
					Log.Add(GetType(), Lib.LogObjects.Kategoria.Error, String.Format("Wystąpił błąd podczas pobierania nazwy pliku, przenoszony plik: {0}", plik), e);
					return;
				}

				//przenoszenie pliku
				try {
					// The target name is prefix, underscore, original name, so a run started at
					// 14:05:09 on 2024-03-01 moves "a.csv" to "2024-03-01_14-05-09_a.csv" inside
					// the archive folder. File.Move throws if that target already exists; the
					// exception is only logged and the file stays where it was.
					File.Move(plik, _katalog + "\\" + katalogArchiwum + "\\" + _archiwumPrefix + "_" + nazwaPliku);
				} catch (Exception e) {
					Log.Add(GetType(), Lib.LogObjects.Kategoria.Error, String.Format("Wystąpił błąd podczas przenoszenia plików do archiwum, przenoszony plik: {0}, katalog docelowy: {1}", plik, _katalog + "\\" + katalogArchiwum + "\\" + _archiwumPrefix + "_" + nazwaPliku), e);
				}
			}
		}

		/// <summary>
		/// Wypełnia przekazany węzeł danymi obiektu w formacie XML.
		/// </summary>
		/// <param name="doc">Dokument XML.</param>
		/// <param name="node">Węzeł XML do wypełnienia.</param>
		public void Serialize(XmlSerializer doc, XmlNode node) {
			doc.CreateNode(node, "katalog", _katalog);
			doc.CreateNode(node, "archiwizujPliki", _archiwizujPliki);
			doc.CreateNode(node, "saNaglowkiKolumn", _saNaglowkiKolumn);
			doc.CreateNode(node, "mapujNazwePliku", _mapujNazwePliku);
			doc.CreateNode(node, "nazwaPlikuDzielonaNaSegmenty", _nazwaPlikuDzielonaNaSegmenty);
			doc.CreateNode(node, "znakPodzialuNaSegmenty", _znakPodzialuNaSegmenty);
			// The enum is written through CreateNode, and Deserialize parses it back by member
			// name, so renaming a ZnakDziesietny member breaks files saved earlier.
			doc.CreateNode(node, "symbolZnakuDziesietnego", _symbolZnakuDziesietnego);
			doc.CreateNode(node, "nazwaFiltra", _nazwaFiltra);
		}

		/// <summary>
		/// Zwraca nową instancję obiektu na podstawie informacji w przekazanym węźle zapisanym w formacie XML.
		/// <param name="parentObject">Obiekt nadrzędny w stosunku do tworzonego.</param>
		/// <param name="doc">Dokument XML.</param>
		/// <param name="node">Węzeł XML z danymi obiektu.</param>
		/// <returns>Nowa instancja obiektu.</returns>
		/// </summary>
		public static ZrodloDanych Deserialize(object parentObject, XmlSerializer doc, XmlNode node) {
			return new ZrodloDanych(
				doc.GetAsString(node, "katalog"),
				doc.GetAsBool(node, "archiwizujPliki"),
				doc.GetAsBool(node, "saNaglowkiKolumn"),
				doc.GetAsBool(node, "mapujNazwePliku"),
				doc.GetAsBool(node, "nazwaPlikuDzielonaNaSegmenty"),
				doc.GetAsString(node, "znakPodzialuNaSegmenty"),
				(ZnakDziesietny)Enum.Parse(typeof(ZnakDziesietny), doc.GetAsString(node, "symbolZnakuDziesietnego", "przecinek")),
				doc.GetAsString(node, "nazwaFiltra")
				);
		}
	}

	/// <summary>
	/// Klasa mapująca pole pliku z polem obiektu bazy danych.
	/// </summary>
	public class Mapowanie : IXmlSerializable {

		/// <summary>
		/// Zwraca obiekt pliku mapowany na kolumnę bazy danych.
		/// </summary>
		private ObiektPliku obiektPliku;

		/// <summary>
		/// Zwraca kolumnę bazy danych mapowaną na obiekt pliku.
		/// </summary>
		private ObiektBazyDanych obiektBazyDanych;

		/// <summary>
		/// Zwraca obiekt pliku mapowany na kolumnę bazy danych.
		/// </summary>
		public ObiektPliku ObiektPliku {
			get {
				return obiektPliku;
			}
		}

		/// <summary>
		/// Zwraca kolumnę bazy danych mapowaną na obiekt pliku.
		/// </summary>
		public ObiektBazyDanych ObiektBazyDanych {
			get {
				return obiektBazyDanych;
			}
		}

		/// <summary>
		/// Tworzy nową instancję obiektu.
		/// <param name="obiektPliku">Obiekt pliku mapowany na obiekt bazowy</param>
		/// <param name="obiektBazyDanych">Obiekt bazowy mapowany na obiekt pliku</param>
		/// </summary>
		public Mapowanie(ObiektPliku obiektPliku, ObiektBazyDanych obiektBazyDanych) {
			this.obiektPliku = obiektPliku;
			this.obiektBazyDanych = obiektBazyDanych;
		}

		/// <summary>
		/// Wypełnia przekazany węzeł danymi obiektu w formacie XML.
		/// </summary>
		/// <param name="doc">Dokument XML.</param>
		/// <param name="node">Węzeł XML do wypełnienia.</param>
		public void Serialize(XmlSerializer doc, XmlNode node) {
			doc.CreateNode(node, "obiektPliku", obiektPliku);
			doc.CreateNode(node, "obiektBazyDanych", obiektBazyDanych);
		}

		/// <summary>
		/// Zwraca nową instancję obiektu na podstawie informacji w przekazanym węźle zapisanym w formacie XML.
		/// <param name="parentObject">Obiekt nadrzędny w stosunku do tworzonego.</param>
		/// <param name="doc">Dokument XML.</param>
		/// <param name="node">Węzeł XML z danymi obiektu.</param>
		/// <returns>Nowa instancja obiektu.</returns>
		/// </summary>
		public static Mapowanie Deserialize(object parentObject, XmlSerializer doc, XmlNode node) {
			// A null node yields a null entry, which ProjektImportu.Deserialize still adds to the
			// mapping list, so callers of MapowaneKolumny may find null elements.
			if (node == null) return null;
			return new Mapowanie(
					ObiektPliku.Deserialize(null, doc, doc.GetChild(node, "obiektPliku")),
					ObiektBazyDanych.Deserialize(null, doc, doc.GetChild(node, "obiektBazyDanych"))
					);
		}
	}

	/// <summary>
	/// Klasa przechowuje parametry projektu importu: ustawienia połączenia z plikiem, przypisanie kolumn z pliku do kolumn w bazie.
	/// </summary>
	public class ProjektImportu : IXmlSerializable {

		/// <summary>
		/// Zwraca informację o miejscu przechowywania plików oraz o strukturze plików, numerach kolumn i nagłówkach itp.
		/// </summary>
		private ZrodloDanych zrodloDanych;

		/// <summary>
		/// Zwraca przypisane do siebie kolumny plików oraz kolumny tabeli docelowej.
		/// </summary>
		private List<Mapowanie> mapowaneKolumny;

		/// <summary>
		/// Zwraca informację o serwerze danych i tabeli docelowej.
		/// </summary>
		private MiejsceDocelowe miejsceDocelowe;

		/// <summary>
		/// Zwraca informację o miejscu przechowywania plików oraz o strukturze plików, numerach kolumn i nagłówkach itp.
		/// </summary>
		public ZrodloDanych ZrodloDanych {
			get {
				return zrodloDanych;
			}
		}

		/// <summary>
		/// Zwraca przypisane do siebie kolumny plików oraz kolumny tabeli docelowej.
		/// </summary>
		public List<Mapowanie> MapowaneKolumny {
			get {
				return mapowaneKolumny;
			}
		}

		/// <summary>
		/// Zwraca informację o serwerze danych i tabeli docelowej.
		/// </summary>
		public MiejsceDocelowe MiejsceDocelowe {
			get {
				return miejsceDocelowe;
			}
		}

		/// <summary>
		/// Tworzy nową instancję projektu asystenta importu, wypełnia jego pola instancjami obiektów przekazanych w postaci argumentów.
		/// <param name="zrodloDanych">Informacja o miejscu przechowywania plików oraz o strukturze plików, numerach kolumn i nagłówkach itp.</param>
		/// <param name="miejsceDocelowe">Informacja o serwerze danych i tabeli docelowej.</param>
		/// </summary>
		public ProjektImportu(ZrodloDanych zrodloDanych, MiejsceDocelowe miejsceDocelowe) {
			this.zrodloDanych = zrodloDanych;
			this.miejsceDocelowe = miejsceDocelowe;
			// The mapping list is always created empty; Deserialize fills it afterwards through
			// the private field.
			mapowaneKolumny = new List<Mapowanie>();
		}

		/// <summary>
		/// Zwraca projekt importu w postaci obiektu XmlSerializer.
		/// </summary>
		public XmlSerializer Serialize() {

			// Builds a standalone document with "projekt" as its root; ProjektImportuFK embeds its
			// OuterXml as text.
			XmlSerializer doc = new XmlSerializer();
			XmlNode node = doc.CreateNode(null, "projekt");

			doc.CreateNode(node, "zrodloDanych", this.zrodloDanych);
			doc.CreateNode(node, "mapowania", this.mapowaneKolumny);
			doc.CreateNode(node, "miejsceDocelowe", this.miejsceDocelowe);

			return doc;
		}

		/// <summary>
		/// Wypełnia przekazany węzeł danymi obiektu w formacie XML.
		/// </summary>
		/// <param name="doc">Dokument XML.</param>
		/// <param name="node">Węzeł XML do wypełnienia.</param>
		public void Serialize(XmlSerializer doc, XmlNode node) {
			doc.CreateNode(node, "zrodloDanych", this.zrodloDanych);
			doc.CreateNode(node, "mapowania", this.mapowaneKolumny);
			doc.CreateNode(node, "miejsceDocelowe", this.miejsceDocelowe);
		}

		/// <summary>
		/// Zwraca instancję projektu asystenta importu na podstawie danych w postaci tekstu xml.
		/// <param name="xml">Dokument XML w postaci tekstowej.</param>
		/// </summary>
		public static ProjektImportu Deserialize(string xml) {

			XmlSerializer doc = new XmlSerializer();
			doc.LoadXml(xml);
			// The first child node of the loaded document is taken as the project root, so an XML
			// declaration or comment placed before the root element would be picked up here
			// instead.
			XmlNode node = doc.ChildNodes[0];

			ProjektImportu projekt = new ProjektImportu(
					ZrodloDanych.Deserialize(null, doc, doc.GetChild(node, "zrodloDanych")),
					MiejsceDocelowe.Deserialize(null, doc, doc.GetChild(node, "miejsceDocelowe"))
				);

			// A missing "mapowania" element is allowed and leaves the list empty; each child node
			// becomes one mapping in document order.
			XmlNode mapowania = doc.GetChild(node, "mapowania");
			if (mapowania != null) {
				// ChildNodes also includes text and comment nodes, and each of them is passed on
				// to Mapowanie.Deserialize as well.
				foreach (XmlNode child in mapowania.ChildNodes)
					projekt.mapowaneKolumny.Add(Mapowanie.Deserialize(projekt, doc, child));
			}

			return projekt;
		}

		/// <summary>
		/// Zwraca nową instancję obiektu na podstawie informacji w przekazanym węźle zapisanym w formacie XML.
		/// <param name="parentObject">Obiekt nadrzędny w stosunku do tworzonego.</param>
		/// <param name="doc">Dokument XML.</param>
		/// <param name="node">Węzeł XML z danymi obiektu.</param>
		/// <returns>Nowa instancja obiektu.</returns>
		/// </summary>
		public static ProjektImportu Deserialize(object parentObject, XmlSerializer doc, XmlNode node) {
			ProjektImportu projekt = new ProjektImportu(
					ZrodloDanych.Deserialize(null, doc, doc.GetChild(node, "zrodloDanych")),
					MiejsceDocelowe.Deserialize(null, doc, doc.GetChild(node, "miejsceDocelowe"))
				);

			XmlNode mapowania = doc.GetChild(node, "mapowania");
			if (mapowania != null) {
				foreach (XmlNode child in mapowania.ChildNodes)
					projekt.mapowaneKolumny.Add(Mapowanie.Deserialize(projekt, doc, child));
			}

			return projekt;
		}
	}

	/// <summary>
	/// Klasa przechowuje projekty importu obrotów i transakcji oraz serwer danych.
	/// </summary>
	public class ProjektImportuFK : IXmlSerializable {

		/// <summary>
		/// Zwraca serwer danych na którym zainstalowana jest baza danych oraz ustawienia połączenia z nią.
		/// </summary>
		private ISerwerDanych serwerDanych;

		/// <summary>
		/// Zwraca parametry projektu transformacji obrotów.
		/// </summary>
		private ProjektImportu obroty;

		/// <summary>
		/// Zwraca parametry projektu transformacji transakcji.
		/// </summary>
		private ProjektImportu transakcje;

		/// <summary>
		/// Zwraca/ustawia serwer danych na którym zainstalowana jest baza danych oraz ustawienia połączenia z nią.
		/// </summary>
		public ISerwerDanych SerwerDanych {
			get {
				return serwerDanych;
			}
			set {
				serwerDanych = value;
			}
		}

		/// <summary>
		/// Zwraca/ustawia parametry projektu transformacji obrotów.
		/// </summary>
		public ProjektImportu Obroty {
			get {
				return obroty;
			}
			set {
				obroty = value;
			}
		}

		/// <summary>
		/// Zwraca/ustawia parametry projektu transformacji transakcji.
		/// </summary>
		public ProjektImportu Transakcje {
			get {
				return transakcje;
			}
			set {
				transakcje = value;
			}
		}

		/// <summary>
		/// Inicjalizuje nową instancję obiektu ProjektImportuFK.
		/// </summary>
		public ProjektImportuFK(ISerwerDanych serwerDanych, ProjektImportu obroty, ProjektImportu transakcje) {
			this.serwerDanych = serwerDanych;
			this.obroty = obroty;
			this.transakcje = transakcje;
		}

		/// <summary>
		/// Tworzy instancję klasy XmlSerializer i wypełnia ją serwerem danych oraz parametrami projektów importu obrotów i transakcji.
		/// </summary>
		public XmlSerializer Serialize() {

			XmlSerializer doc = new XmlSerializer();
			XmlNode node = doc.CreateNode(null, "zrodloFK");

			doc.CreateNode(node, "serwerDanych", this.serwerDanych);
			// Obroty and transakcje are written as the OuterXml text of a separate document, and
			// the string overload of Deserialize reads them back the same way through
			// ProjektImportu.Deserialize(string). The node-based Serialize below nests them as
			// objects instead, so each format has to be read by its matching Deserialize overload.
			doc.CreateNode(node, "obroty", this.obroty.Serialize().OuterXml);
			doc.CreateNode(node, "transakcje", this.transakcje.Serialize().OuterXml);

			return doc;
		}

		/// <summary>
		/// Wypełnia przekazany węzeł danymi obiektu w formacie XML.
		/// </summary>
		/// <param name="doc">Dokument XML.</param>
		/// <param name="node">Węzeł XML do wypełnienia.</param>
		public void Serialize(XmlSerializer doc, XmlNode node) {
			doc.CreateNode(node, "serwerDanych", this.serwerDanych);
			// Unlike the parameterless Serialize, this writes the sub-projects as nested nodes,
			// and null obroty or transakcje are handed to CreateNode unchanged.
			doc.CreateNode(node, "obroty", this.obroty);
			doc.CreateNode(node, "transakcje", this.transakcje);
		}

		/// <summary>
		/// Zwraca serwer danych oraz parametry projektów importu obrotów i transakcji przekazane w formie tekstu xml.
		/// </summary>
		/// <param name="xml">Dokument XML w postaci tekstowej.</param>
		public static ProjektImportuFK Deserialize(string xml) {

			XmlSerializer doc = new XmlSerializer();
			doc.LoadXml(xml);
			XmlNode node = doc.ChildNodes[0];

			ISerwerDanych serwerDanych = null;
			XmlNode child = doc.GetChild(node, "serwerDanych");
			// This overload reads the type attribute without a null check, so XML lacking a
			// "serwerDanych" element throws here, while the node-based overload returns null in
			// that case.
			string typSerwera = child.Attributes["typSerwera"].Value;
			// Each server type is matched under three spellings of its type name, so files saved
			// under any of these namespaces still load. An unlisted name matches no case and
			// leaves serwerDanych null without an error.
			switch (typSerwera) {
				case "MireMex.Model.SerwerDanychMsSQL":
				case "MireMex.Model.Serwery.SerwerDanychMsSQL":
				case "Serwery.SerwerDanychMsSQL":
					serwerDanych = SerwerDanychMsSQL.Deserialize(null, doc, child);
					break;
				case "MireMex.Model.SerwerDanychMsAccess":
				case "MireMex.Model.Serwery.SerwerDanychMsAccess":
				case "Serwery.SerwerDanychMsAccess":
					serwerDanych = SerwerDanychMsAccess.Deserialize(null, doc, child);
					break;
			}

			// Both child projects are parsed from their element's text, so a missing "obroty"
			// or "transakcje" element throws a NullReferenceException.
			return new ProjektImportuFK(serwerDanych,
					ProjektImportu.Deserialize(doc.GetChild(node, "obroty").InnerText),
					ProjektImportu.Deserialize(doc.GetChild(node, "transakcje").InnerText));
		}

		/// <summary>
		/// Zwraca nową instancję obiektu na podstawie informacji w przekazanym węźle zapisanym w formacie XML.
		/// <param name="parentObject">Obiekt nadrzędny w stosunku do tworzonego.</param>
		/// <param name="doc">Dokument XML.</param>
		/// <param name="node">Węzeł XML z danymi obiektu.</param>
		/// <returns>Nowa instancja obiektu.</returns>
		/// </summary>
		public static ProjektImportuFK Deserialize(object parentObject, XmlSerializer doc, XmlNode node) {
			ISerwerDanych serwerDanych = null;
			XmlNode child = doc.GetChild(node, "serwerDanych");
			if (child != null) {
				string typSerwera = child.Attributes["typSerwera"].Value;
				switch (typSerwera) {
					case "MireMex.Model.SerwerDanychMsSQL":
					case "MireMex.Model.Serwery.SerwerDanychMsSQL":
					case "Serwery.SerwerDanychMsSQL":
						serwerDanych = SerwerDanychMsSQL.Deserialize(null, doc, child);
						break;
					case "MireMex.Model.SerwerDanychMsAccess":
					case "MireMex.Model.Serwery.SerwerDanychMsAccess":
					case "Serwery.SerwerDanychMsAccess":
						serwerDanych = SerwerDanychMsAccess.Deserialize(null, doc, child);
						break;
				}
				// The sub-projects are read only when a server element exists; without one the
				// whole object is null, even if obroty and transakcje are present.
				return new ProjektImportuFK(serwerDanych,
						ProjektImportu.Deserialize(null, doc, doc.GetChild(node, "obroty")),
						ProjektImportu.Deserialize(null, doc, doc.GetChild(node, "transakcje")));
			} else return null;
		}
	}


}
