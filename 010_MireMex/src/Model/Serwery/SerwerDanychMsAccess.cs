/*
 * Lets the model use the shared Access data-server base type through ISerwerDanych. Each server
 * lazily creates one MenadzerDanychMsAccess on first use. It reads schema tables through the base
 * Connection, and it can be rebuilt or copied from its name and location. A clone or deserialized
 * server starts without a manager of its own.
 */
using System;
using System.Xml;
using System.Data.Common;
using System.Data;
using System.Data.OleDb;
using Lib.Serializer;

namespace MireMex.Model.Serwery
{
	[Serializable()]
	public class SerwerDanychMsAccess : global::Serwery.SerwerDanychMsAccess, ISerwerDanych
	{
		#region Instance

		private MenadzerDanychMsAccess instance = null;

		public IMenadzerDanych Instance
		{
			get
			{
				// Created on first read and reused afterwards, so every caller of Instance shares
				// one manager for this server.
				if (instance == null)
					instance = new MenadzerDanychMsAccess(this);
				return instance;
			}
		}

		#endregion

		public SerwerDanychMsAccess(string _nazwaSerwera, string _lokalizacja)
			: base(_nazwaSerwera, _lokalizacja)
		{ }

		#region ISerwerDanych_L Members

		public bool CzyMozePrzechowywacModele()
		{
			// Returns true for every Access server without any check, unlike the SQL Server
			// variant, which looks for a database.
			return true;
		}

		public System.Data.DataTable GetSchema(string sName)
		{
			DataTable dt = new DataTable();
			try
			{
				dt = Connection.GetSchema(sName);
			}
			catch (Exception e)
			{
				// Failures are logged as events and returned as null, so callers must test for
				// null rather than an empty table.
				Lib.Log.Add(this.GetType(), Lib.LogObjects.Kategoria.Zdarzenie, "Próba wykonania zapytania " +
					"(GetSchema) nie powiodła się.", e);
				return null;
			}
			finally
			{

			}

			return dt;
		}

		#endregion

		public override bool WyswietlajBledySQL()
		{
			return Managers.MenadzerKonfiguracji.Instance.Consts.WyswietlajBledySQL;
		}

		public static ISerwerDanych Deserialize(object parentObject, XmlSerializer doc, XmlNode node)
		{
			if (doc == null || node == null)
				return null;

			return new SerwerDanychMsAccess(
				doc.GetAsString(node, "nazwaSerwera"),
				doc.GetAsString(node, "lokalizacja"));
		}

		public ISerwerDanych Klonuj()
		{
			return new SerwerDanychMsAccess(NazwaSerwera, Lokalizacja);
		}
	}
}
