/*
 * Holds one virtual mapping entry: an owning ZmapowanyMireMex, an x/y pair and a cell address
 * string. It is written to and read from XML through Lib.Serializer. Serialize writes only the
 * three value fields, not the owner reference, so Deserialize takes the owner from the parent
 * object its caller passes in.
 */
using Lib.Serializer;
using System.Xml;

namespace MireMex.Model.DaneSkoroszytu
{
	public class ZapisaneMapowanieWirtualne : IXmlSerializable
	{
		ZmapowanyMireMex zmapowanyMireMex;
		public ZmapowanyMireMex ZmapowanyMireMex
		{
			get
			{
				return zmapowanyMireMex;
			}
			set
			{
				zmapowanyMireMex = value;
			}
		}

		int x;
		public int X
		{
			get
			{
				return x;
			}
			set
			{
				x = value;
			}
		}

		int y;
		public int Y
		{
			get
			{
				return y;
			}
			set
			{
				y = value;
			}
		}

		string adresKomorki;
		public string AdresKomorki
		{
			get
			{
				return adresKomorki;
			}
			set
			{
				adresKomorki = value;
			}
		}

		/// <summary>
		/// Stores the arguments as given, with no checks, so a null owner or address is kept as is.
		/// </summary>
		public ZapisaneMapowanieWirtualne(ZmapowanyMireMex _zmapowanyMireMex, int _x, int _y, string _adresKomorki)
		{
			zmapowanyMireMex = _zmapowanyMireMex;
			x = _x;
			y = _y;
			adresKomorki = _adresKomorki;
		}



		#region IXmlSerializable Members

		/// <summary>
		/// Writes x, y and adresKomorki under the given node; the owner must be supplied again when
		/// the entry is read back.
		/// </summary>
		public void Serialize(XmlSerializer doc, XmlNode node)
		{
			doc.CreateNode(node, "x", x);
			doc.CreateNode(node, "y", y);
			doc.CreateNode(node, "adresKomorki", adresKomorki);
		}

		public static ZapisaneMapowanieWirtualne Deserialize(object parentObject, XmlSerializer doc, XmlNode node)
		{
			// parentObject must be the owning ZmapowanyMireMex, or the cast throws. Node
			// names must match those used in Serialize.
			return new ZapisaneMapowanieWirtualne(
				(ZmapowanyMireMex)parentObject,
				doc.GetAsInt(node, "x"),
				doc.GetAsInt(node, "y"),
				doc.GetAsString(node, "adresKomorki"));
		}
		#endregion

	}
}
