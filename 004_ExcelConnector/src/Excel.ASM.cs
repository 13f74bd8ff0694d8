/*
 * Declares integer-backed enums for a window arrange style, a cube field type and three
 * calculation modes.
 */
using System.Windows.Forms;

namespace ExcelConnector
{
  enum ArrangeStyle { XlArrangeStyleCascade = 7 }
  enum CubeFieldType { XlMeasure = 2 }
  enum Calculation
  {
    XlCalculationManual = -4135,
    XlCalculationSemiautomatic = 2,
    XlCalculationAutomatic = -4105
  }
}
