/*
 * A single-instance window that hosts the model-structure editor control and sits on the left edge
 * of the primary screen at full working-area height. GetInstance closes any earlier window, shows
 * a new one and runs Init. Init saves the main application window's state, forces that window to
 * Normal and places it beside this one. Each resize of this window places the main window again.
 * When the hosted editor raises its close event, this window closes and the saved state is
 * restored.
 */
using System;
using System.Windows.Forms;

namespace MireMex.Model.Struktura
{
  public class EdytujModel
    : Form
  {
    FormWindowState applicationLastWindowState;
    EdytujStruktureModelu szEdytujModel1;

    private static EdytujModel instance;

    public static EdytujModel GetInstance(Model _model, EdytujStruktureModelu.EdytujModelContext _context)
    {
      if (instance != null)
        instance.Close();

      instance = new EdytujModel();
      instance.Show();
      instance.Init(_model, _context);
      return instance;

    }

    private System.ComponentModel.IContainer components = null;

    private EdytujModel()
    {
      InitializeComponent();
      Lib.MenadzerJezykow.Instance.ApplyForForm(this);
    }

    private void Init(Model _model, EdytujStruktureModelu.EdytujModelContext _context)
    {
      // The handler is detached while the size limits change, so any resize they cause does not
      // call RecalcLocations early. It is attached again once positions have been computed.
      this.Resize -= new EventHandler(EdytujModel_Resize);
      // Minimum and maximum height both equal the working-area height, so the height is fixed
      // while the width stays free.
      this.MinimumSize = new System.Drawing.Size(this.MinimumSize.Width, Screen.PrimaryScreen.WorkingArea.Height);
      this.MaximumSize = new System.Drawing.Size(Int32.MaxValue, Screen.PrimaryScreen.WorkingArea.Height);
      applicationLastWindowState = ModulStartowy.Connector.GetApplicationWindowState();
      ModulStartowy.Connector.SetApplicationWindowState(FormWindowState.Normal);
      RecalcLocations();
      this.Resize += new EventHandler(EdytujModel_Resize);

      // 
      // szEdytujModel1
      // 
      szEdytujModel1 = EdytujStruktureModelu.GetInstance(_model, _context);
      this.szEdytujModel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(223)))), ((int)(((byte)(240)))));
      this.szEdytujModel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.szEdytujModel1.Location = new System.Drawing.Point(4, 4);
      this.szEdytujModel1.Name = "szEdytujModel1";
      this.szEdytujModel1.Size = new System.Drawing.Size(476, 670);
      this.szEdytujModel1.TabIndex = 0;
      szEdytujModel1.OnClose += new EdytujStruktureModelu.OnCloseDelegate(szEdytujModel1_OnClose);
      this.Controls.Add(this.szEdytujModel1);
      szEdytujModel1.Init(_model, _context);
    }

    private void RecalcLocations()
    {
      this.Top = 0;
      this.Height = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height;
      this.Left = 0;
      // The main window is moved only when it is in the Normal state. Each argument except the
      // first is scaled by 0.75: a 1000-pixel-high working area gives 750 as the second argument,
      // and a 500-wide window gives 375 as the third.
      if (ModulStartowy.Connector.GetApplicationWindowState() == FormWindowState.Normal)
        ModulStartowy.Connector.SetApplicationWindowPosition(0, 0.75 * Screen.PrimaryScreen.WorkingArea.Height, 0.75 * this.Width, 0.75 * (Screen.PrimaryScreen.WorkingArea.Width - this.Width));
    }

    void EdytujModel_Resize(object sender, EventArgs e)
    {
      RecalcLocations();
    }

    private void szEdytujModel1_OnClose()
    {
      this.Close();
      // The state saved in Init is restored after this window closes, so the main window returns
      // to its state from before GetInstance.
      ModulStartowy.Connector.SetApplicationWindowState(applicationLastWindowState);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EdytujModel));
      this.SuspendLayout();
      // 
      // EdytujModel
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(223)))), ((int)(((byte)(240)))));
      this.ClientSize = new System.Drawing.Size(634, 678);
      this.ControlBox = false;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(489, 564);
      this.Name = "EdytujModel";
      this.Padding = new System.Windows.Forms.Padding(4);
      this.Text = "Architekt modeli wielowymiarowych";
      this.ResumeLayout(false);

    }

    #endregion
  }
}
