/*
 * Implements a custom-painted grid control with fixed header rows and columns on the top and left,
 * merged cells, mouse-resizable headers, and cell-range selection by mouse and keyboard. Columns
 * and rows store absolute pixel offsets that lie end to end, and the two docked scroll bars turn
 * them into client coordinates by subtracting their values. Initialize must run before nearly
 * every other member, because the column, row and cell arrays stay null until it does. OnPaint
 * draws only the cells that meet the clip rectangle, and a per-cell flag makes each merged block
 * paint once per pass. BeginUpdate and EndUpdate defer painting to a single repaint, and every
 * selection change raises OnSelectionChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Lib;

namespace MireMex.Kontrolki
{
  /// <summary>
  /// Cells are held in a [column, row] array. Columns and Row objects write back into this
  /// control's arrays when they are resized, so a column's or row's stored index must match its
  /// array position.
  /// </summary>
  public class szStringGrid : UserControl
  {
    #region Klasy pomocnicze
    // Klasy pomocnicze
    public class Position
    {
      private int x;
      public int X
      {
        get { return x; }
        set { x = value; }
      }
      private int y;
      public int Y
      {
        get { return y; }
        set { y = value; }
      }
      /// <summary>
      /// int.MinValue marks an unset coordinate. HitTest leaves a coordinate at that value when the
      /// point lies outside every column or row, so callers test Correct before they index the cell
      /// array.
      /// </summary>
      public bool Correct
      {
        get { return x != int.MinValue && y != int.MinValue; }
      }
      internal Position(int _x, int _y)
      {
        x = _x; y = _y;
      }
      /// <summary>
      /// Creates a position with both coordinates unset, so Correct is false until both are
      /// assigned.
      /// </summary>
      internal Position() : this(int.MinValue, int.MinValue) { }
    }

    
    /// <summary>
    /// The start corner need not lie above or left of the end corner. A drag or Shift+arrow moves
    /// only EX/EY away from the fixed anchor SX/SY. The same type also holds pixel rectangles, as
    /// in Cell.Range.
    /// </summary>
    public class Range
    {
      /// <summary>
      /// Pozycja startowa X
      /// </summary>
      private int sx;
      public int SX
      {
        get { return sx; }
        set { sx = value; }
      }
      /// <summary>
      /// Pozycja startowa Y
      /// </summary>  
      private int sy;
      public int SY
      {
        get { return sy; }
        set { sy = value; }
      }
      /// <summary>
      /// Pozycja końcowa X
      /// </summary>
      private int ex;
      public int EX
      {
        get { return ex; }
        set { ex = value; }
      }
      /// <summary>
      /// Pozycja końcowa Y
      /// </summary>
      private int ey;
      public int EY
      {
        get { return ey; }
        set { ey = value; }
      }

      /// <summary>
      /// Szerokość
      /// </summary>
      public int Width
      {
        get
        {
          // Counts inclusive cells in either direction, so sx=5, ex=2 gives 4. For a pixel range
          // from StartOffset 0 to EndOffset 80 this gives 81.
          return ex > sx ? ex - sx + 1 : sx - ex + 1;
        }
      }

      /// <summary>
      /// Wysokość
      /// </summary>
      public int Height
      {
        get
        {
          return ey > sy ? ey - sy + 1 : sy - ey + 1;
        }
      }

      public bool Correct
      {
        get
        {
          // Only a range whose four corners have all been assigned is usable; the parameterless
          // constructor leaves all four unset.
          return sx != int.MinValue &&
                 ex != int.MinValue &&
                 sy != int.MinValue &&
                 ey != int.MinValue;
        }
      }

      public Range Normalized
      {
        get
        {
          // Returns a new range and leaves this one unchanged. For example, (5,3)-(2,7) becomes
          // (2,3)-(5,7), which gives ordered loop bounds for the selection code.
          return new Range(ex >= sx ? sx : ex, ey >= sy ? sy : ey, ex >= sx ? ex : sx, ey >= sy ? ey : sy);
        }
      }

      internal Range(int _sx, int _sy, int _ex, int _ey)
      {
        sx = _sx; sy = _sy; ex = _ex; ey = _ey;
      }
      /// <summary>
      /// An all-unset range means "not merged" for a cell and "nothing selected" for the grid.
      /// </summary>
      internal Range() : this(int.MinValue, int.MinValue, int.MinValue, int.MinValue) { }

      public bool InRange(int x, int y)
      {
        // The test is inclusive and accepts either orientation, so an unnormalized selection
        // works. For an unset range, only x = int.MinValue passes, so no real index is ever in
        // range.
        return ((x >= sx && x <= ex) || (x <= sx && x >= ex))  &&
               ((y >= sy && y <= ey) || (y <= sy && y >= ey));
      }
    }

    /// <summary>
    /// Klasa reprezentująca kolumnę tabeli
    /// </summary>
    public class Column
    {
      /// <summary>
      /// Indeks kolumny
      /// </summary>
      private int index;

      /// <summary>
      /// Komponent
      /// </summary>
      private szStringGrid stringGrid;

      /// <summary>
      /// Linia start
      /// </summary>
      private int startOffset;
      /// <summary>
      /// A column spans absolute pixels StartOffset..EndOffset measured from the left edge of the
      /// whole grid. The next column's StartOffset equals this EndOffset, so neighbours share one
      /// boundary pixel.
      /// </summary>
      public int StartOffset
      {
        get { return startOffset; }
      }

      /// <summary>
      /// Linia koniec
      /// </summary>
      private int endOffset;
      public int EndOffset
      {
        get { return endOffset; }
      }


      /// <summary>
      /// The same offset shifted into client coordinates by the current horizontal scroll position.
      /// </summary>
      public int ScreenStartOffset
      {
        get { return startOffset - stringGrid.HorizontalScroll.Value; }
      }

      public int ScreenEndOffset
      {
        get { return endOffset - stringGrid.HorizontalScroll.Value; }
      }
      
      /// <summary>
      /// Szerokość
      /// </summary>
      private int width;
      public int Width 
      {
        get { return width; }
        set
        {
          // Pushes the size change onto this column's end and onto both offsets of every later
          // column, so the columns stay end to end. For example, widening column 0 from 80 to 100
          // gives dif=20, moves its end from 80 to 100, and moves column 1 from 80..160 to
          // 100..180. The scroll range then grows by the same amount, and the control repaints.
          int dif = value - width;
          endOffset += dif;
          width += dif;
          for (int i = index + 1; i < stringGrid.columns.Length; i++)
          {
            stringGrid.columns[i].startOffset += dif;
            stringGrid.columns[i].endOffset += dif;
          }
          stringGrid.RefreshScrollBars();
          stringGrid.Invalidate();
        }
      }

      private bool grayed;
      /// <summary>
      /// A grayed column gives every cell in it a gray background when drawn (see DrawCell), and
      /// Cell.Grayed reports it.
      /// </summary>
      public bool Grayed
      {
        get { return grayed; }
        set { grayed = value; stringGrid.Invalidate(); }
      }
      
      /// <summary>
      /// Konstruktor
      /// </summary>
      /// <param name="_index"></param>
      /// <param name="_stringGrid"></param>
      /// <param name="_startOffset"></param>
      /// <param name="_endOffset"></param>
      /// <param name="_width"></param>
      internal Column(int _index, szStringGrid _stringGrid, int _startOffset, int _endOffset, int _width)
      {
        // The grid passes offsets that already agree with the width (end = start + width), and
        // resizing keeps that agreement.
        index = _index;
        stringGrid = _stringGrid;
        startOffset = _startOffset;
        endOffset = _endOffset;
        width = _width;
        grayed = false;
      }
    }

    /// <summary>
    /// Klasa reprezentująca wiersz tabeli
    /// </summary>
    public class Row
    {
      /// <summary>
      /// Indeks wiersza
      /// </summary>
      private int index;

      /// <summary>
      /// Komponent
      /// </summary>
      private szStringGrid stringGrid;

      /// <summary>
      /// Linia start
      /// </summary>
      private int startOffset;
      public int StartOffset
      {
        get { return startOffset; }
      }


      /// <summary>
      /// Linia koniec
      /// </summary>
      private int endOffset;
      public int EndOffset
      {
        get { return endOffset; }
      }

      public int ScreenStartOffset
      {
        // Vertical counterpart of Column.ScreenStartOffset, shifted by the vertical scroll bar.
        get { return startOffset - stringGrid.VerticalScroll.Value; }
      }

      public int ScreenEndOffset
      {
        get { return endOffset - stringGrid.VerticalScroll.Value; }
      }

      /// <summary>
      /// Wysokość
      /// </summary>
      private int height;
      public int Height
      {
        get { return height; }
        set
        {
          // Same shifting scheme as Column.Width. For example, a row of height 20 set to 35 moves
          // its end and every later row down by 15, and then the scroll bars and the painting are
          // refreshed.
          int dif = value - height;
          endOffset += dif;
          height += dif;
          for (int i = index + 1; i < stringGrid.rows.Length; i++)
          {
            stringGrid.rows[i].startOffset += dif;
            stringGrid.rows[i].endOffset += dif;
          }
          stringGrid.RefreshScrollBars();
          stringGrid.Invalidate();
        }
      }

      private bool grayed;
      /// <summary>
      /// A grayed row shades its data cells in DrawCell, the same way a grayed column does.
      /// </summary>
      public bool Grayed
      {
        get { return grayed; }
        set { grayed = value; stringGrid.Invalidate(); }
      }

      /// <summary>
      /// Konstruktor
      /// </summary>
      /// <param name="_index"></param>
      /// <param name="_stringGrid"></param>
      /// <param name="_startOffset"></param>
      /// <param name="_endOffset"></param>
      /// <param name="_height"></param>
      internal Row(int _index, szStringGrid _stringGrid, int _startOffset, int _endOffset, int _height)
      {
        index = _index;
        stringGrid = _stringGrid;
        startOffset = _startOffset;
        endOffset = _endOffset;
        height = _height;
        grayed = false;
      }
    }

    /// <summary>
    /// One grid cell. A merged cell keeps the merge's ordered cell range in MergeRange, and all
    /// cells in one merge share the same range. An unmerged cell keeps an unset range there.
    /// </summary>
    public class Cell
    {
      /// <summary>
      /// Pozycja komórki
      /// </summary>
      private Position position;
      public Position Position
      {
        get { return position; }
      }

      /// <summary>
      /// zakres merga
      /// </summary>
      private Range mergeRange;
      public Range MergeRange
      {
        get { return mergeRange; }
      }

      /// <summary>
      /// zakres komórki
      /// </summary>
      public Range Range
      {
        get
        {
          // Screen-relative pixel rectangle. For a merged cell it runs from the StartOffset of the
          // merge's first column and row to the EndOffset of its last ones, so every cell of a
          // merge reports the same rectangle. This relies on the merge range being ordered, which
          // MergeCells produces.
          return new Range(stringGrid.Columns[Merged ? mergeRange.SX : position.X].StartOffset - stringGrid.HorizontalScroll.Value, stringGrid.Rows[Merged ? mergeRange.SY : position.Y].StartOffset - stringGrid.VerticalScroll.Value,
                           stringGrid.Columns[Merged ? mergeRange.EX : position.X].EndOffset - stringGrid.HorizontalScroll.Value, stringGrid.Rows[Merged ? mergeRange.EY : position.Y].EndOffset - stringGrid.VerticalScroll.Value);
        }
      }

      public Range RangeAbsolute
      {
        get
        {
          // Same rectangle in absolute grid pixels, with no scroll applied; MakeVisible compares
          // it with the visible window.
          return new Range(stringGrid.Columns[Merged ? mergeRange.SX : position.X].StartOffset, stringGrid.Rows[Merged ? mergeRange.SY : position.Y].StartOffset,
                           stringGrid.Columns[Merged ? mergeRange.EX : position.X].EndOffset, stringGrid.Rows[Merged ? mergeRange.EY : position.Y].EndOffset);
        }
      }
      
      /// <summary>
      /// zakres komórki
      /// </summary>
      public Position RangeLeftTop
      {
        get
        {
          // Top-left pixel of the cell, or of its whole merge, in client coordinates. The mouse
          // handlers combine it with RangeRightBottom to build repaint rectangles.
          return new Position(stringGrid.Columns[Merged ? mergeRange.SX : position.X].StartOffset - stringGrid.HorizontalScroll.Value, stringGrid.Rows[Merged ? mergeRange.SY : position.Y].StartOffset - stringGrid.VerticalScroll.Value);
        }
      }
      /// <summary>
      /// zakres komórki
      /// </summary>
      public Position RangeRightBottom
      {
        get
        {
          return new Position(stringGrid.Columns[Merged ? mergeRange.EX : position.X].EndOffset - stringGrid.HorizontalScroll.Value, stringGrid.Rows[Merged ? mergeRange.EY : position.Y].EndOffset - stringGrid.VerticalScroll.Value);
        }
      }

      /// <summary>
      /// tekst komórki
      /// </summary>
      private string text;
      public string Text
      {
        get { return text; }
        // Setting text repaints the whole control, not just this cell.
        set { text = value; stringGrid.Invalidate(); }
      }

      private string address;

      /// <summary>
      /// A non-null address is appended to the drawn text in brackets and turns the text dark red
      /// (see DrawCell).
      /// </summary>
      public string Address
      {
        get { return address; }
        set { address = value; stringGrid.Invalidate(); }
      }


      private MireMex.Model.WartoscAtrybutuWymiaru tag;
      /// <summary>
      /// Only carried for callers; changing it does not repaint.
      /// </summary>
      public MireMex.Model.WartoscAtrybutuWymiaru Tag
      {
        get { return tag; }
        set { tag = value; }
      }

      private Color backgroundColor;
      public Color BackgroundColor
      {
        get { return backgroundColor; }
        set { backgroundColor = value; stringGrid.Invalidate(); }
      }

      private Color foregroundColor;
      public Color ForegroundColor
      {
        get { return foregroundColor; }
        set { foregroundColor = value; stringGrid.Invalidate(); }
      }

      private ContentAlignment textAlignment;
      public ContentAlignment TextAlignment
      {
        get { return textAlignment; }
        set { textAlignment = value; stringGrid.Invalidate(); }
      }

      
      private bool allreadyDrawn;
      internal bool AllreadyDrawn 
      {
        // Covered cells of a merge forward the flag to the merge's top-left cell. The whole block
        // therefore shares one flag and DrawCell paints it once per pass, whichever of its cells
        // the paint loop reaches first.
        get { if (Merged && !MergeStart) return stringGrid.Cells[mergeRange.SX, mergeRange.SY].AllreadyDrawn;
          else return allreadyDrawn; }
        set 
        { 
          if (Merged && !MergeStart) stringGrid.Cells[mergeRange.SX, mergeRange.SY].AllreadyDrawn = value;
          else allreadyDrawn = value;
        }
      }

      internal bool Merged
      {
        // SetMerge always replaces all four corners together, so checking SX alone is enough.
        get { return mergeRange.SX != int.MinValue; }
      }

      internal bool MergeStart
      {
        get 
        {
          // True only for the top-left cell of a merge. For an unmerged cell the merge range is
          // unset, so this is false.
          return mergeRange.SX == position.X &&
                 mergeRange.SY == position.Y;
        }
      }

      internal Cell MergeStartCell
      {
        get
        {
          // Returns the top-left cell of the merge, or the cell itself when it is not merged.
          if (Merged) return stringGrid.Cells[mergeRange.SX, mergeRange.SY];
          return this;
        }
      }
      /// <summary>
      /// Komponent
      /// </summary>
      private szStringGrid stringGrid;

      public bool Grayed
      {
        // Reflects the flag of the cell's own column or row, not of the whole merge.
        get { return stringGrid.Columns[position.X].Grayed || stringGrid.Rows[position.Y].Grayed; }
      }

      internal Cell(szStringGrid _stringGrid, int _x, int _y, string _text)
      {
        allreadyDrawn = false;
        
        stringGrid = _stringGrid;
        
        // The default alignment depends on where the cell sits when it is created. Cells in fixed
        // columns are left-aligned, cells in fixed rows are centred, and data cells are
        // right-aligned. FixedCols and FixedRows therefore have to be set before Initialize for
        // these defaults to follow them.
        if (_x < stringGrid.fixedCols) textAlignment = ContentAlignment.MiddleLeft;
        else if (_y < stringGrid.fixedRows) textAlignment = ContentAlignment.MiddleCenter;
        else textAlignment = ContentAlignment.MiddleRight;
        
        position = new Position(_x, _y);
        // A new cell starts unmerged.
        mergeRange = new Range();
        text = _text;
      }

      internal void SetMerge(int _sx, int _sy, int _ex, int _ey)
      {
        // Passing int.MinValue for all four values clears the merge; SplitCell does exactly that.
        mergeRange = new Range(_sx, _sy, _ex, _ey);
      }

      internal int GetFitWidth()
      {
        // Measures the text with the control's font, switching to bold for any header cell. It
        // adds 4 px of padding and rounds, so a measured 63.6 px becomes 68.
        Graphics gr = stringGrid.CreateGraphics();
        Font font = stringGrid.Font;
        if (this.Position.X < stringGrid.fixedCols || this.Position.Y < stringGrid.fixedRows) font = new Font(font, FontStyle.Bold);
        return Convert.ToInt32(Math.Round(gr.MeasureString(text, font).Width + 4));
      }

      internal void Invalidate()
      {
        // Range is already in client coordinates, so the repaint rectangle can be passed straight
        // to the control.
        Range range = this.Range;
        stringGrid.Invalidate(new Rectangle(range.SX, range.SY, range.Width, range.Height));
      }

      public void MakeVisible()
      {
        int left = stringGrid.HorizontalScroll.Value;
        int top = stringGrid.VerticalScroll.Value;

        // The visible window in absolute pixels runs from each scroll value across the client
        // size, minus the thickness of the other scroll bar.
        int right = stringGrid.HorizontalScroll.Value + stringGrid.Width - stringGrid.VerticalScroll.Width;
        int bottom = stringGrid.VerticalScroll.Value + stringGrid.Height - stringGrid.HorizontalScroll.Height;

        // First scroll left or up when the cell starts before the window. Then scroll right or
        // down by the overshoot, clamped to Maximum. For example, right=500, EX=560 and Value=100
        // give Value=160.
        if (RangeAbsolute.SX < left) stringGrid.HorizontalScroll.Value = Math.Max(stringGrid.HorizontalScroll.Minimum, RangeAbsolute.SX);
        if (RangeAbsolute.SY < top) stringGrid.VerticalScroll.Value = Math.Max(stringGrid.VerticalScroll.Minimum, RangeAbsolute.SY);

        if (RangeAbsolute.EX > right) stringGrid.HorizontalScroll.Value = Math.Min(stringGrid.HorizontalScroll.Maximum, stringGrid.HorizontalScroll.Value + RangeAbsolute.EX - right);
        if (RangeAbsolute.EY > bottom) stringGrid.VerticalScroll.Value = Math.Min(stringGrid.VerticalScroll.Maximum, stringGrid.VerticalScroll.Value + RangeAbsolute.EY - bottom);

        
      }
    }

    /// <summary>
    /// Raised after every selection change made by a mouse click or drag, a keyboard command or
    /// SelectAll.
    /// </summary>
    public delegate void OnSelectionChangedDelegate();
    public event OnSelectionChangedDelegate OnSelectionChanged;

    /// <summary>
    /// The section where the selection started: none before any selection, data for the body,
    /// rowHeader for cells in the fixed columns (including the top-left corner), and columnHeader
    /// for the fixed rows.
    /// </summary>
    public enum SelectionSection { none, data, rowHeader, columnHeader };
    #endregion

    #region Składowe klasy
    // Składowe klasy

    

    

    private HScrollBar HorizontalScroll;
    /// <summary>
    /// Inside this class these names mean the two docked bar controls and hide the inherited scroll
    /// properties. Their Value is the pixel offset subtracted from every column and row offset.
    /// </summary>
    private VScrollBar VerticalScroll;

    private SelectionSection selectionSection;

    private bool wordWrap;
    /// <summary>
    /// Read by FitRow and DrawCell. Setting it does not repaint by itself.
    /// </summary>
    public bool WordWrap
    {
      get { return wordWrap; }
      set { wordWrap = value; }
    }

    /// <summary>
    /// A value of -1 means no header edge is being dragged. OnMouseDown sets the index and the
    /// starting mouse position, OnMouseMove applies the deltas, and OnMouseUp or OnMouseDoubleClick
    /// clears them.
    /// </summary>
    private int resizeColumn;
    private int resizeColumnCurrentX;
    private int resizeRow;
    private int resizeRowCurrentY;
    private Cell resizeCell;

    /// <summary>
    /// While updating is true, OnPaint draws nothing and only sets mustInvalidate, so EndUpdate
    /// knows whether one deferred repaint is needed.
    /// </summary>
    private bool mustInvalidate;
    private bool updating;

    /// <summary>
    /// Null until Initialize. The public setter replaces the array without re-laying out offsets or
    /// refreshing the scroll bars.
    /// </summary>
    private Column[] columns;
    public Column[] Columns
    {
      get { return columns; }
      set { columns = value; }
    }

    private Row[] rows;
    public Row[] Rows
    {
      get { return rows; }
      set { rows = value; }
    }

    /// <summary>
    /// Oczka
    /// </summary>
    private Cell[,] cells;
    public Cell[,] Cells
    {
      get { return cells; }
      set { cells = value; }
    }

    /// <summary>
    /// Szerokość pola komponentu
    /// </summary>
    private int GridWidth
    {
      // Width of the whole content, taken as the last column's end offset. The checks only cover
      // arrays that have not been created yet.
      get { return columns == null ? 0 : columns[columns.Length - 1].EndOffset; }
    }

    /// <summary>
    /// Wysokość pola komponentu
    /// </summary>
    private int GridHeight
    {
      get { return rows == null ? 0 : rows[rows.Length - 1].EndOffset; }
    }

    /// <summary>
    /// The selection's SX/SY stay fixed as the anchor while drags and Shift+arrows move EX/EY, so
    /// the range is often unnormalized.
    /// </summary>
    private Range selection;
    public Range Selection
    {
      get { return selection; }
    }

    public SelectionSection SelectedSection
    {
      get { return selectionSection; }
    }

    /// <summary>
    /// Number of leading columns treated as row headers. Setting it only repaints; existing cells
    /// keep the alignment they got when created.
    /// </summary>
    private int fixedCols;
    public int FixedCols
    {
      get { return fixedCols; }
      set { fixedCols = value; Invalidate(); }
    }

    private int fixedRows;
    public int FixedRows
    {
      get { return fixedRows; }
      set { fixedRows = value; Invalidate(); }
    }

    /// <summary>
    /// A data selection counts its rows, and a column-header selection counts as 1. For a
    /// row-header selection, the code counts the rows of the anchor column that start a merge. For
    /// example, merges at rows 2-3 and 4-7 with rows 2..7 selected give 2.
    /// </summary>
    public int RealSelectionHeight
    {
      get
      {
        switch (selectionSection)
        {
          case SelectionSection.data: return Selection.Height;
          case SelectionSection.columnHeader: return 1;
          case SelectionSection.rowHeader :
            {
              int result = 0;
              if (selection.Correct)
              {
                for (int i=selection.Normalized.SY; i<=selection.Normalized.EY; i++)
                  if (cells[selection.SX, i].MergeStart) result++;
              }
              return result;
            }
          default: return 0;
        }
      }
    }

    public int RealSelectionWidth
    {
      get
      {
        switch (selectionSection)
        {
          // Mirror of RealSelectionHeight. A column-header selection counts merge-start cells
          // across the anchor row, and a row-header selection counts as 1.
          case SelectionSection.data: return Selection.Width;
          case SelectionSection.rowHeader: return 1;
          case SelectionSection.columnHeader:
            {
              int result = 0;
              if (selection.Correct)
              {
                for (int i = selection.Normalized.SX; i <= selection.Normalized.EX; i++)
                  if (cells[i, selection.SY].MergeStart) result++;
              }
              return result;
            }
          default: return 0;
        }
      }
    }

    private Range VisibleRegion
    {
      get
      {
        // Viewport in absolute pixels, built the same way as the window in Cell.MakeVisible.
        return new Range(HorizontalScroll.Value, VerticalScroll.Value, HorizontalScroll.Value + this.Width - VerticalScroll.Width, VerticalScroll.Value + this.Height - HorizontalScroll.Height);
      }
    } 
    
    #endregion

    #region Konstruktor, destruktor
    // Kostruktor, destruktor
    /// <summary>
    /// Konstruktor
    /// </summary>
    public szStringGrid()
    {
      // InitializeComponent only sets designer scaling. The scroll bars and all state are set up
      // below it.
      InitializeComponent();

      MenadzerJezykow.Instance.ApplyForControl(this);

      wordWrap = false;

      // Double buffering keeps the full-control repaints used throughout from flickering.
      this.DoubleBuffered = true;

      resizeColumn = -1;
      resizeColumnCurrentX = -1;

      resizeRow = -1;
      resizeRowCurrentY = -1;

      resizeCell = null;

      mustInvalidate = false;
      updating = false;

      selection = new Range();
      selectionSection = SelectionSection.none;

      // A LargeChange of 1 lets the user reach Maximum itself, so each scroll value maps directly
      // to a pixel offset. Every value change repaints through ScrollBarValueChanged.
      this.HorizontalScroll = new HScrollBar();
      this.HorizontalScroll.LargeChange = 1;
      this.HorizontalScroll.SmallChange = 1;
      this.HorizontalScroll.Dock = DockStyle.Bottom;
      this.HorizontalScroll.ValueChanged += new EventHandler(ScrollBarValueChanged);
      this.VerticalScroll = new VScrollBar();
      this.VerticalScroll.LargeChange = 1;
      this.VerticalScroll.SmallChange = 1;
      this.VerticalScroll.Dock = DockStyle.Right;
      this.VerticalScroll.ValueChanged += new EventHandler(ScrollBarValueChanged);
      this.Controls.Add(this.HorizontalScroll);
      this.Controls.Add(this.VerticalScroll);
    }
    #endregion
    #region Metody publiczne
    // Metody publiczne

    public void Initialize(int sx, int sy, int defaultCellWidth, int defaultCellHeight)
    {
      // Rebuilds the whole grid with uniform sizes, dropping all text, merges and selection. For
      // example, sx=3 and width 80 give columns 0..80, 80..160 and 160..240.
      columns = new Column[sx];
      rows = new Row[sy];
      cells = new Cell[sx, sy];

      int i;

      for (i = 0; i < sx; i++)
        columns[i] = new Column(i, this, i * defaultCellWidth, (i + 1) * defaultCellWidth, defaultCellWidth);

      for (i = 0; i < sy; i++)
        rows[i] = new Row(i, this, i * defaultCellHeight, (i + 1) * defaultCellHeight, defaultCellHeight);

      // Cells are created after the columns and rows so their constructors can read fixedCols and
      // fixedRows for the default alignment.
      for (int x = 0; x < sx; x++)
        for (int y = 0; y < sy; y++)
          cells[x, y] = new Cell(this, x, y, "");

      selection = new Range();
      selectionSection = SelectionSection.none;

      // The scroll range must follow the new content size before the repaint.
      RefreshScrollBars();

      this.Invalidate();
    }

    public void MergeCells(int sx, int sy, int ex, int ey)
    {
      // Writes the same ordered range into every covered cell. The loops run only when sx<=ex and
      // sy<=ey. Older merges that overlap the new one are not cleared, so their other cells keep
      // the old range.
      for (int x = sx; x <= ex; x++)
        for (int y = sy; y <= ey; y++)
          cells[x, y].SetMerge(sx, sy, ex, ey);

      this.Invalidate();
    }

    public void SplitCell(int x, int y)
    {
      // Acts only when called on a merge's top-left cell, and then clears every cell of that
      // merge. It does not repaint.
      if (cells[x, y].Merged && cells[x, y].MergeStart)
      {
        Range r = cells[x, y].MergeRange;
        for (int rx = r.SX; rx <= r.EX; rx++)
          for (int ry = r.SY; ry <= r.EY; ry++)
            cells[rx, ry].SetMerge(int.MinValue, int.MinValue, int.MinValue, int.MinValue);
      }
    }

    public void BeginUpdate()
    {
      // Starts a batch. Calls do not nest: the first EndUpdate ends the batch.
      mustInvalidate = false;
      updating = true;
    }

    public void EndUpdate()
    {
      // Clearing the flag first lets the Invalidate below reach OnPaint normally.
      updating = false;
      if (mustInvalidate) Invalidate();
      mustInvalidate = false;
    }

    /// <summary>
    /// dopasuj kolumnę do zawartości
    /// </summary>
    /// <param name="index">kolumna do dopasowania</param>
    public void FitColumn(int index)
    {
      

      // Takes the widest measured cell in the column across all rows, headers included. Widths of
      // 40, 72 and 55 give 72. Setting Width then shifts every later column.
      int width = 0;
      for (int y = 0; y < rows.Length; y++)
      {
        int fitWidth = cells[index, y].GetFitWidth();
        if (fitWidth > width) width = fitWidth;
      }

      columns[index].Width = width;

      this.Invalidate();
    }

    /// <summary>
    /// Wszystkie kolumny na szerokość zawartości
    /// </summary>
    public void FitAllColumns()
    {
      // The batch makes any paint that happens while columns are measured wait for the single
      // deferred repaint.
      this.Cursor = Cursors.WaitCursor;
      BeginUpdate();

      for (int x = 0; x < columns.Length; x++)
        FitColumn(x);
      EndUpdate();
      this.Cursor = Cursors.Default;
    }

    /// <summary>
    /// dopasuj wiersz do zawartości
    /// </summary>
    /// <param name="index">wiersz do dopasowania</param>
    public void FitRow(int index)
    {
      // Rows get 16 px when word wrap is off. With word wrap on, each cell's text is measured
      // wrapped at its column width. A measurement above the current height becomes the rounded
      // height plus 6, so 30.4 gives 36.
      int rowheight = 16;

      
      
      if (this.wordWrap)
      {
        for (int x = 0; x < columns.Length; x++)
        {
          Graphics gr = this.CreateGraphics();
          SizeF sizef = gr.MeasureString(Cells[x, index].Text, this.Font, columns[x].Width);
          rowheight = rowheight < sizef.Height ? (int)Math.Round(sizef.Height, 0) + 6 : rowheight;
        }
      }
      
      // Setting Height shifts every later row and refreshes the scroll bars.
      rows[index].Height = rowheight;

      this.Invalidate();
    }

    /// <summary>
    /// wszystkie wierdsze na wysokość zawartości
    /// </summary>
    public void FitAllRows()
    {
      // Same batching as FitAllColumns.
      this.Cursor = Cursors.WaitCursor;
      BeginUpdate();

      for (int y = 0; y < rows.Length; y++)
        FitRow(y);

      EndUpdate();
      this.Cursor = Cursors.Default;
    }

    public void SelectAll()
    {
      // Selects the whole data area, from the first non-fixed cell to the last cell, and changes
      // the existing selection object in place.
      selection.SX = fixedCols;
      selection.SY = fixedRows;
      selection.EX = columns.Length - 1;
      selection.EY = rows.Length - 1;
      selectionSection = SelectionSection.data;
      Invalidate();

      if (OnSelectionChanged != null) OnSelectionChanged();
    }
    #endregion

    #region Meody chronione
    // Metody chronione
    /// <summary>
    /// Do przechwytywania klawiszy strzałek, tabulacji itp.
    /// </summary>
    /// <param name="keyData">Klawisz</param>
    /// <returns></returns>
    protected override bool IsInputKey(Keys keyData)
    {
      // Returning true for every key sends arrows, Tab and the rest to OnKeyDown instead of
      // letting the form use them for focus movement.
      return true;
    }

    /// <summary>
    /// ?!? Do przechwytywania klawiszy strzałek, tabulacji itp.
    /// </summary>
    /// <param name="charCode">Klawisz</param>
    /// <returns></returns>
    protected override bool IsInputChar(char charCode)
    {
      // Likewise treats every character as input for this control.
      return true;
    }
    #endregion

    #region Metody Eventów
    // Eventy

    protected override void OnPaint(PaintEventArgs e)
    {
      base.OnPaint(e);

      // During a batch nothing is drawn; the request is only recorded for EndUpdate.
      if (updating)
        mustInvalidate = true;
      else
      {
        // Limits drawing to cells that meet the clip rectangle. The end indices are exclusive, and
        // before Initialize the range is unset, so the loops below do not run.
        Range range = VisibleCells(e.ClipRectangle);

        e.Graphics.FillRectangle(Brushes.White, e.ClipRectangle);

        for (int x = range.SX; x < range.EX; x++)
          for (int y = range.SY; y < range.EY; y++)
          {
            // A covered cell is drawn through its merge's top-left cell. A merged block that is
            // only partly inside the clip is still drawn whole, from its start.
            if (cells[x, y].Merged) DrawCell(e, cells[x, y].MergeRange.SX, cells[x, y].MergeRange.SY);
            else DrawCell(e, x, y);
          }

        // Resetting after the pass lets the next paint draw again. For covered cells the reset
        // goes through to the shared flag on the merge start.
        for (int x = range.SX; x < range.EX; x++)
          for (int y = range.SY; y < range.EY; y++)
            cells[x, y].AllreadyDrawn = false;

      }
    }

    protected override void OnResize(EventArgs e)
    {
      base.OnResize(e);
      // The scroll range depends on the client size, so it is recomputed on every resize.
      RefreshScrollBars();
      Invalidate();
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
      base.OnMouseDown(e);
      // Takes focus so later key presses reach OnKeyDown.
      this.Focus();

      Position coords = HitTest(e.X, e.Y);

      // Click in the data area: the clicked cell becomes a single-cell selection. The old
      // selection's pixel box is read before the selection is replaced, so that box and the new
      // cell can both be repainted.
      if (e.Button == MouseButtons.Left && coords.Correct && coords.X >= fixedCols && coords.Y >= fixedRows)
      {
        // Clicking the already selected single cell returns at once, which also skips the
        // resize-edge check below.
        if (selection != null && selection.Width == 1 && selection.Height == 1 && selection.SX == coords.X && selection.SY == coords.Y)
          return;
        Position lt = null, rb = null;
        if (selection != null && selection.Correct)
        {
          lt = cells[selection.Normalized.SX, selection.Normalized.SY].RangeLeftTop;
          rb = cells[selection.Normalized.EX, selection.Normalized.EY].RangeRightBottom;
        }
        selection = new Range(coords.X, coords.Y, coords.X, coords.Y);
        selectionSection = SelectionSection.data;
        if (OnSelectionChanged != null) OnSelectionChanged();
        if (lt != null && rb != null)
          Invalidate(new Rectangle(new Point(lt.X, lt.Y), new Size(rb.X - lt.X, rb.Y - lt.Y)));
        cells[coords.X, coords.Y].Invalidate();
      }

      // Click in a header: the clicked header cell becomes the selection, widened to its whole
      // merge when merged. A cell in the fixed columns, including the corner, starts a rowHeader
      // selection; otherwise it starts a columnHeader selection.
      if (e.Button == MouseButtons.Left && coords.Correct && (coords.X < fixedCols || coords.Y < fixedRows))
      {
        if (selection != null && selection.Width == 1 && selection.Height == 1 && selection.SX == coords.X && selection.SY == coords.Y)
          return;
        Position lt = null, rb = null;
        if (selection != null && selection.Correct)
        {
          lt = cells[selection.Normalized.SX, selection.Normalized.SY].RangeLeftTop;
          rb = cells[selection.Normalized.EX, selection.Normalized.EY].RangeRightBottom;
        }
        Range r = cells[coords.X, coords.Y].Merged ? cells[coords.X, coords.Y].MergeRange : new Range(coords.X, coords.Y, coords.X, coords.Y);
        selection = new Range(r.SX, r.SY, r.EX, r.EY);
        selectionSection = coords.X < fixedCols ? SelectionSection.rowHeader : SelectionSection.columnHeader;
        if (OnSelectionChanged != null) OnSelectionChanged();
        if (lt != null && rb != null)
          Invalidate(new Rectangle(new Point(lt.X, lt.Y), new Size(rb.X - lt.X, rb.Y - lt.Y)));
        cells[coords.X, coords.Y].Invalidate();
      }



      if (e.Button == MouseButtons.Left && coords.Correct)
      {
        Position c = HitTest(e.X, e.Y);

        // A press within 5 px of a header cell's right edge starts a column resize. A press within
        // 5 px of its bottom edge starts a row resize. In a cell corner both can start, and
        // OnMouseMove then applies only the column one.
        if ((c.Y < fixedRows || c.X < fixedCols) && cells[c.X, c.Y].Range.EX - e.X < 5)
        {
          if (Cursor.Current != Cursors.SizeWE) Cursor.Current = Cursors.SizeWE;

          resizeColumn = c.X;
          resizeColumnCurrentX = e.X;
          resizeCell = cells[c.X, c.Y];
        }
        if ((c.Y < fixedRows || c.X < fixedCols) && cells[c.X, c.Y].Range.EY - e.Y < 5)
        {
          if (Cursor.Current != Cursors.SizeNS) Cursor.Current = Cursors.SizeNS;

          resizeRow = c.Y;
          resizeRowCurrentY = e.Y;
          resizeCell = cells[c.X, c.Y];
        }
      }
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
      base.OnMouseMove(e);

      Position coords;

      // With no button held, the code only changes the cursor over header edges, using the same 5
      // px rule as OnMouseDown.
      if (e.Button == MouseButtons.None)
      {
        coords = HitTest(e.X, e.Y);
        if (coords.Correct)
        {
          if ((coords.Y < fixedRows || coords.X < fixedCols) && cells[coords.X, coords.Y].Range.EX - e.X < 5 && Cursor.Current != Cursors.SizeWE)
            Cursor.Current = Cursors.SizeWE;
          if ((coords.Y < fixedRows || coords.X < fixedCols) && cells[coords.X, coords.Y].Range.EY - e.Y < 5 && Cursor.Current != Cursors.SizeNS)
            Cursor.Current = Cursors.SizeNS;
        }
      }

      if (e.Button == MouseButtons.Left)
      {
        if (resizeColumn != -1)
        {
          // The column follows the mouse by the distance moved since the last event. A change that
          // would leave the width at 0 or below is ignored, but the tracked X still moves.
          int d = e.X - resizeColumnCurrentX;
          if (columns[resizeColumn].Width + d > 0) columns[resizeColumn].Width += d;

          resizeColumnCurrentX = e.X;

          this.Invalidate();
        }
        else if (resizeRow != -1)
        {
          // Row counterpart of the column drag, driven by vertical movement.
          int d = e.Y - resizeRowCurrentY;
          if (rows[resizeRow].Height + d > 0) rows[resizeRow].Height += d;

          resizeRowCurrentY = e.Y;

          this.Invalidate();
        }
        else
        {
          bool invalidate = false;
          // While dragging a selection near an edge, the view scrolls 20 px per move event and is
          // clamped to the scroll range. The trigger zone is 20 px before the scroll bar on the
          // right and bottom, and the first 10 px on the left and top.
          if (e.X > this.Width - VerticalScroll.Width - 20)
          {
            if (HorizontalScroll.Value + 20 > HorizontalScroll.Maximum)
              HorizontalScroll.Value = HorizontalScroll.Maximum;
            else HorizontalScroll.Value += 20;
            invalidate = true;
          }
          if (e.Y > this.Height - HorizontalScroll.Height - 20)
          {
            if (VerticalScroll.Value + 20 > VerticalScroll.Maximum)
              VerticalScroll.Value = VerticalScroll.Maximum;
            else VerticalScroll.Value += 20;
            invalidate = true;
          }
          if (e.X < 10)
          {
            if (HorizontalScroll.Value < 20)
              HorizontalScroll.Value = 0;
            else HorizontalScroll.Value -= 20;
            invalidate = true;
          }
          if (e.Y < 10)
          {
            if (VerticalScroll.Value < 20)
              VerticalScroll.Value = 0;
            else VerticalScroll.Value -= 20;
            invalidate = true;
          }

          coords = HitTest(e.X, e.Y);
          // Drag that extends a data selection: only the end corner follows the mouse, and the
          // anchor stays put.
          if (coords.Correct && coords.X >= fixedCols && coords.Y >= fixedRows && selectionSection == SelectionSection.data)
          {
            if (selection.Correct && (selection.EX != coords.X || selection.EY != coords.Y))
            {
              // Without scrolling, only the cells between the old and new end corner are
              // repainted, as two rectangles chosen by which way the selection runs from its
              // anchor. After a scroll, the full repaint at the end covers everything.
              if (!invalidate)
              {
                int minX = Math.Min(selection.EX, coords.X),
                    maxX = Math.Max(selection.EX, coords.X),
                    minY = Math.Min(selection.EY, coords.Y),
                    maxY = Math.Max(selection.EY, coords.Y);

                selection.EX = coords.X;
                selection.EY = coords.Y;
                if (OnSelectionChanged != null) OnSelectionChanged();

                if (selection.SX <= selection.EX)
                  if (selection.SY <= selection.EY)
                  {
                    Position lt = cells[minX, selection.SY].RangeLeftTop, rb = cells[maxX, maxY].RangeRightBottom;
                    Invalidate(new Rectangle(new Point(lt.X, lt.Y), new Size(rb.X - lt.X, rb.Y - lt.Y)));

                    lt = cells[selection.SX, minY].RangeLeftTop;
                    rb = cells[minX, maxY].RangeRightBottom;
                    Invalidate(new Rectangle(new Point(lt.X, lt.Y), new Size(rb.X - lt.X, rb.Y - lt.Y)));
                  }
                  else
                  {
                    Position lt = cells[minX, minY].RangeLeftTop, rb = cells[maxX, selection.SY].RangeRightBottom;
                    Invalidate(new Rectangle(new Point(lt.X, lt.Y), new Size(rb.X - lt.X, rb.Y - lt.Y)));

                    lt = cells[selection.SX, minY].RangeLeftTop;
                    rb = cells[minX, maxY].RangeRightBottom;
                    Invalidate(new Rectangle(new Point(lt.X, lt.Y), new Size(rb.X - lt.X, rb.Y - lt.Y)));
                  }
                else
                {
                  if (selection.SY < selection.EY)
                  {
                    Position lt = cells[minX, selection.SY].RangeLeftTop, rb = cells[Selection.EX, maxY].RangeRightBottom;
                    Invalidate(new Rectangle(new Point(lt.X, lt.Y), new Size(rb.X - lt.X, rb.Y - lt.Y)));

                    lt = cells[maxX, minY].RangeLeftTop;
                    rb = cells[selection.SX, maxY].RangeRightBottom;
                    Invalidate(new Rectangle(new Point(lt.X, lt.Y), new Size(rb.X - lt.X, rb.Y - lt.Y)));
                  }
                  else
                  {
                    Position lt = cells[minX, minY].RangeLeftTop, rb = cells[maxX, selection.SY].RangeRightBottom;
                    Invalidate(new Rectangle(new Point(lt.X, lt.Y), new Size(rb.X - lt.X, rb.Y - lt.Y)));

                    lt = cells[maxX, minY].RangeLeftTop;
                    rb = cells[selection.SX, maxY].RangeRightBottom;
                    Invalidate(new Rectangle(new Point(lt.X, lt.Y), new Size(rb.X - lt.X, rb.Y - lt.Y)));
                  }
                }
              }
              else
              {
                selection.EX = coords.X;
                selection.EY = coords.Y;
                if (OnSelectionChanged != null) OnSelectionChanged();
              }
            }
          }

          // Drag in the row headers: only a vertical move within the same header column extends
          // the selection.
          if (coords.Correct && coords.X < fixedCols && coords.Y >= fixedRows && selectionSection == SelectionSection.rowHeader)
          {
            if (selection.Correct && selection.EX == coords.X && selection.EY != coords.Y)
            {
              if (!invalidate)
              {
                int minX = selection.SX,
                    maxX = selection.EX,
                    minY = Math.Min(selection.EY, coords.Y),
                    maxY = Math.Max(selection.EY, coords.Y);

                // When the header column to the left has merged cells at both the selection start
                // and the target, they must be the same merge. For example, with column 0 merged
                // over rows 2-5 and 6-9, a selection in column 1 starting at row 3 cannot reach
                // row 7.
                bool proceed = true;
                if (selectionSection == SelectionSection.rowHeader && selection.Normalized.SX > 0)
                  if (Cells[selection.Normalized.SX - 1, selection.Normalized.SY].Merged && Cells[coords.X - 1, coords.Y].Merged)
                    if (Cells[selection.Normalized.SX - 1, selection.Normalized.SY].MergeRange.SX != Cells[coords.X - 1, coords.Y].MergeRange.SX ||
                        Cells[selection.Normalized.SX - 1, selection.Normalized.SY].MergeRange.SY != Cells[coords.X - 1, coords.Y].MergeRange.SY)
                      proceed = false;

                if (proceed)
                {
                  // Snaps the end to the first row of a merged target cell.
                  selection.EY = cells[coords.X, coords.Y].Merged ? cells[coords.X, coords.Y].MergeRange.SY : coords.Y;
                  if (OnSelectionChanged != null) OnSelectionChanged();

                  if (selection.SY <= selection.EY)
                  {
                    Position lt = cells[minX, selection.SY].RangeLeftTop, rb = cells[maxX, maxY].RangeRightBottom;
                    Invalidate(new Rectangle(new Point(lt.X, lt.Y), new Size(rb.X - lt.X, rb.Y - lt.Y)));

                    lt = cells[selection.SX, minY].RangeLeftTop;
                    rb = cells[minX, maxY].RangeRightBottom;
                    Invalidate(new Rectangle(new Point(lt.X, lt.Y), new Size(rb.X - lt.X, rb.Y - lt.Y)));
                  }
                  else
                  {
                    Position lt = cells[minX, minY].RangeLeftTop, rb = cells[maxX, selection.SY].RangeRightBottom;
                    Invalidate(new Rectangle(new Point(lt.X, lt.Y), new Size(rb.X - lt.X, rb.Y - lt.Y)));

                    lt = cells[selection.SX, minY].RangeLeftTop;
                    rb = cells[minX, maxY].RangeRightBottom;
                    Invalidate(new Rectangle(new Point(lt.X, lt.Y), new Size(rb.X - lt.X, rb.Y - lt.Y)));
                  }
                }
              }
              else
              {
                // Same group check on the scrolled path, where the end is set to the raw target
                // cell.
                bool proceed = true;
                if (selectionSection == SelectionSection.rowHeader && selection.Normalized.SX > 0)
                  if (Cells[selection.Normalized.SX - 1, selection.Normalized.SY].Merged && Cells[coords.X - 1, coords.Y].Merged)
                    if (Cells[selection.Normalized.SX - 1, selection.Normalized.SY].MergeRange.SX != Cells[coords.X - 1, coords.Y].MergeRange.SX ||
                        Cells[selection.Normalized.SX - 1, selection.Normalized.SY].MergeRange.SY != Cells[coords.X - 1, coords.Y].MergeRange.SY)
                      proceed = false;

                if (proceed)
                {
                  selection.EX = coords.X;
                  selection.EY = coords.Y;
                  if (OnSelectionChanged != null) OnSelectionChanged();
                }
              }
            }
          }

          // Drag in the column headers: the horizontal counterpart, where the group check looks at
          // the header row above.
          if (coords.Correct && coords.X >= fixedCols && coords.Y < fixedRows && selectionSection == SelectionSection.columnHeader)
          {
            if (selection.Correct && selection.EX != coords.X && selection.EY == coords.Y)
            {
              if (!invalidate)
              {
                int minX = Math.Min(selection.EX, coords.X),
                    maxX = Math.Max(selection.EX, coords.X),
                    minY = Math.Min(selection.EY, coords.Y),
                    maxY = Math.Max(selection.EY, coords.Y);

                bool proceed = true;
                if (selectionSection == SelectionSection.columnHeader && selection.Normalized.SY > 0)
                  if (Cells[selection.Normalized.SX, selection.Normalized.SY - 1].Merged && Cells[coords.X, coords.Y - 1].Merged)
                    if (Cells[selection.Normalized.SX, selection.Normalized.SY - 1].MergeRange.SX != Cells[coords.X, coords.Y - 1].MergeRange.SX ||
                        Cells[selection.Normalized.SX, selection.Normalized.SY - 1].MergeRange.SY != Cells[coords.X, coords.Y - 1].MergeRange.SY)
                      proceed = false;

                if (proceed)
                {
                  // Snaps the end to the first column of a merged target cell.
                  selection.EX = cells[coords.X, coords.Y].Merged ? cells[coords.X, coords.Y].MergeRange.SX : coords.X;
                  if (OnSelectionChanged != null) OnSelectionChanged();

                  if (selection.SX <= selection.EX)
                  {
                    Position lt = cells[minX, selection.SY].RangeLeftTop, rb = cells[maxX, maxY].RangeRightBottom;
                    Invalidate(new Rectangle(new Point(lt.X, lt.Y), new Size(rb.X - lt.X, rb.Y - lt.Y)));

                    lt = cells[selection.SX, minY].RangeLeftTop;
                    rb = cells[minX, maxY].RangeRightBottom;
                    Invalidate(new Rectangle(new Point(lt.X, lt.Y), new Size(rb.X - lt.X, rb.Y - lt.Y)));
                  }
                  else
                  {
                    Position lt = cells[minX, selection.SY].RangeLeftTop, rb = cells[Selection.EX, maxY].RangeRightBottom;
                    Invalidate(new Rectangle(new Point(lt.X, lt.Y), new Size(rb.X - lt.X, rb.Y - lt.Y)));

                    lt = cells[maxX, minY].RangeLeftTop;
                    rb = cells[selection.SX, maxY].RangeRightBottom;
                    Invalidate(new Rectangle(new Point(lt.X, lt.Y), new Size(rb.X - lt.X, rb.Y - lt.Y)));
                  }
                }
              }
              else
              {
                bool proceed = true;
                if (selectionSection == SelectionSection.columnHeader && selection.Normalized.SY > 0)
                  if (Cells[selection.Normalized.SX, selection.Normalized.SY - 1].Merged && Cells[coords.X, coords.Y - 1].Merged)
                    if (Cells[selection.Normalized.SX, selection.Normalized.SY - 1].MergeRange.SX != Cells[coords.X, coords.Y - 1].MergeRange.SX ||
                        Cells[selection.Normalized.SX, selection.Normalized.SY - 1].MergeRange.SY != Cells[coords.X, coords.Y - 1].MergeRange.SY)
                      proceed = false;

                if (proceed)
                {
                  selection.EX = coords.X;
                  selection.EY = coords.Y;
                  if (OnSelectionChanged != null) OnSelectionChanged();
                }
              }
            }
          }
          // One full repaint after any autoscroll, since the partial rectangles above were
          // skipped.
          if (invalidate) Invalidate();
        }
      }
    }

    protected override void OnMouseWheel(MouseEventArgs e)
    {
      base.OnMouseWheel(e);
      // A negative delta (wheel toward the user) scrolls down by its absolute size in pixels; a
      // positive one scrolls up. For example, Value 50 with Delta -120 becomes 170, clamped to
      // Maximum, and upward scrolling stops at 0.
      if (e.Delta < 0)
      {
        if (VerticalScroll.Value + Math.Abs(e.Delta) > VerticalScroll.Maximum)
          VerticalScroll.Value = VerticalScroll.Maximum;
        else VerticalScroll.Value -= e.Delta;
      }
      else
      {
        if (VerticalScroll.Value < e.Delta)
          VerticalScroll.Value = 0;
        else VerticalScroll.Value -= e.Delta;
      }
      Invalidate();
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
      base.OnMouseUp(e);

      // Releasing the button ends any header resize. Both indices return to the -1 "not dragging"
      // value.
      resizeColumn = -1;
      resizeColumnCurrentX = -1;
      resizeRow = -1;
      resizeRowCurrentY = -1;
      resizeCell = null;
    }

    protected override void OnMouseDoubleClick(MouseEventArgs e)
    {
      base.OnMouseDoubleClick(e);

      // Relies on the resize state set by the mouse-down of the second click, because the mouse-up
      // that clears it arrives after the double-click. Double-clicking a header edge fits every
      // column or row the edge's cell spans, including all of a merge.
      BeginUpdate();
      if (resizeColumn != -1)
      {
        int start = resizeColumn;
        int end = resizeColumn;
        if (resizeCell.Merged)
        {
          start = resizeCell.MergeRange.SX;
          end = resizeCell.MergeRange.EX;
        }
        for (int i = start; i <= end; i++)
          FitColumn(i);

        resizeColumn = -1;
        resizeColumnCurrentX = -1;
        // resizeCell is kept while a row resize is still pending, because the row branch below
        // reads it.
        if (resizeRow == -1) resizeCell = null;
        Invalidate();
      }

      if (resizeRow != -1)
      {
        int start = resizeRow;
        int end = resizeRow;
        if (resizeCell.Merged)
        {
          start = resizeCell.MergeRange.SY;
          end = resizeCell.MergeRange.EY;
        }
        for (int i = start; i <= end; i++)
          FitRow(i);

        resizeRow = -1;
        resizeRowCurrentY = -1;
        resizeCell = null;
        Invalidate();
      }
      EndUpdate();
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
      // Ctrl+Shift jumps the end corner of a data selection to the last column, the last row, or
      // both (End). Shift is also held, so the Shift switch below runs too and finds no room left
      // to extend.
      if (e.Shift && e.Control)
      {
        switch (e.KeyCode)
        {
          case Keys.End:
            {
              if (selectionSection != SelectionSection.data) break;
              selection.EX = columns.Length - 1;
              selection.EY = rows.Length - 1;
              Invalidate();
              if (OnSelectionChanged != null) OnSelectionChanged();
              e.Handled = true;
            }
        break;
          case Keys.Right :
            {
              if (selectionSection != SelectionSection.data) break;
              selection.EX = columns.Length - 1;
              Invalidate();
              if (OnSelectionChanged != null) OnSelectionChanged();
              e.Handled = true;
            }
            break;
          case Keys.Down :
            {
              if (selectionSection != SelectionSection.data) break;
              selection.EY = rows.Length - 1;
              Invalidate();
              if (OnSelectionChanged != null) OnSelectionChanged();
              e.Handled = true;
            }
            break;

        }
      }

      // Shift+arrow moves the end corner one cell, stepping over the merged block it currently
      // ends in, and then scrolls the new end into view.
      if (e.Shift)
      {
        switch (e.KeyCode)
        {
          case Keys.Left:
            {
              // Row-header selections extend only vertically.
              if (selectionSection == SelectionSection.rowHeader) break;
              if (selection.Correct && selection.EX > fixedCols)
              {
                Cell c = Cells[selection.EX, selection.EY];

                // From a merged end cell, the step goes to the column just before the merge. For
                // example, if the end is in a merge over columns 4-6, x becomes 3.
                int x = c.Merged ? c.MergeRange.Normalized.SX - 1 : selection.EX - 1;
                int y = selection.EY;

                // Keeps x non-negative, and keeps a column-header selection out of the fixed
                // columns.
                if (x == -1 || (selectionSection == SelectionSection.columnHeader && x < fixedCols)) x++;
                // Same merged-group check as the column-header drag: the header row above must
                // belong to one merge at both the start and the target.
                if (selectionSection == SelectionSection.columnHeader && selection.Normalized.SY > 0)
                  if (Cells[selection.Normalized.SX, selection.Normalized.SY - 1].Merged && Cells[x, y - 1].Merged)
                    if (Cells[selection.Normalized.SX, selection.Normalized.SY - 1].MergeRange.SX != Cells[x, y - 1].MergeRange.SX ||
                        Cells[selection.Normalized.SX, selection.Normalized.SY - 1].MergeRange.SY != Cells[x, y - 1].MergeRange.SY)
                    {
                      e.Handled = true;
                      break;
                    }

                // A merged target is entered at its first column.
                selection = !Cells[x, y].Merged ?  new Range(selection.SX, selection.SY, x, selection.EY) :
                                                  new Range(selection.SX, selection.SY, Cells[x, y].MergeRange.SX, selection.EY);
                if (OnSelectionChanged != null) OnSelectionChanged();
                Cells[selection.EX, selection.EY].MakeVisible();
                Invalidate();
              }
              e.Handled = true;
            }
            break;
          case Keys.Right:
            {
              if (selectionSection == SelectionSection.rowHeader) break;
              if (selection.Correct && selection.EX < columns.Length - 1)
              {
                Cell c = Cells[selection.EX, selection.EY];

                // From a merged end cell the step goes past the merge's last column, clamped to
                // the last grid column.
                int x = c.Merged ? c.MergeRange.Normalized.EX + 1 : selection.EX + 1;
                int y = selection.EY;

                if (x == columns.Length) x--;
                if (selectionSection == SelectionSection.columnHeader && selection.Normalized.SY > 0)
                  if (Cells[selection.Normalized.SX, selection.Normalized.SY - 1].Merged && Cells[x, y - 1].Merged)
                    if (Cells[selection.Normalized.SX, selection.Normalized.SY - 1].MergeRange.SX != Cells[x, y - 1].MergeRange.SX ||
                        Cells[selection.Normalized.SX, selection.Normalized.SY - 1].MergeRange.SY != Cells[x, y - 1].MergeRange.SY)
                    {
                      e.Handled = true;
                      break;
                    }

                // As with Left, a merged target cell puts the end corner at the merge's first
                // column.
                selection = !Cells[x, y].Merged ? new Range(selection.SX, selection.SY, x, selection.EY) :
                                                  new Range(selection.SX, selection.SY, Cells[x, y].MergeRange.SX, selection.EY);
                if (OnSelectionChanged != null) OnSelectionChanged();
                Cells[selection.EX, selection.EY].MakeVisible();
                Invalidate();
              }
              e.Handled = true;
            }
            break;
          case Keys.Up:
            {
              // Column-header selections extend only horizontally, so Shift+Up and Shift+Down
              // ignore them.
              if (selectionSection == SelectionSection.columnHeader) break;
              if (selection.Correct && selection.EY > FixedRows)
              {
                Cell c = Cells[selection.EX, selection.EY];

                int x = selection.EX;
                // Steps above a merged end cell's first row. For a row-header selection, the end
                // stays out of the fixed rows.
                int y = c.Merged ? c.MergeRange.Normalized.SY - 1 : selection.EY - 1;

                if (y == -1 || (selectionSection == SelectionSection.rowHeader && y < fixedRows)) y++;
                // The header column to the left must belong to one merge at both the start and the
                // target.
                if (selectionSection == SelectionSection.rowHeader && selection.Normalized.SX > 0)
                  if (Cells[selection.Normalized.SX - 1, selection.Normalized.SY].Merged && Cells[x - 1, y].Merged)
                    if (Cells[selection.Normalized.SX - 1, selection.Normalized.SY].MergeRange.SX != Cells[x - 1, y].MergeRange.SX ||
                        Cells[selection.Normalized.SX - 1, selection.Normalized.SY].MergeRange.SY != Cells[x - 1, y].MergeRange.SY)
                    {
                      e.Handled = true;
                      break;
                    }

                selection = !Cells[x, y].Merged ? new Range(selection.SX, selection.SY, selection.EX, y) : 
                                                  new Range(selection.SX, selection.SY, selection.EX, Cells[x, y].MergeRange.SY);
                if (OnSelectionChanged != null) OnSelectionChanged();
                Cells[selection.EX, selection.EY].MakeVisible();
                Invalidate();
              }
              e.Handled = true;
            }
            break;
          case Keys.Down:
            {
              if (selectionSection == SelectionSection.columnHeader) break;
              if (selection.Correct && selection.EY < rows.Length - 1)
              {
                Cell c = Cells[selection.EX, selection.EY];

                int x = selection.EX;
                // Steps below a merged end cell's last row, clamped to the last grid row.
                int y = c.Merged ? c.MergeRange.Normalized.EY + 1 : selection.EY + 1;

                if (y == rows.Length) y--;
                if (selectionSection == SelectionSection.rowHeader && selection.Normalized.SX > 0)
                  if (Cells[selection.Normalized.SX - 1, selection.Normalized.SY].Merged && Cells[x - 1, y].Merged)
                    if (Cells[selection.Normalized.SX - 1, selection.Normalized.SY].MergeRange.SX != Cells[x - 1, y].MergeRange.SX ||
                        Cells[selection.Normalized.SX - 1, selection.Normalized.SY].MergeRange.SY != Cells[x - 1, y].MergeRange.SY)
                    {
                      e.Handled = true;
                      break;
                    }

                // A merged target is entered at its first row.
                selection = !Cells[x, y].Merged ? new Range(selection.SX, selection.SY, selection.EX, y) :
                                                  new Range(selection.SX, selection.SY, selection.EX, Cells[x, y].MergeRange.SY);
                if (OnSelectionChanged != null) OnSelectionChanged();
                Cells[selection.EX, selection.EY].MakeVisible();
                Invalidate();
              }
              e.Handled = true;
            }
            break;
        }
      }
      else if (e.Control)
      {
        switch (e.KeyCode)
        {
          case Keys.A:
            {
              // Ctrl+A works only when the current selection is in the data area.
              if (selectionSection != SelectionSection.data) break;
              SelectAll();
              e.Handled = true;
            }
            break;
        }
      }
      else
      {
        switch (e.KeyCode)
        {
          case Keys.Left:
            {
              if (selection.Correct)
              {
                int y = selection.SY;
                // Plain Left moves a single-cell selection. A column-header selection stops at the
                // first non-fixed column; any other selection stops at column 0, so a data
                // selection can move into the row headers.
                int x = selectionSection == SelectionSection.columnHeader ? 
                  selection.SX > fixedCols ? selection.SX - 1 : selection.SX
                : selection.SX > 0 ? selection.SX - 1 : selection.SX;
                // Landing on a merged cell selects the merge's full column span on the anchor's
                // row.
                selection = !Cells[x, y].Merged ? new Range(x, y, x, y) : new Range(Cells[x, y].MergeRange.SX, y, Cells[x, y].MergeRange.EX, y);
                // The section is recomputed from the new position. A cell in the fixed rows counts
                // as columnHeader even when it is also in a fixed column.
                selectionSection = selection.SY < fixedRows ? SelectionSection.columnHeader : (selection.SX < fixedCols ? SelectionSection.rowHeader : SelectionSection.data);
                if (OnSelectionChanged != null) OnSelectionChanged();
                Cells[selection.SX, selection.SY].MakeVisible();
                Invalidate();
              }
              e.Handled = true;
            }
            break;
          case Keys.Right :
            {
              if (selection.Correct)
              {
                int y = selection.SY;
                // Moves to the column after the selection's end. At the last column, the selection
                // collapses to its anchor column.
                int x = selection.EX < columns.Length - 1 ? selection.EX + 1 : selection.SX;
                selection = !Cells[x, y].Merged ? new Range(x, y, x, y) : new Range(Cells[x, y].MergeRange.SX, y, Cells[x, y].MergeRange.EX, y);
                selectionSection = selection.SY < fixedRows ? SelectionSection.columnHeader : (selection.SX < fixedCols ? SelectionSection.rowHeader : SelectionSection.data);
                if (OnSelectionChanged != null) OnSelectionChanged();
                Cells[selection.SX, selection.SY].MakeVisible();
                Invalidate();
              }
              e.Handled = true;
            }
            break;
          case Keys.Up:
            {
              if (selection.Correct)
              {
                int x = selection.SX;
                // Up mirrors Left: a row-header selection stays below the fixed rows, and any
                // other selection stops at row 0.
                int y = selectionSection == SelectionSection.rowHeader ?
                  selection.SY > fixedRows ? selection.SY - 1 : selection.SY
                : selection.SY > 0 ? selection.SY - 1 : selection.SY;
                selection = !Cells[x, y].Merged ? new Range(x, y, x, y) : new Range(x, Cells[x, y].MergeRange.SY, x, Cells[x, y].MergeRange.EY);
                selectionSection = selection.SY < fixedRows ? SelectionSection.columnHeader : (selection.SX < fixedCols ? SelectionSection.rowHeader : SelectionSection.data);
                if (OnSelectionChanged != null) OnSelectionChanged();
                Cells[selection.SX, selection.SY].MakeVisible();
                Invalidate();
              }
              e.Handled = true;
            }
            break;
          case Keys.Down:
            {
              if (selection.Correct)
              {
                int x = selection.SX;
                // Moves below the selection's end row. At the last row, the selection collapses to
                // its anchor row.
                int y = selection.EY < rows.Length - 1 ? selection.EY + 1 : selection.SY;
                selection = !Cells[x, y].Merged ? new Range(x, y, x, y) : new Range(x, Cells[x, y].MergeRange.SY, x, Cells[x, y].MergeRange.EY);
                selectionSection = selection.SY < fixedRows ? SelectionSection.columnHeader : (selection.SX < fixedCols ? SelectionSection.rowHeader : SelectionSection.data);
                if (OnSelectionChanged != null) OnSelectionChanged();
                Cells[selection.SX, selection.SY].MakeVisible();
                Invalidate();
              }
              e.Handled = true;
            }
            break;
        }
      }
    }
    #endregion

    #region Metody prywatne
    // Metody prywatne
    private void ScrollBarValueChanged(Object sender, EventArgs e)
    {
      // Any scroll change moves every cell on screen, so the whole control repaints.
      Invalidate();
    }

    private void DrawCell(PaintEventArgs e, int x, int y)
    {
      // Skips a merged block already drawn in this pass; the flag is shared through the merge's
      // top-left cell.
      if (cells[x, y].AllreadyDrawn)
        return;

      Range r = cells[x, y].Range;
      Position p = cells[x, y].Position;

      // Gray separator lines on the right edge of the last fixed column and the bottom edge of the
      // last fixed row, drawn only inside the top-left corner block.
      if (p.X == fixedCols - 1 && p.Y < fixedRows)
        e.Graphics.DrawLine(Pens.Gray, new Point(r.EX - 1, r.SY), new Point(r.EX - 1, r.EY - 1));
      if (p.Y == fixedRows - 1 && p.X < fixedCols)
        e.Graphics.DrawLine(Pens.Gray, new Point(r.SX, r.EY - 1), new Point(r.EX - 1, r.EY - 1));
      // Header cells get a light gray fill, except corner cells, which are in both a fixed row and
      // a fixed column and are not filled. Width-1 and Height-1 leave the shared boundary pixel
      // for the grid lines.
      if ((p.X >= fixedCols && p.Y < fixedRows) || (p.X < fixedCols && p.Y >= fixedRows))
        e.Graphics.FillRectangle(Brushes.LightGray, new Rectangle(r.SX, r.SY, r.Width - 1, r.Height - 1));

      // Selection shading appears only for data selections. A selected cell on a grayed row or
      // column gets its own tint, other selected cells are yellow, and unselected grayed cells
      // outside the headers get a gray fill.
      if (selection.InRange(x, y) && (rows[y].Grayed || columns[x].Grayed) && selectionSection == SelectionSection.data)
      {
        Brush b = new SolidBrush(Color.FromArgb(229, 229, 127));
        e.Graphics.FillRectangle(b, new Rectangle(r.SX, r.SY, r.Width - 1, r.Height - 1));
        b.Dispose();
      }
      else if (selection.InRange(x, y) && selectionSection == SelectionSection.data)
        e.Graphics.FillRectangle(Brushes.Yellow, new Rectangle(r.SX, r.SY, r.Width - 1, r.Height - 1));
      else if ((x >= fixedCols && rows[y].Grayed) || (y >= fixedRows && columns[x].Grayed))
      {
        Brush b = new SolidBrush(Color.FromArgb(233, 233, 233));
        e.Graphics.FillRectangle(b, new Rectangle(r.SX, r.SY, r.Width - 1, r.Height - 1));
        b.Dispose();
      }

      // Outlines the selection's anchor cell. A box of Width-3 fits inside the grid lines, so an
      // 81-px range gives a 78-px outline.
      if (selection.SX == x && selection.SY == y)
      {
        e.Graphics.DrawRectangle(Pens.DarkGray, new Rectangle(r.SX, r.SY, r.Width - 3, r.Height - 3));
      }

      // Only cells outside the corner block get grid lines and text. Lines use the last pixel
      // before EndOffset because that offset is the next cell's first pixel.
      if (p.X >= fixedCols || p.Y >= fixedRows)
      {
        Pen pn = (p.X >= fixedCols && p.Y >= fixedRows) ? Pens.LightGray : Pens.Gray;
        e.Graphics.DrawLine(pn, new Point(r.SX, r.EY - 1), new Point(r.EX - 1, r.EY - 1));
        e.Graphics.DrawLine(pn, new Point(r.EX - 1, r.SY), new Point(r.EX - 1, r.EY - 1));

        if (cells[x, y].Text != null)
        {
          Font font = this.Font;
          // Text is clipped to the cell's interior so long strings do not paint over neighbouring
          // cells. The previous clip is restored after drawing.
          Region oldClip = e.Graphics.Clip;
          e.Graphics.Clip = new Region(new Rectangle(r.SX + 1, r.SY + 1, r.Width - 2, r.Height - 2));

          SizeF textSize = e.Graphics.MeasureString(cells[x, y].Text, font);
          // The shifts centre the text by default. Right or bottom alignment doubles them, which
          // places the text against the far edge. For a width of 81 and text of 41, the shift is
          // 20 when centred, 40 when right-aligned and 2 when left-aligned.
          float shiftX = (r.Width - textSize.Width) / 2, shiftY = (r.Height - textSize.Height) / 2;
          switch(cells[x, y].TextAlignment)
          {
            case ContentAlignment.TopCenter: shiftY = 2; break;
            case ContentAlignment.TopLeft: shiftY = 2; shiftX = 2; break;
            case ContentAlignment.TopRight: shiftY = 2; shiftX = 2 * shiftX; break;
            case ContentAlignment.BottomCenter: shiftY = 2 * shiftY; break;
            case ContentAlignment.BottomLeft: shiftY = 2 * shiftY; shiftX = 2; break;
            case ContentAlignment.BottomRight: shiftY = 2 * shiftY; shiftX = 2 * shiftX; break;
            case ContentAlignment.MiddleCenter: break;
            case ContentAlignment.MiddleLeft: shiftX = 2; break;
            case ContentAlignment.MiddleRight: shiftX = 2 * shiftX; break;
            default: break;
          }
          string s1 = cells[x, y].Text + ((cells[x,y].Address != null) ? " [" + cells[x,y].Address + "]" : "");
          int shift = 0;
          // Each leading tab is removed and adds 10 px of indent, so "\t\tA" is drawn as "A"
          // shifted 20 px.
          while (s1.StartsWith("\t") && s1 != "")
          {
            s1 = s1.Substring(1);
            shift += 10;
          }
          // Line breaks become spaces, and each pair of spaces is then replaced by one.
          s1 = s1.Replace("\n", " ").Replace("\r", " ").Replace("  ", " ");
          Brush b = cells[x, y].Address != null ? Brushes.DarkRed : Brushes.Black;
          if (wordWrap)
          {
            // With word wrap, the layout box is sized by measuring the cell's original text
            // wrapped to the interior width, and the cleaned string is drawn inside it.
            SizeF ss = e.Graphics.MeasureString(cells[x, y].Text, font, r.Width - 2);
            e.Graphics.DrawString(s1, font, b, new RectangleF(new PointF(r.SX + shiftX + shift, r.SY + shiftY -1), ss));
          }
          else e.Graphics.DrawString(s1, font, b, r.SX + shiftX + shift, r.SY + shiftY -1);

          e.Graphics.Clip = oldClip;
        }
      }
    
      // Marks the cell, or the merge it belongs to, as drawn for the rest of this paint pass.
      cells[x, y].AllreadyDrawn = true;
    }

    /// <summary>
    /// Odświeżenie pasków scoll
    /// </summary>
    private void RefreshScrollBars()
    {
      if (HorizontalScroll != null)
      {
        HorizontalScroll.Minimum = 0;
        // The maximum is the part of the content that does not fit beside the other scroll bar,
        // and it is never negative. For example, GridWidth 1000, Width 600 and a 17-px vertical
        // bar give 417. A bar with nothing to scroll is disabled but stays visible.
        HorizontalScroll.Maximum = Math.Max(0, GridWidth - this.Width + (VerticalScroll != null ? VerticalScroll.Width : 0));
        HorizontalScroll.Enabled = HorizontalScroll.Maximum > 0;
        HorizontalScroll.Visible = true;
      }

      if (VerticalScroll != null)
      {
        VerticalScroll.Minimum = 0;
        VerticalScroll.Maximum = Math.Max(0, GridHeight - this.Height + (HorizontalScroll != null ? HorizontalScroll.Height : 0));
        VerticalScroll.Enabled = VerticalScroll.Maximum > 0;
        VerticalScroll.Visible = true;
      }
    }

    private Position HitTest(int _x, int _y)
    {
      // Converts client coordinates to absolute grid pixels before the search.
      _x += HorizontalScroll.Value;
      _y += VerticalScroll.Value;

      Position result = new Position();
      if (columns != null)
      {
        // A linear search where the first match wins, so a shared boundary pixel belongs to the
        // left or upper column. With columns 0..80 and 80..160, x=80 hits column 0. A miss leaves
        // the coordinate unset.
        for (int x = 0; x < columns.Length; x++)
          if (columns[x].StartOffset <= _x && columns[x].EndOffset >= _x)
          {
            result.X = x;
            break;
          }
      }
      if (rows != null)
      {
        for (int y = 0; y < rows.Length; y++)
          if (rows[y].StartOffset <= _y && rows[y].EndOffset >= _y)
          {
            result.Y = y;
            break;
          }
      }

      return result;
    }

    /// <summary>
    /// Zakres widzianych komórek
    /// </summary>
    /// <returns></returns>
    private Range VisibleCells()
    {
      // Finds the first column and row that overlap the scrolled viewport, then walks forward to
      // the first index starting past its far edge. The end indices are therefore exclusive.
      int startX = 0, startY = 0, endX = 0, endY = 0;

      while (startX < columns.Length - 1 && columns[startX + 1].StartOffset < HorizontalScroll.Value) startX++;
      while (startY < rows.Length - 1 && rows[startY + 1].StartOffset < VerticalScroll.Value) startY++;

      endX = startX;
      while (endX < columns.Length && columns[endX].StartOffset < HorizontalScroll.Value + Width - VerticalScroll.Width) endX++;
      endY = startY;
      while (endY < rows.Length && rows[endY].StartOffset < VerticalScroll.Value + Height - HorizontalScroll.Height) endY++;

      return new Range(startX, startY, endX, endY);
    }

    private Range VisibleCells(System.Drawing.Rectangle region)
    {
      // Before Initialize this returns an unset range, so OnPaint's loops do not run.
      if (columns == null || rows == null) return new Range();

      int startX = 0, startY = 0, endX = 0, endY = 0;

      while (startX < columns.Length - 1 && columns[startX + 1].StartOffset < HorizontalScroll.Value + region.Left) startX++;
      while (startY < rows.Length - 1 && rows[startY + 1].StartOffset < VerticalScroll.Value + region.Top) startY++;

      endX = startX;
      while (endX < columns.Length && columns[endX].StartOffset < HorizontalScroll.Value + region.Left + region.Width) endX++;
      endY = startY;
      while (endY < rows.Length && rows[endY].StartOffset < VerticalScroll.Value + region.Top + region.Height) endY++;

      return new Range(startX, startY, endX, endY);
    }
    #endregion

    #region Designer generated code
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      // Only the designer container is disposed here. The scroll bars are child controls and are
      // disposed with the control.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.SuspendLayout();
      // 
      // szStringGrid
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Name = "szStringGrid";
      this.ResumeLayout(false);

    }
    #endregion

  }
}
