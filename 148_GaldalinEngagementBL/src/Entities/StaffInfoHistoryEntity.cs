/*
 * Exposes one staff member's history record (start and end dates, name parts and initial) as
 * read-only properties keyed by a StaffGuid. Each property reads through DataModel, which hands a
 * SemiEagerProperty a delegate that queries IStaffInfoHistoryEntityQueries by the base Guid.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.Engagement.BL.Entities.Queries;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Entities
{
    public class StaffInfoHistoryEntity : LazyEntity<StaffGuid>, IStaffInfoHistoryEntity
    {
        /// <summary>
        /// Initialized up front by the model-taking constructor, otherwise left for DataModel to
        /// obtain through Get.
        /// </summary>
        private readonly SemiEagerProperty<StaffInfoHistoryDataModel> _dataModel;
        private readonly IStaffInfoHistoryEntityQueries _entityQueries;

        public StaffInfoHistoryEntity(StaffGuid staffGuid, IStaffInfoHistoryEntityQueries entityQueries) : base(staffGuid)
        {
            _dataModel = new SemiEagerProperty<StaffInfoHistoryDataModel>();
            _entityQueries = entityQueries;
        }

        /// <summary>
        /// StaffInfoGUID becomes the entity's Guid, so a null dataModel throws before the body
        /// runs.
        /// </summary>
        public StaffInfoHistoryEntity(StaffInfoHistoryDataModel dataModel, IStaffInfoHistoryEntityQueries staffQueries) : base(dataModel.StaffInfoGUID)
        {
            _dataModel = new SemiEagerProperty<StaffInfoHistoryDataModel>();
            _dataModel.Initialize(dataModel);
            _entityQueries = staffQueries;
        }

        private StaffInfoHistoryDataModel DataModel
        {
            get
            {
                // The delegate reads base.Guid, the key fixed at construction.
                return _dataModel.Get(() => _entityQueries.GetDataModel(base.Guid));
            }
        }
        #region Public Properties

        public DateTime StartDate 
        {
            get
            {
                return DataModel.StartDate;
            }
        }

        public DateTime? EndDate 
        {
            get
            {
                // A null EndDate is passed through unchanged.
                return DataModel.EndDate;
            }
        }

        public string FirstName 
        {
            get
            {
                return DataModel.FirstName;
            }
        }

        public string MiddleName 
        {
            get
            {
                return DataModel.MiddleName;
            }
        }

        public string LastName 
        {
            get
            {
                return DataModel.LastName;
            }
        }

        public string StaffInitial 
        {
            get
            {
                return DataModel.StaffInitial;
            }
        }

        #endregion
    }
}
