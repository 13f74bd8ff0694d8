/*
 * Holds one saved pivot-table dimension entry: its panel element type and the name of the
 * dimension attribute it places. Serialize writes both as child nodes, and the static Deserialize
 * reads them back under the same node names, so the two methods must stay in step.
 */
using System;

using static MireMex.Kontrolki.szPivotPanelElement;
using Lib.Serializer;


namespace MireMex.Model.DaneSkoroszytu
{
	/// <summary>
	/// Element tabeli przestawnej zapisany w danym ?wiecie zmiennych
	/// </summary>
	public class ZapisanyElementTabeliPrzestawnej : IXmlSerializable
	{
		/// <summary>
		/// Typ wymiaru (kolumna, row, filtr)
		/// </summary>
		private PivotPanelElementType typ;
		public PivotPanelElementType Typ { get { return typ; } set { typ = value; } }

		/// <summary>
		/// Nazwa atrybutu wymiaru
		/// </summary>
		private String nazwaAtrybutuWymiaru;
		public String NazwaAtrybutuWymiaru { get { return nazwaAtrybutuWymiaru; } set { nazwaAtrybutuWymiaru = value; } }

		
		/// <summary>
		/// Konstruktor
		/// </summary>
		public ZapisanyElementTabeliPrzestawnej(PivotPanelElementType _typ, String _nazwaAtrybutuWymiaru)
		{
			typ = _typ;
			nazwaAtrybutuWymiaru = _nazwaAtrybutuWymiaru;
		}

		public void Serialize(XmlSerializer doc, System.Xml.XmlNode node)
		{
			doc.CreateNode(node, "typ", typ);
			doc.CreateNode(node, "nazwaAtrybutuWymiaru", nazwaAtrybutuWymiaru);
		}

		public static ZapisanyElementTabeliPrzestawnej Deserialize(object parentObject, Model model, XmlSerializer doc, System.Xml.XmlNode node)
		{
			// The type is stored as its enum name, so renaming an enum member makes older saved
			// files fail to parse here with an exception.
			PivotPanelElementType typ = (PivotPanelElementType)Enum.Parse(typeof(PivotPanelElementType), doc.GetAsString(node, "typ"));
			String nazwaAtrybutuWymiaru = doc.GetAsString(node, "nazwaAtrybutuWymiaru");

			return new ZapisanyElementTabeliPrzestawnej(typ, nazwaAtrybutuWymiaru);
		}
	}
}
