/*
 * Describes an installed plugin: its id, whether it handles the ribbon and the Xelfin tab, where
 * its DLL is and which class to create. The plugin object is created the first time Instance is
 * read and is then reused.
 */
using System.Reflection;

namespace MireMex.Plugins {
	public class WtyczkaInfo {

		private string _uniqueID;
		private bool _posiadaObslugeRibbona;
		private bool _pokazNaZakladceXelfina;
		private string _katalogDll;
		private string _sciezkaDll;
		private string _klasa;
		private Wtyczka _instance;

		#region Właściwości publiczne

		#region PROPERTY UniqueID
		public string UniqueID {
			get {
				return _uniqueID;
			}
			set {
				_uniqueID = value;
			}
		}
		#endregion

		#region PROPERTY PosiadaObslugeRibbona
		public bool PosiadaObslugeRibbona {
			get {
				return _posiadaObslugeRibbona;
			}
			set {
				_posiadaObslugeRibbona = value;
			}
		}
		#endregion

		#region PROPERTY PokazNaZakladceXelfina
		public bool PokazNaZakladceXelfina {
			get {
				return _pokazNaZakladceXelfina;
			}
			set {
				_pokazNaZakladceXelfina = value;
			}
		}
		#endregion

		#region PROPERTY KatalogDLL
		public string KatalogDLL {
			get {
				return _katalogDll;
			}
			set {
				_katalogDll = value;
			}
		}
		#endregion

		#region PROPERTY SciezkaDLL
		public string SciezkaDLL {
			get {
				return _sciezkaDll;
			}
			set {
				_sciezkaDll = value;
			}
		}
		#endregion

		#region PROPERTY Klasa
		public string Klasa {
			get {
				return _klasa;
			}
			set {
				_klasa = value;
			}
		}
		#endregion

		#region PROPERTY Instance
		/// <summary>
		/// Loads the assembly from SciezkaDLL and creates Klasa, matching the type name without
		/// regard to case. If the type is not found or is not a Wtyczka, the result is null and
		/// nothing is cached, so the next read tries loading again. KatalogDLL is not used here.
		/// </summary>
		public Wtyczka Instance {
			get {
				if (_instance != null)
					return _instance;

				Assembly assm = Assembly.LoadFrom(_sciezkaDll);
				// CreateInstance returns null rather than throwing when the type name is not
				// found; the is-check below then leaves _instance null.
				object obj = assm.CreateInstance(_klasa, true);
				if (obj is Wtyczka)
					_instance = (Wtyczka)obj;
				return _instance;
			}
		}
		#endregion
		#endregion
		public WtyczkaInfo(string uniqueID, bool posiadaObslugeRibbona, bool pokazNaZakladceXelfina, string katalogDll, string sciezkaDll, string klasa) {
			_uniqueID = uniqueID;
			_posiadaObslugeRibbona = posiadaObslugeRibbona;
			_pokazNaZakladceXelfina = pokazNaZakladceXelfina;
			_katalogDll = katalogDll;
			_sciezkaDll = sciezkaDll;
			_klasa = klasa;
			_instance = null;
		}
	}
}
