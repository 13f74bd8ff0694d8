/*
 * Opens a single window for editing shared dimensions, placed at the left edge at full
 * working-area height, and repositions the main application window beside it. GetInstance closes
 * any earlier window, shows a new one and only then runs Init with the data server. Init saves the
 * main window's state, and closing the form restores it.
 */
using System;
using System.Windows.Forms;
using MireMex.Managers;
using Lib;
using MireMex.Model.Serwery;
using MireMex.Model.Zrodla;

namespace MireMex.Model.Struktura
{
    public partial class EdytujWymiaryWspolne : Form
    {
        FormWindowState applicationLastWindowState;
        private static EdytujWymiaryWspolne instance;
        public static EdytujWymiaryWspolne GetInstance(ISerwerDanych serwerDanych)
        {
            if (instance != null)
            {
                // Closing the old window leaves at most one open.
                instance.Close();
            }
            instance = new EdytujWymiaryWspolne();
            instance.Show();
            instance.Init(serwerDanych);
            return instance;
        }

        private EdytujWymiaryWspolne()
        {
            InitializeComponent();
            MenadzerJezykow.Instance.ApplyForForm(this);
        }

        private void Init(ISerwerDanych serwerDanych)
        {
            // The resize handler is detached while the size limits and position change, so these
            // changes do not trigger RecalcLocations; it is attached again afterwards.
            Resize -= EdytujModel_Resize;

            // Minimum and maximum height both equal the working-area height, so only the width can
            // be resized.
            MinimumSize = new System.Drawing.Size(MinimumSize.Width, Screen.PrimaryScreen.WorkingArea.Height);
            MaximumSize = new System.Drawing.Size(Int32.MaxValue, Screen.PrimaryScreen.WorkingArea.Height);

            applicationLastWindowState = ModulStartowy.Connector.GetApplicationWindowState();
            ModulStartowy.Connector.SetApplicationWindowState(FormWindowState.Normal);
            RecalcLocations();

            Resize += EdytujModel_Resize;

            edytorWymiarowWspolnych.Init(serwerDanych);
        }

        private void RecalcLocations()
        {
            Top = 0;
            Height = Screen.PrimaryScreen.WorkingArea.Height;
            Left = 0;
            // The main window is moved only when it is in the Normal state.
            if (ModulStartowy.Connector.GetApplicationWindowState() == FormWindowState.Normal)
                ModulStartowy.Connector.SetApplicationWindowPosition(0, Screen.PrimaryScreen.WorkingArea.Height * 0.75, Width * 0.75, (Screen.PrimaryScreen.WorkingArea.Width - Width) * 0.75);
        }

        private void EdytujModel_Resize(object sender, EventArgs e)
        {
            RecalcLocations();
        }

        private void EdytujWymiaryWspolne_FormClosed(object sender, FormClosedEventArgs e)
        {
            ModulStartowy.Connector.SetApplicationWindowState(applicationLastWindowState);
        }

    }
}
