/*
 * Describes one embedded hotfix assembly: its file name, raw bytes, optional facade type and
 * whether to run it.
 */
namespace Hotfix.Installer
{
    public class HotfixAssemblySpec
    {
        public string AssemblyFileName { get; set; }

        public string FacadeTypeName { get; set; }

        public byte[] FileBytesFromEmbeddedResource { get; set; }

        public string UrlForFutureDownload { get; set; }

        public bool HasFacade;
    }
}
