using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace Tests.CubeProcessor
{
	public class CubeProcessorTests
	{
		static int Uruchom(params string[] args)
		{
			Type program = Type.GetType("CubeProcessor.Program, CubeProcessor", true);
			program.GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { args });
			int kod = Environment.ExitCode;
			Environment.ExitCode = 0;
			return kod;
		}

		[Fact]
		public void BezArgumentowKod1()
		{
			Assert.Equal(1, Uruchom());
		}

		// pliki: null = katalogu brak, "" = pusty katalog, inaczej treść LOCATION (QUERY1 i QUERY2 dochodzą)
		[Theory]
		[InlineData(null, 2, true)]
		[InlineData("", 3, false)]
		[InlineData("-", 5, true)]
		[InlineData("/nie/ma/kostki/k.cub", 8, true)]
		public void KodWyjsciaWskazujeMiejsceBledu(string lokalizacja, int kod, bool katalogUsuniety)
		{
			string katalog = Path.Combine(Path.GetTempPath(), "cp_" + Guid.NewGuid().ToString("N"));
			if (lokalizacja != null)
				Directory.CreateDirectory(katalog);
			if (!string.IsNullOrEmpty(lokalizacja))
			{
				File.WriteAllText(Path.Combine(katalog, "LOCATION"), lokalizacja == "-" ? "" : lokalizacja);
				File.WriteAllText(Path.Combine(katalog, "QUERY1"), "<Process/>");
				File.WriteAllText(Path.Combine(katalog, "QUERY2"), "");
			}

			Assert.Equal(kod, Uruchom(katalog));
			Assert.Equal(katalogUsuniety, !Directory.Exists(katalog));
			if (Directory.Exists(katalog))
				Directory.Delete(katalog, true);
		}
	}
}
