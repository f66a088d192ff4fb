/*
 * Reads LFR_ClientDataModel rows keyed by a file room and client pair; GetAll returns the rows for
 * one file room.
 */
using System.Collections.Generic;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Queries.WmAdmin;

public interface ILocalFileRoomClientDataQueries: IDataQueries<(FileRoomGuid lfrGuid, ClientGuid clientGuid), LFR_ClientDataModel>
{
    List<LFR_ClientDataModel> GetAll(FileRoomGuid fileRoomGuid);
}
