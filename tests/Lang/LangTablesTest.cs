using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml;
using Lib;
using Xunit;

namespace Tests.Lang
{
	public class LangTablesTest
	{
		// Wywołania, którymi kod szuka komunikatu: GetMsg(this, "id"), GetMsg(Project.X, this, "id"),
		// Lang.GetMsg("id", ...) i inne pola IManagerJezykow, Lang("id", ...) z MultilangClass, LangMsg("id").
		static readonly Regex Wywolanie = new Regex(@"(?:GetMsg\(\s*(?:[\w.]+\s*,\s*)?this\s*,\s*|\.GetMsg\(\s*|\b(?:Lang|LangMsg)\(\s*)@?""(\w*)""");

		static string KatalogGlowny()
		{
			var katalog = new DirectoryInfo(Path.GetDirectoryName(new System.Uri(typeof(LangTablesTest).Assembly.CodeBase).LocalPath));
			while (katalog != null && !File.Exists(Path.Combine(katalog.FullName, "Suite.slnx")))
				katalog = katalog.Parent;
			Assert.NotNull(katalog);
			return katalog.FullName;
		}

		[Fact]
		public void KazdyKomunikatKoduJestWKazdejTabeli()
		{
			// 002_Aktualizator ma własne tabele.
			var ids = new SortedSet<string>();
			foreach (var czesc in Directory.GetDirectories(KatalogGlowny()))
			{
				var nazwa = Path.GetFileName(czesc);
				if (!Regex.IsMatch(nazwa, @"^\d{3}_") || nazwa.StartsWith("002"))
					continue;
				foreach (var plik in Directory.GetFiles(czesc, "*.cs", SearchOption.AllDirectories))
					foreach (Match m in Wywolanie.Matches(File.ReadAllText(plik)))
						ids.Add(m.Groups[1].Value);
			}
			Assert.NotEmpty(ids);

			var zasoby = typeof(MenadzerJezykow).Assembly.GetType("Lib.Properties.Resources", true);
			foreach (var jezyk in new[] { "pl", "de", "en" })
			{
				var tabela = new XmlDocument();
				tabela.LoadXml((string)zasoby.GetProperty("lang_" + jezyk, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null, null));
				var wTabeli = new HashSet<string>(tabela.SelectNodes("/lang/project//msg/@id").Cast<XmlNode>().Select(a => a.Value));
				var brak = ids.Where(id => !wTabeli.Contains(id)).ToList();
				Assert.True(brak.Count == 0, "lang_" + jezyk + " nie ma: " + string.Join(", ", brak));
			}

			// Układ tabeli taki, jakiego szuka MenadzerJezykow (projekt, przestrzeń nazw, klasa).
			Assert.DoesNotContain("Brak wpisu", Komunikaty.Lang.GetMsg("Komunikaty_Pytanie"));
		}
	}
}
