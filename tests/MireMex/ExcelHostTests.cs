using System;
using System.Linq;
using System.Xml.Linq;
using Extensibility;
using ExcelHost;
using Xunit;
using MenadzerLicencji = global::Licencja.MenadzerLicencji;
using ModulStartowy = global::MireMex.ModulStartowy;

namespace Tests.MireMex
{
	/// <summary>
	/// Ładuje dodatek do zastępczego Excela tak jak stubs/ExcelHost i czyta wstążkę, którą zwraca.
	/// </summary>
	public class ExcelHostTests
	{
		static readonly Lazy<ModulStartowy> Dodatek = new Lazy<ModulStartowy>(() =>
		{
			var dodatek = new ModulStartowy();
			var host = (IDTExtensibility2)dodatek;
			Array custom = new object[0];
			OknaModalne.Zamykaj(() => host.OnConnection(new Excel.Application(), ext_ConnectMode.ext_cm_Startup, dodatek, ref custom));
			host.OnAddInsUpdate(ref custom);
			host.OnStartupComplete(ref custom);
			dodatek.RibbonLoad(new Wstazka());
			return dodatek;
		});

		// Grupy wstążki, które pokazuje ich getVisible (tak pyta Excel).
		static string[] WidoczneGrupy(ModulStartowy dodatek)
		{
			return XDocument.Parse(dodatek.GetCustomUI("Microsoft.Excel.Workbook")).Descendants().Where(e => e.Name.LocalName == "group")
				.Where(e => (bool)typeof(ModulStartowy).GetMethod((string)e.Attribute("getVisible")).Invoke(dodatek, new object[] { new KontrolkaWstazki((string)e.Attribute("id")) }))
				.Select(e => (string)e.Attribute("id")).ToArray();
		}

		[Fact]
		public void Niezarejestrowany_WidziTylkoGrupeRejestracji()
		{
			Assert.Equal(new[] { "MenuZarejestrujGroup" }, WidoczneGrupy(Dodatek.Value));
		}

		[Fact]
		public void Zarejestrowany_WidziGrupySwojejEdycji()
		{
			var dodatek = Dodatek.Value;
			var poprzednia = MenadzerLicencji.Instance.Licencja;
			MenadzerLicencji.Instance.Licencja = new global::Licencja.Licencja(true, global::Licencja.Rodzaj.XAE, "Enterprise", "Firma", "", DateTime.MinValue);
			try
			{
				var grupy = WidoczneGrupy(dodatek);
				Assert.Contains("GroupModele", grupy);
				Assert.DoesNotContain("MenuZarejestrujGroup", grupy);
			}
			finally { MenadzerLicencji.Instance.Licencja = poprzednia; }
		}
	}
}
