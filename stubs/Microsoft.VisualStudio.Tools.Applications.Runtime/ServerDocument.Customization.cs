// Stands in for the VSTO runtime's customization members of ServerDocument (AppManifest, AddCustomization,
// RemoveCustomization, IsCustomized), which part 022 (Galdalin.TorreZa.GenerateTemplates) calls to attach the
// TorreZa Word/Excel assembly to a workpaper. No VSTO runtime stands here: no document is customized, its
// application manifest names no assembly, removing finds nothing to remove, and attaching refuses.
using System;
using System.IO;

namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
    public partial class ServerDocument
    {
        private readonly AppManifest m_appManifest = new AppManifest();

        public AppManifest AppManifest { get { return m_appManifest; } }

        public static bool IsCustomized(string documentPath)
        {
            if (!File.Exists(documentPath))
                throw new FileNotFoundException("Document not found.", documentPath);
            return false;
        }

        public static void RemoveCustomization(string documentPath)
        {
            if (!File.Exists(documentPath))
                throw new FileNotFoundException("Document not found.", documentPath);
        }

        public static void AddCustomization(string documentPath, string assemblyName, string deploymentManifestPath,
            string applicationVersion, bool makePathsRelative)
        {
            if (!File.Exists(documentPath))
                throw new FileNotFoundException("Document not found.", documentPath);
            throw new InvalidOperationException("Cannot attach '" + assemblyName + "' to '" + documentPath + "': no VSTO runtime stands here.");
        }
    }

    public sealed class AppManifest
    {
        private readonly Dependency m_dependency = new Dependency();

        public Dependency Dependency { get { return m_dependency; } }
    }

    public sealed class Dependency
    {
        private readonly AssemblyIdentity m_assemblyIdentity = new AssemblyIdentity();

        public AssemblyIdentity AssemblyIdentity { get { return m_assemblyIdentity; } }
    }

    public sealed class AssemblyIdentity
    {
        public string Name { get { return string.Empty; } }

        public Version Version { get { return new Version(0, 0, 0, 0); } }
    }
}
