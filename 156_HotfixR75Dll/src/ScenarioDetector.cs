/*
 * Maps a deployment signature to a Scenario. A signature with no flags, or with an empty WMorAdmin
 * product version, counts as not installed. Otherwise that product version picks the path: two
 * exact versions get a detailed check of the library, trial balance and admin file versions, and
 * any other version is classified by its major and minor numbers alone. The single-signature
 * overload can be forced to a given scenario by a registry string, and the array overload ignores
 * that override.
 */
namespace Hotfix.R75.Dll
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Infrastructure.Helpers;
    using Infrastructure.Scenarios;

    public class ScenarioDetector : IScenarioDetector<ICustomDeploymentSignature, Scenario>
    {
        //Constants:
        public static Version R75Q4_1220 = new Version("7.5.100.1220");
        /// <summary>
        /// Both constants are compared by value equality against WMorAdmin to choose which detailed
        /// check runs.
        /// </summary>
        public static Version R75Q2Q3_1192 = new Version("7.5.100.1192");

        private readonly bool _allowOverride;
        /// <summary>
        /// The registry value is read once, when each detector is constructed, so later registry
        /// changes are not seen by that instance.
        /// </summary>
        private readonly string _overrideScenarioString = RegistryHelper.GetStringSafely(RegistryHelper.HKLM_WM, "Hotfix_R75_ScenarioDetectorOverride", string.Empty);

        public ScenarioDetector(bool allowOverride)
        {
            _allowOverride = allowOverride;
        }

        // Implementation of IScenarioDetector<ICustomDeploymentSignature, Scenario>
        public Scenario DetectScenario(ICustomDeploymentSignature ds)
        {
            // The override applies only when allowed and non-empty. The string is parsed without
            // regard to case, so "r75q2" gives R75Q2. Text that does not parse returns
            // Unidentified instead of falling back to detection.
            if (_allowOverride && !string.IsNullOrEmpty(_overrideScenarioString))
            {
                Scenario overrideScenario;
                if (!Enum.TryParse(_overrideScenarioString, true, out overrideScenario))
                    return Scenario.Unidentified;

                return overrideScenario;
            }

            return DetectLocalScenario(ds);
        }

        // Implementation of IScenarioDetector<ICustomDeploymentSignature, Scenario>
        public Scenario[] DetectScenario(IEnumerable<ICustomDeploymentSignature> signatures)
        {
            // Goes straight to local detection and so never applies the override. It returns one
            // result per signature, in input order.
            return signatures.Select(DetectLocalScenario).ToArray();
        }

        private Scenario DetectLocalScenario(ICustomDeploymentSignature ds)
        {
            // This check runs first, so the version comparisons below only ever see an installed
            // product.
            if (!ds.Flags.Anything || ds.ProductVersions.WMorAdmin == VersionHelper.EmptyVersion)
                return Scenario.EngagementNotInstalled;

            if (ds.ProductVersions.WMorAdmin == R75Q4_1220)
                return DetectVersionR75Q4(ds);
            if (ds.ProductVersions.WMorAdmin == R75Q2Q3_1192)
                return DetectVersionR75Q2Q3(ds);

            return DetectOtherVersions(ds.ProductVersions.WMorAdmin);
        }

        /// <summary>
        /// Interpert scenario inside R75Q4 1220 version.
        /// </summary>
        private static Scenario DetectVersionR75Q4(ICustomDeploymentSignature ds)
        {
            // Any other product version returns Unidentified.
            if (ds.ProductVersions.WMorAdmin == R75Q4_1220)
            {
                //NOTE: DO NOT CHANGE THE ORDER OF THIS CONDITION!
                if (ds.Galdalin_CommonLibrary_FileVersion >= new Version("7.5.100.1225"))
                    return Scenario.R75Q4_Future;

                // The tests run from the newest library version down. The >= test above catches
                // everything from 7.5.100.1225 up, so these equality tests only see lower
                // versions. Both 1223 and 1224 give R75Q4_Hotfix2.
                if (ds.Galdalin_CommonLibrary_FileVersion == new Version("7.5.100.1224"))
                    return Scenario.R75Q4_Hotfix2;
                if (ds.Galdalin_CommonLibrary_FileVersion == new Version("7.5.100.1223"))
                    return Scenario.R75Q4_Hotfix2;

                if (ds.Galdalin_CommonLibrary_FileVersion == new Version("7.5.100.1222"))
                    return Scenario.R75Q4_Hotfix1;

                if (ds.Galdalin_CommonLibrary_FileVersion == new Version("7.5.100.1221"))
                {
                    // Trial balance 75.100.5.1226 gives R75Q4_Future, while 75.100.5.1225 or lower
                    // gives R75Q4_V2.
                    if (ds.Galdalin_TrialBalance_BL_FileVersion > new Version("75.100.5.1225"))
                        return Scenario.R75Q4_Future;
                    return Scenario.R75Q4_V2;
                }

                if (ds.Galdalin_CommonLibrary_FileVersion == R75Q4_1220)
                {
                    // A workstation or TSClient is judged by its trial balance version. For
                    // example, 75.100.5.1223 gives V2, 1226 gives Future, and anything below 1220
                    // gives Unidentified. Without either flag, the trial balance version is not
                    // looked at.
                    if (ds.Flags.WMWorkstation || ds.Flags.TSClient)
                    {
                        if (ds.Galdalin_TrialBalance_BL_FileVersion == new Version("75.100.5.1220"))
                            return Scenario.R75Q4_V1;
                        if (ds.Galdalin_TrialBalance_BL_FileVersion >= new Version("75.100.5.1221") && ds.Galdalin_TrialBalance_BL_FileVersion <= new Version("75.100.5.1225"))
                            return Scenario.R75Q4_V2;
                        if (ds.Galdalin_TrialBalance_BL_FileVersion > new Version("75.100.5.1225"))
                            return Scenario.R75Q4_Future;
                        return Scenario.Unidentified;
                    }
                    return Scenario.R75Q4_V1orV2_AdminOrTSDatabase;
                }
            }

            // Also reached for library versions below 7.5.100.1220.
            return Scenario.Unidentified;
        }

        private static Scenario DetectVersionR75Q2Q3(ICustomDeploymentSignature ds)
        {
            if (ds.ProductVersions.WMorAdmin == R75Q2Q3_1192)
            {
                // Galdalin.CommonLibrary.dll: 
                if (ds.Galdalin_CommonLibrary_FileVersion >= new Version("7.5.100.1205"))
                    return Scenario.R75Q3_Future;
                if (ds.Galdalin_CommonLibrary_FileVersion == new Version("7.5.100.1204"))
                    return Scenario.R75Q3_Hotfix2;
                if (ds.Galdalin_CommonLibrary_FileVersion == new Version("7.5.100.1203"))
                    return Scenario.R75Q3_Hotfix2;
                if (ds.Galdalin_CommonLibrary_FileVersion == new Version("7.5.100.1202"))
                    return Scenario.R75Q3_Hotfix1;
                // Library versions 7.5.100.1193 through 1199 match none of these tests and end as
                // Unidentified.
                if (ds.Galdalin_CommonLibrary_FileVersion >= new Version("7.5.100.1200") && ds.Galdalin_CommonLibrary_FileVersion <= new Version("7.5.100.1201"))
                    return Scenario.R75Q3;
                // At the base library version, TSDatabaseOnly wins. Otherwise the result is R75Q2
                // only when neither the trial balance version exceeds 75.100.5.1192 nor the admin
                // file version exceeds 7.5.100.1192. For example, an admin file version of
                // 7.5.100.1195 gives R75Q3.
                if (ds.Galdalin_CommonLibrary_FileVersion == new Version("7.5.100.1192"))
                {
                    // x-Admin-only:
                    if (ds.Flags.TSDatabaseOnly)
                        return Scenario.R75Q2orQ3_TSDatabaseOnly;

                    // Workstation/Admin-full: Ignore TB.BL for Admin-full.
                    if (!(ds.Galdalin_TrialBalance_BL_FileVersion > new Version("75.100.5.1192")
                          || ds.EpAdmin_FileVersion > new Version("7.5.100.1192")))
                        return Scenario.R75Q2;
                    return Scenario.R75Q3;
                }
            }

            return Scenario.Unidentified;
        }

        private static Scenario DetectOtherVersions(Version productVersionWMorAdmin)
        {
            // Only Major and Minor are read. A 7.5 product version other than the two constants,
            // such as 7.5.100.1300, matches nothing here and gives Unidentified, while major 6
            // with any minor gives R6X.
            if (productVersionWMorAdmin.Major == 7 && productVersionWMorAdmin.Minor == 2)
                return Scenario.R72;
            if (productVersionWMorAdmin.Major == 7 && productVersionWMorAdmin.Minor == 1)
                return Scenario.R71;
            if (productVersionWMorAdmin.Major == 7 && productVersionWMorAdmin.Minor == 0)
                return Scenario.R70;
            if (productVersionWMorAdmin.Major == 6)
                return Scenario.R6X;
            if (productVersionWMorAdmin.Major == 2017)
                return Scenario.R2017_WorkInProgress;

            return Scenario.Unidentified;
        }
    }
}
