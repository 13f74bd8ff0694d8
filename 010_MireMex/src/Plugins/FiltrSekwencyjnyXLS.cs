/*
 * Base for filters that read the active worksheet of an Excel workbook through
 * ModulStartowy.Connector, fetching rows in pages of 100 into pageData. Open derives the row and
 * page counts from the used range and loads the first page. ReadNextRecord advances
 * currentPageRowIndex and loads the next page when the current one runs out. The row index and
 * page data are protected and available to subclass indexers. Rewind reloads the first page, and
 * Close closes the workbook.
 */
using System;

namespace MireMex.Plugins {
    /// <summary>
    /// Klasa abstrakcyjna filtru występującego w postaci sekwencyjnego pliku Xls.
    /// </summary>
    public abstract class FiltrSekwencyjnyXLS : Filtr {
        private const int pageSize = 100;

        private bool posiadaWierszNaglowka = true;
        /// <summary>
        /// Fixes the width read from each row: totalColumns becomes 8 + 1 = 9 columns starting at
        /// column 1, whatever width the used range has.
        /// </summary>
        private int maksymalnyIndeksKolumny = 8;

        private int totalColumns;
            
        private ExcelConnector.ExcelArea usedRange;
        private int firstRowIndex;
        private int totalRows;
        private int currentPageIndex;
        private int currentPageSize;
        private int totalPages;
        private object workbook = null;
        private object worksheet = null;
	    private string worksheetName = null;
        
        protected int currentPageRowIndex;
        protected object[,] pageData;

        public override bool Open(string fileName, bool transakcje) {
            try {
                ModulStartowy.Connector.OpenWorkBook(fileName, true);
                workbook = ModulStartowy.Connector.GetActiveWorkBook();
                worksheet = ModulStartowy.Connector.GetActiveWorkSheet();
                worksheetName = ModulStartowy.Connector.GetWorkSheetName(worksheet);

                usedRange = ModulStartowy.Connector.GetUsedRange(worksheet);
                
                totalColumns = maksymalnyIndeksKolumny + 1;
                // With a header, the data rows exclude the first sheet row and start at row 2.
                // Example: a used range of 251 rows gives totalRows 250 and totalPages 250 / 100 +
                // 1 = 3.
                totalRows = usedRange.Rows - (posiadaWierszNaglowka ? 1 : 0);
                firstRowIndex = posiadaWierszNaglowka ? 2 : 1;
				totalPages = totalRows / pageSize + (totalRows % pageSize == 0 ? 0 : 1);

				currentPageIndex = 0;
                // Only a single-page sheet uses totalRows as the page size; otherwise each page is
                // requested as 100 rows.
                currentPageSize = totalPages == 1 ? totalRows : pageSize;
				// Starts at 0 so the first ReadNextRecord call moves to row 1 of the page before
				// testing it.
				currentPageRowIndex = 0;
				pageData = ModulStartowy.Connector.GetValuesWorksheet(
					worksheet, new ExcelConnector.ExcelArea(ModulStartowy.Connector.RCNames, worksheetName, firstRowIndex, 1, currentPageSize, totalColumns));
                


                _fileName = fileName;
                _transakcje = transakcje;
            }
            catch (Exception) {
                return false;
            }

            return true;
        }

        public override bool ReadNextRecord() {
            while (true) {
                bool read = false;
                // Within a page the row index runs from 1 to currentPageSize. When the page is
                // used up, the next page starts at sheet row firstRowIndex + currentPageIndex *
                // 100, e.g. page 1 at row 2 + 100 = 102.
                if (currentPageRowIndex < currentPageSize) {
                    currentPageRowIndex++;
                    read = true;
                } else if (currentPageIndex < totalPages - 1) {
                    currentPageIndex++;
                    currentPageSize = totalPages == 1 ? totalRows : pageSize;
					currentPageRowIndex = 1;
					pageData = ModulStartowy.Connector.GetValuesWorksheet(
						worksheet, new ExcelConnector.ExcelArea(ModulStartowy.Connector.RCNames, worksheetName, firstRowIndex + currentPageIndex*pageSize, 1, currentPageSize, totalColumns));
                    read = true;
				}
                if (read) {
                    bool pustyRekord = true;
                    // Rows whose nine cells are all null through the subclass indexer are skipped,
                    // and reading continues.
                    for (int i = 0; i < totalColumns; i++)
                        pustyRekord = pustyRekord && this[i] == null;
                    if (pustyRekord)
                        continue;
                    return true;
                }
				// No row is left in this page and there is no further page, so this is the end of
				// the data.
				return false;
			}
        }

        public override void Close() {
            ModulStartowy.Connector.CloseWorkbook(workbook, false);
        }

        public override bool Rewind() {
            try {
                // Resets paging to the first page and reloads it from the worksheet already open;
                // the workbook is not reopened, so Open must have succeeded first.
                currentPageIndex = 0;
                currentPageSize = totalPages == 1 ? totalRows : pageSize;
                currentPageRowIndex = 0;
                pageData = ModulStartowy.Connector.GetValuesWorksheet(
					worksheet, new ExcelConnector.ExcelArea(ModulStartowy.Connector.RCNames, worksheetName, firstRowIndex, 1, currentPageSize, totalColumns));
            }
            catch (Exception) {
                return false;
            }

            return true;
        }
    }
}
