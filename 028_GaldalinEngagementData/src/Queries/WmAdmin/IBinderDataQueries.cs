/*
 * Reads BinderDataModels bundles keyed by a (file room guid, binder guid) pair. A caller can fetch
 * one binder, the binders of a file room, of a client, or of both, and pages of keys sorted by a
 * SortHint.
 */
using Galdalin.Engagement.Data.DataModels.Binder;
using Galdalin.Engagement.Infrastructure.Guids;
using System.Collections.Generic;

namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
    public interface IBinderDataQueries : IDataQueries<(FileRoomGuid lfrguid, BinderGuid bid), BinderDataModels>
    {
        BinderDataModels Get(FileRoomGuid lfrGuid, BinderGuid id);

        List<BinderDataModels> GetAll(FileRoomGuid fileRoomGuid);

        List<BinderDataModels> GetAll(FileRoomGuid fileRoomGuid, ClientGuid clientGuid);

        List<BinderDataModels> GetAll(ClientGuid clientGuid);

        /// <summary>
        /// Returns only keys, so a page can then be loaded by passing them to the inherited
        /// GetAll(keys).
        /// </summary>
        List<(FileRoomGuid lfrguid, BinderGuid bid)> GetPageKeys(int pageNumber, int pageSize, SortHint hint);
    }
}
