/*
 * Returns a list of FirmAddressDataModel rows matched by a file room key and a firm address Guid.
 */
using System.Collections.Generic;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Queries.WmAdmin;

public interface IFirmAddressDataQueries
{
    List<FirmAddressDataModel> GetAll(FileRoomGuid lfrguid, System.Guid firmaddressguid);
}
