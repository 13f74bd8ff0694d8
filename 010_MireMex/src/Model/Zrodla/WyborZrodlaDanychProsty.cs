/*
 * Shows a modal dialog that lists the configured data sources the user may pick, and returns the
 * chosen one through Zrodlo. The constructor builds the controls, applies the language settings,
 * then fills the owner-drawn list box. Confirming with a selected item stores it and closes with
 * DialogResult.OK. Cancelling closes with Cancel and leaves Zrodlo null. Each row is drawn by
 * hand, with an icon picked from the kind of source.
 */
using System;
using System.Windows.Forms;
using Lib;
using Lib.LogObjects;

namespace MireMex.Model.Zrodla
{
    public partial class WyborZrodlaDanychProsty : Form
    {
        /// <summary>
        /// Stays null unless OK was confirmed with an item selected, so callers should check
        /// DialogResult before reading it.
        /// </summary>
        public IZrodlo Zrodlo
        {
            get { return zrodlo; }
        }
        private IZrodlo zrodlo = null;

        public WyborZrodlaDanychProsty()
        {
            InitializeComponent();
            MenadzerJezykow.Instance.ApplyForForm(this);
            // Must follow InitializeComponent, because it fills lbxListaZrodel and selects an item
            // in it.
            ZaladujZrodla();
        }

        private void ZaladujZrodla()
        {
            try
            {
                lbxListaZrodel.Items.Clear();
                System.Collections.ArrayList lista = new System.Collections.ArrayList();

                // Keeps ZrodloDanych and ZrodloKostek entries, and ZrodloModel entries only when
                // they have a KostkaOLAP. The loop variable hides the zrodlo field, so the field
                // is not set here.
                foreach (IZrodlo zrodlo in Managers.MenadzerKonfiguracji.Instance.PobierzListeZrodelSkoroszytuILokalnych())
                    if(zrodlo is ZrodloDanych || zrodlo is ZrodloKostek ||
                        (zrodlo is ZrodloModel && ((ZrodloModel)zrodlo).KostkaOLAP != null)) lista.Add(zrodlo);

                // Sorts with the items' own comparison, and any failure here falls into the catch
                // below.
                lista.Sort();

                for (int i = 0; i < lista.Count; i++)
                    lbxListaZrodel.Items.Insert(i, lista[i]);
                
                // Setting the first index fires SelectedIndexChanged, which enables the OK button
                // that starts disabled. With an empty list, OK stays disabled.
                if (lbxListaZrodel.Items.Count > 0)
                {
                    lbxListaZrodel.SelectedIndex = 0;
                    lbxListaZrodel.Select();
                }
            }
            catch (Exception e)
            {
                // The error is logged and shown, and the dialog still opens with whatever the list
                // holds.
                Log.Add(GetType(), Kategoria.Blad, MenadzerJezykow.Instance.GetMsg(this, "BladLadowaniaZrodel"), e);                
                Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "BladLadowaniaZrodel"), e);
            }
        }

        private void bWybierz_Click(object sender, EventArgs e)
        {
            if (lbxListaZrodel.SelectedItem != null)
            {
                zrodlo = (IZrodlo)lbxListaZrodel.SelectedItem;
                DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
            else
                Komunikaty.ShowWarning(MenadzerJezykow.Instance.GetMsg(this, "NieWybranaTabela"));
        }

        private void bAnuluj_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        private void lbxListaZrodel_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This is the only place the OK button is enabled, and nothing disables it again.
            if (lbxListaZrodel.SelectedItem != null)
                bWybierz.Enabled = true;
        }

        private void lbxListaZrodel_DoubleClick(object sender, EventArgs e)
        {
            // A double-click goes through the same path as pressing OK.
            if (lbxListaZrodel.SelectedItem != null)
                bWybierz_Click(bWybierz, new EventArgs());
        }

        private void lbxListaZrodel_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Index is -1 when the control draws with no item to show.
            if (e.Index == -1)
                return;

            IZrodlo zrodlo = (IZrodlo)lbxListaZrodel.Items[e.Index];
            System.Drawing.Bitmap ikona = null;
            // ZrodloModel is checked before the server type, so models get their own icon. A
            // server type not listed here gets no icon, but the name is still drawn.
            if (zrodlo is ZrodloModel)
                ikona = Properties.Resources.ikona_zrodla_model;
            else if (zrodlo.Serwer is Serwery.SerwerKostekAnalysisServices)
                ikona = Properties.Resources.ikona_zrodla_kostka_as;
            else if (zrodlo.Serwer is Serwery.SerwerKostekLocalCube)
                ikona = Properties.Resources.ikona_zrodla_kostka_lokalna;
            else if (zrodlo.Serwer is Serwery.SerwerDanychMsSQL)
                ikona = Properties.Resources.ikona_zrodla_baza_mssql;
            else if (zrodlo.Serwer is Serwery.SerwerDanychMsAccess)
                ikona = Properties.Resources.ikona_zrodla_baza_access;

            System.Drawing.Brush brush = (e.State & DrawItemState.Selected) == DrawItemState.Selected
                                             ? System.Drawing.Brushes.White
                                             : System.Drawing.Brushes.Black;                        
            
            // rysowanie tla itema
            e.DrawBackground();

            // rysowanie ikony zrodla
            if(ikona != null)
            {
                // The text below starts at Left + 18, so it sits clear of this icon column.
                e.Graphics.DrawImageUnscaled(ikona, e.Bounds.Left + 2, e.Bounds.Top + 1);
                ikona.Dispose();
            }
            
            // rysowanie nazwy zrodla
            if (zrodlo.NazwaZrodla != null) 
                e.Graphics.DrawString(zrodlo.NazwaZrodla, e.Font, brush, e.Bounds.Left + 18, e.Bounds.Top + 3);
        }
    }
}
