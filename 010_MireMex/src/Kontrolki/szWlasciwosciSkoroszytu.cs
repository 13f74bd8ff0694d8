/*
 * Provides the workbook properties panel: a tree of the open workbooks with their mapped models,
 * mappings and data sources, plus optional tabs that show one workbook's serialized data as an
 * editable XML tree and as raw text. Init builds one root per open workbook with a placeholder
 * child, and tvKonfiguracja_Expanding swaps placeholders for real nodes read from
 * MenadzerDanychSkoroszytu in three stages: workbook, measure-cell list and single cell. Selecting
 * a node updates the buttons, raises ZmienionoAktywnyWezel and, for mapping nodes, jumps to and
 * highlights the mapped cells, storing their old colours in poprzednieKoloryKomorek so
 * ZresetujKolory can restore them. Button handlers find the workbook by walking up to its root
 * node, change that workbook's DaneSkoroszytu and keep the tree in step.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using Lib;
using Lib.LogObjects;
using Lib.Serializer;
using MireMex.Model;
using MireMex.Model.DaneSkoroszytu;
using MireMex.Model.Zrodla;
using MireMex.Model.Serwery;
using MireMex.Managers;
using MireMex.Dialogs;
using System.Xml;
using Aga.Controls.Tree;
using ExcelConnector;

namespace MireMex.Kontrolki
{
	public partial class szWlasciwosciSkoroszytu : UserControl
	{
		#region Typy, eventy, delegaty, zmienne, getters, setters, konstruktor
		/// <summary>
		/// Node kinds that decide how each handler casts KonfiguracjaNode.Obj. The three *_Fake
		/// kinds are placeholder children that mark a node whose real children are not built yet.
		/// The Zrodlo_OLAP_* kinds are used both for sources under ListaZrodel and for cube-server
		/// nodes under a Skoroszyt_MireMex node, so handlers also check the parent's kind.
		/// </summary>
		public enum TypWezlaKonfiguracji { Konfiguracja, ListaModeli, ListaZrodel, Zrodlo_MsSQL, Zrodlo_Access, Zrodlo_OLAP_AS, Zrodlo_OLAP_Local, Zrodlo_Model, Serwer_MsSQL, Serwer_Access, Skoroszyt, Skoroszyt_Fake, Skoroszyt_MireMex, Filtr, KolejnoscPrzeliczaniaArkuszy, KolejnoscPrzeliczaniaArkuszy_Arkusz, Mapowanie, Mapowanie_Wymiary, Mapowanie_Wymiary_Wymiar, Mapowanie_Wymiary_Wymiar_Adres, Mapowanie_Wymiary_Wymiar_Szczegol, Mapowanie_Miary, Mapowanie_Miary_Fake, Mapowanie_Miary_Miara, Mapowanie_Miary_Miara_Fake, Mapowanie_Miary_Miara_Adres, Mapowanie_Miary_Miara_Szczegol, Wlasciwosc };

		/// <summary>
		/// Tree model node that carries a kind, an icon and a payload. The tree's node controls
		/// read Domyslne, Ikona and Text by property name, so renaming these properties breaks what
		/// the tree shows.
		/// </summary>
		public class KonfiguracjaNode : Node
		{
			/// <summary>
			/// Set only in the constructor, so a node never changes kind; code that needs a
			/// different kind builds a new node.
			/// </summary>
			private TypWezlaKonfiguracji typWezla;
			public TypWezlaKonfiguracji TypWezla { get { return typWezla; } }
			private Image ikona;
			public Image Ikona { get { return ikona; } }
			/// <summary>
			/// The payload depends on the kind: the workbook object for Skoroszyt, a
			/// ZmapowanyMireMex, an IZrodlo, a server, an ExcelAddress, a cell or attribute
			/// mapping, or a dictionary of them. It is settable because the server-editing dialogs
			/// replace it.
			/// </summary>
			private Object obj;
			public Object Obj { get { return obj; } set { obj = value; } }

			/// <summary>
			/// Icon for the default-source column. It is computed on each read, so
			/// tvKonfiguracja.Refresh is enough to show a changed default.
			/// </summary>
			public Image Domyslne
			{
				get
				{
					if (typWezla == TypWezlaKonfiguracji.Zrodlo_Model || typWezla == TypWezlaKonfiguracji.Zrodlo_Access || typWezla == TypWezlaKonfiguracji.Zrodlo_MsSQL || typWezla == TypWezlaKonfiguracji.Zrodlo_OLAP_AS || typWezla == TypWezlaKonfiguracji.Zrodlo_OLAP_Local)
					{
						if (obj == null) return null;
						// Cube-server nodes under a mapped model share the Zrodlo_OLAP kinds. Only
						// nodes directly under ListaZrodel get a checkbox, and only those have the
						// workbook as their grandparent, as the next line assumes.
						if (((KonfiguracjaNode)this.Parent).typWezla != TypWezlaKonfiguracji.ListaZrodel) return null;

						DaneSkoroszytu dane = MenadzerDanychSkoroszytu.Instance.Odczytaj(((KonfiguracjaNode)this.Parent.Parent).obj);
						IZrodlo z = (IZrodlo)this.obj;
						// Example: if DomyslneZrodlo holds the unique name of this source,
						// PorownajNazwaUniq matches and the checked icon is shown; a null default
						// or any other name gives the unchecked icon.
						if (dane.DomyslneZrodlo != null && z.PorownajNazwaUniq(dane.DomyslneZrodlo)) return Properties.Resources._checked;
						else return Properties.Resources._unchecked;
					}
					return null;
				}
			}

			public KonfiguracjaNode(TypWezlaKonfiguracji typWezla, string text, Image ikona, Object obj)
			{
				this.Text = text; 
				this.typWezla = typWezla;
				this.ikona = ikona;
				this.obj = obj;
			}
		}

		/// <summary>
		/// Raised at the end of button updates in tvKonfiguracja_SelectionChanged, with the newly
		/// selected node.
		/// </summary>
		public delegate void OnZmienionoAktywnyWezelDelegate(KonfiguracjaNode currentNode);
		public event OnZmienionoAktywnyWezelDelegate ZmienionoAktywnyWezel;

		/// <summary>
		/// Replaced with a new model on every Init, which drops all previously loaded nodes.
		/// </summary>
		private TreeModel tvKonfiguracjaModel;
		/// <summary>
		/// Reads the KonfiguracjaNode stored in the Tag of the focused TreeNodeAdv; null when
		/// nothing is focused.
		/// </summary>
		public KonfiguracjaNode CurrentNode { get { return tvKonfiguracja.CurrentNode!=null ? (KonfiguracjaNode)tvKonfiguracja.CurrentNode.Tag : null; } }

		/// <summary>
		/// Returns the same value as CurrentNode.
		/// </summary>
		public KonfiguracjaNode AktywnyWezel { get { return tvKonfiguracja.CurrentNode != null ? (KonfiguracjaNode)tvKonfiguracja.CurrentNode.Tag : null; } }
		#endregion

		public szWlasciwosciSkoroszytu()
		{
			InitializeComponent();
			// Runs after InitializeComponent so the language manager sees the controls that the
			// designer created.
			MenadzerJezykow.Instance.ApplyForControl(this);
		}

		#region Odświeżenie widoku dla skoroszytu
		/// <summary>
		/// Rebuilds the tree from the currently open workbooks and fills or removes the XML tabs.
		/// It is meant to run before the panel is used, since the handlers read
		/// tvKonfiguracja.Model nodes.
		/// </summary>
		public void Init()
		{
			tvKonfiguracjaModel = new TreeModel();
			List<Object> openedWB = ModulStartowy.Connector.GetOpenedWorkBooks();

			foreach (Object wb in openedWB)
			{
				KonfiguracjaNode wezeKonfiguracji = new KonfiguracjaNode(TypWezlaKonfiguracji.Skoroszyt, ModulStartowy.Connector.GetWorkBookName(wb), Properties.Resources.ikona_excel, wb);
				// The single FAKE child makes the root expandable without reading workbook data.
				// tvKonfiguracja_Expanding recognises it and loads the real contents.
				wezeKonfiguracji.Nodes.Add(new KonfiguracjaNode(TypWezlaKonfiguracji.Skoroszyt_Fake, "FAKE", null, null));

				tvKonfiguracjaModel.Nodes.Add(wezeKonfiguracji);
			}
			tvKonfiguracja.Model = tvKonfiguracjaModel;

			if (tvKonfiguracjaModel.Nodes.Count > 0)
			{
				Object activeWb = ModulStartowy.Connector.GetActiveWorkBook();

				// Selects and expands the root whose workbook object equals the active one.
				// Expanding it goes through tvKonfiguracja_Expanding and loads its children.
				foreach (KonfiguracjaNode n in tvKonfiguracjaModel.Nodes) if (n.Obj.Equals(activeWb)) { ((TreeNodeAdv)n.AdvNode).IsSelected = true; ((TreeNodeAdv)n.AdvNode).IsExpanded = true; }
			}

			if (Managers.MenadzerKonfiguracji.Instance.Consts.PokazDodatkoweZakladkiWeWlasciwosciachSkoroszytu)
			{
				Object wb = ModulStartowy.Connector.GetActiveWorkBook();
				// The connector can return null or Missing.Value when there is no active workbook;
				// both lead to an empty tree tab here and an empty text tab below.
				if (wb != null && wb != System.Reflection.Missing.Value)
				{
					DaneSkoroszytu dane = Managers.MenadzerDanychSkoroszytu.Instance.Odczytaj(ModulStartowy.Connector.GetActiveWorkBook());

					XmlSerializer xd = dane.Serialize();
					// Temporary parent for the converted XML. Only its children are moved into
					// tvDaneArkusza, so the DOKUMENT label itself never appears.
					TreeNode startTN = new TreeNode("DOKUMENT");

					UtworzDrzewo(xd, null, startTN);

					tvDaneArkusza.Nodes.Clear();
					foreach(TreeNode tn in startTN.Nodes) tvDaneArkusza.Nodes.Add(tn);
				}
				else tvDaneArkusza.Nodes.Clear();

				wb = ModulStartowy.Connector.GetActiveWorkBook();
				if (wb != null && wb != System.Reflection.Missing.Value)
				{
					DaneSkoroszytu dane = Managers.MenadzerDanychSkoroszytu.Instance.Odczytaj(ModulStartowy.Connector.GetActiveWorkBook());
					XmlSerializer xd = dane.Serialize();
					// The raw tab shows the same serialized data as one unformatted OuterXml
					// string, which button2_Click saves back as typed.
					tbCzystyXML.Text = xd.OuterXml;
				}
				else tbCzystyXML.Text = "";
			}
			else
			{
				// Removes index 2 before index 1 so that the second call still targets the XML
				// tree tab; in the reverse order the first removal would shift the raw-text tab to
				// index 1.
				tcTabs.TabPages.RemoveAt(2);
				tcTabs.TabPages.RemoveAt(1);
			}
		}
		#endregion

		/// <summary>
		/// Restores the cell colours changed by highlighting when the panel is left.
		/// </summary>
		public void Deactivate()
		{
			ZresetujKolory();
		}

		/// <summary>
		/// Maps each highlighted cell address to the colour it had before highlighting. NadajKolory
		/// adds entries with Dictionary.Add, which throws on a duplicate address, so every
		/// highlight path calls ZresetujKolory first to empty it.
		/// </summary>
		private Dictionary<ExcelAddress, int> poprzednieKoloryKomorek = new Dictionary<ExcelAddress, int>();

		#region Dodawanie źródła do skoroszytu
		/// <summary>
		/// Chooses the node kind and icon from the source type: ZrodloModel first, otherwise by the
		/// type of its server. A source whose server matches none of the four server types adds no
		/// node.
		/// </summary>
		private static void DodajZrodloDoDrzewa(KonfiguracjaNode listaZrodel, IZrodlo z)
		{
			if (z is ZrodloModel) listaZrodel.Nodes.Add(new KonfiguracjaNode(TypWezlaKonfiguracji.Zrodlo_Model, z.NazwaZrodla, Properties.Resources.ikona_zrodla_model, z));
			else
			{
				if (z.Serwer is SerwerDanychMsSQL) listaZrodel.Nodes.Add(new KonfiguracjaNode(TypWezlaKonfiguracji.Zrodlo_MsSQL, z.NazwaZrodla, Properties.Resources.ikona_zrodla_baza_mssql, z));
				if (z.Serwer is SerwerDanychMsAccess) listaZrodel.Nodes.Add(new KonfiguracjaNode(TypWezlaKonfiguracji.Zrodlo_Access, z.NazwaZrodla, Properties.Resources.ikona_zrodla_baza_access, z));
				if (z.Serwer is SerwerKostekAnalysisServices) listaZrodel.Nodes.Add(new KonfiguracjaNode(TypWezlaKonfiguracji.Zrodlo_OLAP_AS, z.NazwaZrodla, Properties.Resources.ikona_zrodla_kostka_as, z));
				if (z.Serwer is SerwerKostekLocalCube) listaZrodel.Nodes.Add(new KonfiguracjaNode(TypWezlaKonfiguracji.Zrodlo_OLAP_Local, z.NazwaZrodla, Properties.Resources.ikona_zrodla_kostka_lokalna, z));
			}
		}

		/// <summary>
		/// Adds a source to the workbook that owns the selected node, in the data and in the tree.
		/// Nothing happens when no node is selected or the top ancestor is not a workbook root.
		/// </summary>
		public void DodajZrodloDoSkoroszytu(IZrodlo z)
		{
			KonfiguracjaNode currentNode = tvKonfiguracja.CurrentNode != null ? (KonfiguracjaNode)tvKonfiguracja.CurrentNode.Tag : null;
			if (currentNode == null) return;

			// Climbs to the topmost KonfiguracjaNode, which is the workbook root for every node
			// built by this control.
			KonfiguracjaNode skoroszytKN = currentNode;
			while (skoroszytKN.Parent != null && (skoroszytKN.Parent is KonfiguracjaNode)) skoroszytKN = (KonfiguracjaNode)skoroszytKN.Parent;
			if (skoroszytKN.TypWezla != TypWezlaKonfiguracji.Skoroszyt) return;

			DaneSkoroszytu dane = Managers.MenadzerDanychSkoroszytu.Instance.Odczytaj(skoroszytKN.Obj);

			// Sources are keyed by NazwaUniq, so a second source with the same unique name is
			// rejected with a message showing its display name.
			if (dane.ListaZrodel.ContainsKey(z.NazwaUniq)) Komunikaty.ShowError(String.Format(MenadzerJezykow.Instance.GetMsg(this, "ZrodloIstnieje"), z.NazwaZrodla));
			else
			{
				// The data is updated before the tree so that, if the workbook is still unloaded,
				// the lazy load triggered below already includes the new source.
				dane.ListaZrodel.Add(z.NazwaUniq, z);
				foreach (KonfiguracjaNode subSkoroszytKN in skoroszytKN.Nodes)
				{
					if (subSkoroszytKN.TypWezla == TypWezlaKonfiguracji.Skoroszyt_Fake)
					{
						((TreeNodeAdv)skoroszytKN.AdvNode).IsExpanded = true;
						foreach(KonfiguracjaNode subSubSkoroszytKN in skoroszytKN.Nodes) if(subSubSkoroszytKN.TypWezla == TypWezlaKonfiguracji.ListaZrodel) ((TreeNodeAdv)subSubSkoroszytKN.AdvNode).IsExpanded = true;
						// Expansion has replaced the children being enumerated, so the loop must
						// stop here rather than continue over the changed collection.
						break;
					}
					else if (subSkoroszytKN.TypWezla == TypWezlaKonfiguracji.ListaZrodel)
					{
						// The workbook was already loaded, so the new source node is added
						// directly to the existing list.
						DodajZrodloDoDrzewa(subSkoroszytKN, z);
						((TreeNodeAdv)subSkoroszytKN.AdvNode).IsExpanded = true;
						break;
					}
				}
			}
		}
		#endregion

		#region Reakcje na zdarzenia: Usuń Menadżer Konfiguracji, Reakcje na zmianę zaznaczonego obiektu w konfiguracji
		/// <summary>
		/// Removes the selected mapped model from its workbook after confirmation. The selected
		/// node sits under ListaModeli, so its grandparent is the workbook root.
		/// </summary>
		private void bKonfiguracja_Skoroszyt_ZmapowanyMireMex_Usun_Click(object sender, EventArgs e)
		{
			if (Komunikaty.ShowQuestionYesNo(MenadzerJezykow.Instance.GetMsg(this, "CzyUsunacMapowanie")) == DialogResult.Yes)
			{
				Object skoroszyt = ((KonfiguracjaNode)tvKonfiguracja.CurrentNode.Parent.Parent.Tag).Obj;
				ZmapowanyMireMex zestaw = (ZmapowanyMireMex)(((KonfiguracjaNode)tvKonfiguracja.CurrentNode.Tag).Obj);
				DaneSkoroszytu dane = Managers.MenadzerDanychSkoroszytu.Instance.Odczytaj(skoroszyt);

				String klucz = null;
				ZmapowanyMireMex val;
				// Looks for the key whose mapping has the same variable-world name and a matching
				// data server; if several match, the last one found wins.
				foreach (string k in dane.ListaMapowanKeys)
				{
					val = dane.PobierzZmapowanyMireMex(k);
					if (zestaw.NazwaSwiataZmiennych == val.NazwaSwiataZmiennych && val.SerwerDanych.Porownaj(zestaw.SerwerDanych))
						klucz = k;
				}

				if (klucz != null)
				{
					dane.UsunZmapowanyMireMex(klucz);

					// Marks the workbook data as changed so that it is saved later.
					dane.DokonanoZmian = true;

					KonfiguracjaNode n = (KonfiguracjaNode)tvKonfiguracja.CurrentNode.Tag;
					n.Parent.Nodes.Remove(n);
				}
			}
		}

		/// <summary>
		/// Runs on every selection change: sets button states, raises ZmienionoAktywnyWezel, and
		/// for mapping nodes activates and highlights the related cells.
		/// </summary>
		private void tvKonfiguracja_SelectionChanged(object sender, EventArgs e)
		{
			KonfiguracjaNode currentNode = tvKonfiguracja.CurrentNode != null ? (KonfiguracjaNode)tvKonfiguracja.CurrentNode.Tag : null;
			if (currentNode == null) return;

			KonfiguracjaNode parentNode = currentNode.Parent is KonfiguracjaNode ? (KonfiguracjaNode)currentNode.Parent : null;

			#region Pokaż przycisk "Usuń", "Domyślne" jeśli dotyczą
			// Every node built here descends from a Skoroszyt root, which the loop below reaches
			// by following Parent.
			KonfiguracjaNode skoroszytKN = currentNode;
			while (skoroszytKN.TypWezla != TypWezlaKonfiguracji.Skoroszyt) skoroszytKN = (KonfiguracjaNode)skoroszytKN.Parent;

			// Remove is enabled for mapped models and for every node of a source kind, without
			// checking the parent.
			bUsun.Enabled =
				currentNode.TypWezla == TypWezlaKonfiguracji.Skoroszyt_MireMex ||
				currentNode.TypWezla == TypWezlaKonfiguracji.Zrodlo_Access ||
				currentNode.TypWezla == TypWezlaKonfiguracji.Zrodlo_Model ||
				currentNode.TypWezla == TypWezlaKonfiguracji.Zrodlo_MsSQL ||
				currentNode.TypWezla == TypWezlaKonfiguracji.Zrodlo_OLAP_AS ||
				currentNode.TypWezla == TypWezlaKonfiguracji.Zrodlo_OLAP_Local;

			// Default, Preview and Test require the parent to be ListaZrodel, so cube-server nodes
			// under a mapped model stay hidden even though they share the Zrodlo_OLAP kinds. Test
			// and Preview also leave out Zrodlo_Model.
			bDomyślne.Visible =
				parentNode != null &&
				parentNode.TypWezla == TypWezlaKonfiguracji.ListaZrodel &&
				(currentNode.TypWezla == TypWezlaKonfiguracji.Zrodlo_Access ||
				currentNode.TypWezla == TypWezlaKonfiguracji.Zrodlo_Model ||
				currentNode.TypWezla == TypWezlaKonfiguracji.Zrodlo_MsSQL ||
				currentNode.TypWezla == TypWezlaKonfiguracji.Zrodlo_OLAP_AS ||
				currentNode.TypWezla == TypWezlaKonfiguracji.Zrodlo_OLAP_Local);

			bTestuj.Visible =
				parentNode != null &&
				parentNode.TypWezla == TypWezlaKonfiguracji.ListaZrodel &&
				(currentNode.TypWezla == TypWezlaKonfiguracji.Zrodlo_Access ||
				currentNode.TypWezla == TypWezlaKonfiguracji.Zrodlo_MsSQL ||
				currentNode.TypWezla == TypWezlaKonfiguracji.Zrodlo_OLAP_AS ||
				currentNode.TypWezla == TypWezlaKonfiguracji.Zrodlo_OLAP_Local);

			bPodglad.Visible =
				parentNode != null &&
				parentNode.TypWezla == TypWezlaKonfiguracji.ListaZrodel &&
				(currentNode.TypWezla == TypWezlaKonfiguracji.Zrodlo_Access ||
				currentNode.TypWezla == TypWezlaKonfiguracji.Zrodlo_MsSQL ||
				currentNode.TypWezla == TypWezlaKonfiguracji.Zrodlo_OLAP_AS ||
				currentNode.TypWezla == TypWezlaKonfiguracji.Zrodlo_OLAP_Local);

			// The up and down buttons apply only to a sheet entry in the recalculation order.
			bKolejnoscPrzeliczaniaArkuszy_WGore.Visible = currentNode.TypWezla == TypWezlaKonfiguracji.KolejnoscPrzeliczaniaArkuszy_Arkusz;
			bKolejnoscPrzeliczaniaArkuszy_WDol.Visible = currentNode.TypWezla == TypWezlaKonfiguracji.KolejnoscPrzeliczaniaArkuszy_Arkusz;
			#endregion
			#region Wywołanie eventu zaznaczenia węzła
			// Raised after the buttons are updated, so listeners see the final button state.
			if (ZmienionoAktywnyWezel != null) ZmienionoAktywnyWezel(currentNode);
			#endregion

			#region Ustaw zakres komórek na zaznaczonym obiekcie
			ExcelAddress adres;
			// Address nodes and single-cell nodes navigate to one cell; each case below takes the
			// address either straight from Obj or from the mapping's AdresKomorki.
			if (currentNode.TypWezla == TypWezlaKonfiguracji.Mapowanie_Miary_Miara_Adres || currentNode.TypWezla == TypWezlaKonfiguracji.Mapowanie_Wymiary_Wymiar_Adres || currentNode.TypWezla == TypWezlaKonfiguracji.Mapowanie_Miary_Miara || currentNode.TypWezla == TypWezlaKonfiguracji.Mapowanie_Wymiary_Wymiar)
			{
				adres = null;
				switch (currentNode.TypWezla)
				{
					case TypWezlaKonfiguracji.Mapowanie_Miary_Miara_Adres: adres = (ExcelAddress)currentNode.Obj; break;
					case TypWezlaKonfiguracji.Mapowanie_Wymiary_Wymiar_Adres: adres = (ExcelAddress)currentNode.Obj; break;
					case TypWezlaKonfiguracji.Mapowanie_Miary_Miara: adres = ((ZmapowanaKomorka)currentNode.Obj).AdresKomorki; break;
					case TypWezlaKonfiguracji.Mapowanie_Wymiary_Wymiar: adres = ((ZmapowanyAtrybutWymiaru)currentNode.Obj).AdresKomorki; break;
				}

				// Old highlights are restored before the workbook and sheet are switched, so each
				// change leaves at most one set of coloured cells.
				ZresetujKolory();

				ModulStartowy.Connector.SetActiveWorkBook(skoroszytKN.Obj);
				ModulStartowy.Connector.SetActiveWorkSheet(skoroszytKN.Obj, adres.Worksheet);
				ModulStartowy.Connector.Activate(skoroszytKN.Obj, adres);

				// Only cell and attribute nodes are coloured; address nodes just move the active
				// cell.
				switch (currentNode.TypWezla)
				{
					case TypWezlaKonfiguracji.Mapowanie_Miary_Miara: NadajKolory((ZmapowanaKomorka)currentNode.Obj); break;
					case TypWezlaKonfiguracji.Mapowanie_Wymiary_Wymiar: NadajKolory((ZmapowanyAtrybutWymiaru)currentNode.Obj); break;
				}
			}
			
			if (currentNode.TypWezla == TypWezlaKonfiguracji.Mapowanie_Miary)
			{
				ZresetujKolory();

				ModulStartowy.Connector.SetActiveWorkBook(skoroszytKN.Obj);

				Dictionary<string, ZmapowanaKomorka> l = ((Dictionary<string, ZmapowanaKomorka>)currentNode.Obj);
				// Highlighting stops at 1000 cells: with 1500 mapped measure cells the workbook is
				// activated but no cell is coloured, which keeps large mappings from slowing the
				// click.
				if(l.Count <= 1000)
					foreach(ZmapowanaKomorka zk in l.Values) NadajKolory(zk);
			}

			// Dimension attribute cells are all coloured, with no count limit.
			if (currentNode.TypWezla == TypWezlaKonfiguracji.Mapowanie_Wymiary)
			{
				ZresetujKolory();

				ModulStartowy.Connector.SetActiveWorkBook(skoroszytKN.Obj);
				
				Dictionary<string, ZmapowanyAtrybutWymiaru> l = ((Dictionary<string, ZmapowanyAtrybutWymiaru>)currentNode.Obj);
				foreach (ZmapowanyAtrybutWymiaru zaw in l.Values) NadajKolory(zaw);
			}

			if (currentNode.TypWezla == TypWezlaKonfiguracji.Mapowanie)
			{
				ZresetujKolory();

				ModulStartowy.Connector.SetActiveWorkBook(skoroszytKN.Obj);
				// Colours dimension cells and, if there are at most 1000, measure cells of the
				// whole model.
				NadajKolory((ZmapowanyMireMex)currentNode.Obj);
			}
			#endregion
		}

		/// <summary>
		/// Hidden editing, reached only by clicking with Ctrl, Shift and Alt held together; other
		/// clicks do nothing here.
		/// </summary>
		private void tvKonfiguracja_NodeMouseClick(object sender, TreeNodeAdvMouseEventArgs e)
		{
			KonfiguracjaNode currentNode = tvKonfiguracja.CurrentNode != null ? (KonfiguracjaNode)tvKonfiguracja.CurrentNode.Tag : null;
			if (currentNode == null) return;

			if ((e.ModifierKeys & Keys.Shift) == Keys.Shift && (e.ModifierKeys & Keys.Alt) == Keys.Alt && (e.ModifierKeys & Keys.Control) == Keys.Control)
			{
				switch (currentNode.TypWezla)
				{
					#region Serwer Kostek
					case TypWezlaKonfiguracji.Zrodlo_OLAP_AS:
					case TypWezlaKonfiguracji.Zrodlo_OLAP_Local:
						{
							// A source node under ListaZrodel has the same kind, so only cube
							// servers whose parent is a mapped model are edited; others leave the
							// switch.
							if (((KonfiguracjaNode)currentNode.Parent).TypWezla != TypWezlaKonfiguracji.Skoroszyt_MireMex) break;
							// Path: cube server, mapped model, ListaModeli, workbook root.
							KonfiguracjaNode skoroszytKN = (KonfiguracjaNode)currentNode.Parent.Parent.Parent;
							DaneSkoroszytu dane = Managers.MenadzerDanychSkoroszytu.Instance.Odczytaj(skoroszytKN.Obj);

							ZmapowanyMireMex zsz = (ZmapowanyMireMex)((KonfiguracjaNode)currentNode.Parent).Obj;
							ISerwerKostek serw = (ISerwerKostek)currentNode.Obj;
							// The dialog gets the variable-world name converted by
							// Model.KonwertujNaNazweSQL, together with the current server.
							DodajEdytujSerwerKostek f = new DodajEdytujSerwerKostek(Model.Model.KonwertujNaNazweSQL(zsz.NazwaSwiataZmiennych), serw);
							if (f.ShowDialog() == DialogResult.OK)
							{
								// Replaces the cube server in the mapping and in the node, and
								// updates the label, so the tree and data stay consistent.
								zsz.KostkaOLAP.SerwerKostek = f.SerwerKostek;

								currentNode.Obj = f.SerwerKostek; 
								currentNode.Text = f.SerwerKostek.NazwaSerwera;

								dane.DokonanoZmian = true;
							}
						}
						break;
					#endregion
					#region Serwer Data
					case TypWezlaKonfiguracji.Serwer_MsSQL:
					case TypWezlaKonfiguracji.Serwer_Access:
						{
							// A data-server node also sits three levels under the workbook root.
							KonfiguracjaNode skoroszytKN = (KonfiguracjaNode)currentNode.Parent.Parent.Parent;
							DaneSkoroszytu dane = Managers.MenadzerDanychSkoroszytu.Instance.Odczytaj(skoroszytKN.Obj);

							ZmapowanyMireMex zsz = (ZmapowanyMireMex)((KonfiguracjaNode)currentNode.Parent).Obj;
							ISerwerDanych serw = (ISerwerDanych)currentNode.Obj;
							DodajEdytujSerwerDanych f = new DodajEdytujSerwerDanych(serw);
							// Allows saving a server entry even if the server cannot be confirmed
							// to exist.
							f.SerwerMusiIstniec = false;
							if (f.ShowDialog() == DialogResult.OK)
							{
								zsz.SerwerDanych = f.SerwerDanych;

								currentNode.Obj = f.SerwerDanych;
								currentNode.Text = f.SerwerDanych.NazwaSerwera;

								dane.DokonanoZmian = true;
							}
						}
						break;
					#endregion
					#region MireMex
					case TypWezlaKonfiguracji.Skoroszyt_MireMex:
						{
							// A mapped-model node sits two levels under the workbook root.
							KonfiguracjaNode skoroszytKN = (KonfiguracjaNode)currentNode.Parent.Parent;
							DaneSkoroszytu dane = Managers.MenadzerDanychSkoroszytu.Instance.Odczytaj(skoroszytKN.Obj);

							ZmapowanyMireMex zsz = (ZmapowanyMireMex)currentNode.Obj;
							InputForm f = new InputForm(zsz.IdentyfikatorSwiataZmiennych.ToString());
							int val;
							if (f.ShowDialog() == DialogResult.OK)
							{
								// A result of int.MinValue is treated as no valid number, so input
								// such as "abc" leaves the identifier unchanged, and int.MinValue
								// itself can never be stored.
								val = Conv.ToInt32(f.Value, false, int.MinValue);
								if (val != int.MinValue)
								{
									zsz.IdentyfikatorSwiataZmiennych = val;
									dane.DokonanoZmian = true;
								}
							}
						}
						break;
					#endregion
				}
			}
		}

		/// <summary>
		/// Builds children on demand. Each stage is chosen by a node whose only child is a
		/// placeholder of a given kind, and each stage leaves children of other kinds, so a node
		/// loaded by one stage does not match the next check.
		/// </summary>
		private void tvKonfiguracja_Expanding(object sender, TreeViewAdvEventArgs e)
		{
			KonfiguracjaNode n = (KonfiguracjaNode)e.Node.Tag;
			if (n != null && n.Nodes.Count == 1 && ((KonfiguracjaNode)n.Nodes[0]).TypWezla == TypWezlaKonfiguracji.Skoroszyt_Fake)
			{
				Cursor.Current = Cursors.WaitCursor;

				// The placeholder is removed before the real children are added, so it never
				// remains next to them.
				n.Nodes.Clear();

				DaneSkoroszytu dane = MenadzerDanychSkoroszytu.Instance.Odczytaj(n.Obj, true);
				dane.PoprawKolejnoscPrzeliczaniaArkuszy(n.Obj);
				// Cell addresses are refreshed from the workbook's names list only when mappings
				// exist, before nodes read AdresKomorki.Correct below.
				if (dane.ListaMapowan.Count > 0) dane.AktualizujAdresyKomorek(ModulStartowy.Connector.Names_GetList(n.Obj));
				Dictionary<string, Object> arkusze = new Dictionary<string, object>();
				List<Object> arkuszeSkoroszytu = ModulStartowy.Connector.GetWorksheets(n.Obj);
				foreach (Object ark in arkuszeSkoroszytu) arkusze.Add(ModulStartowy.Connector.GetWorkSheetName(ark), ark);

				KonfiguracjaNode subSubSubSubnode;

				KonfiguracjaNode subSubSubnodeSkoroszytMireMex;
				KonfiguracjaNode subSubSubnodeMapowanie;

				// Layout built per workbook: a model list with one node per mapped model, then a
				// source list.
				subSubSubnodeMapowanie = new KonfiguracjaNode(TypWezlaKonfiguracji.ListaModeli, MenadzerJezykow.Instance.GetMsg(this, "ZmapowaneModele"), Properties.Resources.model_lista, null);
				foreach (ZmapowanyMireMex zestaw in dane.ListaMapowan)
				{
					// Under each model: its data-server node, an optional cube-server node, then
					// the Mapowanie node.
					subSubSubnodeSkoroszytMireMex = new KonfiguracjaNode(TypWezlaKonfiguracji.Skoroszyt_MireMex, zestaw.NazwaSwiataZmiennych, Properties.Resources.model, zestaw); 

					if (zestaw.SerwerDanych is SerwerDanychMsSQL) subSubSubnodeSkoroszytMireMex.Nodes.Add(new KonfiguracjaNode(TypWezlaKonfiguracji.Serwer_MsSQL, zestaw.SerwerDanych.NazwaSerwera, Properties.Resources.serwer_mssql, zestaw.SerwerDanych));
					if (zestaw.SerwerDanych is SerwerDanychMsAccess) subSubSubnodeSkoroszytMireMex.Nodes.Add(new KonfiguracjaNode(TypWezlaKonfiguracji.Serwer_Access, zestaw.SerwerDanych.NazwaSerwera, Properties.Resources.serwer_access, zestaw.SerwerDanych));
					if (zestaw.KostkaOLAP != null)
					{
						if (zestaw.KostkaOLAP.SerwerKostek is SerwerKostekAnalysisServices) subSubSubnodeSkoroszytMireMex.Nodes.Add(new KonfiguracjaNode(TypWezlaKonfiguracji.Zrodlo_OLAP_AS, zestaw.KostkaOLAP.SerwerKostek.NazwaSerwera, Properties.Resources.serwer_kostek_as, zestaw.KostkaOLAP.SerwerKostek));
						if (zestaw.KostkaOLAP.SerwerKostek is SerwerKostekLocalCube) subSubSubnodeSkoroszytMireMex.Nodes.Add(new KonfiguracjaNode(TypWezlaKonfiguracji.Zrodlo_OLAP_Local, zestaw.KostkaOLAP.SerwerKostek.NazwaSerwera, Properties.Resources.serwer_kostek_lokalny, zestaw.KostkaOLAP.SerwerKostek));
					}

					KonfiguracjaNode subSubSubSubnodeMapowanie = new KonfiguracjaNode(TypWezlaKonfiguracji.Mapowanie, MenadzerJezykow.Instance.GetMsg(this, "Mapowania"), Properties.Resources.wlasciwosc, zestaw);

					// The label combines a formatted count with a suffix that Conv.FormatSuffix
					// picks from three word forms for that count.
					subSubSubSubnode = new KonfiguracjaNode(TypWezlaKonfiguracji.Mapowanie_Wymiary, String.Format(MenadzerJezykow.Instance.GetMsg(this, "WymiaryDlaWszystkichMiar"), zestaw.ListaAtrybutowWymiarow.Count.ToString()) + " " + Conv.FormatSuffix(MenadzerJezykow.Instance.GetMsg(this, "Komorka"), MenadzerJezykow.Instance.GetMsg(this, "Komorki"), MenadzerJezykow.Instance.GetMsg(this, "Komorek"), zestaw.ListaAtrybutowWymiarow.Count), Properties.Resources.wlasciwosc, zestaw.ListaAtrybutowWymiarow);
					foreach (ZmapowanyAtrybutWymiaru zaw in zestaw.ListaAtrybutowWymiarow.Values)
					{
						// A cell whose address is no longer correct is still listed, marked with
						// the "Usunieta" text, and gets no address child.
						KonfiguracjaNode subSubSubSubSubnode = new KonfiguracjaNode(TypWezlaKonfiguracji.Mapowanie_Wymiary_Wymiar, zaw.HashKomorki + (zaw.AdresKomorki.Correct ? "" : " " + MenadzerJezykow.Instance.GetMsg(this, "Usunieta")), Properties.Resources.tag, zaw);

						if (zaw.AdresKomorki.Correct) subSubSubSubSubnode.Nodes.Add(new KonfiguracjaNode(TypWezlaKonfiguracji.Mapowanie_Wymiary_Wymiar_Adres, zaw.AdresKomorki.AsCanonicalAddress, Properties.Resources.link, zaw.AdresKomorki));
						subSubSubSubSubnode.Nodes.Add(new KonfiguracjaNode(TypWezlaKonfiguracji.Mapowanie_Wymiary_Wymiar_Szczegol, zaw.NazwaSQLAtrybutuWymiaru, Properties.Resources.wymiar, null));

						subSubSubSubnode.Nodes.Add(subSubSubSubSubnode);
					}
					subSubSubSubnodeMapowanie.Nodes.Add(subSubSubSubnode);

					KonfiguracjaNode subSubSubnodeMapowanieMiary = new KonfiguracjaNode(TypWezlaKonfiguracji.Mapowanie_Miary, String.Format(MenadzerJezykow.Instance.GetMsg(this, "Miary"), zestaw.ListaKomorek.Count.ToString()) + " " + Conv.FormatSuffix(MenadzerJezykow.Instance.GetMsg(this, "Komorka"), MenadzerJezykow.Instance.GetMsg(this, "Komorki"), MenadzerJezykow.Instance.GetMsg(this, "Komorek"), zestaw.ListaKomorek.Count), Properties.Resources.wlasciwosc, zestaw.ListaKomorek);
					// Measure cells are not listed yet; this placeholder, labelled like its
					// parent, defers building them until the measures node is expanded.
					KonfiguracjaNode subSubSubSubnodeMiary = new KonfiguracjaNode(TypWezlaKonfiguracji.Mapowanie_Miary_Fake, String.Format(MenadzerJezykow.Instance.GetMsg(this, "Miary"), zestaw.ListaKomorek.Count.ToString()) + " " + Conv.FormatSuffix(MenadzerJezykow.Instance.GetMsg(this, "Komorka"), MenadzerJezykow.Instance.GetMsg(this, "Komorki"), MenadzerJezykow.Instance.GetMsg(this, "Komorek"), zestaw.ListaKomorek.Count), Properties.Resources.wlasciwosc, null);
					subSubSubnodeMapowanieMiary.Nodes.Add(subSubSubSubnodeMiary);
					subSubSubSubnodeMapowanie.Nodes.Add(subSubSubnodeMapowanieMiary);

					subSubSubnodeSkoroszytMireMex.Nodes.Add(subSubSubSubnodeMapowanie);

					// The model node is attached after its children are complete.
					subSubSubnodeMapowanie.Nodes.Add(subSubSubnodeSkoroszytMireMex);
				}
				n.Nodes.Add(subSubSubnodeMapowanie);

				KonfiguracjaNode subSubSubnodeZrodla = new KonfiguracjaNode(TypWezlaKonfiguracji.ListaZrodel, MenadzerJezykow.Instance.GetMsg(this, "Zrodla"), Properties.Resources.zrodla_lista, null);
				foreach (IZrodlo z in dane.ListaZrodel.Values)
					DodajZrodloDoDrzewa(subSubSubnodeZrodla, z);

				n.Nodes.Add(subSubSubnodeZrodla);

				Cursor.Current = Cursors.Default;
			}

			// Second stage: lists the measure cells of one mapping. n.Obj is that mapping's
			// ListaKomorek dictionary.
			if (n != null && n.Nodes.Count == 1 && ((KonfiguracjaNode)n.Nodes[0]).TypWezla == TypWezlaKonfiguracji.Mapowanie_Miary_Fake)
			{
				Dictionary<string, ZmapowanaKomorka> l = ((Dictionary<string, ZmapowanaKomorka>)n.Obj);
				// Declining returns with the placeholder still in place; tvKonfiguracja_Expanded
				// then collapses the node again, so the question repeats on the next attempt.
				if (l.Count > 1000) if (Komunikaty.ShowQuestionYesNo("Mapowanie zawiera ponad 1000 komórek - rozwinięcie węzła może być czasochłonne. Czy na pewno chcesz rozwinąć ten węzeł?") == DialogResult.No) return;

				Cursor.Current = Cursors.WaitCursor;
				n.Nodes.Clear();

				// Progress window for long lists, shown while nodes are created.
				PostepOperacji po = new PostepOperacji(false);
				po.Opis = "Generowanie listy zmapowanych komórek (0 z " + l.Count + ")";
				po.Minimum = 0;
				po.Maximum = l.Count;
				po.Value = 0;
				po.Show();
				foreach (ZmapowanaKomorka zk in l.Values)
				{
					KonfiguracjaNode subSubSubSubnodeMiara = new KonfiguracjaNode(TypWezlaKonfiguracji.Mapowanie_Miary_Miara, zk.HashKomorki + (zk.AdresKomorki.Correct ? "" : " " + MenadzerJezykow.Instance.GetMsg(this, "Usunieta")), Properties.Resources.tag, zk);
					KonfiguracjaNode dummy = new KonfiguracjaNode(TypWezlaKonfiguracji.Mapowanie_Miary_Miara_Fake, "", Properties.Resources.wlasciwosc, null);
					// Each cell gets its own placeholder so its details are built only when that
					// cell is expanded.
					subSubSubSubnodeMiara.Nodes.Add(dummy);
					n.Nodes.Add(subSubSubSubnodeMiara);

					po.Value++;
					// Every 100 cells the text is updated and Application.DoEvents lets the window
					// repaint; with 250 cells it updates at 100 and 200.
					if (po.Value % 100 == 0) { po.Opis = "Generowanie listy zmapowanych komórek (" + po.Value + " z " + po.Maximum + ")"; Application.DoEvents(); }
				}
				po.Close();
				po.Dispose();
				Cursor.Current = Cursors.Default;
			}

			// Third stage: details of one measure cell, with n.Obj holding the ZmapowanaKomorka.
			if (n != null && n.Nodes.Count == 1 && ((KonfiguracjaNode)n.Nodes[0]).TypWezla == TypWezlaKonfiguracji.Mapowanie_Miary_Miara_Fake)
			{
				Cursor.Current = Cursors.WaitCursor;
				ZmapowanaKomorka zk = (ZmapowanaKomorka)n.Obj;
				n.Nodes.Clear();

				if (zk.AdresKomorki.Correct) n.Nodes.Add(new KonfiguracjaNode(TypWezlaKonfiguracji.Mapowanie_Miary_Miara_Adres, zk.AdresKomorki.AsCanonicalAddress, Properties.Resources.link, zk.AdresKomorki));

				// Label per detail kind: measure shows its SQL name, business model shows its
				// value, and dimension shows "name = value". Any other kind adds no node.
				foreach (ZmapowanaKomorkaSzczegol zks in zk.SzczegolyMapowania)
					switch (zks.TypSzczegolu)
					{
						case TypSzczegoluMapowaniaKomorki.Miara: n.Nodes.Add(new KonfiguracjaNode(TypWezlaKonfiguracji.Mapowanie_Miary_Miara_Szczegol, zks.NazwaSQL, Properties.Resources.miara, zks)); break;
						case TypSzczegoluMapowaniaKomorki.ModelBiznesowy: n.Nodes.Add(new KonfiguracjaNode(TypWezlaKonfiguracji.Mapowanie_Miary_Miara_Szczegol, zks.Wartosc, Properties.Resources.model_biznesowy, zks)); break;
						case TypSzczegoluMapowaniaKomorki.Wymiar: n.Nodes.Add(new KonfiguracjaNode(TypWezlaKonfiguracji.Mapowanie_Miary_Miara_Szczegol, zks.NazwaSQL + " = " + zks.Wartosc, Properties.Resources.wymiar, zks)); break;
					}
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// If the user declined the large-list question, the placeholder is still the only child,
		/// and the node is folded back.
		/// </summary>
		private void tvKonfiguracja_Expanded(object sender, TreeViewAdvEventArgs e)
		{
			KonfiguracjaNode n = (KonfiguracjaNode)e.Node.Tag;
			if (n != null && n.Nodes.Count == 1 && ((KonfiguracjaNode)n.Nodes[0]).TypWezla == TypWezlaKonfiguracji.Mapowanie_Miary_Fake)
			{
				e.Node.IsExpanded = false;
			}
		}
		#endregion

		#region Reakcje na zdarzenia "W górę", "W dół", "Usuń", "Domyślne", "Podgląd"
		/// <summary>
		/// Moves a sheet one step earlier in the recalculation order, in the data and in the tree.
		/// The tree position reuses the list index, so the children must be in the same order as
		/// the list.
		/// </summary>
		private void bKolejnoscPrzeliczaniaArkuszy_WGore_Click(object sender, EventArgs e)
		{
			KonfiguracjaNode currentNode = tvKonfiguracja.CurrentNode != null ? (KonfiguracjaNode)tvKonfiguracja.CurrentNode.Tag : null;
			if (currentNode == null) return;

			// The selected sheet node's grandparent is taken as the workbook root.
			KonfiguracjaNode skoroszytKN = (KonfiguracjaNode)currentNode.Parent.Parent;
			DaneSkoroszytu dane = Managers.MenadzerDanychSkoroszytu.Instance.Odczytaj(skoroszytKN.Obj);
			if (dane.KolejnoscPrzeliczaniaArkuszy.Contains(currentNode.Text))
			{
				int index = dane.KolejnoscPrzeliczaniaArkuszy.IndexOf(currentNode.Text);
				// The first sheet cannot move up. Example: for [A, B, C] with C at index 2, the
				// swap gives [A, C, B] and the node is reinserted at position 1.
				if (index == 0) return;

				String t = dane.KolejnoscPrzeliczaniaArkuszy[index - 1];
				dane.KolejnoscPrzeliczaniaArkuszy[index - 1] = dane.KolejnoscPrzeliczaniaArkuszy[index];
				dane.KolejnoscPrzeliczaniaArkuszy[index] = t;

				KonfiguracjaNode parentNode = (KonfiguracjaNode)currentNode.Parent;
				parentNode.Nodes.Remove(currentNode);
				parentNode.Nodes.Insert(index - 1, currentNode);

				// Reselecting the moved node keeps the buttons shown after the remove and insert.
				currentNode.AdvNode.IsSelected = true;
			}
		}

		private void bKolejnoscPrzeliczaniaArkuszy_WDol_Click(object sender, EventArgs e)
		{
			KonfiguracjaNode currentNode = tvKonfiguracja.CurrentNode != null ? (KonfiguracjaNode)tvKonfiguracja.CurrentNode.Tag : null;
			if (currentNode == null) return;

			KonfiguracjaNode skoroszytKN = (KonfiguracjaNode)currentNode.Parent.Parent;
			DaneSkoroszytu dane = Managers.MenadzerDanychSkoroszytu.Instance.Odczytaj(skoroszytKN.Obj);
			if (dane.KolejnoscPrzeliczaniaArkuszy.Contains(currentNode.Text))
			{
				int index = dane.KolejnoscPrzeliczaniaArkuszy.IndexOf(currentNode.Text);
				// The last sheet cannot move down; otherwise it swaps with index + 1, as in the up
				// handler.
				if (index == dane.KolejnoscPrzeliczaniaArkuszy.Count - 1) return;

				String t = dane.KolejnoscPrzeliczaniaArkuszy[index + 1];
				dane.KolejnoscPrzeliczaniaArkuszy[index + 1] = dane.KolejnoscPrzeliczaniaArkuszy[index];
				dane.KolejnoscPrzeliczaniaArkuszy[index] = t;

				KonfiguracjaNode parentNode = (KonfiguracjaNode)currentNode.Parent;
				parentNode.Nodes.Remove(currentNode);
				parentNode.Nodes.Insert(index + 1, currentNode);

				currentNode.AdvNode.IsSelected = true;
			}
		}

		/// <summary>
		/// Removes either a mapped model or a source from the workbook that owns the selected node.
		/// </summary>
		private void bUsun_Click(object sender, EventArgs e)
		{
			KonfiguracjaNode currentNode = tvKonfiguracja.CurrentNode != null ? (KonfiguracjaNode)tvKonfiguracja.CurrentNode.Tag : null;
			if (currentNode == null) return;

			// Walks up to the workbook root and stops if there is none.
			KonfiguracjaNode skoroszytKN = (KonfiguracjaNode)currentNode.Parent;
			while (skoroszytKN != null && skoroszytKN.TypWezla != TypWezlaKonfiguracji.Skoroszyt) skoroszytKN = (KonfiguracjaNode)skoroszytKN.Parent;
			if (skoroszytKN == null) return;

			if (currentNode.TypWezla == TypWezlaKonfiguracji.Skoroszyt_MireMex)
			{
				DaneSkoroszytu dane = Managers.MenadzerDanychSkoroszytu.Instance.Odczytaj(skoroszytKN.Obj);

				ZmapowanyMireMex zestaw = (ZmapowanyMireMex)currentNode.Obj;

				List<String> nazwyKomorek = new List<string>();
				// Collects the hashes of the model's measure and dimension cells so that the
				// matching names are deleted from the workbook before the mapping is dropped.
				foreach (ZmapowanaKomorka zk in zestaw.ListaKomorek.Values) nazwyKomorek.Add(zk.HashKomorki);
				foreach (ZmapowanyAtrybutWymiaru zaw in zestaw.ListaAtrybutowWymiarow.Values) nazwyKomorek.Add(zaw.HashKomorki);
				ModulStartowy.Connector.Names_Delete(skoroszytKN.Obj, nazwyKomorek);

				// The mapping is removed by its variable-world hash.
				dane.UsunZmapowanyMireMex(zestaw.HashSwiataZmiennych);
				
				// The parent is made current before the node is removed, so the selection moves to
				// a node that stays in the tree.
				currentNode.Parent.AdvNode.IsSelected = true;
				tvKonfiguracja.CurrentNode = currentNode.Parent.AdvNode;
				currentNode.Parent.Nodes.Remove(currentNode);
			}
			else
			{
				DaneSkoroszytu dane = Managers.MenadzerDanychSkoroszytu.Instance.Odczytaj(skoroszytKN.Obj);
				// The entry is found only if the lowercased node text equals the key under which
				// the source was stored. The cached source is dropped as well.
				if (dane.ListaZrodel.ContainsKey(currentNode.Text.ToLower()))
				{
					dane.ListaZrodel.Remove(currentNode.Text.ToLower());
					dane.DokonanoZmian = true;
					Managers.MenadzerKonfiguracji.Instance.UsunZrodloSkoroszytuZCache(skoroszytKN.Obj, currentNode.Text.ToLower()); 
				}
				currentNode.Parent.AdvNode.IsSelected = true;
				tvKonfiguracja.CurrentNode = currentNode.Parent.AdvNode;
				currentNode.Parent.Nodes.Remove(currentNode);
			}
		}

		/// <summary>
		/// Toggles the selected source as the workbook's default: choosing the current default
		/// clears it, and any other source replaces it.
		/// </summary>
		private void bDomyślne_Click(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			KonfiguracjaNode currentNode = tvKonfiguracja.CurrentNode != null ? (KonfiguracjaNode)tvKonfiguracja.CurrentNode.Tag : null;
			if (currentNode == null) return;

			KonfiguracjaNode skoroszytKN = (KonfiguracjaNode)currentNode.Parent.Parent;
			DaneSkoroszytu dane = Managers.MenadzerDanychSkoroszytu.Instance.Odczytaj(skoroszytKN.Obj);

			IZrodlo z = (IZrodlo)currentNode.Obj;
			// Example: with default "a", clicking source "a" sets null and clicking "b" sets "b".
			if (dane.DomyslneZrodlo == z.NazwaUniq) dane.DomyslneZrodlo = null;
			else dane.DomyslneZrodlo = z.NazwaUniq;
			// The change is saved to the workbook at once, and the refresh redraws the Domyslne
			// icons, which read the new default.
			dane.Zapisz(skoroszytKN.Obj);
			tvKonfiguracja.Refresh();

			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Opens the edit dialog for cube and data sources and applies the result in place through
		/// Aktualizuj; model sources cannot be edited and show an error.
		/// </summary>
		private void bPodglad_Click(object sender, EventArgs e)
		{
			KonfiguracjaNode currentNode = tvKonfiguracja.CurrentNode != null ? (KonfiguracjaNode)tvKonfiguracja.CurrentNode.Tag : null;
			if (currentNode == null) return;

			IZrodlo z = (IZrodlo)currentNode.Obj;
			if (z is ZrodloKostek)
			{
				ZrodloKostek zk = (ZrodloKostek)z;
				DodajEdytujZrodloKostek f = new MireMex.Model.Zrodla.DodajEdytujZrodloKostek(zk, true);
				if (f.ShowDialog() == DialogResult.OK) zk.Aktualizuj(f.ZrodloKostek);
			}

			if (z is ZrodloDanych)
			{
				ZrodloDanych zk = (ZrodloDanych)z;
				DodajEdytujZrodloDanych f = new MireMex.Model.Zrodla.DodajEdytujZrodloDanych(zk, true);
				if (f.ShowDialog() == DialogResult.OK) zk.Aktualizuj(f.ZrodloDanych);
			}

			if (z is ZrodloModel)
			{
				Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "NiemozliwaEdycjaParametrow"));
			}
		}

		/// <summary>
		/// Tests the connection through the server of the selected source and reports success or
		/// failure.
		/// </summary>
		private void bTestuj_Click(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			KonfiguracjaNode currentNode = tvKonfiguracja.CurrentNode != null ? (KonfiguracjaNode)tvKonfiguracja.CurrentNode.Tag : null;
			if (currentNode != null)
			{
				IZrodlo z = (IZrodlo)currentNode.Obj;
				bool tmp = false;
				if (z is ZrodloModel) tmp = ((ZrodloModel)z).SerwerKostek.TestujPolaczenie();
				if (z is ZrodloKostek) tmp = ((ZrodloKostek)z).SerwerKostek.TestujPolaczenie();
				// Data sources pass their catalogue to the test, while cube and model sources test
				// only the cube server.
				if (z is ZrodloDanych) tmp = ((ZrodloDanych)z).SerwerDanych.TestujPolaczenie(((ZrodloDanych)z).Katalog);
				if (tmp) Komunikaty.ShowInfo(MenadzerJezykow.Instance.GetMsg(this, "PolaczenieNawiazane"));
				else Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "PolaczenieNieNawiazane"));
			}
			Cursor.Current = Cursors.Default;
		}
		#endregion

		/// <summary>
		/// Writes back each stored colour and then empties the record, so the next highlight starts
		/// clean.
		/// </summary>
		private void ZresetujKolory()
		{
			foreach (ExcelAddress adres in poprzednieKoloryKomorek.Keys)
				ModulStartowy.Connector.SetBackgroundColor(adres, poprzednieKoloryKomorek[adres], false);

			poprzednieKoloryKomorek.Clear();
		}

		/// <summary>
		/// Dimension cells and measure cells get two different colours, each after its old colour
		/// is recorded. Measure cells are skipped above 1000, matching the limit in
		/// tvKonfiguracja_SelectionChanged.
		/// </summary>
		private void NadajKolory(ZmapowanyMireMex zsz)
		{
			foreach (ZmapowanyAtrybutWymiaru zaw in zsz.ListaAtrybutowWymiarow.Values)
			{
				poprzednieKoloryKomorek.Add(zaw.AdresKomorki, ModulStartowy.Connector.GetBackgroundColor(zaw.AdresKomorki, false));
				ModulStartowy.Connector.SetBackgroundColor(zaw.AdresKomorki, 13684991, false);
			}
			
			if (zsz.ListaKomorek.Count <= 1000)
				foreach (ZmapowanaKomorka zk in zsz.ListaKomorek.Values)
				{
					poprzednieKoloryKomorek.Add(zk.AdresKomorki, ModulStartowy.Connector.GetBackgroundColor(zk.AdresKomorki, false));
					ModulStartowy.Connector.SetBackgroundColor(zk.AdresKomorki, 13697023, false);
				}
		}

		/// <summary>
		/// Records and colours one dimension attribute cell.
		/// </summary>
		private void NadajKolory(ZmapowanyAtrybutWymiaru zaw)
		{
			poprzednieKoloryKomorek.Add(zaw.AdresKomorki, ModulStartowy.Connector.GetBackgroundColor(zaw.AdresKomorki, false));
			ModulStartowy.Connector.SetBackgroundColor(zaw.AdresKomorki, 13684991, false);
		}

		/// <summary>
		/// Records and colours one measure cell.
		/// </summary>
		private void NadajKolory(ZmapowanaKomorka zk)
		{
			poprzednieKoloryKomorek.Add(zk.AdresKomorki, ModulStartowy.Connector.GetBackgroundColor(zk.AdresKomorki, false));
			ModulStartowy.Connector.SetBackgroundColor(zk.AdresKomorki, 13697023, false);
		}

		/// <summary>
		/// Turns the edited XML tree back into text. Called with null it starts a new builder from
		/// the top nodes; recursive calls append to the shared builder.
		/// </summary>
		private StringBuilder UtworzXML(StringBuilder sb, TreeNode nd)
		{
			TreeNode tn;
			if (nd == null)
			{
				sb = new StringBuilder();
				foreach (Object c in tvDaneArkusza.Nodes)
				{
					tn = (TreeNode)c;
					if (tn.Text.StartsWith("#text: ")) sb.Append(System.Web.HttpUtility.HtmlEncode(tn.Text.Substring(6)));
					else
					{
						// The opening tag uses the full node text, attributes included, and the
						// closing tag only the part before the first space. Example: "Zrodlo
						// id=\"1\"" gives an opening tag with id="1" and a closing tag for Zrodlo.
						sb.Append("<" + tn.Text + ">");
						UtworzXML(sb, tn);
						sb.Append("</" + tn.Text.Split(' ')[0]+">");
					}
				}
			}
			else
			{
				foreach (Object c in nd.Nodes)
				{
					tn = (TreeNode)c;
					// Removes the 7-character "#text: " prefix and HTML-encodes the rest before
					// writing it.
					if (tn.Text.StartsWith("#text: ")) sb.Append(System.Web.HttpUtility.HtmlEncode(tn.Text.Substring(7)));
					else
					{
						sb.Append("<" + tn.Text + ">");
						UtworzXML(sb, tn);
						sb.Append("</" + tn.Text.Split(' ')[0] + ">");
					}
				}
			}

			return sb;
		}

		/// <summary>
		/// Converts serialized workbook data into TreeView nodes in the format that UtworzXML reads
		/// back. With n null it starts from the serializer treated as an XmlNode.
		/// </summary>
		private void UtworzDrzewo(XmlSerializer s, XmlNode n, TreeNode tn)
		{
			try
			{
				XmlNode xn;
				TreeNode tnc;
				if (n == null)
				{
					foreach (Object o in ((XmlNode)s).ChildNodes)
					{
						xn = (XmlNode)o;
						// Text nodes become "#text: " plus their content; elements show their
						// name.
						tnc = new TreeNode(xn.Name == "#text" ? xn.Name + ": " + xn.InnerText : xn.Name);
						if (xn.Attributes != null) foreach (Object ob in xn.Attributes)
							{
								XmlAttribute at = (XmlAttribute)ob;
								// Attributes are appended as name="value", so the node text can be
								// pasted back inside angle brackets when saving.
								tnc.Text += " " + at.Name + "=\"" + at.Value + "\"";
							}
						UtworzDrzewo(s, xn, tnc);
						tn.Nodes.Add(tnc);
					}
				}
				else
				{
					foreach (Object o in n.ChildNodes)
					{
						xn = (XmlNode)o;
						tnc = new TreeNode(xn.Name == "#text" ? xn.Name + ": " + xn.InnerText : xn.Name);
						if (xn.Attributes != null) foreach (Object ob in xn.Attributes)
							{
								XmlAttribute at = (XmlAttribute)ob;
								tnc.Text += " " + at.Name + "=\"" + at.Value + "\"";
							}
						UtworzDrzewo(s, xn, tnc);
						tn.Nodes.Add(tnc);
					}
				}
			}
			catch (Exception e)
			{
				// An error is logged and shown, and the nodes built before the error remain.
				Log.Add(GetType(), Kategoria.Problem, MenadzerJezykow.Instance.GetMsg(this, "BladPodczasTworzeniaDrzewa"), e);
				Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "BladPodczasTworzeniaDrzewa"), e);
			}
		}

		/// <summary>
		/// Saves the XML tree tab: rebuilds the text from the tree and passes it to the data
		/// manager for the active workbook.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			StringBuilder s = UtworzXML(null, null);

			Managers.MenadzerDanychSkoroszytu.Instance.Uaktualnij(ModulStartowy.Connector.GetActiveWorkBook(), s.ToString());
		}

		/// <summary>
		/// Delete removes the selected node with all its children, which drops that part of the XML
		/// on the next save.
		/// </summary>
		private void tvDaneArkusza_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete)
				if(tvDaneArkusza.SelectedNode != null) tvDaneArkusza.SelectedNode.Remove();
		}

		/// <summary>
		/// Edits a node's text in an input dialog. The new text must keep the "name attributes" or
		/// "#text: " form that UtworzXML expects.
		/// </summary>
		private void tvDaneArkusza_DoubleClick(object sender, EventArgs e)
		{
			if (tvDaneArkusza.SelectedNode != null)
			{
				InputForm f = new InputForm(tvDaneArkusza.SelectedNode.Text);
				if (f.ShowDialog() == DialogResult.OK)
				{
					tvDaneArkusza.SelectedNode.Text = f.Value;
				}
			}
		}

		/// <summary>
		/// Saves the raw XML tab's text for the active workbook as typed.
		/// </summary>
		private void button2_Click(object sender, EventArgs e)
		{
			Managers.MenadzerDanychSkoroszytu.Instance.Uaktualnij(ModulStartowy.Connector.GetActiveWorkBook(), tbCzystyXML.Text);
		}
	}
}
