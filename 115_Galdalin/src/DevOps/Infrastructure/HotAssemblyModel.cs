/*
 * Pairs a spec with the path its assembly is loaded from.
 */
using System.IO;

namespace Galdalin.DevOps.Infrastructure
{
    public class HotAssemblyModel
    {
        public HotAssemblySpec Spec { get; private set; }
        public string AssemblyFilePath { get; private set; }

        /// <summary>
        /// A null or empty folder leaves the bare file name, which then resolves against the
        /// current directory.
        /// </summary>
        public static HotAssemblyModel Create(HotAssemblySpec spec, string localFolderPath) =>
            new HotAssemblyModel
            {
                Spec = spec,
                AssemblyFilePath = !string.IsNullOrEmpty(localFolderPath) 
                    ? Path.Combine(localFolderPath, spec.AssemblyFileName)
                    : spec.AssemblyFileName
            };
    }
}
