// Stand-in for LumenWorks' CSV reader (LumenWorks.Framework.IO.Csv.CsvReader): hands the parsing
// on to the NuGet package CsvHelper. Only the members the add-in calls.
using System;
using System.Globalization;
using System.IO;
using CsvHelper;
using CsvHelper.Configuration;

namespace LumenWorks.Framework.IO.Csv
{
	public class CsvReader : IDisposable
	{
		private readonly CsvParser _parser;
		private readonly bool _naglowki;
		private bool _rozpoczete;
		private string[] _naglowek = new string[0], _pierwszy, _rekord;
		private int _liczbaPol;

		public CsvReader(TextReader reader, bool hasHeaders, char delimiter)
		{
			CsvConfiguration konfiguracja = new CsvConfiguration(CultureInfo.InvariantCulture) { Delimiter = delimiter.ToString(), HasHeaderRecord = hasHeaders, BadDataFound = null };
			_parser = new CsvParser(reader, konfiguracja);
			_naglowki = hasHeaders;
		}

		/// <summary>The first line (the header, where there is one) is read at the first use.</summary>
		private void Rozpocznij()
		{
			if (_rozpoczete) return;
			_rozpoczete = true;
			if (!_parser.Read()) return;
			string[] rekord = _parser.Record;
			_liczbaPol = rekord.Length;
			if (_naglowki) _naglowek = rekord; else _pierwszy = rekord;
		}

		/// <summary>Number of fields of the first line.</summary>
		public int FieldCount { get { Rozpocznij(); return _liczbaPol; } }

		public string[] GetFieldHeaders() { Rozpocznij(); return _naglowek; }

		public bool ReadNextRecord()
		{
			Rozpocznij();
			if (_pierwszy != null)
			{
				_rekord = _pierwszy;
				_pierwszy = null;
				return true;
			}
			_rekord = _parser.Read() ? _parser.Record : null;
			return _rekord != null;
		}

		public string this[int field] { get { return _rekord[field]; } }

		public void Dispose() { _parser.Dispose(); }
	}
}
