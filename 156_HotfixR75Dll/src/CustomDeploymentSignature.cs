/*
 * Builds a deployment signature of the local machine by reading the file versions of two library
 * assemblies found through DetectGacAssembly and of the admin executable under the application
 * root path. All three reads run in one try block, so a failure in any of them stops the remaining
 * reads.
 */
namespace Hotfix.R75.Dll
{
    using System;
    using System.IO;

    using Infrastructure.AssemblyMetadata;
    using Infrastructure.Helpers;
    using Infrastructure.Scenarios;

    public class CustomDeploymentSignature : DeploymentSignature, ICustomDeploymentSignature
    {
        public Version Galdalin_CommonLibrary_FileVersion { get; set; }
        public Version Galdalin_TrialBalance_BL_FileVersion { get; set; }
        public Version EpAdmin_FileVersion { get; set; }

        public static CustomDeploymentSignature Create()
        {
            CustomDeploymentSignature ashes = new CustomDeploymentSignature();
            try
            {
                AssemblyProperties engAssembly = DetectGacAssembly("Galdalin.CommonLibrary.dll");
                // The null-conditional access passes null rather than throwing when the assembly
                // is not found.
                ashes.Galdalin_CommonLibrary_FileVersion = VersionHelper.MakeVersionFromString(engAssembly?.AssemblyFileVersionString);

                AssemblyProperties tbassembly = DetectGacAssembly("Galdalin.TrialBalance.BL.dll");
                ashes.Galdalin_TrialBalance_BL_FileVersion = VersionHelper.MakeVersionFromString(tbassembly?.AssemblyFileVersionString);

                ashes.EpAdmin_FileVersion = DetectFileVersion(Path.Combine(RegistryHelper.ApplicationRootPath, "Admin", "EpAdmin.exe"));
            }
            catch
            {
                // Use empty build.
                ashes.Flags.ClearAll();
                // Version properties assigned before the exception keep their values, and only the
                // flags and product versions from the base signature are cleared.
                ashes.ProductVersions.ClearAll();
            }

            return ashes;
        }
    }
}
