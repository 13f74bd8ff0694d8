/*
 * Lets the model use the shared SQL Server data-server base type through ISerwerDanych. Each
 * server lazily creates one MenadzerDanychMsSQL on first use. A server counts as able to hold
 * models only when a MIREMEX database exists on it. Servers are rebuilt from XML or copied from
 * their name, address and authorization.
 */
using System;
using System.Xml;

using MireMex;
using Lib.Serializer;
using System.Data.Common;
using System.Data;

namespace MireMex.Model.Serwery
{
	[Serializable()]
	public class SerwerDanychMsSQL : global::Serwery.SerwerDanychMsSQL, ISerwerDanych
	{
		#region Instance

		private MenadzerDanychMsSQL instance = null;
		public IMenadzerDanych Instance
		{
			get
			{
				if (instance == null)
					instance = new MenadzerDanychMsSQL(this);
				return instance;
			}
		}

		#endregion

		public SerwerDanychMsSQL(string _nazwaSerwera, string _adres, global::Serwery.SerwerDanychMsSQLAutoryzacja _autoryzacja)
			: base(_nazwaSerwera, _adres, _autoryzacja)
		{ }

		#region ISerwerDanych_L Members

		public bool CzyMozePrzechowywacModele()
		{
			// Reuses an existing connection to master or opens one, and if neither works the
			// answer is false.
			if (Polaczony("master") || Polacz("master"))
			{
				// The four system databases are left out. Names are compared after ToUpper, so a
				// database called MireMex also qualifies.
				DataSet ds = ExecuteQuery("select name from master..sysdatabases where name not in ('master','model','msdb','tempdb')");
				if (ds != null && ds.Tables.Count > 0)
				{
					foreach (DataRow row in ds.Tables[0].Rows)
						if (row["name"].ToString().ToUpper() == "MIREMEX")
							return true;
				}
			}
			return false;
		}

		#endregion

		public override bool WyswietlajBledySQL()
		{
			return Managers.MenadzerKonfiguracji.Instance.Consts.WyswietlajBledySQL;
		}

		public static SerwerDanychMsSQL Deserialize(object parentObject, XmlSerializer doc, XmlNode node)
		{
			if (doc == null || node == null)
				return null;

			return new SerwerDanychMsSQL(
				doc.GetAsString(node, "nazwaSerwera"),
				doc.GetAsString(node, "adres"),
				global::Serwery.SerwerDanychMsSQLAutoryzacja.Deserialize(null, doc, doc.GetChild(node, "autoryzacja")));
		}

		public ISerwerDanych Klonuj()
		{
			// The copy starts without its own manager because the instance field is not carried
			// over.
			return new SerwerDanychMsSQL(NazwaSerwera, Adres, Autoryzacja);
		}
	}
}
