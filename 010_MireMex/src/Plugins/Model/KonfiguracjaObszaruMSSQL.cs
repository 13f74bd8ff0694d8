/*
 * Stores the MSSQL connection settings of one named area, together with an enabled flag and a
 * data-source name. The settings are saved as an "Obszar" XML element holding one child element
 * per setting. Element and attribute names go through Lang both in Zapisz and in the loading
 * constructor, so a node reads back only when both sides resolve the names the same way.
 * ConnectionString builds the same form as the intermediate-database settings, including the
 * password dialog when no password is saved. Under Windows authentication the user name and
 * password are blanked on load and on save.
 */
using System;
using System.Xml;
using System.Text;
using MireMex.Managers;
using Lib.Serializer;
using System.Windows.Forms;
using MireMex.Plugins.Dialogs;

namespace MireMex.Plugins.Model
{
	/// <summary>
	/// Klasa przehowuje informacje o konfiguracji połączenia z bazą danych
	/// </summary>
	public class KonfiguracjaObszaruMSSQL : MultilangClass
	{
		#region Definicje pol

		bool wlaczony = false;
		private string nazwaZrodla="";
		private string adresSerwera = "";
		private string nazwaBazy = "";
		private string uzytkownik = "";
		private string haslo = "";
		bool autentykacjaWindows = false;
		bool zapiszHaslo = false;
		string obszar = "";
		#endregion //Definicje pol

		#region Konstruktory

		/// <summary>
		/// Starts with everything off and empty, with only the area name set.
		/// </summary>
		public KonfiguracjaObszaruMSSQL(string obszar) //constructor for new configuration
		{
			this.obszar=obszar;
		}

		public KonfiguracjaObszaruMSSQL(XmlNode node) // constructor loading from node
		{
			// A node with another name, or one without the name attribute, is ignored. The object
			// then keeps its defaults, including an empty area name.
			if (node.Name == Lang("Obszar") &&
				node.Attributes[Lang("Nazwa")] != null)
			{
				this.obszar = node.Attributes[Lang("Nazwa")].InnerText;

				foreach (XmlNode n in node.ChildNodes)
				{
					// Unknown child elements are skipped. Flags are true only for the exact text
					// "True", the form that bool.ToString writes.
					if (n.Name == Lang("wlaczony"))
						this.wlaczony = n.InnerText == "True";
					else if (n.Name == Lang("nazwa") || n.Name == Lang("nazwaZrodla"))
						this.nazwaZrodla = n.InnerText;
					else if (n.Name == Lang("autentykacjaWindows"))
						this.autentykacjaWindows = n.InnerText == "True";
					else if (n.Name == Lang("zapiszHaslo"))
						this.zapiszHaslo = n.InnerText == "True";
					else if (n.Name == Lang("serwer"))
						this.adresSerwera = n.InnerText;
					else if (n.Name == Lang("baza"))
						this.nazwaBazy = n.InnerText;
					else if (n.Name == Lang("login"))
						this.uzytkownik = n.InnerText;
					else if (n.Name == Lang("haslo"))
						this.haslo = n.InnerText;
				} 
				//przy logowaniu przez windows upewniamy się, że nie ma użytkownika i hasła
				if (this.autentykacjaWindows)
					this.uzytkownik = this.haslo = "";
			}
		}
		#endregion //Konstruktory
		#region Funkcje zapisujące i wczytujące

		/// <summary>
		/// Blanks the user and password on the object itself under Windows authentication before
		/// building the node.
		/// </summary>
		public XmlNode Zapisz(XmlSerializer doc)
		{
			//wyłączamy prawo do zapisu niezabezpieczonego
			if (this.autentykacjaWindows)
				this.uzytkownik = this.haslo = "";

			XmlNode node = doc.CreateNode(XmlNodeType.Element, Lang("Obszar"), "");

			XmlAttribute atrybut = doc.CreateAttribute(Lang("Nazwa"));
			atrybut.InnerText = this.obszar;
			node.Attributes.Append(atrybut);

			// A null source name is written as an empty element, so it reads back as "" and not as
			// null.
			node.AppendChild(doc.CreateNode(XmlNodeType.Element, Lang("nazwaZrodla"), "") ).InnerText = (nazwaZrodla ?? "");
			node.AppendChild(doc.CreateNode(XmlNodeType.Element, Lang("wlaczony"), "") ).InnerText = wlaczony.ToString();
			node.AppendChild(doc.CreateNode(XmlNodeType.Element, Lang("serwer"), "") ).InnerText = this.adresSerwera;
			node.AppendChild(doc.CreateNode(XmlNodeType.Element, Lang("baza"), "") ).InnerText = this.nazwaBazy;
			node.AppendChild(doc.CreateNode(XmlNodeType.Element, Lang("login"), "") ).InnerText = this.uzytkownik;
			// The password element is written only when saving it was chosen. Without it, a reload
			// leaves haslo as "".
			if (this.zapiszHaslo)
				node.AppendChild(doc.CreateNode(XmlNodeType.Element, Lang("haslo"), "")).InnerText = this.haslo;
			node.AppendChild(doc.CreateNode(XmlNodeType.Element, Lang("zapiszHaslo"), "")).InnerText = this.zapiszHaslo.ToString();
			node.AppendChild(doc.CreateNode(XmlNodeType.Element, Lang("autentykacjaWindows"), "")).InnerText = this.autentykacjaWindows.ToString();

			return node;
		}
		#endregion 
		#region Definicje 

		public bool Wlaczony
		{
			get {return wlaczony;} 
			set {wlaczony = value;}
		}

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

		public string Obszar
		{
			get {return obszar;} 
			set {obszar = value;}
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
		/// Without Windows authentication, User ID and Password are appended. When no password is
		/// saved, each read opens the Haslo dialog, and cancelling throws a localized exception.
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
						if (login.DialogResult != DialogResult.OK)
							throw new Exception(Lang("NiePodanoHaslaDoSerwera"));
						h = login.Password;
					}
					sb.Append("Password=" + h + ";");
				}
				
				//specjalnie dla Analysis Services, żeby wymusić na 64-bitowym windowsie użycie 64-bitowego sqlncli
                UtilMSSQL.OkreslWersjeSqlncliDlaAS(sb);
                
				return sb.ToString();
			}
		}

		public string NazwaZrodla
		{
			get { return nazwaZrodla; }
			set { nazwaZrodla = value; }
		}
		#endregion
	}
}
