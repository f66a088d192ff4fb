/*
 * Reads CFR_Client models keyed by a (central file room guid, client guid) pair, or the client
 * rows for one file room.
 */
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;
using System.Collections.Generic;

namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
    public interface ICentralFileRoomClientDataQueries : IDataQueries<(FileRoomGuid cfrGuid, ClientGuid clientGuid), CFR_ClientDataModel>
    {
        List<CFR_ClientDataModel> GetAll(FileRoomGuid fileRoomGuid);
    }
}
