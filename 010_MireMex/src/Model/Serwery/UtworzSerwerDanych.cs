/*
 * Dialog that picks a data server location through the embedded LokalizacjaSerweraDanych control
 * and prepares a MireMex database on it. The Add button is enabled only while the control reports
 * complete data, and this is rechecked on each change event it raises. For an Access server,
 * clicking Add writes the embedded MireMex resource as MireMex.mdb into the chosen folder. For SQL
 * Server, it first checks that no MireMex database exists, then runs the embedded script batch by
 * batch. It then tests the connection and the model storage, and closes with OK only if both pass.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Aga.Controls.Tree;
using Aga.Controls.Tree.NodeControls;
using System.Data.OleDb;
using System.IO;


namespace MireMex.Model.Serwery
{
    public partial class UtworzSerwerDanych : Form
    {
        #region Właściwości

        /// <summary>
        /// Właściwość SerwerDanych
        /// </summary>
        public Serwery.ISerwerDanych SerwerDanych
        {
            get
            {
                // The runtime type of this object decides which branch bDodaj_Click takes.
                return this.lokalizacjaSerweraDanych.SerwerDanych;
            }
        }

        #endregion

        #region Konstruktory

        /// <summary>
        /// Konstruktor UtworzSerwerDanych
        /// </summary>
        public UtworzSerwerDanych()
            :base()
        {
            InitializeComponent();
            Lib.MenadzerJezykow.Instance.ApplyForForm(this);
            // The default Access server is set before subscribing, and the handler is then called
            // once, so the Add button starts in the right state even though the designer disables
            // it.
            this.lokalizacjaSerweraDanych.UstalDomyslnySerwer_Access();
            this.lokalizacjaSerweraDanych.ZmienionoDane += new Kontrolki.LokalizacjaSerweraDanych.ZmienionoDaneDelegate(lokalizacjaSerweraDanych_ZmienionoDane);
            this.lokalizacjaSerweraDanych_ZmienionoDane();
        }

        #endregion

        #region Metody

        private void lokalizacjaSerweraDanych_ZmienionoDane()
        {
            this.bDodaj.Enabled = this.lokalizacjaSerweraDanych.DaneKompletne;
        }

        #endregion

        #region Implementacja

        /// <summary>
        /// Applies the same rule as the change handler: Dodaj is enabled exactly when DaneKompletne
        /// is true.
        /// </summary>
        private void UstalAktywnoscKontrolek()
        {
            this.bDodaj.Enabled = this.lokalizacjaSerweraDanych.DaneKompletne;
        }

        private void bDodaj_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            // Any server that is not SerwerDanychMsAccess goes to the branch that casts it to
            // SerwerDanychMsSQL.
            if (this.SerwerDanych is SerwerDanychMsAccess)
            {
                // The folder path is joined to "MireMex.mdb" without adding a separator, so it
                // needs a trailing backslash for the file to land inside the folder. If the folder
                // does not exist, nothing is written and only the connection test below runs.
                string sciezkaDoPliku = this.lokalizacjaSerweraDanych.AdresSerweraAccess;
                if (Directory.Exists(sciezkaDoPliku) == true)
                {
                    try
                    {
                        // WriteAllBytes overwrites an existing file of the same name.
                        File.WriteAllBytes(sciezkaDoPliku + "MireMex.mdb", MireMex.Properties.Resources.MireMex);
                    }
                    catch (Exception ex)
                    {
                        Lib.Komunikaty.ShowError(Lib.MenadzerJezykow.Instance.GetMsg(this, "BladPodczasTworzenia"), ex);
                        return;
                    }
                }
            }
            else
            {
                SerwerDanychMsSQL serwerDanychMsSQL = (SerwerDanychMsSQL)this.SerwerDanych;

                // Connects to master so that sys.databases can be queried before MireMex exists.
                // If this fails, the script is skipped and the final connection test reports the
                // problem.
                if (serwerDanychMsSQL.Polacz("master") == true)
                {
                    Object wynik = serwerDanychMsSQL.ExecuteScalar("SELECT COUNT(*) as ilosc from sys.databases where name = 'MireMex'");

                    // A nonzero count means a MireMex database already exists, so the script is
                    // not run over it.
                    if (Lib.Conv.ToInt32(wynik) != 0)
                    {
                        Lib.Komunikaty.ShowError(Lib.MenadzerJezykow.Instance.GetMsg(this, "WskazanySerwerPosiadaUtworzonyMireMex"));
                        Cursor.Current = Cursors.Default;
                        return;
                    }

                    // Splitting on '\r' leaves a leading '\n' on each later line. Trim removes it
                    // for the GO check, and AppendLine rebuilds the line breaks.
                    string[] zamienniki = Properties.Resources.MireMexSqlScript.Split('\r');
                    ExcelConnector.PostepOperacji pb = new ExcelConnector.PostepOperacji();
                    pb.Minimum = 0;
                    // There is one progress step per script line, GO lines included.
                    pb.Maximum = zamienniki.Length;
                    pb.Value = 0;
                    pb.Text = string.Format(Lib.MenadzerJezykow.Instance.GetMsg(this, "InstalowanieKrok"), 0, zamienniki.Length.ToString());
                    pb.Opis = Lib.MenadzerJezykow.Instance.GetMsg(this, "WykonywanieSkryptuSQL");
                    Application.DoEvents();
                    pb.Show();
                    try
                    {
                        StringBuilder sb = new StringBuilder();

                        for (int i = 0; i < zamienniki.Length; i++)
                        {
                            // GO is a client-side batch separator rather than T-SQL. The lines
                            // gathered so far are sent as one batch, and the GO check ignores
                            // letter case.
                            if (zamienniki[i].Trim().ToUpper() == "GO")
                            {
                                try
                                {
                                    serwerDanychMsSQL.ExecuteNonQuery(sb.ToString());
                                }
                                catch (Exception ex)
                                {
                                    // Shows the failing batch text. The finally block still runs
                                    // afterwards, disconnecting and closing the progress window
                                    // again.
                                    Lib.Komunikaty.ShowError(string.Format(Lib.MenadzerJezykow.Instance.GetMsg(this, "BladWykonaniaPolecenia"), sb.ToString()), ex);
                                    pb.Close();
                                    pb.Dispose();
                                    return;
                                }

                                sb = new StringBuilder();
                            }
                            else
                            {
                                sb.AppendLine(zamienniki[i]);
                            }

                            pb.Value++;
                            pb.Text = string.Format(Lib.MenadzerJezykow.Instance.GetMsg(this, "InstalowanieKrok"), pb.Value.ToString(), zamienniki.Length.ToString());
                            pb.Opis = Lib.MenadzerJezykow.Instance.GetMsg(this, "WykonywanieSkryptuSQL");
                            // Pumps messages so the progress window repaints during the long loop.
                            Application.DoEvents();
                        }
                    }
                    catch (Exception ex)
                    {
                        Lib.Komunikaty.ShowError(Lib.MenadzerJezykow.Instance.GetMsg(this, "NieokreslanyBlad"), ex);
                        return;
                    }
                    finally
                    {
                        // Cleanup errors are swallowed, for example closing a progress window that
                        // the error path already disposed.
                        try
                        {
                            pb.Close();
                            pb.Dispose();
                            serwerDanychMsSQL.Rozlacz();
                        }
                        catch { }
                    }
                }
            }

            Cursor.Current = Cursors.Default;

            // This check runs after both branches, including when no file was written or the
            // master connection failed.
            if (this.SerwerDanych.TestujPolaczenie() == true)
            {
                // sprawdzenie czy na tym serwerze skonstruowana została baza do przechowywania modeli ...
                if (this.SerwerDanych.CzyMozePrzechowywacModele() == false)
                {
                    Lib.Komunikaty.ShowError(Lib.MenadzerJezykow.Instance.GetMsg(this, "BazaNieprzystosowana"));
                    return;
                }
            }
            else
            {
                Lib.Komunikaty.ShowError(Lib.MenadzerJezykow.Instance.GetMsg(this, "PolaczenieNieNawiazane"));
                return;
            }

            // OK tells the caller it may read SerwerDanych.
            DialogResult = DialogResult.OK;
            this.Close();
        }
        #endregion
    }
}
