/*
 * Pairs an untyped worksheet object with its name and SheetType. All three are set only by the
 * constructor into read-only fields and exposed through get-only properties.
 */
namespace ExcelConnector
{
	public class WorksheetInfo
	{
		private readonly object _worksheetObject;
		private readonly string _worksheetName;
		private readonly SheetType _worksheetType;

		public object WorksheetObject
		{
			get { return _worksheetObject; }
		}

		public string WorksheetName
		{
			get { return _worksheetName; }
		}

		public SheetType WorksheetType
		{
			get { return _worksheetType; }
		}

		public WorksheetInfo(object worksheetObject, string worksheetName, SheetType worksheetType)
		{
			_worksheetObject = worksheetObject;
			_worksheetName = worksheetName;
			_worksheetType = worksheetType;
		}
	}
}
