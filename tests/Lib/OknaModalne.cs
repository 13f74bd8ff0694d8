using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

// Windows, singletons and the registry are shared by the whole process: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// Zamyka okna modalne (MessageBox, ShowDialog), które kod otwiera w trakcie testu, i zapisuje ich treść.
	/// </summary>
	public static class OknaModalne
	{
		public static List<string> Zamykaj(Action akcja)
		{
			var teksty = new List<string>();
			var timer = new Timer { Interval = 300 };
			timer.Tick += (s, e) =>
			{
				foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
					if (f.Modal)
					{
						teksty.Add(f.Text + ": " + string.Join(" ", TekstyKontrolek(f)));
						f.Close();
					}
			};
			timer.Start();
			try { akcja(); }
			finally { timer.Stop(); timer.Dispose(); }
			return teksty;
		}

		private static IEnumerable<string> TekstyKontrolek(Control c)
		{
			foreach (Control k in c.Controls)
			{
				yield return k.Text;
				foreach (var t in TekstyKontrolek(k))
					yield return t;
			}
		}
	}
}
