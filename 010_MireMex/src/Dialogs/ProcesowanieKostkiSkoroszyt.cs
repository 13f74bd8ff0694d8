/*
 * Shows a dialog that lists the OLAP-backed models referenced by the active workbook as checkable
 * tree nodes, and refreshes the cubes of the checked ones. The constructor reads the workbook data
 * and builds the node list from unique server and identifier pairs, taking mappings first and then
 * sources. The Shown handler starts processing immediately when the list holds exactly one node.
 * The process handler walks the nodes and loads each model. It checks publication and licence
 * features, then publishes and processes the cube, and closes the dialog when done.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MireMex.Model;
using MireMex.Model.DaneSkoroszytu;
using MireMex.Model.Serwery;
using MireMex.Model.Zrodla;
using Serwery;
using Lib;
using LogObjects = Lib.LogObjects;
using Aga.Controls.Tree;
using Aga.Controls.Tree.NodeControls;
using Licencja;
using MireMex.Managers;

namespace MireMex.Dialogs
{
	using SerwerKostekLocalCube = MireMex.Model.Serwery.SerwerKostekLocalCube;
	using SerwerKostekAnalysisServices = MireMex.Model.Serwery.SerwerKostekAnalysisServices;
	using ISerwerDanych = MireMex.Model.Serwery.ISerwerDanych;
	public class ProcesowanieKostkiSkoroszyt : Form
	{
		public static readonly IManagerJezykow Lang = MenadzerJezykow.ForDialog(typeof(ProcesowanieKostkiSkoroszyt));

		private Label lWybierzModele;
		private Label lbProcesowanieKostki;
		private Panel panel1;
		private Button bProcesuj;
		private Button bAnuluj;
		private TreeViewAdv tvListaModeli;
		private NodeCheckBox nodeCheckBox1;
		private NodeTextBox nodeTextBox1;
		private Label lOpisModelu;
		private TextBox tbOpisModelu;
		private PictureBox pictureBox1;
		private IContainer components = null;

		public ProcesowanieKostkiSkoroszyt()
		{
			InitializeComponent();

			// Runs after InitializeComponent so that the controls it localizes already exist.
			MenadzerJezykow.Instance.ApplyForForm(this);

			DaneSkoroszytu daneSkoroszytu = MenadzerDanychSkoroszytu.Instance.Odczytaj(ModulStartowy.Connector.GetActiveWorkBook());


			TreeModel model = new TreeModel();

			// Maps each server object to the identifiers already added, so that every server and
			// identifier pair yields at most one node.
			Dictionary<ISerwerDanych, List<int>> mapowany = new Dictionary<ISerwerDanych, List<int>>();
			foreach (ZmapowanyMireMex zsz in daneSkoroszytu.ListaMapowan)
			{
				if (zsz.KostkaOLAP == null)
				{
					continue;
				}

				bool znaleziony = false;
				// A pair counts as already listed when any stored server matches by Porownaj and
				// its list holds the identifier. For example, two mappings with world 5 on the
				// same server produce one node.
				foreach (ISerwerDanych sd in mapowany.Keys)
				{
					if (sd.Porownaj(zsz.SerwerDanych) && mapowany[sd].Contains(zsz.IdentyfikatorSwiataZmiennych))
					{
						znaleziony = true;
						break;
					}
				}

				if (znaleziony)
				{
					continue;
				}

				if (!mapowany.ContainsKey(zsz.SerwerDanych)) mapowany.Add(zsz.SerwerDanych, new List<int>());
				mapowany[zsz.SerwerDanych].Add(zsz.IdentyfikatorSwiataZmiennych);

				model.Nodes.Add(new ListItem(zsz.SerwerDanych, zsz.NazwaSwiataZmiennych, zsz.IdentyfikatorSwiataZmiennych, true));
			}

			// Takes only ZrodloModel sources that have a cube. It shares the mapowany dictionary
			// with the mapping pass, so a source whose pair a mapping already added is skipped.
			foreach (IZrodlo iz in daneSkoroszytu.ListaZrodel.Values)
				if (iz is ZrodloModel && (iz as ZrodloModel).KostkaOLAP != null)
				{
					ZrodloModel model1 = iz as ZrodloModel;

					bool znaleziony = false;
					foreach (ISerwerDanych sd in mapowany.Keys)
					{
						if (sd.Porownaj(model1.SerwerDanych) && mapowany[sd].Contains(model1.Identyfikator))
						{
							znaleziony = true;
							break;
						}
					}

					if (znaleziony)
					{
						continue;
					}

					if (!mapowany.ContainsKey(model1.SerwerDanych)) mapowany.Add(model1.SerwerDanych, new List<int>());
					mapowany[model1.SerwerDanych].Add(model1.Identyfikator);

					model.Nodes.Add(new ListItem(model1.SerwerDanych, model1.NazwaZrodla, model1.Identyfikator, true));
				}

			// With nothing found, a placeholder with a null server is added. Its text becomes the
			// localized "no mapped models" message, and processing skips it.
			if (model.Nodes.Count == 0) model.Nodes.Add(new ListItem(null, null, int.MinValue, true));

			tvListaModeli.Model = model;
		}

		private void bProcesuj_Click(object sender, EventArgs e)
		{
			lbProcesowanieKostki.Visible = true;
			bProcesuj.Enabled = false;
			this.Invalidate();

			// Pumps messages so the status label and the disabled button repaint before the long
			// loop blocks the UI thread.
			Application.DoEvents();

			foreach (ListItem node in ((TreeModel)tvListaModeli.Model).Nodes)
			{
				if (!node.Checked || node.SerwerDanych == null)
				{
					continue;
				}

				lbProcesowanieKostki.Text = String.Format(MenadzerJezykow.Instance.GetMsg(this, "TrwaAktualizowanie"), node.NazwaZrodla);
				lbProcesowanieKostki.Invalidate();
				Application.DoEvents();

				// Failures for one node are reported, and the loop moves on to the next checked
				// node.
				Model.Model model = MenadzerModelu.Instance.PobierzModel(node.SerwerDanych, node.IdentyfikatorZrodla);
				if (model == null)
				{
					Komunikaty.ShowError(String.Format(MenadzerJezykow.Instance.GetMsg(this, "NieZnalezionoModelu"), node.NazwaZrodla, node.IdentyfikatorZrodla), null);
					continue;
				}
				if (!model.Opublikowany)
				{
					Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "ModelNieopublikowany"), null);
					continue;
				}

				try
				{
					// Local cubes need FeatureAktualizujKostkiLokalne and Analysis Services cubes
					// need FeatureAktualizujKostkiAS. A cube on any other server type reaches the
					// error branch.
					if (((model.KostkaOLAP.SerwerKostek is SerwerKostekLocalCube) && MenadzerLicencji.Instance.Licencja.FeatureAktualizujKostkiLokalne) ||
						((model.KostkaOLAP.SerwerKostek is SerwerKostekAnalysisServices) && MenadzerLicencji.Instance.Licencja.FeatureAktualizujKostkiAS))
					{
						// Only local cubes are published before processing. Analysis Services
						// cubes are processed only.
						if (model.KostkaOLAP.SerwerKostek is SerwerKostekLocalCube)
							model.PublikujKostkeOLAP();

						model.ProcesujKostkeOLAP();
					}
					else
						Komunikaty.ShowError(String.Format(MenadzerJezykow.Instance.GetMsg(this, "BrakUprawnien"), node.NazwaZrodla, node.IdentyfikatorZrodla), null);

				}
				catch (Exception ex)
				{
					// The exception is logged and shown as a warning, so one failed cube does not
					// stop the rest.
					Log.Add(GetType(), LogObjects.Kategoria.FATAL, MenadzerJezykow.Instance.GetMsg(this, "BladProcesowaniaDaneZapisane"), ex);
					Komunikaty.ShowWarning(MenadzerJezykow.Instance.GetMsg(this, "BladProcesowaniaDaneZapisane"));
				}
			}
			// The summary message depends on configuration, but the dialog closes either way.
			if (MenadzerKonfiguracji.Instance.Consts.PotwierdzajProcesowanieKostki)
			{
				Komunikaty.ShowInfo(MenadzerJezykow.Instance.GetMsg(this, "ZakonczonoAktualizowanie"));
			}
			Close();
		}
        
		private void bAnuluj_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void ProcesowanieKostek_Shown(object sender, EventArgs e)
		{
			// A placeholder-only list also has one node, so the dialog then closes at once without
			// processing anything.
			if (((TreeModel)tvListaModeli.Model).Nodes.Count == 1) bProcesuj_Click(bProcesuj, new EventArgs());
		}

		/// <summary>
		/// Tree node holding a server, a source name and an identifier. The checkbox and text
		/// columns bind to its Checked and Text properties by name.
		/// </summary>
		private class ListItem : Node
		{
			public bool Checked { get; private set; }

			public ISerwerDanych SerwerDanych
			{
				get { return _serwerDanych; }
			}
			public string NazwaZrodla
			{
				get { return _nazwaZrodla; }
			}
			public int IdentyfikatorZrodla
			{
				get { return _identyfikatorZrodla; }
			}

			private readonly ISerwerDanych _serwerDanych;
			private readonly string _nazwaZrodla;
			private readonly int _identyfikatorZrodla;

			public ListItem(ISerwerDanych sd, string nz, int iz, bool c)
			{
				_serwerDanych = sd;
				_nazwaZrodla = nz;
				_identyfikatorZrodla = iz;
				Checked = c;
				Text = (sd != null) ? _nazwaZrodla : Lang.GetMsg("BrakZmapowanychModeli");
			}
		}
		private void tvListaModeli_NodeMouseClick(object sender, TreeNodeAdvMouseEventArgs e)
		{
			if (tvListaModeli.CurrentNode != null)
			{
				// Reads the ListItem from the current node's Tag and shows its source name in the
				// description box.
				ListItem dane = (ListItem)tvListaModeli.CurrentNode.Tag;

				tbOpisModelu.Text = dane.NazwaZrodla;
			}

		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ProcesowanieKostkiSkoroszyt));
			this.lWybierzModele = new Label();
			this.lbProcesowanieKostki = new Label();
			this.panel1 = new Panel();
			this.pictureBox1 = new PictureBox();
			this.lOpisModelu = new Label();
			this.tbOpisModelu = new TextBox();
			this.bProcesuj = new Button();
			this.bAnuluj = new Button();
			this.tvListaModeli = new TreeViewAdv();
			this.nodeCheckBox1 = new NodeCheckBox();
			this.nodeTextBox1 = new NodeTextBox();
			this.panel1.SuspendLayout();
			((ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// lWybierzModele
			// 
			this.lWybierzModele.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.lWybierzModele.Location = new Point(12, 9);
			this.lWybierzModele.Name = "lWybierzModele";
			this.lWybierzModele.Size = new Size(493, 13);
			this.lWybierzModele.TabIndex = 0;
			this.lWybierzModele.Text = "Wybierz modele programu Ixdavel, których kostki należy zaktualizować:";
			// 
			// lbProcesowanieKostki
			// 
			this.lbProcesowanieKostki.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.lbProcesowanieKostki.Font = new Font("Microsoft Sans Serif", 9.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
			this.lbProcesowanieKostki.Location = new Point(12, 226);
			this.lbProcesowanieKostki.Name = "lbProcesowanieKostki";
			this.lbProcesowanieKostki.Size = new Size(493, 20);
			this.lbProcesowanieKostki.TabIndex = 10;
			this.lbProcesowanieKostki.Text = "Trwa aktualizowanie kostki...";
			this.lbProcesowanieKostki.Visible = false;
			// 
			// panel1
			// 
			this.panel1.BackColor = SystemColors.Control;
			this.panel1.Controls.Add(this.pictureBox1);
			this.panel1.Controls.Add(this.lOpisModelu);
			this.panel1.Controls.Add(this.tbOpisModelu);
			this.panel1.Controls.Add(this.bProcesuj);
			this.panel1.Controls.Add(this.bAnuluj);
			this.panel1.Dock = DockStyle.Bottom;
			this.panel1.Location = new Point(0, 249);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(517, 90);
			this.panel1.TabIndex = 1;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = Properties.Resources.ikona_menu_informacja;
			this.pictureBox1.Location = new Point(1, 1);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new Size(16, 16);
			this.pictureBox1.TabIndex = 39;
			this.pictureBox1.TabStop = false;
			// 
			// lOpisModelu
			// 
			this.lOpisModelu.AutoSize = true;
			this.lOpisModelu.Location = new Point(19, 3);
			this.lOpisModelu.Name = "lOpisModelu";
			this.lOpisModelu.Size = new Size(68, 13);
			this.lOpisModelu.TabIndex = 38;
			this.lOpisModelu.Text = "Opis modelu:";
			// 
			// tbOpisModelu
			// 
			this.tbOpisModelu.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.tbOpisModelu.BackColor = SystemColors.Control;
			this.tbOpisModelu.BorderStyle = BorderStyle.None;
			this.tbOpisModelu.Location = new Point(3, 23);
			this.tbOpisModelu.Multiline = true;
			this.tbOpisModelu.Name = "tbOpisModelu";
			this.tbOpisModelu.ReadOnly = true;
			this.tbOpisModelu.ScrollBars = ScrollBars.Vertical;
			this.tbOpisModelu.Size = new Size(280, 64);
			this.tbOpisModelu.TabIndex = 37;
			// 
			// bProcesuj
			// 
			this.bProcesuj.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.bProcesuj.BackgroundImage = Properties.Resources.accept;
			this.bProcesuj.BackgroundImageLayout = ImageLayout.None;
			this.bProcesuj.Location = new Point(289, 52);
			this.bProcesuj.Name = "bProcesuj";
			this.bProcesuj.Padding = new Padding(8, 0, 0, 0);
			this.bProcesuj.Size = new Size(110, 26);
			this.bProcesuj.TabIndex = 1;
			this.bProcesuj.Text = "Aktualizuj";
			this.bProcesuj.UseVisualStyleBackColor = false;
			this.bProcesuj.Click += new EventHandler(this.bProcesuj_Click);
			// 
			// bAnuluj
			// 
			this.bAnuluj.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.bAnuluj.BackgroundImage = Properties.Resources.cancel;
			this.bAnuluj.BackgroundImageLayout = ImageLayout.None;
			this.bAnuluj.DialogResult = DialogResult.Cancel;
			this.bAnuluj.Location = new Point(405, 52);
			this.bAnuluj.Name = "bAnuluj";
			this.bAnuluj.Padding = new Padding(8, 0, 0, 0);
			this.bAnuluj.Size = new Size(100, 26);
			this.bAnuluj.TabIndex = 0;
			this.bAnuluj.Text = "Anuluj";
			this.bAnuluj.UseVisualStyleBackColor = false;
			this.bAnuluj.Click += new EventHandler(this.bAnuluj_Click);
			// 
			// tvListaModeli
			// 
			this.tvListaModeli.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.tvListaModeli.BackColor = SystemColors.Window;
			this.tvListaModeli.CurrentNode = null;
			this.tvListaModeli.DefaultToolTipProvider = null;
			this.tvListaModeli.DragDropMarkColor = Color.Black;
			this.tvListaModeli.LineColor = SystemColors.ControlDark;
			this.tvListaModeli.Location = new Point(12, 25);
			this.tvListaModeli.Model = null;
			this.tvListaModeli.Name = "tvListaModeli";
			this.tvListaModeli.NodeControls.Add(this.nodeCheckBox1);
			this.tvListaModeli.NodeControls.Add(this.nodeTextBox1);
			this.tvListaModeli.SelectedNode = null;
			this.tvListaModeli.Size = new Size(493, 198);
			this.tvListaModeli.TabIndex = 11;
			this.tvListaModeli.Text = "treeViewAdv1";
			this.tvListaModeli.NodeMouseClick += new EventHandler<TreeNodeAdvMouseEventArgs>(this.tvListaModeli_NodeMouseClick);
			// 
			// nodeCheckBox1
			// 
			this.nodeCheckBox1.DataPropertyName = "Checked";
			this.nodeCheckBox1.LeftMargin = 0;
			this.nodeCheckBox1.ParentColumn = null;
			// 
			// nodeTextBox1
			// 
			this.nodeTextBox1.DataPropertyName = "Text";
			this.nodeTextBox1.EditEnabled = false;
			this.nodeTextBox1.IncrementalSearchEnabled = true;
			this.nodeTextBox1.LeftMargin = 3;
			this.nodeTextBox1.ParentColumn = null;
			// 
			// ProcesowanieKostkiSkoroszyt
			// 
			this.AcceptButton = this.bProcesuj;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = SystemColors.Window;
			this.CancelButton = this.bAnuluj;
			this.ClientSize = new Size(517, 339);
			this.Controls.Add(this.tvListaModeli);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.lbProcesowanieKostki);
			this.Controls.Add(this.lWybierzModele);
			this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Name = "ProcesowanieKostkiSkoroszyt";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Aktualizowanie kostek";
			this.Shown += new EventHandler(this.ProcesowanieKostek_Shown);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
