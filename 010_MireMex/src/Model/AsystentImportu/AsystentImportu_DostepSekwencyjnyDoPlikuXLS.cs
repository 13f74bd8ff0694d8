using System;

namespace MireMex.Model.AsystentImportu
{
    /// <summary>
    /// Sekwencyjny odczyt aktywnego arkusza skoroszytu Excela (kolumny 0..maksymalnyIndeksKolumny), jak w FiltrSekwencyjnyXLS.
    /// Wartości arkusza pobierane są jednorazowo przy otwarciu; puste wiersze są pomijane.
    /// </summary>
    internal class AsystentImportu_DostepSekwencyjnyDoPlikuXLS : AsystentImportu_DostepSekwencyjnyDoPliku
    {
        readonly string _fileName;
        readonly bool _saNaglowkiKolumn;
        readonly int _maksymalnyIndeksKolumny;
        object _workbook;
        object[,] _dane;
        int _iloscWierszy;
        int _wiersz;

        public AsystentImportu_DostepSekwencyjnyDoPlikuXLS(string fileName, bool saNaglowkiKolumn, int maksymalnyIndeksKolumny)
        {
            _fileName = fileName;
            _saNaglowkiKolumn = saNaglowkiKolumn;
            _maksymalnyIndeksKolumny = maksymalnyIndeksKolumny;
        }

        public override bool Open()
        {
            try
            {
                if (!ModulStartowy.Connector.OpenWorkBook(_fileName, true)) return false;
                _workbook = ModulStartowy.Connector.GetActiveWorkBook();
                object worksheet = ModulStartowy.Connector.GetActiveWorkSheet();
                ExcelConnector.ExcelArea usedRange = ModulStartowy.Connector.GetUsedRange(worksheet);
                _iloscWierszy = usedRange.Rows - (_saNaglowkiKolumn ? 1 : 0);
                _dane = _iloscWierszy <= 0 ? null : ModulStartowy.Connector.GetValuesWorksheet(worksheet, new ExcelConnector.ExcelArea(
                    ModulStartowy.Connector.RCNames, usedRange.Worksheet, _saNaglowkiKolumn ? 2 : 1, 1, _iloscWierszy, _maksymalnyIndeksKolumny + 1));
                _wiersz = 0;
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        public override bool ReadNextRecord()
        {
            while (_dane != null && ++_wiersz <= _iloscWierszy)
            {
                for (int i = 0; i <= _maksymalnyIndeksKolumny; i++)
                    if (this[i] != null) return true;
            }
            return false;
        }

        public override void Close()
        {
            ModulStartowy.Connector.CloseWorkbook(_workbook, false);
        }

        public override bool Rewind()
        {
            _wiersz = 0;
            return true;
        }

        public override string this[int index]
        {
            get
            {
                // Tablica wartości jest indeksowana od 1.
                object v = null;
                try { v = _dane[_wiersz, index + 1]; }
                catch { }
                return v == null || v == Type.Missing || v == DBNull.Value || v.ToString() == "" ? null : v.ToString();
            }
        }
    }
}
