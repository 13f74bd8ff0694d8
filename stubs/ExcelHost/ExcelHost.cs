// Stand-in for Excel's part as the host of the add-in: creates the Excel stand-in, loads the add-in
// as Excel does (OnConnection, OnAddInsUpdate, OnStartupComplete), reads its ribbon, opens the
// workbooks given and clicks the ribbon controls given, then shuts the add-in down.
// Usage: ExcelHost.exe [workbook ...] [--click controlId ...]
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Extensibility;

namespace ExcelHost
{
	public static class Program
	{
		[STAThread]
		public static int Main(string[] args)
		{
			int click = Array.IndexOf(args, "--click");
			var skoroszyty = click < 0 ? args : args.Take(click).ToArray();
			var kontrolki = click < 0 ? new string[0] : args.Skip(click + 1).ToArray();

			var excel = new Excel.Application();
			var dodatek = Uruchom(excel);

			foreach (string plik in skoroszyty)
				Lib.Reflection.InvokeMethod(excel.Workbooks, "Open", System.IO.Path.GetFullPath(plik));

			foreach (string id in kontrolki)
				Kliknij(dodatek, id);

			var rozszerzenie = (IDTExtensibility2)dodatek;
			Array custom = new object[0];
			rozszerzenie.OnBeginShutdown(ref custom);
			rozszerzenie.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
			return 0;
		}

		/// <summary>
		/// Loads the add-in into Excel as Excel does and reads its ribbon.
		/// </summary>
		public static MireMex.ModulStartowy Uruchom(Excel.Application excel)
		{
			var dodatek = new MireMex.ModulStartowy();
			var rozszerzenie = (IDTExtensibility2)dodatek;
			Array custom = new object[0];

			rozszerzenie.OnConnection(excel, ext_ConnectMode.ext_cm_Startup, dodatek, ref custom);
			rozszerzenie.OnAddInsUpdate(ref custom);
			rozszerzenie.OnStartupComplete(ref custom);

			string wstazka = dodatek.GetCustomUI("Microsoft.Excel.Workbook");
			Console.WriteLine(wstazka ?? "");
			dodatek.RibbonLoad(new Wstazka());
			// Excel asks each group's getVisible callback whether to show it.
			foreach (var grupa in System.Xml.Linq.XDocument.Parse(wstazka ?? "<customUI/>").Descendants().Where(e => e.Attribute("getVisible") != null))
				Console.WriteLine("{0}: {1}", grupa.Attribute("id").Value, typeof(MireMex.ModulStartowy).GetMethod(grupa.Attribute("getVisible").Value).Invoke(dodatek, new object[] { new KontrolkaWstazki(grupa.Attribute("id").Value) }));
			return dodatek;
		}

		/// <summary>
		/// Clicks a ribbon control and waits while the windows it opens are shown.
		/// </summary>
		public static void Kliknij(MireMex.ModulStartowy dodatek, string id)
		{
			dodatek.RibbonButtonClick(new KontrolkaWstazki(id));
			while (Application.OpenForms.Cast<Form>().Any(f => f.Visible))
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}
		}
	}

	/// <summary>
	/// The control Excel hands to a ribbon callback.
	/// </summary>
	public class KontrolkaWstazki : MireMex.IRibbonControl
	{
		public KontrolkaWstazki(string id) { Id = id; }
		public string Id { get; private set; }
		public object Context { get { return null; } }
		public string Tag { get { return ""; } }
	}

	/// <summary>
	/// The ribbon Excel hands to RibbonLoad; there is no ribbon to redraw here.
	/// </summary>
	public class Wstazka : MireMex.IRibbonUI
	{
		public void Invalidate() { }
		public void InvalidateControl(string ControlID) { }
	}
}
