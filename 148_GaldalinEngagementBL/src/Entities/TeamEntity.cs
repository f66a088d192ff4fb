/*
 * Represents a team, identified by its TeamGuid, whose data model is either supplied at
 * construction or fetched through the team queries on first use. Properties read that model, and
 * the deleted state comes from one bit of a flag field. The staff list is built by querying the
 * team's staff records and resolving each one through the context. Teams sort by name. An
 * assign/unassign staff request clears the held staff list so the next read queries again.
 */
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.Engagement.BL.Entities.Queries;
using Galdalin.Engagement.BL.Features.Staff.TeamAssignment;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.Infrastructure.Guids;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galdalin.Engagement.BL.Entities
{
    public class TeamEntity : LazyEntity<TeamGuid>, ITeamEntity, IComparable
    {
        readonly ITeamEntityQueries _entityQueries;
        readonly IContext _context;
        /// <summary>
        /// Filled at once by the data-model constructor; otherwise fetched through the queries by
        /// Guid when first needed.
        /// </summary>
        readonly SemiEagerProperty<TeamDataModel> _dataModel = new SemiEagerProperty<TeamDataModel>();

        readonly LazyProperty<List<IStaffEntity>> _staff = new LazyProperty<List<IStaffEntity>>();
        public TeamEntity(TeamGuid teamGuid, ITeamEntityQueries entityQueries, IContext context)
            : base(teamGuid)
        {
            _entityQueries = entityQueries;
            _context = context;
        }
        public TeamEntity(TeamDataModel dataModel, ITeamEntityQueries entityQueries, IContext context)
            : this(dataModel.teamguid, entityQueries, context)
        {
            // Pre-filling here means DataModel reads never call GetDataModel for this instance.
            _dataModel.Initialize(dataModel);
        }
        TeamDataModel DataModel
        {
            get { return _dataModel.Get(() => _entityQueries.GetDataModel(Guid), null); }
        }
        /// <summary>
        /// Guid-35
        /// </summary>
        public TeamGuid TeamGuid
        {
            get { return DataModel.teamguid; }
        }

        /// <summary>
        /// Alpha-50
        /// </summary>
        public string Name
        {
            get { return DataModel.name; }
        }
        /// <summary>
        /// Alpha-254
        /// </summary>
        public string Description
        {
            get { return DataModel.description; }
        }

        /// <summary>
        /// Boolean
        /// </summary>
        public bool Builtin
        {
            get { return DataModel.builtin; }
        }
        public bool AssignNewStaffToExistingBinder
        { 
            get { return DataModel.AssignStaffExistingBinder; }
        }
        public bool AssignToNewBinder
        { 
            get { return DataModel.AssignTeamNewBinder; }

        }
        public DateTime LastChangedDate
        {
            get { return DataModel.lastchangeddate; }
        }
        public bool Deleted
        {
            // Only the lowest bit of dbflag counts: a dbflag of 3 gives 3 & 1 = 1, so true, while
            // 2 gives 0, so false.
            get { return (DataModel.dbflag & 1) == 1; }
        }
        public List<IStaffEntity> Staff
        {
            // Each staff record's staffguid is resolved to an entity through the context; an empty
            // list is passed as the second argument to Get.
            get { return _staff.Get(() => _entityQueries.GetStaff(TeamGuid)
                                            .Select(dm => _context.GetStaff(dm.staffguid))
                                            .ToList(), new List<IStaffEntity>()); }
        }

        public override string ToString()
        {
            return Name;
        }
        public int CompareTo(object obj)
        {
            // Compares the Name strings, because ToString returns Name, so sorting teams orders
            // them by name; obj is used only through its ToString.
            return ToString().CompareTo(obj.ToString());
        }

        public void Handle(object request)
        {
            // Requests are matched by their type's simple name rather than by a type check, and
            // requests of any other type are ignored.
            if (request.GetType().Name == "AssignUnAssignTeamsStaffRequest")
                Handle(request as AssignUnAssignTeamsStaffRequest);


        }
        void Handle(AssignUnAssignTeamsStaffRequest request)
        {
             // Clearing the held list makes the next Staff read query the team's staff again after
             // assignments change.
             _staff.Reset();
        }
    }
}
