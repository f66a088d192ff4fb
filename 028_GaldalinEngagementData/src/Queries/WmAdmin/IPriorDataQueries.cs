/*
 * Returns PriorDataModel lists for a file room, binder and period year, with an overload that
 * narrows the result further by period number.
 */
using System.Collections.Generic;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Queries.WmAdmin;

public interface IPriorDataQueries
{
    List<PriorDataModel> GetAll(FileRoomGuid lfrGuid, BinderGuid bid, short periodyear);
    List<PriorDataModel> GetAll(FileRoomGuid lfrGuid, BinderGuid bid, short periodyear, short periodnum);
}
