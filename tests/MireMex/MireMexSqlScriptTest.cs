using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests.MireMex
{
	public class MireMexSqlScriptTest
	{
		// Each stored procedure the code calls (PrzygotujProcedureSql) must be created by the store script with every
		// parameter the code adds after the call; a parameter added only under a condition needs a default there.
		[Fact]
		public void SkryptTworzyProceduryZParametramiWolanymiWKodzie()
		{
			string root = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(root, "Suite.slnx"))) root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
			string script = File.ReadAllText(Path.Combine(root, "010_MireMex", "src", "Properties", "MireMexSqlScript.sql"));

			// procedure -> parameter -> has a default
			var procedury = new Dictionary<string, Dictionary<string, bool>>(StringComparer.OrdinalIgnoreCase);
			foreach (Match m in Regex.Matches(script, @"CREATE PROCEDURE (\w+)(.*?)\bAS\b", RegexOptions.Singleline))
				procedury[m.Groups[1].Value] = Regex.Matches(m.Groups[2].Value, @"@(\w+)\s+[\w()]+(\s*=)?").Cast<Match>()
					.ToDictionary(p => p.Groups[1].Value, p => p.Groups[2].Success, StringComparer.OrdinalIgnoreCase);

			// UtworzSerwerDanych splits the script on '\r' and sends the lines before each "GO" line as one batch;
			// CREATE PROCEDURE has to open its batch.
			var batche = new List<string>();
			string batch = "";
			foreach (string linia in script.Split('\r'))
				if (linia.Trim().ToUpper() == "GO") { batche.Add(batch); batch = ""; }
				else if (!linia.Trim().StartsWith("--")) batch += linia;
			Assert.Equal(procedury.Count, batche.Count(b => b.TrimStart().StartsWith("CREATE PROCEDURE")));

			var wywolane = new HashSet<string>();
			var bledy = new List<string>();
			var token = new Regex(@"[{}]|Parameters\.AddWithValue\(""@?(\w+)""");
			foreach (string plik in Directory.GetDirectories(root, "0??_*").SelectMany(d => Directory.GetFiles(d, "*.cs", SearchOption.AllDirectories)))
			{
				string kod = File.ReadAllText(plik);
				foreach (Match wywolanie in Regex.Matches(kod, @"PrzygotujProcedureSql\(""(\w+)""\)"))
				{
					string nazwa = wywolanie.Groups[1].Value;
					wywolane.Add(nazwa);
					if (!procedury.ContainsKey(nazwa)) { bledy.Add(nazwa); continue; }
					// The parameters follow the call up to the next call or the end of the enclosing block.
					int start = wywolanie.Index + wywolanie.Length, glebokosc = 0;
					int koniec = kod.IndexOf("PrzygotujProcedureSql(\"", start);
					foreach (Match t in token.Matches(kod.Substring(start, (koniec < 0 ? kod.Length : koniec) - start)))
					{
						if (t.Value == "{") glebokosc++;
						else if (t.Value == "}" && --glebokosc < 0) break;
						else if (t.Groups[1].Success)
						{
							int poczatekLinii = kod.LastIndexOf('\n', start + t.Index) + 1;
							bool warunkowy = glebokosc > 0 || kod.Substring(poczatekLinii, start + t.Index - poczatekLinii).Trim().StartsWith("if");
							bool domyslny;
							if (!procedury[nazwa].TryGetValue(t.Groups[1].Value, out domyslny)) bledy.Add(nazwa + " @" + t.Groups[1].Value);
							else if (warunkowy && !domyslny) bledy.Add(nazwa + " @" + t.Groups[1].Value + " bez wartości domyślnej");
						}
					}
				}
			}
			Assert.NotEmpty(wywolane);
			Assert.Empty(bledy);
		}
	}
}
