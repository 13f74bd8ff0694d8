/*
 * Starts the Windows Forms application with visual styles enabled, then runs the message loop with
 * a new Aktualizator until it ends.
 */
namespace Aktualizator {
    using System;
    using System.Windows.Forms;

    static class Program {
        /// <summary>
        /// Główny punkt wejścia dla aplikacji.
        /// </summary>
        [STAThread]
        static void Main() {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Aktualizator());
        }
    }
}
