/*
 * User control holding web service address, timeout and credential option fields, with its texts
 * applied from language resources at construction. Its IKonfigurator Init and Zapisz have empty
 * bodies and leave the fields untouched.
 */
using System.Windows.Forms;
using Lib;
using MireMex.Managers;

namespace MireMex.Kontrolki
{
    public partial class szKonfiguratorWebService : UserControl, IKonfigurator
    {

        #region Konstruktory
        /// <summary>
        /// Standardowy konstruktor
        /// </summary>
        public szKonfiguratorWebService()
        {
            InitializeComponent();
            MenadzerJezykow.Instance.ApplyForControl(this);
        }
        #endregion

        #region IKonfigurator Members

        public void Init()
        {

        }

        public void Zapisz()
        {

        }


        #endregion

    }
}
