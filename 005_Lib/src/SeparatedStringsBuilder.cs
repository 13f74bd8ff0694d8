/*
 * Joins strings with a separator placed before every element except the first one added to an
 * empty builder. Constructors given an initial string count as non-empty even if that string is
 * empty, so the first Add then begins with the separator.
 */
using System.Collections.Generic;
using System.Text;

namespace Lib
{
	public class SeparatedStringsBuilder
	{
		private readonly StringBuilder _builder;
		private bool _empty;
		private readonly string _separator;

		public SeparatedStringsBuilder(string separator)
		{
			_builder = new StringBuilder();
			_empty = true;
			_separator = separator;
		}

		public SeparatedStringsBuilder(string separator, string initialString)
		{
			_builder = new StringBuilder();
			_builder.Append(initialString);
			_empty = false;
			_separator = separator;
		}

		public SeparatedStringsBuilder(string separator, string initialString, params object[] args)
		{
			_builder = new StringBuilder();
			_builder.Append(string.Format(initialString, args));
			_empty = false;
			_separator = separator;
		}

		public void Add(string element, params object[] args)
		{
			if (!_empty)
				_builder.Append(_separator);
			// Without args the element is appended as is, so any braces in it stay literal; with
			// args it is treated as a format string.
			_builder.Append(args.Length == 0 ? element : string.Format(element, args));
			_empty = false;
		}

		public void AddRange(IEnumerable<string> elements)
		{
			foreach(string el in elements)
			{
				Add(el);
			}
		}

		public override string ToString()
		{
			return _builder.ToString();
		}
	}
}
