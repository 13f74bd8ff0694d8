/*
 * Fills a fixed-size dialog from the current license and the running assembly, and opens links or
 * starts the update program. The constructor copies the edition, owner and key from the license
 * manager's license into labels, then shows the assembly's informational version and whether the
 * process is 32- or 64-bit. Link clicks pass the label text to the shell, as a mailto address or
 * as a web address. The update button starts Aktualizator.exe from the assembly's folder, then
 * closes the dialog and the application.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using Licencja;
using System.Diagnostics;
using Lib.LogObjects;
using Lib;

namespace MireMex.Dialogs
{
    public partial class OXelfinie : Form
    {
        public OXelfinie()
        {
            InitializeComponent();
            Lib.MenadzerJezykow.Instance.ApplyForForm(this);
            // With no license manager instance, every label keeps its designer text, the version
            // label included.
            if (MenadzerLicencji.Instance != null)
            {
                lNazwaEdycji.Text = MenadzerLicencji.Instance.Licencja.NazwaLicencji;
                lLicencjaDla.Text = MenadzerLicencji.Instance.Licencja.WlascicielLicencji;
                lNumerLicencji.Text = MenadzerLicencji.Instance.Licencja.KluczRejestracyjny;
                foreach (object attribute in Assembly.GetExecutingAssembly().GetCustomAttributes(false))
                {
                    if (attribute is AssemblyInformationalVersionAttribute)
                    {
                        AssemblyInformationalVersionAttribute informationalVersion = (AssemblyInformationalVersionAttribute)attribute;
                        // IntPtr.Size is 4 in a 32-bit process and 8 in a 64-bit one, so the label
                        // reads like "<version> (64-bit)".
                        lWersjaStatic.Text = informationalVersion.InformationalVersion + " (" + (IntPtr.Size == 4 ? "32-bit" : "64-bit") + ")";
                    }
                }
            }
            bZamknij.Focus();
            // Setting both the minimum and maximum size to the size after layout stops the
            // auto-sized form from being resized.
            MinimumSize = Size;
            MaximumSize = MinimumSize;
        }

        private void bZamknij_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void lkWsparcie_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("mailto:" + lkWsparcie.Text);
        }

        private void lkWWW_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Any failure to open the address is swallowed, so the dialog stays open and
                // usable.
                System.Diagnostics.Process.Start(lkWWW.Text);
            }
            catch { }
        }

        private void bAktualizuj_Click(object sender, EventArgs e)
        {
            try
            {
                string path = System.Reflection.Assembly.GetExecutingAssembly().Location;
                // The path is cut after its last backslash, so C:\App\X.exe becomes
                // C:\App\Aktualizator.exe.
                int lastSlash = path.LastIndexOf('\\');
                path = path.Substring(0, lastSlash + 1) + "Aktualizator.exe";
                // The dialog and the application close only after Process.Start returns; if it
                // throws, the error is logged and shown instead.
                Process.Start(path);
                this.Close();
                ModulStartowy.Connector.CloseApp();
            }
            catch (Exception ex)
            {
                Log.Add(this.GetType(), Kategoria.Error, MenadzerJezykow.Instance.GetMsg(this, "AktualizacjaPrzerwana"), ex);
                Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "AktualizacjaPrzerwana"), ex);
            }
        }

    }
}
