/*
 * Builds a workpaper path from the file-room workpapers folder, a folder named after the binder
 * GUID and the file name with the given extension, using an IWrapPath that callers can supply.
 */
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL
{
    public class TemplaterPathHelper : ITemplaterPathHelper
    {
        private readonly IWrapPath _path;

        public TemplaterPathHelper()
            : this(new PathWrapper())
        {
        }

        public TemplaterPathHelper(IWrapPath path)
        {
            _path = path;
        }

        public string FullPath(string fileRoomWorkpapersPath, BinderGuid binderId, string fileName, string extension)
        {
            var path = fileRoomWorkpapersPath;
            // The "B" format wraps the GUID in braces, giving a path like root\{guid}.
            path = _path.Combine(path, ((EntityGuid)binderId).Guid.ToString("B"));
            path = _path.Combine(path, fileName);
            // The extension is applied last, so it acts on the file name rather than on a folder.
            path = _path.ChangeExtension(path, extension);

            return path;
        }
    }
}
