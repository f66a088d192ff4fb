/*
 * Builds hand-made deployment signatures, one public method for each kind of installation:
 * workstation, TSClient, admin full or admin workstation with or without TSDatabase, TSDatabase
 * only, and nothing installed. Most public methods choose the flags and product versions and pass
 * them to one of three private builders. Those builders turn the file version strings into Version
 * objects with VersionHelper.MakeVersionFromString. MakeTsDatabase and MakeEngagementNotInstalled
 * build their signature directly instead.
 */
namespace Hotfix.R75.Dll
{
    using System;

    using Infrastructure.Helpers;
    using Infrastructure.Mocks;
    using Infrastructure.Scenarios; 

    public class CustomDeploymentSignatureMockFactory
    {
        /// <summary>
        /// Sets the WM and TB product versions to the same value and leaves the Admin product
        /// version and the admin file version unset.
        /// </summary>
        public static CustomDeploymentSignature MakeWMWorkstation(string commonLibrary, string trialBalanceBl, Version productVersion)
        {
            return MakeWMOnly(commonLibrary,
                               trialBalanceBl,
                               new MockDeploymentFlags { WMWorkstation = true },
                               new MockProductVersions { WM = productVersion, TB = productVersion });
        }

        /// <summary>
        /// The WMWorkstation flag is set before the loop, so a call with no flags still gives a
        /// workstation. Flags are only ever switched on, so repeated values do no harm, and enum
        /// values other than the four tested below are ignored.
        /// </summary>
        public static CustomDeploymentSignature MakeWMWithAdmin(string commonLibrary, string trialBalanceBl, Version productVersion, params DeploymentFlagEnum[] deploymentFlagEnums)
        {
            DeploymentFlags flags = new MockDeploymentFlags { WMWorkstation = true };

            foreach (DeploymentFlagEnum flagEnum in deploymentFlagEnums)
            {
                if (flagEnum == DeploymentFlagEnum.WMWorkstation)
                    flags.WMWorkstation = true;

                if (flagEnum == DeploymentFlagEnum.TSClient)
                    flags.TSClient = true;

                if (flagEnum == DeploymentFlagEnum.AdminFull)
                    flags.AdminFull = true;

                if (flagEnum == DeploymentFlagEnum.AdminWorkstation)
                    flags.AdminWorkstation = true;
            }

            // Unlike MakeWMWorkstation, the product versions also include Admin, so all three
            // carry productVersion.
            return MakeWMwithAdmin(commonLibrary, trialBalanceBl, flags, new MockProductVersions { WM = productVersion, TB = productVersion, Admin = productVersion });
        }

        /// <summary>
        /// Same versions as MakeWMWorkstation; only the flag differs.
        /// </summary>
        public static CustomDeploymentSignature MakeTsClient(string commonLibrary, string trialBalanceBl, Version productVersion)
        {
            return MakeWMOnly(commonLibrary,
                               trialBalanceBl,
                               new MockDeploymentFlags { TSClient = true },
                               new MockProductVersions { WM = productVersion, TB = productVersion });
        }

        /// <summary>
        /// The trial balance file version stays unset, and only the Admin product version is filled
        /// in by MakeAdminOnly.
        /// </summary>
        public static CustomDeploymentSignature MakeAdminFull(string commonLibrary, string epAdmin, Version productVersion)
        {
            return MakeAdminOnly(commonLibrary,
                                  epAdmin,
                                  new MockDeploymentFlags { AdminFull = true },
                                  productVersion);
        }

        /// <summary>
        /// Adds TSDatabase on top of AdminFull, giving a signature with two flags set.
        /// </summary>
        public static CustomDeploymentSignature MakeAdminFullWithTSDatabase(string commonLibrary, string epAdmin, Version productVersion)
        {
            return MakeAdminOnly(commonLibrary,
                                  epAdmin,
                                  new MockDeploymentFlags { AdminFull = true, TSDatabase = true },
                                  productVersion);
        }


