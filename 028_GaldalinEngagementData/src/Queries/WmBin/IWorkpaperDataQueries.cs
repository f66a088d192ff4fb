/*
 * Reads workpapers by file room, binder and workpaper keys, returning one through Get or a
 * binder's whole list through the first GetAll.
 */
using System.Collections.Generic;
using Galdalin.Engagement.Data.DataModels;
using Galdalin.Engagement.Data.DataModels.WmBin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Queries.WmBin;

public interface IWorkpaperDataQueries: IDataQueries<(FileRoomGuid, BinderGuid, WorkpaperGuid), WorkpaperDataModels>
{
    WorkpaperDataModels Get(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, WorkpaperGuid workpaperGuid);
    List<WorkpaperDataModels> GetAll(FileRoomGuid fileRoomGuid, BinderGuid binderGuid);
    /// <summary>
    /// Searches DocDataModel rows by six string filters on first and last name, binder name and id,
    /// and client name and id.
    /// </summary>
    List<DocDataModel> GetAll(string firstNameFilter, string lastNameFilter, string binderNameFilter, string binderIdFilter, string clientNameFilter, string clientIdFilter);
}
