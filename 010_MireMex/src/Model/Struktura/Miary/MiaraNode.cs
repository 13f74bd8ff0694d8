/*
 * Tree node that stands for one Measure, or shows a label from Lang when built without one. Text
 * follows the measure's name. Renaming through Nazwa checks the SQL form of the new name, adds an
 * edit operation to the shared ListaOperacji instance and then updates the measure, the node text
 * and NazwaSQL. TypWartosci and TypWartosciIkona turn the measure's flags and value type into a
 * display string and an icon, and give empty or null when no measure is attached.
 */
using Aga.Controls.Tree;
using System.Drawing;
using Lib;
using MireMex.Properties;
using MireMex.Model.Struktura;
using MireMex.Managers;
using MireMex.Model.Struktura.KreatorBazyDanych.Operacje;

namespace MireMex.Model.Struktura.Miary
{
    public class MiaraNode : MultilangNode
    {
        /// <summary>
        /// One message lookup for this class, shared by all instances; it gives the root label and
        /// the rename error messages.
        /// </summary>
        static IManagerJezykow Lang = MenadzerJezykow.ForClass(typeof(MiaraNode));

        #region Constructors

        public MiaraNode()
        {
            Text = Lang.GetMsg("Miary");
        }

        public MiaraNode(Measure _miara)
        {
            this.miara = _miara;
            this.Text = _miara.Nazwa;
        }
        #endregion

        #region Properties

        private Measure miara;
        public Measure Miara
        {
            get
            {
                return this.miara;
            }
            set
            {
                // Assigning a measure also replaces the shown text with the measure's name.
                this.miara = value;
                this.Text = value.Nazwa;

            }
        }

        public string Nazwa
        {
            get
            {
                return this.Text;
            }
            set
            {
                // A node without a measure ignores renames, and an unchanged name does nothing, so
                // no operation is recorded for it.
                if (miara == null)
                    return;
                if (miara.Nazwa == value)
                    return;
                string _str = Model.KonwertujNaNazweSQL(value);
                // An empty SQL form rejects the name with an error and leaves both the measure and
                // the node unchanged.
                if (_str.Length == 0)
                {
                    Komunikaty.ShowError(Lang.GetMsg("NazwaMiaryOdLiteryBadzCyfry"));
                    return;
                }
                // Uniqueness is checked on the SQL form of the name, not on the display name.
                if (!miara.Model.CzyNazwaSQLMiaryUnikalna(miara, _str))
                {
                    Komunikaty.ShowError(Lang.GetMsg("NazwaMiaryNieunikalna"));
                    return;
                }
                miara.Nazwa = value;
                // Reading Nazwa back confirms the measure took the new name; only then are the
                // operation and the node updated.
                if (miara.Nazwa == value)
                {
                    // This must run before NazwaSQL is overwritten below, because the operation
                    // captures the old SQL name; the value type is passed as both its old and its
                    // new value.
                    ListaOperacji.Instance.Operacje.Add(
                  new Miara_Edytuj(
                            miara.NazwaSQL,
                            Model.KonwertujNaNazweSQL(value),
                            miara.TypWartosci,
                            miara.TypWartosci));

                    this.Text = value;
                    miara.NazwaSQL = Model.KonwertujNaNazweSQL(value);
                    // On a published model the measure is also marked as renamed.
                    if (miara.Model.Opublikowany)
                        miara.ZmienionaNazwa = true;
                }
            }
        }

        public string TypWartosci
        {
            get
            {
                return miara == null? "" : Serwery.DBTools.TypWartosciToString(this.miara.TypWartosci);
            }
        }

        public Image TypWartosciIkona
        {
            get
            {
                if (miara == null)
                    return null;
                // Narastajaca takes precedence over Kalkulowana, which takes precedence over the
                // value type; a value type with no case here falls through to null.
                if (miara.Narastajaca)
                    return Resources.miara_narastajaca2;
                else
                    if (miara.Kalkulowana)
                        return Resources.miara_kalkulowana;
                    else
                        switch (this.miara.TypWartosci)
                        {
                            case MireMex.Model.Struktura.TypWartosci.twLiczbaZmiennoprzecinkowa: return Resources.wartosc_zmiennoprzecinkowa;
                            case MireMex.Model.Struktura.TypWartosci.twLiczba: return Resources.wartosc_liczbowa;
                            case MireMex.Model.Struktura.TypWartosci.twMoneta: return Resources.wartosc_monetarna;
                            case MireMex.Model.Struktura.TypWartosci.twTekst: return Resources.wartosc_tekstowa;
                        }
                return null;
            }
        }

        #endregion
    }
}
