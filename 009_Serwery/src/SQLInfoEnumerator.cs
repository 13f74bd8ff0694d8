using System.Collections.Generic;
using System.Data;
using System.Data.Sql;

namespace Serwery
{
    /// <summary>
    /// Lista serwerów SQL widocznych w sieci (przez SqlDataSourceEnumerator).
    /// </summary>
    public class SQLInfoEnumerator
    {
        public string[] EnumerateSQLServers()
        {
            List<string> serwery = new List<string>();
            foreach (DataRow row in SqlDataSourceEnumerator.Instance.GetDataSources().Rows)
            {
                string instancja = row["InstanceName"] as string;
                serwery.Add(string.IsNullOrEmpty(instancja) ? (string)row["ServerName"] : row["ServerName"] + @"\" + instancja);
            }
            return serwery.ToArray();
        }
    }
}
