/*
 * Copies resources embedded in the assembly out to files on disk and deletes them again later.
 * Execute walks the given descriptors and writes each resource into its OutDirectory under its
 * ResourceName. CleanupExtractedAssemblies deletes only the files named by the fixed
 * AssemblyList.All table, whatever was passed to Execute.
 */
using ApplicationChecker.Models;
using System;
using System.IO;
using System.Reflection;

namespace ApplicationChecker
{
    public static class ExtractEmbeddedAssemblies
    {
        public static void Execute(AssemblyModel[] assemblyModels)
        {
            foreach (var assemblyModel in assemblyModels)
            {
                Extract(assemblyModel.NameSpace, assemblyModel.OutDirectory, assemblyModel.InternalFilePath, assemblyModel.ResourceName);
            }
        }

        private static void Extract(string nameSpace, string outDirectory, string internalFilePath, string resourceName)
        {
            // The manifest name joins namespace, optional folder and file name with dots. Example:
            // AppCheckerUI, Resources and ProcessWrapper.exe give
            // "AppCheckerUI.Resources.ProcessWrapper.exe", and a blank folder drops its segment.
            var internalPath = string.IsNullOrWhiteSpace(internalFilePath) ? string.Empty : internalFilePath + ".";
            using (var stream = Assembly.GetCallingAssembly().GetManifestResourceStream(nameSpace + "." + internalPath + resourceName))
            {
                // A resource that is not found is skipped without an error, and no file is
                // written.
                if (stream == null)
                {
                    return;
                }

                using (var br = new BinaryReader(stream))
                {
                    using (var fileStream = new FileStream(Path.Combine(outDirectory, resourceName), FileMode.OpenOrCreate))
                    {
                        using (var binaryWriter = new BinaryWriter(fileStream))
                        {
                            binaryWriter.Write(br.ReadBytes((int)stream.Length));
                        }
                    }
                }
            }
        }

        public static void CleanupExtractedAssemblies()
        {
            var assemblyList = AssemblyList.All;
            // A single try wraps the whole loop, so the first failed delete stops the remaining
            // ones and its error is swallowed.
            try
            {
                foreach (var assemblyModel in assemblyList)
                {
                    File.Delete(Path.Combine(assemblyModel.OutDirectory, assemblyModel.ResourceName));
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }

        public static class AssemblyList
        {
            /// <summary>
            /// OutDirectory is read once, when this class is first used, so it holds the current
            /// directory at that moment rather than at extraction time.
            /// </summary>
            public static readonly AssemblyModel[] All =
            {
                new AssemblyModel()
                {
                    NameSpace = "AppCheckerUI",
                    OutDirectory = Directory.GetCurrentDirectory(),
                    InternalFilePath = "Resources",
                    ResourceName = "ProcessWrapper.exe",
                },
            };
        }
    }
}
