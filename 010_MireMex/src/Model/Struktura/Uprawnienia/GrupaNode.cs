using System.Windows.Forms;
using System.Drawing;

namespace MireMex.Model.Struktura.Uprawnienia
{
    /// <summary>
    /// Reprezentuje węzeł listy grup dostępnych dla modelu
    /// </summary>
    public class GrupaNode : UzytkownicyGrupyNode
    {
        #region Pola prywatne
        /// <summary>
        /// A group entry in the permissions tree. The icon follows the group type.
        /// </summary>
        string nazwa;
        TypGrupy typGrupy; 
        #endregion

        #region Properties
        /// <summary>
        /// Ikona grupy (zależna od typu)
        /// </summary>
        public override Bitmap Ikona
        {
            get
            {
                switch (typGrupy)
                {
                    // The no-access and architect groups get their own icons. Any other type falls
                    // back to the plain group icon.
                    case TypGrupy.BrakDostepu: return Properties.Resources.group_brak_dostepu;
                    case TypGrupy.Normalny: return Properties.Resources.group;
                    case TypGrupy.Architekt: return Properties.Resources.group_architekt;
                    default: return Properties.Resources.group;
                }
            }
        }

        /// <summary>
        /// Nazwa grupy widoczna w Tree
        /// </summary>
        public override string Nazwa
        {
            get { return nazwa; }
        }

        /// <summary>
        /// Login (pusty string dla grupy)
        /// </summary>
        public override string Login
        {
            // Groups have no login, so an empty string tells them apart from users.
            get { return ""; }
        }

        /// <summary>
        /// Typ grupy: zwykła, architekt, brak dostępu
        /// </summary>
        public TypGrupy TypGrupy
        {
            get { return typGrupy; }
        }
        #endregion

        #region Konstruktory
        public GrupaNode(string _nazwa, TypGrupy _typGrupy)
        {
            nazwa = _nazwa;
            typGrupy = _typGrupy;
        }
        #endregion

        #region Inne metody
        /// <summary>
        /// Aktualizacja danych grupy
        /// </summary>
        /// <param name="_nazwa">Nowa nazwa grupy</param>
        /// <param name="_typGrupy">Nowy typ grupy</param>
        public void UaktualnijDane(string _nazwa, TypGrupy _typGrupy)
        {
            nazwa = _nazwa;
            typGrupy = _typGrupy;
        }

        #endregion
    }
}
