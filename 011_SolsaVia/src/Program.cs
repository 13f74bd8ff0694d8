using System;
using System.Windows.Forms;
using SolsaVia.Formularze;

namespace SolsaVia
{
    static class Program
    {
        /// <summary>
        /// Główny punkt wejścia dla programu.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Both calls must run before any window is created.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            var strat = new Starting();
            strat.Show();
            // Null when the spreadsheet program is not registered on this machine; the error is
            // shown and the program ends without a message loop.
            var excelType = TypProgId("Excel.Application");
            if(excelType == null){
                Lib.Komunikaty.ShowError("Do poprawnego działania programu wymagane jest zainstalowanie Microsoft Excel", null);
            } else {
                // Starts a new application instance, which is handed to the wizard along with the
                // start window.
                var excel = Activator.CreateInstance(excelType);
                Application.Run(new UruchomKreator(excel, strat));
            }

        }

        /// <summary>
        /// Mono has no COM (GetTypeFromProgID throws there): the class carrying the ProgId is then
        /// looked up among the program's assemblies; null when there is none.
        /// </summary>
        static Type TypProgId(string progId)
        {
            try { return Type.GetTypeFromProgID(progId); }
            catch (NotImplementedException)
            {
                try { return Microsoft.VisualBasic.Interaction.CreateObject(progId).GetType(); }
                catch { return null; }
            }
        }
    }
}
