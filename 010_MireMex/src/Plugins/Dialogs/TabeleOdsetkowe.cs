/*
 * Fills three drop-down lists from one shared list of IdValue entries, preselects each from an id
 * held on the WtyczkaZrodlo, and copies the chosen ids back to that object only when OK is
 * clicked; Anuluj closes without changing it.
 */
using Lib;
using MireMex.Plugins.Model;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MireMex.Plugins.Dialogs
{
    public partial class TabeleOdsetkowe : Form
    {
        /// <summary>
        /// Kept from the constructor so btOK_Click writes the selections into the same object the
        /// caller passed in.
        /// </summary>
        WtyczkaZrodlo zrodlo = null;

        public TabeleOdsetkowe(WtyczkaZrodlo zrodlo, List<IdValue> tabeleOdsetkowe)
        {
            this.zrodlo = zrodlo;
            InitializeComponent();

            cbOdsetkiBankowe.Items.Clear();
            cbOdsetkiUstawowe.Items.Clear();
            cbOdsetkiEva.Items.Clear();
            // A null list leaves all three boxes empty, so nothing can be selected and OK changes
            // no id.
            if (tabeleOdsetkowe != null)
            {
                foreach (IdValue o in tabeleOdsetkowe)
                {
                    cbOdsetkiBankowe.Items.Add(o);
                    cbOdsetkiUstawowe.Items.Add(o);
                    cbOdsetkiEva.Items.Add(o);
                }
            }

            #region Wybierz odsetki bankowe
            // Ids of zero or below select nothing. The new IdValue carries only the id, so the box
            // selects a list entry only if that entry is Equal to it.
            if (zrodlo.IdTabeliOdsetekBankowych > 0)
                cbOdsetkiBankowe.SelectedItem = new IdValue(zrodlo.IdTabeliOdsetekBankowych, "");
            #endregion

            #region Wybierz odsetki ustawowe
            if (zrodlo.IdTabeliOdsetekUstawowych > 0)
                cbOdsetkiUstawowe.SelectedItem = new IdValue(zrodlo.IdTabeliOdsetekUstawowych, "");
            #endregion

            #region Wybierz odsetki Eva
            if (zrodlo.IdTabeliOdsetekEva > 0)
                cbOdsetkiEva.SelectedItem = new IdValue(zrodlo.IdTabeliOdsetekEva, "");
            #endregion
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            // An empty selection skips its assignment and keeps the id the object already had.
            if (cbOdsetkiBankowe.SelectedItem != null)
                zrodlo.IdTabeliOdsetekBankowych = ((IdValue)cbOdsetkiBankowe.SelectedItem).Id;
            if (cbOdsetkiUstawowe.SelectedItem != null)
                zrodlo.IdTabeliOdsetekUstawowych = ((IdValue)cbOdsetkiUstawowe.SelectedItem).Id;
            if (cbOdsetkiEva.SelectedItem != null)
                zrodlo.IdTabeliOdsetekEva = ((IdValue)cbOdsetkiEva.SelectedItem).Id;

            DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btAnuluj_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
