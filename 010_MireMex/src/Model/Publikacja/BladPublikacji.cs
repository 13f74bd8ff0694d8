/*
 * Read-only window that shows the error text passed in, with language resources applied; clicking
 * the text or the window closes it.
 */
using System;
using System.Windows.Forms;

using Lib;

namespace MireMex.Model.Publikacja
{
    public partial class BladPublikacji : Form
    {
        public BladPublikacji(string tresc)
        {
            InitializeComponent();
            MenadzerJezykow.Instance.ApplyForForm(this);
            this.tbTresc.Text = tresc;
        }

        private void tbTresc_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
