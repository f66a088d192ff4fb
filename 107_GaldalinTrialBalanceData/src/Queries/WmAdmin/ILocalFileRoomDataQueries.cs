/*
 * Declares a single lookup of a local file room model by its file room guid.
 */
using Galdalin.TrialBalance.Data.DataModels.WmAdmin;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Data.Queries.WmAdmin
{
    public interface ILocalFileRoomDataQueries
    {
        LFRDataModel Get(FileRoomGuid id);
    }
}
