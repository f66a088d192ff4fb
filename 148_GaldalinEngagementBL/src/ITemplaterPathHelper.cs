/*
 * Builds a full path from a file room workpaper root, a binder guid, a file name and an extension.
 */
using Galdalin.Engagement.Infrastructure.Enums;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL
{
    public interface ITemplaterPathHelper
    {
        string FullPath(string fileRoomWorkpapersPath, BinderGuid binderId, string fileName, string extension);
    }
}
