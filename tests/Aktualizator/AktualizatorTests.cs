using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace Tests.Aktualizator
{
	public class AktualizatorTests
	{
		const string Klucz = @"Software\Microsoft\Office\Excel\Addins\IxdavelMireMex\Aktualizator";
		static readonly string[] Nazwy = { "AppKey", "AppIdentity" };

		/// <summary>Sets AppKey and AppIdentity (null deletes one) and writes them out at once; returns those it replaced.</summary>
		static object[] Ustaw(params object[] wartosci)
		{
			using (RegistryKey k = Registry.LocalMachine.CreateSubKey(Klucz))
			{
				object[] stare = { k.GetValue(Nazwy[0]), k.GetValue(Nazwy[1]) };
				for (int i = 0; i < Nazwy.Length; i++)
					if (wartosci[i] == null) k.DeleteValue(Nazwy[i], false); else k.SetValue(Nazwy[i], wartosci[i]);
				k.Flush();
				return stare;
			}
		}

		[Fact]
		public void SerwerOdrzucaNieznanyKluczAOknoPodajeBlad()
		{
			var wolny = new TcpListener(IPAddress.Loopback, 0);
			wolny.Start();
			int port = ((IPEndPoint)wolny.LocalEndpoint).Port;
			wolny.Stop();
			string katalog = AppDomain.CurrentDomain.BaseDirectory, config = Path.Combine(katalog, "Aktualizator.exe.config"), kopia = File.ReadAllText(config);
			object[] stare = Ustaw("NIEZNANY-KLUCZ", "Ixdavel");
			Process serwer = null;
			// The program reads its settings from Aktualizator.exe.config: it runs in a domain of its own with that file.
			var domena = AppDomain.CreateDomain("Aktualizator", null, new AppDomainSetup { ApplicationBase = katalog, ConfigurationFile = config });
			try
			{
				File.WriteAllText(config, kopia.Replace("127.0.0.1:8731", "127.0.0.1:" + port));
				serwer = Process.Start(new ProcessStartInfo(Path.Combine(katalog, "../../../stubs/SerwerAktualizacji/bin/Debug/SerwerAktualizacji.exe"), port.ToString()) { UseShellExecute = false, RedirectStandardOutput = true });
				serwer.StandardOutput.ReadLine();
				domena.DoCallBack(Uruchom);
				Assert.Contains((string)domena.GetData("blad"), (string)domena.GetData("okna"));
			}
			finally
			{
				File.WriteAllText(config, kopia);
				Ustaw(stare);
				AppDomain.Unload(domena);
				serwer?.Kill();
			}
		}

		static void Uruchom()
		{
			using (var okno = new global::Aktualizator.Aktualizator())
			{
				var okna = OknaModalne.Zamykaj(() =>
				{
					okno.Show();
					for (DateTime koniec = DateTime.Now.AddSeconds(30); !okno.Controls["bPowtorz"].Visible && DateTime.Now < koniec; ) Application.DoEvents();
				});
				AppDomain.CurrentDomain.SetData("okna", string.Join("\n", okna));
				AppDomain.CurrentDomain.SetData("blad", okno.LangMsg("WystapilBladPodczasSprawdzaniaDostepnosciAktualizacji"));
			}
		}
	}
}
