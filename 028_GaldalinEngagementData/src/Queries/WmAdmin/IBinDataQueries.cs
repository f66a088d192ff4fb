/*
 * Reads bin models keyed by plain Guid, and adds a single lookup for the active bin.
 */
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;
using System;

namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
    public interface IBinDataQueries : IDataQueries<Guid, BinDataModel>
    {
        BinDataModel GetActiveBin();
    }
}
