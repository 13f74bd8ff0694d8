/*
 * Caches one DaneSkoroszytu per workbook name in a single lazily created instance and loads it on
 * first request from the workbook's custom document properties. Odczytaj joins numbered property
 * chunks, decompresses them and deserializes the result, or builds a fresh object when no chunk
 * exists. Later calls return the cached object and can refresh its cell addresses from the
 * workbook's names. Uaktualnij replaces an entry, while Odswiez and Usun drop one so the next
 * Odczytaj reloads it. Workbooks with the same name share one entry.
 */
using System.Collections.Generic;
using ExcelConnector;
using MireMex.Model.DaneSkoroszytu;

namespace MireMex.Managers
{
	public class MenadzerDanychSkoroszytu
	{
		#region singleton

		private static MenadzerDanychSkoroszytu instance;
		public static MenadzerDanychSkoroszytu Instance
		{
			// The instance is created on first access and reused afterwards.
			get { if (instance == null) instance = new MenadzerDanychSkoroszytu(); return instance; }
		}

		private Dictionary<string, DaneSkoroszytu> daneSkoroszytow;
		/// <summary>
		/// This is a live view of the dictionary values, so entries added or removed later show
		/// through it.
		/// </summary>
		public Dictionary<string, DaneSkoroszytu>.ValueCollection DaneSkoroszytow
		{
			get { return daneSkoroszytow.Values; }
		}

		private MenadzerDanychSkoroszytu()
		{
			daneSkoroszytow = new Dictionary<string, DaneSkoroszytu>();
		}
		#endregion

		#region funkcjonalnosc

		public void Odswiez(object workbook)
		{
			string nazwaSkoroszytu = ModulStartowy.Connector.GetWorkBookName(workbook);
			// The workbook is left untouched; only the cached entry goes, so the next Odczytaj
			// rebuilds it from the properties.
			if (daneSkoroszytow.ContainsKey(nazwaSkoroszytu)) daneSkoroszytow.Remove(nazwaSkoroszytu);
		}

		public DaneSkoroszytu Odczytaj(object workbook, bool odswiezAdresyKomorek, IPostepOperacji po)
		{
			string nazwaSkoroszytu = ModulStartowy.Connector.GetWorkBookName(workbook);
			if (!daneSkoroszytow.ContainsKey(nazwaSkoroszytu))
			{
				// The progress object may be null because the shorter overloads pass null.
				Dictionary<string, string> dokumentProperties = ModulStartowy.Connector.CustomDocumentProperties_GetList(workbook, po);
				string xml = "";
				int i = 0;
				// Stored data is split across properties numbered from 0. Chunks are joined in
				// order and reading stops at the first missing number, so Ixdavel_0, _1 and _3
				// yield only _0 and _1.
				while (dokumentProperties.ContainsKey("Ixdavel_" + i.ToString()))
				{
					xml += dokumentProperties["Ixdavel_" + i.ToString()];
					i++;
				}
				// The second prefix is read only when no Ixdavel_ chunk was found.
				if (xml == "")
				{
					i = 0;
					while (dokumentProperties.ContainsKey("IxdavelMireMex_" + i.ToString()))
					{
						xml += dokumentProperties["IxdavelMireMex_" + i.ToString()];
						i++;
					}
				}
				if (xml != "")
					daneSkoroszytow.Add(nazwaSkoroszytu, DaneSkoroszytu.Deserialize(workbook, DaneSkoroszytu.Decompress(xml), dokumentProperties));
				else
				{
					daneSkoroszytow.Add(nazwaSkoroszytu, new DaneSkoroszytu(workbook, dokumentProperties));
					// A workbook with no stored chunks starts flagged as unchanged.
					daneSkoroszytow[nazwaSkoroszytu].DokonanoZmian = false;
				}
				// Names_GetList is called only when a refresh is requested and at least one
				// mapping exists.
				if (odswiezAdresyKomorek && daneSkoroszytow[nazwaSkoroszytu].ListaMapowan.Count > 0) daneSkoroszytow[nazwaSkoroszytu].AktualizujAdresyKomorek(ModulStartowy.Connector.Names_GetList(workbook, po));
			}
			else
			{
				if (odswiezAdresyKomorek)
				{
					if (daneSkoroszytow[nazwaSkoroszytu].ListaMapowan.Count > 0) daneSkoroszytow[nazwaSkoroszytu].AktualizujAdresyKomorek(ModulStartowy.Connector.Names_GetList(workbook, po));
				}
			}
			return daneSkoroszytow[nazwaSkoroszytu];
		}

		public DaneSkoroszytu Odczytaj(object workbook, bool odswiez)
		{
			return Odczytaj(workbook, odswiez, null);
		}

		public DaneSkoroszytu Odczytaj(object workbook)
		{
			return Odczytaj(workbook, false, null);
		}

		public void Uaktualnij(object workbook, DaneSkoroszytu ds)
		{
			string nazwaSkoroszytu = ModulStartowy.Connector.GetWorkBookName(workbook);
			if (daneSkoroszytow.ContainsKey(nazwaSkoroszytu)) daneSkoroszytow[nazwaSkoroszytu] = ds;
			else daneSkoroszytow.Add(nazwaSkoroszytu, ds);
		}

		/// <summary>
		/// Unlike Odczytaj, this xml is not passed through Decompress. The entry is first loaded if
		/// needed, so its ListaWpisow can be reused and the indexer assignment below has a key to
		/// replace.
		/// </summary>
		public void Uaktualnij(object workbook, string xml)
		{
			string nazwaSkoroszytu = ModulStartowy.Connector.GetWorkBookName(workbook);
			DaneSkoroszytu ds = Odczytaj(workbook, false);
			daneSkoroszytow[nazwaSkoroszytu] = DaneSkoroszytu.Deserialize(workbook, xml, ds.ListaWpisow);
			// A replacement built from supplied xml is always flagged as changed.
			daneSkoroszytow[nazwaSkoroszytu].DokonanoZmian = true;
		}

		public void Usun(object workbook)
		{
			string nazwaSkoroszytu = ModulStartowy.Connector.GetWorkBookName(workbook);
			// Only this method checks for a null name before using it as a key.
			if (nazwaSkoroszytu != null)
				if (daneSkoroszytow.ContainsKey(nazwaSkoroszytu)) daneSkoroszytow.Remove(nazwaSkoroszytu);
		}

		#endregion
	}
}
