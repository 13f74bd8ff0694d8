using System.Text;

namespace Lib
{
    /// <summary>
    /// Wstawia providera SQL Server na początek connection stringu.
    /// </summary>
    public static class UtilMSSQL
    {
        private static string ProviderSql()
        {
            // SQL Native Client: 9 to "SQLNCLI", nowsze "SQLNCLI10", "SQLNCLI11"; bez klienta SQLOLEDB.
            int wersja = (int)Serwery.MenadzerProviderow.GetSqlServerNativeClientVersion();
            if (wersja <= 0)
                return "SQLOLEDB";
            return wersja < 10 ? "SQLNCLI" : "SQLNCLI" + wersja;
        }

        public static void OkreslWersjeSqlncliDlaAS(StringBuilder sb)
        {
            sb.Insert(0, string.Format("Provider={0};", ProviderSql()));
        }

        public static void OkreslWersjeSqlOleDB(StringBuilder sb)
        {
            OkreslWersjeSqlOleDB(sb, null);
        }

        public static void OkreslWersjeSqlOleDB(StringBuilder sb, string version)
        {
            sb.Insert(0, string.Format("OLEDB;Provider={0};", string.IsNullOrEmpty(version) ? ProviderSql() : version));
        }
    }
}
