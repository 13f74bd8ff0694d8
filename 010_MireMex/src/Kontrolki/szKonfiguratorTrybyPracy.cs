/*
 * Lets the user pick one of five working-mode presets held in MenadzerKonfiguracji.Instance.Consts
 * and edit its buffer kind, Excel calculation mode and its refresh and web-service flags. Init
 * calls Binduj. On first use Binduj selects the combo entry that matches the stored active mode,
 * then copies the selected preset's values into the controls. Every checkbox and radio change goes
 * through BindujSpowrotem, which writes the control states back into the selected preset and calls
 * Zastosuj(true) on the active mode. The shared skipBindujSpowrotem flag stops that write-back
 * while Binduj itself fills the controls.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using MireMex.Managers;

namespace MireMex.Kontrolki;

public class szKonfiguratorTrybyPracy : UserControl, IKonfigurator
{
    private GroupBox gbParametry;

    private GroupBox gbObliczanieMsExcel;

    private RadioButton rbObliczanieExcelReczne;

    private RadioButton rbObliczanieExcelAutomatyczne;

    private GroupBox gbRodzajBufora;

    private RadioButton rbRodzajBuforaBrak;

    private RadioButton rbRodzajBuforaReczny;

    private RadioButton rbRodzajBuforaAutomatyczny;

    private GroupBox gbTrybyPracy;

    private Button bDomyslne;

    private ComboBox cbTrybyPracy;

    private Label lTrybyPracy;

    private CheckBox cbOdswiezajTabelePrzestawne;

    private CheckBox cbOdswiezajWykresy;

    private CheckBox cbWebService;

    /// <summary>
    /// Set by Binduj while it fills the controls, so the CheckedChanged events its assignments
    /// raise do not write a half-updated set of values back into a preset; BindujSpowrotem still
    /// updates cbWebService's enabled state while it is set.
    /// </summary>
    private bool skipBindujSpowrotem = false;

    private IContainer components = null;

    public szKonfiguratorTrybyPracy()
    {
        InitializeComponent();
        Lib.MenadzerJezykow.Instance.ApplyForControl(this);
        // Replaces the designer's hard-coded items with localized texts; the order of these five
        // adds, TrybPracy_Automatyczny at 0 through TrybPracy_Wlasny at 4, fixes the index used by
        // every switch below.
        cbTrybyPracy.Items.Clear();
        cbTrybyPracy.Items.Add(Lib.MenadzerJezykow.Instance.GetMsg(this, "TrybPracy_Automatyczny"));
        cbTrybyPracy.Items.Add(Lib.MenadzerJezykow.Instance.GetMsg(this, "TrybPracy_Polautomatyczny"));
        cbTrybyPracy.Items.Add(Lib.MenadzerJezykow.Instance.GetMsg(this, "TrybPracy_Reczny"));
        cbTrybyPracy.Items.Add(Lib.MenadzerJezykow.Instance.GetMsg(this, "TrybPracy_BezBufora"));
        cbTrybyPracy.Items.Add(Lib.MenadzerJezykow.Instance.GetMsg(this, "TrybPracy_Wlasny"));
    }

    /// <summary>
    /// Each checkbox and radio handler below only forwards to BindujSpowrotem; a radio click raises
    /// CheckedChanged on both the button being cleared and the one being set, so the write-back
    /// runs for each.
    /// </summary>
    private void ZmianaRodzajuBufora(object sender, EventArgs e)
    {
        BindujSpowrotem();
    }

    private void ZmianaObliczaniaMSExcel(object sender, EventArgs e)
    {
        BindujSpowrotem();
    }

    private void cbOdswiezajTabelePrzestawne_CheckedChanged(object sender, EventArgs e)
    {
        BindujSpowrotem();
    }

    private void cbOdswiezajWykresy_CheckedChanged(object sender, EventArgs e)
    {
        BindujSpowrotem();
    }

    private void cbUzywajBuforowaniaExcela_CheckedChanged(object sender, EventArgs e)
    {
        BindujSpowrotem();
    }

    /// <summary>
    /// A new selection shows that preset's values; Binduj skips its initial mapping here because
    /// the index is no longer -1.
    /// </summary>
    private void cbTrybyPracy_SelectedIndexChanged(object sender, EventArgs e)
    {
        Binduj();
    }

    /// <summary>
    /// Overwrites the preset at the selected combo index with a fixed new TrybyPracyClass and
    /// redisplays it through Binduj; with no selection (-1) no preset is replaced, and the other
    /// presets keep their edits.
    /// </summary>
    private void bDomyslne_Click(object sender, EventArgs e)
    {
        switch (cbTrybyPracy.SelectedIndex)
        {
            case 0:
            {
                MenadzerKonfiguracji.Instance.Consts.TrybPracyAutomatyczny = new TrybyPracyClass(TrybyPracyClass.RodzajBuforaEnum.Automatyczny, TrybyPracyClass.ObliczanieMSExcelEnum.Automatyczne, true, true, false);
                break;
            }
            case 1:
            {
                MenadzerKonfiguracji.Instance.Consts.TrybPracyPolautomatyczny = new TrybyPracyClass(TrybyPracyClass.RodzajBuforaEnum.Reczny, TrybyPracyClass.ObliczanieMSExcelEnum.Automatyczne, true, true, false);
                break;
            }
            case 2:
            {
                MenadzerKonfiguracji.Instance.Consts.TrybPracyReczny = new TrybyPracyClass(TrybyPracyClass.RodzajBuforaEnum.Reczny, TrybyPracyClass.ObliczanieMSExcelEnum.Reczne, false, false, false);
                break;
            }
            case 3:
            {
                MenadzerKonfiguracji.Instance.Consts.TrybPracyBezBufora = new TrybyPracyClass(TrybyPracyClass.RodzajBuforaEnum.Brak, TrybyPracyClass.ObliczanieMSExcelEnum.Reczne, false, false, false);
                break;
            }
            case 4:
            {
                MenadzerKonfiguracji.Instance.Consts.TrybPracyWlasny = new TrybyPracyClass(TrybyPracyClass.RodzajBuforaEnum.Automatyczny, TrybyPracyClass.ObliczanieMSExcelEnum.Reczne, true, true, false);
                break;
            }
        }
        Binduj();
    }

    /// <summary>
    /// Entry point from IKonfigurator; on the first call the combo has no selection, so Binduj
    /// picks one from the stored active mode.
    /// </summary>
    public void Init()
    {
        Binduj();
    }

    public void Zapisz()
    {
    }

    private void Binduj()
    {
        // Runs only while nothing is selected. The stored mode number is ordered differently from
        // the combo, e.g. stored 4 selects entry 1 and stored 1 selects entry 2; a value outside
        // 0-4 leaves the index at -1. The handler is detached so that setting the index does not
        // re-enter Binduj.
        if (cbTrybyPracy.SelectedIndex == -1)
        {
            cbTrybyPracy.SelectedIndexChanged -= cbTrybyPracy_SelectedIndexChanged;
            switch (MenadzerKonfiguracji.Instance.Consts.AktywnyTrybPracy_Get)
            {
                case 0:
                {
                    cbTrybyPracy.SelectedIndex = 0;
                    break;
                }
                case 4:
                {
                    cbTrybyPracy.SelectedIndex = 1;
                    break;
                }
                case 1:
                {
                    cbTrybyPracy.SelectedIndex = 2;
                    break;
                }
                case 2:
                {
                    cbTrybyPracy.SelectedIndex = 3;
                    break;
                }
                case 3:
                {
                    cbTrybyPracy.SelectedIndex = 4;
                    break;
                }
            }
            cbTrybyPracy.SelectedIndexChanged += cbTrybyPracy_SelectedIndexChanged;
        }
        // Falls back to the manager's active mode when the index is still -1.
        TrybyPracyClass aktywnyTrybPracy = MenadzerKonfiguracji.Instance.Consts.AktywnyTrybPracy;
        switch (cbTrybyPracy.SelectedIndex)
        {
            case 0:
            {
                aktywnyTrybPracy = MenadzerKonfiguracji.Instance.Consts.TrybPracyAutomatyczny;
                break;
            }
            case 1:
            {
                aktywnyTrybPracy = MenadzerKonfiguracji.Instance.Consts.TrybPracyPolautomatyczny;
                break;
            }
            case 2:
            {
                aktywnyTrybPracy = MenadzerKonfiguracji.Instance.Consts.TrybPracyReczny;
                break;
            }
            case 3:
            {
                aktywnyTrybPracy = MenadzerKonfiguracji.Instance.Consts.TrybPracyBezBufora;
                break;
            }
            case 4:
            {
                aktywnyTrybPracy = MenadzerKonfiguracji.Instance.Consts.TrybPracyWlasny;
                break;
            }
        }
        // The buffer radios are set before cbWebService. Each assignment runs BindujSpowrotem,
        // which re-enables or clears cbWebService. A preset with UzyjWebService true but a buffer
        // other than Reczny therefore ends with the box cleared and disabled, because its own
        // CheckedChanged runs BindujSpowrotem again.
        skipBindujSpowrotem = true;
        rbRodzajBuforaAutomatyczny.Checked = aktywnyTrybPracy.RodzajBufora == TrybyPracyClass.RodzajBuforaEnum.Automatyczny;
        rbRodzajBuforaReczny.Checked = aktywnyTrybPracy.RodzajBufora == TrybyPracyClass.RodzajBuforaEnum.Reczny;
        rbRodzajBuforaBrak.Checked = aktywnyTrybPracy.RodzajBufora == TrybyPracyClass.RodzajBuforaEnum.Brak;
        cbWebService.Checked = aktywnyTrybPracy.UzyjWebService;
        rbObliczanieExcelAutomatyczne.Checked = aktywnyTrybPracy.ObliczanieMSExcel == TrybyPracyClass.ObliczanieMSExcelEnum.Automatyczne;
        rbObliczanieExcelReczne.Checked = aktywnyTrybPracy.ObliczanieMSExcel == TrybyPracyClass.ObliczanieMSExcelEnum.Reczne;
        cbOdswiezajTabelePrzestawne.Checked = aktywnyTrybPracy.OdswiezTabelePrzestawne;
        cbOdswiezajWykresy.Checked = aktywnyTrybPracy.OdswiezajWykresy;
        skipBindujSpowrotem = false;
    }

    /// <summary>
    /// Keeps cbWebService usable only with the manual buffer radio and unchecks it otherwise; this
    /// part runs on every call, even during Binduj.
    /// </summary>
    private void BindujSpowrotem()
    {
        if (rbRodzajBuforaReczny.Checked)
        {
            cbWebService.Enabled = true;
        }
        else
        {
            cbWebService.Enabled = false;
            cbWebService.Checked = false;
        }
        // Picks the preset by combo index as Binduj does, copies each control onto it and then
        // calls Zastosuj(true) on the manager's AktywnyTrybPracy. A radio group with no checked
        // button leaves that enum field unchanged.
        if (!skipBindujSpowrotem)
        {
            TrybyPracyClass aktywnyTrybPracy = MenadzerKonfiguracji.Instance.Consts.AktywnyTrybPracy;
            switch (cbTrybyPracy.SelectedIndex)
            {
                case 0:
                {
                    aktywnyTrybPracy = MenadzerKonfiguracji.Instance.Consts.TrybPracyAutomatyczny;
                    break;
                }
                case 1:
                {
                    aktywnyTrybPracy = MenadzerKonfiguracji.Instance.Consts.TrybPracyPolautomatyczny;
                    break;
                }
                case 2:
                {
                    aktywnyTrybPracy = MenadzerKonfiguracji.Instance.Consts.TrybPracyReczny;
                    break;
                }
                case 3:
                {
                    aktywnyTrybPracy = MenadzerKonfiguracji.Instance.Consts.TrybPracyBezBufora;
                    break;
                }
                case 4:
                {
                    aktywnyTrybPracy = MenadzerKonfiguracji.Instance.Consts.TrybPracyWlasny;
                    break;
                }
            }
            if (rbRodzajBuforaAutomatyczny.Checked)
            {
                aktywnyTrybPracy.RodzajBufora = TrybyPracyClass.RodzajBuforaEnum.Automatyczny;
            }
            if (rbRodzajBuforaReczny.Checked)
            {
                aktywnyTrybPracy.RodzajBufora = TrybyPracyClass.RodzajBuforaEnum.Reczny;
            }
            if (rbRodzajBuforaBrak.Checked)
            {
                aktywnyTrybPracy.RodzajBufora = TrybyPracyClass.RodzajBuforaEnum.Brak;
            }
            if (rbObliczanieExcelAutomatyczne.Checked)
            {
                aktywnyTrybPracy.ObliczanieMSExcel = TrybyPracyClass.ObliczanieMSExcelEnum.Automatyczne;
            }
            if (rbObliczanieExcelReczne.Checked)
            {
                aktywnyTrybPracy.ObliczanieMSExcel = TrybyPracyClass.ObliczanieMSExcelEnum.Reczne;
            }
            aktywnyTrybPracy.UzyjWebService = cbWebService.Checked;
            aktywnyTrybPracy.OdswiezTabelePrzestawne = cbOdswiezajTabelePrzestawne.Checked;
            aktywnyTrybPracy.OdswiezajWykresy = cbOdswiezajWykresy.Checked;
            aktywnyTrybPracy.UzyjWebService = cbWebService.Checked;
            MenadzerKonfiguracji.Instance.Consts.AktywnyTrybPracy.Zastosuj(true);
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout: builds the two group boxes and wires every checkbox and radio button to a
    /// handler that ends in BindujSpowrotem; cbWebService starts disabled, and the combo items set
    /// here are replaced in the constructor.
    /// </summary>
    private void InitializeComponent()
    {
        gbParametry = new System.Windows.Forms.GroupBox();
        cbOdswiezajWykresy = new System.Windows.Forms.CheckBox();
        cbOdswiezajTabelePrzestawne = new System.Windows.Forms.CheckBox();
        gbObliczanieMsExcel = new System.Windows.Forms.GroupBox();
        rbObliczanieExcelReczne = new System.Windows.Forms.RadioButton();
        rbObliczanieExcelAutomatyczne = new System.Windows.Forms.RadioButton();
        gbRodzajBufora = new System.Windows.Forms.GroupBox();
        cbWebService = new System.Windows.Forms.CheckBox();
        rbRodzajBuforaBrak = new System.Windows.Forms.RadioButton();
        rbRodzajBuforaReczny = new System.Windows.Forms.RadioButton();
        rbRodzajBuforaAutomatyczny = new System.Windows.Forms.RadioButton();
        gbTrybyPracy = new System.Windows.Forms.GroupBox();
        bDomyslne = new System.Windows.Forms.Button();
        cbTrybyPracy = new System.Windows.Forms.ComboBox();
        lTrybyPracy = new System.Windows.Forms.Label();
        gbParametry.SuspendLayout();
        gbObliczanieMsExcel.SuspendLayout();
        gbRodzajBufora.SuspendLayout();
        gbTrybyPracy.SuspendLayout();
        SuspendLayout();
        gbParametry.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top;
        gbParametry.Controls.Add(cbOdswiezajWykresy);
        gbParametry.Controls.Add(cbOdswiezajTabelePrzestawne);
        gbParametry.Controls.Add(gbObliczanieMsExcel);
        gbParametry.Controls.Add(gbRodzajBufora);
        gbParametry.Location = new System.Drawing.Point(3, 84);
        gbParametry.Name = "gbParametry";
        gbParametry.Size = new System.Drawing.Size(437, 236);
        gbParametry.TabIndex = 1;
        gbParametry.TabStop = false;
        gbParametry.Text = "Parametry";
        cbOdswiezajWykresy.AutoSize = true;
        cbOdswiezajWykresy.Location = new System.Drawing.Point(6, 139);
        cbOdswiezajWykresy.Name = "cbOdswiezajWykresy";
        cbOdswiezajWykresy.Size = new System.Drawing.Size(262, 17);
        cbOdswiezajWykresy.TabIndex = 5;
        cbOdswiezajWykresy.Text = "Odświeżaj wykresy podczas otwierania skoroszytu";
        cbOdswiezajWykresy.UseVisualStyleBackColor = true;
        cbOdswiezajWykresy.CheckedChanged += new System.EventHandler(cbOdswiezajWykresy_CheckedChanged);
        cbOdswiezajTabelePrzestawne.AutoSize = true;
        cbOdswiezajTabelePrzestawne.Location = new System.Drawing.Point(6, 116);
        cbOdswiezajTabelePrzestawne.Name = "cbOdswiezajTabelePrzestawne";
        cbOdswiezajTabelePrzestawne.Size = new System.Drawing.Size(163, 17);
        cbOdswiezajTabelePrzestawne.TabIndex = 3;
        cbOdswiezajTabelePrzestawne.Text = "Odświeżaj tabele przestawne";
        cbOdswiezajTabelePrzestawne.UseVisualStyleBackColor = true;
        cbOdswiezajTabelePrzestawne.CheckedChanged += new System.EventHandler(cbOdswiezajTabelePrzestawne_CheckedChanged);
        gbObliczanieMsExcel.Controls.Add(rbObliczanieExcelReczne);
        gbObliczanieMsExcel.Controls.Add(rbObliczanieExcelAutomatyczne);
        gbObliczanieMsExcel.Location = new System.Drawing.Point(218, 19);
        gbObliczanieMsExcel.Name = "gbObliczanieMsExcel";
        gbObliczanieMsExcel.Size = new System.Drawing.Size(206, 91);
        gbObliczanieMsExcel.TabIndex = 2;
        gbObliczanieMsExcel.TabStop = false;
        gbObliczanieMsExcel.Text = "Obliczanie MS Excel";
        rbObliczanieExcelReczne.AutoSize = true;
        rbObliczanieExcelReczne.Location = new System.Drawing.Point(6, 42);
        rbObliczanieExcelReczne.Name = "rbObliczanieExcelReczne";
        rbObliczanieExcelReczne.Size = new System.Drawing.Size(62, 17);
        rbObliczanieExcelReczne.TabIndex = 1;
        rbObliczanieExcelReczne.TabStop = true;
        rbObliczanieExcelReczne.Text = "Ręczne";
        rbObliczanieExcelReczne.UseVisualStyleBackColor = true;
        rbObliczanieExcelReczne.CheckedChanged += new System.EventHandler(ZmianaObliczaniaMSExcel);
        rbObliczanieExcelAutomatyczne.AutoSize = true;
        rbObliczanieExcelAutomatyczne.Location = new System.Drawing.Point(6, 19);
        rbObliczanieExcelAutomatyczne.Name = "rbObliczanieExcelAutomatyczne";
        rbObliczanieExcelAutomatyczne.Size = new System.Drawing.Size(92, 17);
        rbObliczanieExcelAutomatyczne.TabIndex = 0;
        rbObliczanieExcelAutomatyczne.TabStop = true;
        rbObliczanieExcelAutomatyczne.Text = "Automatyczne";
        rbObliczanieExcelAutomatyczne.UseVisualStyleBackColor = true;
        rbObliczanieExcelAutomatyczne.CheckedChanged += new System.EventHandler(ZmianaObliczaniaMSExcel);
        gbRodzajBufora.Controls.Add(cbWebService);
        gbRodzajBufora.Controls.Add(rbRodzajBuforaBrak);
        gbRodzajBufora.Controls.Add(rbRodzajBuforaReczny);
        gbRodzajBufora.Controls.Add(rbRodzajBuforaAutomatyczny);
        gbRodzajBufora.Location = new System.Drawing.Point(6, 19);
        gbRodzajBufora.Name = "gbRodzajBufora";
        gbRodzajBufora.Size = new System.Drawing.Size(206, 91);
        gbRodzajBufora.TabIndex = 0;
        gbRodzajBufora.TabStop = false;
        gbRodzajBufora.Text = "Rodzaj bufora";
        cbWebService.AutoSize = true;
        cbWebService.Enabled = false;
        cbWebService.Location = new System.Drawing.Point(89, 43);
        cbWebService.Name = "cbWebService";
        cbWebService.Size = new System.Drawing.Size(111, 17);
        cbWebService.TabIndex = 3;
        cbWebService.Text = "Użyj Web Service";
        cbWebService.UseVisualStyleBackColor = true;
        cbWebService.CheckedChanged += new System.EventHandler(ZmianaRodzajuBufora);
        rbRodzajBuforaBrak.AutoSize = true;
        rbRodzajBuforaBrak.Location = new System.Drawing.Point(6, 65);
        rbRodzajBuforaBrak.Name = "rbRodzajBuforaBrak";
        rbRodzajBuforaBrak.Size = new System.Drawing.Size(47, 17);
        rbRodzajBuforaBrak.TabIndex = 2;
        rbRodzajBuforaBrak.TabStop = true;
        rbRodzajBuforaBrak.Text = "Brak";
        rbRodzajBuforaBrak.UseVisualStyleBackColor = true;
        rbRodzajBuforaBrak.CheckedChanged += new System.EventHandler(ZmianaRodzajuBufora);
        rbRodzajBuforaReczny.AutoSize = true;
        rbRodzajBuforaReczny.Location = new System.Drawing.Point(6, 42);
        rbRodzajBuforaReczny.Name = "rbRodzajBuforaReczny";
        rbRodzajBuforaReczny.Size = new System.Drawing.Size(61, 17);
        rbRodzajBuforaReczny.TabIndex = 1;
        rbRodzajBuforaReczny.TabStop = true;
        rbRodzajBuforaReczny.Text = "Ręczny";
        rbRodzajBuforaReczny.UseVisualStyleBackColor = true;
        rbRodzajBuforaReczny.CheckedChanged += new System.EventHandler(ZmianaRodzajuBufora);
        rbRodzajBuforaAutomatyczny.AutoSize = true;
        rbRodzajBuforaAutomatyczny.Location = new System.Drawing.Point(6, 19);
        rbRodzajBuforaAutomatyczny.Name = "rbRodzajBuforaAutomatyczny";
        rbRodzajBuforaAutomatyczny.Size = new System.Drawing.Size(91, 17);
        rbRodzajBuforaAutomatyczny.TabIndex = 0;
        rbRodzajBuforaAutomatyczny.TabStop = true;
        rbRodzajBuforaAutomatyczny.Text = "Automatyczny";
        rbRodzajBuforaAutomatyczny.UseVisualStyleBackColor = true;
        rbRodzajBuforaAutomatyczny.CheckedChanged += new System.EventHandler(ZmianaRodzajuBufora);
        gbTrybyPracy.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top;
        gbTrybyPracy.Controls.Add(bDomyslne);
        gbTrybyPracy.Controls.Add(cbTrybyPracy);
        gbTrybyPracy.Controls.Add(lTrybyPracy);
        gbTrybyPracy.Location = new System.Drawing.Point(3, 3);
        gbTrybyPracy.Name = "gbTrybyPracy";
        gbTrybyPracy.Size = new System.Drawing.Size(437, 75);
        gbTrybyPracy.TabIndex = 0;
        gbTrybyPracy.TabStop = false;
        gbTrybyPracy.Text = "Tryby pracy";
        bDomyslne.Location = new System.Drawing.Point(268, 40);
        bDomyslne.Name = "bDomyslne";
        bDomyslne.Size = new System.Drawing.Size(100, 23);
        bDomyslne.TabIndex = 2;
        bDomyslne.Text = "Domyślne";
        bDomyslne.UseVisualStyleBackColor = true;
        bDomyslne.Click += new System.EventHandler(bDomyslne_Click);
        cbTrybyPracy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        cbTrybyPracy.FormattingEnabled = true;
        cbTrybyPracy.Items.AddRange(new object[5] { "Automatyczny", "Półautomatyczny", "Ręczny", "Bez bufora", "Własny" });
        cbTrybyPracy.Location = new System.Drawing.Point(9, 42);
        cbTrybyPracy.Name = "cbTrybyPracy";
        cbTrybyPracy.Size = new System.Drawing.Size(253, 21);
        cbTrybyPracy.TabIndex = 1;
        cbTrybyPracy.SelectedIndexChanged += new System.EventHandler(cbTrybyPracy_SelectedIndexChanged);
        lTrybyPracy.AutoSize = true;
        lTrybyPracy.Location = new System.Drawing.Point(6, 26);
        lTrybyPracy.Name = "lTrybyPracy";
        lTrybyPracy.Size = new System.Drawing.Size(62, 13);
        lTrybyPracy.TabIndex = 0;
        lTrybyPracy.Text = "Tryby pracy";
        base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
        base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        base.Controls.Add(gbParametry);
        base.Controls.Add(gbTrybyPracy);
        base.Name = "szKonfiguratorTrybyPracy";
        base.Size = new System.Drawing.Size(443, 323);
        gbParametry.ResumeLayout(false);
        gbParametry.PerformLayout();
        gbObliczanieMsExcel.ResumeLayout(false);
        gbObliczanieMsExcel.PerformLayout();
        gbRodzajBufora.ResumeLayout(false);
        gbRodzajBufora.PerformLayout();
        gbTrybyPracy.ResumeLayout(false);
        gbTrybyPracy.PerformLayout();
        ResumeLayout(false);
    }
}
