namespace Lib
{
	/// <summary>
	/// Klasa służąca do przechowywania wartości w obiektach ComboBoxów, CheckedListBoxów i ListBoxów.
	/// </summary>
	public class IdValue
	{
		private int _id;
		private string _val;

		public int Id
		{
			get { return _id; }
			set { _id = value; }
		}
		public string Value
		{
			get { return _val; }
			set { _val = value; }
		}

		public IdValue()
		{
		}

		/// <summary>
		/// Inicjalizuje obiekt IdValue
		/// </summary>
		/// <param name="id">Unikalna wartość identyfikująca</param>
		/// <param name="value">Wartość wyświetlana w polu combo, list lub innym</param>
		public IdValue(int id, string value)
		{
			this._id = id;
			this._val = value;
		}

		/// <summary>
		/// Zwraca jako domyślny tekst wartość zdefiniowaną w polu Value
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return this._val;
		}

		/// <summary>
		/// Funkcja Equals porównuje obecna instancję z obiektem obj
		/// i zwraca true jeżeli się pokrywają.
		/// </summary>
		/// <param name="obj">Obiekt z którym należy wykonać porównanie.</param>
		/// <returns>True / False</returns>
		public override bool Equals(object obj)
		{
			if (!(obj is IdValue))
				return false;

			return ((IdValue)obj)._id == this._id;
		}

	}
}
