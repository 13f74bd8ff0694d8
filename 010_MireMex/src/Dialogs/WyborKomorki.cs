using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using ExcelConnector;
using Lib;
using MireMex.Managers;
using BI = Ixdavel.BI;

namespace MireMex.Dialogs
{
    /// <summary>
    /// Window of the pivot-table menu commands: it stays open while the user selects the target
    /// cell in the sheet; OK writes the formulas of the cells selected in the pivot table, shifted
    /// so that the first of them lands on the active cell.
    /// </summary>
    public class WyborKomorki : Form
    {
        public string RodzajOperacji { get; set; }
        public ArrayList Zaznaczone { get; set; }
        public string WybranaFormula { get; set; }
        public Point OknoLocation { get; set; }

        public WyborKomorki()
        {
            Name = "WyborKomorki";
            Text = "Wybierz komórkę";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.Manual;
            TopMost = true;
            ClientSize = new Size(300, 80);
            Label lOpis = new Label { Name = "lOpis", Text = "Zaznacz w arkuszu komórkę, od której mają zostać wstawione formuły.", Location = new Point(12, 8), Size = new Size(276, 32) };
            Button bOK = new Button { Name = "bOK", Text = "OK", Location = new Point(132, 48) };
            Button bAnuluj = new Button { Name = "bAnuluj", Text = "Anuluj", Location = new Point(213, 48) };
            bOK.Click += delegate { WstawFormuly(); Close(); };
            bAnuluj.Click += delegate { Close(); };
            Controls.AddRange(new Control[] { lOpis, bOK, bAnuluj });
            MenadzerJezykow.Instance.ApplyForForm(this);
            Load += delegate { if (OknoLocation != Point.Empty) Location = OknoLocation; };
            FormClosed += delegate
            {
                MenadzerKonfiguracji.Instance.Consts.OknoWybierzKomorkeX = Location.X;
                MenadzerKonfiguracji.Instance.Consts.OknoWybierzKomorkeY = Location.Y;
            };
        }

        private void WstawFormuly()
        {
            if (Zaznaczone == null || Zaznaczone.Count == 0) return;
            object oAdres = ModulStartowy.Connector.GetActiveRange();
            object pierwsza = ((ExcelRange)Zaznaczone[0]).oRange;
            int przesuniecieWierszy = Conv.ToInt32(Reflection.GetProperty(oAdres, "Row")) - Conv.ToInt32(Reflection.GetProperty(pierwsza, "Row"));
            int przesuniecieKolumn = Conv.ToInt32(Reflection.GetProperty(oAdres, "Column")) - Conv.ToInt32(Reflection.GetProperty(pierwsza, "Column"));

            ArrayList przesuniete = new ArrayList();
            foreach (ExcelRange r in Zaznaczone)
            {
                int wiersz = Conv.ToInt32(Reflection.GetProperty(r.oRange, "Row"));
                int kolumna = Conv.ToInt32(Reflection.GetProperty(r.oRange, "Column"));
                przesuniete.Add(new ExcelRange(wiersz, kolumna, r.oRange, wiersz + przesuniecieWierszy, kolumna + przesuniecieKolumn));
            }

            string formula = RodzajOperacji;
            if (RodzajOperacji == "WezDoPlanu") formula = (WybranaFormula ?? "").ToUpper() + "WezDoRaportu";
            switch (formula)
            {
                case "ElementWezDoRaportu": BI.PobierzDaneElementu(oAdres, przesuniete); break;
                case "MIARAXWezDoRaportu":
                case "MiaraXWezDoRaportu": BI.PobierzDaneZTabeliPrzestawnejDlaMiaraX(oAdres, przesuniete); break;
                case "MIARADWezDoRaportu":
                case "MiaraDWezDoRaportu": BI.PobierzDaneZTabeliPrzestawnejDlaMiaraD(oAdres, przesuniete); break;
                default: BI.PobierzDaneZTabeliPrzestawnejDlaMiara(oAdres, przesuniete); break;
            }
        }
    }
}
