/*
 * Holds the connection settings for an intermediate MSSQL database and turns them into a
 * connection string. With SQL login and no saved password, building the string asks the user for
 * the password in a dialog. The settings are stored as XML attributes. Under Windows
 * authentication the user name and password are cleared both when saving and when loading, so they
 * are never stored.
 */
using MireMex.Managers;
using Lib.Serializer;
using System.Xml;
using System.Text;
using System;
using System.Windows.Forms;
using MireMex.Plugins.Dialogs;

namespace MireMex.Plugins.Model
{
	public class KonfiguracjaBazyPosredniejMSSQL : MultilangClass, IXmlSerializable
	{
		#region Definicje pol

		private string adresSerwera = "";
		private string nazwaBazy = "";
		private string uzytkownik = "";
        private string haslo = "";
        private bool autentykacjaWindows = false;
        private bool zapiszHaslo = false;
		#endregion //Definicje pol

		#region Konstruktory

		public KonfiguracjaBazyPosredniejMSSQL()
		{
		}
		#endregion //Konstruktory
		#region Definicje 

		public bool AutentykacjaWindows
		{
			get {return autentykacjaWindows;} 
			set {autentykacjaWindows = value;}
		}

		public bool ZapiszHaslo
		{
			get {return zapiszHaslo;} 
			set {zapiszHaslo = value;}
		}

		public string AdresSerwera
		{
			get {return adresSerwera;} 
			set {adresSerwera = value;}
		}
		public string NazwaBazy
		{
			get {return nazwaBazy;} 
			set {nazwaBazy = value;}
		}
		public string Uzytkownik
		{
			get {return uzytkownik;} 
			set {uzytkownik = value;}
		}
		public string Haslo
		{
			get {return haslo;} 
			set {haslo = value;}
		}

		/// <summary>
		/// Windows authentication gives "Data Source=S;Integrated Security=SSPI;Initial
		/// Catalog=B;". Otherwise User ID and Password are added instead of Integrated Security.
		/// Every read of this property without a saved password opens the dialog again.
		/// </summary>
		public string ConnectionString
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				sb.Append("Data Source=" + adresSerwera + ";");
                if (autentykacjaWindows)
                    sb.Append("Integrated Security=SSPI;");
                sb.Append("Initial Catalog=" + nazwaBazy + ";");
                if (!autentykacjaWindows)
                {
                    sb.Append("User ID=" + uzytkownik + ";");
                    string h = "";
                    if (zapiszHaslo)
                        h = haslo;
                    else
                    {
                        Haslo login = new Haslo(adresSerwera, uzytkownik);
                        login.ShowDialog();
                        // Closing the dialog with any result but OK aborts with a localized
                        // exception, so callers must be ready to catch it.
                        if (login.DialogResult != DialogResult.OK)
                            throw new Exception(Lang("NiePodanoHaslaDoSerwera"));
                        h = login.Password;
                    }
                    sb.Append("Password=" + h + ";");
                }
                // The builder is handed over before ToString, so anything this call changes ends
                // up in the returned string.
                UtilMSSQL.OkreslWersjeSqlncliDlaAS(sb);

				return sb.ToString();
			}
		}
		#endregion
		#region Funkcje zapisujące i wczytujące

		/// <summary>
		/// This method changes the object itself: under Windows authentication the user and
		/// password fields are blanked in memory, not only in the XML.
		/// </summary>
		public void Serialize(XmlSerializer doc, XmlNode node)
		{
			#region Funkcja zapisuje element

			//wyłączamy prawo do zapisu niezabezpieczonego
			if (this.autentykacjaWindows)
				this.uzytkownik = this.haslo = "";

			doc.CreateAttribute(node, "serwer",this.adresSerwera);
			doc.CreateAttribute(node, "baza",this.nazwaBazy);
			doc.CreateAttribute(node, "uzytkownik",this.uzytkownik);
			// The password is written only when saving it was chosen. Otherwise the attribute is
			// absent, and Deserialize reads it as "".
			if (this.zapiszHaslo)
				doc.CreateAttribute(node, "haslo",this.haslo);
			doc.CreateAttribute(node, "zapiszHaslo",this.zapiszHaslo.ToString());
			doc.CreateAttribute(node, "autentykacjaWindows",this.autentykacjaWindows.ToString());
			#endregion
		}

		public static KonfiguracjaBazyPosredniejMSSQL Deserialize(XmlNode node)
		{
			#region Wczytanie konfiguracji

			KonfiguracjaBazyPosredniejMSSQL result = new KonfiguracjaBazyPosredniejMSSQL();
			
			// "serwer", "baza", "zapiszHaslo" and "autentykacjaWindows" are required. A missing
			// one throws a NullReferenceException, while "uzytkownik" and "haslo" fall back to "".
			result.adresSerwera = node.Attributes["serwer"].Value;
			result.nazwaBazy = node.Attributes["baza"].Value;
			if (node.Attributes["uzytkownik"] != null)
				result.uzytkownik = node.Attributes["uzytkownik"].Value;
			else
				result.uzytkownik = "";
			if (node.Attributes["haslo"] != null)
				result.haslo = node.Attributes["haslo"].Value;
			else
				result.haslo = "";
			// The comparison is with "True", the text bool.ToString writes in Serialize. Any other
			// casing reads as false.
			result.zapiszHaslo = node.Attributes["zapiszHaslo"].Value == "True";
			result.autentykacjaWindows = node.Attributes["autentykacjaWindows"].Value == "True";
			
			//przy logowaniu przez windows upewniamy się, że nie ma użytkownika i hasła
			if (result.autentykacjaWindows)
				result.uzytkownik = result.haslo = "";
			return result;

			#endregion
		}
		#endregion 
	}
}
