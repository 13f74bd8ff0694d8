/*
 * Reads data that an Excel workbook carries, driving Excel only through late-bound Reflection
 * calls on the automation object given to RejestrujObiektExcela, which must be registered before
 * any read. Each public read opens the workbook with Otworz, gathers its result, then closes with
 * Zamknij, and shows a progress window meanwhile. OdczytajDaneSkoroszytu joins numbered custom
 * document properties into one Base64 string, unpacks it in Decompress and loads the XML into one
 * shared serializer. OdczytajNazwyArkuszy returns the sheet names instead. The workbook handles
 * and the open flag live in fields, so each read overwrites what the previous one left.
 */
using Lib.Serializer;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using Lib;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;

namespace SolsaVia
{
    public sealed class MenadzerSkoroszytu
    {
        /// <summary>
        /// Created on first access of Menadzer; every caller shares this one instance and its
        /// state.
        /// </summary>
        private static MenadzerSkoroszytu _menadzer;
        public static MenadzerSkoroszytu Menadzer { get { return _menadzer ?? (_menadzer = new MenadzerSkoroszytu()); } }

        /// <summary>
        /// The Excel application object; Otworz takes Workbooks from it and Zamknij calls Quit on
        /// it.
        /// </summary>
        private object _excelApplication;

        private readonly XmlSerializer _daneSkoroszytuXML = new XmlSerializer();
        /// <summary>
        /// Base64 text joined from the custom properties by CzytajWlasciwosci; empty means nothing
        /// was found, and Decompress then does nothing.
        /// </summary>
        private string _daneSkoroszytu = "";
       
        /// <summary>
        /// True when the workbook was already open in Excel before Otworz, so Zamknij leaves the
        /// workbook, Workbooks and Excel untouched.
        /// </summary>
        private bool _czyOtwarty = false;
        /// <summary>
        /// Name or path passed to Otworz. Zamknij returns at once while it is null and sets it back
        /// to null when done, so a second call closes nothing.
        /// </summary>
        private object _fileName;

        private object _workbook;
        private object _workbooks;

        private MenadzerSkoroszytu()
        {
        }

        /// <summary>
        /// Keeps the automation object for all later Excel calls; it is not checked here.
        /// </summary>
        public void RejestrujObiektExcela(Object excel)
        {
            try
            {
                _excelApplication = excel;
            }
            catch (Exception ex)
            {
                string strMsg = "Error: ";
                strMsg += ex.Message;
                strMsg += " Line: " + ex.Source;
                MessageBox.Show(strMsg, "Error");
            }
        }
        
        /// <summary>
        /// Otwiera skoroszyt, jeżeli jest już otwarty to pobiera z niego dane.
        /// </summary>
        /// <param name="strFileName">Nazwa skoroszytu</param>
        private void Otworz(string strFileName)
        {
            _fileName = strFileName;
            _workbooks = Reflection.GetProperty(_excelApplication, "Workbooks");
            int count = Convert.ToInt32(Reflection.GetProperty(_workbooks, "Count"));

            // Excel collections are 1-based, so the loop runs from 1 to Count inclusive.
            for (int i = 1; i <= count; i++)
            {
                object curWorkbook = Reflection.GetItem(_workbooks, i);
                object curName = Reflection.GetProperty(curWorkbook, "Name");
                object curFullName = Reflection.GetProperty(curWorkbook, "FullName");
                // Matches on the workbook Name, which holds no folder, or on its FullName, so a
                // full path also matches the open workbook at that path.
                if (!curName.ToString().Equals(_fileName) &&
                    !string.Equals(Convert.ToString(curFullName), strFileName, StringComparison.OrdinalIgnoreCase)) continue;

                _workbook = curWorkbook;
                _czyOtwarty = true;
                return;
            }

            // The workbook was not found among the open ones, so it is opened here and flagged so
            // that Zamknij closes it again. Workbooks.Open gets the file name and Missing for its
            // fourteen other optional parameters.
            _czyOtwarty = false;
            _workbook = Reflection.InvokeMethod(_workbooks, "Open",
                                                _fileName,
                                                Missing.Value,
                                                Missing.Value,
                                                Missing.Value,
                                                Missing.Value,
                                                Missing.Value,
                                                Missing.Value,
                                                Missing.Value,
                                                Missing.Value,
                                                Missing.Value,
                                                Missing.Value,
                                                Missing.Value,
                                                Missing.Value,
                                                Missing.Value,
                                                Missing.Value);
        }

        private void Zamknij()
        {
            if (_czyOtwarty) return;
            if (_fileName == null) return;

            try
            {
                // Closes without saving (SaveChanges false), with the file name as second
                // argument. Each close step has its own try, so a failure is logged and the next
                // step still runs.
                Reflection.InvokeMethod(_workbook, "Close", false, _fileName, Type.Missing);
            }
            catch (Exception e)
            {
                PlikLogu.ZapiszWyjatek(e);
            }

            try
            {
                Reflection.InvokeMethod(_workbooks, "Close");
            }
            catch (Exception e)
            {
                PlikLogu.ZapiszWyjatek(e);
            }
            
            try
            {
                Reflection.InvokeMethod(_excelApplication, "Quit");
            }
            catch (Exception e)
            {
                PlikLogu.ZapiszWyjatek(e);
            }
            
            // Forces a collection and waits for finalizers to release the COM wrappers the calls
            // above left behind.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            _fileName = null;
        }

