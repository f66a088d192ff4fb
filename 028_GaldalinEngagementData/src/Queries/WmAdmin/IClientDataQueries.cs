/*
 * Reads client models keyed by ClientGuid: one by guid, pages of keys sorted by a SortHint, or the
 * clients of one file room through a FileRoomGuid.
 */
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;
using System.Collections.Generic;

namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
    public interface IClientDataQueries : IDataQueries<ClientGuid, ClientDataModel>
    {
        ClientDataModel Get(ClientGuid id);
        List<ClientGuid> GetPageKeys(int pageNumber, int pageSize, SortHint sortHint);
        List<ClientDataModel> GetAll(FileRoomGuid id);
    }
}
