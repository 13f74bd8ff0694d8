/*
 * Records which SQL dimension attribute sits in a given worksheet cell, identified by the cell's
 * hash and Excel address, for one owning mapping. It serializes to five named child nodes,
 * splitting the address into sheet, row and column, and Deserialize rebuilds the address from
 * those with the connector's RCNames.
 */
using System;

using Lib.Serializer;


namespace MireMex.Model.DaneSkoroszytu
{
	/// <summary>
	/// Obiekt wej?ciowy do MenadzerModelu
	/// </summary>
	public class ZmapowanyAtrybutWymiaru : IXmlSerializable
	{
		private ZmapowanyMireMex zmapowanyMireMex;
		public ZmapowanyMireMex ZmapowanyMireMex { get { return zmapowanyMireMex; } set { zmapowanyMireMex = value; } }


		private String nazwaSQLAtrybutuWymiaru;
		public String NazwaSQLAtrybutuWymiaru { get { return nazwaSQLAtrybutuWymiaru; } set { nazwaSQLAtrybutuWymiaru = value; } }


		private String hashKomorki;
		public String HashKomorki { get { return hashKomorki; } set { hashKomorki = value; } }

		private ExcelConnector.ExcelAddress adresKomorki;
		public ExcelConnector.ExcelAddress AdresKomorki { get { return adresKomorki; } set { adresKomorki = value; } }


		/// <summary>
		/// The cell hash comes before the SQL attribute name here, so swapping the two string
		/// arguments compiles but stores them in the wrong fields.
		/// </summary>
		public ZmapowanyAtrybutWymiaru(ZmapowanyMireMex _zmapowanyMireMex, String _hashKomorki, String _nazwaSQLAtrybutuWymiaru, ExcelConnector.ExcelAddress _adresKomorki)
		{
			zmapowanyMireMex = _zmapowanyMireMex;
			nazwaSQLAtrybutuWymiaru = _nazwaSQLAtrybutuWymiaru;
			hashKomorki = _hashKomorki;
			adresKomorki = _adresKomorki;
		}

		/// <summary>
		/// Copies the hash, the attribute's SQL name and the address from a
		/// MapowanieAtrybutuWymiaru, which therefore must have a non-null AtrybutWymiaru.
		/// </summary>
		public ZmapowanyAtrybutWymiaru(ZmapowanyMireMex _zmapowanyMireMex, MapowanieAtrybutuWymiaru maw) :this(_zmapowanyMireMex, maw.HashKomorki, maw.AtrybutWymiaru.NazwaSQL,  maw.AdresKomorki) {}

		/// <summary>
		/// The owner reference is not written; Deserialize takes it from the parent object.
		/// </summary>
		public void Serialize(XmlSerializer doc, System.Xml.XmlNode node)
		{
			doc.CreateNode(node, "nazwaSQLAtrybutuWymiaru", nazwaSQLAtrybutuWymiaru);
			doc.CreateNode(node, "hashKomorki", hashKomorki);
			doc.CreateNode(node, "adresKomorki_Worksheet", adresKomorki.Worksheet);
			doc.CreateNode(node, "adresKomorki_Row", adresKomorki.Row);
			doc.CreateNode(node, "adresKomorki_Column", adresKomorki.Column);
		}

		public static ZmapowanyAtrybutWymiaru Deserialize(object parentObject, XmlSerializer doc, System.Xml.XmlNode node)
		{
			// The parent object must be the owning ZmapowanyMireMex, otherwise the cast
			// throws.
			return new ZmapowanyAtrybutWymiaru((ZmapowanyMireMex)parentObject, doc.GetAsString(node, "hashKomorki"), doc.GetAsString(node, "nazwaSQLAtrybutuWymiaru"), new ExcelConnector.ExcelAddress(ModulStartowy.Connector.RCNames, doc.GetAsString(node, "adresKomorki_Worksheet"), doc.GetAsInt(node, "adresKomorki_Row"), doc.GetAsInt(node, "adresKomorki_Column")));
		}
	}
}
