/*
 * Turns central file room data models into entities through the entity factory, passing each query
 * on to the file room data queries keyed by FileRoomGuid. Get goes through GetDataModel, so single
 * entity lookups and raw data-model reads share one lookup path. A second data source supplies the
 * client rows linked to a file room, which are filtered on dbflag before being returned.
 */
using System.Collections.Generic;
using System.Linq;
using PostSharp.Extensibility;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Data.Queries.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Entities.Queries
{
    public class CentralFileRoomEntityQueries : ICentralFileRoomEntityQueries
    {
        private readonly ICentralFileRoomClientDataQueries _centralFileRoomClientDataQueries;
        private readonly ICentralFileRoomDataQueries _dataQueries;
        private readonly IEntityFactory _entityFactory;

        public CentralFileRoomEntityQueries(
            ICentralFileRoomDataQueries dataQueries,
            ICentralFileRoomClientDataQueries centralFileRoomClientDataQueries,
            IEntityFactory entityFactory)
        {
            _dataQueries = dataQueries;
            _centralFileRoomClientDataQueries = centralFileRoomClientDataQueries;
            _entityFactory = entityFactory;
        }

        public List<ICentralFileRoomEntity> GetAll()
        {
            return _dataQueries.GetAll().Select(dm => _entityFactory.CreateCentralFileRoom(dm)).ToList();
        }

        public List<ICentralFileRoomEntity> GetAll(List<FileRoomGuid> keys)
        {
            return _dataQueries.GetAll(keys).Select(dm => _entityFactory.CreateCentralFileRoom(dm)).ToList();
        }

        public ICentralFileRoomEntity Get(FileRoomGuid key)
        {
            // Reuses GetDataModel, so the entity is built from exactly the record a direct
            // data-model read would return.
            return _entityFactory.CreateCentralFileRoom(GetDataModel(key));
        }

        public List<FileRoomGuid> GetAllKeys()
        {
            return _dataQueries.GetAllKeys();
        }

        public List<FileRoomGuid> GetPageKeys(int pageNumber, int pageSize)
        {
            // No range check is made here, unlike binder status paging; page arguments reach the
            // data layer as given.
            return _dataQueries.GetPageKeys(pageNumber, pageSize);
        }

        public CFRDataModel GetDataModel(FileRoomGuid cfrGuid)
        {
            return _dataQueries.Get(cfrGuid);
        }

        public List<CFR_ClientDataModel> GetAllCentralFileRoomClientDataModels(FileRoomGuid fileRoomGuid)
        {
            // Rows whose dbflag has its lowest bit set are dropped: dbflag 3 (binary 11) is
            // excluded, while dbflag 2 (binary 10) is kept.
            return _centralFileRoomClientDataQueries.GetAll(fileRoomGuid)
                .Where(dm => !((dm.dbflag & 1) == 1)).ToList();
        }
    }
}
