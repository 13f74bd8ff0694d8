/*
 * Keeps one shared set of cells per worksheet name, each cell held as a Point. Cells are added,
 * checked and removed by worksheet name, row and column. A null worksheet name is ignored by every
 * method. The dictionary is created on the first add, so the check and the removal first handle
 * its absence.
 */
using System.Collections.Generic;
using System.Drawing;

namespace MireMex.Funkcje.Util
{
    public class ListaPrzeliczonychElementow
    {
        private static ListaPrzeliczonychElementow _instance;
        private Dictionary<string, List<Point>> _listaNieDoPrzeliczenia;

        private ListaPrzeliczonychElementow()
        {

        }

        public static ListaPrzeliczonychElementow Instance
        {
            get
            {
                // The single instance is built on first access and reused afterwards.
                return _instance ?? (_instance = new ListaPrzeliczonychElementow());
            }
        }

        public void DodajDoListyNieDoPrzeliczenia(string worksheetName, int row, int column)
        {
            if (worksheetName == null) return;

            if (_listaNieDoPrzeliczenia == null) _listaNieDoPrzeliczenia = new Dictionary<string, List<Point>>();

            if (!_listaNieDoPrzeliczenia.ContainsKey(worksheetName)) _listaNieDoPrzeliczenia.Add(worksheetName, new List<Point>());

            // Row goes into X and column into Y, so (3,5) and (5,3) are different cells.
            Point punkt = new Point(row, column);

            // Duplicates are skipped, so one removal clears the cell.
            if (!_listaNieDoPrzeliczenia[worksheetName].Contains(punkt)) _listaNieDoPrzeliczenia[worksheetName].Add(punkt);            
        }

        public bool JestNaLiscieDoPrzeliczenia(string worksheetName, int row, int column)
        {
            if (worksheetName == null) return false;

            if (_listaNieDoPrzeliczenia == null) return false;

            if (!_listaNieDoPrzeliczenia.ContainsKey(worksheetName)) return false;

            Point punkt = new Point(row, column);

            return _listaNieDoPrzeliczenia[worksheetName].Contains(punkt);
        }

        public void ZdejmijZListyDoPrzeliczenia(string worksheetName, int row, int column)
        {
            // This check returns false for a null name, no dictionary or an unknown worksheet, so
            // the indexing below cannot throw.
            if (!JestNaLiscieDoPrzeliczenia(worksheetName, row, column))
                return;

            Point punkt = new Point(row, column);

            _listaNieDoPrzeliczenia[worksheetName].Remove(punkt);
        }
    }
}
