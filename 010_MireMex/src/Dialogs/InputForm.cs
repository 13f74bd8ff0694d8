/*
 * Dialog that asks for one string value. The constructor fills the box and can replace the prompt
 * label, and Value reads or writes the box. Enter triggers OK, while Escape or Anuluj closes with
 * Cancel through the designer's DialogResult.
 */
using System;
using System.Windows.Forms;
using MireMex.Model;

namespace MireMex.Dialogs
{
    /// <summary>
    /// Formularz wejścia dla dowolnej właściwości typu string.
    /// </summary>
    public partial class InputForm : Form
    {
        public String Value
        {
            get
            {
                return tbWartosc.Text;
            }
            set
            {
                tbWartosc.Text = value;
            }
        }

        public InputForm(String text, String caption)
        {
            InitializeComponent();
            Lib.MenadzerJezykow.Instance.ApplyForForm(this);

            tbWartosc.Text = text;

            // A null caption keeps the designer label text. The assignment comes after
            // ApplyForForm, so a given caption is the label's final text.
            if (caption != null)
                lWprowadzWartosc.Text = caption;
        }

        public InputForm(String text)
            : this(text, null)
        {
        }

        public InputForm()
            : this("", null)
        {
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            // bOK has no designer DialogResult, so the dialog closes with OK only when
            // CzyWartoscSQLPoprawna accepts the text. Otherwise an error is shown and the form
            // stays open for correction.
            if (Model.Model.CzyWartoscSQLPoprawna(tbWartosc.Text))
            {
                DialogResult = DialogResult.OK;
                Close();
            }
            else
                Lib.Komunikaty.ShowError(Lib.MenadzerJezykow.Instance.GetMsg(this, "WartoscNieMozeZawieracZnakow"));
        }
    }
}
