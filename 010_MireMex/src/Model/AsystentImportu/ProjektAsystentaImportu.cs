/*
 * Runs a two-step form for editing an import project. Step one loads and edits the name,
 * description, source directory and file options. Step two reads column names from one sample CSV
 * or Excel file in that directory, splits the file name into segments, and builds a tree of model
 * elements: business model, dimension attribute chains, measures and version. The user maps each
 * tree node to a column, a segment, a constant or a question; the mapping lives on StrukturaModelu
 * nodes, and each Kolumna.Zmapowana flag is cleared through the KolumnaRelease event that node
 * setters raise. Saving first validates the tree with TestujMapowanie, then builds a
 * ProjektImportu with ZapiszMapowania, serializes it to XML and stores it. PrzejdzDoKroku2 must
 * build the lists and the tree before BindujDaneProjektu_Krok2 can lay saved mappings onto them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using MireMex.Model;
using Lib;
using Aga.Controls.Tree;
using MireMex.Model.AsystentImportu.ProjektImportu;
using MireMex.Model.AsystentImportu;
using System.IO;

namespace MireMex.Model.AsystentImportu
{
    using Mapowanie = MireMex.Model.AsystentImportu.ProjektImportu.Mapowanie;
    public class ProjektAsystentaImportu : Form
    {
		/// <summary>
		/// One piece of the source file name without its extension. PrzejdzDoKroku2 numbers the
		/// pieces from 1. ToString returns the text so that the list box shows it directly.
		/// </summary>
		public class Segment
		{
			private int indeksSegmentu;
			private string wartoscSegmentu;

			public int IndeksSegmentu { get { return indeksSegmentu; } }
			public string WartoscSegmentu { get { return wartoscSegmentu; } }

			public Segment(int _indeksSegmentu, string _wartoscSegmentu)
			{
				indeksSegmentu = _indeksSegmentu;
				wartoscSegmentu = _wartoscSegmentu;
			}

			public override string ToString()
			{
				return wartoscSegmentu;
			}
		}

		/// <summary>
		/// One column of the sample file, numbered from 0 in file order. Zmapowana decides whether
		/// lbListaKolumn_DrawItem draws the check icon. It is set when a node takes the column and
		/// cleared by sm_KolumnaRelease.
		/// </summary>
		public class Kolumna
		{
			private bool zmapowana;
			private int indeksKolumny;
			private string nazwaKolumny;

			public bool Zmapowana { get { return zmapowana; } set { zmapowana = value; } }
			public int IndeksKolumny { get { return indeksKolumny; } }
			public string NazwaKolumny { get { return nazwaKolumny; } }

			public Kolumna(bool _zmapowana, int _indeksKolumny, string _nazwaKolumny)
			{
				zmapowana = _zmapowana;
				indeksKolumny = _indeksKolumny;
				nazwaKolumny = _nazwaKolumny;
			}

			public override string ToString()
			{
				return nazwaKolumny;
			}
		}

		/// <summary>
		/// A tree node for one model element together with its current mapping. Which fields count
		/// depends on RodzajMapowania: kolumna uses IndeksMapowanegoObiektu as the column index
		/// plus MapowanaKolumna; segment uses it as the segment index plus the start and end
		/// positions; wartoscStala uses MapowanaWartosc. An index of -1 or a null string means
		/// unset.
		/// </summary>
		public class StrukturaModelu : Node
		{
			public delegate void OnKolumnaRelease(int indeksKolumny);
			/// <summary>
			/// Raised with the old column index when a node stops holding that column, so the form
			/// can clear the column's flag. Every node built in PrzejdzDoKroku2 subscribes
			/// sm_KolumnaRelease to it.
			/// </summary>
			public event OnKolumnaRelease KolumnaRelease;

			/// <summary>
			/// RodzajObiektuString returns these member names as text, for example "miara". The
			/// same values travel into ObiektBazyDanychElementModelu when the project is saved.
			/// </summary>
			public enum RodzajObiektuEnum { atrybutWymiaru = 0, modelBiznesowy = 1, miara = 2, nrWersji = 3 }
			/// <summary>
			/// brak means no mapping. New nodes and both unmap buttons use it, and TestujMapowanie
			/// rejects it for every object kind; only for miara does it show no message.
			/// </summary>
			public enum RodzajMapowaniaEnum { wartoscStala = 0, pytanie = 1, kolumna = 2, segment = 3, brak = 4 }

			/// <summary>
			/// The tree reads this property through niIkona (DataPropertyName "Ikona"). An
			/// unmatched kind falls back to the same image as atrybutWymiaru.
			/// </summary>
			public System.Drawing.Bitmap Ikona
			{
				get
				{
					switch (rodzajObiektu)
					{
						case RodzajObiektuEnum.modelBiznesowy:
							return Properties.Resources.model_biznesowy;
						case RodzajObiektuEnum.miara:
							return Properties.Resources.miara;
						case RodzajObiektuEnum.atrybutWymiaru:
							return Properties.Resources.wymiar;
						case RodzajObiektuEnum.nrWersji:
							return Properties.Resources.wersjonowanie;
						default:
							return Properties.Resources.wymiar;
					}
				}
			}

			private string nazwaObiektu;
			private string nazwaSQLObiektu;
			private RodzajObiektuEnum rodzajObiektu;
			private string mapowanaKolumna;
			private int indeksMapowanegoObiektu;
			private int indeksStartowySegmentu;
			private int indeksKoncowySegmentu;
			private string mapowanaWartosc;
			private RodzajMapowaniaEnum rodzajMapowania;

			public string NazwaObiektu { get { return nazwaObiektu; } }
			public string NazwaSQLObiektu { get { return nazwaSQLObiektu; } }
			public RodzajObiektuEnum RodzajObiektu { get { return rodzajObiektu; } }
			public string MapowanaKolumna { get { return mapowanaKolumna; } set { mapowanaKolumna = value; } }
			/// <summary>
			/// The setter releases the previous column only when the node currently maps a column,
			/// the old index is set, someone listens, and the index really changes. Example:
			/// changing the index from 2 to 5 raises KolumnaRelease(2) and then stores 5; setting 2
			/// again raises nothing, so column 2 stays flagged.
			/// </summary>
			public int IndeksMapowanegoObiektu 
			{ 
				get { return indeksMapowanegoObiektu; } 
				set
				{
					if (rodzajMapowania == RodzajMapowaniaEnum.kolumna && indeksMapowanegoObiektu != -1 && KolumnaRelease != null && indeksMapowanegoObiektu != value)
						KolumnaRelease(indeksMapowanegoObiektu);
					indeksMapowanegoObiektu = value;
				}
			}
			public int IndeksStartowySegmentu { get { return indeksStartowySegmentu; } set { indeksStartowySegmentu = value; } }
			public int IndeksKoncowySegmentu { get { return indeksKoncowySegmentu; } set { indeksKoncowySegmentu = value; } }
			public string MapowanaWartosc { get { return mapowanaWartosc; } set { mapowanaWartosc = value; } }
			/// <summary>
			/// The setter releases the column only when the node leaves kolumna for another kind.
			/// It does not clear the stored index, so callers set the new index afterwards. A
			/// kolumna-to-kolumna change raises nothing here; the IndeksMapowanegoObiektu setter
			/// handles that case.
			/// </summary>
			public RodzajMapowaniaEnum RodzajMapowania 
			{ 
				get { return rodzajMapowania; } 
				set 
				{
					if (rodzajMapowania == RodzajMapowaniaEnum.kolumna && value != RodzajMapowaniaEnum.kolumna && indeksMapowanegoObiektu != -1 && KolumnaRelease != null)
						KolumnaRelease(indeksMapowanegoObiektu);
					rodzajMapowania = value; 
				} 
			}
			/// <summary>
			/// Bound to the ncbRodzajMapowania combo. The getter returns the translated label of
			/// the current kind; an unknown value shows the brak label.
			/// </summary>
			public string RodzajMapowaniaString
			{
				get
				{
					switch (rodzajMapowania)
					{
						case RodzajMapowaniaEnum.wartoscStala:
							return ProjektAsystentaImportu.Lang.GetMsg("RodzajMapowaniaWartoscStala");
						case RodzajMapowaniaEnum.kolumna:
							return ProjektAsystentaImportu.Lang.GetMsg("RodzajMapowaniaKolumna");
						case RodzajMapowaniaEnum.pytanie:
							return ProjektAsystentaImportu.Lang.GetMsg("RodzajMapowaniaPytanie");
						case RodzajMapowaniaEnum.segment:
							return ProjektAsystentaImportu.Lang.GetMsg("RodzajMapowaniaSegment");
						case RodzajMapowaniaEnum.brak:
							return ProjektAsystentaImportu.Lang.GetMsg("RodzajMapowaniaBrak");
						default:
							return ProjektAsystentaImportu.Lang.GetMsg("RodzajMapowaniaBrak");
					}
				}
				set 
				{ 
					// A null value, or the label that is already shown, changes nothing. Any other
					// known label starts a fresh mapping of that kind with every value cleared.
					// Text that matches no label leaves the node as it was.
					if (RodzajMapowaniaString == value || value == null)
					    return;
					if (value == ProjektAsystentaImportu.Lang.GetMsg("RodzajMapowaniaWartoscStala"))
						ResetujMapowanie(RodzajMapowaniaEnum.wartoscStala);
					else if (value == ProjektAsystentaImportu.Lang.GetMsg("RodzajMapowaniaKolumna"))
						ResetujMapowanie(RodzajMapowaniaEnum.kolumna);
					else if (value == ProjektAsystentaImportu.Lang.GetMsg("RodzajMapowaniaPytanie"))
						ResetujMapowanie(RodzajMapowaniaEnum.pytanie);
					else if (value == ProjektAsystentaImportu.Lang.GetMsg("RodzajMapowaniaSegment"))
						ResetujMapowanie(RodzajMapowaniaEnum.segment);
					else if (value == ProjektAsystentaImportu.Lang.GetMsg("RodzajMapowaniaBrak"))
						ResetujMapowanie(RodzajMapowaniaEnum.brak);
				}
			}

			/// <summary>
			/// Writes the backing fields directly and bypasses the setters, so it raises no
			/// KolumnaRelease. It sets the new kind and clears both indexes to -1 and both strings
			/// to null; callers then fill in what the new kind needs.
			/// </summary>
			public void ResetujMapowanie(RodzajMapowaniaEnum _rodzajMapowania)
			{
				rodzajMapowania = _rodzajMapowania;
				indeksMapowanegoObiektu = -1;
				mapowanaKolumna = null;
				indeksStartowySegmentu = -1;
				indeksKoncowySegmentu = -1;
				mapowanaWartosc = null;
			}

			public string RodzajObiektuString
			{
				get
				{
					return rodzajObiektu.ToString();
				}
			}

			/// <summary>
			/// Every node starts as brak with nothing mapped, so the first kind change raises no
			/// release event.
			/// </summary>
			public StrukturaModelu(string _nazwaObiektu, string _nazwaSQLObiektu, RodzajObiektuEnum _rodzajObiektu)
			{
				nazwaObiektu = _nazwaObiektu;
				nazwaSQLObiektu = _nazwaSQLObiektu;
				rodzajObiektu = _rodzajObiektu;
				ResetujMapowanie(RodzajMapowaniaEnum.brak);
			}
		}

		/// <summary>
		/// Int32.MinValue marks a project that is not loaded from storage; the constructor then
		/// skips loading. The value is passed unchanged to ZapiszProjektImportu when saving.
		/// </summary>
		private int projekt_importu_id;
		private Model model;
		/// <summary>
		/// Static so that the nested StrukturaModelu can translate its mapping-kind labels without
		/// a reference to the form.
		/// </summary>
		public static readonly IManagerJezykow Lang = MenadzerJezykow.ForDialog(typeof(ProjektAsystentaImportu));
		
		public bool Success { get { return success; } }

		public enum Kontekst { Krok1, Krok2 };
		/// <summary>
		/// The current wizard step. RefreshButtons, bPrev_Click, bNext_Click and ResizeEnd all
		/// branch on it.
		/// </summary>
		private Kontekst kontekst = Kontekst.Krok1;
		/// <summary>
		/// Becomes true only after ZapiszProjekt succeeds; callers read it through Success after
		/// the form closes.
		/// </summary>
		private bool success = false;

        /// <summary>
        /// Order matters. Translations are applied first, then the combo items are replaced, then
        /// step-one data is loaded only for a given id with a model. Finally the form moves to step
        /// one and its layout is computed by calling the ResizeEnd handler directly.
        /// </summary>
        public ProjektAsystentaImportu(int _projekt_importu_id, Model _model)
        {
			InitializeComponent();
			MenadzerJezykow.Instance.ApplyForForm(this);
			tcNazwa.Header = MenadzerJezykow.Instance.GetMsg(this, "colNazwa");
			tcRodzajMapowania.Header = MenadzerJezykow.Instance.GetMsg(this, "colRodzajMapowania");
			tcMapowanaWartosc.Header = MenadzerJezykow.Instance.GetMsg(this, "colMapowanaWartosc");
			tcMapowanaKolumna.Header = MenadzerJezykow.Instance.GetMsg(this, "colMapowanaKolumna");

			// The combo offers only the translated wartoscStala, pytanie and kolumna labels. These
			// are the same strings RodzajMapowaniaString compares against. Segment mappings come
			// only from a drag or from bMapujSegment.
			ncbRodzajMapowania.DropDownItems.Clear();
			ncbRodzajMapowania.DropDownItems.Add(MenadzerJezykow.Instance.GetMsg(this, "RodzajMapowaniaWartoscStala"));			
			ncbRodzajMapowania.DropDownItems.Add(MenadzerJezykow.Instance.GetMsg(this, "RodzajMapowaniaPytanie"));
			ncbRodzajMapowania.DropDownItems.Add(MenadzerJezykow.Instance.GetMsg(this, "RodzajMapowaniaKolumna"));

			projekt_importu_id = _projekt_importu_id;
			model = _model;

			if (projekt_importu_id != Int32.MinValue && model != null)
				BindujDaneProjektu_Krok1();

			UstalKontekst(Kontekst.Krok1);
			ProjektAsystentaImportu_ResizeEnd(this, new EventArgs());
        }

		/// <summary>
		/// Connects only if not already connected and disconnects after reading. If the connection
		/// cannot be made, the controls keep their designer defaults. The stored directory is
		/// expanded with Sciezki.Expand, mirroring the Sciezki.Collapse used in ZapiszProjekt.
		/// </summary>
		private void BindujDaneProjektu_Krok1()
		{
			if (projekt_importu_id != Int32.MinValue && model != null && (model.SerwerDanych.Polaczony("MireMex") || model.SerwerDanych.Polacz("MireMex")))
			{
				DataRow wartosciParametrow = model.SerwerDanych.Instance.PobierzDaneProjektuImportu(projekt_importu_id);
				
				tbNazwaProjektu.Text = Conv.ToString(wartosciParametrow["nazwa"]);
				tbOpisProjektu.Text = Conv.ToString(wartosciParametrow["opis"]);
				tbKatalogZrodlowy.Text = Sciezki.Expand(Conv.ToString(wartosciParametrow["katalog"]));
			
				// The "dane" column holds the serialized ProjektImportu. Only its ZrodloDanych
				// settings are used in step one; the mappings are applied later in
				// BindujDaneProjektu_Krok2.
				ProjektImportu.ProjektImportu projektImportu = ProjektImportu.ProjektImportu.Deserialize(Conv.ToString(wartosciParametrow["dane"]));
				
				cbWierszeNaglowka.Checked = projektImportu.ZrodloDanych.SaNaglowkiKolumn;
				cbMapujNazwePliku.Checked = projektImportu.ZrodloDanych.MapujNazwePliku;
				cbNazwaPlikuDzielonaNaSegmenty.Checked = projektImportu.ZrodloDanych.NazwaPlikuDzielonaNaSegmenty;
				tbZnakPodzialuNaSegmenty.Text = projektImportu.ZrodloDanych.ZnakPodzialuNaSegmenty;
				cbArchiwizujPliki.Checked = projektImportu.ZrodloDanych.ArchiwizujPliki;
				// Both radio buttons are set from the same enum value, so at most one ends up
				// checked.
				rbZnakDziesietnyKropka.Checked = projektImportu.ZrodloDanych.SymbolZnakuDziesietnego == ZnakDziesietny.kropka;
				rbZnakDziesietnyPrzecinek.Checked = projektImportu.ZrodloDanych.SymbolZnakuDziesietnego == ZnakDziesietny.przecinek;

				model.SerwerDanych.Rozlacz();
			}
		}

		/// <summary>
		/// Reads the stored project again and copies each saved mapping onto the matching node of
		/// the tree just built by PrzejdzDoKroku2. Because PrzejdzDoKroku2 rebuilds the tree from
		/// scratch, entering step two always shows the stored mappings, not edits made before going
		/// back.
		/// </summary>
		private void BindujDaneProjektu_Krok2()
		{
			if (projekt_importu_id != Int32.MinValue && model != null && (model.SerwerDanych.Polaczony("MireMex") || model.SerwerDanych.Polacz("MireMex")))
			{
				DataRow wartosciParametrow = model.SerwerDanych.Instance.PobierzDaneProjektuImportu(projekt_importu_id);
				ProjektImportu.ProjektImportu projektImportu = ProjektImportu.ProjektImportu.Deserialize(Conv.ToString(wartosciParametrow["dane"]));

				foreach (Mapowanie mapowanie in projektImportu.MapowaneKolumny)
				{
					TreeModel tm = (TreeModel)tvWymiary.Model;
					foreach (StrukturaModelu smRoot in tm.Nodes)
					{
						// Follows only the first child at each level. This matches the dimension
						// chains that PrzejdzDoKroku2 builds with exactly one child per node. A
						// node matches on both SQL name and object kind; break stops at the first
						// match inside one root, while the outer loop still scans the other roots.
						for (StrukturaModelu sm = smRoot; sm != null; sm = sm.Nodes.Count > 0 ? (StrukturaModelu)sm.Nodes[0] : null)
						{
							if (sm.NazwaSQLObiektu == mapowanie.ObiektBazyDanych.AsElementModelu.Nazwa && sm.RodzajObiektu == mapowanie.ObiektBazyDanych.AsElementModelu.RodzajObiektu)
							{
								if (mapowanie.ObiektPliku is ObiektPlikuPytanie)
								{
									// The kind is set before the values because all nodes are
									// fresh brak nodes here, so none of these setters raises a
									// release.
									sm.RodzajMapowania = StrukturaModelu.RodzajMapowaniaEnum.pytanie;
								}
								if (mapowanie.ObiektPliku is ObiektPlikuKolumna)
								{
									sm.RodzajMapowania = StrukturaModelu.RodzajMapowaniaEnum.kolumna;
									sm.MapowanaKolumna = mapowanie.ObiektPliku.AsKolumna.NazwaKolumny;
									sm.IndeksMapowanegoObiektu = mapowanie.ObiektPliku.AsKolumna.IndeksKolumny;
								}
								if (mapowanie.ObiektPliku is ObiektPlikuStalaWartosc)
								{
									sm.RodzajMapowania = StrukturaModelu.RodzajMapowaniaEnum.wartoscStala;
									sm.MapowanaWartosc = mapowanie.ObiektPliku.AsStalaWartosc.MapowanaWartosc;
								}
								if (mapowanie.ObiektPliku is ObiektPlikuSegment)
								{
									sm.RodzajMapowania = StrukturaModelu.RodzajMapowaniaEnum.segment;
									sm.IndeksStartowySegmentu = mapowanie.ObiektPliku.AsSegment.IndeksStartowySegmentu;
									sm.IndeksKoncowySegmentu = mapowanie.ObiektPliku.AsSegment.IndeksKoncowySegmentu;
									sm.IndeksMapowanegoObiektu = mapowanie.ObiektPliku.AsSegment.IndeksSegmentu;
									// Rebuilds the displayed text from the segment list of the
									// current file name. If the name now has fewer segments than
									// when the project was saved, nothing matches and
									// MapowanaWartosc stays null.
									foreach (Segment segment in lbListaSegmentow.Items)
										if (segment.IndeksSegmentu == sm.IndeksMapowanegoObiektu)
											sm.MapowanaWartosc = sm.IndeksStartowySegmentu == -1 && sm.IndeksKoncowySegmentu == -1 ? segment.WartoscSegmentu : 
												segment.WartoscSegmentu.Substring(sm.IndeksStartowySegmentu - 1, sm.IndeksKoncowySegmentu - sm.IndeksStartowySegmentu + 1);
								}
								break;
							}
						}
					}

					// Flags the mapped column in the list so the check icon appears and dragging
					// it again is blocked. An index of Int32.MinValue is skipped.
					if (mapowanie.ObiektPliku is ObiektPlikuKolumna && mapowanie.ObiektPliku.AsKolumna.IndeksKolumny != Int32.MinValue)
					{
						foreach (Kolumna kolumna in lbListaKolumn.Items)
							if (kolumna.IndeksKolumny == mapowanie.ObiektPliku.AsKolumna.IndeksKolumny)
								kolumna.Zmapowana = true;
					}
				}

				tvWymiary.Refresh();
				lbListaKolumn.Refresh();
		
				model.SerwerDanych.Rozlacz();
			}			
		}

		/// <summary>
		/// Builds an empty wizard with no id and no model, so no data is loaded in the constructor.
		/// </summary>
		public ProjektAsystentaImportu() : this(Int32.MinValue, null)
        {
        }

		private void tbNazwaProjektu_TextChanged(object sender, EventArgs e)
		{
			RefreshButtons();
		}

		private void btWyborKataloguZrodlowego_Click(object sender, EventArgs e)
		{
			FolderBrowserDialog fileDialog = new FolderBrowserDialog();
			if (fileDialog.ShowDialog() == DialogResult.OK)
			{
				tbKatalogZrodlowy.Text = fileDialog.SelectedPath;
			}
			RefreshButtons();
		}

		private void tbKatalogZrodlowy_Click(object sender, EventArgs e)
		{
			btWyborKataloguZrodlowego_Click(sender, e);
		}

		/// <summary>
		/// In step one, Next is enabled only when both the name and the directory are non-blank
		/// after trimming. In step two the buttons are left as they are.
		/// </summary>
		public void RefreshButtons()
		{
			if (kontekst == Kontekst.Krok1)
			{
				bNext.Enabled = tbNazwaProjektu.Text.Trim() != "" && tbKatalogZrodlowy.Text.Trim() != "";
			}			
		}

		/// <summary>
		/// Switches which page is visible and the step labels. On entering step two it also
		/// recomputes the column widths and the list layout, and sends a synthetic left click to
		/// the NodeMouseClick handler to reset the enabled state of the two unmap buttons.
		/// </summary>
		public void UstalKontekst(Kontekst _kontekst)
		{
			kontekst = _kontekst;

			tabPage1.Visible = kontekst == Kontekst.Krok1;
			tabPage2.Visible = kontekst == Kontekst.Krok2;

			if (kontekst == Kontekst.Krok1)
			{
				lKrok.Text = MenadzerJezykow.Instance.GetMsg(this, "Krok1z2");
				lOpisKroku.Text = MenadzerJezykow.Instance.GetMsg(this, "DanePodstawowe");
				bPrev.Text = MenadzerJezykow.Instance.GetMsg(this, "Anuluj");
				bNext.Text = MenadzerJezykow.Instance.GetMsg(this, "Dalej");
			}
			else
			{
				lKrok.Text = MenadzerJezykow.Instance.GetMsg(this, "Krok2z2");
				lOpisKroku.Text = MenadzerJezykow.Instance.GetMsg(this, "MapowaniePliku");
				bPrev.Text = MenadzerJezykow.Instance.GetMsg(this, "Wstecz");
				bNext.Text = MenadzerJezykow.Instance.GetMsg(this, "Zapisz");
				tvWymiary_Resize(tvWymiary, new EventArgs());
				tabPage2_Resize(tabPage2, new EventArgs());
				tvWymiary_NodeMouseClick(tvWymiary, new TreeNodeAdvMouseEventArgs(new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
			}
			RefreshButtons();
		}

		/// <summary>
		/// In step one this button cancels and closes the form, so success stays false. In step two
		/// it only returns to step one; the tree is rebuilt the next time Next is pressed.
		/// </summary>
		private void bPrev_Click(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			if (kontekst == Kontekst.Krok1)
				Close();
			else
				UstalKontekst(Kontekst.Krok1);
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Step one moves on only if PrzejdzDoKroku2 passes all its checks, and then lays the
		/// stored mappings over the new tree. Step two saves and closes only on success; on failure
		/// the form stays open with the error already shown.
		/// </summary>
		private void bNext_Click(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			if (kontekst == Kontekst.Krok1)
			{
				if (PrzejdzDoKroku2())
					BindujDaneProjektu_Krok2();
			}
			else
			{
				success = ZapiszProjekt();
				if (success)
					Close();
			}
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Validates the step-one input in order and returns false at the first failure, after
		/// showing an error. When every check passes, it fills the column list from a sample file,
		/// fills the segment list from that file's name, builds the model tree, and switches to
		/// step two.
		/// </summary>
		private bool PrzejdzDoKroku2()
		{
			if (!Directory.Exists(tbKatalogZrodlowy.Text.Trim()))
			{
				Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "KatalogZrodlowyNieIstnieje"));
				return false;
			}

			string[] pliki = Directory.GetFiles(tbKatalogZrodlowy.Text.Trim());

			if (pliki.Length == 0)
			{
				Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "KatalogZrodlowyNieZawieraPlikow"));
				return false;
			}

			bool plikiCSV = false;
			bool plikiExcel = false;

			// Extensions are compared in lower case. Other files in the directory are ignored, but
			// the directory must not hold both CSV and Excel files.
			foreach (string plik in pliki)
			{
				string nazwaPliku = plik; 
				if (nazwaPliku.ToLower().EndsWith(".csv"))
					plikiCSV = true;
				if (nazwaPliku.ToLower().EndsWith(".xls") || nazwaPliku.ToLower().EndsWith(".xlsx") || nazwaPliku.ToLower().EndsWith(".xlsm") || nazwaPliku.ToLower().EndsWith(".xlsb"))
					plikiExcel = true;
			}

			if (plikiCSV && plikiExcel)
			{
				Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "WKataloguZrodlowymObaTypyPlikow"));
				return false;
			}

			if (!plikiCSV && !plikiExcel)
			{
				Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "WKataloguZrodlowymZadenTypPlikow"));
				return false;
			}

			// Both separator checks apply only when file-name mapping and splitting are both on.
			// After trimming, the separator must be exactly one character.
			if (cbMapujNazwePliku.Checked && cbNazwaPlikuDzielonaNaSegmenty.Checked && tbZnakPodzialuNaSegmenty.Text.Trim().Length == 0)
			{
				Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "BrakZnakuPodzialu"));
				return false;
			}

			if (cbMapujNazwePliku.Checked && cbNazwaPlikuDzielonaNaSegmenty.Checked && tbZnakPodzialuNaSegmenty.Text.Trim().Length > 1)
			{
				Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "ZnakPodzialuNiePojedynczy"));
				return false;
			}

			//Odczytanie nagłówków 
			string plikZrodlowy = null;

			// The sample is the first file, in the order GetFiles returns them, that has a
			// supported extension. The checks above guarantee at least one such file exists.
			foreach (string plik in pliki)
				if (plik.ToLower().EndsWith(".csv") || plik.ToLower().EndsWith(".xls") || plik.ToLower().EndsWith(".xlsx") || plik.ToLower().EndsWith(".xlsm") || plik.ToLower().EndsWith(".xlsb"))
				{
					plikZrodlowy = plik;
					break;
				}

			lbListaKolumn.Items.Clear();

			if (plikZrodlowy != null)
			{
				if (plikZrodlowy.ToLower().EndsWith(".csv"))
				{
					// CSV files are read with Encoding.Default and ';' as the delimiter. With
					// headers on, names come from GetFieldHeaders; otherwise each name is the
					// translated "Kolumna" label plus a 0-based number. Example: three fields give
					// "Kolumna 0", "Kolumna 1" and "Kolumna 2", with indexes 0, 1 and 2.
					StreamReader sr = new StreamReader(plikZrodlowy, Encoding.Default);
					LumenWorks.Framework.IO.Csv.CsvReader csv = new LumenWorks.Framework.IO.Csv.CsvReader(sr, cbWierszeNaglowka.Checked, ';');

					int fieldCount = csv.FieldCount;
					string[] headers = null;
					if (cbWierszeNaglowka.Checked)
						headers = csv.GetFieldHeaders();
					for (int i = 0; i < fieldCount; i++)
						lbListaKolumn.Items.Add(new Kolumna(false, i, cbWierszeNaglowka.Checked ? headers[i] : MenadzerJezykow.Instance.GetMsg(this, "Kolumna") + " " + i.ToString()));
					sr.Close();
					sr.Dispose();
				}
				else 
				{
					// Excel files go through ModulStartowy.Connector. The used range is cut to its
					// first row so that only one row is read. If the workbook cannot be opened, an
					// error naming the file is shown and the wizard stays on step one.
					if (ModulStartowy.Connector.OpenWorkBook(plikZrodlowy))
					{
						object workbook = ModulStartowy.Connector.GetActiveWorkBook();
						object worksheet = ModulStartowy.Connector.GetActiveWorkSheet();
						ExcelConnector.ExcelArea usedArea = ModulStartowy.Connector.GetUsedRange(worksheet);
						usedArea.Rows = 1;
						object[,] wartosciArkusza = ModulStartowy.Connector.GetValuesWorksheet(worksheet, usedArea);

						int numerLiniiKolumnyWPliku = 0;
						// The Kolumna index counts from 0, while the fallback name uses c, the
						// array's own index. So names and indexes differ by the array's lower
						// bound; with a lower bound of 1, the column with index 0 is named
						// "Kolumna 1".
						for (int c = wartosciArkusza.GetLowerBound(1); c <= wartosciArkusza.GetUpperBound(1); c++)
						{
							lbListaKolumn.Items.Add(new Kolumna(false, numerLiniiKolumnyWPliku, cbWierszeNaglowka.Checked ? 
																Conv.ToString(wartosciArkusza[1, c]) : 
																MenadzerJezykow.Instance.GetMsg(this, "Kolumna") + " " + c.ToString()));
							numerLiniiKolumnyWPliku += 1;
						}

						ModulStartowy.Connector.CloseWorkbook(workbook, false);
					}
					else
					{
						Komunikaty.ShowError(string.Format(MenadzerJezykow.Instance.GetMsg(this, "NieOtworzonoPlikuImportowego"), plikZrodlowy));
						return false;
					}
				}
			}

			// Segmenty nazwy pliku
			lbListaSegmentow.Items.Clear();
			// Uses the sample file's name without its extension. When splitting is on, the name is
			// split on the first character of the trimmed separator and the pieces are numbered
			// from 1. Example: "abc_def" with "_" gives segment 1 "abc" and segment 2 "def".
			// Without splitting, the whole name becomes segment 1.
			if (cbMapujNazwePliku.Checked)
			{
				string nazwaPliku = Path.GetFileNameWithoutExtension(plikZrodlowy);
				if (cbNazwaPlikuDzielonaNaSegmenty.Checked && tbZnakPodzialuNaSegmenty.Text.Trim().Length > 0)
				{
					string[] segmenty = nazwaPliku.Split(tbZnakPodzialuNaSegmenty.Text.Trim()[0]);
					int i = 1;
					foreach (string segment in segmenty)
					{
						string nazwa = segment;
						lbListaSegmentow.Items.Add(new Segment(i, nazwa));
						i++;
					}
				}
				else
				{
					lbListaSegmentow.Items.Add(new Segment(1, nazwaPliku));
				}
			}

			// Model biznesowy
			TreeModel tm = new TreeModel();
			// The business model becomes a root unless ModelBiznesowyNiewykorzystywany is set.
			// Every node built below subscribes to KolumnaRelease so that column flags stay in
			// sync.
			if (!model.ModelBiznesowyNiewykorzystywany)
			{
				StrukturaModelu root = new StrukturaModelu(model.ModelBiznesowy.NazwaModeluBiznesowego, model.ModelBiznesowy.NazwaModeluBiznesowego, StrukturaModelu.RodzajObiektuEnum.modelBiznesowy);
				root.KolumnaRelease += new StrukturaModelu.OnKolumnaRelease(sm_KolumnaRelease);
				tm.Nodes.Add(root);
			}

			// wymiary
			foreach (Wymiar wymiar in model.Wymiary)
			{
				StrukturaModelu root = null; 
				StrukturaModelu nd = null;
				// Each dimension becomes one chain that follows AtrybutPodrzedny. Every new
				// attribute node is added as the single child of the previous one, so Nodes[0] is
				// always the node just added, and nd moves down to it.
				for (AtrybutWymiaru at = wymiar.AtrybutWymiaru; at != null; at = at.AtrybutPodrzedny)
				{
					if (root == null)
					{
						nd = root = new StrukturaModelu(at.Nazwa, at.NazwaSQL, StrukturaModelu.RodzajObiektuEnum.atrybutWymiaru);
						nd.KolumnaRelease += new StrukturaModelu.OnKolumnaRelease(sm_KolumnaRelease);
					}
					else
					{
						StrukturaModelu sm = new StrukturaModelu(at.Nazwa, at.NazwaSQL, StrukturaModelu.RodzajObiektuEnum.atrybutWymiaru);
						sm.KolumnaRelease += new StrukturaModelu.OnKolumnaRelease(sm_KolumnaRelease);
						nd.Nodes.Add(sm);
						nd = (StrukturaModelu)nd.Nodes[0];
					}
				}
				tm.Nodes.Add(root);
			}

			// miary
			foreach (Measure miara in model.MiaryFizyczne)
			{
				StrukturaModelu sm = new StrukturaModelu(miara.Nazwa, miara.NazwaSQL, StrukturaModelu.RodzajObiektuEnum.miara);
				sm.KolumnaRelease += new StrukturaModelu.OnKolumnaRelease(sm_KolumnaRelease);
				tm.Nodes.Add(sm);
			}

			// wersje
			if (model.PosiadaWersjonowanieMiar)
			{
				StrukturaModelu sm = new StrukturaModelu(MenadzerJezykow.Instance.GetMsg(this, "Wersja"), "wersja", StrukturaModelu.RodzajObiektuEnum.nrWersji);
				sm.KolumnaRelease += new StrukturaModelu.OnKolumnaRelease(sm_KolumnaRelease);
				tm.Nodes.Add(sm);
			}

			// Assigning a new model drops the previous tree together with any mappings made on it.
			tvWymiary.Model = tm;

			UstalKontekst(Kontekst.Krok2);
			return true;
        }
        
        /// <summary>
        /// Returns false when validation fails or the connection cannot be made. Only measures that
        /// passed validation are written. The separator text is stored untrimmed, even though the
        /// checks in PrzejdzDoKroku2 trim it. The directory is stored through Sciezki.Collapse.
        /// </summary>
        private bool ZapiszProjekt()
        {
			// 1) test poprawności mapowania
	        List<string> poprawnieZmapowaneMiary = new List<string>();
	        
        	if (TestujMapowanie(null, poprawnieZmapowaneMiary))
        	{
				// 2) stworzenie obiektu na podstawie tego co jest wpisane w kontrolkach
				ProjektImportu.ProjektImportu pi = new ProjektImportu.ProjektImportu(new ZrodloDanych(tbKatalogZrodlowy.Text.Trim(), 
																		cbArchiwizujPliki.Checked, 
																		cbWierszeNaglowka.Checked, 
																		cbMapujNazwePliku.Checked, 
																		cbNazwaPlikuDzielonaNaSegmenty.Checked, 
																		tbZnakPodzialuNaSegmenty.Text, 
																		rbZnakDziesietnyPrzecinek.Checked ? ZnakDziesietny.przecinek : ZnakDziesietny.kropka,
																		null),
														new MiejsceDoceloweModel(model.Identyfikator));

				// zrzucenie wszystkich mapowań do pi
				ZapiszMapowania(null, pi, poprawnieZmapowaneMiary);
				
				// 3) serializacja pi do xml-a i zapisanie go
				if (model.SerwerDanych.Polaczony("MireMex") || model.SerwerDanych.Polacz("MireMex"))
				{
					model.SerwerDanych.Instance.ZapiszProjektImportu(projekt_importu_id, model.Identyfikator, tbNazwaProjektu.Text, tbOpisProjektu.Text, Sciezki.Collapse(tbKatalogZrodlowy.Text), pi.Serialize().OuterXml);
					model.SerwerDanych.Rozlacz();
					return true;
				}
				return false;
			}
        	else
        		return false;
        }
        
        /// <summary>
        /// A null node means start at the roots. A miara node is written only if TestujMapowanie
        /// listed it; every other node is always written, and then its children are walked. After a
        /// successful TestujMapowanie, no node reached here has kind brak, so op is never left
        /// null.
        /// </summary>
        private void ZapiszMapowania(Node nd, ProjektImportu.ProjektImportu pi, List<string> poprawnieZmapowaneMiary)
        {
        	// przeszukiwanie drzewa i zrzucanie mapowań do obiektu pi
        	
        	if (nd == null)
        	{
				foreach (Node nodeChild in ((TreeModel)tvWymiary.Model).Nodes)
				{
					Node nodeChildPomoc = nodeChild;
					ZapiszMapowania(nodeChildPomoc, pi, poprawnieZmapowaneMiary);
				}
        	}
        	else
        	{
				StrukturaModelu sm = (StrukturaModelu)nd;
				if (sm.RodzajObiektu != StrukturaModelu.RodzajObiektuEnum.miara || poprawnieZmapowaneMiary.Contains(sm.NazwaSQLObiektu))
				{
					ObiektPliku op = null;
					switch (sm.RodzajMapowania)
					{
						case StrukturaModelu.RodzajMapowaniaEnum.kolumna :
							op =  new ObiektPlikuKolumna(sm.MapowanaKolumna, sm.IndeksMapowanegoObiektu);
							break;
						case StrukturaModelu.RodzajMapowaniaEnum.pytanie :
							op = new ObiektPlikuPytanie();
							break;
						case StrukturaModelu.RodzajMapowaniaEnum.segment :
							op = new ObiektPlikuSegment(sm.IndeksMapowanegoObiektu, sm.IndeksStartowySegmentu, sm.IndeksKoncowySegmentu);
							break;
						case StrukturaModelu.RodzajMapowaniaEnum.wartoscStala :
							op = new ObiektPlikuStalaWartosc(sm.MapowanaWartosc);
							break;
					}
					
					pi.MapowaneKolumny.Add( new Mapowanie(op, new ObiektBazyDanychElementModelu(sm.NazwaSQLObiektu, sm.RodzajObiektu)) );
					
					foreach (Node nodeChild in sm.Nodes)
					{
						Node nodeChildPomoc = nodeChild;
						ZapiszMapowania(nodeChildPomoc, pi, poprawnieZmapowaneMiary);
					}
				}
        	}
        }
        
        /// <summary>
        /// A null node means test the roots. Each measure is tested on its own: measures that fail
        /// are skipped silently and those that pass are collected. Any other root must pass, and
        /// the first failure ends the whole test. At least one measure must pass. Example: measure
        /// A mapped to a column and measure B left as brak; only A is collected, and the save
        /// writes only A.
        /// </summary>
        private bool TestujMapowanie(Node nd, List<string> poprawnieZmapowaneMiary)
        {
        	// przeszukiwanie drzewa w głąb z testem poprawności utworzonych mapowań
        	
        	if (nd == null)
        	{
        		bool miaraZmapowana = false;
				foreach (Node nodeChild in ((TreeModel)tvWymiary.Model).Nodes)
				{
					Node nodeChildPomoc = nodeChild;
					StrukturaModelu smPomoc = (StrukturaModelu)nodeChildPomoc;

					if (smPomoc.RodzajObiektu == StrukturaModelu.RodzajObiektuEnum.miara)
					{
						if (TestujMapowanie(nodeChildPomoc, poprawnieZmapowaneMiary))
						{
							poprawnieZmapowaneMiary.Add(smPomoc.NazwaSQLObiektu);
							miaraZmapowana = true;
						}							
					}					
					else
						if (!TestujMapowanie(nodeChildPomoc, poprawnieZmapowaneMiary))
							return false;
				}
				
				if (!miaraZmapowana)
				{
					Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "BrakMapowaniaDlaMiary"));
					return false;
				}
        	}
        	else
        	{
				StrukturaModelu sm = (StrukturaModelu)nd;

				// Rules by kind: brak always fails; kolumna fails while the index is -1; segment
				// always passes; wartoscStala fails when the value is null or blank; pytanie
				// always passes. A message names the failing element, except for miara, which
				// fails silently.
				switch (sm.RodzajMapowania)
				{
					case StrukturaModelu.RodzajMapowaniaEnum.brak:
						switch (sm.RodzajObiektu)
						{
							case StrukturaModelu.RodzajObiektuEnum.miara:
								break;
							case StrukturaModelu.RodzajObiektuEnum.atrybutWymiaru:
								Komunikaty.ShowError(string.Format(MenadzerJezykow.Instance.GetMsg(this, "BrakMapowaniaDlaAtrybutu"), sm.NazwaObiektu));
								break;
							case StrukturaModelu.RodzajObiektuEnum.modelBiznesowy:
								Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "BrakMapowaniaDlaModelu"));
								break;
							case StrukturaModelu.RodzajObiektuEnum.nrWersji:
								Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "BrakMapowaniaDlaWersji"));
								break;
						}
						return false;
					case StrukturaModelu.RodzajMapowaniaEnum.kolumna :
						if (sm.IndeksMapowanegoObiektu == -1)
						{
							switch (sm.RodzajObiektu)
							{
								case StrukturaModelu.RodzajObiektuEnum.miara:
									break;
								case StrukturaModelu.RodzajObiektuEnum.atrybutWymiaru:
									Komunikaty.ShowError(string.Format(MenadzerJezykow.Instance.GetMsg(this, "BrakMapowaniaDlaAtrybutu"), sm.NazwaObiektu));
									break;
								case StrukturaModelu.RodzajObiektuEnum.modelBiznesowy:
									Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "BrakMapowaniaDlaModelu"));
									break;
								case StrukturaModelu.RodzajObiektuEnum.nrWersji:
									Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "BrakMapowaniaDlaWersji"));
									break;
							}
							return false;
						}						
						break;
					case StrukturaModelu.RodzajMapowaniaEnum.segment :
						break;
					case StrukturaModelu.RodzajMapowaniaEnum.wartoscStala :
						if (sm.MapowanaWartosc == null || sm.MapowanaWartosc.Trim() == "")
						{
							switch (sm.RodzajObiektu)
							{
								case StrukturaModelu.RodzajObiektuEnum.miara:
									break;
								case StrukturaModelu.RodzajObiektuEnum.atrybutWymiaru:
									Komunikaty.ShowError(string.Format(MenadzerJezykow.Instance.GetMsg(this, "BrakMapowaniaDlaAtrybutu"), sm.NazwaObiektu));
									break;
								case StrukturaModelu.RodzajObiektuEnum.modelBiznesowy:
									Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "BrakMapowaniaDlaModelu"));
									break;
								case StrukturaModelu.RodzajObiektuEnum.nrWersji:
									Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "BrakMapowaniaDlaWersji"));
									break;
							}
							return false;
						}						
						break;
				}

				// Children are checked only after their parent passes. For a dimension chain this
				// is depth-first down the single-child path.
				foreach (Node nodeChild in sm.Nodes)
				{
					Node nodeChildPomoc = nodeChild;
					if (!TestujMapowanie(nodeChildPomoc, poprawnieZmapowaneMiary))
						return false;
				}
        	}
			return true;
        }

		/// <summary>
		/// Splits the client width evenly across the columns with integer division. Example: a
		/// width of 362 across 4 columns gives each column 90.
		/// </summary>
		private void tvWymiary_Resize(object sender, EventArgs e)
		{
			foreach (TreeColumn tc in tvWymiary.Columns)
				tc.Width = tvWymiary.ClientSize.Width / tvWymiary.Columns.Count;
		}

		/// <summary>
		/// The target node comes from DropPosition.Node.Tag; a drop outside any node does nothing.
		/// For a column drop, the kind is set before the index, so that a node already holding a
		/// column releases the old one through the index setter.
		/// </summary>
		private void tvWymiary_DragDrop(object sender, DragEventArgs e)
		{
			if (tvWymiary.DropPosition.Node == null)
				return;
			StrukturaModelu sm = (StrukturaModelu)tvWymiary.DropPosition.Node.Tag;

			if (e.Data.GetDataPresent(typeof(Kolumna)))
			{
				Kolumna kolumna = (Kolumna)e.Data.GetData(typeof(Kolumna).FullName);
				sm.RodzajMapowania = StrukturaModelu.RodzajMapowaniaEnum.kolumna;
				sm.IndeksMapowanegoObiektu = kolumna.IndeksKolumny;
				sm.MapowanaKolumna = kolumna.NazwaKolumny;
				sm.MapowanaWartosc = null;
				kolumna.Zmapowana = true;
			}
			else if (e.Data.GetDataPresent(typeof(Segment)))
			{
				// Setting the kind to segment releases any column the node held before. If the
				// range dialog is cancelled, the start and end values the node already had are
				// kept.
				Segment segment = (Segment)e.Data.GetData(typeof(Segment).FullName);
				sm.RodzajMapowania = StrukturaModelu.RodzajMapowaniaEnum.segment;
				sm.IndeksMapowanegoObiektu = segment.IndeksSegmentu;
			
				ProjektAsystentaImportu_ZakresSegmentu zakres = new ProjektAsystentaImportu_ZakresSegmentu(segment.WartoscSegmentu);
				if (zakres.ShowDialog() == DialogResult.OK)
				{
					if (zakres.Fragment)
					{
						sm.IndeksStartowySegmentu = zakres.FragmentOd;
						sm.IndeksKoncowySegmentu = zakres.FragmentDo;
					}
					else
					{
						sm.IndeksStartowySegmentu = -1;
						sm.IndeksKoncowySegmentu = -1;
					}
				}				
				
				sm.MapowanaKolumna = null;
				// Positions are 1-based and inclusive. Example: a fragment from 2 to 3 of "XYZW"
				// gives Substring(1, 2), which is "YZ"; start and end of -1 mean the whole
				// segment.
				sm.MapowanaWartosc = sm.IndeksStartowySegmentu == -1 && sm.IndeksKoncowySegmentu == -1 ? segment.WartoscSegmentu : 
									segment.WartoscSegmentu.Substring(sm.IndeksStartowySegmentu - 1, sm.IndeksKoncowySegmentu - sm.IndeksStartowySegmentu + 1);
					
			}

			lbListaKolumn.Refresh();
			tvWymiary.Refresh();
		}

		/// <summary>
		/// Accepts a drop only inside a node, and only for Kolumna or Segment data. The type is
		/// checked by FullName, matching the key used by GetData in the drop handler.
		/// </summary>
		private void tvWymiary_DragOver(object sender, DragEventArgs e)
		{
			e.Effect = DragDropEffects.None;
			if ( tvWymiary.DropPosition.Position == NodePosition.Inside && 
				(e.Data.GetDataPresent(typeof(Kolumna).FullName) || e.Data.GetDataPresent(typeof(Segment).FullName))
			)
					e.Effect = e.AllowedEffect;
		}

		/// <summary>
		/// Each unmap button is enabled only for the kind it clears. When no node was hit, both are
		/// disabled; UstalKontekst relies on this.
		/// </summary>
		private void tvWymiary_NodeMouseClick(object sender, TreeNodeAdvMouseEventArgs e)
		{
			if (e.Node != null)
			{
				StrukturaModelu sm = (StrukturaModelu)e.Node.Tag;
				bOdmapuj.Enabled = sm != null && sm.RodzajMapowania == StrukturaModelu.RodzajMapowaniaEnum.kolumna;
				bOdmapujSegment.Enabled = sm != null && sm.RodzajMapowania == StrukturaModelu.RodzajMapowaniaEnum.segment;
			}
			else
			{
				bOdmapuj.Enabled = false;
				bOdmapujSegment.Enabled = false;
			}
		}

		/// <summary>
		/// Reacts only to a double-click on the value cell. OK starts a fresh constant mapping
		/// holding the entered text; cancel leaves the node unchanged. The tree is refreshed either
		/// way.
		/// </summary>
		private void tvWymiary_NodeMouseDoubleClick(object sender, TreeNodeAdvMouseEventArgs e)
		{
			if (e.Control == ntbMapowaniaWartosc)
			{
				StrukturaModelu smRoot = (StrukturaModelu)e.Node.Tag;
				MireMex.Dialogs.InputForm input = new MireMex.Dialogs.InputForm(MenadzerJezykow.Instance.GetMsg(this, "Wartosc"));
				if (input.ShowDialog() == DialogResult.OK)
				{
					smRoot.ResetujMapowanie(StrukturaModelu.RodzajMapowaniaEnum.wartoscStala);
					smRoot.MapowanaWartosc = input.Value;
				}
				tvWymiary.Refresh();
			}
		}

		private void lbListaKolumn_MouseDown(object sender, MouseEventArgs e)
		{
			if (lbListaKolumn.SelectedItem != null)
			{
                // A column already mapped to any node is not dragged again, so one column cannot
                // be dropped onto two nodes this way.
                if (!ZnajdzKolumne(null, ((Kolumna)lbListaKolumn.SelectedItem).IndeksKolumny))
                    lbListaKolumn.DoDragDrop(lbListaKolumn.SelectedItem, DragDropEffects.Copy);
			}
		}

		private void lbListaSegmentow_MouseDown(object sender, MouseEventArgs e)
		{
			if (lbListaSegmentow.SelectedItem != null)
				lbListaSegmentow.DoDragDrop(lbListaSegmentow.SelectedItem, DragDropEffects.Copy);
		}

		/// <summary>
		/// Does the same as dropping the selected column onto the selected node. Both a column and
		/// a node must be selected, otherwise nothing happens.
		/// </summary>
		private void bMapuj_Click(object sender, EventArgs e)
		{
			if (lbListaKolumn.SelectedItem != null && tvWymiary.SelectedNode != null)
			{
				StrukturaModelu sm = (StrukturaModelu)tvWymiary.SelectedNode.Tag;
				Kolumna kolumna = (Kolumna)lbListaKolumn.SelectedItem;
				sm.RodzajMapowania = StrukturaModelu.RodzajMapowaniaEnum.kolumna;
				sm.IndeksMapowanegoObiektu = kolumna.IndeksKolumny;
				sm.MapowanaKolumna = kolumna.NazwaKolumny;
				sm.MapowanaWartosc = null;
				kolumna.Zmapowana = true;
				tvWymiary.Refresh();
				lbListaKolumn.Refresh();
			}
		}

		/// <summary>
		/// Acts only when the selected node maps a column; it is reset to brak.
		/// </summary>
		private void bOdmapuj_Click(object sender, EventArgs e)
		{
			if (tvWymiary.SelectedNode != null)
			{
				StrukturaModelu sm = (StrukturaModelu)tvWymiary.SelectedNode.Tag;
				if (sm.RodzajMapowania == StrukturaModelu.RodzajMapowaniaEnum.kolumna)
				{
					sm.ResetujMapowanie(StrukturaModelu.RodzajMapowaniaEnum.brak);
					tvWymiary.Refresh();
					lbListaKolumn.Refresh();
				}
			}
		}

		/// <summary>
		/// Does the same as dropping the selected segment onto the selected node, including the
		/// range dialog and the 1-based Substring.
		/// </summary>
		private void bMapujSegment_Click(object sender, EventArgs e)
		{
			if (lbListaSegmentow.SelectedItem != null && tvWymiary.SelectedNode != null)
			{
				StrukturaModelu sm = (StrukturaModelu)tvWymiary.SelectedNode.Tag;
				Segment segment = (Segment)lbListaSegmentow.SelectedItem;
				sm.RodzajMapowania = StrukturaModelu.RodzajMapowaniaEnum.segment;
				sm.IndeksMapowanegoObiektu = segment.IndeksSegmentu;

				ProjektAsystentaImportu_ZakresSegmentu zakres = new ProjektAsystentaImportu_ZakresSegmentu(segment.WartoscSegmentu);
				if (zakres.ShowDialog() == DialogResult.OK)
				{
					if (zakres.Fragment)
					{
						sm.IndeksStartowySegmentu = zakres.FragmentOd;
						sm.IndeksKoncowySegmentu = zakres.FragmentDo;
					}
					else
					{
						sm.IndeksStartowySegmentu = -1;
						sm.IndeksKoncowySegmentu = -1;
					}
				}

				sm.MapowanaKolumna = null;
				sm.MapowanaWartosc = sm.IndeksStartowySegmentu == -1 && sm.IndeksKoncowySegmentu == -1 ? segment.WartoscSegmentu :
									segment.WartoscSegmentu.Substring(sm.IndeksStartowySegmentu - 1, sm.IndeksKoncowySegmentu - sm.IndeksStartowySegmentu + 1);

				tvWymiary.Refresh();
			}
		}

		/// <summary>
		/// Acts only when the selected node maps a segment; it is reset to brak.
		/// </summary>
		private void bOdmapujSegment_Click(object sender, EventArgs e)
		{
			if (tvWymiary.SelectedNode != null)
			{
				StrukturaModelu sm = (StrukturaModelu)tvWymiary.SelectedNode.Tag;
				if (sm.RodzajMapowania == StrukturaModelu.RodzajMapowaniaEnum.segment)
				{
					sm.ResetujMapowanie(StrukturaModelu.RodzajMapowaniaEnum.brak);
					tvWymiary.Refresh();
				}
			}
		}

		/// <summary>
		/// Draws each column row by hand. Index -1 arrives when there is nothing to draw. The text
		/// is white on a selected row. Names always start 18 px from the left edge, so they line up
		/// whether or not the check icon is drawn.
		/// </summary>
		private void lbListaKolumn_DrawItem(object sender, DrawItemEventArgs e)
		{
			if (e.Index == -1)
				return;

			Kolumna kolumna = (Kolumna)lbListaKolumn.Items[e.Index];
			Brush brush = (e.State & DrawItemState.Selected) == DrawItemState.Selected ? Brushes.White : Brushes.Black;
			e.DrawBackground();

			if (kolumna.Zmapowana)
				e.Graphics.DrawImageUnscaled(Properties.Resources.accept, e.Bounds.Left + 2, e.Bounds.Top + 1);
			e.Graphics.DrawString(kolumna.NazwaKolumny, e.Font, brush, e.Bounds.Left + 18, e.Bounds.Top + 3);
		}

		/// <summary>
		/// Splits the tree's height between the two lists with a 23 px gap. Example: a tree height
		/// of 422 gives the column list (422 − 23) / 2 = 199, places the segment list 199 + 23
		/// below the column list's top, and gives it 422 − 199 − 23 = 200, so together they match
		/// the tree. Each pair of buttons sits 26 and 64 px below the top of its list.
		/// </summary>
		private void tabPage2_Resize(object sender, EventArgs e)
		{
			int wysokosc = tvWymiary.Size.Height;
			lbListaKolumn.Size = new Size(lbListaKolumn.Width, (wysokosc - 23) / 2);
			lNaglowekListySegmentow.Location = new Point(lNaglowekListySegmentow.Location.X, lbListaKolumn.Location.Y + lbListaKolumn.Size.Height + 7);
			lbListaSegmentow.Location = new Point(lbListaSegmentow.Location.X, lbListaKolumn.Location.Y + lbListaKolumn.Size.Height + 23);
			lbListaSegmentow.Size = new Size(lbListaSegmentow.Width, wysokosc - lbListaKolumn.Size.Height - 23);
			bMapuj.Location = new Point(bMapuj.Location.X, lbListaKolumn.Location.Y + 26);
			bOdmapuj.Location = new Point(bOdmapuj.Location.X, lbListaKolumn.Location.Y + 64);
			bMapujSegment.Location = new Point(bMapujSegment.Location.X, lbListaSegmentow.Location.Y + 26);
			bOdmapujSegment.Location = new Point(bOdmapujSegment.Location.X, lbListaSegmentow.Location.Y + 64);
		}

		/// <summary>
		/// Clears the flag on every column with the released index and repaints the list so the
		/// check icon disappears.
		/// </summary>
		private void sm_KolumnaRelease(int indeksKolumny)
		{
			foreach (Kolumna kolumna in lbListaKolumn.Items)
				if (kolumna.IndeksKolumny == indeksKolumny)
					kolumna.Zmapowana = false;
			lbListaKolumn.Refresh();
		}

        /// <summary>
        /// Searches depth-first from the roots when nd is null. It returns true as soon as any node
        /// maps the given column index.
        /// </summary>
        private bool ZnajdzKolumne(Node nd, int indeksKolumny)
        {
            // przeszukiwanie drzewa 
            if (nd == null)
            {
                foreach (Node nodeChild in ((TreeModel)tvWymiary.Model).Nodes)
                {
                    Node nodeChildPomoc = nodeChild;
                    if (ZnajdzKolumne(nodeChildPomoc, indeksKolumny))
                        return true;
                }
            }
            else
            {
                StrukturaModelu sm = (StrukturaModelu)nd;
                if (sm.RodzajMapowania == StrukturaModelu.RodzajMapowaniaEnum.kolumna && sm.IndeksMapowanegoObiektu == indeksKolumny)
                    return true;

                foreach (Node nodeChild in sm.Nodes)
                {
                    Node nodeChildPomoc = nodeChild;
                    if (ZnajdzKolumne(nodeChildPomoc, indeksKolumny))
                        return true;
                }
            }
            return false;
        }

		private void cbMapujNazwePliku_CheckedChanged(object sender, EventArgs e)
		{
			// The split option and the separator box are usable only while file-name mapping is
			// on; the designer starts both disabled.
			cbNazwaPlikuDzielonaNaSegmenty.Enabled = cbMapujNazwePliku.Checked;
			tbZnakPodzialuNaSegmenty.Enabled = cbMapujNazwePliku.Checked;
		}

		/// <summary>
		/// Also called from the constructor. It gives page two the size of page one and places the
		/// separator box at the right edge of the widest checkbox. The decimal-symbol label goes 20
		/// px to the right of that box, and its radio buttons are indented 10 px under it.
		/// </summary>
		private void ProjektAsystentaImportu_ResizeEnd(object sender, EventArgs e)
		{
			tabPage1.Visible = kontekst == Kontekst.Krok1;
			tabPage2.Visible = kontekst == Kontekst.Krok2;

			tabPage2.Width = tabPage1.Width;
			tabPage2.Height = tabPage1.Height;

			int r = cbWierszeNaglowka.Left + cbWierszeNaglowka.Width;
			r = Math.Max(r, cbMapujNazwePliku.Left + cbMapujNazwePliku.Width);
			r = Math.Max(r, cbNazwaPlikuDzielonaNaSegmenty.Left + cbNazwaPlikuDzielonaNaSegmenty.Width);
			r = Math.Max(r, cbArchiwizujPliki.Left + cbArchiwizujPliki.Width);

			tbZnakPodzialuNaSegmenty.Left = r;
			lSymbolZnakuDziesietnego.Left = tbZnakPodzialuNaSegmenty.Left + tbZnakPodzialuNaSegmenty.Width + 20;
			rbZnakDziesietnyPrzecinek.Left = lSymbolZnakuDziesietnego.Left + 10;
			rbZnakDziesietnyKropka.Left = lSymbolZnakuDziesietnego.Left + 10;
		}

		/// <summary>
		/// Container for designer components; Dispose releases it when it is not null.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Builds all the controls. The tree's node controls read StrukturaModelu properties by
		/// DataPropertyName: Ikona, NazwaObiektu, MapowanaKolumna, MapowanaWartosc and
		/// RodzajMapowaniaString. Only the mapping-kind combo can be edited in place (EditOnClick);
		/// the three text cells have EditEnabled set to false.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.bPrev = new System.Windows.Forms.Button();
			this.bNext = new System.Windows.Forms.Button();
			this.panel2 = new System.Windows.Forms.Panel();
			this.lOpisKroku = new System.Windows.Forms.Label();
			this.lKrok = new System.Windows.Forms.Label();
			this.tcNazwa = new Aga.Controls.Tree.TreeColumn();
			this.tcMapowanaKolumna = new Aga.Controls.Tree.TreeColumn();
			this.tcMapowanaWartosc = new Aga.Controls.Tree.TreeColumn();
			this.tcRodzajMapowania = new Aga.Controls.Tree.TreeColumn();
			this.niIkona = new Aga.Controls.Tree.NodeControls.NodeIcon();
			this.ntbNazwa = new Aga.Controls.Tree.NodeControls.NodeTextBox();
			this.ntbMapowanaKolumna = new Aga.Controls.Tree.NodeControls.NodeTextBox();
			this.ntbMapowaniaWartosc = new Aga.Controls.Tree.NodeControls.NodeTextBox();
			this.ncbRodzajMapowania = new Aga.Controls.Tree.NodeControls.NodeComboBox();
			this.panel3 = new System.Windows.Forms.Panel();
			this.wizardPages = new MireMex.Kontrolki.WizardPages();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.lSymbolZnakuDziesietnego = new System.Windows.Forms.Label();
			this.tbZnakPodzialuNaSegmenty = new System.Windows.Forms.TextBox();
			this.rbZnakDziesietnyPrzecinek = new System.Windows.Forms.RadioButton();
			this.rbZnakDziesietnyKropka = new System.Windows.Forms.RadioButton();
			this.cbNazwaPlikuDzielonaNaSegmenty = new System.Windows.Forms.CheckBox();
			this.cbMapujNazwePliku = new System.Windows.Forms.CheckBox();
			this.cbArchiwizujPliki = new System.Windows.Forms.CheckBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.btWyborKataloguZrodlowego = new MireMex.Kontrolki.szButton();
			this.cbWierszeNaglowka = new System.Windows.Forms.CheckBox();
			this.tbKatalogZrodlowy = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.tbOpisProjektu = new System.Windows.Forms.TextBox();
			this.tbNazwaProjektu = new System.Windows.Forms.TextBox();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.bOdmapujSegment = new System.Windows.Forms.Button();
			this.lListaKolumnPliku = new System.Windows.Forms.Label();
			this.bMapujSegment = new System.Windows.Forms.Button();
			this.lbListaKolumn = new System.Windows.Forms.ListBox();
			this.lbListaSegmentow = new System.Windows.Forms.ListBox();
			this.lStrukturaModelu = new System.Windows.Forms.Label();
			this.lNaglowekListySegmentow = new System.Windows.Forms.Label();
			this.tvWymiary = new Aga.Controls.Tree.TreeViewAdv();
			this.bOdmapuj = new System.Windows.Forms.Button();
			this.bMapuj = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.wizardPages.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.White;
			this.panel1.Controls.Add(this.bPrev);
			this.panel1.Controls.Add(this.bNext);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 522);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(600, 45);
			this.panel1.TabIndex = 10;
			// 
			// bPrev
			// 
			this.bPrev.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.bPrev.Location = new System.Drawing.Point(382, 10);
			this.bPrev.Name = "bPrev";
			this.bPrev.Size = new System.Drawing.Size(100, 23);
			this.bPrev.TabIndex = 1;
			this.bPrev.Text = "Anuluj";
			this.bPrev.UseVisualStyleBackColor = true;
			this.bPrev.Click += new System.EventHandler(this.bPrev_Click);
			// 
			// bNext
			// 
			this.bNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.bNext.Location = new System.Drawing.Point(488, 10);
			this.bNext.Name = "bNext";
			this.bNext.Size = new System.Drawing.Size(100, 23);
			this.bNext.TabIndex = 0;
			this.bNext.Text = "Dalej";
			this.bNext.UseVisualStyleBackColor = true;
			this.bNext.Click += new System.EventHandler(this.bNext_Click);
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.White;
			this.panel2.Controls.Add(this.lOpisKroku);
			this.panel2.Controls.Add(this.lKrok);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(600, 45);
			this.panel2.TabIndex = 11;
			// 
			// lOpisKroku
			// 
			this.lOpisKroku.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.lOpisKroku.Location = new System.Drawing.Point(188, 0);
			this.lOpisKroku.Name = "lOpisKroku";
			this.lOpisKroku.Size = new System.Drawing.Size(409, 45);
			this.lOpisKroku.TabIndex = 1;
			this.lOpisKroku.Text = "Dane podstawowe";
			this.lOpisKroku.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lKrok
			// 
			this.lKrok.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lKrok.ForeColor = System.Drawing.Color.CornflowerBlue;
			this.lKrok.Location = new System.Drawing.Point(0, 0);
			this.lKrok.Name = "lKrok";
			this.lKrok.Size = new System.Drawing.Size(182, 45);
			this.lKrok.TabIndex = 0;
			this.lKrok.Text = "Krok 1 z 2";
			this.lKrok.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tcNazwa
			// 
			this.tcNazwa.Header = "Nazwa";
			this.tcNazwa.SortOrder = System.Windows.Forms.SortOrder.None;
			this.tcNazwa.TooltipText = null;
			this.tcNazwa.Width = 90;
			// 
			// tcMapowanaKolumna
			// 
			this.tcMapowanaKolumna.Header = "Mapowana kolumna";
			this.tcMapowanaKolumna.SortOrder = System.Windows.Forms.SortOrder.None;
			this.tcMapowanaKolumna.TooltipText = null;
			this.tcMapowanaKolumna.Width = 91;
			// 
			// tcMapowanaWartosc
			// 
			this.tcMapowanaWartosc.Header = "Mapowana wartość";
			this.tcMapowanaWartosc.SortOrder = System.Windows.Forms.SortOrder.None;
			this.tcMapowanaWartosc.TooltipText = null;
			this.tcMapowanaWartosc.Width = 91;
			// 
			// tcRodzajMapowania
			// 
			this.tcRodzajMapowania.Header = "Rodzaj mapowania";
			this.tcRodzajMapowania.SortOrder = System.Windows.Forms.SortOrder.None;
			this.tcRodzajMapowania.TooltipText = null;
			this.tcRodzajMapowania.Width = 91;
			// 
			// niIkona
			// 
			this.niIkona.DataPropertyName = "Ikona";
			this.niIkona.LeftMargin = 1;
			this.niIkona.ParentColumn = this.tcNazwa;
			// 
			// ntbNazwa
			// 
			this.ntbNazwa.DataPropertyName = "NazwaObiektu";
			this.ntbNazwa.EditEnabled = false;
			this.ntbNazwa.IncrementalSearchEnabled = true;
			this.ntbNazwa.LeftMargin = 3;
			this.ntbNazwa.ParentColumn = this.tcNazwa;
			// 
			// ntbMapowanaKolumna
			// 
			this.ntbMapowanaKolumna.DataPropertyName = "MapowanaKolumna";
			this.ntbMapowanaKolumna.EditEnabled = false;
			this.ntbMapowanaKolumna.IncrementalSearchEnabled = true;
			this.ntbMapowanaKolumna.LeftMargin = 3;
			this.ntbMapowanaKolumna.ParentColumn = this.tcMapowanaKolumna;
			// 
			// ntbMapowaniaWartosc
			// 
			this.ntbMapowaniaWartosc.DataPropertyName = "MapowanaWartosc";
			this.ntbMapowaniaWartosc.EditEnabled = false;
			this.ntbMapowaniaWartosc.IncrementalSearchEnabled = true;
			this.ntbMapowaniaWartosc.LeftMargin = 3;
			this.ntbMapowaniaWartosc.ParentColumn = this.tcMapowanaWartosc;
			// 
			// ncbRodzajMapowania
			// 
			this.ncbRodzajMapowania.DataPropertyName = "RodzajMapowaniaString";
			this.ncbRodzajMapowania.DropDownItems.Add("Wartość stała");
			this.ncbRodzajMapowania.DropDownItems.Add("Pytanie");
			this.ncbRodzajMapowania.DropDownItems.Add("Kolumna");
			this.ncbRodzajMapowania.EditOnClick = true;
			this.ncbRodzajMapowania.IncrementalSearchEnabled = true;
			this.ncbRodzajMapowania.LeftMargin = 3;
			this.ncbRodzajMapowania.ParentColumn = this.tcRodzajMapowania;
			// 
			// panel3
			// 
			this.panel3.BackColor = System.Drawing.Color.CornflowerBlue;
			this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel3.Location = new System.Drawing.Point(0, 520);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(600, 2);
			this.panel3.TabIndex = 19;
			// 
			// wizardPages
			// 
			this.wizardPages.Controls.Add(this.tabPage1);
			this.wizardPages.Controls.Add(this.tabPage2);
			this.wizardPages.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizardPages.Location = new System.Drawing.Point(0, 45);
			this.wizardPages.Name = "wizardPages";
			this.wizardPages.SelectedIndex = 0;
			this.wizardPages.Size = new System.Drawing.Size(600, 475);
			this.wizardPages.TabIndex = 20;
			// 
			// tabPage1
			// 
			this.tabPage1.BackColor = System.Drawing.SystemColors.Control;
			this.tabPage1.Controls.Add(this.lSymbolZnakuDziesietnego);
			this.tabPage1.Controls.Add(this.tbZnakPodzialuNaSegmenty);
			this.tabPage1.Controls.Add(this.rbZnakDziesietnyPrzecinek);
			this.tabPage1.Controls.Add(this.rbZnakDziesietnyKropka);
			this.tabPage1.Controls.Add(this.cbNazwaPlikuDzielonaNaSegmenty);
			this.tabPage1.Controls.Add(this.cbMapujNazwePliku);
			this.tabPage1.Controls.Add(this.cbArchiwizujPliki);
			this.tabPage1.Controls.Add(this.label2);
			this.tabPage1.Controls.Add(this.label1);
			this.tabPage1.Controls.Add(this.btWyborKataloguZrodlowego);
			this.tabPage1.Controls.Add(this.cbWierszeNaglowka);
			this.tabPage1.Controls.Add(this.tbKatalogZrodlowy);
			this.tabPage1.Controls.Add(this.label3);
			this.tabPage1.Controls.Add(this.tbOpisProjektu);
			this.tabPage1.Controls.Add(this.tbNazwaProjektu);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(592, 449);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Krok 1";
			// 
			// lSymbolZnakuDziesietnego
			// 
			this.lSymbolZnakuDziesietnego.AutoSize = true;
			this.lSymbolZnakuDziesietnego.BackColor = System.Drawing.Color.Transparent;
			this.lSymbolZnakuDziesietnego.Location = new System.Drawing.Point(379, 359);
			this.lSymbolZnakuDziesietnego.Name = "lSymbolZnakuDziesietnego";
			this.lSymbolZnakuDziesietnego.Size = new System.Drawing.Size(138, 13);
			this.lSymbolZnakuDziesietnego.TabIndex = 46;
			this.lSymbolZnakuDziesietnego.Text = "Symbol znaku dziesiętnego:";
			// 
			// tbZnakPodzialuNaSegmenty
			// 
			this.tbZnakPodzialuNaSegmenty.Enabled = false;
			this.tbZnakPodzialuNaSegmenty.Location = new System.Drawing.Point(295, 402);
			this.tbZnakPodzialuNaSegmenty.Name = "tbZnakPodzialuNaSegmenty";
			this.tbZnakPodzialuNaSegmenty.Size = new System.Drawing.Size(22, 20);
			this.tbZnakPodzialuNaSegmenty.TabIndex = 45;
			this.tbZnakPodzialuNaSegmenty.Text = "_";
			// 
			// rbZnakDziesietnyPrzecinek
			// 
			this.rbZnakDziesietnyPrzecinek.AutoSize = true;
			this.rbZnakDziesietnyPrzecinek.Checked = true;
			this.rbZnakDziesietnyPrzecinek.Location = new System.Drawing.Point(396, 378);
			this.rbZnakDziesietnyPrzecinek.Name = "rbZnakDziesietnyPrzecinek";
			this.rbZnakDziesietnyPrzecinek.Size = new System.Drawing.Size(106, 17);
			this.rbZnakDziesietnyPrzecinek.TabIndex = 1;
			this.rbZnakDziesietnyPrzecinek.TabStop = true;
			this.rbZnakDziesietnyPrzecinek.Text = "znak przecinka: ,";
			this.rbZnakDziesietnyPrzecinek.UseVisualStyleBackColor = true;
			// 
			// rbZnakDziesietnyKropka
			// 
			this.rbZnakDziesietnyKropka.AutoSize = true;
			this.rbZnakDziesietnyKropka.Location = new System.Drawing.Point(396, 398);
			this.rbZnakDziesietnyKropka.Name = "rbZnakDziesietnyKropka";
			this.rbZnakDziesietnyKropka.Size = new System.Drawing.Size(89, 17);
			this.rbZnakDziesietnyKropka.TabIndex = 0;
			this.rbZnakDziesietnyKropka.Text = "znak kropki: .";
			this.rbZnakDziesietnyKropka.UseVisualStyleBackColor = true;
			// 
			// cbNazwaPlikuDzielonaNaSegmenty
			// 
			this.cbNazwaPlikuDzielonaNaSegmenty.AutoSize = true;
			this.cbNazwaPlikuDzielonaNaSegmenty.Enabled = false;
			this.cbNazwaPlikuDzielonaNaSegmenty.Location = new System.Drawing.Point(24, 404);
			this.cbNazwaPlikuDzielonaNaSegmenty.Name = "cbNazwaPlikuDzielonaNaSegmenty";
			this.cbNazwaPlikuDzielonaNaSegmenty.Size = new System.Drawing.Size(269, 17);
			this.cbNazwaPlikuDzielonaNaSegmenty.TabIndex = 44;
			this.cbNazwaPlikuDzielonaNaSegmenty.Text = "Nazwa pliku jest podzielona na segmenty wg znaku";
			this.cbNazwaPlikuDzielonaNaSegmenty.UseVisualStyleBackColor = true;
			// 
			// cbMapujNazwePliku
			// 
			this.cbMapujNazwePliku.AutoSize = true;
			this.cbMapujNazwePliku.Location = new System.Drawing.Point(6, 381);
			this.cbMapujNazwePliku.Name = "cbMapujNazwePliku";
			this.cbMapujNazwePliku.Size = new System.Drawing.Size(162, 17);
			this.cbMapujNazwePliku.TabIndex = 43;
			this.cbMapujNazwePliku.Text = "Mapuj fragmenty nazwy pliku";
			this.cbMapujNazwePliku.UseVisualStyleBackColor = true;
			this.cbMapujNazwePliku.CheckedChanged += new System.EventHandler(this.cbMapujNazwePliku_CheckedChanged);
			// 
			// cbArchiwizujPliki
			// 
			this.cbArchiwizujPliki.AutoSize = true;
			this.cbArchiwizujPliki.Location = new System.Drawing.Point(6, 427);
			this.cbArchiwizujPliki.Name = "cbArchiwizujPliki";
			this.cbArchiwizujPliki.Size = new System.Drawing.Size(220, 17);
			this.cbArchiwizujPliki.TabIndex = 42;
			this.cbArchiwizujPliki.Text = "Archiwizuj pliki w podkatalogu 'Archiwum'";
			this.cbArchiwizujPliki.UseVisualStyleBackColor = true;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Location = new System.Drawing.Point(3, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 13);
			this.label2.TabIndex = 35;
			this.label2.Text = "Opis projektu:";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Location = new System.Drawing.Point(3, 3);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(84, 13);
			this.label1.TabIndex = 33;
			this.label1.Text = "Nazwa projektu:";
			// 
			// btWyborKataloguZrodlowego
			// 
			this.btWyborKataloguZrodlowego.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btWyborKataloguZrodlowego.BackColor = System.Drawing.Color.Black;
			this.btWyborKataloguZrodlowego.BackgroundImage = global::MireMex.Properties.Resources.ProjektAsystenteImportu_btWyborKataloguZrodlowego;
			this.btWyborKataloguZrodlowego.BackgroundImageInactive = null;
			this.btWyborKataloguZrodlowego.Location = new System.Drawing.Point(565, 331);
			this.btWyborKataloguZrodlowego.MaximumSize = new System.Drawing.Size(999999, 21);
			this.btWyborKataloguZrodlowego.MinimumSize = new System.Drawing.Size(1, 21);
			this.btWyborKataloguZrodlowego.Name = "btWyborKataloguZrodlowego";
			this.btWyborKataloguZrodlowego.Size = new System.Drawing.Size(21, 21);
			this.btWyborKataloguZrodlowego.TabIndex = 40;
			this.btWyborKataloguZrodlowego.Transparent = true;
			this.btWyborKataloguZrodlowego.Click += new System.EventHandler(this.btWyborKataloguZrodlowego_Click);
			// 
			// cbWierszeNaglowka
			// 
			this.cbWierszeNaglowka.AutoSize = true;
			this.cbWierszeNaglowka.Location = new System.Drawing.Point(6, 358);
			this.cbWierszeNaglowka.Name = "cbWierszeNaglowka";
			this.cbWierszeNaglowka.Size = new System.Drawing.Size(283, 17);
			this.cbWierszeNaglowka.TabIndex = 39;
			this.cbWierszeNaglowka.Text = "Pliki źródłowe zawierają wiersze z nagłówkami kolumn";
			this.cbWierszeNaglowka.UseVisualStyleBackColor = true;
			// 
			// tbKatalogZrodlowy
			// 
			this.tbKatalogZrodlowy.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tbKatalogZrodlowy.Location = new System.Drawing.Point(6, 332);
			this.tbKatalogZrodlowy.Name = "tbKatalogZrodlowy";
			this.tbKatalogZrodlowy.Size = new System.Drawing.Size(553, 20);
			this.tbKatalogZrodlowy.TabIndex = 38;
			this.tbKatalogZrodlowy.Click += new System.EventHandler(this.tbKatalogZrodlowy_Click);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.BackColor = System.Drawing.Color.Transparent;
			this.label3.Location = new System.Drawing.Point(3, 314);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(92, 13);
			this.label3.TabIndex = 37;
			this.label3.Text = "Katalog źródłowy:";
			// 
			// tbOpisProjektu
			// 
			this.tbOpisProjektu.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tbOpisProjektu.Location = new System.Drawing.Point(6, 66);
			this.tbOpisProjektu.Multiline = true;
			this.tbOpisProjektu.Name = "tbOpisProjektu";
			this.tbOpisProjektu.Size = new System.Drawing.Size(644, 245);
			this.tbOpisProjektu.TabIndex = 36;
			// 
			// tbNazwaProjektu
			// 
			this.tbNazwaProjektu.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tbNazwaProjektu.Location = new System.Drawing.Point(6, 21);
			this.tbNazwaProjektu.Name = "tbNazwaProjektu";
			this.tbNazwaProjektu.Size = new System.Drawing.Size(580, 20);
			this.tbNazwaProjektu.TabIndex = 34;
			this.tbNazwaProjektu.TextChanged += new System.EventHandler(this.tbNazwaProjektu_TextChanged);
			// 
			// tabPage2
			// 
			this.tabPage2.BackColor = System.Drawing.SystemColors.Control;
			this.tabPage2.Controls.Add(this.bOdmapujSegment);
			this.tabPage2.Controls.Add(this.lListaKolumnPliku);
			this.tabPage2.Controls.Add(this.bMapujSegment);
			this.tabPage2.Controls.Add(this.lbListaKolumn);
			this.tabPage2.Controls.Add(this.lbListaSegmentow);
			this.tabPage2.Controls.Add(this.lStrukturaModelu);
			this.tabPage2.Controls.Add(this.lNaglowekListySegmentow);
			this.tabPage2.Controls.Add(this.tvWymiary);
			this.tabPage2.Controls.Add(this.bOdmapuj);
			this.tabPage2.Controls.Add(this.bMapuj);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage2.Size = new System.Drawing.Size(592, 449);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "Krok 2";
			// 
			// bOdmapujSegment
			// 
			this.bOdmapujSegment.Image = global::MireMex.Properties.Resources.ProjektAsystenteImportu_bOdmapujSegment;
			this.bOdmapujSegment.Location = new System.Drawing.Point(178, 314);
			this.bOdmapujSegment.Name = "bOdmapujSegment";
			this.bOdmapujSegment.Size = new System.Drawing.Size(35, 32);
			this.bOdmapujSegment.TabIndex = 63;
			this.bOdmapujSegment.UseVisualStyleBackColor = true;
			this.bOdmapujSegment.Click += new System.EventHandler(this.bOdmapujSegment_Click);
			// 
			// lListaKolumnPliku
			// 
			this.lListaKolumnPliku.AutoSize = true;
			this.lListaKolumnPliku.BackColor = System.Drawing.Color.Transparent;
			this.lListaKolumnPliku.Location = new System.Drawing.Point(3, 3);
			this.lListaKolumnPliku.Name = "lListaKolumnPliku";
			this.lListaKolumnPliku.Size = new System.Drawing.Size(105, 13);
			this.lListaKolumnPliku.TabIndex = 0;
			this.lListaKolumnPliku.Text = "Lista kolumn w pliku:";
			// 
			// bMapujSegment
			// 
			this.bMapujSegment.Image = global::MireMex.Properties.Resources.ProjektAsystenteImportu_bMapujSegment;
			this.bMapujSegment.Location = new System.Drawing.Point(178, 276);
			this.bMapujSegment.Name = "bMapujSegment";
			this.bMapujSegment.Size = new System.Drawing.Size(35, 32);
			this.bMapujSegment.TabIndex = 62;
			this.bMapujSegment.UseVisualStyleBackColor = true;
			this.bMapujSegment.Click += new System.EventHandler(this.bMapujSegment_Click);
			// 
			// lbListaKolumn
			// 
			this.lbListaKolumn.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.lbListaKolumn.FormattingEnabled = true;
			this.lbListaKolumn.IntegralHeight = false;
			this.lbListaKolumn.ItemHeight = 18;
			this.lbListaKolumn.Location = new System.Drawing.Point(6, 21);
			this.lbListaKolumn.Name = "lbListaKolumn";
			this.lbListaKolumn.Size = new System.Drawing.Size(166, 205);
			this.lbListaKolumn.TabIndex = 1;
			this.lbListaKolumn.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbListaKolumn_DrawItem);
			this.lbListaKolumn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lbListaKolumn_MouseDown);
			// 
			// lbListaSegmentow
			// 
			this.lbListaSegmentow.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left)));
			this.lbListaSegmentow.FormattingEnabled = true;
			this.lbListaSegmentow.IntegralHeight = false;
			this.lbListaSegmentow.Location = new System.Drawing.Point(6, 251);
			this.lbListaSegmentow.Name = "lbListaSegmentow";
			this.lbListaSegmentow.Size = new System.Drawing.Size(166, 192);
			this.lbListaSegmentow.TabIndex = 61;
			this.lbListaSegmentow.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lbListaSegmentow_MouseDown);
			// 
			// lStrukturaModelu
			// 
			this.lStrukturaModelu.AutoSize = true;
			this.lStrukturaModelu.BackColor = System.Drawing.Color.Transparent;
			this.lStrukturaModelu.Location = new System.Drawing.Point(216, 3);
			this.lStrukturaModelu.Name = "lStrukturaModelu";
			this.lStrukturaModelu.Size = new System.Drawing.Size(90, 13);
			this.lStrukturaModelu.TabIndex = 2;
			this.lStrukturaModelu.Text = "Struktura modelu:";
			// 
			// lNaglowekListySegmentow
			// 
			this.lNaglowekListySegmentow.AutoSize = true;
			this.lNaglowekListySegmentow.BackColor = System.Drawing.Color.Transparent;
			this.lNaglowekListySegmentow.Location = new System.Drawing.Point(3, 233);
			this.lNaglowekListySegmentow.Name = "lNaglowekListySegmentow";
			this.lNaglowekListySegmentow.Size = new System.Drawing.Size(161, 13);
			this.lNaglowekListySegmentow.TabIndex = 60;
			this.lNaglowekListySegmentow.Text = "Lista segmentów w nazwie pliku:";
			// 
			// tvWymiary
			// 
			this.tvWymiary.AllowDrop = true;
			this.tvWymiary.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tvWymiary.BackColor = System.Drawing.SystemColors.Window;
			this.tvWymiary.Columns.Add(this.tcNazwa);
			this.tvWymiary.Columns.Add(this.tcMapowanaKolumna);
			this.tvWymiary.Columns.Add(this.tcMapowanaWartosc);
			this.tvWymiary.Columns.Add(this.tcRodzajMapowania);
			this.tvWymiary.CurrentNode = null;
			this.tvWymiary.Cursor = System.Windows.Forms.Cursors.Default;
			this.tvWymiary.DefaultToolTipProvider = null;
			this.tvWymiary.DragDropMarkColor = System.Drawing.Color.Black;
			this.tvWymiary.LineColor = System.Drawing.SystemColors.ControlDark;
			this.tvWymiary.Location = new System.Drawing.Point(219, 21);
			this.tvWymiary.Model = null;
			this.tvWymiary.Name = "tvWymiary";
			this.tvWymiary.NodeControls.Add(this.niIkona);
			this.tvWymiary.NodeControls.Add(this.ntbNazwa);
			this.tvWymiary.NodeControls.Add(this.ntbMapowanaKolumna);
			this.tvWymiary.NodeControls.Add(this.ntbMapowaniaWartosc);
			this.tvWymiary.NodeControls.Add(this.ncbRodzajMapowania);
			this.tvWymiary.SelectedNode = null;
			this.tvWymiary.Size = new System.Drawing.Size(367, 422);
			this.tvWymiary.TabIndex = 57;
			this.tvWymiary.Text = "treeViewAdv1";
			this.tvWymiary.UseColumns = true;
			this.tvWymiary.NodeMouseClick += new System.EventHandler<Aga.Controls.Tree.TreeNodeAdvMouseEventArgs>(this.tvWymiary_NodeMouseClick);
			this.tvWymiary.NodeMouseDoubleClick += new System.EventHandler<Aga.Controls.Tree.TreeNodeAdvMouseEventArgs>(this.tvWymiary_NodeMouseDoubleClick);
			this.tvWymiary.DragDrop += new System.Windows.Forms.DragEventHandler(this.tvWymiary_DragDrop);
			this.tvWymiary.DragOver += new System.Windows.Forms.DragEventHandler(this.tvWymiary_DragOver);
			this.tvWymiary.Resize += new System.EventHandler(this.tvWymiary_Resize);
			// 
			// bOdmapuj
			// 
			this.bOdmapuj.Image = global::MireMex.Properties.Resources.ProjektAsystenteImportu_bOdmapuj;
			this.bOdmapuj.Location = new System.Drawing.Point(178, 83);
			this.bOdmapuj.Name = "bOdmapuj";
			this.bOdmapuj.Size = new System.Drawing.Size(35, 32);
			this.bOdmapuj.TabIndex = 59;
			this.bOdmapuj.UseVisualStyleBackColor = true;
			this.bOdmapuj.Click += new System.EventHandler(this.bOdmapuj_Click);
			// 
			// bMapuj
			// 
			this.bMapuj.Image = global::MireMex.Properties.Resources.ProjektAsystenteImportu_bMapuj;
			this.bMapuj.Location = new System.Drawing.Point(178, 45);
			this.bMapuj.Name = "bMapuj";
			this.bMapuj.Size = new System.Drawing.Size(35, 32);
			this.bMapuj.TabIndex = 58;
			this.bMapuj.UseVisualStyleBackColor = true;
			this.bMapuj.Click += new System.EventHandler(this.bMapuj_Click);
			// 
			// ProjektAsystentaImportu
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(600, 567);
			this.Controls.Add(this.wizardPages);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Name = "ProjektAsystentaImportu";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Asystent importu - projekt";
			this.ResizeEnd += new System.EventHandler(this.ProjektAsystentaImportu_ResizeEnd);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.wizardPages.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage1.PerformLayout();
			this.tabPage2.ResumeLayout(false);
			this.tabPage2.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label lOpisKroku;
		private System.Windows.Forms.Label lKrok;
		private System.Windows.Forms.Button bPrev;
		private System.Windows.Forms.Button bNext;
		/// <summary>
		/// Holds Kolumna items and is drawn by lbListaKolumn_DrawItem; it is refilled on each move
		/// to step two.
		/// </summary>
		private System.Windows.Forms.ListBox lbListaKolumn;
		private System.Windows.Forms.Label lListaKolumnPliku;
		private System.Windows.Forms.Label lStrukturaModelu;
		/// <summary>
		/// Its Model is a TreeModel of StrukturaModelu nodes, assigned in PrzejdzDoKroku2. It is
		/// null before the first move to step two.
		/// </summary>
		private Aga.Controls.Tree.TreeViewAdv tvWymiary;
		private Aga.Controls.Tree.TreeColumn tcNazwa;
		private Aga.Controls.Tree.TreeColumn tcMapowanaKolumna;
		private Aga.Controls.Tree.TreeColumn tcRodzajMapowania;
		private Aga.Controls.Tree.NodeControls.NodeIcon niIkona;
		private Aga.Controls.Tree.NodeControls.NodeTextBox ntbNazwa;
		private Aga.Controls.Tree.NodeControls.NodeTextBox ntbMapowanaKolumna;
		private Aga.Controls.Tree.NodeControls.NodeComboBox ncbRodzajMapowania;
		private System.Windows.Forms.Panel panel3;
		private Aga.Controls.Tree.TreeColumn tcMapowanaWartosc;
		private Aga.Controls.Tree.NodeControls.NodeTextBox ntbMapowaniaWartosc;
		private System.Windows.Forms.Button bMapuj;
		private System.Windows.Forms.Button bOdmapuj;
		/// <summary>
		/// Holds Segment items built from the sample file's name; it stays empty when file-name
		/// mapping is off.
		/// </summary>
		private System.Windows.Forms.ListBox lbListaSegmentow;
		private System.Windows.Forms.Label lNaglowekListySegmentow;
		private System.Windows.Forms.Button bOdmapujSegment;
		private System.Windows.Forms.Button bMapujSegment;
		private MireMex.Kontrolki.WizardPages wizardPages;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TextBox tbZnakPodzialuNaSegmenty;
		private System.Windows.Forms.CheckBox cbNazwaPlikuDzielonaNaSegmenty;
		private System.Windows.Forms.CheckBox cbMapujNazwePliku;
		private System.Windows.Forms.CheckBox cbArchiwizujPliki;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.RadioButton rbZnakDziesietnyPrzecinek;
		private System.Windows.Forms.RadioButton rbZnakDziesietnyKropka;
		private MireMex.Kontrolki.szButton btWyborKataloguZrodlowego;
		private System.Windows.Forms.CheckBox cbWierszeNaglowka;
		private System.Windows.Forms.TextBox tbKatalogZrodlowy;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox tbOpisProjektu;
		private System.Windows.Forms.TextBox tbNazwaProjektu;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.Label lSymbolZnakuDziesietnego;
    }
}
