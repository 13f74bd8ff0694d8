/*
 * Makes the user wait until no process named excel is running, then shows a two-step registration
 * panel: request a key by sending an email and optional details to a web service, or enter a
 * received key. The constructor shrinks the window and starts the timer, and each timer_Tick
 * checks the process list. Once none remain, it stops the timer, swaps the panels and enlarges the
 * window. Saving a key validates it through the license manager, stores it in the machine-wide
 * registry, calls Program, removes older files and offers to start the updater before closing.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Licencja;
using Lib;
using Microsoft.Win32;

namespace Registry
{
    public partial class Rejestracja : Form
    {
        public Rejestracja()
        {
            InitializeComponent();
            MenadzerJezykow.Instance.ApplyForForm(MenadzerJezykow.Project.IxdavelRejestracja, this);
            // The form starts small, holding only the waiting message; timer_Tick grows it to
            // 631x490 once registration can go ahead.
            Width = 313;
            Height = 150;
            CenterToScreen();
            // Index 0 is the placeholder entry, which bPrzeslij_Click rejects, so the user has to
            // pick a real option.
            cbDoddatkowySkladnik.SelectedIndex = 0;
            pnlOczekiwanie.Visible = false;
            pnlRejestracja.Visible = false;
            // Both panels stay hidden until the first tick decides which one to show.
            timer.Enabled = true;
        }

        /// <summary>
        /// Looks up a localized message by id for this form's project through the language manager
        /// singleton.
        /// </summary>
        public string LangMsg(string id)
        {
            return MenadzerJezykow.Instance.GetMsg(MenadzerJezykow.Project.IxdavelRejestracja, this, id);
        }

        private void bPrzeslij_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            if (string.IsNullOrEmpty(tbEmail.Text)) MessageBox.Show(LangMsg("MusiszPodacSwojAdresEMail"));
            else
            {
                try
                {
                    int[] dodatki;
                    // Maps the choice to add-on ids: index 1 sends {1} and index 2 sends {1, 2}.
                    // The placeholder shows a message and returns before the service is called.
                    switch (cbDoddatkowySkladnik.SelectedIndex)
                    {
                        case 1: dodatki = new int[] { 1 }; break;
                        case 2: dodatki = new int[] { 1, 2 }; break;
                        default: MessageBox.Show(LangMsg("MusiszWybracDodatkowySkladnikAplikacji")); return;
                    }

                    // The service answers with a status string, and only the three listed values
                    // show a message; any other value passes silently. Exceptions go to the catch,
                    // which puts ex.Message into the localized error text.
                    switch (MenadzerWebService.Instance.Rejestruj(dodatki, tbEmail.Text, tbImie.Text, tbNazwisko.Text, tbFirma.Text, tbTelefon.Text))
                    {
                        case "With email":
                            MessageBox.Show(LangMsg("ZgloszenieZostaloPrzyjete1"), LangMsg("Komunikat"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            break;
                        case "Without email":
                            MessageBox.Show(LangMsg("ZgloszenieZostaloPrzyjete2"), LangMsg("Komunikat"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            break;
                        case "Error":
                            MessageBox.Show(LangMsg("WystapilBladPodczasRejestracji"), LangMsg("Blad"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            break;
                    }
                }
                catch (Exception ex) { MessageBox.Show(string.Format(LangMsg("WystapilBladPodczasPrzesylaniaZgloszenia"), ex.Message), LangMsg("Blad"), MessageBoxButtons.OK, MessageBoxIcon.Error); }

                Cursor.Current = Cursors.Default;
            }
        }

        private void bZarejestruj_Click(object sender, EventArgs e)
        {
            // The key is trimmed and upper-cased both for validation and for storage, so " abc-1 "
            // is checked and saved as "ABC-1". If validation fails, nothing happens.
            if (MenadzerLicencji.Instance.Licencja.NowyKluczRejestracyjny(tbKlucz.Text.Trim().ToUpper()))
            {
                // ustawienie klucza w rejestrze (dostępnego dla wszystkich użytkowników)
                try
                {
                    // If this write or Program.RejestracjaKlucza throws, the remaining steps are
                    // skipped, the save error is shown and the form stays open.
                    ZapiszWartoscRejestru("Aktualizator", "AppKey", tbKlucz.Text.Trim().ToUpper());
                    Program.RejestracjaKlucza();
                    try
                    {
                        // usunięcie plików ze starszej wersji aplikacji
                        if (Directory.Exists(Sciezki.InstallPath + "Wtyczki"))
                        {
                            string[] dirs = Directory.GetDirectories(Sciezki.InstallPath + "Wtyczki", "*.*");
                            foreach (string dir in dirs) Directory.Delete(dir, true);
                        }
                        if (File.Exists(Sciezki.InstallPath + "SolsaVia.exe")) File.Delete(Sciezki.InstallPath + "SolsaVia.exe");
                    }
                    catch { }
                    // Yes is the default button. A failure to start the updater is ignored, and
                    // the form closes either way.
                    if (MessageBox.Show(LangMsg("PoWprowadzeniuKluczaRejestracyjnegoZalecanaJestAktualizacjaProgramu"), LangMsg("Pytanie"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                    {
                        try
                        {
                            ProcessStartInfo p = new ProcessStartInfo(Sciezki.InstallPath + "Aktualizator.exe");
                            Process myProcess = Process.Start(p);
                        }
                        catch { }
                    }
                    Close();
                }
                catch (Exception ex) { Lib.Komunikaty.ShowError(LangMsg("NieUdaloSieZapisaniePlikuZLicencjaNaDyskuLokalnym"), ex); }
            }
        }

        private void ZapiszWartoscRejestru(string subKey, string key, string value)
        {
            // An empty subKey writes straight into the add-in key, while "Aktualizator" gives
            // "...IxdavelMireMex\Aktualizator".
            if (subKey != "") subKey = @"\" + subKey;
            // The key is opened for writing; if it is missing, the returned null means the value
            // is silently not written.
            RegistryKey key1 = RegistryHelper.OpenLMSoftware(@"Microsoft\Office\Excel\Addins\IxdavelMireMex" + subKey, true);
            if (key1 != null)
            {
                key1.SetValue(key, value);
            }
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // GetProcessesByName matches names without the .exe extension. While any match exists,
            // the waiting panel stays visible and the timer keeps polling.
            if (Process.GetProcessesByName("excel").GetLength(0) == 0)
            {
                timer.Enabled = false;
                pnlOczekiwanie.Visible = false;
                pnlRejestracja.Visible = true;
                // Mono leaves a hidden panel unanchored: it takes the waiting panel's bounds before the window grows.
                pnlRejestracja.Bounds = pnlOczekiwanie.Bounds;
                // Once the waiting is over, the cancel button is relabelled with the localized
                // close text.
                bAnuluj.Text = LangMsg("Zamknij");
                Width = 631;
                Height = 490;
                CenterToScreen();
            }
            else pnlOczekiwanie.Visible = true;
        }
    }
}