        private void CzytajWlasciwosci()
        {
            // Any failure while reading ends the loop silently and keeps only the pairs read
            // before it. This includes a repeated property name, which makes Add throw.
            var dict = new Dictionary<string, string>();
            try
            {
                object properties = Reflection.GetProperty(_workbook, "CustomDocumentProperties");
                int count = Convert.ToInt32(Reflection.GetProperty(properties, "Count"));
                for (int i = 1; i <= count; i++)
                {
                    object p = Reflection.GetItem(properties, i);
                    object name = Reflection.GetProperty(p, "Name");
                    object value = Reflection.GetProperty(p, "Value");
                    dict.Add(name.ToString(), value.ToString());
                }
            }
            catch
            {
            }

            _daneSkoroszytu = "";
            
            int j = 0;
            // Parts are joined from index 0 up to the first missing index: with Ixdavel_0,
            // Ixdavel_1 and Ixdavel_3, only parts 0 and 1 are used.
            while (dict.ContainsKey("Ixdavel_" + j))
            {
                _daneSkoroszytu += dict["Ixdavel_" + j];
                j++;
            }
            // The IxdavelMireMex_ series is read only when the Ixdavel_ series gave
            // nothing.
            if (_daneSkoroszytu != "") return;

            j = 0;
            while (dict.ContainsKey("IxdavelMireMex_" + j))
            {
                _daneSkoroszytu += dict["IxdavelMireMex_" + j];
                j++;
            }
        }

        private List<string> PobierzListeNazwArkuszy()
        {
            // On a failure the names read so far are returned, in the workbook's sheet order.
            var lista = new List<string>();
            try
            {
                object curSheet;
                object curSheetName;

                object sheets = Reflection.GetProperty(_workbook, "Sheets");
                int count = Convert.ToInt32(Reflection.GetProperty(sheets, "Count"));

                for (int i = 1; i <= count; i++)
                {
                    curSheet = Reflection.GetItem(sheets, i);
                    curSheetName = Reflection.GetProperty(curSheet, "Name");
                    var nazwaArkusza = curSheetName.ToString();
                    lista.Add(nazwaArkusza);
                }
            }
            catch
            {

            }

            return lista;
        }

        /// <summary>
        /// Expects Base64 of a 4-byte little-endian uncompressed length followed by a GZip stream;
        /// an empty string leaves the serializer empty.
        /// </summary>
        private void Decompress()
        {
            if (_daneSkoroszytu == "") return;

            byte[] data = Convert.FromBase64String(_daneSkoroszytu);
            using (var ms = new MemoryStream())
            {
                // The header gives the buffer size; a negative value makes the array allocation
                // throw, which OdczytajDaneSkoroszytu turns into null.
                int uncompressedSize = BitConverter.ToInt32(data, 0);
                // Only the bytes after the header go into the stream, and Position is reset so
                // GZip reads them from the start.
                ms.Write(data, 4, data.Length - 4);
                byte[] buffer = new byte[uncompressedSize];
                ms.Position = 0;
                using (var gzip = new GZipStream(ms, CompressionMode.Decompress))
                {
                    // Read is repeated until the buffer is full or the stream ends.
                    int offset = 0, read;
                    // If the stream ends early, the rest of the buffer stays zero bytes and is
                    // still decoded as UTF-8.
                    while (offset < buffer.Length && (read = gzip.Read(buffer, offset, buffer.Length - offset)) > 0)
                        offset += read;
                }

                _daneSkoroszytuXML.LoadXml(Encoding.UTF8.GetString(buffer));
            }
        }

        /// <summary>
        /// Any exception returns null, so null means the workbook's data could not be read.
        /// </summary>
        public XmlSerializer OdczytajDaneSkoroszytu(string strFileName)
        {
            // The same serializer is returned each time, so this clears the previous result, also
            // for any caller still holding it.
            _daneSkoroszytuXML.RemoveAll();
            var wnd = new PasekPostepu("Odczytywanie danych skoroszytu", 1);
            // Four steps in the try plus one in finally make up the five steps.
            wnd.NoOfSteps = 5;
            wnd.Show();

            try
            {
                wnd.PerformStep();
                Otworz(strFileName);
                wnd.PerformStep();
          
                CzytajWlasciwosci();
            
                wnd.PerformStep();
                Decompress();
             
                wnd.PerformStep();
                  
            }
            catch
            {
                // The finally block still runs before null is returned.
                return null;
            }
            finally
            {
                // Runs after a failure too, so the workbook and application are not left open.
                Zamknij();
                wnd.PerformStep();
                wnd.Close();
            }

            return _daneSkoroszytuXML;
        }

        public List<string> OdczytajNazwyArkuszy(string strFileName)
        {
            var wnd = new PasekPostepu("Pobieranie listy arkuszy skoroszytu", 1);
            // Three steps in the try and one in finally make four.
            wnd.NoOfSteps = 4;
            wnd.Show();

            try
            {
                wnd.PerformStep();
                Otworz(strFileName);
                wnd.PerformStep();

                var lista = PobierzListeNazwArkuszy();

                wnd.PerformStep();
                // Reached only when everything before it succeeds; an exception skips it, and the
                // method returns null after finally.
                Zamknij();

                return lista;
            }
            catch
            {
            }
            finally
            {
                wnd.PerformStep();
                wnd.Close();
            }

            return null;
        }
    }
}
