/*
 * Holds the location and class name of an installed filter plug-in and creates the filter from
 * that assembly on first use.
 */
using System.Reflection;

namespace MireMex.Plugins {
    /// <summary>
    /// Klasa przechowująca dane na temat zainstalowanego filtru.
    /// </summary>
    public class FiltrInfo {
        private string uniqueID;
        public string UniqueID { get { return uniqueID; } set { uniqueID = value; } }
        
        private string katalogDLL;
        public string KatalogDLL { get { return katalogDLL; } set { katalogDLL = value; } }

        private string sciezkaDLL;
        public string SciezkaDLL { get { return sciezkaDLL; } set { sciezkaDLL = value; } }

        private string klasa;
        public string Klasa { get { return klasa; } set { klasa = value; } }

        private Filtr instance;
        public Filtr Instance {
            // The assembly at SciezkaDLL is loaded and the class name is resolved
            // case-insensitively. If the created object is not a Filtr, null is returned and the
            // next access tries again; load errors propagate to the caller.
            get {
                if (instance == null) {
                    Assembly a = Assembly.LoadFrom(sciezkaDLL);
                    object o = a.CreateInstance(klasa, true);
                    if (o is Filtr)
                        instance = (Filtr)o;
                }
                return instance;
            }
        }

        public FiltrInfo(string _uniqueID, string _katalogDLL, string _sciezkaDLL, string _klasa) {
            uniqueID = _uniqueID;
            katalogDLL = _katalogDLL;
            sciezkaDLL = _sciezkaDLL;
            klasa = _klasa;
            instance = null;
        }
    }
}
