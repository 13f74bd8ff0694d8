/*
 * Shows one row of measure parameterization: a read-only dimension text, a filter combo box and an
 * offset spinner. The owner fills the combo through ListaFiltrow and supplies FiltrWymiaru entries
 * through DaneFiltrow. In new-dimension mode, picking a filter copies that filter's dimension text
 * and selected position from those entries. Choosing the localized no-filter item disables the
 * offset spinner and, in new-dimension mode, clears the filter-set flag. Any filter or offset
 * change searches the parent form for a control named m_btZastosuj and enables it.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Lib;

namespace MireMex.Kontrolki
{

    /// <summary>
    /// Opisuje kontrolke do wybory filtra z przesunieciem dla parametryzacji miary
    /// </summary>
    public class ParametryzacjaMiaryFiltr : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Static, so it is ready before the instance field initializers below read the localized
        /// new-dimension and no-filter texts from it.
        /// </summary>
        public static readonly IManagerJezykow Lang = Lib.MenadzerJezykow.ForControl(typeof(ParametryzacjaMiaryFiltr));

        #region Publiczne pola (proprperty)

        public int ArgumentMiary
        {
            set { m_iArgumentMiary = value; }
            get { return m_iArgumentMiary; }
        }

        public string Wymiar
        {
            set { m_txWymiar.Text = value; }
            get { return m_txWymiar.Text; }
        }
        public string WymiarPierwotnaNazwa
        {
            set { m_WymiarPierwotnaNazwa = value; }
            get { return m_WymiarPierwotnaNazwa; }
        }

        /// <summary>
        /// Wartość przemieszczenia w obecnym wymiarze
        /// </summary>
        public decimal Przesuniecie
        {
            // Assigning a value outside the spinner's range throws; the designer sets Minimum to
            // -100 and Maximum keeps NumericUpDown's default of 100. A changed value raises
            // ValueChanged and so also enables the apply button.
            get
            {
                return m_nudPrzesuniecie.Value;
            }
            set
            {
                m_nudPrzesuniecie.Value = value;
            }
        }

        public int PrzesuniecieLokalizacjaX
        {
            get { return m_nudPrzesuniecie.Location.X; }
        }

        /// <summary>
        /// Needs a selected item, otherwise SelectedItem is null and ToString throws; the flag
        /// alone is not enough, the selection must also differ from the no-filter text.
        /// </summary>
        public bool CzyUstawionyFiltr
        {
            get
            {
                if (m_bCzyUstawionyFiltr && m_cbFiltr.SelectedItem.ToString() != m_sBrakFiltru)
                    return true;
                else
                    return false;
            }
        }

        public bool NowyWymiar
        {
            // The assigned value is ignored, so even setting false enters new-dimension mode. The
            // mode flag is set before the selection changes so that SelectedIndexChanged, if
            // raised, takes the new-dimension path.
            set 
            {
                m_bCzyNowyWymiar = true;
                m_txWymiar.Text = m_sNowyWymiar;
                m_cbFiltr.SelectedItem = m_sBrakFiltru;
                m_bCzyUstawionyFiltr = false;
            }
        }

        public string Filtr
        {
            get
            {
                return m_cbFiltr.SelectedItem.ToString();
            }
        }

        public ArrayList ListaFiltrow
        {
            set
            {
                // Items are appended without clearing, so setting the list twice duplicates
                // entries.
                foreach (object fil in value)
                {
                    m_cbFiltr.Items.Add(fil);
                }
            }
        }

        public ArrayList DaneFiltrow
        {
            set 
            {
                // Every element must be a FiltrWymiaru, because UstawWymiarWDanychFiltru casts
                // each entry and throws on anything else.
                m_daneFiltrow = value;
            }
        }

        public string FiltrMiary
        {
            set
            {
                m_cbFiltr.SelectedItem = value;
            }
        }

        public string WybranaPozycja
        {
            get { return m_sWybranaPozycja; }
            set { m_sWybranaPozycja = value; }
        }
        #endregion

        #region prywatne pola

        int m_iArgumentMiary;
        ArrayList m_daneFiltrow;
        private ComboBox m_cbFiltr;
        private NumericUpDown m_nudPrzesuniecie;
        private TextBox m_txWymiar;
        bool m_bCzyNowyWymiar = false;
        string m_sNowyWymiar = Lang.GetMsg("NowyWymiar");
        string m_sBrakFiltru = Lang.GetMsg("Brak");
        bool m_bCzyUstawionyFiltr = true;
        string m_WymiarPierwotnaNazwa = "";
        string m_sWybranaPozycja = "";
        #endregion

        /// <summary> 
        /// Wymagana zmienna projektanta.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public ParametryzacjaMiaryFiltr()
        {
            InitializeComponent();
            MenadzerJezykow.Instance.ApplyForControl(this);
            m_daneFiltrow = new ArrayList();
        }

        private void UstawWymiarWDanychFiltru()
        {
            System.Array sLista = m_daneFiltrow.ToArray();
            Dialogs.ParametryzacjaMiary.FiltrWymiaru filtrWymiaru;
            // The loop does not stop at the first match, so when several entries share the
            // selected filter name the last one wins.
            for (int i = 0; i < sLista.Length; i++)
            {
                filtrWymiaru = (Dialogs.ParametryzacjaMiary.FiltrWymiaru)sLista.GetValue(i);
                if (filtrWymiaru.sNazwaFiltra == m_cbFiltr.SelectedItem.ToString())
                {
                    m_txWymiar.Text = filtrWymiaru.sWymiar;
                    m_sWybranaPozycja = filtrWymiaru.sWybrany;
                }
            }
        }

        /// <summary>
        /// The three checks are independent. In new-dimension mode a real filter loads its
        /// dimension and sets the flag, while the no-filter item restores the placeholder text and
        /// clears it. The spinner is enabled for any selection but no-filter, in either mode.
        /// Errors are logged and shown, and the apply button is still enabled afterwards.
        /// </summary>
        private void m_cbFiltr_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (m_bCzyNowyWymiar && m_cbFiltr.SelectedItem.ToString() != m_sBrakFiltru)
                {
                    UstawWymiarWDanychFiltru();
                    m_bCzyUstawionyFiltr = true;
                }
                if (m_bCzyNowyWymiar && m_cbFiltr.SelectedItem.ToString() == m_sBrakFiltru)
                {
                    m_txWymiar.Text = m_sNowyWymiar;
                    m_bCzyUstawionyFiltr = false;
                }
                if (m_cbFiltr.SelectedItem.ToString() == m_sBrakFiltru)
                    m_nudPrzesuniecie.Enabled = false;
                else
                    m_nudPrzesuniecie.Enabled = true;

            }
            catch (Exception ex)
            {
                Lib.Log.Add(this.GetType(), Lib.LogObjects.Kategoria.Error, MenadzerJezykow.Instance.GetMsg(this, "WystapilBladZmianyPrzypisania"), ex);
                Lib.Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "WystapilBladZmianyPrzypisania"), ex);
            }
            ZmienStanPrzyciskuZastosuj();
        }

        /// <summary>
        /// Metoda zmienia stan przycisku zastosuj na włączony kiedy
        /// jakaś z kontrolek kolekcji parametryzacji miary została zmieniona
        /// </summary>
        void ZmienStanPrzyciskuZastosuj()
        {
            try
            {
                // A control not yet placed in a parent is skipped; a null from FindForm throws
                // inside the try and is only logged.
                if (this.Parent != null)
                {
                    Form form = this.Parent.FindForm();

                    // Find searches all nested controls, and only the first match is enabled.
                    if (form.Controls.Find("m_btZastosuj", true).Length > 0)
                        form.Controls.Find("m_btZastosuj", true)[0].Enabled = true;
                }
            }
            catch (Exception e)
            {
                Lib.Log.Add(this.GetType(), Lib.LogObjects.Kategoria.Error, MenadzerJezykow.Instance.GetMsg(this, "BladMetodyZmienStanPrzyciskuZastosuj"), e);
            }
        }

        private void m_nudPrzesuniecie_ValueChanged(object sender, EventArgs e)
        {
            ZmienStanPrzyciskuZastosuj();
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }


        #region Kod wygenerowany przez Projektanta składników 

        private void InitializeComponent()
        {
            this.m_cbFiltr = new System.Windows.Forms.ComboBox();
            this.m_nudPrzesuniecie = new System.Windows.Forms.NumericUpDown();
            this.m_txWymiar = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.m_nudPrzesuniecie)).BeginInit();
            this.SuspendLayout();
            // 
            // m_cbFiltr
            // 
            this.m_cbFiltr.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cbFiltr.FormattingEnabled = true;
            this.m_cbFiltr.Location = new System.Drawing.Point(236, 6);
            this.m_cbFiltr.Name = "m_cbFiltr";
            this.m_cbFiltr.Size = new System.Drawing.Size(200, 21);
            this.m_cbFiltr.TabIndex = 0;
            this.m_cbFiltr.SelectedIndexChanged += new System.EventHandler(this.m_cbFiltr_SelectedIndexChanged);
            // 
            // m_nudPrzesuniecie
            // 
            this.m_nudPrzesuniecie.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_nudPrzesuniecie.Location = new System.Drawing.Point(442, 6);
            this.m_nudPrzesuniecie.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
            this.m_nudPrzesuniecie.Name = "m_nudPrzesuniecie";
            this.m_nudPrzesuniecie.Size = new System.Drawing.Size(60, 20);
            this.m_nudPrzesuniecie.TabIndex = 1;
            this.m_nudPrzesuniecie.ValueChanged += new System.EventHandler(this.m_nudPrzesuniecie_ValueChanged);
            // 
            // m_txWymiar
            // 
            this.m_txWymiar.Enabled = false;
            this.m_txWymiar.Location = new System.Drawing.Point(3, 6);
            this.m_txWymiar.Name = "m_txWymiar";
            this.m_txWymiar.ReadOnly = true;
            this.m_txWymiar.Size = new System.Drawing.Size(227, 20);
            this.m_txWymiar.TabIndex = 2;
            // 
            // ParametryzacjaMiaryFiltr
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_txWymiar);
            this.Controls.Add(this.m_nudPrzesuniecie);
            this.Controls.Add(this.m_cbFiltr);
            this.Name = "ParametryzacjaMiaryFiltr";
            this.Size = new System.Drawing.Size(515, 33);
            ((System.ComponentModel.ISupportInitialize)(this.m_nudPrzesuniecie)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