        /// <summary>
        /// Same as MakeAdminFull but with the AdminWorkstation flag.
        /// </summary>
        public static CustomDeploymentSignature MakeAdminWorkstation(string commonLibrary, string epAdmin, Version productVersion)
        {
            return MakeAdminOnly(commonLibrary,
                                  epAdmin,
                                  new MockDeploymentFlags { AdminWorkstation = true },
                                  productVersion);
        }

        public static CustomDeploymentSignature MakeAdminWorkstationWithTSDatabase(string commonLibrary, string epAdmin, Version productVersion)
        {
            return MakeAdminOnly(commonLibrary,
                                  epAdmin,
                                  new MockDeploymentFlags { AdminWorkstation = true, TSDatabase = true },
                                  productVersion);
        }   
        
        /// <summary>
        /// Starts from the default flags and versions and clears them, so TSDatabase is the only
        /// flag set. The WM product version is set rather than Admin, and neither the trial balance
        /// nor the admin file version is filled in.
        /// </summary>
        public static CustomDeploymentSignature MakeTsDatabase(string commonLibrary, Version productVersion)
        {
            CustomDeploymentSignature payload = new CustomDeploymentSignature();
            payload.Flags.ClearAll();
            payload.Flags.TSDatabase = true;
            payload.ProductVersions.ClearAll();
            payload.ProductVersions.WM = productVersion;
            payload.Galdalin_CommonLibrary_FileVersion = VersionHelper.MakeVersionFromString(commonLibrary);
            return payload;
        }

        /// <summary>
        /// Cleared flags and product versions with no file versions set.
        /// </summary>
        public static CustomDeploymentSignature MakeEngagementNotInstalled()
        {
            CustomDeploymentSignature payload = new CustomDeploymentSignature();
            payload.Flags.ClearAll();
            payload.ProductVersions.ClearAll();
            return payload;
        }

        /// <summary>
        /// Replaces the whole Flags and ProductVersions objects with the mocks passed in rather
        /// than clearing the defaults first.
        /// </summary>
        private static CustomDeploymentSignature MakeWMOnly(string commonLibrary, string trialBalanceBl, DeploymentFlags flags, ProductVersions productVersions)
        {
            return new CustomDeploymentSignature
            {
                Flags = flags,
                ProductVersions = productVersions,
                Galdalin_CommonLibrary_FileVersion = VersionHelper.MakeVersionFromString(commonLibrary),
                Galdalin_TrialBalance_BL_FileVersion = VersionHelper.MakeVersionFromString(trialBalanceBl)
            };
        }

        private static CustomDeploymentSignature MakeWMwithAdmin(string commonLibrary, string trialBalanceBl, DeploymentFlags flags, ProductVersions productVersions)
        {
            return new CustomDeploymentSignature
            {
                Flags = flags,
                ProductVersions = productVersions,
                Galdalin_CommonLibrary_FileVersion = VersionHelper.MakeVersionFromString(commonLibrary),
                Galdalin_TrialBalance_BL_FileVersion = VersionHelper.MakeVersionFromString(trialBalanceBl)
            };
        }

        /// <summary>
        /// The product versions object holds only Admin, so WM and TB keep whatever default
        /// MockProductVersions gives them.
        /// </summary>
        private static CustomDeploymentSignature MakeAdminOnly(string commonLibrary, string epAdmin, DeploymentFlags flags, Version productVersion)
        {
            CustomDeploymentSignature payload = new CustomDeploymentSignature { Flags = flags };
            payload.ProductVersions = new MockProductVersions { Admin = productVersion };
            payload.Galdalin_CommonLibrary_FileVersion = VersionHelper.MakeVersionFromString(commonLibrary);
            payload.EpAdmin_FileVersion = VersionHelper.MakeVersionFromString(epAdmin);
            return payload;
        }           
    }
}
