/*
 * Opens a key under Software in HKCU or HKLM, looking first at Software\subkey and then at
 * Software\Wow6432Node\subkey. Null comes back when neither key exists or opening throws, because
 * the catch swallows every exception.
 */
using Microsoft.Win32;

namespace Lib
{
	public class RegistryHelper
	{	
		public static RegistryKey OpenCUSoftware(string subkey, bool writable)
		{
		    RegistryKey ret = null;
		    try
		    {
		        // The writable flag picks read-write or read-only permission for the whole
		        // subtree, and the same choice is used for both attempts.
		        ret = Registry.CurrentUser.OpenSubKey(@"Software\" + subkey, 
                    writable ? RegistryKeyPermissionCheck.ReadWriteSubTree : RegistryKeyPermissionCheck.ReadSubTree) ??
		              Registry.CurrentUser.OpenSubKey(@"Software\Wow6432Node\" + subkey, 
                    writable ? RegistryKeyPermissionCheck.ReadWriteSubTree : RegistryKeyPermissionCheck.ReadSubTree);
		    }
		    catch
            {
            }
		    return ret;
		}
		
		public static RegistryKey OpenLMSoftware(string subkey, bool writable)
		{
		    RegistryKey ret = null;
		    try
		    {
		        ret = Registry.LocalMachine.OpenSubKey(@"Software\" + subkey, 
                    writable ? RegistryKeyPermissionCheck.ReadWriteSubTree : RegistryKeyPermissionCheck.ReadSubTree) ??
		              Registry.LocalMachine.OpenSubKey(@"Software\Wow6432Node\" + subkey, 
                    writable ? RegistryKeyPermissionCheck.ReadWriteSubTree : RegistryKeyPermissionCheck.ReadSubTree);
		    }
		    catch
            {
            }
		    return ret;
		}
	}
}
