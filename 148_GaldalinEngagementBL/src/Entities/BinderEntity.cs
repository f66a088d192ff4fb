/*
 * Represents one binder: it exposes fields of the admin binder data model and the entities related
 * to it, such as file room, client, staff, status, tabs, workpapers and teams, each obtained by
 * passing a loader delegate to a property holder. Binder-specific data comes from
 * IBinderEntityQueries, while staff, clients, file rooms, types and statuses are looked up through
 * IContext. Most scalar properties read through DataModels, so their first read runs the
 * data-model query unless the second constructor supplied the models. Handle(object) routes change
 * requests by type name and resets only the holders each change affects. Unknown requests reset
 * every holder except the data models.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.BL.Entities.Queries;
using Galdalin.Engagement.BL.Features.Binder.StaffAssignment;
using Galdalin.Engagement.BL.Features.Binder.TeamAssignment;
using Galdalin.Engagement.BL.Features.Tab;
using Galdalin.Engagement.BL.Features.TabNote;
using Galdalin.Engagement.Data.DataModels.Binder;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Entities
{
    /// <summary>
    /// Most members read DataModels.AdminBinder; related entities are built from its ids through
    /// IContext.
    /// </summary>
    public class BinderEntity : LazyEntity<BinderGuid>, IBinderEntity, IComparable
    {
        /// <summary>
        /// Per-staff alternate rights rows for this binder, read only by GetStaffRightsGroup.
        /// </summary>
        private readonly LazyProperty<List<Binder_Staff_AltRightsGroupDataModel>>
            _alternateStaffRightsGroupDataModels;

        private readonly LazyProperty<IStaffEntity> _archivedBy;

        private readonly LazyProperty<IBinderStatusEntity> _binderStatus;
        private readonly LazyProperty<IBinderTypeEntity> _binderType;
        private readonly LazyProperty<IClientEntity> _client;
        /// <summary>
        /// Searched by GetWorkpaper only after the regular workpaper list has no match.
        /// </summary>
        private readonly LazyProperty<List<IWorkpaperEntity>> _conflictWorkpapers;
        private readonly IContext _context;
        private readonly LazyProperty<IStaffEntity> _createdBy;
        /// <summary>
        /// Unlike the other holders, this one can be filled up front by the data-model constructor,
        /// and Reset never clears it.
        /// </summary>
        private readonly SemiEagerProperty<BinderDataModels> _dataModels;
        private readonly IBinderEntityQueries _entityQueries;
        /// <summary>
        /// Used for the data-model query, the last sync date query and both file room lookups.
        /// </summary>
        private readonly FileRoomGuid _fileRoomGuid;
        private readonly LazyProperty<IStaffEntity> _finalizedBy;
        private readonly LazyProperty<DateTime?> _lastSyncDate;
        private readonly LazyProperty<IStaffEntity> _leadPartner;
        private readonly LazyProperty<IFileRoomEntity> _lfr;
        private readonly LazyProperty<IPeriodSequenceTypeEntity> _periodSequenceType;
        private readonly LazyProperty<List<IStaffEntity>> _staff;
        private readonly LazyProperty<List<ITabEntity>> _tabs;
        private readonly LazyProperty<List<ITeamEntity>> _teams;
        private readonly LazyProperty<List<IWorkpaperEntity>> _workpapers;

        /// <summary>
        /// Only creates empty holders and stores dependencies; no query runs here.
        /// </summary>
        public BinderEntity(FileRoomGuid fileRoomGuid, BinderGuid binderGuid,
            IBinderEntityQueries entityQueries, IContext context) : base(binderGuid)
        {
            _createdBy = new LazyProperty<IStaffEntity>();
            _finalizedBy = new LazyProperty<IStaffEntity>();
            _archivedBy = new LazyProperty<IStaffEntity>();
            _leadPartner = new LazyProperty<IStaffEntity>();
            _binderStatus = new LazyProperty<IBinderStatusEntity>();
            _lastSyncDate = new LazyProperty<DateTime?>();
            _teams = new LazyProperty<List<ITeamEntity>>();
            _staff = new LazyProperty<List<IStaffEntity>>();
            _lfr = new LazyProperty<IFileRoomEntity>();
            _client = new LazyProperty<IClientEntity>();
            _binderType = new LazyProperty<IBinderTypeEntity>();
            _tabs = new LazyProperty<List<ITabEntity>>();
            _workpapers = new LazyProperty<List<IWorkpaperEntity>>();
            _conflictWorkpapers = new LazyProperty<List<IWorkpaperEntity>>();
            _dataModels = new SemiEagerProperty<BinderDataModels>();
            _periodSequenceType = new LazyProperty<IPeriodSequenceTypeEntity>();
            _alternateStaffRightsGroupDataModels = new LazyProperty<List<Binder_Staff_AltRightsGroupDataModel>>();
            _fileRoomGuid = fileRoomGuid;
            _entityQueries = entityQueries;
            _context = context;
        }

        /// <summary>
        /// Takes the file room and binder ids from the admin binder model, then seeds the
        /// data-model holder so DataModels needs no query. The ids are read before the chained
        /// constructor runs, so dataModels and its AdminBinder must be non-null.
        /// </summary>
        public BinderEntity(BinderDataModels dataModels, IBinderEntityQueries entityQueries, IContext context) : this(
            dataModels.AdminBinder.lfrguid, dataModels.AdminBinder.bid, entityQueries, context)
        {
            _dataModels.Initialize(dataModels);
        }

        /// <summary>
        /// Loads by the stored file room guid and this binder's Guid when the holder has no value
        /// yet.
        /// </summary>
        public BinderDataModels DataModels => _dataModels.Get(() => _entityQueries.GetDataModels(_fileRoomGuid, Guid));

        public List<IWorkpaperEntity> ConflictWorkpapers =>
            _conflictWorkpapers.Get(() => _entityQueries.GetConflictWorkpapers(this), new List<IWorkpaperEntity>());

        private List<Binder_Staff_AltRightsGroupDataModel> AlternateStaffRightsGroupDataModels =>
            _alternateStaffRightsGroupDataModels.Get(() => _entityQueries.GetAlternateStaffRightsGroupDataModels(this),
                new List<Binder_Staff_AltRightsGroupDataModel>());

        /// <summary>
        /// Clears every cached related entity and list but leaves _dataModels alone, so scalar
        /// fields such as BinderName keep their current values.
        /// </summary>
        public void Reset()
        {
            _lfr.Reset();
            _client.Reset();
            _binderType.Reset();
            _leadPartner.Reset();
            _periodSequenceType.Reset();
            _createdBy.Reset();
            _finalizedBy.Reset();
            _archivedBy.Reset();
            _binderStatus.Reset();
            _lastSyncDate.Reset();
            _tabs.Reset();
            _workpapers.Reset();
            _conflictWorkpapers.Reset();
            _teams.Reset();
            _staff.Reset();
            _alternateStaffRightsGroupDataModels.Reset();
        }

        public BinderGuid BinderGuid => Guid;

        public void ResetWorkPapers()
        {
            _workpapers.Reset();
        }

        public void ResetTabs()
        {
            _tabs.Reset();
        }

        /// <summary>
        /// When lfrguid equals cfrid, the central file room is tried first and the local one is the
        /// fallback; otherwise the order is reversed. Both lookups use the stored _fileRoomGuid,
        /// and the cast lets ?? join the two different return types.
        /// </summary>
        public IFileRoomEntity FileRoom =>
            _lfr.Get(() => DataModels.AdminBinder.lfrguid == DataModels.AdminBinder.cfrid
                ? (IFileRoomEntity)_context.GetCentralFileRoom(_fileRoomGuid) ?? _context.GetLocalFileRoom(_fileRoomGuid)
                : (IFileRoomEntity)_context.GetLocalFileRoom(_fileRoomGuid) ?? _context.GetCentralFileRoom(_fileRoomGuid));

        public IClientEntity Client => _client.Get(() => _context.GetClient(DataModels.AdminBinder.clnt));

        public string BinderId => DataModels.AdminBinder.bndindex;

        public string BinderName => DataModels.AdminBinder.name;

        public string Description => DataModels.AdminBinder.title;

        public IBinderTypeEntity Type => _binderType.Get(() => _context.GetBinderType(DataModels.AdminBinder.bndtype));

        public IStaffEntity LeadPartner =>
            _leadPartner.Get(() => _context.GetStaff(DataModels.AdminBinder.leadpartner));

        /// <summary>
        /// Built directly from the sequence type id instead of being looked up through IContext.
        /// </summary>
        public IPeriodSequenceTypeEntity Sequence => _periodSequenceType.Get(() =>
            new PeriodSequenceTypeEntity(DataModels.AdminBinder.periodseqtypeid));

        public int PeriodNumber => DataModels.AdminBinder.periodnum;

        public DateTime? CpbDate => DataModels.AdminBinder.begdate;

        public DateTime? CpeDate => DataModels.AdminBinder.enddate;

        public DateTime? CyeDate => DataModels.AdminBinder.yedate;

        public IStaffEntity CreatedBy =>
            _createdBy.Get(() => _context.GetStaff(DataModels.AdminBinder.createdby));

        public DateTime? CreatedDate => DataModels.AdminBinder.dtcreated;

        public DateTime? LastChangedDate => DataModels.AdminBinder.lastchangeddate;

        /// <summary>
        /// A null dtdeliv or one whose year is 1901 or earlier gives null; a year of 1902 or later
        /// returns the stored value.
        /// </summary>
        public DateTime? DueDate => DataModels.AdminBinder.dtdeliv is not {Year: > 1901}
            ? null
            : DataModels.AdminBinder.dtdeliv;

        /// <summary>
        /// Unlike DueDate, the source is read with .Year directly, and any year of 1901 or earlier,
        /// including DateTime.MinValue's year 1, becomes null.
        /// </summary>
        public DateTime? ReportReleaseDate => DataModels.AdminBinder.ReportReleaseDate.Year <= 1901
            ? null
            : DataModels.AdminBinder.ReportReleaseDate;

        public DateTime? DateOfReport => DataModels.AdminBinder.DateOfReport.Year <= 1901
            ? null
            : DataModels.AdminBinder.DateOfReport;

        public DateTime? DocumentCompletionDate => DataModels.AdminBinder.DCD.Year <= 1901
            ? null
            : DataModels.AdminBinder.DCD;

        public DateTime? RetentionPeriodEndDate => DataModels.AdminBinder.RetentionPeriodEndDate.Year <= 1901
            ? null
            : DataModels.AdminBinder.RetentionPeriodEndDate;

        /// <summary>
        /// A null Status makes this false through the null-conditional access.
        /// </summary>
        public bool Finalized => Status?.Status == BinderStatus.SignedOff;

        /// <summary>
        /// The Finalized check runs when the value is loaded; Reset clears this holder together
        /// with the status holder.
        /// </summary>
        public IStaffEntity FinalizedBy => _finalizedBy.Get(() =>
            !Finalized ? null : _context.GetStaff(DataModels.AdminBinder.finalizedby));

        /// <summary>
        /// Returns the stored date only while the status is SignedOff.
        /// </summary>
        public DateTime? FinalizedDate => !Finalized ? null : DataModels.AdminBinder.dtfinalized;

        public bool Archived => Status?.Status == BinderStatus.Archived;

        /// <summary>
        /// Returns null unless the status is Archived, as do the other archive members that follow.
        /// </summary>
        public IStaffEntity ArchivedBy => _archivedBy.Get(() =>
            !Archived ? null : _context.GetStaff(DataModels.AdminBinder.archivedby));

        public DateTime? ArchivedDate => !Archived ? null : DataModels.AdminBinder.dtarchived;

        public string ArchivedServer => !Archived ? null : DataModels.AdminBinder.archivedlocation;

        public string ArchivedFileName => !Archived ? null : DataModels.AdminBinder.archivedfilename;

        public IBinderStatusEntity Status =>
            _binderStatus.Get(() => _context.GetBinderStatus(DataModels.AdminBinder.status));

        public string ChargeCode => DataModels.AdminBinder.chrgcode;

        /// <summary>
        /// Queried separately through IBinderEntityQueries rather than read from DataModels.
        /// </summary>
        public DateTime? LastSyncDate =>
            _lastSyncDate.Get(() => _entityQueries.GetLastSyncDate(_fileRoomGuid, BinderGuid));

        /// <summary>
        /// Joins the file room's workpaper folder with this binder's guid, so reading it also
        /// resolves FileRoom.
        /// </summary>
        public string WorkpaperPath => Path.Combine(FileRoom.WorkpaperPath, BinderGuid);

        public List<ITabEntity> Tabs => _tabs.Get(() => _entityQueries.GetTabs(this), new List<ITabEntity>());

        public List<IWorkpaperEntity> Workpapers => _workpapers.Get(() => _entityQueries.GetWorkpapers(this),
            new List<IWorkpaperEntity>());

        /// <summary>
        /// Never returns null. An invalid binder or workpaper guid gives an empty null-object, a
        /// guid found in neither list gives a null-object carrying that guid, and the regular list
        /// wins over the conflict list when both contain it.
        /// </summary>
        public IWorkpaperEntity GetWorkpaper(WorkpaperGuid workpaperGuid)
        {
            if (workpaperGuid == null || !workpaperGuid.IsValid || !BinderGuid.IsValid)
            {
                return new NullWorkpaperEntity();
            }

            return (Workpapers.FirstOrDefault(w => w.WorkpaperGuid == workpaperGuid) ??
                    ConflictWorkpapers.FirstOrDefault(w => w.WorkpaperGuid == workpaperGuid)) ??
                   new NullWorkpaperEntity(workpaperGuid);
        }

        /// <summary>
        /// Each assigned team row is resolved through IContext, and teams marked Deleted are
        /// dropped.
        /// </summary>
        public List<ITeamEntity> Teams => _teams.Get(() => _entityQueries.GetTeamAssignedDataModels(this)
            .Select(dm =>
                _context.GetTeam(dm.teamguid)).Where(t => !t.Deleted).ToList(), new List<ITeamEntity>());

        /// <summary>
        /// Unlike Teams, assigned staff are not filtered, so every assignment row yields an entry.
        /// </summary>
        public List<IStaffEntity> Staff => _staff.Get(() => _entityQueries.GetStaffAssignedDataModels(this)
            .Select(dm =>
                _context.GetStaff(dm.StaffGuid)).ToList(), new List<IStaffEntity>());

        /// <summary>
        /// Returns null for staff who are neither assigned directly nor members of a non-deleted
        /// team. For example, a team member with an alternate row whose rights_no is 3 gets
        /// AlternateStaffGroup, while one whose row holds 0, or who has no row, gets StaffGroup.
        /// </summary>
        public IStaffRightsGroupEntity GetStaffRightsGroup(IStaffEntity staff)
        {            
            if (!Staff.Contains(staff) && !Teams.Any(t => t.Staff.Contains(staff)))
            {
                return null;
            }
            
            var dm = AlternateStaffRightsGroupDataModels.FirstOrDefault(dm => dm.StaffGuid == staff.StaffGuid);
            if (dm is {rights_no: not 0})
            {
                return staff.AlternateStaffGroup;
            }

            return staff.StaffGroup;
        }

        /// <summary>
        /// Orders binders by their display text, using string.CompareTo, which is
        /// culture-sensitive.
        /// </summary>
        public int CompareTo(object obj)
        {
            return ToString().CompareTo(obj.ToString());
        }

        public override string ToString()
        {
            // With BinderId "A1" and name "Planning" this gives "A1 - Planning"; with an empty
            // BinderId it gives just "Planning".
            return !string.IsNullOrEmpty(BinderId) ? $"{BinderId} - {BinderName}" : BinderName;
        }

        public void Handle(object request)
        {
            // Matches on the simple type name, not the namespace-qualified one, and each case
            // casts with as before calling the typed overload.
            switch (request.GetType().Name)
            {
                case "AssignBinderStaffRequest":
                    Handle(request as AssignBinderStaffRequest);
                    break;
                case "AssignBinderTeamsRequest":
                    Handle(request as AssignBinderTeamsRequest);
                    break;
                case "UnassignBinderTeamsRequest":
                    Handle(request as UnassignBinderTeamsRequest);
                    break;
                case "TabAddRequest":
                    Handle(request as TabAddRequest);
                    break;
                case "TabNoteAddRequest":
                    Handle(request as TabNoteAddRequest);
                    break;
                case "BulkTabNoteAddRequest":
                    Handle(request as BulkTabNoteAddRequest);
                    break;
                default:
                    // Any other request clears every cached relation, though DataModels stays
                    // loaded.
                    Reset();
                    break;
            }
        }

        private void Handle(AssignBinderStaffRequest request)
        {
            _staff.Reset();
        }

        private void Handle(AssignBinderTeamsRequest request)
        {
            _teams.Reset();
        }

        /// <summary>
        /// Also clears staff and alternate rights rows, which GetStaffRightsGroup reads together
        /// with Teams.
        /// </summary>
        private void Handle(UnassignBinderTeamsRequest request)
        {
            _teams.Reset();
            _staff.Reset();
            _alternateStaffRightsGroupDataModels.Reset();
        }

        /// <summary>
        /// Reading Tabs here loads the tab list if needed; every tab then receives the request.
        /// </summary>
        private void Handle(BulkTabNoteAddRequest request)
        {
            Tabs.ForEach(t => t.Handle(request));
        }

        private void Handle(TabNoteAddRequest request)
        {
            // Forwards only to the tab whose guid equals the request's TabGuid.
            Tabs.Find(t => t.TabGuid == request.TabGuid).Handle(request);
        }

        private void Handle(TabAddRequest request)
        {
            // Clears the tab list so the next read of Tabs queries it again and includes the added
            // tab.
            _tabs.Reset();
        }
    }
}
