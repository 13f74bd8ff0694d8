/*
 * A Windows Forms user control that edits six default folder paths and two flags held in
 * MenadzerKonfiguracji.Instance.Consts. Init copies the stored values into the controls. The user
 * then edits them by typing or through a folder browser, opened from each browse button or by
 * clicking its text box. Zapisz checks every path with TestujSciezke and writes the trimmed values
 * back only if all six pass. It also passes the Excel folder to ModulStartowy.Connector when that
 * folder is switched on. Two check boxes enable or disable the path controls that depend on them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Lib;
using MireMex.Managers;

namespace MireMex.Kontrolki
{	
	/// <summary>
	/// Konfigurator parametrów
	/// </summary>
	public class szKonfiguratorDomyslnychKatalogow : UserControl, IKonfigurator
	{
		/// <summary>
		/// The Excel row sits directly on the control; the other path rows are split between the
		/// two group boxes.
		/// </summary>
		private Label lLokalizacjaPlikowExcel;
		private CheckBox cbSciezkaZapisywanychOtwieranychPlikowExcelUzywana;
		private TextBox tbSciezkaZapisywanychOtwieranychPlikowExcel;
		private GroupBox gbKatalogiDomyslneIxdavel;
		private Label lLokalizacjakomunikatow;
		private Label lLokalizacjaPublikowanychSkoroszytow;
		private Label lLokalizacjaZrodelDanych;
		private GroupBox gbKatalogiDomyslneMireMex;
		private Label lLokalizacjaSchematowModeli;
		private Label lLokalizacjaLokalnegoSwiataZmiennych;
		private TextBox tbSciezkaKomunikatow;
		private szButton bSciezkaKomunikatow;
		private TextBox tbSciezkaPublikowanychSkoroszytow;
		private szButton bSciezkaPublikowanychSkoroszytow;
		private TextBox tbSciezkaZrodelDanychIxdavel;
		private szButton bSciezkaZrodelDanychIxdavel;
		private TextBox tbSciezkaLokalnegoSerweraSZ;
		private szButton bSciezkaLokalnegoSerweraSZ;
		private TextBox tbSciezkaSchematowModeliSZ;
		private szButton bSciezkaSchematowModeliSZ;
		private szButton bSciezkaZapisywanychOtwieranychPlikowExcel;
		private CheckBox cbPublikujWKatZrodl;
		private System.ComponentModel.IContainer components = null;

		public szKonfiguratorDomyslnychKatalogow()
		{
			InitializeComponent();	
			// Runs after InitializeComponent, so the child controls it is applied to already
			// exist.
			MenadzerJezykow.Instance.ApplyForControl(this);					
		}

		#region Ogolne
		/// <summary>
		/// Publiczna procedura inicjalizacji
		/// </summary>
		public void Init()
		{
			// Setting Checked raises CheckedChanged only when the value changes. The designer
			// starts the Excel text box and button disabled, so a stored true enables them through
			// the handler, while a stored false leaves them disabled.
			cbSciezkaZapisywanychOtwieranychPlikowExcelUzywana.Checked	= MenadzerKonfiguracji.Instance.Consts.SciezkaZapisywanychOtwieranychPlikowExcelUzywana;
			tbSciezkaZapisywanychOtwieranychPlikowExcel.Text			= MenadzerKonfiguracji.Instance.Consts.SciezkaZapisywanychOtwieranychPlikowExcel;
			tbSciezkaZrodelDanychIxdavel.Text							= MenadzerKonfiguracji.Instance.Consts.SciezkaZrodelDanychIxdavel;			
			// The designer leaves this box unchecked, so a stored true fires
			// cbPublikujWKatZrodl_CheckedChanged and disables the published-workbooks path
			// controls.
			cbPublikujWKatZrodl.Checked									= MenadzerKonfiguracji.Instance.Consts.PublikujWKataloguZrodlowym;
			tbSciezkaPublikowanychSkoroszytow.Text						= MenadzerKonfiguracji.Instance.Consts.SciezkaPublikowanychSkoroszytow;													
			tbSciezkaKomunikatow.Text									= MenadzerKonfiguracji.Instance.Consts.SciezkaKomunikatow;
			tbSciezkaLokalnegoSerweraSZ.Text							= MenadzerKonfiguracji.Instance.Consts.SciezkaLokalnegoSerweraSZ;
			tbSciezkaSchematowModeliSZ.Text								= MenadzerKonfiguracji.Instance.Consts.SciezkaSchematowModeliSZ;
		}

		/// <summary>
		/// Publiczna procedura zapisu konfiguracji katalogów domyślnych
		/// </summary>
		public void Zapisz()
		{
			#region Walidacja
			//Podwójnie robiona walidacja jest b. wazna poniewaz zakładki w tym konfiguratorze mog¹
			//byc umieszczone w rozny sposób, nie zawsze razem i walidacja w przelaczniku zakladek
			//nie jest zawsze mo¿liwa.
			if(!TestujSciezke(tbSciezkaZapisywanychOtwieranychPlikowExcel.Text))
				Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "SciezkaNieprawidlowa1"), null);
			else if(!TestujSciezke(tbSciezkaZrodelDanychIxdavel.Text))
				Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "SciezkaNieprawidlowa2"), null);
			else if(!TestujSciezke(tbSciezkaPublikowanychSkoroszytow.Text))
				Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "SciezkaNieprawidlowa3"), null);
			else if(!TestujSciezke(tbSciezkaKomunikatow.Text))
				Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "SciezkaNieprawidlowa4"), null);
			else if(!TestujSciezke(tbSciezkaLokalnegoSerweraSZ.Text))
				Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "SciezkaNieprawidlowa5"), null);
			else if(!TestujSciezke(tbSciezkaSchematowModeliSZ.Text))
				Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "SciezkaNieprawidlowa6"), null);
            #endregion
			else
			try
			{
				// Reached only when all six paths passed validation; none of the assignments below
				// happens otherwise.
				MenadzerKonfiguracji.Instance.Consts.SciezkaZapisywanychOtwieranychPlikowExcelUzywana	= cbSciezkaZapisywanychOtwieranychPlikowExcelUzywana.Checked;
				// Values are loaded untrimmed in Init but stored trimmed here, so "  C:\Dane  " is
				// saved as "C:\Dane".
				MenadzerKonfiguracji.Instance.Consts.SciezkaZapisywanychOtwieranychPlikowExcel			= tbSciezkaZapisywanychOtwieranychPlikowExcel.Text.Trim();
				#region ladujemy katalog domy¶lny Excela
				// The connector is called only when the flag is on, and it receives the value just
				// stored, after trimming.
				if(MenadzerKonfiguracji.Instance.Consts.SciezkaZapisywanychOtwieranychPlikowExcelUzywana)
					ModulStartowy.Connector.SetDefaultOpenSaveFileDir(MenadzerKonfiguracji.Instance.Consts.SciezkaZapisywanychOtwieranychPlikowExcel);
				#endregion
				MenadzerKonfiguracji.Instance.Consts.SciezkaZrodelDanychIxdavel							= tbSciezkaZrodelDanychIxdavel.Text.Trim();
				MenadzerKonfiguracji.Instance.Consts.PublikujWKataloguZrodlowym							= cbPublikujWKatZrodl.Checked;
				MenadzerKonfiguracji.Instance.Consts.SciezkaPublikowanychSkoroszytow						= tbSciezkaPublikowanychSkoroszytow.Text.Trim();														
				MenadzerKonfiguracji.Instance.Consts.SciezkaKomunikatow									= tbSciezkaKomunikatow.Text.Trim();
				MenadzerKonfiguracji.Instance.Consts.SciezkaLokalnegoSerweraSZ							= tbSciezkaLokalnegoSerweraSZ.Text.Trim();
				MenadzerKonfiguracji.Instance.Consts.SciezkaSchematowModeliSZ							= tbSciezkaSchematowModeliSZ.Text.Trim();										
			}
			catch(Exception ex)
			{	
				// An exception is logged rather than shown to the user, and any assignments made
				// before it stay in the configuration.
				Log.Add(this.GetType(), Lib.LogObjects.Kategoria.Error, MenadzerJezykow.Instance.GetMsg(this, "NieUdaloSieZapisacKatalogow"), ex);
			}
		}
		#endregion

		/// <summary>
		/// Keeps the Excel path text box and its browse button usable only while the check box is
		/// ticked.
		/// </summary>
		private void cbSciezkaZapisywanychOtwieranychPlikowExcelUzywana_CheckedChanged(object sender, EventArgs e)
		{
			tbSciezkaZapisywanychOtwieranychPlikowExcel.Enabled			= cbSciezkaZapisywanychOtwieranychPlikowExcelUzywana.Checked;
			bSciezkaZapisywanychOtwieranychPlikowExcel.Enabled			= cbSciezkaZapisywanychOtwieranychPlikowExcelUzywana.Checked;
		}

		/// <summary>
		/// Also wired to the Excel text box's Click event, so clicking into the box opens the
		/// folder browser as well. The five handlers below follow the same pattern, each for its
		/// own text box.
		/// </summary>
		private void bSciezkaZapisywanychOtwieranychPlikowExcel_Click(object sender, EventArgs e)
		{
			ShellLib.ShellBrowseForFolderDialog dialog = new ShellLib.ShellBrowseForFolderDialog();
			// Passing this control's Handle makes the dialog owned by the window hosting the
			// control.
			dialog.hwndOwner		= this.Handle;
			dialog.DetailsFlags		= ShellLib.ShellBrowseForFolderDialog.BrowseInfoFlag.BIF_SHAREABLE;
			// An empty box starts the browser at Sciezki.UserData with "Ixdavel" appended
			// directly; otherwise it starts at the path currently typed.
			dialog.DefaultFolder	= string.IsNullOrEmpty(tbSciezkaZapisywanychOtwieranychPlikowExcel.Text) ? Sciezki.UserData + "Ixdavel" : tbSciezkaZapisywanychOtwieranychPlikowExcel.Text;
			dialog.ShowDialog();

			// Cancelling leaves the text box unchanged; only an OK result replaces it with the
			// chosen folder.
			if(dialog.DialogResult == DialogResult.OK)
				tbSciezkaZapisywanychOtwieranychPlikowExcel.Text = dialog.FullName.Trim();
		}

		private void bSciezkaZrodelDanychIxdavel_Click(object sender, EventArgs e)
		{
			ShellLib.ShellBrowseForFolderDialog dialog = new ShellLib.ShellBrowseForFolderDialog();
			dialog.hwndOwner		= this.Handle;
			dialog.DetailsFlags		= ShellLib.ShellBrowseForFolderDialog.BrowseInfoFlag.BIF_SHAREABLE;
			dialog.DefaultFolder	= string.IsNullOrEmpty(tbSciezkaZrodelDanychIxdavel.Text) ? Sciezki.UserData + "Ixdavel" : tbSciezkaZrodelDanychIxdavel.Text;
			dialog.ShowDialog();

			if(dialog.DialogResult == DialogResult.OK)
				tbSciezkaZrodelDanychIxdavel.Text = dialog.FullName.Trim();
		}
		
		private void bSciezkaPublikowanychSkoroszytow_Click(object sender, EventArgs e)
		{
			ShellLib.ShellBrowseForFolderDialog dialog = new ShellLib.ShellBrowseForFolderDialog();
			dialog.hwndOwner		= this.Handle;
			dialog.DetailsFlags		= ShellLib.ShellBrowseForFolderDialog.BrowseInfoFlag.BIF_SHAREABLE;
			dialog.DefaultFolder	= string.IsNullOrEmpty(tbSciezkaPublikowanychSkoroszytow.Text) ? Sciezki.UserData + "Ixdavel" : tbSciezkaPublikowanychSkoroszytow.Text;
			dialog.ShowDialog();

			if(dialog.DialogResult == DialogResult.OK)
				tbSciezkaPublikowanychSkoroszytow.Text = dialog.FullName.Trim();
		}
				
		private void bSciezkaKomunikatow_Click(object sender, EventArgs e)
		{
			ShellLib.ShellBrowseForFolderDialog dialog = new ShellLib.ShellBrowseForFolderDialog();
			dialog.hwndOwner		= this.Handle;
			dialog.DetailsFlags		= ShellLib.ShellBrowseForFolderDialog.BrowseInfoFlag.BIF_SHAREABLE;
			dialog.DefaultFolder	= string.IsNullOrEmpty(tbSciezkaKomunikatow.Text) ? Sciezki.UserData + "Ixdavel" : tbSciezkaKomunikatow.Text;
			dialog.ShowDialog();

			if(dialog.DialogResult == DialogResult.OK)
				tbSciezkaKomunikatow.Text = dialog.FullName.Trim();

		}

		private void bSciezkaLokalnegoSerweraSZ_Click(object sender, EventArgs e)
		{
			ShellLib.ShellBrowseForFolderDialog dialog = new ShellLib.ShellBrowseForFolderDialog();
			dialog.hwndOwner		= this.Handle;
			dialog.DetailsFlags		= ShellLib.ShellBrowseForFolderDialog.BrowseInfoFlag.BIF_SHAREABLE;
			dialog.DefaultFolder	= string.IsNullOrEmpty(tbSciezkaLokalnegoSerweraSZ.Text) ? Sciezki.UserData + "Ixdavel" : tbSciezkaLokalnegoSerweraSZ.Text;
			dialog.ShowDialog();

			if(dialog.DialogResult == DialogResult.OK)
				tbSciezkaLokalnegoSerweraSZ.Text = dialog.FullName.Trim();
		}

		/// <summary>
		/// Bound to both tbSciezkaSchematowModeliSZ and bSciezkaSchematowModeliSZ, and it fills the
		/// schema text box.
		/// </summary>
		private void bSciezkaLokalnegoModeluSZ_Click(object sender, EventArgs e)
		{
			ShellLib.ShellBrowseForFolderDialog dialog = new ShellLib.ShellBrowseForFolderDialog();
			dialog.hwndOwner		= this.Handle;
			dialog.DetailsFlags		= ShellLib.ShellBrowseForFolderDialog.BrowseInfoFlag.BIF_SHAREABLE;
			dialog.DefaultFolder	= string.IsNullOrEmpty(tbSciezkaSchematowModeliSZ.Text) ? Sciezki.UserData + "Ixdavel" : tbSciezkaSchematowModeliSZ.Text;
			dialog.ShowDialog();

			if(dialog.DialogResult == DialogResult.OK)
				tbSciezkaSchematowModeliSZ.Text = dialog.FullName.Trim();
		}
		
		private bool TestujSciezke(string sciezka)
		{
			// Null returns false before Trim, which would otherwise throw on null.
			if(sciezka == null)
				return false;
				
			// Trimming here means a value with surrounding spaces is checked the same way Zapisz
			// will store it.
			sciezka = sciezka.Trim();
			
			if(sciezka == "")
				return false;
			else if(!(sciezka.StartsWith("http://") ||
				      sciezka.StartsWith("ftp://") ||
				      sciezka.StartsWith("https://") ||
				      Directory.Exists(sciezka)))
			      return false;
				
			return true;
			
		}

		/// <summary>
		/// The controls are inverted relative to the check box: ticking it disables the
		/// published-workbooks text box and button, and unticking enables them.
		/// </summary>
		private void cbPublikujWKatZrodl_CheckedChanged(object sender, EventArgs e)
		{
			// The chained assignment gives the text box and the button the same Enabled value.
			tbSciezkaPublikowanychSkoroszytow.Enabled = bSciezkaPublikowanychSkoroszytow.Enabled = !cbPublikujWKatZrodl.Checked;
		}
		
		#region System
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The components container is disposed only on an explicit Dispose; finalizer-driven
			// calls skip it and go straight to the base class.
			if( disposing )
			{
				// The designer code does not assign components, so it can still be null here and
				// the check prevents a NullReferenceException.
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.lLokalizacjaPlikowExcel = new System.Windows.Forms.Label();
            this.cbSciezkaZapisywanychOtwieranychPlikowExcelUzywana = new System.Windows.Forms.CheckBox();
            this.tbSciezkaZapisywanychOtwieranychPlikowExcel = new System.Windows.Forms.TextBox();
            this.gbKatalogiDomyslneIxdavel = new System.Windows.Forms.GroupBox();
            this.cbPublikujWKatZrodl = new System.Windows.Forms.CheckBox();
            this.tbSciezkaKomunikatow = new System.Windows.Forms.TextBox();
            this.bSciezkaKomunikatow = new MireMex.Kontrolki.szButton();
            this.tbSciezkaPublikowanychSkoroszytow = new System.Windows.Forms.TextBox();
            this.bSciezkaPublikowanychSkoroszytow = new MireMex.Kontrolki.szButton();
            this.tbSciezkaZrodelDanychIxdavel = new System.Windows.Forms.TextBox();
            this.bSciezkaZrodelDanychIxdavel = new MireMex.Kontrolki.szButton();
            this.lLokalizacjakomunikatow = new System.Windows.Forms.Label();
            this.lLokalizacjaPublikowanychSkoroszytow = new System.Windows.Forms.Label();
            this.lLokalizacjaZrodelDanych = new System.Windows.Forms.Label();
            this.gbKatalogiDomyslneMireMex = new System.Windows.Forms.GroupBox();
            this.tbSciezkaSchematowModeliSZ = new System.Windows.Forms.TextBox();
            this.bSciezkaSchematowModeliSZ = new MireMex.Kontrolki.szButton();
            this.tbSciezkaLokalnegoSerweraSZ = new System.Windows.Forms.TextBox();
            this.bSciezkaLokalnegoSerweraSZ = new MireMex.Kontrolki.szButton();
            this.lLokalizacjaSchematowModeli = new System.Windows.Forms.Label();
            this.lLokalizacjaLokalnegoSwiataZmiennych = new System.Windows.Forms.Label();
            this.bSciezkaZapisywanychOtwieranychPlikowExcel = new MireMex.Kontrolki.szButton();
            this.gbKatalogiDomyslneIxdavel.SuspendLayout();
            this.gbKatalogiDomyslneMireMex.SuspendLayout();
            this.SuspendLayout();
            // 
            // lLokalizacjaPlikowExcel
            // 
            this.lLokalizacjaPlikowExcel.AutoSize = true;
            this.lLokalizacjaPlikowExcel.Location = new System.Drawing.Point(18, 19);
            this.lLokalizacjaPlikowExcel.Name = "lLokalizacjaPlikowExcel";
            this.lLokalizacjaPlikowExcel.Size = new System.Drawing.Size(331, 13);
            this.lLokalizacjaPlikowExcel.TabIndex = 0;
            this.lLokalizacjaPlikowExcel.Text = "Domyślna lokalizacja zapisywanych/otwieranych plików w MS Excel:";
            // 
            // cbSciezkaZapisywanychOtwieranychPlikowExcelUzywana
            // 
            this.cbSciezkaZapisywanychOtwieranychPlikowExcelUzywana.AutoSize = true;
            this.cbSciezkaZapisywanychOtwieranychPlikowExcelUzywana.Location = new System.Drawing.Point(24, 38);
            this.cbSciezkaZapisywanychOtwieranychPlikowExcelUzywana.Name = "cbSciezkaZapisywanychOtwieranychPlikowExcelUzywana";
            this.cbSciezkaZapisywanychOtwieranychPlikowExcelUzywana.Size = new System.Drawing.Size(15, 14);
            this.cbSciezkaZapisywanychOtwieranychPlikowExcelUzywana.TabIndex = 1;
            this.cbSciezkaZapisywanychOtwieranychPlikowExcelUzywana.UseVisualStyleBackColor = true;
            this.cbSciezkaZapisywanychOtwieranychPlikowExcelUzywana.CheckedChanged += new System.EventHandler(this.cbSciezkaZapisywanychOtwieranychPlikowExcelUzywana_CheckedChanged);
            // 
            // tbSciezkaZapisywanychOtwieranychPlikowExcel
            // 
            this.tbSciezkaZapisywanychOtwieranychPlikowExcel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
								| System.Windows.Forms.AnchorStyles.Right)));
            this.tbSciezkaZapisywanychOtwieranychPlikowExcel.Enabled = false;
            this.tbSciezkaZapisywanychOtwieranychPlikowExcel.Location = new System.Drawing.Point(45, 35);
            this.tbSciezkaZapisywanychOtwieranychPlikowExcel.Name = "tbSciezkaZapisywanychOtwieranychPlikowExcel";
            this.tbSciezkaZapisywanychOtwieranychPlikowExcel.Size = new System.Drawing.Size(410, 20);
            this.tbSciezkaZapisywanychOtwieranychPlikowExcel.TabIndex = 2;
            this.tbSciezkaZapisywanychOtwieranychPlikowExcel.Click += new System.EventHandler(this.bSciezkaZapisywanychOtwieranychPlikowExcel_Click);
            // 
            // gbKatalogiDomyslneIxdavel
            // 
            this.gbKatalogiDomyslneIxdavel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
								| System.Windows.Forms.AnchorStyles.Right)));
            this.gbKatalogiDomyslneIxdavel.Controls.Add(this.cbPublikujWKatZrodl);
            this.gbKatalogiDomyslneIxdavel.Controls.Add(this.tbSciezkaKomunikatow);
            this.gbKatalogiDomyslneIxdavel.Controls.Add(this.bSciezkaKomunikatow);
            this.gbKatalogiDomyslneIxdavel.Controls.Add(this.tbSciezkaPublikowanychSkoroszytow);
            this.gbKatalogiDomyslneIxdavel.Controls.Add(this.bSciezkaPublikowanychSkoroszytow);
            this.gbKatalogiDomyslneIxdavel.Controls.Add(this.tbSciezkaZrodelDanychIxdavel);
            this.gbKatalogiDomyslneIxdavel.Controls.Add(this.bSciezkaZrodelDanychIxdavel);
            this.gbKatalogiDomyslneIxdavel.Controls.Add(this.lLokalizacjakomunikatow);
            this.gbKatalogiDomyslneIxdavel.Controls.Add(this.lLokalizacjaPublikowanychSkoroszytow);
            this.gbKatalogiDomyslneIxdavel.Controls.Add(this.lLokalizacjaZrodelDanych);
            this.gbKatalogiDomyslneIxdavel.Location = new System.Drawing.Point(3, 72);
            this.gbKatalogiDomyslneIxdavel.Name = "gbKatalogiDomyslneIxdavel";
            this.gbKatalogiDomyslneIxdavel.Size = new System.Drawing.Size(485, 174);
            this.gbKatalogiDomyslneIxdavel.TabIndex = 4;
            this.gbKatalogiDomyslneIxdavel.TabStop = false;
            this.gbKatalogiDomyslneIxdavel.Text = "Katalogi domyślne programu Ixdavel";
            // 
            // cbPublikujWKatZrodl
            // 
            this.cbPublikujWKatZrodl.AutoSize = true;
            this.cbPublikujWKatZrodl.Location = new System.Drawing.Point(42, 84);
            this.cbPublikujWKatZrodl.Name = "cbPublikujWKatZrodl";
            this.cbPublikujWKatZrodl.Size = new System.Drawing.Size(230, 17);
            this.cbPublikujWKatZrodl.TabIndex = 9;
            this.cbPublikujWKatZrodl.Text = "Publikuj w katalogu skoroszytu źródłowego";
            this.cbPublikujWKatZrodl.UseVisualStyleBackColor = true;
            this.cbPublikujWKatZrodl.CheckedChanged += new System.EventHandler(this.cbPublikujWKatZrodl_CheckedChanged);
            // 
            // tbSciezkaKomunikatow
            // 
            this.tbSciezkaKomunikatow.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
								| System.Windows.Forms.AnchorStyles.Right)));
            this.tbSciezkaKomunikatow.Location = new System.Drawing.Point(42, 144);
            this.tbSciezkaKomunikatow.Name = "tbSciezkaKomunikatow";
            this.tbSciezkaKomunikatow.Size = new System.Drawing.Size(410, 20);
            this.tbSciezkaKomunikatow.TabIndex = 7;
            this.tbSciezkaKomunikatow.Click += new System.EventHandler(this.bSciezkaKomunikatow_Click);
            // 
            // bSciezkaKomunikatow
            // 
            this.bSciezkaKomunikatow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bSciezkaKomunikatow.BackColor = System.Drawing.Color.Black;
            this.bSciezkaKomunikatow.BackgroundImage = global::MireMex.Properties.Resources.ikona_przegladaj_katalog;
            this.bSciezkaKomunikatow.BackgroundImageInactive = null;
            this.bSciezkaKomunikatow.Location = new System.Drawing.Point(458, 143);
            this.bSciezkaKomunikatow.MaximumSize = new System.Drawing.Size(999999, 21);
            this.bSciezkaKomunikatow.MinimumSize = new System.Drawing.Size(1, 21);
            this.bSciezkaKomunikatow.Name = "bSciezkaKomunikatow";
            this.bSciezkaKomunikatow.Size = new System.Drawing.Size(21, 21);
            this.bSciezkaKomunikatow.TabIndex = 8;
            this.bSciezkaKomunikatow.Transparent = true;
            this.bSciezkaKomunikatow.Click += new System.EventHandler(this.bSciezkaKomunikatow_Click);
            // 
            // tbSciezkaPublikowanychSkoroszytow
            // 
            this.tbSciezkaPublikowanychSkoroszytow.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
								| System.Windows.Forms.AnchorStyles.Right)));
            this.tbSciezkaPublikowanychSkoroszytow.Location = new System.Drawing.Point(42, 105);
            this.tbSciezkaPublikowanychSkoroszytow.Name = "tbSciezkaPublikowanychSkoroszytow";
            this.tbSciezkaPublikowanychSkoroszytow.Size = new System.Drawing.Size(410, 20);
            this.tbSciezkaPublikowanychSkoroszytow.TabIndex = 4;
            this.tbSciezkaPublikowanychSkoroszytow.Click += new System.EventHandler(this.bSciezkaPublikowanychSkoroszytow_Click);
            // 
            // bSciezkaPublikowanychSkoroszytow
            // 
            this.bSciezkaPublikowanychSkoroszytow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bSciezkaPublikowanychSkoroszytow.BackColor = System.Drawing.Color.Black;
            this.bSciezkaPublikowanychSkoroszytow.BackgroundImage = global::MireMex.Properties.Resources.ikona_przegladaj_katalog;
            this.bSciezkaPublikowanychSkoroszytow.BackgroundImageInactive = null;
            this.bSciezkaPublikowanychSkoroszytow.Location = new System.Drawing.Point(458, 104);
            this.bSciezkaPublikowanychSkoroszytow.MaximumSize = new System.Drawing.Size(999999, 21);
            this.bSciezkaPublikowanychSkoroszytow.MinimumSize = new System.Drawing.Size(1, 21);
            this.bSciezkaPublikowanychSkoroszytow.Name = "bSciezkaPublikowanychSkoroszytow";
            this.bSciezkaPublikowanychSkoroszytow.Size = new System.Drawing.Size(21, 21);
            this.bSciezkaPublikowanychSkoroszytow.TabIndex = 5;
            this.bSciezkaPublikowanychSkoroszytow.Transparent = true;
            this.bSciezkaPublikowanychSkoroszytow.Click += new System.EventHandler(this.bSciezkaPublikowanychSkoroszytow_Click);
            // 
            // tbSciezkaZrodelDanychIxdavel
            // 
            this.tbSciezkaZrodelDanychIxdavel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
								| System.Windows.Forms.AnchorStyles.Right)));
            this.tbSciezkaZrodelDanychIxdavel.Location = new System.Drawing.Point(42, 43);
            this.tbSciezkaZrodelDanychIxdavel.Name = "tbSciezkaZrodelDanychIxdavel";
            this.tbSciezkaZrodelDanychIxdavel.Size = new System.Drawing.Size(410, 20);
            this.tbSciezkaZrodelDanychIxdavel.TabIndex = 1;
            this.tbSciezkaZrodelDanychIxdavel.Click += new System.EventHandler(this.bSciezkaZrodelDanychIxdavel_Click);
            // 
            // bSciezkaZrodelDanychIxdavel
            // 
            this.bSciezkaZrodelDanychIxdavel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bSciezkaZrodelDanychIxdavel.BackColor = System.Drawing.Color.Black;
            this.bSciezkaZrodelDanychIxdavel.BackgroundImage = global::MireMex.Properties.Resources.ikona_przegladaj_katalog;
            this.bSciezkaZrodelDanychIxdavel.BackgroundImageInactive = null;
            this.bSciezkaZrodelDanychIxdavel.Location = new System.Drawing.Point(458, 42);
            this.bSciezkaZrodelDanychIxdavel.MaximumSize = new System.Drawing.Size(999999, 21);
            this.bSciezkaZrodelDanychIxdavel.MinimumSize = new System.Drawing.Size(1, 21);
            this.bSciezkaZrodelDanychIxdavel.Name = "bSciezkaZrodelDanychIxdavel";
            this.bSciezkaZrodelDanychIxdavel.Size = new System.Drawing.Size(21, 21);
            this.bSciezkaZrodelDanychIxdavel.TabIndex = 2;
            this.bSciezkaZrodelDanychIxdavel.Transparent = true;
            this.bSciezkaZrodelDanychIxdavel.Click += new System.EventHandler(this.bSciezkaZrodelDanychIxdavel_Click);
            // 
            // lLokalizacjakomunikatow
            // 
            this.lLokalizacjakomunikatow.AutoSize = true;
            this.lLokalizacjakomunikatow.Location = new System.Drawing.Point(18, 128);
            this.lLokalizacjakomunikatow.Name = "lLokalizacjakomunikatow";
            this.lLokalizacjakomunikatow.Size = new System.Drawing.Size(207, 13);
            this.lLokalizacjakomunikatow.TabIndex = 6;
            this.lLokalizacjakomunikatow.Text = "Domyślna lokalizacja plików komunikatów:";
            // 
            // lLokalizacjaPublikowanychSkoroszytow
            // 
            this.lLokalizacjaPublikowanychSkoroszytow.AutoSize = true;
            this.lLokalizacjaPublikowanychSkoroszytow.Location = new System.Drawing.Point(18, 66);
            this.lLokalizacjaPublikowanychSkoroszytow.Name = "lLokalizacjaPublikowanychSkoroszytow";
            this.lLokalizacjaPublikowanychSkoroszytow.Size = new System.Drawing.Size(243, 13);
            this.lLokalizacjaPublikowanychSkoroszytow.TabIndex = 3;
            this.lLokalizacjaPublikowanychSkoroszytow.Text = "Domyślna lokalizacja publikowanych skoroszytów:";
            // 
            // lLokalizacjaZrodelDanych
            // 
            this.lLokalizacjaZrodelDanych.AutoSize = true;
            this.lLokalizacjaZrodelDanych.Location = new System.Drawing.Point(18, 27);
            this.lLokalizacjaZrodelDanych.Name = "lLokalizacjaZrodelDanych";
            this.lLokalizacjaZrodelDanych.Size = new System.Drawing.Size(399, 13);
            this.lLokalizacjaZrodelDanych.TabIndex = 0;
            this.lLokalizacjaZrodelDanych.Text = "Domyślna lokalizacja zapisywanych/otwieranych źródeł danych w programie Ixdavel:";
            // 
            // gbKatalogiDomyslneMireMex
            // 
            this.gbKatalogiDomyslneMireMex.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
								| System.Windows.Forms.AnchorStyles.Right)));
            this.gbKatalogiDomyslneMireMex.Controls.Add(this.tbSciezkaSchematowModeliSZ);
            this.gbKatalogiDomyslneMireMex.Controls.Add(this.bSciezkaSchematowModeliSZ);
            this.gbKatalogiDomyslneMireMex.Controls.Add(this.tbSciezkaLokalnegoSerweraSZ);
            this.gbKatalogiDomyslneMireMex.Controls.Add(this.bSciezkaLokalnegoSerweraSZ);
            this.gbKatalogiDomyslneMireMex.Controls.Add(this.lLokalizacjaSchematowModeli);
            this.gbKatalogiDomyslneMireMex.Controls.Add(this.lLokalizacjaLokalnegoSwiataZmiennych);
            this.gbKatalogiDomyslneMireMex.Location = new System.Drawing.Point(3, 252);
            this.gbKatalogiDomyslneMireMex.Name = "gbKatalogiDomyslneMireMex";
            this.gbKatalogiDomyslneMireMex.Size = new System.Drawing.Size(485, 121);
            this.gbKatalogiDomyslneMireMex.TabIndex = 5;
            this.gbKatalogiDomyslneMireMex.TabStop = false;
            this.gbKatalogiDomyslneMireMex.Text = "Katalogi domyślne Świata Zmiennych";
            // 
            // tbSciezkaSchematowModeliSZ
            // 
            this.tbSciezkaSchematowModeliSZ.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
								| System.Windows.Forms.AnchorStyles.Right)));
            this.tbSciezkaSchematowModeliSZ.Location = new System.Drawing.Point(42, 82);
            this.tbSciezkaSchematowModeliSZ.Name = "tbSciezkaSchematowModeliSZ";
            this.tbSciezkaSchematowModeliSZ.Size = new System.Drawing.Size(410, 20);
            this.tbSciezkaSchematowModeliSZ.TabIndex = 4;
            this.tbSciezkaSchematowModeliSZ.Click += new System.EventHandler(this.bSciezkaLokalnegoModeluSZ_Click);
            // 
            // bSciezkaSchematowModeliSZ
            // 
            this.bSciezkaSchematowModeliSZ.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bSciezkaSchematowModeliSZ.BackColor = System.Drawing.Color.Black;
            this.bSciezkaSchematowModeliSZ.BackgroundImage = global::MireMex.Properties.Resources.ikona_przegladaj_katalog;
            this.bSciezkaSchematowModeliSZ.BackgroundImageInactive = null;
            this.bSciezkaSchematowModeliSZ.Location = new System.Drawing.Point(458, 81);
            this.bSciezkaSchematowModeliSZ.MaximumSize = new System.Drawing.Size(999999, 21);
            this.bSciezkaSchematowModeliSZ.MinimumSize = new System.Drawing.Size(1, 21);
            this.bSciezkaSchematowModeliSZ.Name = "bSciezkaSchematowModeliSZ";
            this.bSciezkaSchematowModeliSZ.Size = new System.Drawing.Size(21, 21);
            this.bSciezkaSchematowModeliSZ.TabIndex = 5;
            this.bSciezkaSchematowModeliSZ.Transparent = true;
            this.bSciezkaSchematowModeliSZ.Click += new System.EventHandler(this.bSciezkaLokalnegoModeluSZ_Click);
            // 
            // tbSciezkaLokalnegoSerweraSZ
            // 
            this.tbSciezkaLokalnegoSerweraSZ.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
								| System.Windows.Forms.AnchorStyles.Right)));
            this.tbSciezkaLokalnegoSerweraSZ.Location = new System.Drawing.Point(42, 43);
            this.tbSciezkaLokalnegoSerweraSZ.Name = "tbSciezkaLokalnegoSerweraSZ";
            this.tbSciezkaLokalnegoSerweraSZ.Size = new System.Drawing.Size(410, 20);
            this.tbSciezkaLokalnegoSerweraSZ.TabIndex = 1;
            this.tbSciezkaLokalnegoSerweraSZ.Click += new System.EventHandler(this.bSciezkaLokalnegoSerweraSZ_Click);
            // 
            // bSciezkaLokalnegoSerweraSZ
            // 
            this.bSciezkaLokalnegoSerweraSZ.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bSciezkaLokalnegoSerweraSZ.BackColor = System.Drawing.Color.Black;
            this.bSciezkaLokalnegoSerweraSZ.BackgroundImage = global::MireMex.Properties.Resources.ikona_przegladaj_katalog;
            this.bSciezkaLokalnegoSerweraSZ.BackgroundImageInactive = null;
            this.bSciezkaLokalnegoSerweraSZ.Location = new System.Drawing.Point(458, 42);
            this.bSciezkaLokalnegoSerweraSZ.MaximumSize = new System.Drawing.Size(999999, 21);
            this.bSciezkaLokalnegoSerweraSZ.MinimumSize = new System.Drawing.Size(1, 21);
            this.bSciezkaLokalnegoSerweraSZ.Name = "bSciezkaLokalnegoSerweraSZ";
            this.bSciezkaLokalnegoSerweraSZ.Size = new System.Drawing.Size(21, 21);
            this.bSciezkaLokalnegoSerweraSZ.TabIndex = 2;
            this.bSciezkaLokalnegoSerweraSZ.Transparent = true;
            this.bSciezkaLokalnegoSerweraSZ.Click += new System.EventHandler(this.bSciezkaLokalnegoSerweraSZ_Click);
            // 
            // lLokalizacjaSchematowModeli
            // 
            this.lLokalizacjaSchematowModeli.AutoSize = true;
            this.lLokalizacjaSchematowModeli.Location = new System.Drawing.Point(18, 66);
            this.lLokalizacjaSchematowModeli.Name = "lLokalizacjaSchematowModeli";
            this.lLokalizacjaSchematowModeli.Size = new System.Drawing.Size(288, 13);
            this.lLokalizacjaSchematowModeli.TabIndex = 3;
            this.lLokalizacjaSchematowModeli.Text = "Domyślna lokalizacja schematów modeli Świata Zmiennych:";
            // 
            // lLokalizacjaLokalnegoSwiataZmiennych
            // 
            this.lLokalizacjaLokalnegoSwiataZmiennych.AutoSize = true;
            this.lLokalizacjaLokalnegoSwiataZmiennych.Location = new System.Drawing.Point(18, 27);
            this.lLokalizacjaLokalnegoSwiataZmiennych.Name = "lLokalizacjaLokalnegoSwiataZmiennych";
            this.lLokalizacjaLokalnegoSwiataZmiennych.Size = new System.Drawing.Size(287, 13);
            this.lLokalizacjaLokalnegoSwiataZmiennych.TabIndex = 0;
            this.lLokalizacjaLokalnegoSwiataZmiennych.Text = "Domyślna lokalizacja lokalnego serwera Świata Zmiennych:";
            // 
            // bSciezkaZapisywanychOtwieranychPlikowExcel
            // 
            this.bSciezkaZapisywanychOtwieranychPlikowExcel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bSciezkaZapisywanychOtwieranychPlikowExcel.BackColor = System.Drawing.Color.Black;
            this.bSciezkaZapisywanychOtwieranychPlikowExcel.BackgroundImage = global::MireMex.Properties.Resources.ikona_przegladaj_katalog;
            this.bSciezkaZapisywanychOtwieranychPlikowExcel.BackgroundImageInactive = null;
            this.bSciezkaZapisywanychOtwieranychPlikowExcel.Enabled = false;
            this.bSciezkaZapisywanychOtwieranychPlikowExcel.Location = new System.Drawing.Point(461, 34);
            this.bSciezkaZapisywanychOtwieranychPlikowExcel.MaximumSize = new System.Drawing.Size(999999, 21);
            this.bSciezkaZapisywanychOtwieranychPlikowExcel.MinimumSize = new System.Drawing.Size(1, 21);
            this.bSciezkaZapisywanychOtwieranychPlikowExcel.Name = "bSciezkaZapisywanychOtwieranychPlikowExcel";
            this.bSciezkaZapisywanychOtwieranychPlikowExcel.Size = new System.Drawing.Size(21, 21);
            this.bSciezkaZapisywanychOtwieranychPlikowExcel.TabIndex = 3;
            this.bSciezkaZapisywanychOtwieranychPlikowExcel.Transparent = true;
            this.bSciezkaZapisywanychOtwieranychPlikowExcel.Click += new System.EventHandler(this.bSciezkaZapisywanychOtwieranychPlikowExcel_Click);
            // 
            // szKonfiguratorDomyslnychKatalogow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.bSciezkaZapisywanychOtwieranychPlikowExcel);
            this.Controls.Add(this.gbKatalogiDomyslneMireMex);
            this.Controls.Add(this.gbKatalogiDomyslneIxdavel);
            this.Controls.Add(this.tbSciezkaZapisywanychOtwieranychPlikowExcel);
            this.Controls.Add(this.cbSciezkaZapisywanychOtwieranychPlikowExcelUzywana);
            this.Controls.Add(this.lLokalizacjaPlikowExcel);
            this.Name = "szKonfiguratorDomyslnychKatalogow";
            this.Size = new System.Drawing.Size(491, 378);
            this.gbKatalogiDomyslneIxdavel.ResumeLayout(false);
            this.gbKatalogiDomyslneIxdavel.PerformLayout();
            this.gbKatalogiDomyslneMireMex.ResumeLayout(false);
            this.gbKatalogiDomyslneMireMex.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
		#endregion
	}
}
