/*
 * Plain data holders: one records a function's start and end index, the other a link's source
 * cell, target sheet and range, link kind and index span.
 */
using System;
using System.Windows.Forms;

namespace ExcelConnector
{
  public class IxdavelFunctionInfo
  {
    public int IndexFrom;
    public int IndexTo;
  }

  public class IxdavelLinkInfo
  {
    public string SourceWorksheet;
    public int SourceRow;
    public int SourceColumn;
    public bool IsWorksheetLink;
    public bool IsWorkbookLink;
    public string TargetSheet;
    public string TargetRange;
    public int IndexFrom;
    public int IndexTo;

    public string Address
    {
      get
      {
        // With no TargetSheet, Address is TargetRange alone; sheet "Data" and range "A1" give
        // "Data!A1".
        return (System.String.IsNullOrEmpty(this.TargetSheet) ? "" : this.TargetSheet + "!") + this.TargetRange;
      }
    }
  }
}
