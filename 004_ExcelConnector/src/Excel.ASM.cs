using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;
using Soneta.AddIns;
using Soneta.AddIns.Types;
using Automation;
using System.Windows.Forms;
using Soneta.Business.Licence;

namespace ExcelConnector
{
  /// <summary>
  /// Only the members this add-in uses are declared.
  /// </summary>
  enum ArrangeStyle { XlArrangeStyleCascade = 7 }
  enum CubeFieldType { XlMeasure = 2 }
  enum Calculation
  {
    /// <summary>
    /// Values match the Excel interop constants, so they can be cast and passed to Excel as they
    /// stand.
    /// </summary>
    XlCalculationManual = -4135,
    XlCalculationSemiautomatic = 2,
    XlCalculationAutomatic = -4105
  }
}
