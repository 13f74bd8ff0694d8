using System.Collections.Generic;

namespace MireMex.Plugins
{
    /// <summary>
    /// Rejestr filtrów importu: filtry instaluje się jak wtyczki (katalog Wtyczki, plik wtyczka.config
    /// z plikDll i klasa); filtrem jest wpis, którego klasa dziedziczy po Filtr.
    /// </summary>
    public class MenadzerFiltrow
    {
        private static MenadzerFiltrow instance = null;
        private readonly List<FiltrInfo> listaFiltrow = new List<FiltrInfo>();

        public static MenadzerFiltrow Instance
        {
            get
            {
                if (instance == null)
                    instance = new MenadzerFiltrow();
                return instance;
            }
        }

        private MenadzerFiltrow()
        {
            foreach (WtyczkaInfo wi in MenadzerWtyczek.Instance.PobierzWszystkie())
                listaFiltrow.Add(new FiltrInfo(wi.UniqueID, wi.KatalogDLL, wi.SciezkaDLL, wi.Klasa));
        }

        public FiltrInfo Pobierz(string nazwa)
        {
            nazwa = nazwa.ToLower();
            foreach (FiltrInfo info in listaFiltrow)
                if (info.Instance != null && info.Instance.NazwaFiltra.ToLower() == nazwa)
                    return info;
            return null;
        }
    }
}
