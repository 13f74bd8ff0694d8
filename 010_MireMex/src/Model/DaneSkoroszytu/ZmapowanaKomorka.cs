/*
 * Records, for one mapped worksheet cell, its hash, its Excel address and a list of mapping
 * details. Each detail gives a type, an SQL name, a value and an optional level. Both classes
 * write their fields as named XML child nodes and rebuild themselves through a static Deserialize
 * that reads the same node names. ZmapowanaKomorka.Deserialize creates the cell first, then
 * deserializes each child of the szczegolyMapowania node into its detail list, passing the new
 * cell as the parent.
 */
using System;
using System.Collections.Generic;

using Lib.Serializer;


namespace MireMex.Model.DaneSkoroszytu
{
	/// <summary>
	/// Obiekt wej?ciowy do MenadzerModelu
	/// </summary>
	public class ZmapowanaKomorka : IXmlSerializable
	{
		/// <summary>
		/// Back reference to the owning mapping; Serialize does not write it, and Deserialize
		/// restores it from the parent object.
		/// </summary>
		private ZmapowanyMireMex zmapowanyMireMex;
		public ZmapowanyMireMex ZmapowanyMireMex { get { return zmapowanyMireMex; } set { zmapowanyMireMex = value; } }

		private String hashKomorki;
		public String HashKomorki { get { return hashKomorki; } set { hashKomorki = value; } }

		private ExcelConnector.ExcelAddress adresKomorki;
		public ExcelConnector.ExcelAddress AdresKomorki { get { return adresKomorki; } set { adresKomorki = value; } }

		/// <summary>
		/// Starts empty in the constructor, so callers can add details without a null check.
		/// </summary>
		private List<ZmapowanaKomorkaSzczegol> szczegolyMapowania;
		public List<ZmapowanaKomorkaSzczegol> SzczegolyMapowania { get { return szczegolyMapowania; } set { szczegolyMapowania = value; } }
		
		public ZmapowanaKomorka(ZmapowanyMireMex _zmapowanyMireMex, String _hashKomorki, ExcelConnector.ExcelAddress _adresKomorki)
		{
			zmapowanyMireMex = _zmapowanyMireMex;
			hashKomorki = _hashKomorki;
			adresKomorki = _adresKomorki;
			szczegolyMapowania = new List<ZmapowanaKomorkaSzczegol>();
		}

		public void Serialize(XmlSerializer doc, System.Xml.XmlNode node)
		{
			doc.CreateNode(node, "hashKomorki", hashKomorki);
			doc.CreateNode(node, "adresKomorki_Worksheet", adresKomorki.Worksheet);
			doc.CreateNode(node, "adresKomorki_Row", adresKomorki.Row);
			doc.CreateNode(node, "adresKomorki_Column", adresKomorki.Column);
			// The detail list is handed to the serializer whole; Deserialize expects one child
			// node per detail under szczegolyMapowania.
			doc.CreateNode(node, "szczegolyMapowania", szczegolyMapowania);
		}

		public static ZmapowanaKomorka Deserialize(object parentObject, XmlSerializer doc, System.Xml.XmlNode node)
		{
			// The address is rebuilt from three separate nodes (sheet, row, column) because an
			// ExcelAddress is not stored whole; the parent object must be the owning
			// ZmapowanyMireMex or the cast throws.
			ZmapowanaKomorka elem = new ZmapowanaKomorka((ZmapowanyMireMex)parentObject, doc.GetAsString(node, "hashKomorki"), new ExcelConnector.ExcelAddress(ModulStartowy.Connector.RCNames, doc.GetAsString(node, "adresKomorki_Worksheet"), doc.GetAsInt(node, "adresKomorki_Row"), doc.GetAsInt(node, "adresKomorki_Column")));

			System.Xml.XmlNode child_node = doc.GetChild(node, "szczegolyMapowania");
			foreach (System.Xml.XmlNode n in child_node.ChildNodes)
				elem.szczegolyMapowania.Add(ZmapowanaKomorkaSzczegol.Deserialize(elem, doc, n));

			return elem;
		}
	}


