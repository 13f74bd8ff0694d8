namespace MireMex.Kontrolki
{
    partial class szWersjonowanieGlobalneFiltr
    {
        /// <summary> 
        /// Wymagana zmienna projektanta.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Wyczyść wszystkie używane zasoby.
        /// </summary>
        /// <param name="disposing">prawda, jeżeli zarządzane zasoby powinny zostać zlikwidowane; Fałsz w przeciwnym wypadku.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Kod generowany przez Projektanta składników

        /// <summary> 
        /// Metoda wymagana do obsługi projektanta — nie należy modyfikować 
        /// jej zawartości w edytorze kodu.
        /// </summary>
        private void InitializeComponent()
        {
            PresentationControls.CheckBoxProperties checkBoxProperties1 = new PresentationControls.CheckBoxProperties();
            this.cbListaWartosci = new PresentationControls.CheckBoxComboBox();
            this.SuspendLayout();
            // 
            // cbListaWartosci
            // 
            this.cbListaWartosci.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            checkBoxProperties1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbListaWartosci.CheckBoxProperties = checkBoxProperties1;
            this.cbListaWartosci.DisplayMemberSingleItem = "";
            this.cbListaWartosci.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbListaWartosci.FormattingEnabled = true;
            this.cbListaWartosci.Location = new System.Drawing.Point(0, 0);
            this.cbListaWartosci.MaxDropDownItems = 20;
            this.cbListaWartosci.Name = "cbListaWartosci";
            this.cbListaWartosci.Size = new System.Drawing.Size(181, 21);
            this.cbListaWartosci.TabIndex = 7;
            this.cbListaWartosci.CheckBoxCheckedChanged += new System.EventHandler(this.cbListaWartosci_CheckBoxCheckedChanged);
            // 
            // szWersjonowanieGlobalneFiltr
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cbListaWartosci);
            this.Name = "szWersjonowanieGlobalneFiltr";
            this.Size = new System.Drawing.Size(181, 21);
            this.ResumeLayout(false);

        }

        #endregion
        private PresentationControls.CheckBoxComboBox cbListaWartosci;
    }
}
