/*
 * Builds a full workpaper path from a file room root, a binder guid, a workpaper guid and an
 * extension.
 */
using Galdalin.Engagement.Infrastructure.Enums;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL
{
    public interface IWorkpaperPathHelper
    {
        string FullPath(string fileRoomWorkpapersPath, BinderGuid binderId, WorkpaperGuid workpaperId,
            string extension);
    }
}