	/// <summary>
	/// One mapping detail of a cell, stored and read back as four child nodes.
	/// </summary>
	public class ZmapowanaKomorkaSzczegol : IXmlSerializable
	{
		/// <summary>
		/// Typ szczegolu
		/// </summary>
		private TypSzczegoluMapowaniaKomorki typSzczegolu;
		public TypSzczegoluMapowaniaKomorki TypSzczegolu { get { return typSzczegolu; } set { typSzczegolu = value; } }

		/// <summary>
		/// Nazwa wymiaru/kolumny w bazie danych
		/// </summary>
		private String nazwaSQL;
		public String NazwaSQL { get { return nazwaSQL; } set { nazwaSQL = value; } }


		/// <summary>
		/// Wartosc w przypadku szczegolu typu NazwaWymiaruCzasowego lub AtrybutWymiaru
		/// </summary>
		private String wartosc;
		public String Wartosc { get { return wartosc; } set { wartosc = value; } }

		/// <summary>
		/// Wartosc poziomu lub int.MinValue jesli brak
		/// </summary>
		private int poziom;
		/// <summary>
		/// A detail built without a level keeps int.MinValue here, and that value is written and
		/// read back like any other level, so code reading Poziom must test for it explicitly.
		/// </summary>
		public int Poziom { get { return poziom; } set { poziom = value; } }


		public ZmapowanaKomorkaSzczegol(TypSzczegoluMapowaniaKomorki _typSzczegolu, String _nazwaSQL, String _wartosc, int _poziom)
		{
			typSzczegolu = _typSzczegolu;
			nazwaSQL = _nazwaSQL;
			wartosc = _wartosc;
			poziom = _poziom;
		}
		/// <summary>
		/// dla uproszczenia konstruktor bez poziomu
		/// </summary>
		public ZmapowanaKomorkaSzczegol(TypSzczegoluMapowaniaKomorki _typSzczegolu, String _nazwaSQL, String _wartosc)
			: this(_typSzczegolu, _nazwaSQL, _wartosc, int.MinValue) { }

		/// <summary>
		/// Overloads taking a ZmapowanaKomorka delegate to the plain constructors with the same
		/// type, name, value and level.
		/// </summary>
		public ZmapowanaKomorkaSzczegol(ZmapowanaKomorka _zmapowanaKomorka, TypSzczegoluMapowaniaKomorki _typSzczegolu, String _nazwaSQL, String _wartosc, int _poziom) : this(_typSzczegolu, _nazwaSQL, _wartosc, _poziom) { }
		/// <summary>
		/// dla uproszczenia konstruktor bez poziomu
		/// </summary>
		public ZmapowanaKomorkaSzczegol(ZmapowanaKomorka _zmapowanaKomorka, TypSzczegoluMapowaniaKomorki _typSzczegolu, String _nazwaSQL, String _wartosc) : this(_typSzczegolu, _nazwaSQL, _wartosc, int.MinValue) { }

		public void Serialize(XmlSerializer doc, System.Xml.XmlNode node)
		{
			doc.CreateNode(node, "typSzczegolu", typSzczegolu);
			doc.CreateNode(node, "nazwaSQL", nazwaSQL);
			doc.CreateNode(node, "wartosc", wartosc);
			doc.CreateNode(node, "poziom", poziom);
		}

		/// <summary>
		/// The detail is rebuilt from its four child nodes alone; the type is parsed from its
		/// stored enum name, so a name missing from TypSzczegoluMapowaniaKomorki throws.
		/// </summary>
		public static ZmapowanaKomorkaSzczegol Deserialize(object parentObject, XmlSerializer doc, System.Xml.XmlNode node)
		{
			TypSzczegoluMapowaniaKomorki typ = (TypSzczegoluMapowaniaKomorki)Enum.Parse(typeof(TypSzczegoluMapowaniaKomorki), doc.GetAsString(node, "typSzczegolu"));
			String nazwa = doc.GetAsString(node, "nazwaSQL");
			String wartosc = doc.GetAsString(node, "wartosc");
			// Reading the level as an int restores int.MinValue for a detail that was saved
			// without one.
			int poziom = doc.GetAsInt(node, "poziom");

			return new ZmapowanaKomorkaSzczegol(typ, nazwa, wartosc, poziom);
		}
	}
}
