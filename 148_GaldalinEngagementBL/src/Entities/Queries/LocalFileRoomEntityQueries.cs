/*
 * Builds local file room entities through the entity factory from data models fetched either by
 * file room GUID or by staff GUID plus machine name. A second data-query source supplies the
 * client rows attached to a file room, and these are returned as raw data models rather than
 * entities. Key listing passes straight through to the data layer, while paging checks its
 * arguments before it reaches the data layer.
 */
using System.Collections.Generic;
using System.Linq;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Data.Queries.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Entities.Queries
{
    public class LocalFileRoomEntityQueries : ILocalFileRoomEntityQueries
    {
        private readonly ILocalFileRoomDataQueries _dataQueries;
        private readonly IEntityFactory _entityFactory;
        private readonly ILocalFileRoomClientDataQueries _localFileRoomClientDataQueries;

        public LocalFileRoomEntityQueries(ILocalFileRoomDataQueries dataQueries, ILocalFileRoomClientDataQueries localFileRoomClientDataQueries, IEntityFactory entityFactory)
        {
            _dataQueries = dataQueries;
            _localFileRoomClientDataQueries = localFileRoomClientDataQueries;
            _entityFactory = entityFactory;
        }

        public List<ILocalFileRoomEntity> GetAll()
        {
            return _dataQueries.GetAll().Select(dm => _entityFactory.CreateLocalFileRoom(dm)).ToList();
        }

        public List<ILocalFileRoomEntity> GetAll(List<FileRoomGuid> keys)
        {
            return _dataQueries.GetAll(keys).Select(dm => _entityFactory.CreateLocalFileRoom(dm)).ToList();
        }

        public ILocalFileRoomEntity Get(FileRoomGuid key)
        {
            return _entityFactory.CreateLocalFileRoom(GetDataModel(key));
        }

        public List<FileRoomGuid> GetAllKeys()
        {
            return _dataQueries.GetAllKeys();
        }

        public List<FileRoomGuid> GetPageKeys(int pageNumber, int pageSize)
        {
            // Either guard returns a new empty list without querying, so page numbers start at 1.
            // For example, pageNumber 0 with pageSize 20 gives an empty list, and so does
            // pageNumber 1 with pageSize 0.
            if (pageNumber < 1)
                return new List<FileRoomGuid>();
            
            if (pageSize < 1)
                return new List<FileRoomGuid>();
            
            return _dataQueries.GetPageKeys(pageNumber, pageSize);
        }
        
        public LFRDataModel GetDataModel(FileRoomGuid guid) => _dataQueries.Get(guid);

        public List<LFR_ClientDataModel> GetAllLocalFileRoomClientDataModels(FileRoomGuid fileRoomGuid)
        {
            // ToList gives the caller its own List, whatever sequence type the client query
            // returns.
            return _localFileRoomClientDataQueries.GetAll(fileRoomGuid).ToList();
        }

        public ILocalFileRoomEntity Get(StaffGuid staffGuid, string machineName)
        {
            // This lookup skips GetDataModel and calls the data layer's two-argument Get directly.
            return _entityFactory.CreateLocalFileRoom(_dataQueries.Get(staffGuid, machineName));
        }
    }
}
