/*
 * Builds a GAC file path from five settable parts and checks that each one is present before
 * formatting. Unlike FileHelper.BuildGacFilePath, the framework version is a property here, and
 * AssemblyName is used as given, with no extension stripped.
 */
using System;

namespace Hotfix.Infrastructure.Helpers
{
    public class GacFilePathBuilder
    {
        public string ProcessorArchitecture { get; set; }
        public string FrameworkVersion { get; set; }
        public string AssemblyName { get; set; }
        public string AssemblyVersion { get; set; }
        public string PublicKeyToken { get; set; }

        public string BuildPath()
        {
            // Checks run in property order, and the first null or empty value throws an
            // ArgumentException naming it.
            if (string.IsNullOrEmpty(ProcessorArchitecture))
                throw new ArgumentException("ProcessorArchitecture property not set");

            if (string.IsNullOrEmpty(FrameworkVersion))
                throw new ArgumentException("FrameworkVersion property not set");

            if (string.IsNullOrEmpty(AssemblyName))
                throw new ArgumentException("AssemblyName property not set");

            if (string.IsNullOrEmpty(AssemblyVersion))
                throw new ArgumentException("AssemblyVersion property not set");

            if (string.IsNullOrEmpty(PublicKeyToken))
                throw new ArgumentException("PublicKeyToken property not set");

            return string.Format("{0}\\Microsoft.NET\\assembly\\GAC_{1}\\{2}\\v{3}_{4}__{5}\\{2}.dll",
                                 Environment.GetFolderPath(Environment.SpecialFolder.Windows),
                                 ProcessorArchitecture,
                                 AssemblyName,
                                 FrameworkVersion,
                                 AssemblyVersion,
                                 PublicKeyToken);
        }

    }
}
