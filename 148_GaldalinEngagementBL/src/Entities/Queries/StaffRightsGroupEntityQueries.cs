/*
 * Maps rights group data models, keyed by short ids, to entities through the factory's
 * CreateStaffRightsGroup, and also returns raw group and assignment models. Entity lists are
 * materialized with ToList after mapping. GetStaff reads the staff assignments for a group from
 * the assignment data queries, the same interface the staff queries use. It drops rows flagged on
 * bit 0, which is the same rule that staff queries apply to a staff member's own assignments.
 */
using System.Collections.Generic;
using System.Linq;

using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Data.Queries.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Entities.Queries
{
    public class StaffRightsGroupEntityQueries : IStaffRightsGroupEntityQueries
    {
        private readonly IStaffRightsGroupDataQueries _dataQueries;
        private readonly IEntityFactory _entityFactory;
        private readonly IStaffRightsGroupAssignmentDataQueries _staffRightsGroupAssignmentDataQueries;

        public StaffRightsGroupEntityQueries(IStaffRightsGroupDataQueries dataQueries, 
            IStaffRightsGroupAssignmentDataQueries staffRightsGroupAssignmentDataQueries, 
            IEntityFactory entityFactory)
        {
            _dataQueries = dataQueries;
            _staffRightsGroupAssignmentDataQueries = staffRightsGroupAssignmentDataQueries;
            _entityFactory = entityFactory;
        }

        #region IEntityQueries<IStaffRightsGroupEntity,short> Members

        public List<IStaffRightsGroupEntity> GetAll()
        {
            return _dataQueries.GetAll().Select(dm => _entityFactory.CreateStaffRightsGroup(dm)).ToList();
        }

        public List<IStaffRightsGroupEntity> GetAll(List<short> keys)
        {
            return _dataQueries.GetAll(keys).Select(dm => _entityFactory.CreateStaffRightsGroup(dm)).ToList();
        }

        public IStaffRightsGroupEntity Get(short key)
        {
            return _entityFactory.CreateStaffRightsGroup(_dataQueries.Get(key));
        }

        public List<short> GetAllKeys()
        {
            return _dataQueries.GetAllKeys();
        }

        #endregion

        #region IStaffRightsGroupEntityQueries Members

        public List<short> GetPageKeys(int pageNumber, int pageSize)
        {
            // Passes both arguments through unchanged. Unlike the staff queries, it has no guard
            // here, so a page number or size below 1 is handled however the data layer handles it.
            return _dataQueries.GetPageKeys(pageNumber, pageSize);
        }


        public LU_RightsGroupDataModel GetDataModel(short staffRightsGroupId)
        {
            // Returns the raw lookup data model from the same data query Get uses, without going
            // through the entity factory.
            return _dataQueries.Get(staffRightsGroupId);
        }


        public List<Staff_RightsGroupDataModel> GetStaff(short staffRightsGroupdId)
        {
            // Keeps rows with a null dbflag and drops rows where dbflag & 1 equals 1. For example,
            // dbflag 5 is dropped and dbflag 4 is kept.
            return _staffRightsGroupAssignmentDataQueries.GetAll(staffRightsGroupdId).Where(dm => !(dm.dbflag.HasValue &&
                ((dm.dbflag & 1) == 1))).ToList();
        }

        #endregion
    }
}
