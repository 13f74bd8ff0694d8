using System;
using System.IO;
using Lib;

namespace CubeProcessor
{
    class Program
    {
        static string LangMsg(string id)
        {
            return MenadzerJezykow.Instance.GetMsg(MenadzerJezykow.Project.CubeProcessor, typeof(Program), MenadzerJezykow.Typ.Message, id);
        }

        static void Main(string[] args)
        {
            bool showMsg = false;

            Environment.ExitCode = 0;

            string cubeConnection = string.Empty;
            string queryProcess = string.Empty;
            string queryPost = string.Empty;

            // check if messages or errors should be displayed when the parameters passed are correct
            if (args.Length == 2)
            {
                // The message flag is honoured only as the second argument, and only when the
                // argument count is valid.
                if (args[1] == "-k")
                {
                    showMsg = true;
                }
            }

            // Exit codes 1 to 8 each identify one failure point, and messages are shown only with
            // the flag.
            if (args.Length != 1 && args.Length != 2)
            {
                if (showMsg)
                    Komunikaty.ShowError(LangMsg("Komunikat1"));
                Environment.ExitCode = 1; // wrong parameters passed
                return;
            }

            string dir = args[0];

            // A quoted path ending in a backslash arrives with a trailing quote, e.g. C:\tmp\job\"
            // becomes C:\tmp\job\ here.
            if(dir.EndsWith("\""))
            {
                dir = dir.Substring(0, dir.Length - 1);
            }

            // File names below are appended directly, so the folder path must end with a
            // separator.
            if (!dir.EndsWith(@"\"))
            {
                dir = dir + @"\";
            }

            try
            {
                if (!Directory.Exists(dir))
                {
                    if (showMsg)
                        Komunikaty.ShowError(string.Format(LangMsg("Komunikat2"), dir));
                    Environment.ExitCode = 2; // given folder does not exist
                    return;
                }
            
                if (!File.Exists(dir + "LOCATION") || !File.Exists(dir + "QUERY1") || !File.Exists(dir + "QUERY2"))
                {
                    if (showMsg)
                        Komunikaty.ShowError(LangMsg("Komunikat3"));
                    Environment.ExitCode = 3; // not all necessary files are present in the given folder
                    return;
                }

                cubeConnection = File.ReadAllText(dir + "LOCATION");
                queryProcess = File.ReadAllText(dir + "QUERY1");
                queryPost = File.ReadAllText(dir + "QUERY2");

                // The query files are read fully before anything is deleted, so their contents
                // survive removal of the folder.
                File.Delete(dir + "LOCATION");
                File.Delete(dir + "QUERY1");
                File.Delete(dir + "QUERY2");

                Directory.Delete(dir, true); // remove temporary folder
                            
            }
            catch (Exception e)
            {
                if (showMsg)
                    Komunikaty.ShowError(LangMsg("Komunikat4"), e);
                Environment.ExitCode = 4; // error removing temporary files/folder or queries
            }

            // Any failure while reading or deleting the files stops the run here, before the cube
            // is touched.
            if (Environment.ExitCode != 0)
                return; // exit process with the error code set above
                
            // An empty follow-up query is allowed and simply skipped; only the connection and
            // processing query are required.
            if (string.IsNullOrEmpty(cubeConnection) || string.IsNullOrEmpty(queryProcess))
            {
                if (showMsg)
                    Komunikaty.ShowError(LangMsg("Komunikat5"));
                Environment.ExitCode = 5; // cube connection or process query is empty
                return;
            }

            Serwery.SerwerKostekLocalCube server = null;
           
            try
            {
                server = new Serwery.SerwerKostekLocalCube("tmp", cubeConnection);

                // If the connection attempt fails without throwing, no query runs and the exit
                // code is set to 8, so the caller sees a failure.
                if (server.Polaczony() || server.Polacz("", false)) // try connecting if not yet connected
                {
                    if (server.ExecuteNonQuery(queryProcess))
                    {
                        // The follow-up query runs only after the processing query succeeds.
                        if (!string.IsNullOrEmpty(queryPost))
                        {
                            if (!server.ExecuteNonQuery(queryPost))
                            {
                                if (showMsg)
                                    Komunikaty.ShowError(LangMsg("Komunikat6"));
                                Environment.ExitCode = 6; // post-process query has errors
                            }  
                        }
                    }
                    else
                    {
                        if (showMsg)
                            Komunikaty.ShowError(LangMsg("Komunikat7"));
                        Environment.ExitCode = 7; // process  query has errors
                    }
                }
                else
                {
                    if (showMsg)
                        Komunikaty.ShowError(LangMsg("Komunikat8"));
                    Environment.ExitCode = 8; // could not connect to the cube
                }

            }
            catch (Exception e)
            {
                if (showMsg)
                    Komunikaty.ShowError(LangMsg("Komunikat8"), e);
                Environment.ExitCode = 8; // unknown exception
            }
            finally
            {
                // The server stays null if the constructor throws, so disconnect is skipped in
                // that case.
                if (server != null)
                {
                    server.Rozlacz();
                }
            }
        }
    }
}
