/*
 * Returns a list of FirmPhoneDataModel rows for a file room key and a phone Guid.
 */
using System.Collections.Generic;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Queries.WmAdmin;

public interface IFirmPhoneDataQueries
{
    List<FirmPhoneDataModel> GetAll(FileRoomGuid lfrguid, System.Guid phoneguid);
}
