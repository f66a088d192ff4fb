/*
 * Reads teams keyed by TeamGuid; GetPageKeys returns a SortHint-ordered page of keys, and Get
 * loads the TeamDataModel for each key.
 */
using System.Collections.Generic;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Queries.WmAdmin;

public interface ITeamDataQueries: IDataQueries<TeamGuid, TeamDataModel>
{
    TeamDataModel Get(TeamGuid teamGuid);
    List<TeamGuid> GetPageKeys(int pageNumber, int pageSize, SortHint sortHint);
}
