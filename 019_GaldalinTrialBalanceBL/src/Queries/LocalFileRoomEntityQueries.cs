/*
 * Loads local file room data models through the injected data queries and offers a static check of
 * whether the file room is shared.
 */
using Galdalin.TrialBalance.Data.Queries.WmAdmin;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Queries
{
    public class LocalFileRoomEntityQueries : ILocalFileRoomEntityQueries
    {
        private readonly ILocalFileRoomDataQueries _dataQueries;

        public LocalFileRoomEntityQueries(ILocalFileRoomDataQueries dataQueries)
        {
            _dataQueries = dataQueries;
        }

        public static bool? IsShared()
        {
            // The result has three states: null when GlobalFunctions.IsFensatiaRunning() returns
            // false, otherwise the true or false from AutoAppProxy, so callers must treat null
            // apart from false.
            if (GlobalFunctions.IsFensatiaRunning())
            {
                return AutoAppProxy.IsFileRoomShared();
            }
            else
            { 
                return null;
            }
        }

        /// <summary>
        /// Loads local file room from database
        /// </summary>
        public Galdalin.TrialBalance.Data.DataModels.WmAdmin.LFRDataModel GetDataModel(FileRoomGuid guid)
        {
            return _dataQueries.Get(guid);
        }
    }
}
