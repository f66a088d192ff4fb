/*
 * Looks up the stored data model of a local file room by its guid.
 */
using Galdalin.TrialBalance.Data.DataModels.WmAdmin;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Queries
{
    public interface ILocalFileRoomEntityQueries
    {
        LFRDataModel GetDataModel(FileRoomGuid guid);
    }
}
