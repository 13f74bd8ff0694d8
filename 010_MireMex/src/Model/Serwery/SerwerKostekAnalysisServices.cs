/*
 * Lets the model use the shared Analysis Services cube-server base type through ISerwerKostek.
 * Cube lookups run on the base Connection. Log calls from the base class are routed to the
 * application log with the error category. Servers are rebuilt from an XML node, including its
 * autoryzacja child, or copied from their name, address and authorization.
 */
using System;
using System.Xml;
using MireMex;
using Microsoft.AnalysisServices.AdomdClient;
using Serwery;
using Lib.Serializer;

namespace MireMex.Model.Serwery
{
	public class SerwerKostekAnalysisServices : global::Serwery.SerwerKostekAnalysisServices, ISerwerKostek
	{
		public SerwerKostekAnalysisServices(string nazwaSerwera, string adres, global::Serwery.SerwerKostekAnalysisServicesAutoryzacja autoryzacja)
			: base(nazwaSerwera, adres, autoryzacja)
		{ }

		#region ISerwerKostek Members

		public bool CzyObiektDanychIstnieje(string nazwaHurtowniDanych, string nazwaKostki)
		{
			// Without an open base connection a cube is reported as missing rather than raising an
			// error.
			if (Connection == null)
				return false;

			// Only entries of type Cube are counted, and their names must match exactly, including
			// case.
			foreach (CubeDef cube in Connection.Cubes)
				if (cube.Type == CubeType.Cube && cube.Name == nazwaKostki)
					return true;

			return false;
		}

		#endregion

		public override void MenadzerLogu_Add(Type type, string opisBledu)
		{
			// The entry is recorded under this class whatever type the caller passes.
			Lib.Log.Add(typeof(SerwerKostekAnalysisServices), Lib.LogObjects.Kategoria.Blad, opisBledu);
		}

		public override void MenadzerLogu_Add(Type type, string opisBledu, Exception ex)
		{
			Lib.Log.Add(typeof(SerwerKostekAnalysisServices), Lib.LogObjects.Kategoria.Blad, opisBledu, ex);
		}

		public static SerwerKostekAnalysisServices Deserialize(object parentObject, XmlSerializer doc, XmlNode node)
		{
			// A node with no children gives null, just like a missing serializer or node.
			if (doc == null || node == null || node.ChildNodes.Count == 0)
				return null;

			SerwerKostekAnalysisServices result;
			result = new SerwerKostekAnalysisServices(
				doc.GetAsString(node, "nazwaSerwera"),
				doc.GetAsString(node, "adres"),
				global::Serwery.SerwerKostekAnalysisServicesAutoryzacja.Deserialize(
					null, doc, doc.GetChild(node, "autoryzacja")));

			return result;
		}
		public ISerwerKostek Klonuj()
		{
			return new SerwerKostekAnalysisServices(NazwaSerwera, Adres, Autoryzacja);
		}
	}
}
