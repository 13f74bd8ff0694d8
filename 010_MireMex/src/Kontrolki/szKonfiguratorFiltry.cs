/*
 * User control for managing the filters held by MenadzerFiltrow: it lists them, and its add, edit
 * and delete handlers open the DodajEdytujFiltr dialog or a yes/no question. Each change is pushed
 * into MenadzerFiltrow, the filter bars and the ZrodloKostek registrations. Every handler that
 * changes something ends by calling Init, which rebuilds the list from the manager.
 * Double-clicking the list runs the same handler as the edit button.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MireMex.Model;
using Lib;
using MireMex.Managers;
using MireMex.Dialogs;
using MireMex.Model.Zrodla;

namespace MireMex.Kontrolki
{
    public partial class szKonfiguratorFiltry : UserControl, IKonfigurator
    {

        #region Konstruktory
        /// <summary>
        /// Standardowy konstruktor
        /// </summary>
        public szKonfiguratorFiltry()
        {
            InitializeComponent();
            // Must follow InitializeComponent so that the child controls already exist when the
            // language texts are applied to them.
            MenadzerJezykow.Instance.ApplyForControl(this);
        }
        #endregion

        #region Metody

        #region Dodaj
        /// <summary>
        /// Obsługuje kliknięcie przycisku dodaj
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btDodaj_Click(object sender, EventArgs e)
        {
            // The add path passes null to the dialog, while the edit path passes the selected
            // filter.
            DodajEdytujFiltr del = new DodajEdytujFiltr(null);
            del.ShowDialog();
            if (del.DialogResult == DialogResult.OK)
            {
                Filtr filtr = del.Filtr;
                // A filter bar is created and refreshed only when the manager accepts the new
                // filter, but Init runs either way, so the list shows the manager's actual
                // contents.
                if (MenadzerFiltrow.Instancja.DodajFiltr(filtr))
                {
                    MenadzerFiltrow.Instancja.UtworzPasekFiltru(filtr);
                    MenadzerFiltrow.Instancja.OdswiezPasekFiltru(filtr);
                }
                Init();
            }
        }
        #endregion

        #region Edytuj
        /// <summary>
        /// Obługuje kliknięcie przycisku edytuj
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void btEdytuj_Click(object sender, EventArgs e)
        {
            // Edit needs a selected Filtr; with no selection an error message is shown and nothing
            // else happens.
            Filtr filtr = lbFiltry.SelectedItem as Filtr;
            if (filtr == null)
            {
                Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this,"BazaNieZawieraTabeli"), null);
                return;
            }

            DodajEdytujFiltr del = new DodajEdytujFiltr(filtr);
            del.ShowDialog();
            if (del.DialogResult == DialogResult.OK)
            {
                // Aktualizuj właściwości tego filtru
                Filtr tempFiltr = del.Filtr;
                // The dialog's values are copied onto the existing object rather than replacing
                // it, so references held by the list, the bars and the sources stay valid. The old
                // source is captured first so its registration can be moved.
                var stareZrodlo = filtr.Zrodlo;
                filtr.LiczbaPoziomow = tempFiltr.LiczbaPoziomow;
                filtr.Nazwa = tempFiltr.Nazwa;
                filtr.SposobWizualizacji = tempFiltr.SposobWizualizacji;
                filtr.Szczegolowosc = tempFiltr.Szczegolowosc;
                filtr.Uchwyt = tempFiltr.Uchwyt;
                filtr.WybraneWartosci = tempFiltr.WybraneWartosci;
                filtr.Wymiar = tempFiltr.Wymiar;
                filtr.Zrodlo = tempFiltr.Zrodlo;
                // Only when the source changed is the filter unregistered from the old source and
                // registered with the new one.
                if (stareZrodlo != filtr.Zrodlo)
                {
                    ZrodloKostek.UsunFiltr(stareZrodlo, filtr);
                    ZrodloKostek.DodajFiltr(filtr.Zrodlo, filtr);
                }
                Init();
                MenadzerFiltrow.Instancja.OdswiezPasekFiltru(filtr);
            }
        }
        #endregion

        #region Usuń
        /// <summary>
        /// Obsługuje kliknięcie przycisku usuń
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btUsun_Click(object sender, EventArgs e)
        {
            // With no selection, delete returns silently and shows no message.
            Filtr filtr = lbFiltry.SelectedItem as Filtr;
            if (filtr == null)
                return;
            DialogResult res = Komunikaty.ShowQuestionYesNo(string.Format(
           MenadzerJezykow.Instance.GetMsg(this, "CzyUsunacFiltr"), filtr.Nazwa));
            if (res == DialogResult.Yes)
            {
                // The filter is detached from its source and its bar is removed before the manager
                // drops it, and the list is then rebuilt.
                ZrodloKostek.UsunFiltr(filtr.Zrodlo, filtr);
                MenadzerFiltrow.Instancja.UsunPasekFiltru(filtr);
                MenadzerFiltrow.Instancja.UsunFiltr(filtr);
                Init();
            }
        }
        #endregion

        #region Init
        /// <summary>
        /// Inicjalizuje zawartość kontrolki
        /// </summary>
        public void Init()
        {
            // Keeps the previous selection position, clamped to the new list length. For example,
            // index 4 in a list that now has 4 items becomes index 3. An index of -1 or an empty
            // list leaves nothing selected.
            int selIndex = lbFiltry.SelectedIndex;
            lbFiltry.Items.Clear();

            Dictionary<string, Filtr> filtry = MenadzerFiltrow.Instancja.PobierzFiltry();
            foreach (Filtr f in filtry.Values)
                lbFiltry.Items.Add(f);
            if (lbFiltry.Items.Count > 0 && selIndex >= 0)
                if (selIndex >= lbFiltry.Items.Count)
                    lbFiltry.SelectedIndex = lbFiltry.Items.Count - 1;
                else
                    lbFiltry.SelectedIndex = selIndex;
        }
        #endregion

        #region Zapisz
        /// <summary>
        /// Has an empty body, because the click handlers already apply every change to
        /// MenadzerFiltrow directly.
        /// </summary>
        public void Zapisz()
        {
        }
        #endregion

        #endregion
    }
}
