using System.Collections.Generic;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.API.Workpaper
{
    /// <summary>
    /// Contract for workpapers, which sit inside a binder within a file room. Reads need both the
    /// file room and binder guids, plus the workpaper guid for a single fetch. Writes carry their
    /// scope inside the request objects.
    /// </summary>
    public interface IWorkpaperApi
    {
        /// <summary>
        /// Returns workpaper by filter
        /// </summary>
        /// <param name="apiContext"></param>
		/// <param name="fileRoomGuid"></param>
		/// <param name="binderGuid"></param>
		/// <param name="workpaper"></param>
        /// <returns></returns>
        WorkpaperResponseDto Get(IApiContext apiContext, FileRoomGuid fileRoomGuid, BinderGuid binderGuid, WorkpaperGuid workpaper);

        /// <summary>
        /// Returns list of all Workpaper
        /// </summary>
        /// <param name="apiContext"></param>
        /// <returns></returns>
        List<WorkpaperResponseDto> GetAll(IApiContext apiContext, FileRoomGuid fileRoomGuid, BinderGuid binderGuid);

        /// <summary>
        /// Adds a single workpaper. Use BulkAdd to add several in one call.
        /// </summary>
        void Add(IApiContext apiContext, WorkpaperAddRequestDto request);

        /// <summary>
        /// Bulk Add Workpaper
        /// </summary>
        /// <param name="apiContext"></param>
        /// <param name="request"></param>
        void BulkAdd(IApiContext apiContext, WorkpaperBulkAddRequestDto request);

        /// <summary>
        /// Updates Workpaper
        /// </summary>
        /// <param name="apiContext"></param>
        /// <param name="request"></param>
        void Update(IApiContext apiContext, WorkpaperUpdateRequestDto request);

        /// <summary>
        /// Deletes Workpaper
        /// </summary> 
        /// <param name="apiContext"></param>
        /// <param name="request"></param>
        void Delete(IApiContext apiContext, WorkpaperDeleteRequestDto request);


    }
}
