/*
 * Declares read-only sign-off queries, either for one workpaper or for a whole binder, both scoped
 * by file room and binder.
 */
using System.Collections.Generic;

using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.API.SignOffs
{
    public interface ISignoffApi
    {
        List<SignoffResponseDto> GetWorkpaperSignOffsForWorkpaper(IApiContext apiContext, FileRoomGuid fileRoomGuid, BinderGuid binderGuid, WorkpaperGuid workpaperGuid);

        List<SignoffResponseDto> GetWorkpaperSignOffsForBinder(IApiContext apiContext, FileRoomGuid fileRoomGuid, BinderGuid binderGuid);
    }
}
