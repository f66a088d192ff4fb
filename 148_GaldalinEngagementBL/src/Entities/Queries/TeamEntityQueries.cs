/*
 * Serves team lookups by turning team data models into team entities through the entity factory,
 * and reads a team's staff assignments from a second data source. The key-only and paged key
 * queries return GUIDs without building any entities. The single-team path reuses the data-model
 * lookup before wrapping its result.
 */
using System.Collections.Generic;
using System.Linq;
using Galdalin.Engagement.Data.Queries;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Services.Logging.Aspects.LoggingAspect;
using Galdalin.Engagement.Data.Queries.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Entities.Queries
{
    public class TeamEntityQueries : ITeamEntityQueries
    {
        private readonly ITeamDataQueries _dataQueries;
        private readonly IEntityFactory _entityFactory;
        private readonly IStaffTeamAssignmentDataQueries _staffTeamAssignmentDataQueries;

        public TeamEntityQueries(ITeamDataQueries dataQueries,
            IStaffTeamAssignmentDataQueries staffTeamAssignmentDataQueries,
            IEntityFactory entityFactory)
        {
            _dataQueries = dataQueries;
            _staffTeamAssignmentDataQueries = staffTeamAssignmentDataQueries;
            _entityFactory = entityFactory;
        }

        public List<ITeamEntity> GetAll()
        {
            return _dataQueries.GetAll().Select(dm => _entityFactory.CreateTeam(dm)).ToList();
        }

        public List<ITeamEntity> GetAll(List<TeamGuid> keys)
        {
            return _dataQueries.GetAll(keys).Select(dm => _entityFactory.CreateTeam(dm)).ToList();
        }

        public ITeamEntity Get(TeamGuid key)
        {
            // Goes through GetDataModel, so reading an entity and reading a data model share one
            // data call.
            return _entityFactory.CreateTeam(GetDataModel(key));
        }

        public List<TeamGuid> GetAllKeys()
        {
            return _dataQueries.GetAllKeys();
        }

        /// <summary>
        /// The page number and page size are passed through without checks, so the rules for their
        /// range belong to the data query.
        /// </summary>
        public List<TeamGuid> GetPageKeys(int pageNumber, int pageSize)
        {
            return _dataQueries.GetPageKeys(pageNumber, pageSize);
        }

        public TeamDataModel GetDataModel(TeamGuid teamGuid)
        {
            return _dataQueries.Get(teamGuid);
        }

        public List<Staff_TeamDataModel> GetStaff(TeamGuid teamGuid)
        {
            // Keeps only assignments whose lowest dbflag bit is clear. For example, a dbflag of 2
            // gives 2 & 1 = 0 and the row is kept, while 3 gives 1 and the row is dropped.
            return _staffTeamAssignmentDataQueries.GetAll(teamGuid)
                .Where(dm => (dm.dbflag & 1) != 1).ToList();
        }
    }
}
