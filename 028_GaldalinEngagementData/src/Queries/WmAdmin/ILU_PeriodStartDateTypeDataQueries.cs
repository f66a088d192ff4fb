/*
 * Returns a list of LU_PeriodStartDateTypeDataModel rows for one short type id.
 */
using System.Collections.Generic;
using Galdalin.Engagement.Data.DataModels.WmAdmin;

namespace Galdalin.Engagement.Data.Queries.WmAdmin;

public interface ILU_PeriodStartDateTypeDataQueries
{
    List<LU_PeriodStartDateTypeDataModel> GetAll(short periodStartDateTypeId);
}
