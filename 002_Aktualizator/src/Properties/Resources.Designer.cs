namespace Aktualizator.Properties
{
    /// <summary>
    /// Tabele języka programu (lang_pl, lang_de, lang_en) z Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get { return resourceMan ?? (resourceMan = new System.Resources.ResourceManager("Aktualizator.Properties.Resources", typeof(Resources).Assembly)); }
        }

        internal static string lang_pl
        {
            get { return ResourceManager.GetString("lang_pl"); }
        }

        internal static string lang_de
        {
            get { return ResourceManager.GetString("lang_de"); }
        }

        internal static string lang_en
        {
            get { return ResourceManager.GetString("lang_en"); }
        }
    }
}
