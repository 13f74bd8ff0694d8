/*
 * Window that mirrors the entries held by the message manager: it lists them, clears them, saves
 * them to a text file, and refreshes on demand or, when its checkbox is ticked, on an outside
 * request. Closing never destroys the form; the close button and the window's close request both
 * only hide it, so the same instance can be shown again.
 */
using System;
using System.Windows.Forms;
using ListBox;
using Lib;
using MessageType = Lib.LogObjects.Kategoria;

namespace MireMex.Dialogs
{
    public partial class ListaKomunikatow : Form
    {
        /// <summary>
        /// Fills the list right away so the window shows the current messages when it is first
        /// displayed.
        /// </summary>
        public ListaKomunikatow()
        {
            InitializeComponent();
            MenadzerJezykow.Instance.ApplyForForm(this);
            bOdswiez_Click(bOdswiez, new EventArgs());
        }

        private void bZamknij_Click(object sender, EventArgs e)
        {
            Visible = false;
        }

        /// <summary>
        /// Clears the manager's store as well as the control, so a later refresh or save starts
        /// empty.
        /// </summary>
        private void bWyczysc_Click(object sender, EventArgs e)
        {
            MireMex.Managers.MenadzerKomunikatow.Instance.WyczyscListeKomunikatow();
            messageListBox1.Items.Clear();
            messageListBox1.Invalidate();
        }

        /// <summary>
        /// A failure to create the messages directory is logged and the save dialog is still shown;
        /// each message is written through its ToString on its own line, and write errors are
        /// logged rather than thrown.
        /// </summary>
        private void bZapisz_Click(object sender, EventArgs e)
        {
            var sfd = new SaveFileDialog();
            sfd.AddExtension = true;
            sfd.DefaultExt = "txt";
            sfd.InitialDirectory = MireMex.Managers.MenadzerKonfiguracji.Instance.Consts.SciezkaKomunikatow;
            try
            {
                if (!System.IO.Directory.Exists(MireMex.Managers.MenadzerKonfiguracji.Instance.Consts.SciezkaKomunikatow))
                {
                    System.IO.Directory.CreateDirectory(MireMex.Managers.MenadzerKonfiguracji.Instance.Consts.SciezkaKomunikatow);
                    sfd.InitialDirectory = MireMex.Managers.MenadzerKonfiguracji.Instance.Consts.SciezkaKomunikatow;
                }
            }
            catch (Exception ex)
            {
                Log.Add(this.GetType(), MessageType.Error, MenadzerJezykow.Instance.GetMsg(this, "BladPodczasTworzeniaKatalogu"), ex);
            }
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    var sb = new System.Text.StringBuilder();
                    foreach (var element in MireMex.Managers.MenadzerKomunikatow.Instance.ListaKomunikatow.Values)
                        foreach (var komunikat in element.Values)
                            sb.AppendLine(komunikat.ToString());
                    System.IO.File.WriteAllText(sfd.FileName, sb.ToString());
                }
                catch (Exception ex)
                {
                    Log.Add(this.GetType(), MessageType.Error, MenadzerJezykow.Instance.GetMsg(this, "BladPodczasZapisywania"), ex);
                }
            }
        }

        /// <summary>
        /// Rebuilds the list from scratch, flattening the manager's nested collections; every entry
        /// is shown as a warning whatever its category, labelled with its canonical address.
        /// </summary>
        private void OdwiezListeBledow()
        {
            messageListBox1.Items.Clear();
            foreach (var element in MireMex.Managers.MenadzerKomunikatow.Instance.ListaKomunikatow.Values)
                foreach (var komunikat in element.Values)
                    messageListBox1.Items.Add(new ParseMessageEventArgs(ParseMessageType.Warning,
                                                                    komunikat.Address.AsCanonicalAddress, komunikat.Tresc));
            messageListBox1.Invalidate();
        }

        private void bOdswiez_Click(object sender, EventArgs e)
        {
            OdwiezListeBledow();
        }

        /// <summary>
        /// Cancelling the close keeps the form alive so it can be reused.
        /// </summary>
        private void Komunikaty_FormClosing(object sender, FormClosingEventArgs e)
        {
            Visible = false;
            e.Cancel = true;
        }

        /// <summary>
        /// Called from outside; does nothing unless the auto-refresh checkbox is ticked.
        /// </summary>
        public void BledyOdswiezListe()
        {
            if (chbxOdswiezaj.Checked)
                OdwiezListeBledow();
        }
    }
}
