/*
 * Turns staff rows from the data layer into staff entities, and also hands out some raw data
 * models. Each method that returns entities reads data models through the staff data queries and
 * maps each one through the entity factory's CreateStaff. The data-model methods return rows
 * directly. Phone rows and rights-group assignment rows are first filtered on the low bit of a
 * flag column. The class holds only the four injected collaborators and keeps no other state.
 */
using System.Collections.Generic;
using System.Linq;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Data.Queries.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Entities.Queries
{
    public class StaffEntityQueries : IStaffEntityQueries
    {
        private readonly IStaffDataQueries _dataQueries;
        private readonly IEntityFactory _entityFactory;
        private readonly IStaffPhoneDataQueries _staffPhoneDataQueries;
        private readonly IStaffRightsGroupAssignmentDataQueries _staffRightsGroupAssignmentDataQueries;

        public StaffEntityQueries(IStaffDataQueries dataQueries, IStaffPhoneDataQueries staffPhoneDataQueries,
            IStaffRightsGroupAssignmentDataQueries staffRightsGroupAssignmentDataQueries, IEntityFactory entityFactory)
        {
            _entityFactory = entityFactory;
            _staffPhoneDataQueries = staffPhoneDataQueries;
            _staffRightsGroupAssignmentDataQueries = staffRightsGroupAssignmentDataQueries;
            _dataQueries = dataQueries;
        }

        #region IEntityQueries<IStaffEntity,StaffGuid> Members

        public List<IStaffEntity> GetAll()
        {
            // Maps each row one-to-one through CreateStaff. ToList runs the deferred Select now,
            // so the factory is called once per row here rather than on every later enumeration.
            return _dataQueries.GetAll().Select(dm => _entityFactory.CreateStaff(dm)).ToList();
        }

        public List<IStaffEntity> GetAll(List<StaffGuid> keys)
        {
            return _dataQueries.GetAll(keys).Select(dm => _entityFactory.CreateStaff(dm)).ToList();
        }

        public IStaffEntity Get(StaffGuid key)
        {
            var dm = _dataQueries.Get(key);
            return _entityFactory.CreateStaff(dm);
        }

        public List<StaffGuid> GetAllKeys()
        {
            return _dataQueries.GetAllKeys();
        }

        #endregion

        #region IStaffEntityQueries Members

        public List<IStaffEntity> GetOthersByInitials(StaffGuid staffId, string initials)
        {
            return _dataQueries.GetOthersByInitials(staffId, initials).Select(dm => _entityFactory.CreateStaff(dm))
                .ToList();
        }

        /// <summary>
        /// Returns the raw data model and skips the entity factory. It uses the same data query
        /// call as Get.
        /// </summary>
        public StaffDataModel GetDataModel(StaffGuid staffGuid)
        {
            return _dataQueries.Get(staffGuid);
        }

        public List<StaffPhoneDataModel> GetPhoneDataModels(StaffGuid staffGuid)
        {
            // Drops rows whose DBFlag has bit 0 set and keeps rows with a null flag. For example,
            // DBFlag 3 gives 3 & 1 = 1 and the row is dropped; DBFlag 2 gives 0 and the row is
            // kept.
            return _staffPhoneDataQueries.GetAll(staffGuid)
                .Where(dm => !(dm.DBFlag.HasValue && ((dm.DBFlag & 1) == 1))).ToList();
        }

        public List<Staff_RightsGroupDataModel> GetStaffRightsGroupAssignmentDataModels(StaffGuid staffGuid)
        {
            // Same bit-0 rule as the phone rows, applied to the lowercase dbflag column of the
            // assignment model.
            return _staffRightsGroupAssignmentDataQueries.GetAll(staffGuid).Where(dm => !(dm.dbflag.HasValue &&
                ((dm.dbflag & 1) == 1))).ToList();
        }

        public IStaffEntity GetByLogin(string login)
        {
            return _entityFactory.CreateStaff(_dataQueries.GetByLogin(login));
        } // GetByLogin

        public List<StaffGuid> GetPageKeys(int pageNumber, int pageSize)
        {
            // A page number or page size below 1 returns an empty list without calling the data
            // layer. For example, GetPageKeys(0, 20) returns an empty list, while GetPageKeys(1,
            // 20) is forwarded.
            if (pageNumber < 1)
                return new List<StaffGuid>();

            if (pageSize < 1)
                return new List<StaffGuid>();

            return _dataQueries.GetPageKeys(pageNumber, pageSize);
        }

        #endregion
    }
}
