/*
 * Holds the version strings used in user messages and package names. There are two bare
 * app-version numbers that the Hotfix 2 packages install, plus display labels for each detected
 * release. Some labels add a qualifier such as V1 or V2 where releases share one build number.
 */
namespace Hotfix.R75.Dll
{
    public class VersionNames
    {
        /// <summary>
        /// These equal the file versions of EpAdmin.exe and GaldalinEngagement.exe in the matching
        /// Hotfix 2 subpackages, and CustomPackageFactory embeds them in the package name.
        /// </summary>
        public const string R75Q3_Hotfix2_AppVersion = "7.5.100.1203";
        public const string R75Q4_Hotfix2_AppVersion = "7.5.100.1223";

        public const string R6X = "6.x";
        public const string R70 = "7.0";
        public const string R71 = "7.1";
        public const string R72 = "7.2";
        public const string R75Q2 = "7.5.100.1192 (July 2016)";
        public const string R75Q3 = "7.5.100.1200 (September 2016)";
        public const string R75Q3_Hotfix1 = "7.5.100.1202 (September 2016 with February 2017 hotfix)";
        public const string R75Q3_Hotfix2 = "7.5.100.1203 (September 2016 with March 2017 hotfix)";
        public const string R75Q4_V1 = "7.5.100.1220 (December 2016 V1)";
        public const string R75Q4_V2 = "7.5.100.1220 (December 2016 V2)";
        /// <summary>
        /// R75Q4_V1orV2 is used only in ScenarioMessages.ApplicableOnlyTo, while the next label is
        /// used for the Admin-or-TS-database scenario's apply message.
        /// </summary>
        public const string R75Q4_V1orV2 = "7.5.100.1220 (December 2016 V1 or V2)";
        public const string R75Q4_V1orV2_AdminOrTSDatabase = "7.5.100.1220 (December 2016)";
        public const string R75Q4_Hotfix1 = "7.5.100.1222 (December 2016 with February 2017 hotfix)";
        public const string R75Q4_Hotfix2 = "7.5.100.1223 (December 2016 with March 2017 hotfix)";
    }
}
