using System.Drawing;
using System.Windows.Forms;
using Lib;

namespace MireMex.Dialogs
{
    /// <summary>
    /// One window of workbook properties, shown without blocking Excel. It is rebuilt after it
    /// has been closed, and reads the open workbooks when it is loaded.
    /// </summary>
    public class WlasciwosciSkoroszytu : Form
    {
        private static WlasciwosciSkoroszytu _instance;
        private readonly Kontrolki.szWlasciwosciSkoroszytu wlasciwosciSkoroszytu;

        public static WlasciwosciSkoroszytu Instance
        {
            get
            {
                if (_instance == null || _instance.IsDisposed)
                    _instance = new WlasciwosciSkoroszytu();
                return _instance;
            }
        }

        private WlasciwosciSkoroszytu()
        {
            Name = "WlasciwosciSkoroszytu";
            Text = "Właściwości skoroszytów";
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(800, 560);
            wlasciwosciSkoroszytu = new Kontrolki.szWlasciwosciSkoroszytu { Dock = DockStyle.Fill };
            Controls.Add(wlasciwosciSkoroszytu);
            MenadzerJezykow.Instance.ApplyForForm(this);
            Load += delegate { wlasciwosciSkoroszytu.Init(); };
            FormClosed += delegate { wlasciwosciSkoroszytu.Deactivate(); };
        }
    }
}
