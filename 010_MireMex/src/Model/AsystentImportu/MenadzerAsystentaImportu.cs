/*
 * Drives an Excel import assistant in two ways. One builds a template worksheet from an ordered
 * column list. The other imports selected spreadsheet and CSV files from a folder into a target.
 * UtworzFormatke opens the column-order form, and when that form raises Koniec a new sheet is
 * added and named. The sheet gets one labelled row per column, each label cell is registered as a
 * workbook name, and the template is saved in the workbook's data. ImportujKatalog picks the
 * folder, lets the user choose files, prepares the target and passes each file to one import
 * assistant while PostepAsystentaImportu shows progress. It then archives cleanly imported files,
 * closes the target and shows a summary.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using MireMex.Model.Serwery;
using MireMex.Model.AsystentImportu.ProjektImportu;

namespace MireMex.Model.AsystentImportu
{
    /// <summary>
    /// Shared entry point for the assistant: Instance builds one object on first read and keeps it
    /// in a static field, though the public constructor still allows separate objects.
    /// </summary>
    class MenadzerAsystentaImportu : Managers.MultilangClass
    {
        static private MenadzerAsystentaImportu instance;
        static public MenadzerAsystentaImportu Instance
        {
            get
            {
                if (instance == null) instance = new MenadzerAsystentaImportu();
                return instance;
            }
        }

        /// <summary>
        /// Lang, used below for localized texts, is reached through the MultilangClass base.
        /// </summary>
        public MenadzerAsystentaImportu()
            : base()
        {
        }

        /// <summary>
        /// The form is shown with Show, not ShowDialog, so this returns at once. The worksheet is
        /// only built later, when the form raises Koniec and calls the handler below.
        /// </summary>
        public void UtworzFormatke(Model model)
        {
            AsystentImportuKolejnoscKolumn aikk = new AsystentImportuKolejnoscKolumn(model);
            aikk.Koniec += new AsystentImportuKolejnoscKolumn.KoniecDelegate(AsystentImportuKolejnoscKolumn_Koniec);
            aikk.Model = model;
            aikk.Show();
        }

        /// <summary>
        /// Receives the column-order form itself and reads its ListaKolumn nodes and Model from it.
        /// The form is closed only on the non-cancel path, so after Cancel it stays open.
        /// </summary>
        private void AsystentImportuKolejnoscKolumn_Koniec(AsystentImportuKolejnoscKolumn aikk)
        {
            //Utworzenie arkusza, w którym tworzona będzie formatka
            Object oWorkBook = ModulStartowy.Connector.GetActiveWorkBook();
            // The new sheet is taken to be whichever sheet is active after AddWorksheet. Its
            // current name is offered as the default in the dialog and is the name deleted on
            // cancel.
            ModulStartowy.Connector.AddWorksheet(oWorkBook);
            Object oWorkSheet = ModulStartowy.Connector.GetActiveWorkSheet();
            string nazwaArkusza = ModulStartowy.Connector.GetWorkSheetName(oWorkSheet);

            //Zapytanie o nazwę arkusza, w którym tworzona ma być formatka
            Dialogs.InputForm inputForm = new Dialogs.InputForm(nazwaArkusza, Lang("PodajNazweArkuszaTworzonejFormatki"));
            DialogResult dialogResult = inputForm.ShowDialog();
            // Cancel removes the freshly added sheet by name, so no empty sheet is left behind.
            if (dialogResult == DialogResult.Cancel)
            {
                List<string> doUsuniecia = new List<string>();
                doUsuniecia.Add(nazwaArkusza);
                ModulStartowy.Connector.RemoveWorksheets(oWorkBook, doUsuniecia);
            }
            else
            {
                // OK with blank text, or any result other than OK and Cancel, keeps the default
                // name but still builds the template. After a rename, the name is read back from
                // the sheet, and that value is used in the cell addresses and workbook names
                // below.
                if (dialogResult == DialogResult.OK && inputForm.Value.Trim() != "")
                {
                    ModulStartowy.Connector.SetWorkSheetName(oWorkSheet, inputForm.Value);
                    nazwaArkusza = ModulStartowy.Connector.GetWorkSheetName(oWorkSheet);
                }

                // row grows by one per handled node, so nodes fill consecutive rows from 1 down.
                // Cells a and b differ only in the 1 versus 2 argument. A node whose Typ matches
                // no case is skipped and uses no row.
                int row = 1;
                ExcelConnector.ExcelAddress a, b;

                //Utworzenie formatki zgodnie z podanymi parametrami
                foreach (AsystentImportuKolejnoscKolumn.KolumnaNode kolumnaNode in aikk.ListaKolumn.Nodes)
                {
                    // Each case writes the object's display name into a, borders a and b, fills
                    // them, registers a under a workbook name and autofits a's column. The three
                    // cases differ only in the source object, the fill values and the name suffix.
                    switch (kolumnaNode.Typ)
                    {
                        case AsystentImportuKolejnoscKolumn.KolumnaNode.TypObiektu.toModelBiznesowy:
                            a = new ExcelConnector.ExcelAddress(ModulStartowy.Connector.RCNames, nazwaArkusza, 1, row);
                            b = new ExcelConnector.ExcelAddress(ModulStartowy.Connector.RCNames, nazwaArkusza, 2, row);
                            ModulStartowy.Connector.SetFormula(oWorkBook, a, kolumnaNode.ObiektAsModelBiznesowy.NazwaModeluBiznesowego);

                            ModulStartowy.Connector.SetBorder(oWorkBook, a, 1);
                            ModulStartowy.Connector.SetBorder(oWorkBook, b, 1);
                            ModulStartowy.Connector.SetBackgroundColor(oWorkBook, a, 50, true);
                            ModulStartowy.Connector.SetBackgroundColor(oWorkBook, b, 35, true);

                            // The model's name ends in "__model". Attributes and measures append
                            // "_" plus their NazwaSQL instead. A sheet converting to "Plan" with
                            // measure "Kwota" gives "_IxdavelAI_Plan_Kwota".
                            ModulStartowy.Connector.Names_Add(oWorkBook, "_IxdavelAI_" + Model.KonwertujNaNazweSQL(nazwaArkusza) + "__model", a);

                            ModulStartowy.Connector.AutoFitColumn(oWorkSheet, a.Column);

                            row++;
                            break;
                        // Attribute rows fill only cell a; cell b keeps its default background,
                        // unlike model and measure rows.
                        case AsystentImportuKolejnoscKolumn.KolumnaNode.TypObiektu.toAtrybutWymiaru:
                            a = new ExcelConnector.ExcelAddress(ModulStartowy.Connector.RCNames, nazwaArkusza, 1, row);
                            b = new ExcelConnector.ExcelAddress(ModulStartowy.Connector.RCNames, nazwaArkusza, 2, row);
                            ModulStartowy.Connector.SetFormula(oWorkBook, a, kolumnaNode.ObiektAsAtrybutWymiaru.Nazwa);

                            ModulStartowy.Connector.SetBorder(oWorkBook, a, 1);
                            ModulStartowy.Connector.SetBorder(oWorkBook, b, 1);
                            ModulStartowy.Connector.SetBackgroundColor(oWorkBook, a, 15, true);

                            // A sheet that converts to "Sprzedaz" with attribute NazwaSQL "Region"
                            // gives the name "_IxdavelAI_Sprzedaz_Region".
                            ModulStartowy.Connector.Names_Add(oWorkBook, "_IxdavelAI_" + Model.KonwertujNaNazweSQL(nazwaArkusza) + "_" + kolumnaNode.ObiektAsAtrybutWymiaru.NazwaSQL, a);

                            ModulStartowy.Connector.AutoFitColumn(oWorkSheet, a.Column);

                            row++;
                            break;
                        case AsystentImportuKolejnoscKolumn.KolumnaNode.TypObiektu.toMiara:
                            a = new ExcelConnector.ExcelAddress(ModulStartowy.Connector.RCNames, nazwaArkusza, 1, row);
                            b = new ExcelConnector.ExcelAddress(ModulStartowy.Connector.RCNames, nazwaArkusza, 2, row);
                            ModulStartowy.Connector.SetFormula(oWorkBook, a, kolumnaNode.ObiektAsMiara.Nazwa);

                            ModulStartowy.Connector.SetBorder(oWorkBook, a, 1);
                            ModulStartowy.Connector.SetBorder(oWorkBook, b, 1);
                            ModulStartowy.Connector.SetBackgroundColor(oWorkBook, a, 44, true);
                            ModulStartowy.Connector.SetBackgroundColor(oWorkBook, b, 19, true);

                            ModulStartowy.Connector.Names_Add(oWorkBook, "_IxdavelAI_" + Model.KonwertujNaNazweSQL(nazwaArkusza) + "_" + kolumnaNode.ObiektAsMiara.NazwaSQL, a);

                            ModulStartowy.Connector.AutoFitColumn(oWorkSheet, a.Column);

                            row++;
                            break;
                    }
                }

                //Zapisanie informacji o formatce w formie formularza
                MireMex.Model.DaneSkoroszytu.DaneSkoroszytu dsk = Managers.MenadzerDanychSkoroszytu.Instance.Odczytaj(oWorkBook);
                dsk.FormularzeAsystentaImportu.Add(new MireMex.Model.DaneSkoroszytu.FormularzAsystentaImportu(nazwaArkusza, aikk.Model.GetInfo()));
                dsk.Zapisz(oWorkBook);

                // The form is closed only once the sheet and its stored entry exist.
                aikk.Close();
            }
        }

        /// <summary>
        /// Each call builds a new AsystentImportu_ImportFormatki and passes its result straight
        /// through.
        /// </summary>
        public bool ImportujFormatke()
        {
            AsystentImportu_ImportFormatki asystent = new AsystentImportu_ImportFormatki();
            return asystent.Importuj();
        }

        /// <summary>
        /// Same import with transakcje set to false.
        /// </summary>
        public bool ImportujKatalog(ISerwerDanych serwerDanych, ProjektImportu.ProjektImportu projektImportu, string nazwaProjektu)
        {
            return ImportujKatalog(serwerDanych, projektImportu, nazwaProjektu, false);
        }

        /// <summary>
        /// Returns false when no folder is given, the folder does not exist, target preparation
        /// fails or no import assistant can be built. Returns true otherwise, including when the
        /// file dialog is not confirmed or when processing logged an exception.
        /// </summary>
        public bool ImportujKatalog(ISerwerDanych serwerDanych, ProjektImportu.ProjektImportu projektImportu, string nazwaProjektu, bool transakcje)
        {
            // Records whether the project had no folder on entry. A folder chosen in the dialog
            // here is reset to null on every later exit, so the project never keeps a folder it
            // did not already have.
            bool ustawialemKatalog = String.IsNullOrEmpty(projektImportu.ZrodloDanych.Katalog);

            if (String.IsNullOrEmpty(projektImportu.ZrodloDanych.Katalog))
            {
                System.Windows.Forms.FolderBrowserDialog fbd = new FolderBrowserDialog();
                if (fbd.ShowDialog() == DialogResult.OK)
                    projektImportu.ZrodloDanych.Katalog = fbd.SelectedPath;
            }

            // Reached with an empty folder when the browse dialog was cancelled or the project had
            // an empty path.
            if (String.IsNullOrEmpty(projektImportu.ZrodloDanych.Katalog))
            {
                Lib.Komunikaty.ShowError("Nie wskazano katalogu zawierającego pliki wejściowe");
                return false;
            }

            if (!System.IO.Directory.Exists(projektImportu.ZrodloDanych.Katalog))
            {
                Lib.Komunikaty.ShowError("Katalog wejściowy (" + projektImportu.ZrodloDanych.Katalog + ") nie istnieje");
                if (ustawialemKatalog) projektImportu.ZrodloDanych.Katalog = null;
                return false;
            }

            AsystentImportuWyborPlikow wybor = new AsystentImportuWyborPlikow(projektImportu.ZrodloDanych.Katalog, nazwaProjektu);
            if (wybor.ShowDialog() == DialogResult.OK)
            {
                //Przygotowanie sie
                if (!projektImportu.MiejsceDocelowe.Przygotuj(serwerDanych))
                {
                    if (ustawialemKatalog) projektImportu.ZrodloDanych.Katalog = null;
                    return false;
                }

                // The archive folder is created after the target is prepared and before any file
                // can be moved into it by PrzeniesPlikDoArchiwum.
                projektImportu.ZrodloDanych.UtworzKatalogArchiwum();

                AsystentImportu_Import asystent = AsystentImportu_Import.UtworzAsystenta(serwerDanych, projektImportu, transakcje);
                if (asystent == null)
                {
                    if (ustawialemKatalog) projektImportu.ZrodloDanych.Katalog = null;
                    return false;
                }

                AsystentImportuPodsumowanieNowe podsumowanie = new AsystentImportuPodsumowanieNowe();

                PostepAsystentaImportu postep = new PostepAsystentaImportu();
                // A current value of 0 hides the "(x of y)" suffix, so this shows only the
                // localized header with empty bars.
                postep.UpdateFileInfo(Lang("PrzygotowywanieImportu"), 0, 0);
                postep.UpdateRowInfo("", 0, 0);
                postep.Show();

                List<string> toImport = new List<string>();
                string plik;
                foreach (string it in wybor.Wybrane)
                {
                    plik = it;

                    // The extension check is case-insensitive through ToLower: "Dane.XLSX" is kept
                    // and "dane.txt" is dropped without notice. Only the kept files count toward
                    // the progress total.
                    if (plik.ToLower().EndsWith(".csv") ||
                        plik.ToLower().EndsWith(".xls") ||
                        plik.ToLower().EndsWith(".xlsx") ||
                        plik.ToLower().EndsWith(".xlsm") ||
                        plik.ToLower().EndsWith(".xlsb")) toImport.Add(plik);
                }

                //Importowanie plikow
                try
                {
                    // One-based position of the current file, shown against toImport.Count, for
                    // example 3 of 7.
                    int i = 1;
                    foreach (string it in toImport)
                    {
                        plik = it;
                        postep.UpdateFileInfo(Lang("PrzetwarzaniePliku", System.IO.Path.GetFileName(plik)), i, toImport.Count);
                        postep.Refresh();
                        bool zaimportowano = asystent.Importuj(postep, podsumowanie, plik);

                        // The same summary object is passed for every file. A file is archived
                        // only when its import succeeded, it has no errors and its correct count
                        // equals its imported count. Otherwise it stays in the folder and a log
                        // entry records the counts.
                        if (zaimportowano && podsumowanie.IloscBlednych == 0 && podsumowanie.IloscPoprawnych == podsumowanie.IloscZaimportowanych)
                            projektImportu.ZrodloDanych.PrzeniesPlikDoArchiwum(plik);
                        else Lib.Log.Add(GetType(), Lib.LogObjects.Kategoria.Import, String.Format("Nie przeniesiono pliku do archiwum (Plik: {0}, IloscBlednych: {1}, IloscPoprawnych: {2}, IloscZaimportowanych: {3}).", plik, podsumowanie.IloscBlednych, podsumowanie.IloscPoprawnych, podsumowanie.IloscZaimportowanych));

                        i++;
                    }
                }
                catch (Exception ex)
                {
                    // Any exception ends the loop, so the remaining files are not processed. It is
                    // logged as critical and not rethrown, and the summary is still shown.
                    Lib.Log.Add(GetType(), Lib.LogObjects.Kategoria.Krytyczna, "Wystąpił błąd podczas przetwarzania plików", ex);
                }
                finally
                {
                    // Runs whether the loop ends normally or by exception, so the target prepared
                    // above is always closed with Zakoncz on this path.
                    projektImportu.MiejsceDocelowe.Zakoncz(serwerDanych);
                }

                // The progress window closes only after Zakoncz, and the summary opens non-modally
                // with Show.
                postep.Close();
                podsumowanie.Show();
            }

            if (ustawialemKatalog) projektImportu.ZrodloDanych.Katalog = null;

            return true;
        }
    }

    /// <summary>
    /// Progress window with a file bar, a row bar and an elapsed-time label. Every update ends in
    /// Refresh, which repaints the window at once.
    /// </summary>
    public class PostepAsystentaImportu : Form
    {
        /// <summary>
        /// Wymagana zmienna projektanta.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Set in the constructor, so elapsed time counts from the window's creation, not from
        /// Show.
        /// </summary>
        private DateTime start;
        private Label lCzas;
        private ProgressBar pbFile;
        private Label lFileOpis;
        private Label lRowOpis;
        private ProgressBar pbRow;
        private Button bCancel;
        /// <summary>
        /// Set only by the cancel button. The window stops nothing itself; callers read it through
        /// Canceled.
        /// </summary>
        private bool canceled = false;
        public bool Canceled { get { return canceled; } }

        public PostepAsystentaImportu()
        {
            InitializeComponent();
            Lib.MenadzerJezykow.Instance.ApplyForForm(this);

            start = DateTime.Now;
        }

        private void bCancel_Click(object sender, EventArgs e)
        {
            canceled = true;
            DialogResult = DialogResult.Cancel;
        }

        public void UpdateFileInfo(string naglowek, int current, int total)
        {
            // With header "Plik a.csv", current 2 and total 5, the text is "Plik a.csv (2 Z 5)",
            // where Z is replaced by the localized "Z" message. With current 0 it is the header
            // alone.
            string tresc = naglowek + (current != 0 ? " (" + current + " " + Lib.MenadzerJezykow.Instance.GetMsg(this, "Z") + " " + total + ")" : "");

            lFileOpis.Text = tresc;
            pbFile.Minimum = 0;
            pbFile.Maximum = total;
            // Maximum is set before Value, and Value is capped at total, so a current of 9 with a
            // total of 5 shows a full bar.
            pbFile.Value = (current <= total ? current : total);
            RefreshCzas();

            // Calls the resize handler directly so the layout follows the new file text.
            PostepAsystentaImportu_Resize(this, new EventArgs());
        }

        public void UpdateRowInfo(string naglowek, int current, int total)
        {
            lRowOpis.Text = naglowek + (current != 0 ? " (" + current + " " +  Lib.MenadzerJezykow.Instance.GetMsg(this, "Z") + " " + total + ")" : "");
            pbRow.Minimum = 0;
            pbRow.Maximum = total;
            pbRow.Value = (current <= total ? current : total);
            RefreshCzas();
        }

        public void RefreshCzas()
        {
            TimeSpan ts = DateTime.Now.Subtract(start);
            // Built from the Hours, Minutes and Seconds parts, so whole days are not shown: 25
            // hours elapsed displays as 01:00:00.
            lCzas.Text = ts.Hours.ToString("00") + ":" + ts.Minutes.ToString("00") + ":" + ts.Seconds.ToString("00");
            this.Refresh();
        }

        private void PostepAsystentaImportu_Resize(object sender, EventArgs e)
        {
            Graphics g = this.CreateGraphics();
            SizeF k = g.MeasureString(lFileOpis.Text, lFileOpis.Font, lFileOpis.Width);
            // Measures the file text wrapped to the label width. If it measures 13 pixels high,
            // roznica is 3. If it measures 32 pixels (two lines), 16 - 32 is negative and roznica
            // is 0.
            int roznica = Math.Max(0, 16 - Convert.ToInt32(Math.Round(k.Height)));

            // Form height and the other controls shift by roznica from their designer values of
            // 190, 16, 28, 65 and 84.
            this.Height = 190 + roznica;
            lFileOpis.Height = 16 + roznica;
            pbFile.Top = 28 + roznica;
            lRowOpis.Top = 65 + roznica;
            pbRow.Top = 84 + roznica;
        }

        /// <summary>
        /// Wyczyść wszystkie używane zasoby.
        /// </summary>
        /// <param name="disposing">prawda, jeśli zarządzane zasoby powinny zostać zlikwidowane; w przeciwnym wypadku fałsz.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Kod generowany przez Projektanta formularzy Windows

        /// <summary>
        /// Metoda wymagana do obsługi projektanta - nie należy modyfikować
        /// jej zawartości w edytorze kodu.
        /// </summary>
        private void InitializeComponent()
        {
            this.lCzas = new System.Windows.Forms.Label();
            this.pbFile = new System.Windows.Forms.ProgressBar();
            this.lFileOpis = new System.Windows.Forms.Label();
            this.lRowOpis = new System.Windows.Forms.Label();
            this.pbRow = new System.Windows.Forms.ProgressBar();
            this.bCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lCzas
            // 
            this.lCzas.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lCzas.Location = new System.Drawing.Point(530, 9);
            this.lCzas.Name = "lCzas";
            this.lCzas.Size = new System.Drawing.Size(69, 16);
            this.lCzas.TabIndex = 6;
            this.lCzas.Text = "00:00:00";
            this.lCzas.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // pbFile
            // 
            this.pbFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pbFile.Location = new System.Drawing.Point(12, 28);
            this.pbFile.Name = "pbFile";
            this.pbFile.Size = new System.Drawing.Size(587, 23);
            this.pbFile.TabIndex = 5;
            // 
            // lFileOpis
            // 
            this.lFileOpis.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lFileOpis.Location = new System.Drawing.Point(12, 9);
            this.lFileOpis.Name = "lFileOpis";
            this.lFileOpis.Size = new System.Drawing.Size(512, 16);
            this.lFileOpis.TabIndex = 4;
            this.lFileOpis.Text = "Przetwarzanie pliku xyz.txt (1 z 10)";
            // 
            // lRowOpis
            // 
            this.lRowOpis.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lRowOpis.Location = new System.Drawing.Point(12, 65);
            this.lRowOpis.Name = "lRowOpis";
            this.lRowOpis.Size = new System.Drawing.Size(512, 16);
            this.lRowOpis.TabIndex = 7;
            this.lRowOpis.Text = "Przetwarzanie wiersza 1 z 123";
            // 
            // pbRow
            // 
            this.pbRow.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pbRow.Location = new System.Drawing.Point(12, 84);
            this.pbRow.Name = "pbRow";
            this.pbRow.Size = new System.Drawing.Size(587, 23);
            this.pbRow.TabIndex = 8;
            // 
            // bCancel
            // 
            this.bCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bCancel.BackgroundImage = global::MireMex.Properties.Resources.cancel;
            this.bCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bCancel.Location = new System.Drawing.Point(499, 117);
            this.bCancel.Name = "bCancel";
            this.bCancel.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bCancel.Size = new System.Drawing.Size(100, 23);
            this.bCancel.TabIndex = 9;
            this.bCancel.Text = "Anuluj";
            this.bCancel.UseVisualStyleBackColor = true;
            this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
            // 
            // PostepAsystentaImportu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(611, 152);
            this.ControlBox = false;
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.pbRow);
            this.Controls.Add(this.lRowOpis);
            this.Controls.Add(this.lCzas);
            this.Controls.Add(this.pbFile);
            this.Controls.Add(this.lFileOpis);
            this.Name = "PostepAsystentaImportu";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Postęp importu";
            this.Resize += new System.EventHandler(this.PostepAsystentaImportu_Resize);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
