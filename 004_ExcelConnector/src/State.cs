/*
 * Carries one CultureInfo value as a settable result holder.
 */
using System.Globalization;

namespace ExcelConnector
{
	public class State
	{
		public CultureInfo Result { get; set; }
	}
}
