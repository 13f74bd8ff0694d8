/*
 * Lets the user build a list of publication items for the active workbook and hand the enabled
 * ones to the caller. The constructor fills the versioning, format and mode combos from the
 * configuration and the connector, picks a default target folder and name, and loads the list
 * saved in the workbook into bsrcPublicationItem, which feeds the grid. Selecting a row copies
 * that item's options into the option controls. Option changes are written back to the item only
 * when its mode is the custom one, and the wylaczZdarzenia flag mutes that write-back while
 * controls are filled from code. Zastosuj, OK and Publikuj store the combo settings in
 * MenadzerKonfiguracji and the list in the workbook, and Publikuj also exposes the enabled items
 * through ElementyPublikacji with DialogResult.OK; lists can also be saved to and read from .pubx
 * XML files.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using ExcelConnector;
using ShellLib;
using MireMex.Managers;
using MireMex.Model.DaneSkoroszytu;

namespace MireMex.Model.Publikacja
{
	using DaneSkoroszytu = MireMex.Model.DaneSkoroszytu.DaneSkoroszytu;
	public partial class Publikacja : Form
	{
		/// <summary>
		/// The combos must be filled in this order: versioning, then format, then modes, because
		/// WypelnijTrybyPublikacji filters the modes by cbFormat.Text.
		/// </summary>
		public Publikacja()
		{
			InitializeComponent();
            // automatyczna internacjonalizacja formatki
            Lib.MenadzerJezykow.Instance.ApplyForForm(this);
            // The grid column headers are translated by key here, in addition to ApplyForForm.
            colNazwa.HeaderText = Lib.MenadzerJezykow.Instance.GetMsg(this, "colNazwa");
            colPublMode.HeaderText = Lib.MenadzerJezykow.Instance.GetMsg(this, "colPublMode");
            colContent.HeaderText = Lib.MenadzerJezykow.Instance.GetMsg(this, "colContent");

			// Stays empty when no workbook is active; the format choice and the default name below
			// both branch on this.
			string nazwaSkoroszytu = String.Empty;
            object wybranySkoroszyt = ModulStartowy.Connector.GetActiveWorkBook();
            if (wybranySkoroszyt != null)
                nazwaSkoroszytu = ModulStartowy.Connector.GetWorkBookFullName(wybranySkoroszyt);

            // BeginUpdate/EndUpdate hold back repainting while the items are replaced.
            cbWersjonowanie.BeginUpdate();
            cbWersjonowanie.Items.Clear();
            // The designer's fixed items are replaced with the WersjonowanieNaString texts, so the
            // text saved by ZapiszKonfiguracje can be matched against them again.
            cbWersjonowanie.Items.Add(ElementPublikacji.WersjonowanieNaString(Wersjonowanie.Brak));
            cbWersjonowanie.Items.Add(ElementPublikacji.WersjonowanieNaString(Wersjonowanie.Data));
            cbWersjonowanie.Items.Add(ElementPublikacji.WersjonowanieNaString(Wersjonowanie.DataGodzina));
            
            string text;
            if (cbWersjonowanie.Items.Count > 0)
            {
                // Restores the last versioning text stored under "Wersjonowanie"; text that no
                // longer matches any item falls back to index 0.
                if (MenadzerKonfiguracji.Instance.UstawieniaPublikacji.ContainsKey("Wersjonowanie"))
                {
                    text = MenadzerKonfiguracji.Instance.UstawieniaPublikacji["Wersjonowanie"];
                    if (cbWersjonowanie.Items.Contains(text))
                        cbWersjonowanie.SelectedItem = text;
                    else
                        cbWersjonowanie.SelectedIndex = 0;
                }
                else
                    cbWersjonowanie.SelectedIndex = 0;
            }
           
            cbWersjonowanie.EndUpdate();
            
            // XLSX and XLSM are offered only for the listed connector types; XLS and HTML are
            // always added, so the list never ends up empty.
            cbFormat.BeginUpdate();
            cbFormat.Items.Clear();
            
            // Dodajemy nowe formaty Excela
            if (ModulStartowy.Connector.Type == ExcelConnector.ExcelConnector.ConnectorType.Excel2007 ||
                ModulStartowy.Connector.Type == ExcelConnector.ExcelConnector.ConnectorType.Excel2010 ||
                ModulStartowy.Connector.Type == ExcelConnector.ExcelConnector.ConnectorType.Excel2013 ||
                ModulStartowy.Connector.Type == ExcelConnector.ExcelConnector.ConnectorType.Excel2016)
            {
                cbFormat.Items.Add(ElementPublikacji.FormatNaString(FormatPublikacji.XLSX));
                cbFormat.Items.Add(ElementPublikacji.FormatNaString(FormatPublikacji.XLSM));
            }
            
            // Dodajemy istniejące formaty plików
            cbFormat.Items.Add(ElementPublikacji.FormatNaString(FormatPublikacji.XLS));
            cbFormat.Items.Add(ElementPublikacji.FormatNaString(FormatPublikacji.HTML));
            
            string ext;
            int n;
            if (cbFormat.Items.Count > 0)
            {
                if (!String.IsNullOrEmpty(nazwaSkoroszytu))
                {
                    cbFormat.SelectedIndex = 0;
                    // For a workbook "C:\dane\raport.XLSM", ext becomes "(.xlsm)" and the loop
                    // selects the last item whose text contains it. If no item text contains the
                    // parenthesised extension, index 0 stays selected.
                    ext = "(" + Path.GetExtension(nazwaSkoroszytu).ToLower() + ")";
                    for (n = 0; n < cbFormat.Items.Count; n++)
                        if (cbFormat.Items[n].ToString().Contains(ext))
                            cbFormat.SelectedIndex = n;
                }
                else
                {
                    // With no active workbook, the format last saved under "Format" is restored
                    // instead.
                    if (MenadzerKonfiguracji.Instance.UstawieniaPublikacji.ContainsKey("Format"))
                    {
                        text = MenadzerKonfiguracji.Instance.UstawieniaPublikacji["Format"];
                        if (cbFormat.Items.Contains(text))
                            cbFormat.SelectedItem = text;
                        else
                            cbFormat.SelectedIndex = 0;
                    }
                    else
                        cbFormat.SelectedIndex = 0;
                }
            }
            

        	cbFormat.EndUpdate();

            // Setting SelectedIndex above may already have run cbFormat_SelectedIndexChanged; this
            // call makes sure the modes are filled for the final format either way.
            WypelnijTrybyPublikacji();

			// For "raport.xlsx" the default name is "raport_Obraz". Setting Text fires
			// tbNazwa_TextChanged, which refreshes the path preview.
			if (!String.IsNullOrEmpty(nazwaSkoroszytu))
				tbNazwa.Text = Path.GetFileNameWithoutExtension(nazwaSkoroszytu) + "_Obraz";
			
			// The target folder is the source workbook's folder, or else the configured
			// publication folder (created if missing), or else the user's personal documents
			// folder.
			if (MenadzerKonfiguracji.Instance.Consts.PublikujWKataloguZrodlowym)
			{
				// Ścieżka katalogu skoroszytu źródłowego:
				try
				{
                    var name = ModulStartowy.Connector.GetWorkBookFullName(ModulStartowy.Connector.GetActiveWorkBook());
                    if (name != null)
                        tbLokalizacja.Text = Path.GetDirectoryName(name);
                    if (tbLokalizacja.Text != null && tbLokalizacja.Text.StartsWith(@"http:\"))
                        tbLokalizacja.Text = tbLokalizacja.Text.Replace(@"\", "/").Replace("http:/", "http://");
				}
				catch
				{
				}
			}
			else
			 if (!String.IsNullOrEmpty(MenadzerKonfiguracji.Instance.Consts.SciezkaPublikowanychSkoroszytow))
			{
				// If the folder can't be created, the error is logged and tbLokalizacja stays
				// empty, so the preview shows the "choose a path" message.
				try
				{
					if (!System.IO.Directory.Exists(MenadzerKonfiguracji.Instance.Consts.SciezkaPublikowanychSkoroszytow))
						System.IO.Directory.CreateDirectory(MenadzerKonfiguracji.Instance.Consts.SciezkaPublikowanychSkoroszytow);
					tbLokalizacja.Text = MenadzerKonfiguracji.Instance.Consts.SciezkaPublikowanychSkoroszytow;
				}
				catch (Exception ex)
				{
					Lib.Log.Add(this.GetType(), Lib.LogObjects.Kategoria.Blad, Lib.MenadzerJezykow.Instance.GetMsg(this,"BladTworzeniaFolderu"), ex);
				}
			}
			else
			{
				tbLokalizacja.Text = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			}
			
			// Dodajemy elementy z pliku skoroszytu
            DaneSkoroszytu danesk = MenadzerDanychSkoroszytu.Instance.Odczytaj(ModulStartowy.Connector.GetActiveWorkBook());
			// Each loaded item whose options no longer match its configured mode is switched to
			// the "własny" mode entry when the configuration has one, so the grid shows a mode
			// that fits the stored options.
			if (danesk != null && danesk.ListaElementowPublikacji != null && danesk.ListaElementowPublikacji.Count > 0)
			{
                foreach(ElementPublikacji ep in danesk.ListaElementowPublikacji)
                {
                    //dzieki temu przy kolejnym otwarciu publikacji uaktualnia sie tryb publikacji wczytany z pliku
                    if (!SprawdzTrybPublikacji(ep) && MenadzerKonfiguracji.Instance.ListaTrybowPublikacji.ContainsKey("własny"))
                    {
                        ep.TrybPublikacji = MenadzerKonfiguracji.Instance.ListaTrybowPublikacji["własny"];
                    }
                    bsrcPublicationItem.Add(ep);
                }

			}
		}
		
		// Lista elementów publikacji
		private bool wylaczZdarzenia;
		/// <summary>
		/// Set only by btPublikuj_Click to the enabled items; it stays null if the form is closed
		/// any other way.
		/// </summary>
		private List<ElementPublikacji> elementyPublikacji;
		public List<ElementPublikacji> ElementyPublikacji { get { return elementyPublikacji; } }
		#region --------------------- Funkcje pomocnicze -------
		/// <summary>
		/// Odświeża ścieżkę do publikacji na podstawie wypełnionych pól z kontrolkami
		/// </summary>
		private void OdswiezSciezkePublikacji()
		{
			// A location that is blank after trimming shows a prompt; otherwise the preview path
			// is built from the current location, name, versioning and format texts.
			if (tbLokalizacja.Text.Trim() == "")
				tbSciezkaPublikacji.Text = Lib.MenadzerJezykow.Instance.GetMsg(this, "WybierzSciezkePublikacji");
			else
				tbSciezkaPublikacji.Text =
					ElementPublikacji.UtworzSciezkePublikacji(
						tbLokalizacja.Text,
						tbNazwa.Text,
                        ElementPublikacji.StringNaWersjonowanie(cbWersjonowanie.Text), 
						ElementPublikacji.StringNaFormat(cbFormat.Text),
                     	false);
		}
		
		/// <summary>
		/// Czyści i wyłącza kontrolki z opcjami publikacji
		/// </summary>
		private void WyczyscKontrolki()
		{
			// Used when no row is selected. The CheckedChanged handlers still fire, but
			// WybranyElement returns null, so nothing is written back.
			rbObszarWszystko.Checked = true;
			cbUsunKomentarze.Checked = false;
			cbUsunObiektyVB.Checked = false;
			cbTnijLaczaMiedzyskoroszytowe.Checked = false;
			cbTnijLaczaWewnatrzskoroszytowe.Checked = false;
			cbUsunUkryte.Checked = false;
			cbTylkoWartosci.Checked = false;
            cbUsunFunkcje.Checked = false;
			gbObszar.Enabled = false;
			gbOpcje.Enabled = false;
		}
		
		/// <summary>
		/// Wypełnia kontrolki opcji publikacji dla wybranego elementu publikacji
		/// </summary>
		/// <param name="ep">Element publikacji</param>
		private void WypelnijKontrolki(ElementPublikacji ep)
		{
			// The steps run in order: load the item's flags, apply the format rules, enable by
			// mode, apply the single-sheet rule, then copy the resulting states back into the
			// item. So any value forced here, for example by HTML, is stored in the item.
			WylaczZdarzenia();
			
			rbObszarWszystko.Checked = ep.ObszarPublikacji == ObszarPublikacji.Wszystko;
			rbObszarWydruku.Checked = ep.ObszarPublikacji == ObszarPublikacji.Wydruku;
			cbUsunKomentarze.Checked = ep.UsunKomentarze;
			cbUsunObiektyVB.Checked = ep.UsunObiektyVB;
			cbTnijLaczaMiedzyskoroszytowe.Checked = ep.TnijLaczaMiedzyskoroszytowe;
			cbTnijLaczaWewnatrzskoroszytowe.Checked = ep.TnijLaczaWewnatrzskoroszytowe;
			cbUsunUkryte.Checked = ep.UsunUkryte;
			cbTylkoWartosci.Checked = ep.TylkoWartosci;
            cbUsunFunkcje.Checked = ep.UsunFunkcje;

            // HTML forces every option except comments and locks them. XLSX forces VB-object
            // removal and locks only that box. XLS and XLSM keep the item's values and unlock
            // everything.
            switch (ep.FormatPublikacji)
            {
                case FormatPublikacji.HTML:
                    cbUsunObiektyVB.Checked = true;
                    cbTnijLaczaMiedzyskoroszytowe.Checked = true;
                    cbTnijLaczaWewnatrzskoroszytowe.Checked = true;
                    cbUsunUkryte.Checked = true;
                    cbTylkoWartosci.Checked = true;
                    cbUsunFunkcje.Checked = false;

                    cbUsunKomentarze.Enabled = true;
                    cbUsunObiektyVB.Enabled = false;
                    cbTnijLaczaMiedzyskoroszytowe.Enabled = false;
                    cbTnijLaczaWewnatrzskoroszytowe.Enabled = false;
                    cbUsunUkryte.Enabled = false;
                    cbTylkoWartosci.Enabled = false;
                    cbUsunFunkcje.Enabled = false;
                    break;
                case FormatPublikacji.XLSX:
                    cbUsunObiektyVB.Checked = true;
                    cbUsunObiektyVB.Enabled = false;

                    cbUsunKomentarze.Enabled = true;
                    cbTnijLaczaMiedzyskoroszytowe.Enabled = true;
                    cbTnijLaczaWewnatrzskoroszytowe.Enabled = true;
                    cbUsunUkryte.Enabled = true;
                    cbTylkoWartosci.Enabled = true;
                    cbUsunFunkcje.Enabled = true;
                    break;
                case FormatPublikacji.XLS:
                case FormatPublikacji.XLSM:
                    cbUsunKomentarze.Enabled = true;
                    cbUsunObiektyVB.Enabled = true;
                    cbTnijLaczaMiedzyskoroszytowe.Enabled = true;
                    cbTnijLaczaWewnatrzskoroszytowe.Enabled = true;
                    cbUsunUkryte.Enabled = true;
                    cbTylkoWartosci.Enabled = true;
                    cbUsunFunkcje.Enabled = true;
                    break;
            }
            
            // zmiana 14.06.16, zamiast sprawdzac tryb publikacji po nazwie sprawdzamy czy tryb jest niestandardowy
            if (ep.TrybPublikacji != null && ep.TrybPublikacji.Nazwa != Lib.MenadzerJezykow.Instance.GetMsg(this, "Wlasny")) 
            {
                //wyłączamy wszystkie szczegółowe opcje publikacji jeśli user wybrał jakiś tryb zdefiniowany z góry
                gbOpcje.Enabled = false;
                gbObszar.Enabled = false;
            }
            else
            {
                //wlączamy wszystkie szczegołowe opcje publikacji jeśli user wybrał tryb niestandardowy
                gbOpcje.Enabled = true;
                gbObszar.Enabled = true;
                // The HTML case above disabled cbUsunUkryte; it is re-enabled here for every other
                // format in the custom mode.
                if (ep.FormatPublikacji != FormatPublikacji.HTML)
                    cbUsunUkryte.Enabled = true;
            }

			// With exactly one sheet selected, for example Arkusze = ["Sheet1"], intra-workbook
			// links are always cut and the box is locked.
			if (ep.Arkusze != null && ep.Arkusze.Count == 1)
			{
                cbTnijLaczaWewnatrzskoroszytowe.Enabled = false;
				cbTnijLaczaWewnatrzskoroszytowe.Checked = true;
			}
			else // dodane 20.06.16 dzięki czemu gdy user wybierze tryb Własny kontrulka jest enabled
                if (ep.FormatPublikacji != FormatPublikacji.HTML && ep.TrybPublikacji.Nazwa == Lib.MenadzerJezykow.Instance.GetMsg(this, "Wlasny"))
			{
				cbTnijLaczaWewnatrzskoroszytowe.Enabled = true;
			}
			
			// Copying the control states back makes the item match what is shown, including values
			// that the format or single-sheet rules forced.
			ep.ObszarPublikacji = rbObszarWszystko.Checked ? ObszarPublikacji.Wszystko : ObszarPublikacji.Wydruku;
			ep.UsunKomentarze = cbUsunKomentarze.Checked;
			ep.UsunObiektyVB = cbUsunObiektyVB.Checked;
			ep.TnijLaczaWewnatrzskoroszytowe = cbTnijLaczaWewnatrzskoroszytowe.Checked;
			ep.TnijLaczaMiedzyskoroszytowe = cbTnijLaczaMiedzyskoroszytowe.Checked;
			ep.UsunUkryte = cbUsunUkryte.Checked;
			ep.TylkoWartosci = cbTylkoWartosci.Checked;
            ep.UsunFunkcje = cbUsunFunkcje.Checked;
			
			// Events are turned back on only after the write-back, so the handler can't interleave
			// with the assignments above.
			WlaczZdarzenia();
		}
		
		/// <summary>
		/// Wyłącza wykonywanie zdarzeń w formularzu
		/// </summary>
		private void WylaczZdarzenia()
		{
			wylaczZdarzenia = true;
		}
		
		/// <summary>
		/// Włącza wykonywanie zdarzeń w formularzu
		/// </summary>
		private void WlaczZdarzenia()
		{
			wylaczZdarzenia = false;
		}
		
		/// <summary>
		/// Zwraca aktualnie wybrany element publikacji,
		/// </summary>
		/// <returns>Wybrany element lub null jeśli coś poszło nie tak.</returns>
		private ElementPublikacji WybranyElement()
		{
			// MultiSelect is off in the designer, so at most one row is ever selected.
			if (dgvListaPublikacji.SelectedRows.Count == 0)
				return null;
			
			// The bound row object is cast with as, so a row not bound to an ElementPublikacji
			// also yields null.
			return dgvListaPublikacji.SelectedRows[0].DataBoundItem as ElementPublikacji;
		}
		
		/// <summary>
		/// Rebuilds the mode combo from the configured modes. For HTML only the mode named like the
		/// translated "Wlasny" is listed and the combo is disabled; otherwise every mode is listed.
		/// </summary>
		private void WypelnijTrybyPublikacji()
		{
			cbTrybPublikacji.BeginUpdate();
			cbTrybPublikacji.Items.Clear();
			TrybPublikacji tp;
			// The dictionary keys are used only for lookup; the combo shows each mode's Nazwa.
			foreach (string o in MenadzerKonfiguracji.Instance.ListaTrybowPublikacji.Keys)
			{
				tp = MenadzerKonfiguracji.Instance.ListaTrybowPublikacji[o];
                if(cbFormat.Text != ElementPublikacji.FormatNaString(FormatPublikacji.HTML) || tp.Nazwa == Lib.MenadzerJezykow.Instance.GetMsg(this, "Wlasny"))
                {
                    cbTrybPublikacji.Items.Add(tp.Nazwa);
                }
			}
            cbTrybPublikacji.Enabled = cbFormat.Text != ElementPublikacji.FormatNaString(FormatPublikacji.HTML);
			
            string text;
			if (cbTrybPublikacji.Items.Count > 0)
			{
				// Restores the mode name saved under "TrybPublikacji" if it is still listed;
				// otherwise index 0 is selected.
				if (MenadzerKonfiguracji.Instance.UstawieniaPublikacji.ContainsKey("TrybPublikacji"))
				{
					text = MenadzerKonfiguracji.Instance.UstawieniaPublikacji["TrybPublikacji"];
					if (cbTrybPublikacji.Items.Contains(text))
						cbTrybPublikacji.SelectedItem = text;
					else
						cbTrybPublikacji.SelectedIndex = 0;
				}
				else
					cbTrybPublikacji.SelectedIndex = 0;
			}
            
            cbTrybPublikacji.EndUpdate();
		}
		
        /// <summary>
        /// Returns true for the custom mode, or when the item's options equal the configured mode
        /// of the same name. It returns false for a null mode or a name that is missing from the
        /// configuration.
        /// </summary>
        private bool SprawdzTrybPublikacji(ElementPublikacji ep)
        {
            if (ep.TrybPublikacji == null)
                return false;

            if (ep.TrybPublikacji.Nazwa == Lib.MenadzerJezykow.Instance.GetMsg(this, "Wlasny"))  // w tym trybie można przypisać dowolny obszar, dowolne opcje
                return true;

            TrybPublikacji tp = null;
            // Configuration keys are looked up in lower case, so a mode named "Standard" is found
            // under "standard".
            if (MenadzerKonfiguracji.Instance.ListaTrybowPublikacji.ContainsKey(ep.TrybPublikacji.Nazwa.ToLower()))
                tp = MenadzerKonfiguracji.Instance.ListaTrybowPublikacji[ep.TrybPublikacji.Nazwa.ToLower()];
            else
                return false;

            // Area, inter-workbook links, values-only, comments, hidden cells and functions are
            // compared. UsunObiektyVB and TnijLaczaWewnatrzskoroszytowe are not part of the match.
            return tp.Obszar == ep.ObszarPublikacji && tp.TnijLaczaMiedzyskoroszytowe == ep.TnijLaczaMiedzyskoroszytowe &&
                   tp.TylkoWartosci == ep.TylkoWartosci && tp.UsunKomentarze == ep.UsunKomentarze && tp.UsunUkryte == ep.UsunUkryte && 
                   tp.UsunFunkcje == ep.UsunFunkcje;
        }

		/// <summary>
		/// Sprawdza czy podana ścieżka może zostać użyta jako lokalizacja do publikacji
		/// </summary>
		/// <param name="sciezka">Sciezka do sprawdzenia</param>
		/// <returns>TRUE jeśli ścieżka może być użyta jako lokalizacja do publikacji</returns>
		private bool SprawdzLokalizacjePublikacji(string sciezka)
		{
			// Null or blank input is rejected. Input is trimmed first, so "  C:\out  " is checked
			// as "C:\out".
			if (sciezka == null) 
				return false;
			
			sciezka = sciezka.Trim();
			if (sciezka == "") 
				return false;
			
			if (!sciezka.StartsWith("http://"))
			 if (!sciezka.StartsWith("ftp://"))
			 if (!sciezka.StartsWith("https://"))
      		 if (!System.IO.Directory.Exists(sciezka))
      		 	 return false;
			
			return true;
		}
		
		/// <summary>
		/// Sprawdza czy podana nazwa może zostać użyta jako nazwa pliku publikacji
		/// </summary>
		/// <param name="nazwa">nazwa pliku do sprawdzenia</param>
		/// <returns>TRUE jeśli nazwa może być użyta jako nazwa pliku publikacji</returns>
		private bool SprawdzNazwePliku(string nazwa)
		{
			if (nazwa == null) 
				return false;
			
			nazwa = nazwa.Trim();
			if (nazwa == "") 
				return false;
            
            
            // The invalid file-name characters include path separators, so a name such as "a\b" is
            // rejected.
            char[] znakiNiedozwolone = System.IO.Path.GetInvalidFileNameChars();
			foreach(char z in znakiNiedozwolone)
			{
				if (nazwa.IndexOf(z) >= 0)
					return false;
			}
			
			return true;
		}
		
		/// <summary>
		/// Inserts or updates five keys in UstawieniaPublikacji and persists them with
		/// ZapiszZmiany. The constructor and WypelnijTrybyPublikacji read them back on the next
		/// opening.
		/// </summary>
		private void ZapiszKonfiguracje()
		{
			if (MenadzerKonfiguracji.Instance.UstawieniaPublikacji.ContainsKey("Wersjonowanie"))
				MenadzerKonfiguracji.Instance.UstawieniaPublikacji["Wersjonowanie"] = cbWersjonowanie.Text;
			else
				MenadzerKonfiguracji.Instance.UstawieniaPublikacji.Add("Wersjonowanie", cbWersjonowanie.Text);
			
			if (MenadzerKonfiguracji.Instance.UstawieniaPublikacji.ContainsKey("Format"))
				MenadzerKonfiguracji.Instance.UstawieniaPublikacji["Format"] = cbFormat.Text;
			else
				MenadzerKonfiguracji.Instance.UstawieniaPublikacji.Add("Format", cbFormat.Text);
			
			if (MenadzerKonfiguracji.Instance.UstawieniaPublikacji.ContainsKey("TrybPublikacji"))
				MenadzerKonfiguracji.Instance.UstawieniaPublikacji["TrybPublikacji"] = cbTrybPublikacji.Text;
			else
				MenadzerKonfiguracji.Instance.UstawieniaPublikacji.Add("TrybPublikacji", cbTrybPublikacji.Text);
			
			if (MenadzerKonfiguracji.Instance.UstawieniaPublikacji.ContainsKey("Lokalizacja"))
				MenadzerKonfiguracji.Instance.UstawieniaPublikacji["Lokalizacja"] = tbLokalizacja.Text;
			else
				MenadzerKonfiguracji.Instance.UstawieniaPublikacji.Add("Lokalizacja", tbLokalizacja.Text);
			
			// Stored as "Tak"/"Nie" from btEdytujTrybPubl.Visible, which btZaawansowane_Click
			// toggles; Publikacja_Shown collapses the panel when it reads "Nie".
			if (MenadzerKonfiguracji.Instance.UstawieniaPublikacji.ContainsKey("ZaawansowaneWidoczne"))
				MenadzerKonfiguracji.Instance.UstawieniaPublikacji["ZaawansowaneWidoczne"] = (btEdytujTrybPubl.Visible ? "Tak" : "Nie");
			else
				MenadzerKonfiguracji.Instance.UstawieniaPublikacji.Add("ZaawansowaneWidoczne", (btEdytujTrybPubl.Visible ? "Tak" : "Nie"));
				
			
			MenadzerKonfiguracji.Instance.ZapiszZmiany();
		}
		
		/// <summary>
		/// Replaces the workbook's saved list with the current grid list, marks it changed and
		/// saves it. It returns without saving if no workbook is active or no workbook data can be
		/// read.
		/// </summary>
		private void ZapiszListeWSkoroszycie()
		{
            object wybranyskor = ModulStartowy.Connector.GetActiveWorkBook();
            if (wybranyskor == null)
                return;

            DaneSkoroszytu datask = MireMex.Managers.MenadzerDanychSkoroszytu.Instance.Odczytaj(wybranyskor);
            if (datask == null)
                return;

            // A fresh list is built, so items removed from the grid disappear from the workbook
            // too; the same item objects the grid holds are added.
            datask.ListaElementowPublikacji = new List<ElementPublikacji>();

            ElementPublikacji ep;
            foreach (object o in bsrcPublicationItem.List)
            {
                ep = o as ElementPublikacji;
                if (ep == null)
                    continue;
                datask.ListaElementowPublikacji.Add(ep);
            }

            datask.DokonanoZmian = true;
            datask.Zapisz(wybranyskor);
		}

        #endregion
		#region ---------------------- Kontrolki ---------------
		/// <summary>
		/// Opens the mode editor. After OK, every item is re-checked against the edited modes, and
		/// items that no longer match are set to the "własny" entry.
		/// </summary>
		private void btEdytujTrybPubl_Click(object sender, EventArgs e)
		{
			TrybyPublikacji tp = new TrybyPublikacji();
			tp.ShowDialog();
			if(tp.DialogResult == DialogResult.OK)
			{
                // zmiana 23.06.16 Podczas edycji trybu publikacji aktualizujemy go w pojedynczych ustawieniach publikacji.
                //                 Po edycji nazwy trybu publikacji rówież aktualizujemy nazwę (jeżeli tryb został tylko zmodyfukowany, nie zmieniono nazwy)
                ElementPublikacji publElement;
                foreach (object o in bsrcPublicationItem.List)
                {
                    publElement = o as ElementPublikacji;
                    if (o == null)
                        continue;
                    // jeżeli tryb publikacji nie istnieje w postaci jaką podał user to ustawiamy na sztywno "własny"
                    if (!SprawdzTrybPublikacji(publElement) && MenadzerKonfiguracji.Instance.ListaTrybowPublikacji.ContainsKey("własny"))
                    {
                        publElement.TrybPublikacji = MenadzerKonfiguracji.Instance.ListaTrybowPublikacji["własny"];
                    }
                }
                // kod niższy uaktualnia informacje na zakładkach zawansowanych po zmianie trybu przez usera
                dgvListaPublikacji.Invalidate();
                // Repaints the mode column and re-runs the selection handler, so the option
                // controls show the updated mode of the selected row.
                dgvListaPublikacji_SelectionChanged(null, null);

			}
		}
		
		//Przeglądaj katalogi
		private void btPrzegladaj_Click(object sender, EventArgs e)
		{
			// Folder picker owned by this form. If the current location can't be preselected, the
			// error is ignored and the dialog opens at its default.
			ShellBrowseForFolderDialog fbd = new ShellBrowseForFolderDialog();
        	fbd.hwndOwner = this.Handle;
            fbd.Title = Lib.MenadzerJezykow.Instance.GetMsg(this, "PUBLIKACJA_MESSAGE_001");
           	fbd.DetailsFlags = ShellBrowseForFolderDialog.BrowseInfoFlag.BIF_SHAREABLE;
            try
            {
            	fbd.SetSelection(this.Handle, tbLokalizacja.Text);
            }
            catch
            {
            }
            fbd.ShowDialog();
            if (fbd.DialogResult == DialogResult.OK)
            {
            	// The chosen folder goes through the same validation as manual input; it is stored
            	// trimmed only if valid.
            	if (!SprawdzLokalizacjePublikacji(fbd.FullName))
	        		Lib.Komunikaty.ShowError(Lib.MenadzerJezykow.Instance.GetMsg(this, "PUBLIKACJA_ERROR_014"));
            	else
	            	tbLokalizacja.Text = fbd.FullName.Trim();
            }
		}
		
		// Odświeżenie pola ze ścieżką publikacji
		void tbNazwa_TextChanged(object sender, EventArgs e)
		{
			// Shared by the TextChanged events of the name, location, versioning, format and mode
			// controls, so the preview follows every edit.
			OdswiezSciezkePublikacji();
		}
		
		// Dodanie nowej pozycji do listy publikacji
		void btDodajDoListy_Click(object sender, EventArgs e)
		{
			// The checks run in order: mode exists, name not blank, name has valid characters,
			// location not blank, location valid, no clash with the workbook. The first failure
			// shows its message and nothing is added.
			TrybPublikacji tp = null;

            // zmiana 02.06.16 teraz sprawdzamy czy wybrany tryb publikacji istnieje!
			if (!MenadzerKonfiguracji.Instance.ListaTrybowPublikacji.ContainsKey(cbTrybPublikacji.Text.ToLower()))
			{
				Lib.Komunikaty.ShowError(Lib.MenadzerJezykow.Instance.GetMsg(this, "PUBLIKACJA_ERROR_001"));
				return;
			}

			if (tbNazwa.Text.Trim() == "")
			{
				Lib.Komunikaty.ShowError(Lib.MenadzerJezykow.Instance.GetMsg(this, "PUBLIKACJA_ERROR_006"));
				return;
			}

			if (!SprawdzNazwePliku(tbNazwa.Text))
			{
				Lib.Komunikaty.ShowError(Lib.MenadzerJezykow.Instance.GetMsg(this, "PUBLIKACJA_ERROR_013"));
				return;
			}
			
			if (tbLokalizacja.Text.Trim() == "")
			{
       			Lib.Komunikaty.ShowError(Lib.MenadzerJezykow.Instance.GetMsg(this, "PUBLIKACJA_ERROR_007"));
				return;
			}
			
			if (!SprawdzLokalizacjePublikacji(tbLokalizacja.Text))
			{
       			Lib.Komunikaty.ShowError(Lib.MenadzerJezykow.Instance.GetMsg(this, "PUBLIKACJA_ERROR_014"));
				return;
			}
				
			// Sprawdzamy czy nazwa publikacji nie pokrywa się z nazwą skoroszytu
			string nazwaPliku;
			// The clash check runs only when versioning is Brak. If RozszerzenieFormatu gave
			// ".xlsx" and the name were "Raport", then "Raport.xlsx" would equal an active
			// "raport.xlsx" regardless of case and be rejected.
			if (ElementPublikacji.StringNaWersjonowanie(cbWersjonowanie.Text) == Wersjonowanie.Brak)
			{
				nazwaPliku = tbNazwa.Text + ElementPublikacji.RozszerzenieFormatu(ElementPublikacji.StringNaFormat(cbFormat.Text));
                object skoroszyt = ModulStartowy.Connector.GetActiveWorkBook();
                string nazwaskor = ModulStartowy.Connector.GetWorkBookName(skoroszyt);
                if (nazwaPliku.Equals(nazwaskor, StringComparison.InvariantCultureIgnoreCase))
                {
                    Lib.Komunikaty.ShowError(Lib.MenadzerJezykow.Instance.GetMsg(this, "PUBLIKACJA_ERROR_010"));
                    return;
                }
			}
            // Looked up by the lower-cased combo text, which the first check above has already
            // confirmed exists.
            tp = MenadzerKonfiguracji.Instance.ListaTrybowPublikacji[cbTrybPublikacji.Text.ToLower()];
            // The new item takes every option flag and the area from the chosen mode, so the mode
            // and its options match from the start.
            ElementPublikacji ep = new ElementPublikacji(tbNazwa.Text, 
				                      tbLokalizacja.Text,
                                      tp,
				                      ElementPublikacji.StringNaWersjonowanie(cbWersjonowanie.Text),
				                      ElementPublikacji.StringNaFormat(cbFormat.Text),
                                        tp.UsunKomentarze, 
                                        tp.UsunObiektyVB, 
                                        tp.TnijLaczaWewnatrzskoroszytowe, 
                                        tp.TnijLaczaMiedzyskoroszytowe, 
                                        tp.UsunUkryte, 
                                        tp.TylkoWartosci, 
                                        tp.UsunFunkcje, 
										true,
										true,
                                        tp.Obszar,
                                        null);
            
            bsrcPublicationItem.Add(ep);
			// Selects the new last row, then calls the selection handler explicitly so the option
			// controls show the new item.
			if (dgvListaPublikacji.Rows.Count > 0)
				dgvListaPublikacji.Rows[dgvListaPublikacji.Rows.Count - 1].Selected = true;
			dgvListaPublikacji_SelectionChanged(null, null);
		}
		
		/// <summary>
		/// btEdytujTrybPubl.Visible serves as the expanded/collapsed state, which
		/// ZapiszKonfiguracje also saves.
		/// </summary>
		void btZaawansowane_Click(object sender, EventArgs e)
		{
			if (btEdytujTrybPubl.Visible)
			{
				// znikają opcje i obszar z wyjątkiem DGV
				btEdytujTrybPubl.Visible = false;
				gbObszar.Visible = false;
				gbOpcje.Visible = false;
				
				// przyciski się przesuwają w dół
				btZaawansowane.Location = new Point(btZaawansowane.Location.X, btZaawansowane.Location.Y + 142);
				btZapiszJako.Location = new Point(btZapiszJako.Location.X, btZapiszJako.Location.Y + 142);
				btOtworz.Location = new Point(btOtworz.Location.X, btOtworz.Location.Y + 142);
				
				// DGV się wydłuża
				dgvListaPublikacji.Height = dgvListaPublikacji.Height + 142;
				
				//zmienia się napis
				btZaawansowane.Text = Lib.MenadzerJezykow.Instance.GetMsg(this, "ZaawansowaneWiecej");
			}
			else
			{
				// przyciski się przesuwają w górę
				btZaawansowane.Location = new Point(btZaawansowane.Location.X, btZaawansowane.Location.Y - 142);
				btZapiszJako.Location = new Point(btZapiszJako.Location.X, btZapiszJako.Location.Y - 142);
				btOtworz.Location = new Point(btOtworz.Location.X, btOtworz.Location.Y - 142);
				
				// DGV się skraca
				dgvListaPublikacji.Height = dgvListaPublikacji.Height - 142;
				
				// wysuwają się opcje i obszar
				btEdytujTrybPubl.Visible = true;
				gbObszar.Visible = true;
				gbOpcje.Visible = true;
				
				//zmienia się napis
				btZaawansowane.Text = Lib.MenadzerJezykow.Instance.GetMsg(this, "ZaawansowaneMniej");
			}
		}

        /// <summary>
        /// Saves the settings and the list without closing the form.
        /// </summary>
        void btZastosuj_Click(object sender, EventArgs e)
        {
            ZapiszKonfiguracje();
            ZapiszListeWSkoroszycie();
        }

		/// <summary>
		/// Settings and the list are saved first, even when no item is enabled. If no enabled item
		/// is found, an error is shown and the form stays open.
		/// </summary>
		void btPublikuj_Click(object sender, EventArgs e)
		{
			try
			{
				ZapiszKonfiguracje();
				ZapiszListeWSkoroszycie();

                List<ElementPublikacji> tmp = new List<ElementPublikacji>();
                foreach (ElementPublikacji ep in bsrcPublicationItem.List)
                    if (ep.Wlaczony)
                        tmp.Add(ep);

                if (tmp.Count == 0)
                    Lib.Komunikaty.ShowError(Lib.MenadzerJezykow.Instance.GetMsg(this, "PUBLIKACJA_ERROR_008"));
                else
                {
                    // DialogResult and elementyPublikacji are set before Close, so the caller sees
                    // OK and the enabled items.
                    this.DialogResult = DialogResult.OK;
					this.elementyPublikacji = tmp;
                    Close();
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and the form stays open without a result.
                Lib.Log.Add(this.GetType(), Lib.LogObjects.Kategoria.Blad, Lib.MenadzerJezykow.Instance.GetMsg(this, "BladPublikacji"), ex);
            }
		}

		void btAnuluj_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Also called directly with null arguments after adding an item or editing modes.
		/// </summary>
		void dgvListaPublikacji_SelectionChanged(object sender, EventArgs e)
		{
			ElementPublikacji ep = WybranyElement();
			if (ep == null)
				WyczyscKontrolki();
			else
				WypelnijKontrolki(ep);
		}
		
		/// <summary>
		/// Restores the collapsed layout if "ZaawansowaneWidoczne" was saved as "Nie". Then each
		/// item whose target folder doesn't exist is disabled, and all such folders are listed in
		/// one message.
		/// </summary>
		void Publikacja_Shown(object sender, EventArgs e)
		{
			if (MenadzerKonfiguracji.Instance.UstawieniaPublikacji.ContainsKey("ZaawansowaneWidoczne"))
				if (MenadzerKonfiguracji.Instance.UstawieniaPublikacji["ZaawansowaneWidoczne"] == "Nie")
					btZaawansowane_Click(null, null);
			
			// Informujemy usera jeśli jakaś lokalizacja publikacji nie istnieje i wyłączamy taki element w publikacji
			List<string> lokalizacjeNieIstniejace = new List<string>();
			for (int i = 0; i < bsrcPublicationItem.Count; i++)
			{
				ElementPublikacji ep = (ElementPublikacji)bsrcPublicationItem[i];
				// Checked with Directory.Exists, so a URL location is also reported and disabled
				// here.
				if (!System.IO.Directory.Exists(ep.LokalizacjaDocelowa))
				{
					lokalizacjeNieIstniejace.Add(ep.LokalizacjaDocelowa);
					ep.Wlaczony = false;
				}
			}
			if (lokalizacjeNieIstniejace.Count > 0)
			{
				string tmp = "Ponizsze lokalizacje docelowe elementów publikacji nie istnieją:\n";
				foreach(string txt in lokalizacjeNieIstniejace)
					tmp = tmp + txt + "\n";
				Lib.Komunikaty.ShowError(tmp);
			}
		}
		
		// Zapisuje opcje publikacji z kontrolek w wybranym elemencie publikacji
		private void rbObszarWszystko_CheckedChanged(object sender, EventArgs e)
		{
			// Muted while WypelnijKontrolki sets the controls from code.
			if (wylaczZdarzenia)
				return;
			
			ElementPublikacji ep = WybranyElement();
            // zmiana 14.06.16 tutaj też dostosowałem do nowej metody o sprawdzaniu czy tryb nie jest w stanie niestandardowym
			if (ep == null || ep.TrybPublikacji == null || ep.TrybPublikacji.Nazwa != Lib.MenadzerJezykow.Instance.GetMsg(this, "Wlasny")) 
				return;

			// Every option is copied from the controls on each change, whichever control raised
			// the event.
			ep.ObszarPublikacji = rbObszarWydruku.Checked ? ObszarPublikacji.Wydruku : ObszarPublikacji.Wszystko;
            ep.TnijLaczaMiedzyskoroszytowe = cbTnijLaczaMiedzyskoroszytowe.Checked;
            ep.TnijLaczaWewnatrzskoroszytowe = cbTnijLaczaWewnatrzskoroszytowe.Checked;
			ep.TylkoWartosci = cbTylkoWartosci.Checked;
            ep.UsunFunkcje = cbUsunFunkcje.Checked;
            ep.UsunKomentarze = cbUsunKomentarze.Checked;
            ep.UsunObiektyVB = cbUsunObiektyVB.Checked;
            ep.UsunUkryte = cbUsunUkryte.Checked;
		}

        /// <summary>
        /// A format change rebuilds the mode list, because HTML limits it to the custom mode.
        /// </summary>
        private void cbFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            WypelnijTrybyPublikacji();
        }

		/// <summary>
		/// Row index -1 (header) and indexes past the list are ignored. A single click on column 0,
		/// colUsun, removes the item at once.
		/// </summary>
		void dgvListaPublikacji_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			if (e.RowIndex < 0 || e.RowIndex >= bsrcPublicationItem.Count)
				return;
			
			ElementPublikacji ep = bsrcPublicationItem[e.RowIndex] as ElementPublikacji;
			if (ep == null)
				return;
			
			if (e.ColumnIndex == 0)
			{
				bsrcPublicationItem.Remove(ep);
			}
        }
		
		/// <summary>
		/// Column indexes follow the designer order: 2 is colNazwa, 3 is colPublMode, 4 is
		/// colContent. Reordering the grid columns would change which dialog opens.
		/// </summary>
		void dgvListaPublikacji_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			if (e.RowIndex < 0 || e.RowIndex >= bsrcPublicationItem.Count)
				return;
			
			ElementPublikacji ep = bsrcPublicationItem[e.RowIndex] as ElementPublikacji;
			if (ep == null)
				return;
			
            if (e.ColumnIndex == 2)
                ZmienNazweElementu(ep);

			if (e.ColumnIndex == 3)
                WybierzTrybPublikacji(ep);
			
			if (e.ColumnIndex == 4)
				WybierzZawartoscElementu(ep);
		}
		
		/// <summary>
		/// An empty list shows an error and nothing is written.
		/// </summary>
		void btZapiszJako_Click(object sender, EventArgs e)
		{
			if (bsrcPublicationItem.Count == 0)
			{
				Lib.Komunikaty.ShowError(Lib.MenadzerJezykow.Instance.GetMsg(this, "PUBLIKACJA_ERROR_003"));
				return;
			}
			
			try
			{
				SaveFileDialog saveDlg = new SaveFileDialog();
                saveDlg.Filter = Lib.MenadzerJezykow.Instance.GetMsg(this, "ListaPublikacjiXelfina") + "|*.pubx";
                saveDlg.InitialDirectory = MenadzerKonfiguracji.Instance.Consts.SciezkaPublikowanychSkoroszytow;
                DialogResult res = saveDlg.ShowDialog();
                if (res == DialogResult.OK)
                {
                    // The file holds a "Root" element with one "ListaPublikacji" child built from
                    // the bound list; btOtworz_Click reads that same shape.
                    Lib.Serializer.XmlSerializer success = new Lib.Serializer.XmlSerializer();
                    XmlNode node = success.CreateNode(XmlNodeType.Element, "Root", "");
                    node.AppendChild(success.CreateNode(node, "ListaPublikacji", bsrcPublicationItem.List));
                    success.AppendChild(node);
                    success.Save(saveDlg.FileName);
                }
			}
			catch (Exception ex)
			{
				// Failures are both logged and shown to the user.
				Lib.Log.Add(this.GetType(), Lib.LogObjects.Kategoria.Blad, Lib.MenadzerJezykow.Instance.GetMsg(this, "BladZapisuPublikacji"), ex);
				Lib.Komunikaty.ShowError(Lib.MenadzerJezykow.Instance.GetMsg(this, "PUBLIKACJA_ERROR_004"), ex);
			}
		}

		/// <summary>
		/// Asks for confirmation before replacing a non-empty list; answering No leaves it
		/// untouched.
		/// </summary>
		void btOtworz_Click(object sender, EventArgs e)
		{
			DialogResult dres;
			if (bsrcPublicationItem.Count > 0)
			{
				dres = Lib.Komunikaty.ShowWarningYesNo(Lib.MenadzerJezykow.Instance.GetMsg(this, "PUBLIKACJA_QUESTION_002"));
				if (dres == DialogResult.No)
					return;
			}
			
			OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = Lib.MenadzerJezykow.Instance.GetMsg(this, "ListaPublikacjiXelfina") + "|*.pubx";
            dlg.Multiselect = false;
            dres = dlg.ShowDialog();
            if (dres == DialogResult.OK)
            {
            	try
            	{
					Lib.Serializer.XmlSerializer xs = new Lib.Serializer.XmlSerializer();
					xs.Load(dlg.FileName);
					// Expects the root's first child to be the list node. The current list is
					// cleared only after that node is found; otherwise the thrown exception goes
					// to the catch below.
					XmlNode glowa = xs.FirstChild;
					XmlNode lista = glowa.FirstChild;
					if (lista != null)
						bsrcPublicationItem.Clear();
					else
						throw new Exception(Lib.MenadzerJezykow.Instance.GetMsg(this, "PlikNieZawieraElementow"));
					
			      	// Each child node is deserialized into an item and appended to the underlying
			      	// list.
			      	foreach(XmlNode n in lista.ChildNodes)
			      		bsrcPublicationItem.List.Add(ElementPublikacji.Deserialize(xs,n));
            	}
            	catch(Exception ex)
            	{
					Lib.Log.Add(this.GetType(), Lib.LogObjects.Kategoria.Blad, Lib.MenadzerJezykow.Instance.GetMsg(this, "BladOdczytuListyPublikacji"), ex);
					Lib.Komunikaty.ShowError(Lib.MenadzerJezykow.Instance.GetMsg(this, "PUBLIKACJA_ERROR_005"), ex);
            	}
            }
		}
        
		/// <summary>
		/// Wybranie trybu publikacji które pojawi się po kliknięciu na komórce Tryb
		/// wygląd podobny do listy skoroszytów
		/// </summary>
		private void WybierzTrybPublikacji(ElementPublikacji ep)
		{	
			// formatka ktora wyskakuje po kliknięciu na wartosc wiersza podczas publikacji (w kolumnie Tryb)
			WyborTrybuPublikacji wlzw = new WyborTrybuPublikacji();
            wlzw.WybranyElement = ep.TrybPublikacji;
            wlzw.StartPosition = FormStartPosition.Manual;
			wlzw.Location = new System.Drawing.Point(Cursor.Position.X - 15, Cursor.Position.Y - 10);
			wlzw.ShowDialog();
			
			TrybPublikacji tp;
			if (wlzw.DialogResult == DialogResult.OK)
			{
                // On OK with a non-null choice, the mode and all its flags and area overwrite the
                // item; WypelnijKontrolki then applies the format and sheet rules on top.
                tp = wlzw.WybranyElement;
				if (tp == null)
					return;

				ep.TrybPublikacji = tp;
                ep.UsunKomentarze = tp.UsunKomentarze;
                ep.UsunObiektyVB = tp.UsunObiektyVB;
                ep.TnijLaczaWewnatrzskoroszytowe = tp.TnijLaczaWewnatrzskoroszytowe;
                ep.TnijLaczaMiedzyskoroszytowe = tp.TnijLaczaMiedzyskoroszytowe;
                ep.UsunUkryte = tp.UsunUkryte;
				ep.TylkoWartosci = tp.TylkoWartosci;
                ep.UsunFunkcje = tp.UsunFunkcje;
                ep.ObszarPublikacji = tp.Obszar;

				WypelnijKontrolki(ep);
			}	
		}
		
        /// <summary>
        /// Wybór zawartości (arkuszy) do publikacji
        /// </summary>
        private void WybierzZawartoscElementu(ElementPublikacji ep)
        {
            // Returns without showing a dialog if there is no active workbook or its sheet list is
            // null; sheets whose name comes back null are skipped.
            WyborArkuszy wa = new WyborArkuszy();
            object skoroszyt = ModulStartowy.Connector.GetActiveWorkBook();
            if (skoroszyt == null)
                return;

            List<object> ars = ModulStartowy.Connector.GetWorksheets(skoroszyt);
            if (ars == null)
                return;

            List<string> tmp = new List<string>();
			string nazwaArkusza;
            foreach (object o in ars)
            {
                nazwaArkusza = ModulStartowy.Connector.GetWorkSheetName(o);
                if (nazwaArkusza != null)
                    tmp.Add(nazwaArkusza);
            }

            wa.NazwyArkuszy = tmp;
            // The item's current sheet choice and whole-workbook flag preselect the dialog.
            if (ep.Arkusze != null)
                wa.WybraneArkusze = ep.Arkusze;
			wa.CalySkoroszyt = ep.PublikujCalySkoroszyt;
			
			wa.StartPosition = FormStartPosition.Manual;
			wa.Location = new System.Drawing.Point(Cursor.Position.X - 15, Cursor.Position.Y - 10);
			
            wa.ShowDialog();
            if(wa.DialogResult == DialogResult.OK)
            {
				// Both values are taken only on OK.
				ep.PublikujCalySkoroszyt = wa.CalySkoroszyt;
				ep.Arkusze = wa.WybraneArkusze;
            }

            // Runs even after Cancel, so the single-sheet rule is re-applied to the item either
            // way.
            WypelnijKontrolki(ep);
        }

        /// <summary>
        /// Zmiana nazwy elementu publikacji
        /// </summary>
        /// <param name="ep">Element publikacji</param>
        private void ZmienNazweElementu(ElementPublikacji ep)
        {
            // The dialog receives the item itself; on OK the option controls are refreshed from
            // it.
            ZmianaNazwyElementuPublikacji znazw = new ZmianaNazwyElementuPublikacji(ep);
            znazw.StartPosition = FormStartPosition.Manual;
            znazw.Location = new System.Drawing.Point(Cursor.Position.X - 15, Cursor.Position.Y - 10);
            znazw.ShowDialog();
            if (znazw.DialogResult == DialogResult.OK)
            {
                WypelnijKontrolki(ep);
            }
        }		

		#endregion

		/// <summary>
		/// Applies exactly like Zastosuj, then closes without setting elementyPublikacji.
		/// </summary>
		void btOk_Click(object sender, EventArgs e)
		{
            btZastosuj_Click(sender, e);
			Close();
		}
	}
}
