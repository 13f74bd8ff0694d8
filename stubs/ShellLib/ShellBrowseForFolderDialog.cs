// Stand-in for the shell library ShellLib (its folder dialog and the STRRET structure that the
// add-in's own ShellLib/IShellFolder.cs names): the dialog hands on to WinForms' FolderBrowserDialog.
// Only the members the add-in calls.
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ShellLib
{
	public static class ShellApi
	{
		/// <summary>The shell's STRRET: a kind, then a wide-string pointer, an offset or a 260-byte buffer.</summary>
		[StructLayout(LayoutKind.Sequential, Size = 272)]
		public struct STRRET
		{
		}
	}

	public class ShellBrowseForFolderDialog
	{
		[Flags]
		public enum BrowseInfoFlag
		{
			BIF_SHAREABLE = 0x8000
		}

		public IntPtr hwndOwner;
		public string Title;
		public BrowseInfoFlag DetailsFlags;
		public string DefaultFolder;

		public DialogResult DialogResult { get; private set; }

		/// <summary>The chosen folder; empty unless the dialog ended with OK.</summary>
		public string FullName { get; private set; }

		/// <summary>Sets the folder the dialog starts at.</summary>
		public void SetSelection(IntPtr hwnd, string sciezka)
		{
			DefaultFolder = sciezka;
		}

		public void ShowDialog()
		{
			using (FolderBrowserDialog okno = new FolderBrowserDialog())
			{
				okno.Description = Title ?? "";
				okno.SelectedPath = DefaultFolder ?? "";
				Control wlasciciel = hwndOwner == IntPtr.Zero ? null : Control.FromHandle(hwndOwner);
				DialogResult = wlasciciel == null ? okno.ShowDialog() : okno.ShowDialog(wlasciciel);
				FullName = DialogResult == DialogResult.OK ? okno.SelectedPath : "";
			}
		}
	}
}
