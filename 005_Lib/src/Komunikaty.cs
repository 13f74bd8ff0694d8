using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Media;
using System.Text;

namespace Lib
{
	public class Komunikaty
	{
		/// <summary>
		/// Tłumaczenie komunikatów, zainicjalizowane dla bieżącej klasy
		/// </summary>
		public static readonly IManagerJezykow Lang = MenadzerJezykow.ForClass(MenadzerJezykow.Project.Lib, typeof(Komunikaty));

		#region "Funkcje statyczne"

		/// <summary>
		/// Przekazuje komunikat o wystapieniu bledu
		/// </summary>
		/// <param name="text">Tresc komunikatu</param>
		/// <param name="ex">Obiekt wyjatku z jakim zwiazany jest blad</param>
		/// <param name="topMost">Decyduje o wierzchniosci okna</param>
		public static void ShowError(string text, Exception ex, bool topMost)
		{
			Lib.Error.Show(text, ex, topMost);
		}

		/// <summary>
		/// Przekazuje komunikat o wystapieniu bledu
		/// </summary>
		/// <param name="text">Tresc komunikatu</param>
		/// <param name="ex">Obiekt wyjatku z jakim zwiazany jest blad</param>
		public static void ShowError(string text, Exception ex)
		{
			Komunikaty.ShowError(text, ex, false);
		}

		/// <summary>
		/// Przekazuje komunikat o wystapieniu bledu
		/// </summary>
		/// <param name="text">Tresc komunikatu</param>
		public static void ShowError(string text)
		{
			Komunikaty.ShowError(text, null);
		}

		/// <summary>
		/// Przekazuje komunikat o wystapieniu bledu
		/// </summary>
		/// <param name="text">Tresc komunikatu</param>
		public static void ShowError(List<string> text)
		{
			StringBuilder msg = new StringBuilder();
			msg.AppendLine(Komunikaty.Lang.GetMsg("Komunikaty_WystapilyBledy"));

			foreach (string str in text)
				msg.AppendLine(str);

			Lib.Error.Show(msg.ToString(), null);
		}

		/// <summary>
		/// Przekazuje komunikat informacyjny
		/// </summary>
		/// <param name="caption">Naglowek komunikatu</param>
		/// <param name="text">Tresc komunikatu</param>
		public static void ShowInfo(string caption, string text)
		{
			MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
		/// <summary>
		/// Przekazuje komunikat informacyjny
		/// </summary>
		/// <param name="text">Tresc komunikatu</param>
		public static void ShowInfo(string text)
		{
			Info.Show(text);
		}

		/// <summary>
		/// Przekazuje komunikat informacyjny modalny
		/// </summary>
		/// <param name="text">Tresc komunikatu</param>
		public static void ShowModalInfo(string text)
		{
			Info.Show(text, true);
		}

		/// <summary>
		/// Przekazuje komunikat ostrzegawczy
		/// </summary>
		/// <param name="caption">Naglowek komunikatu</param>
		/// <param name="text">Tresc komunikatu</param>
		public static DialogResult ShowWarning(string caption, string text)
		{
			return MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		/// <summary>
		/// Przekazuje komunikat ostrzegawczy
		/// </summary>
		/// <param name="text">Tresc komunikatu</param>
		public static DialogResult ShowWarning(string text)
		{
			return Komunikaty.ShowWarning(Komunikaty.Lang.GetMsg("Komunikaty_Ostrzezenie"), text);
		}

		/// <summary>
		/// Wyswietla zapytanie z odpowiedziami "Tak" oraz "Nie"
		/// </summary>
		/// <param name="text">Tresc komunikatu</param>
		public static DialogResult ShowQuestionYesNo(string text)
		{
			return MessageBox.Show(text, Komunikaty.Lang.GetMsg("Komunikaty_Pytanie"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
		}

		/// <summary>
		/// Wyswietla zapytanie z odpowiedziami "Tak", "Nie" oraz "Anuluj"
		/// </summary>
		/// <param name="text">Tresc komunikatu</param>
		public static DialogResult ShowQuestionYesNoCancel(string text)
		{
			return MessageBox.Show(text, Komunikaty.Lang.GetMsg("Komunikaty_Pytanie"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
		}

		/// <summary>
		/// Przekazuje komunikat ostrzegawczy z odpowiedziami tak i nie
		/// </summary>
		/// <param name="text">Tresc komunikatu</param>
		public static DialogResult ShowWarningYesNo(string text)
		{
			return MessageBox.Show(text, Komunikaty.Lang.GetMsg("Komunikaty_Ostrzezenie"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
		}
		#endregion
	}
}
