using System;
using System.Windows.Forms;

namespace MireMex.Kontrolki
{
    /// <summary>
    /// TabControl kreatora: zakładki są przełączane z kodu, ich nagłówki nie są pokazywane.
    /// </summary>
    public class WizardPages : TabControl
    {
        protected override void WndProc(ref Message m)
        {
            // TCM_ADJUSTRECT: bez miejsca na nagłówki zakładek (poza projektantem)
            if (m.Msg == 0x1328 && !DesignMode) m.Result = (IntPtr)1;
            else base.WndProc(ref m);
        }
    }
}
