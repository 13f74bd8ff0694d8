using System;
using System.Text;
using Lib;
using Serwery;
using MireMex.Managers;
using MireMex.Model.Serwery;

namespace MireMex.Plugins.Model
{
    using SerwerDanychMsSQL = MireMex.Model.Serwery.SerwerDanychMsSQL;
    /// <summary>
    /// Narzędzia związane z mssql'em. Wyekstraktowane z SWZT'ki do użytku AS-owego i QAB-owego
    /// </summary>
    public static class UtilMSSQL
    {
        #region Langs
        public static readonly IManagerJezykow Lang = MenadzerJezykow.ForClass(typeof(UtilMSSQL));
        #endregion

        /// <summary>
        /// Metoda tymczasowa, do return'a i dopisania mu nazwy (finałem będzie tworzenie nazwy bazodanowej w Util i ew. wrzucanie jej do bazy)
        /// </summary>
        /// <param name="adres"></param>
        /// <param name="uzytkownik"></param>
        /// <param name="haslo"></param>
        /// <returns></returns>
        public static MireMex.Model.Serwery.SerwerDanychMsSQL PrzygotujSerwer(TypAutoryzacjiSQL typAutoryzacji, string adres, string uzytkownik, string haslo)
        {
            SerwerDanychMsSQLAutoryzacja aut = new SerwerDanychMsSQLAutoryzacja(typAutoryzacji, uzytkownik, haslo);
            SerwerDanychMsSQL retVal = new SerwerDanychMsSQL("tmp", adres, aut);
            return retVal;
        }

        /// <summary>
        /// Usuwa newline'y i zastępuje je spacją
        /// </summary>
        /// <param name="StringBuilder sb"></param>
        /// <returns></returns>
        public static string RemoweNewLineChars(StringBuilder sb)
        {
            // Each tab, newline or carriage return becomes one space, so "\r\n" becomes two
            // spaces. The builder passed in is changed as well.
            sb.Replace("\n", " ");
            sb.Replace("\r", " ");
            sb.Replace("\t", " ");
            return sb.ToString();
        }

        /// <summary>
        /// Tworzy klauzulę ON, np, ...INNER JOIN Y ON X.ID=Y.XID
        /// </summary>
        /// <param name="kolumnyKluczowe">(X.ID w przykładzie)</param>
        /// <param name="kolumnyJoin">(Y.XID w przykładzie)</param>
        /// <returns>ON X.ID=Y.XID</returns>
        public static string PrzygotujKlauzuleON(string alias, string kolumnyKluczowe, string kolumnyJoin)
        {
            if (kolumnyKluczowe == null || kolumnyJoin == null)
                throw new Exception(Lang.GetMsg("NiePodanoKolumnDoZlaczenia"));
            string[] arKol = kolumnyKluczowe.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            string[] arKol_fk = kolumnyJoin.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            // Mismatched counts throw, because pairing by index would otherwise join the wrong
            // columns.
            if (arKol.Length != arKol_fk.Length)
                throw new Exception(Lang.GetMsg("LiczbaKolumnDoZlaczeniaJestNieprawidlowa"));

            StringBuilder onString = new StringBuilder("(");
            bool bFirst = true;
            for (int i = 0; i < arKol.Length; i++)
            {
                if (bFirst)
                {
                    bFirst = false;
                }
                else
                {
                    onString.Append(" AND ");
                }
                onString.AppendFormat("{0}.{1} = {2}", alias, arKol[i], arKol_fk[i]);
            }
            onString.Append(")");
            return onString.ToString();
        }

        public static void OkreslWersjeSqlncliDlaAS(StringBuilder sb)
        {
            // A configured provider takes priority. The "Provider=...;" prefix is put at the start
            // of whatever the builder already holds.
            if (!string.IsNullOrEmpty(MenadzerKonfiguracji.Instance.Consts.WersjaSilnikaSQLNCLI))
            {
                sb.Insert(0, string.Format("Provider={0};", MenadzerKonfiguracji.Instance.Consts.WersjaSilnikaSQLNCLI));
            }
            else
            {
                Lib.UtilMSSQL.OkreslWersjeSqlncliDlaAS(sb);
            }
        }

        public static void OkreslWersjeSqlOleDB(StringBuilder sb)
        {
            if (!string.IsNullOrEmpty(MenadzerKonfiguracji.Instance.Consts.WersjaSilnikaOLEDB))
            {
                // The "OLEDB;" prefix comes first, ahead of the provider, and is inserted at the
                // start of the builder.
                sb.Insert(0, string.Format("OLEDB;Provider={0};", MenadzerKonfiguracji.Instance.Consts.WersjaSilnikaOLEDB));
            }
            else
            {
                Lib.UtilMSSQL.OkreslWersjeSqlOleDB(sb);
            }
        }

    }
}
