/*
 * Tree node that shows one measure in the permissions view together with read and write flags.
 * Each flag is also shown as a selected or unselected image.
 */
using System.Drawing;
using Lib;
using MireMex.Managers;
using MireMex.Model.Struktura.Uprawnienia.Menadzer;
using MireMex.Properties;

namespace MireMex.Model.Struktura.Uprawnienia
{
    class MiaraNode : MultilangNode
    {
        private static readonly IManagerJezykow Lang = MenadzerJezykow.ForClass(typeof(MiaraNode));

        private Measure miara;

        public Measure Miara
        {
            get { return miara; }
            // Setting a measure also sets the node's Text to its name, and a null value throws
            // when its Nazwa is read.
            set
            {
                miara = value;
                Text = value.Nazwa;
            }
        }

        public Image Ikona
        {
            get { return Resources.miara; }
        }

        public string Nazwa
        {
            get { return miara.Nazwa; }
        }

        private bool odczyt;

        public bool Odczyt
        {
            get { return odczyt; }
            set { odczyt = value; }
        }

        private bool zapis;

        public bool Zapis
        {
            get { return zapis; }
            set { zapis = value; }
        }

        public Image IkonaOdczyt
        {
            // Computed on every read, so changing Odczyt updates the image without any other
            // state.
            get { return odczyt ? Resources.selected : Resources.unselected; }
        }

        public Image IkonaZapis
        {
            get { return zapis ? Resources.selected : Resources.unselected; }
        } 

        /// <summary>
        /// Tworzy node dla miary
        /// </summary>
        /// <param name="_miara"></param>
        public MiaraNode(Measure _miara)
        {
            // This assigns the field directly and does not set Text, and both flags start cleared.
            miara = _miara;
            odczyt = false;
            zapis = false;
        }


    }
}
