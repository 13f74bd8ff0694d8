using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Lib;
using MireMex.Managers;

namespace MireMex.Dialogs
{
    /// <summary>
    /// Lista serwerów z autoryzacją "z pytaniem", dla których zapamiętano (w pamięci) podany login i hasło;
    /// Resetuj usuwa je dla zaznaczonych serwerów, więc przy następnym połączeniu padnie pytanie.
    /// </summary>
    public class ZapamietaneLoginyIHasla : Form
    {
        private readonly CheckedListBox clbSerwery;
        private readonly List<object> autoryzacje = new List<object>();

        public ZapamietaneLoginyIHasla()
        {
            Name = "ZapamietaneLoginyIHasla";
            Text = "Zapamiętane loginy i hasła";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(360, 260);
            clbSerwery = new CheckedListBox { Name = "clbSerwery", CheckOnClick = true, Location = new Point(12, 12), Size = new Size(336, 200) };
            Button bResetuj = new Button { Name = "bResetuj", Text = "Resetuj", Location = new Point(192, 224) };
            Button bZamknij = new Button { Name = "bZamknij", Text = "Zamknij", DialogResult = DialogResult.Cancel, Location = new Point(273, 224) };
            bResetuj.Click += delegate
            {
                foreach (int i in clbSerwery.CheckedIndices)
                {
                    if (autoryzacje[i] is global::Serwery.SerwerDanychMsSQLAutoryzacja sql)
                        sql.AutoryzacjaUzytkownikSQL = sql.AutoryzacjaHasloSQL = null;
                    else if (autoryzacje[i] is global::Serwery.SerwerKostekAnalysisServicesAutoryzacja olap)
                        olap.AutoryzacjaUzytkownikOLAP = olap.AutoryzacjaHasloOLAP = null;
                }
                DialogResult = DialogResult.OK;
            };
            Controls.AddRange(new Control[] { clbSerwery, bResetuj, bZamknij });
            CancelButton = bZamknij;

            foreach (var sd in MenadzerKonfiguracji.Instance.ListaSerwerowDanych.Values)
                if (sd is global::Serwery.SerwerDanychMsSQL ms && ms.Autoryzacja != null && ms.Autoryzacja.TypAutoryzacji == global::Serwery.TypAutoryzacjiSQL.taAutoryzacjaZPytaniem && !string.IsNullOrEmpty(ms.Autoryzacja.AutoryzacjaUzytkownikSQL))
                    Dodaj(ms.NazwaSerwera, ms.Autoryzacja.AutoryzacjaUzytkownikSQL, ms.Autoryzacja);
            foreach (var sk in MenadzerKonfiguracji.Instance.ListaSerwerowKostek.Values)
                if (sk is global::Serwery.SerwerKostekAnalysisServices @as && @as.Autoryzacja != null && @as.Autoryzacja.TypAutoryzacji == global::Serwery.TypAutoryzacjiOLAP.taAutoryzacjaZPytaniem && !string.IsNullOrEmpty(@as.Autoryzacja.AutoryzacjaUzytkownikOLAP))
                    Dodaj(@as.NazwaSerwera, @as.Autoryzacja.AutoryzacjaUzytkownikOLAP, @as.Autoryzacja);
            MenadzerJezykow.Instance.ApplyForForm(this);
        }

        private void Dodaj(string serwer, string login, object autoryzacja)
        {
            clbSerwery.Items.Add(serwer + " (" + login + ")");
            autoryzacje.Add(autoryzacja);
        }
    }
}
