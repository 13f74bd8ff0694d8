/*
 * An action a plugin offers, with a description, a tag and an icon, all fixed when it is built.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MireMex.Plugins {
	public class WtyczkaAkcja {

		private readonly string _opis;
		/// <summary>
		/// WykonajAkcje takes an action id as a string, which fits with this tag.
		/// </summary>
		private readonly string _tag;
		private readonly Image _ikona;

		#region Właściwości publiczne

		#region PROPERTY Opis

		public string Opis {
			get {
				return _opis;
			}
		}
		#endregion

		#region PROPERTY Tag

		public string Tag {
			get {
				return _tag;
			}
		}
		#endregion

		#region PROPERTY Ikona

		public Image Ikona {
			get {
				return _ikona;
			}
		}
		#endregion
		#endregion

		public WtyczkaAkcja(string opis, string tag, Image ikona) {
			_opis = opis;
			_tag = tag;
			_ikona = ikona;
		}
	}
}
