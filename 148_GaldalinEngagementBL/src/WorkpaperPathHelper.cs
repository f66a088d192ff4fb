/*
 * Builds a workpaper path from the file-room folder, a binder folder and a workpaper file name,
 * then sets the extension. Parts are joined through an injected IWrapPath that defaults to
 * PathWrapper.
 */
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL
{
    public class WorkpaperPathHelper : IWorkpaperPathHelper
    {
        private readonly IWrapPath _path;

        public WorkpaperPathHelper() : this(new PathWrapper()) { }

        public WorkpaperPathHelper(IWrapPath path)
        {
            _path = path;
        }

        public string FullPath(string fileRoomWorkpapersPath, BinderGuid binderId, WorkpaperGuid workpaperId, string extension)
        {
            var path = fileRoomWorkpapersPath;    
            // The "B" format writes the GUID's hyphenated hex digits inside braces.
            path = _path.Combine(path, binderId.Guid.ToString("B"));
            path = _path.Combine(path, workpaperId.Guid.ToString("B"));
            // The braced GUID contains no dot, so the extension is appended after the closing
            // brace.
            path = _path.ChangeExtension(path, extension);
            return path;
        }
    }
}
