extern alias RegistryExe;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Lib;
using Licencja;
using Microsoft.Win32;
using Xunit;
using MenadzerWebService = RegistryExe::Registry.MenadzerWebService;
using Rejestr = Microsoft.Win32.Registry;

namespace Tests.RegistryApp
{
	public class RegistryTests
	{
		const string Dodatek = @"Software\Microsoft\Office\Excel\Addins\IxdavelMireMex";
		static readonly Assembly Exe = typeof(MenadzerWebService).Assembly;

		static void Uruchom(params string[] args) => Exe.EntryPoint.Invoke(null, new object[] { args });

		static object Wartosc(RegistryKey galaz, string klucz, string nazwa)
		{
			using (RegistryKey k = galaz.OpenSubKey(klucz)) return k.GetValue(nazwa);
		}

		static void Ustaw(RegistryKey galaz, string klucz, string nazwa, object wartosc)
		{
			using (RegistryKey k = galaz.CreateSubKey(klucz)) k.SetValue(nazwa, wartosc);
		}

		[Fact]
		public void OnIOffZapisujaLoadBehaviorWKonfiguracjiIRejestrze()
		{
			string plik = Sciezki.UserData + @"Ixdavel\Configuration.xml";
			string kopia = File.Exists(plik) ? File.ReadAllText(plik) : null;
			Directory.CreateDirectory(Sciezki.UserData + "Ixdavel");
			File.WriteAllText(plik, "<KonfiguracjaIxdavelArchitekt><Consts /></KonfiguracjaIxdavelArchitekt>");
			Rejestr.LocalMachine.CreateSubKey(Dodatek).Close();
			try
			{
				Uruchom("/on");
				Assert.Contains("<LoadBehavior>3</LoadBehavior>", File.ReadAllText(plik));
				Assert.Equal(3, Wartosc(Rejestr.LocalMachine, Dodatek, "LoadBehavior"));
				Uruchom("/off");
				Assert.Contains("<LoadBehavior>2</LoadBehavior>", File.ReadAllText(plik));
				Assert.Equal(2, Wartosc(Rejestr.LocalMachine, Dodatek, "LoadBehavior"));
			}
			finally
			{
				if (kopia == null) File.Delete(plik); else File.WriteAllText(plik, kopia);
			}
		}

		[Fact]
		public void NaprawRejestrCzysciWylaczoneElementyExcela()
		{
			const string wylaczone = @"Software\Microsoft\Office\99.0\Excel\Resiliency\DisabledItems";
			Ustaw(Rejestr.CurrentUser, wylaczone, "A1", new byte[] { 1 });
			Ustaw(Rejestr.LocalMachine, Dodatek, "LoadBehavior", 2);
			try
			{
				var okna = OknaModalne.Zamykaj(() => Uruchom("/naprawrejestr"));
				Assert.Null(Wartosc(Rejestr.CurrentUser, wylaczone, "A1"));
				Assert.Equal(3, Wartosc(Rejestr.LocalMachine, Dodatek, "LoadBehavior"));
				Assert.Single(okna);
			}
			finally
			{
				Rejestr.CurrentUser.DeleteSubKeyTree(@"Software\Microsoft\Office\99.0");
			}
		}

		[Fact]
		public void RejestracjaKluczaOdrzucaNieprawidlowyKlucz()
		{
			Ustaw(Rejestr.LocalMachine, Dodatek + @"\Aktualizator", "AppKey", "ABCD-EFGH-IJKL-MNOP");
			try
			{
				var okna = OknaModalne.Zamykaj(() => Uruchom("/rejestracjaklucza"));
				Assert.Single(okna);
				Assert.False(MenadzerLicencji.Instance.Licencja.ProgramZarejestrowany);
				Assert.False(File.Exists(Sciezki.InstallPath + "license.xa"));
			}
			finally { Ustaw(Rejestr.LocalMachine, Dodatek + @"\Aktualizator", "AppKey", ""); }
		}

		static bool CzyKluczBylUzywany(object hash3)
		{
			var poprzednia = MenadzerLicencji.Instance.Licencja;
			MenadzerLicencji.Instance.Licencja = new global::Licencja.Licencja(true, Rodzaj.XAE, "Enterprise", "Firma", "KLUCZ-TESTOWY", DateTime.MaxValue);
			Ustaw(Rejestr.LocalMachine, @"Software\VXBEAL", "Hash3", hash3);
			try
			{
				bool wynik = false;
				OknaModalne.Zamykaj(() => wynik = (bool)Exe.GetType("Registry.MenadzerRejestru").GetMethod("CzyKluczBylUzywany").Invoke(null, new object[] { "KLUCZ-TESTOWY" }));
				return wynik;
			}
			finally { MenadzerLicencji.Instance.Licencja = poprzednia; }
		}

		static List<string> UzyteKlucze()
		{
			using (var strumien = new MemoryStream((byte[])Wartosc(Rejestr.LocalMachine, @"Software\VXBEAL", "Hash3")))
				return (List<string>)new BinaryFormatter().Deserialize(strumien);
		}

		static byte[] Lista(params string[] klucze)
		{
			using (var strumien = new MemoryStream())
			{
				new BinaryFormatter().Serialize(strumien, new List<string>(klucze));
				return strumien.ToArray();
			}
		}

		static Dictionary<string, object> WartosciVxbeal()
		{
			using (RegistryKey k = Rejestr.LocalMachine.OpenSubKey(@"Software\VXBEAL"))
				return k == null ? null : k.GetValueNames().ToDictionary(n => n, n => k.GetValue(n));
		}

		/// <summary>Puts back the values of HKLM\Software\VXBEAL (trial dates, used keys) that a test wrote over; no key before, none after.</summary>
		static void PrzywrocVxbeal(Dictionary<string, object> wartosci)
		{
			if (wartosci == null) { Rejestr.LocalMachine.DeleteSubKeyTree(@"Software\VXBEAL"); return; }
			using (RegistryKey k = Rejestr.LocalMachine.CreateSubKey(@"Software\VXBEAL"))
			{
				foreach (string n in k.GetValueNames()) if (!wartosci.ContainsKey(n)) k.DeleteValue(n);
				foreach (var w in wartosci) k.SetValue(w.Key, w.Value);
				k.Flush();
			}
		}

		[Fact]
		public void PierwszyKluczNaKomputerzeTrafiaNaListeUzytych()
		{
			var kopia = WartosciVxbeal();
			try
			{
				Assert.False(CzyKluczBylUzywany(global::Licencja.Licencja.MD5("MD5HASH" + SystemInformation.ComputerName + "MD5HASH")));
				Assert.Equal(new[] { "KLUCZ-TESTOWY" }, UzyteKlucze());
			}
			finally { PrzywrocVxbeal(kopia); }
		}

		[Fact]
		public void PonownieUzytyKluczJestUsuwanyZRejestru()
		{
			Ustaw(Rejestr.LocalMachine, Dodatek + @"\Aktualizator", "AppKey", "KLUCZ-TESTOWY");
			var kopia = WartosciVxbeal();
			try
			{
				Assert.True(CzyKluczBylUzywany(Lista("INNY", "KLUCZ-TESTOWY")));
				Assert.Equal("", Wartosc(Rejestr.LocalMachine, Dodatek + @"\Aktualizator", "AppKey"));
			}
			finally { PrzywrocVxbeal(kopia); }
		}
	}
}
