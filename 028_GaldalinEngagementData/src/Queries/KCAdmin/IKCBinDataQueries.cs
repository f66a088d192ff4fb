/*
 * Reads KC bin models keyed by plain Guid, and adds a lookup that returns one active KC bin.
 */
using System;
using Galdalin.Engagement.Data.DataModels.KCAdmin;

namespace Galdalin.Engagement.Data.Queries.KCAdmin
{
    public interface IKCBinDataQueries : IDataQueries<Guid, KCBinDataModel>
    {
        KCBinDataModel GetActiveKCBin();
    }
}
