/*
 * A named ETL process offered by a plugin, holding its owning plugin, a description and a tag.
 */
namespace MireMex.Plugins {
	public class WtyczkaProcesETL {

		private readonly string _opis;
		private readonly string _tag;
		private readonly Wtyczka _wtyczka;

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

		#region PROPERTY Wtyczka

		public Wtyczka Wtyczka {
			get {
				return _wtyczka;
			}
		}
		#endregion
		#endregion

		public WtyczkaProcesETL(Wtyczka wtyczka, string opis, string tag) {
			_wtyczka = wtyczka;
			_opis = opis;
			_tag = tag;
		}

		/// <summary>
		/// Gives, for example, "Plugin - Import" for plugin name "Plugin" and description "Import";
		/// it throws when the plugin is null.
		/// </summary>
		public override string ToString() {
			return _wtyczka.NazwaWtyczki + " - " + _opis;
		}
	}
}
