/*
 * Abstract base for a plugin. A subclass gives its name, its actions and ETL processes, runs an
 * action by id or a ribbon control by name, and creates, runs and edits consolidation scripts as
 * XML nodes. The base class only stores the DLL path and class name as set by the caller.
 */
using System.Collections.Generic;
using System.Xml;

using MireMex.Plugins.Model;
using MireMex.Model.Serwery;
using Lib.Serializer;

namespace MireMex.Plugins {
	public abstract class Wtyczka {
		#region Pola prywatne
		private string _sciezkaDll;
		private string _klasa;
		#endregion

		#region Właściwości abstrakcyjne

		public abstract string NazwaWtyczki { get; }
		public abstract List<WtyczkaAkcja> ListaAkcji { get; }
		public abstract List<WtyczkaProcesETL> ListaProcesowETL { get; }
		public abstract void WykonajAkcje(string idAkcji);
		public abstract void RibbonAction(string controlName);
		public abstract bool DostepnaDoKonsolidacji { get; }
		/// <summary>
		/// Builds the script node for the chosen ETL process; WykonajKonsolidacje and
		/// EdytujKonsolidacje take such a node back together with its serializer.
		/// </summary>
		public abstract XmlNode UtworzKonsolidacje(WtyczkaProcesETL procesETL);
		public abstract void WykonajKonsolidacje(XmlSerializer doc, XmlNode skrypt);
		public abstract XmlNode EdytujKonsolidacje(XmlSerializer doc, XmlNode skrypt);

		#endregion

		#region Właściwości publiczne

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
		#endregion
	}
}
