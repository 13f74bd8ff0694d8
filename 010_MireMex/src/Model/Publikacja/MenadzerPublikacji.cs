using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Lib;
using MireMex.Managers;
using static MireMex.ModulStartowy;

namespace MireMex.Model.Publikacja
{
    /// <summary>
    /// Klasa odpowiedzialna za publikację
    /// </summary>
    public static class MenadzerPublikacji
    {
        private static readonly IManagerJezykow Lang = MenadzerJezykow.ForClass(typeof(MenadzerPublikacji));
        /// <summary>
        /// Sprawdza czy użytkownik nie anulował publikacji i jeśli tak to rzuca wyjątek
        /// </summary>
        /// <param name="pp"></param>
        private static void SprawdzAnulowanie(PostepPublikacji pp)
        {
            // Without a progress window, cancellation cannot be requested, so this never throws.
            if (pp != null && pp.Anulowano)
                throw new CancelledException();
        }
        
        /// <summary>
        /// Publikuje włączone elementy publikacji
        /// </summary>
        /// <param name="skoroszyt"></param>
        /// <param name="elementyPublikacji"></param>
        /// <param name="postepPublikacji"></param>
        public static void Publikuj(object skoroszyt, List<ElementPublikacji> elementyPublikacji, PostepPublikacji postepPublikacji)
        {
            // On null or empty input nothing is changed, so there is no state to restore.
            if (skoroszyt == null || elementyPublikacji == null || elementyPublikacji.Count == 0)
                return;
            //jeśli ma wyświetlać postęp to odświeżamy go
            if (postepPublikacji != null)
                postepPublikacji.ZmienKomunikat(Lang.GetMsg("PrzygotowywaniePublikacji"));
            //zapamiętuje oryginalny stan przeliczenia
            string oryginalne_przeliczenie = Connector.GetCalculationMode();
            // Both values must be captured before the changes below, because the finally block
            // restores exactly these.
            bool alertySaWlaczone = Connector.GetDisplayAlerts();
            //blokuje przeliczenie formuł
            Connector.SetCalculationMode("manual");
            //wyłącza alerty
            Connector.SetDisplayAlerts(false);
            //do czasu zakończenia publikacji blokuje wszystkie filtry
            MenadzerFiltrow.Instancja.BlokujPaski = true;
            // Every step after the application state is changed sits inside this try, so the
            // finally block always runs the restore.
            try
            {
                foreach (ElementPublikacji element in elementyPublikacji)
                {
                    //jeśli element nie jest włączony to go pomija
                    if (!element.Wlaczony)
                        continue;
                    //gdy formuły mają zostać zachowane to najpierw przelicza plik
                    if (!element.UsunFunkcje && !element.TylkoWartosci)
                    {
                        // Choosing Cancel here skips only this element. The remaining enabled
                        // elements are still published.
                        if (MessageBox.Show(Lang.GetMsg("OstrzezenieOKoniecznosciPrzeliczeniaFormul", element.NazwaPliku), Lang.GetMsg("Publikacja"), MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.Cancel)
                        {
                            continue;
                        }
                        // The recalculation runs even though calculation mode is manual, so kept
                        // formulas hold current values.
                        global::Ixdavel.Skroty.Instance.CTRL_F9_Job();
                    }
                    // The check runs after the recalculation and before each element is published.
                    // The thrown exception ends the whole loop.
                    SprawdzAnulowanie(postepPublikacji);
                    // Each element gets its own publisher instance.
                    PublikatorElementuPublikacji publikator = new PublikatorElementuPublikacji(skoroszyt, element, postepPublikacji);
                    publikator.WykonajPublikacje();
                }
            }
            catch (Exception ex)
            {
                // All errors, including user cancellation, are only logged here and not rethrown,
                // so the caller cannot tell success from failure.
                Log.Add(typeof(MenadzerPublikacji), Lib.LogObjects.Kategoria.Blad, "Wystąpił błąd podczas publikacji", ex);
            }
            finally
            {
                //przywraca oryginalny stan przeliczania sheeta
                Connector.SetCalculationMode(oryginalne_przeliczenie);
                //przywraca oryginalny stan alertów
                Connector.SetDisplayAlerts(alertySaWlaczone);
                //przywraca odblokowanie filtra
                MenadzerFiltrow.Instancja.BlokujPaski = false;
                //odblokowujemy przycisk zamknij w oknie postępu
                if( postepPublikacji != null)
                    postepPublikacji.OdblokujPrzyciskZamykania();
            }
        }

        /// <summary>
        /// Loguje dane do pliku na c
        /// </summary>
        /// <param name="tekst"></param>
        public static void Loguj(string tekst)
        {
            // The timestamp uses Polish culture formatting with tenths of a second. Each line is
            // appended, and the file is created if it does not exist.
            string doLogu = "[" + DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss.f", System.Globalization.CultureInfo.CreateSpecificCulture("pl-PL")) + "] " + tekst;
            File.AppendAllText("C:\\publog.txt", doLogu + Environment.NewLine);
        }


    }
}
