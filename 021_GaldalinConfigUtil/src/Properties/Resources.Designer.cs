// The strongly-typed accessor of the program's Resources.resx (the .resx is not in the tree: each property
// throws MissingManifestResourceException until GaldalinConfigUtil.Properties.Resources.resources is embedded
// again).
namespace GaldalinConfigUtil.Properties
{
    using System.Globalization;
    using System.Resources;

    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("GaldalinConfigUtil.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static string DetectOtherMachineRunning_Text => ResourceManager.GetString("DetectOtherMachineRunning_Text", Culture);
        internal static string EnterPortNumber_Text => ResourceManager.GetString("EnterPortNumber_Text", Culture);
        internal static string FailedConfigNetwork_Text => ResourceManager.GetString("FailedConfigNetwork_Text", Culture);
        internal static string FailedCreateSQLAlias_text => ResourceManager.GetString("FailedCreateSQLAlias_text", Culture);
        internal static string Form1_Text => ResourceManager.GetString("Form1_Text", Culture);
        internal static string ProvideInfo_Text => ResourceManager.GetString("ProvideInfo_Text", Culture);
        internal static string SQLAliases_Text => ResourceManager.GetString("SQLAliases_Text", Culture);
        internal static string SettingDeleted_Text => ResourceManager.GetString("SettingDeleted_Text", Culture);
    }
}
