/*
 * Keeps one ADOMD.NET connection to a local cube, addressed by a file path, and runs command text
 * over it. Polacz opens the connection and ignores any error from Open. If the connection is not
 * open afterwards, it is closed and discarded, so Connection reads null after a failed connect.
 * Polaczony reports the state and tries to reopen a dropped connection. Odlacz releases the
 * connection. ExecuteNonQuery reports success as a bool and never throws.
 */
using Microsoft.AnalysisServices.AdomdClient;

namespace MireMex.Plugins
{
    public class MenadzerKostekLocalCube
    {
        #region Definicje klas

        private AdomdConnection connection = null;

        #endregion
        #region Definicje właściwości
        public AdomdConnection Connection
        {
            get { return connection; }
        }
        #endregion
        #region Konstruktor
        public MenadzerKostekLocalCube()
        {
        }

        #endregion //Konstruktor
        #region Metody podstawowe

        /// <summary>
        /// The path goes into "Data Source=" as it stands, so a path that contains a semicolon
        /// splits the connection string.
        /// </summary>
        public void Polacz(string path)
        {
            connection = new AdomdConnection(string.Format("Data Source={0}", path));
            try
            {
                connection.Open();
            }
            catch
            { }

            // Reached after both a successful and a failed Open, because the catch is empty. A
            // failed connect ends with the field set to null, not with a closed object.
            if (connection.State != System.Data.ConnectionState.Open)
            {
                connection.Close();
                connection.Dispose();
                connection = null;
            }
        }

        public bool Polaczony()
        {
            if (connection == null)
                return false;
            // A connection that is no longer open gets one reopen attempt. If that fails, the
            // connection is disposed and set to null, so later calls return false at once without
            // retrying.
            if (connection.State != System.Data.ConnectionState.Open)
            {
                try
                {
                    connection.Open();
                }
                catch
                {
                    connection.Close();
                    connection.Dispose();
                    connection = null;
                }
            }
            return connection != null && connection.State == System.Data.ConnectionState.Open;
        }
		
		public void Odlacz()
		{
		    if (connection != null)
		    {
                // Errors from Close or Dispose are ignored. If one is thrown before the
                // assignment, the field keeps the old object.
                try
                {
                    connection.Close();
                    connection.Dispose();
                    connection = null;
                }
                catch
                {
                    
                }
		    }
            
		}

        /// <summary>
        /// The result of Execute is discarded, and any exception, even from creating the command,
        /// gives false. The command is disposed in finally on both paths.
        /// </summary>
        public bool ExecuteNonQuery(string commandXML)
        {
            AdomdCommand command = null;
            try
            {
                command = new AdomdCommand(commandXML, connection);
                object xml = command.Execute();
            }
            catch
            {
                return false;
            }
            finally
            {
                if (command != null) command.Dispose();
            }
            return true;
        }
        #endregion //Metody podstawowe

    }
}
