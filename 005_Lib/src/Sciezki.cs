/*
 * Resolves two base folders, each computed once and cached in a static field, and maps file paths
 * to and from a short form relative to the user data folder. Both folders are looked up under the
 * same add-in key in HKLM Software, and a backslash is appended where missing. Expand and Collapse
 * read UserData, so the first call to either fixes that folder for the process.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Lib
{	
	// Enumeruje bardziej znane katalogi
	//
	public static class Sciezki
	{	
		private static string _installPath;
		private static string _userData;

		public static string InstallPath
		{
			get
			{				
				// Once set, the path is reused for the life of the process, even if the registry
				// changes.
				if (_installPath != null) return _installPath;
				
                // Sprawdz w rejestrze
                RegistryKey reg = RegistryHelper.OpenLMSoftware(@"Microsoft\Office\Excel\Addins\IxdavelMireMex", false);
				if (reg != null)
				{
					Object regObj = reg.GetValue("InstallPath", null);
					reg.Close();
					if (regObj != null)
					{
						_installPath = regObj.ToString();
						_installPath = _installPath.EndsWith("\\") ? _installPath : _installPath + "\\";
					}
				}
				
				// When the registry gives nothing, the folder holding the running executable is
				// used.
				if (_installPath == null || _installPath.Trim() == "")
				{	_installPath = Path.GetDirectoryName(Application.ExecutablePath);
					if (_installPath != null) _installPath = _installPath.EndsWith("\\") ? _installPath : _installPath + "\\";
				}

				if (_installPath == null || _installPath.Trim() == "")
				{
					_installPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
					if (_installPath != null)
					{
						_installPath = _installPath.EndsWith("\\") ? _installPath : _installPath + "\\";
						_installPath = "IxdavelBI\\";
					}
				}

				return _installPath;
			}
		}


		public static string UserData
		{
			get
			{
				if (_userData != null) return _userData;

				// Sprawdz w rejestrze
				try
				{
					// The Personal folder is the default. It is kept when DocsPath is missing,
					// equals "userdocs", names a folder that doesn't exist, or is "commondocs"
					// with no existing Common Documents folder.
					_userData = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

				    RegistryKey reg = RegistryHelper.OpenLMSoftware(@"Microsoft\Office\Excel\Addins\IxdavelMireMex", false);
				    if (reg != null)
					{
						Object regObj = reg.GetValue("DocsPath", null);
						if (regObj != null)
						{
							string regVal = regObj.ToString();

							if(regVal == "commondocs")
							{
							    reg = RegistryHelper.OpenLMSoftware(@"Microsoft\Windows\CurrentVersion\Explorer\Shell Folders", false);
								if(reg != null)
								{
									 regObj = reg.GetValue("Common Documents", null);
									 if(regObj != null && Directory.Exists(regObj.ToString()))
										_userData = regObj.ToString();
								}

							}else
							if(regVal != "userdocs")
							{
								if(Directory.Exists(regVal)) 
								{
									_userData = regVal;
								}
							}
						}
					}
					
				} catch (Exception exc)
				{
					// Any failure here is shown to the user rather than thrown, and whatever
					// _userData held by then is kept and cached.
					MessageBox.Show(exc.Message + exc.Source + exc.StackTrace);
				}
				if (_userData != null && !_userData.EndsWith("\\")) _userData += "\\";

				return _userData; 
			}
		}
		
		// sprawdzamy czy przypadkiem sciezka nie startuje od *
		// jesli tak to lecimy z domyslna
		//
		public static string Expand(string path)
		{
			// Example: "*a.xls" becomes UserData + "Ixdavel\a.xls". A null path throws.
			string defPath = Sciezki.UserData + "Ixdavel\\";
			if (path.StartsWith("*")) path = defPath + path.Substring(1);
			return path;
		}
		
		// mniejsze pliki inieksu
		//
		public static string Collapse(string path)
		{
			string defPath = Sciezki.UserData + "Ixdavel\\";
			// This is the inverse of Expand: with UserData C:\Docs\, the path
			// C:\Docs\Ixdavel\a.xls becomes *a.xls, and other paths come back unchanged.
			if (path.StartsWith(defPath)) path = "*" + path.Substring(defPath.Length);
			return path;
		}
	}
}
