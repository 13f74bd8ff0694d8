namespace ExcelConnector
{
    /// <summary>
    /// Values are the application's own sheet type numbers, so negative members must keep their
    /// exact values.
    /// </summary>
    public enum SheetType
    {
        XlChart = -4109,
        XlDialogSheet = -4116,
        XlExcel4IntlMacroSheet = 4,
        XlExcel4MacroSheet = 3,
        XlWorksheet = -4167
    }
    /// <summary>
    /// Members run 0, 1, 2 in declaration order, so inserting a member shifts the later values.
    /// </summary>
    public enum RCNames
    {
        En_RC = 0,
        Pl_WK,
        De_ZS
    }
    /// <summary>
    /// Styl obramowania; wartość to stała linii arkusza (XlContinuous = 1).
    /// </summary>
    public enum BorderStyle
    {
        Solid = 1
    }
}
