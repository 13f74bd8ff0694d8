/*
 * Edit dialog for a ModelBiznesowyObiekt. The constructor copies Wartosc and OpisUzytkownika into
 * two text boxes, and reading the ModelBiznesowyObiekt property copies the box contents back into
 * that same instance.
 */
using MireMex.Model;
using Lib;

namespace MireMex.Dialogs
{
    using System.Windows.Forms;

    public partial class WlasciwosciObiektuModeluBiznesowego : Form
    {
        private readonly ModelBiznesowyObiekt _modelBiznesowyObiekt;

        public ModelBiznesowyObiekt ModelBiznesowyObiekt
        {
            // Every read overwrites the caller's object with the current text, whichever button
            // closed the dialog.
            get
            {
                _modelBiznesowyObiekt.Wartosc = tbNazwaObiektu.Text;
                _modelBiznesowyObiekt.OpisUzytkownika = tbOpisObiektu.Text;
                return _modelBiznesowyObiekt;
            }
        }

        public WlasciwosciObiektuModeluBiznesowego(ModelBiznesowyObiekt modelBiznesowyObiekt)
        {
            InitializeComponent();
            MenadzerJezykow.Instance.ApplyForForm(this);
            _modelBiznesowyObiekt = modelBiznesowyObiekt;
            tbNazwaObiektu.Text = modelBiznesowyObiekt.Wartosc;
            tbOpisObiektu.Text = modelBiznesowyObiekt.OpisUzytkownika;
        }
    }
}
