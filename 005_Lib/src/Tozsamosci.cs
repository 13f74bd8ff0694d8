/*
 * Switches the calling thread's Windows identity to the given credentials and back.
 * ImpersonateUser calls LogonUser, duplicates the resulting token, and impersonates it. It stores
 * the context in a static field, which Revert checks and then clears. A successful ImpersonateUser
 * should be paired with a later Revert. Instance creates the single object lazily on first access.
 */
using System;
using System.Security.Principal;
using System.Runtime.InteropServices;


namespace Lib
{
    public class Tozsamosci
    {
        static private Tozsamosci _instance = null;
        static public Tozsamosci Instance
        {
            get
            {
                if (_instance == null) _instance = new Tozsamosci();
                return _instance;
            }
        }

        /// <summary>
        /// Of these values, only NewCredentials and WinNT50 are passed to LogonUser.
        /// </summary>
        private enum LogonTypes
        {
            Interactive = 2,
            Network = 3,
            Batch = 4,
            Service = 5,
            NetworkCleartext = 8,
            NewCredentials = 9
        }
        // Logon Providers                                                      
        private enum LogonProviders
        {
            Default = 0,
            WinNT35 = 1,
            WinNT40 = 2,
            WinNT50 = 3
        }
        /// <summary>
        /// Implicit values run 0 to 3, so the literal 2 passed to DuplicateToken corresponds to
        /// SecurityImpersonation.
        /// </summary>
        private enum SECURITY_IMPERSONATION_LEVEL
        {
            SecurityAnonymous,
            SecurityIdentification,
            SecurityImpersonation,
            SecurityDelegation
        }
        [DllImport("advapi32.dll")]
        private static extern bool LogonUser(
            String lpszUserName,
            String lpszDomain,
            String lpszPassword,
            int dwLogonType,
            int dwLogonProvider,
            ref IntPtr phToken);

        [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private extern static bool DuplicateToken(
            IntPtr hToken,
            int impersonationLevel,
            ref IntPtr hNewToken);

        [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private extern static bool RevertToSelf();

        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        private extern static bool CloseHandle(IntPtr handle);

        /// <summary>
        /// Static, so one impersonation is tracked for the whole process rather than per caller.
        /// </summary>
        static WindowsImpersonationContext _impersonatedUser;

        private Tozsamosci()
        {
        }

        public bool ImpersonateUser(string sUsername, string sDomain, string sPassword)
        {
            Exception ex = null;
            IntPtr tokenHandle = new IntPtr(0);
            IntPtr dupeTokenHandle = new IntPtr(0);

            // An empty or null domain falls back to the local machine name, so the logon is for a
            // local account.
            if (String.IsNullOrEmpty(sDomain)) sDomain = Environment.MachineName;

            try
            {
                // Call LogonUser to obtain a handle to an access token.
                bool returnValue = LogonUser(sUsername, sDomain, sPassword, (int)LogonTypes.NewCredentials, (int)LogonProviders.WinNT50, ref tokenHandle);
                // Returning here still runs the finally block, which closes any handle already
                // obtained.
                if (!returnValue) return false;
                
                // Use the token handle returned by LogonUser.
                returnValue = DuplicateToken(tokenHandle, 2, ref dupeTokenHandle);
                if (!returnValue) return false;

                WindowsIdentity newId = new WindowsIdentity(dupeTokenHandle);
                _impersonatedUser = newId.Impersonate();
            }
            catch (Exception e)
            {
                // Any exception is swallowed and reported only as a false result.
                ex = e;
            }
            finally
            {
                if (tokenHandle != IntPtr.Zero)
                {
                    CloseHandle(tokenHandle);
                }
                if (dupeTokenHandle != IntPtr.Zero)
                {
                    CloseHandle(dupeTokenHandle);
                }
            }

            return (ex == null);
        }

        public void Revert()
        {
            // Does nothing when no impersonation is recorded, so calling Revert twice is harmless.
            if (_impersonatedUser == null) return;
            RevertToSelf();
            _impersonatedUser = null;
        }
    }
}
