/*
 * Holds what is needed to reload a variable world from a saved workbook: the data server, the OLAP
 * cube, the world's id, name, description and hash, plus dictionaries of mapped cells, mapped
 * dimension attributes and saved pivot column and row entries. UtworzMapowanieKomorki adds cell
 * mappings on demand by looking up a defined name built from the world hash and the cell hash.
 * Deserialize reads the server first, builds the object, fetches the matching model from
 * MenadzerModelu and then fills the four dictionaries, passing itself as the parent.
 */
using System;
using System.Collections.Generic;

using MireMex.Model.Serwery;
using Lib.Serializer;
using MireMex.Kontrolki;


namespace MireMex.Model.DaneSkoroszytu
{
	/// <summary>
	/// Dane potrzebne do wczytania ?wiata zmiennych przy odczycie z pliku
	/// </summary>
	public class ZmapowanyMireMex : IXmlSerializable
	{
		private ISerwerDanych serwerDanych;
		public ISerwerDanych SerwerDanych { get { return serwerDanych; } set { serwerDanych = value; } }

		private KostkaOLAP kostkaOLAP;
		/// <summary>
		/// Read-only from outside; only the constructor sets it.
		/// </summary>
		public KostkaOLAP KostkaOLAP { get { return kostkaOLAP; } }


		private int identyfikatorSwiataZmiennych;
		public int IdentyfikatorSwiataZmiennych { get { return identyfikatorSwiataZmiennych; } set { identyfikatorSwiataZmiennych = value; } }

		private String nazwaSwiataZmiennych;
		public String NazwaSwiataZmiennych { get { return nazwaSwiataZmiennych; } set { nazwaSwiataZmiennych = value; } }

		private String opisUzytkownika;
		public String OpisUzytkownika { get { return opisUzytkownika; } set { opisUzytkownika = value; } }

		/// <summary>
		/// Forms part of every defined-name key that UtworzMapowanieKomorki looks up.
		/// </summary>
		private String hashSwiataZmiennych;
		public String HashSwiataZmiennych { get { return hashSwiataZmiennych; } set { hashSwiataZmiennych = value; } }


		/// <summary>
		/// Keyed by cell hash; UtworzMapowanieKomorki uses it as a cache, so each hash is mapped
		/// once.
		/// </summary>
		private Dictionary<String, ZmapowanaKomorka> listaKomorek;
		public Dictionary<String, ZmapowanaKomorka> ListaKomorek { get { return listaKomorek; } set { listaKomorek = value; } }

		private Dictionary<String, ZmapowanyAtrybutWymiaru> listaAtrybutowWymiarow;
		public Dictionary<String, ZmapowanyAtrybutWymiaru> ListaAtrybutowWymiarow { get { return listaAtrybutowWymiarow; } set { listaAtrybutowWymiarow = value; } }

		/// <summary>
		/// Pivot entries keyed by an int; the public field and its property expose the same
		/// dictionary.
		/// </summary>
		public Dictionary<int, ZapisanyElementTabeliPrzestawnej> listaPivotTableKolumna;
		public Dictionary<int, ZapisanyElementTabeliPrzestawnej> ListaPivotTableKolumna { get { return listaPivotTableKolumna; } set { listaPivotTableKolumna = value; } }

		public Dictionary<int, ZapisanyElementTabeliPrzestawnej> listaPivotTableWiersz;
		public Dictionary<int, ZapisanyElementTabeliPrzestawnej> ListaPivotTableWiersz { get { return listaPivotTableWiersz; } set { listaPivotTableWiersz = value; } }

		/// <summary>
		/// Starts false in the constructor and is not part of the serialized data, so an object
		/// returned by Deserialize is always unmodified.
		/// </summary>
		public bool zmodyfikowany;
		public bool Zmodyfikowany { get { return zmodyfikowany; } set { zmodyfikowany = value; } }


		public ZmapowanyMireMex(ISerwerDanych _serwerDanych, KostkaOLAP _kostkaOLAP, int _identifikatorSwiataZmiennych, String _nazwaSwiataZmiennych, String _opisUzytkownika, String _hashSwiataZmiennych)
		{
			serwerDanych = _serwerDanych;
			kostkaOLAP = _kostkaOLAP;
			identyfikatorSwiataZmiennych = _identifikatorSwiataZmiennych;
			nazwaSwiataZmiennych = _nazwaSwiataZmiennych;
			opisUzytkownika = _opisUzytkownika;
			hashSwiataZmiennych = _hashSwiataZmiennych;

			listaKomorek = new Dictionary<string, ZmapowanaKomorka>();
			listaAtrybutowWymiarow = new Dictionary<string, ZmapowanyAtrybutWymiaru>();

			listaPivotTableKolumna = new Dictionary<int, ZapisanyElementTabeliPrzestawnej>();
			listaPivotTableWiersz = new Dictionary<int, ZapisanyElementTabeliPrzestawnej>();

			zmodyfikowany = false;
		}


		/// <summary>
		/// Returns the cached mapping if the hash is known. Otherwise it looks for a defined name
		/// of the form __worldhash__cellhash__; for example, world hash S and cell hash K give
		/// __S__K__. On a hit it creates, caches and returns a new mapping at that address. It
		/// returns null when neither exists, and a miss is not cached.
		/// </summary>
		public ZmapowanaKomorka UtworzMapowanieKomorki(String _hashKomorki, Dictionary<String, ExcelConnector.ExcelAddress> names)
		{
			if (listaKomorek.ContainsKey(_hashKomorki))
				return listaKomorek[_hashKomorki];

			if (names.ContainsKey("__" + HashSwiataZmiennych + "__" + _hashKomorki + "__"))
			{
				ZmapowanaKomorka mk = new ZmapowanaKomorka(this, _hashKomorki, names["__" + HashSwiataZmiennych + "__" + _hashKomorki + "__"]);
				listaKomorek.Add(_hashKomorki, mk);
				return mk;
			}

			return null;
		}

		
		public override String ToString()
		{
			return NazwaSwiataZmiennych;
		}


