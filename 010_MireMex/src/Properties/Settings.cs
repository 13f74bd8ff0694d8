using System.Configuration;

namespace MireMex.Properties
{
    /// <summary>
    /// User settings of the add-in: which collapsible panels the user left collapsed.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default { get { return defaultInstance; } }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool Dialogs_EdytujModel_pInformacjeGorne_Collapsed
        {
            get { return (bool)this["Dialogs_EdytujModel_pInformacjeGorne_Collapsed"]; }
            set { this["Dialogs_EdytujModel_pInformacjeGorne_Collapsed"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool Kontrolki_szProjektowanieModelu_cpListaNazwPoziomow_Collapsed
        {
            get { return (bool)this["Kontrolki_szProjektowanieModelu_cpListaNazwPoziomow_Collapsed"]; }
            set { this["Kontrolki_szProjektowanieModelu_cpListaNazwPoziomow_Collapsed"] = value; }
        }
    }
}
