/*
 * Unpacks the embedded hotfix assemblies into a temporary folder and runs each one flagged with a
 * facade. All spec files are written before any facade runs, so the infrastructure assembly that
 * the loader loads from the same folder is already there. The folder is deleted when the using
 * block ends, after every install.
 */
namespace Hotfix.Installer
{
    using System.Linq;

    using Hotfix.Infrastructure.Helpers;

    internal class HotfixAssemblies
    {
        public static int Execute(string[] args, HotfixAssemblySpec[] assemblySpecs)
        {
            using (var tempFolder = new SelfDeletingTempFolder())
            {
                System.IO.Directory.CreateDirectory(tempFolder.Path);

                var loaders = assemblySpecs.Select(spec => HotfixAssemblyLoader.Create(spec, tempFolder.Path)).ToArray();
                foreach (HotfixAssemblyLoader loader in loaders)
                {
                    FileHelper.StreamByteArrayToFile(loader.AssemblyFilePath, loader.Spec.FileBytesFromEmbeddedResource);
                }

                foreach (HotfixAssemblyLoader eachLoader in loaders.Where(ea => ea.Spec.HasFacade))
                {
                    eachLoader.InstallHotfixes(args);
                }
            }

            // Returns 0 whenever no exception escapes; failures propagate to the caller rather
            // than becoming a return code.
            return 0;
        }

        internal static readonly HotfixAssemblySpec[] All = new[]
        {
            new HotfixAssemblySpec
            {
                AssemblyFileName = "Hotfix.R75.dll", FileBytesFromEmbeddedResource = Resources.Resources.Hotfix_R75_dll, UrlForFutureDownload = string.Empty, FacadeTypeName = "Hotfix.R75.Dll.HotfixAssembly", HasFacade = true, 
            },
            new HotfixAssemblySpec
            {
                AssemblyFileName = "Hotfix.Infrastructure.dll", FileBytesFromEmbeddedResource = Resources.Resources.HotFix_Infrastructure_dll, UrlForFutureDownload = string.Empty, HasFacade = false, 
            },
        };
    }
}
