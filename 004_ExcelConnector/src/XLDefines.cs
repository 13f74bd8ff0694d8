namespace ExcelConnector
{
    /// <summary>
    /// constants needed for excel COM interfaces, use these instead of the dll, so we don't get into dependency problems.
    /// the invalid values aren't tested and might change (although unlikely).
    /// </summary>
    enum LineStyle 
    {
        XlContinuous = 1,
    }

    enum LocationInTable
    {
        XlColumnItem = 5,
        XlRowItem = 4,
        XlPageItem = 6,
        XlDataItem = 7,
        XlTableBody = 8,
    }

    enum ReferenceStyle 
    {
        XlA1 = 1,
    }

    enum WindowState
    {
        /// <summary>
        /// Window states are negative application constants and cannot be renumbered.
        /// </summary>
        XlMaximized = -4137,
        XlMinimized = -4140,
        XlNormal = -4143,
    }

    enum PivotCellType
    {
        XlPivotCellPivotItem = 1,
    }

    enum Placement
    {
        XlMove = 2,
    }

    enum PasteType
    {
        /// <summary>
        /// Paste types go to paste special calls as plain integers, so both values must stay
        /// exactly as declared.
        /// </summary>
        XlPasteValues = -4163,
        XlPasteFormats = -4122,
    }

    enum PasteSpecialOperation
    {
        /// <summary>
        /// Passed as the operation argument of paste special when the paste is only a copy.
        /// </summary>
        XlPasteSpecialOperationNone = -4142,
    }

    enum ShapeType
    {
        /// <summary>
        /// Shape type numbers come from the Office shape type list, not from the spreadsheet's own
        /// constants.
        /// </summary>
        MsoFormControl = 8,
        MsoOLEControlObject = 12,
    }

    enum IconSet
    {
        /// <summary>
        /// Icon set members are not in numeric order; each one keeps its own application value.
        /// </summary>
        Xl3Flags = 3,
        Xl3Arrows = 1,
        Xl3TrafficLights1 = 4,
        Xl3TrafficLights2 = 5,
        Xl3Symbols = 7,
        Xl3Symbols2 = 8,
    }
     
    enum InsertShiftDirection
    {
        XlShiftDown = -4121,
        XlShiftToRight = -4161,
    }

    enum InsertFormatOrigin
    {
        XlFormatFromLeftOrAbove = 0,
        XlFormatFromRightOrBelow = 1,
    }

    enum PivotTableSourceType
    {
        XlExternal = 2,
    }

    /// <summary>
    /// uwaga: odwrocona logika - 1 = true
    /// </summary>
    enum TriState
    {
        MsoFalse = 0,
        MsoCTrue = 1,
    }
}
