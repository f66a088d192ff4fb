/*
 * Returns a list of StaffInfoHistoryDataModel rows for one staff info Guid.
 */
using System;
using System.Collections.Generic;
using Galdalin.Engagement.Data.DataModels.WmAdmin;

namespace Galdalin.Engagement.Data.Queries.WmAdmin;

public interface IStaffInfoHistoryDataQueries
{
    List<StaffInfoHistoryDataModel> GetAll(Guid staffInfoGuid);
}
