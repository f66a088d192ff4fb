/*
 * Describes one loadable assembly: its file name, facade type, optional embedded bytes and
 * download URL, and whether a facade exists.
 */
namespace Galdalin.DevOps.Infrastructure
{
    public class HotAssemblySpec
    {
        public string AssemblyFileName { get; set; }
        public string FacadeTypeName { get; set; }
        public byte[] FileBytesFromEmbeddedResource { get; set; }
        public string UrlForFutureDownload { get; set; }
        public bool HasFacade;
    }
}