		/// <summary>
		/// Dictionaries are passed to the serializer whole; Deserialize expects each entry as a
		/// child with key and value nodes.
		/// </summary>
		public void Serialize(XmlSerializer doc, System.Xml.XmlNode node)
		{
			doc.CreateNode(node, "serwerDanych", serwerDanych);
			doc.CreateNode(node, "kostkaOLAP", kostkaOLAP);
			doc.CreateNode(node, "identyfikatorSwiataZmiennych", identyfikatorSwiataZmiennych);
			doc.CreateNode(node, "nazwaSwiataZmiennych", nazwaSwiataZmiennych);
			doc.CreateNode(node, "opisUzytkownika", opisUzytkownika);
			doc.CreateNode(node, "hashSwiataZmiennych", hashSwiataZmiennych);
			doc.CreateNode(node, "listaKomorek", listaKomorek);
			doc.CreateNode(node, "listaAtrybutowWymiarow", listaAtrybutowWymiarow);
			doc.CreateNode(node, "listaPivotTableKolumna", listaPivotTableKolumna);
			doc.CreateNode(node, "listaPivotTableWiersz", listaPivotTableWiersz);
		}

		public static ZmapowanyMireMex Deserialize(object parentObject, XmlSerializer doc, System.Xml.XmlNode node)
		{
			ISerwerDanych serwerDanych = null;
			System.Xml.XmlNode tmp = doc.GetChild(node, "serwerDanych");
			// Without a serwerDanych node carrying a typSerwera attribute, nothing is loaded and
			// null is returned.
			if (tmp == null || tmp.Attributes["typSerwera"] == null) return null;

			// Three spellings of each server type name are accepted; any other value matches no
			// case and leaves serwerDanych null while loading continues.
			switch (tmp.Attributes["typSerwera"].Value)
			{
				case "MireMex.Model.SerwerDanychMsSQL":
				case "MireMex.Model.Serwery.SerwerDanychMsSQL":
				case "Serwery.SerwerDanychMsSQL": serwerDanych = SerwerDanychMsSQL.Deserialize(null, doc, tmp); break;

				case "MireMex.Model.SerwerDanychMsAccess":
				case "MireMex.Model.Serwery.SerwerDanychMsAccess":
				case "Serwery.SerwerDanychMsAccess": serwerDanych = SerwerDanychMsAccess.Deserialize(null, doc, tmp); break;
			}


			// The cube is deserialized with the raw XML node as its parent, and the model is
			// looked up only after the server and world id are known.
			ZmapowanyMireMex elem = new ZmapowanyMireMex(serwerDanych, KostkaOLAP.Deserialize(node, doc, doc.GetChild(node, "kostkaOLAP")), doc.GetAsInt(node, "identyfikatorSwiataZmiennych"), doc.GetAsString(node, "nazwaSwiataZmiennych"), doc.GetAsString(node, "opisUzytkownika"), doc.GetAsString(node, "hashSwiataZmiennych"));
			Model model = MenadzerModelu.Instance.PobierzModel(elem.SerwerDanych, elem.IdentyfikatorSwiataZmiennych);
			ZmapowanaKomorka tmp_mk;
			ZmapowanyAtrybutWymiaru tmp_maw;
			ZapisanyElementTabeliPrzestawnej tmp_pte;

			// Any entry that deserializes to null aborts the whole load with null, and a repeated
			// key makes Dictionary.Add throw.
			foreach (System.Xml.XmlNode n in doc.GetChild(node, "listaKomorek").ChildNodes)
			{
				tmp = doc.GetChild(n, "value");
				tmp_mk = ZmapowanaKomorka.Deserialize(elem, doc, tmp);
				if (tmp_mk != null)
					elem.listaKomorek.Add(doc.GetAsString(n, "key"), tmp_mk);
				else
					return null;
			}

			foreach (System.Xml.XmlNode n in doc.GetChild(node, "listaAtrybutowWymiarow").ChildNodes)
			{
				tmp = doc.GetChild(n, "value");
				tmp_maw = ZmapowanyAtrybutWymiaru.Deserialize(elem, doc, tmp);
				if (tmp_maw != null)
					elem.listaAtrybutowWymiarow.Add(doc.GetAsString(n, "key"), tmp_maw);
				else
					return null;
			}

			// Pivot keys are read back as ints, matching the dictionary's key type.
			foreach (System.Xml.XmlNode n in doc.GetChild(node, "listaPivotTableKolumna").ChildNodes)
			{
				tmp = doc.GetChild(n, "value");
				tmp_pte = ZapisanyElementTabeliPrzestawnej.Deserialize(elem, model, doc, tmp);
				if (tmp_pte != null)
					elem.listaPivotTableKolumna.Add(doc.GetAsInt(n, "key"), tmp_pte);
				else
					return null;
			}

			foreach (System.Xml.XmlNode n in doc.GetChild(node, "listaPivotTableWiersz").ChildNodes)
			{
				tmp = doc.GetChild(n, "value");
				tmp_pte = ZapisanyElementTabeliPrzestawnej.Deserialize(elem, model, doc, tmp);
				if (tmp_pte != null)
					elem.listaPivotTableWiersz.Add(doc.GetAsInt(n, "key"), tmp_pte);
				else
					return null;
			}

			return elem;
		}
	}
}
