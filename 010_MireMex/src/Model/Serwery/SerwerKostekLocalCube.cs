/*
 * Lets the model use the shared local-cube-file base type through ISerwerKostek. Two static
 * helpers open a throwaway ADOMD connection to a cube file to read either its first cube name or
 * its current database name. Both helpers log failures, return an empty string on error and close
 * the connection in finally. The existence check opens its own connection from the Data Source
 * part of the base connection string and the current MSOLAP provider. Servers are rebuilt or
 * copied from their name and location alone.
 */
using System;
using System.Xml;
using MireMex;
using Microsoft.AnalysisServices.AdomdClient;
using System.Data;
using System.Text.RegularExpressions;
using Lib.Serializer;

namespace MireMex.Model.Serwery
{
	public class SerwerKostekLocalCube : global::Serwery.SerwerKostekLocalCube, ISerwerKostek
	{
		public SerwerKostekLocalCube(string nazwaSerwera, string lokalizacja)
			: base(nazwaSerwera, lokalizacja)
		{ }

		public static string NazwaKostki(string lokalizacja)
		{
			AdomdConnection polaczenie = new AdomdConnection();
			string nazwa = "";

			try
			{
				polaczenie.ConnectionString = global::Serwery.SerwerKostekLocalCube.CreateConnectionString(lokalizacja, null);
				polaczenie.Open();
				// Takes the first entry of type Cube in enumeration order. If there is none, the
				// result stays an empty string.
				foreach (CubeDef cube in polaczenie.Cubes)
				{
					if (cube.Type == CubeType.Cube)
					{
						nazwa = cube.Name;
						break;
					}
				}
			}
			catch (Exception ex)
			{
				Lib.Log.Add(typeof(SerwerKostekLocalCube), Lib.LogObjects.Kategoria.Blad, "Próba pobrania nazwy kostki. Treść błędu: " + ex.Message);
			}
			finally
			{
				// State is checked because Open may have thrown, leaving nothing open to close.
				if (polaczenie.State == ConnectionState.Open)
					polaczenie.Close();
			}

			return nazwa;
		}

		public static string NazwaKatalogu(string lokalizacja)
		{
			AdomdConnection polaczenie = new AdomdConnection();
			string nazwa = "";

			try
			{
				polaczenie.ConnectionString = global::Serwery.SerwerKostekLocalCube.CreateConnectionString(lokalizacja, null);
				polaczenie.Open();
				// On an open connection, Database holds the name of the current catalog of the
				// cube file.
				nazwa = polaczenie.Database;
			}
			catch (Exception ex)
			{
				Lib.Log.Add(typeof(SerwerKostekLocalCube), Lib.LogObjects.Kategoria.Blad, "Próba pobrania nazwy kostki. Treść błędu: " + ex.Message);
			}
			finally
			{
				if (polaczenie.State == ConnectionState.Open)
					polaczenie.Close();
			}

			return nazwa;
		}

		#region ISerwerKostek Members

		public bool CzyObiektDanychIstnieje(string nazwaHurtowniDanych, string nazwaKostki)
		{
			if (Connection == null)
				return false;

			// Groups[0] is the whole match, including the key and the trailing semicolon, so it
			// can be appended straight after the provider clause. For example, "Provider=P;Data
			// Source=cube.cub;" gives "Data Source=cube.cub;". With no match the value is empty.
			Regex r = new Regex("Data Source=([^;]+);");
			// Any failure while opening or listing cubes leaves this false, because the catch
			// swallows it.
			bool result = false;
			AdomdConnection polaczenie = null;
			try
			{
				polaczenie = new AdomdConnection("Provider=" + global::Serwery.MenadzerProviderow.GetMSOLAPProvider() + ";" + r.Match(Connection.ConnectionString).Groups[0].Value);
				polaczenie.Open();
				foreach (CubeDef cube in polaczenie.Cubes)
				{
					// Compares names case-insensitively across every cube type and keeps looping
					// after a match.
					if (cube.Name.ToLower() == nazwaKostki.ToLower())
						result = true;
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				if (polaczenie != null && polaczenie.State == ConnectionState.Open)
					polaczenie.Close();
			}

			return result;
		}
		#endregion

		public override void MenadzerLogu_Add(Type type, string opisBledu)
		{
			Lib.Log.Add(typeof(SerwerKostekAnalysisServices), Lib.LogObjects.Kategoria.Blad, opisBledu);
		}

		public override void MenadzerLogu_Add(Type type, string opisBledu, Exception ex)
		{
			Lib.Log.Add(typeof(SerwerKostekAnalysisServices), Lib.LogObjects.Kategoria.Blad, opisBledu, ex);
		}

		public static SerwerKostekLocalCube Deserialize(object parentObject, XmlSerializer doc, XmlNode node)
		{
			// A node with no children gives null, just like a missing serializer or node.
			if (doc == null || node == null || node.ChildNodes.Count == 0)
				return null;

			SerwerKostekLocalCube result;
			result = new SerwerKostekLocalCube(
				doc.GetAsString(node, "nazwaSerwera"),
				doc.GetAsString(node, "lokalizacja"));

			return result;
		}
		public ISerwerKostek Klonuj()
		{
			return new SerwerKostekLocalCube(NazwaSerwera, Lokalizacja);
		}
	}
}
