/*
 * Holds the settings of one external data source: the connection fields, the interest table ids,
 * its cubes (WtyczkaKostka), extra attributes grouped by "obszar" and per-area data update times.
 * The class turns these into a SQL Server connection string, asking for the password in a dialog
 * when it is not saved. Serialize writes everything into one XML node and the static Deserialize
 * rebuilds it. Both use the same attribute names, child element names, boolean text and date
 * format, so a round trip keeps the data. ZakresZrodlo pairs a zakres name with a source and
 * compares pairs without regard to case.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Text;
using System.Xml;
using MireMex.Plugins.Dialogs;

namespace MireMex.Plugins.Model {

	#region class WtyczkaZrodlo

	public class WtyczkaZrodlo : MireMex.Managers.MultilangClass, Lib.Serializer.IXmlSerializable {

		/// <summary>
		/// Cubes read by Deserialize get their Zrodlo set back to this object, so each cube can
		/// reach its parent source.
		/// </summary>
		private List<WtyczkaKostka> listaKostek = new List<WtyczkaKostka>();
		/// <summary>
		/// The key is the attribute's own Obszar; Deserialize builds one list per distinct Obszar,
		/// in document order.
		/// </summary>
		private Dictionary<String, List<AtrybutDodatkowy>> atrybutyDodatkowe = new Dictionary<string, List<AtrybutDodatkowy>>();
		/// <summary>
		/// Serialize skips any entry equal to DateTime.MinValue, and Deserialize drops a date that
		/// parses to MinValue, so MinValue here means "no date".
		/// </summary>
		private Dictionary<String, DateTime> datyAktualizacjiDanych = new Dictionary<string, DateTime>();

		//Pola odsetek bankowych i ustawowych
		private int idTabeliOdsetekBankowych;
		private int idTabeliOdsetekUstawowych;
		private int idTabeliOdsetekEva;

		//Pola połączenia dla źródła
		private string nazwaZrodla = "";
		private string adresSerwera = "";
		private string nazwaBazy = "";
		private string uzytkownik = "";
		private string haslo = "";
		private string nazwaAplikacji = "";
		private bool autentykacjaWindows;
		private bool zapiszHaslo;

		//Właściwości odczytu i zapisu pól
		public List<WtyczkaKostka> ListaKostek { get { return listaKostek; } }

		#region PROPERTY IdTabeliOdsetekBankowych
		public int IdTabeliOdsetekBankowych {
			get { return idTabeliOdsetekBankowych; }
			set { idTabeliOdsetekBankowych = value; }
		}
		#endregion

		#region PROPERTY IdTabeliOdsetekUstawowych
		public int IdTabeliOdsetekUstawowych {
			get { return idTabeliOdsetekUstawowych; }
			set { idTabeliOdsetekUstawowych = value; }
		}
		#endregion

		#region PROPERTY IdTabeliOdsetekEva
		public int IdTabeliOdsetekEva {
			get { return idTabeliOdsetekEva; }
			set { idTabeliOdsetekEva = value; }
		}
		#endregion

		#region PROPERTY AutentykacjaWindows
		public bool AutentykacjaWindows {
			get {
				return autentykacjaWindows;
			}
			set {
				autentykacjaWindows = value;
			}
		}
		#endregion	

		#region PROPERTY ZapiszHaslo
		public bool ZapiszHaslo {
			get {
				return zapiszHaslo;
			}
			set {
				zapiszHaslo = value;
			}
		}
		#endregion

		#region PROPERTY NazwaAplikacji
		public string NazwaAplikacji {
			get {
				return nazwaAplikacji;
			}
			set {
				nazwaAplikacji = value;
			}
		}
		#endregion

		#region PROPERTY AdresSerwera
		public string AdresSerwera {
			get {
				return adresSerwera;
			}
			set {
				adresSerwera = value;
			}
		}
		#endregion

		#region PROPERTY NazwaBazy
		public string NazwaBazy {
			get {
				return nazwaBazy;
			}
			set {
				nazwaBazy = value;
			}
		}
		#endregion

		#region PROPERTY Uzytkownik
		public string Uzytkownik {
			get {
				return uzytkownik;
			}
			set {
				uzytkownik = value;
			}
		}
		#endregion

		#region PROPERTY Haslo
		public string Haslo {
			get {
				return haslo;
			}
			set {
				haslo = value;
			}
		}
		#endregion

		#region PROPERTY ConnectionString
		/// <summary>
		/// Builds a new string on each read, so reading this property without a saved password
		/// shows a password dialog every time. For example, server "srv", database "db" and Windows
		/// authentication give "Data Source=srv;Integrated Security=SSPI;Initial Catalog=db;". The
		/// builder is then passed to UtilMSSQL.OkreslWersjeSqlncliDlaAS before it is turned into
		/// text.
		/// </summary>
		public string ConnectionString {
			get {
				StringBuilder sb = new StringBuilder("");
				sb.Append("Data Source=" + adresSerwera + ";");

				//Czy autentyfikacja windowsowa
				if (autentykacjaWindows)
					sb.Append("Integrated Security=SSPI;");

				// Initial Catalog goes in for both authentication modes; only User ID and Password
				// depend on the mode.
				sb.Append("Initial Catalog=" + nazwaBazy + ";");

				//Autentyfikacja MS SQL
				if (!autentykacjaWindows) {
					sb.Append("User ID=" + uzytkownik + ";");

					//Pobranie hasła
					string haslo = "";
					// The local haslo hides the field, so the saved value must be read as
					// this.haslo.
					if (zapiszHaslo)
						haslo = this.haslo;
					else {
						// The dialog gets the server and login so the user knows which account the
						// password is for; the password typed in is not stored in the field.
						Haslo dlgHaslo = new Haslo(adresSerwera, uzytkownik);
						dlgHaslo.ShowDialog();
						// Cancelling or closing the dialog throws, so callers that read
						// ConnectionString must be ready to handle the exception.
						if (!(dlgHaslo.DialogResult == DialogResult.OK)) {
							throw new Exception(Lang("NiePodanoHaslaDoSerwera"));
						} else {
							haslo = dlgHaslo.Password;
						}
					}

					//Dodanie hasła
					sb.Append("Password=" + haslo + ";");
				}

				//Określenie wersji sqlncli do AS
				UtilMSSQL.OkreslWersjeSqlncliDlaAS(sb);

				return sb.ToString();
			}
		}
		#endregion

		#region PROPERTY NazwaZrodla
		public string NazwaZrodla {
			get {
				return nazwaZrodla;
			}
			set {
				nazwaZrodla = value;
			}
		}
		#endregion

		#region PROPERTY AtrybutyDodatkowe
		public Dictionary<String, List<AtrybutDodatkowy>> AtrybutyDodatkowe {
			get {
				return atrybutyDodatkowe;
			}
			set {
				atrybutyDodatkowe = value;
			}
		}
		#endregion

		#region PROPERTY DatyAktualizacjiDanych
		public Dictionary<String, DateTime> DatyAktualizacjiDanych {
			get {
				return datyAktualizacjiDanych;
			}
			set {
				datyAktualizacjiDanych = value;
			}
		}
		#endregion

		//Serializacja
		#region SERIALIZACJA
		public void Serialize(Lib.Serializer.XmlSerializer doc, XmlNode node) {
			//Wyczyszczenie użytkownika i hasła przy autentykacji Windows
			if (autentykacjaWindows)
				uzytkownik = haslo = "";

			//Serializacja atrybutów
			doc.CreateAttribute(node, "nazwaZrodla", nazwaZrodla);
			// bool.ToString() writes "True" or "False", which is the exact text that Deserialize
			// compares against.
			doc.CreateAttribute(node, "autentykacjaWindows", autentykacjaWindows.ToString());
			doc.CreateAttribute(node, "zapiszHaslo", zapiszHaslo.ToString());
			doc.CreateAttribute(node, "serwer", adresSerwera);
			doc.CreateAttribute(node, "baza", nazwaBazy);
			doc.CreateAttribute(node, "login", uzytkownik);
			// Under Windows authentication the method has already set uzytkownik and haslo to
			// empty on this live object, not only in the XML. Without zapiszHaslo the password
			// attribute is written as empty.
			doc.CreateAttribute(node, "haslo", zapiszHaslo ? haslo : "");

			//Tabele odsetek
			doc.CreateAttribute(node, "idTabeliOdsetekBankowych", idTabeliOdsetekBankowych.ToString());
			doc.CreateAttribute(node, "idTabeliOdsetekUstawowych", idTabeliOdsetekUstawowych.ToString());
			doc.CreateAttribute(node, "idTabeliOdsetekEva", idTabeliOdsetekEva.ToString());

			//Kostki
			XmlNode child;
			// Each cube gets its own WtyczkaKostka child and writes itself into it.
			foreach (WtyczkaKostka kostka in listaKostek) {
				child = node.AppendChild(doc.CreateNode(node, "WtyczkaKostka"));
				kostka.Serialize(doc, child);
			}

			//Atrybuty dodatkowe
			string obszar;
			XmlNode attrNode;
			// The per-area lists are flattened into sibling AtrybutDodatkowy nodes with no area
			// wrapper; the area is taken back from each attribute's Obszar when reading. A null
			// list is skipped.
			foreach (string atrKey in atrybutyDodatkowe.Keys) {
				obszar = atrKey;
				if (atrybutyDodatkowe[obszar] != null) {
					foreach (AtrybutDodatkowy adt in atrybutyDodatkowe[obszar]) {
						attrNode = node.AppendChild(doc.CreateNode(node, "AtrybutDodatkowy"));
						adt.Serialize(doc, attrNode);
					}
				}
			}

			//Daty aktualizacji
			foreach (string dakKey in datyAktualizacjiDanych.Keys) {
				obszar = dakKey;
				if (datyAktualizacjiDanych[obszar] != DateTime.MinValue) {
					attrNode = node.AppendChild(doc.CreateNode(node, "DataAktualizacji"));
					doc.CreateAttribute(attrNode, "obszar", obszar);
					// The format keeps only minutes, so seconds and smaller parts are lost on a
					// round trip; Deserialize parses with this same pattern.
					doc.CreateAttribute(attrNode, "data", datyAktualizacjiDanych[obszar].ToString("yyyy-MM-dd HH:mm"));
				}
			}
		}
		#endregion

		#region DESERIALIZACJA
		/// <summary>
		/// The attributes nazwaZrodla, autentykacjaWindows, zapiszHaslo, serwer and baza are read
		/// without a null check, so a node missing any of them throws a NullReferenceException.
		/// Login, password and the interest table ids are optional and keep their defaults when
		/// absent.
		/// </summary>
		public static WtyczkaZrodlo Deserialize(Lib.Serializer.XmlSerializer doc, XmlNode node) {
			WtyczkaZrodlo zrodlo = new WtyczkaZrodlo();
			zrodlo.NazwaZrodla = node.Attributes["nazwaZrodla"].Value;
			// Only the exact text "True" gives true; "true" or any other value reads as false.
			zrodlo.AutentykacjaWindows = node.Attributes["autentykacjaWindows"].Value == "True";
			zrodlo.ZapiszHaslo = node.Attributes["zapiszHaslo"].Value == "True";
			zrodlo.AdresSerwera = node.Attributes["serwer"].Value;
			zrodlo.NazwaBazy = node.Attributes["baza"].Value;
			if (node.Attributes["login"] != null)
				zrodlo.Uzytkownik = node.Attributes["login"].Value;
			if (node.Attributes["haslo"] != null)
				zrodlo.Haslo = node.Attributes["haslo"].Value;

			//Tabele odsetek
			if (node.Attributes["idTabeliOdsetekBankowych"] != null)
				zrodlo.IdTabeliOdsetekBankowych = Lib.Conv.ToInt32(node.Attributes["idTabeliOdsetekBankowych"].Value);
			if (node.Attributes["idTabeliOdsetekUstawowych"] != null)
				zrodlo.IdTabeliOdsetekUstawowych = Lib.Conv.ToInt32(node.Attributes["idTabeliOdsetekUstawowych"].Value);
			// Sets the field directly, with the same effect as the IdTabeliOdsetekEva setter.
			if (node.Attributes["idTabeliOdsetekEva"] != null)
				zrodlo.idTabeliOdsetekEva = Lib.Conv.ToInt32(node.Attributes["idTabeliOdsetekEva"].Value);

			//Wyczyszczenie użytkownika i hasła przy autentykacji Windows
			if (zrodlo.AutentykacjaWindows)
				zrodlo.Uzytkownik = zrodlo.Haslo = "";

			//Kostki i atrybuty dodatkowe
			WtyczkaKostka kostka;
			AtrybutDodatkowy atr;
			string obszar;
			DateTime data;
			// Child nodes with any other name are ignored.
			foreach (XmlNode child in node.ChildNodes) {
				if (child.Name == "WtyczkaKostka") {
					kostka = WtyczkaKostka.Deserialize(doc, child);
					kostka.Zrodlo = zrodlo;
					zrodlo.listaKostek.Add(kostka);
				} else if (child.Name == "AtrybutDodatkowy") {				//atrybut dodatkowy
					atr = AtrybutDodatkowy.Deserialize(null, doc, child);
					// Attributes without an area are skipped, because a null key cannot be added
					// to the dictionary.
					if (atr.Obszar == null)
						continue;
					if (!zrodlo.atrybutyDodatkowe.ContainsKey(atr.Obszar))
						zrodlo.atrybutyDodatkowe.Add(atr.Obszar, new List<AtrybutDodatkowy>());
					zrodlo.atrybutyDodatkowe[atr.Obszar].Add(atr);
				} else if (child.Name == "DataAktualizacji") {				//data aktualizacji
					if (child.Attributes["obszar"] == null || child.Attributes["data"] == null)
						continue;
					obszar = child.Attributes["obszar"].Value;
					data = Lib.Conv.ToDateTime(child.Attributes["data"].Value, false, DateTime.MinValue, "yyyy-MM-dd HH:mm");
					// If the same obszar appears twice, the first date is kept and later ones are
					// ignored.
					if (obszar != null && data != DateTime.MinValue && !zrodlo.datyAktualizacjiDanych.ContainsKey(obszar))
						zrodlo.datyAktualizacjiDanych.Add(obszar, data);
				}
			}

			return zrodlo;
		}
		#endregion

		#region COUMPIT
		/// <summary>
		/// Two sources are equal when their nazwaZrodla matches, with an ordinal, case-sensitive
		/// comparison; no other field is compared.
		/// </summary>
		public override bool Equals(object obj) {
			return obj is WtyczkaZrodlo && ((WtyczkaZrodlo)obj).nazwaZrodla == nazwaZrodla;
		}
		#endregion
	}
	#endregion

	#region class ZakresZrodlo

	/// <summary>
	/// Identifies a source by the zakres name, the source name and the application name together,
	/// for example for lookups in hashed collections.
	/// </summary>
	public class ZakresZrodlo {
		private string zakres;
		private WtyczkaZrodlo zrodlo;

		public string Zakres { get { return zakres; } set { zakres = value; } }
		public WtyczkaZrodlo Zrodlo { get { return zrodlo; } set { zrodlo = value; } }

		public ZakresZrodlo(string zakres, WtyczkaZrodlo zrodlo) {
			this.zakres = zakres;
			this.zrodlo = zrodlo;
		}

		public override bool Equals(object obj) {
			// If any part of the key is null, the result is false, even when the object is
			// compared with itself.
			if (zakres == null || zrodlo == null || zrodlo.NazwaZrodla == null || zrodlo.NazwaAplikacji == null)
				return false;

			ZakresZrodlo zz;
			zz = obj as ZakresZrodlo;
			if (zz == null || zz.zakres == null || zz.zrodlo == null || zz.zrodlo.NazwaZrodla == null || zz.zrodlo.NazwaAplikacji == null)
				return false;

			// The comparison ignores case, so ("Sprzedaz", "X", "App") equals ("SPRZEDAZ", "x",
			// "app").
			return (zakres.Equals(zz.zakres, StringComparison.InvariantCultureIgnoreCase)
				&& zrodlo.NazwaZrodla.Equals(zz.zrodlo.NazwaZrodla, StringComparison.InvariantCultureIgnoreCase)
				&& zrodlo.NazwaAplikacji.Equals(zz.zrodlo.NazwaAplikacji, StringComparison.InvariantCultureIgnoreCase));
		}

		public override int GetHashCode() {
			// Joins the same three values with ";" and hashes them without regard to case, which
			// matches Equals. For example, "A", "X", "Y" hash as "A;X;Y", the same as "a;x;y".
			string o = this.zakres + ";" + (this.zrodlo == null ? "" : (this.zrodlo.NazwaZrodla + ";" + this.zrodlo.NazwaAplikacji));
			return StringComparer.InvariantCultureIgnoreCase.GetHashCode(o);
		}
	}
	#endregion
}
