// The null binder that Context.GetBinder returns for a null or empty binder guid and that NullWorkpaperEntity gives
// as its binder; its source is not in the tree. Written after NullTeamEntity and NullWorkpaperEntity: every member
// gives a fixed empty, false or null value, and the requests it is handed change nothing.
using System;
using System.Collections.Generic;
using Galdalin.Engagement.Data.DataModels.Binder;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Entities
{
    /// <summary>
    /// Binder with no data. Every member returns a fixed empty, false or null value, so callers can
    /// hold it where no binder exists without checking the binder itself for null. Members typed as
    /// entities still return null.
    /// </summary>
    public class NullBinderEntity : IBinderEntity, IComparable
    {
        public BinderGuid BinderGuid => (BinderGuid)Guid.Empty;
        public IFileRoomEntity FileRoom => null;
        public IClientEntity Client => null;
        /// <summary>
        /// A new instance is built on each read, so changes a caller makes to it are never seen by
        /// the next read.
        /// </summary>
        public BinderDataModels DataModels => new BinderDataModels();
        public string BinderId => string.Empty;
        public string BinderName => string.Empty;
        public string Description => string.Empty;
        public IBinderTypeEntity Type => null;
        public IStaffEntity LeadPartner => null;
        public IPeriodSequenceTypeEntity Sequence => null;
        public int PeriodNumber => 0;
        public DateTime? CpbDate => null;
        public DateTime? CpeDate => null;
        public DateTime? CyeDate => null;
        public IStaffEntity CreatedBy => null;
        public DateTime? CreatedDate => null;
        public DateTime? LastChangedDate => null;
        public DateTime? DueDate => null;
        public DateTime? ReportReleaseDate => null;
        public DateTime? DateOfReport => null;
        public DateTime? DocumentCompletionDate => null;
        public DateTime? RetentionPeriodEndDate => null;
        public bool Finalized => false;
        public IStaffEntity FinalizedBy => null;
        public DateTime? FinalizedDate => null;
        public bool Archived => false;
        public IStaffEntity ArchivedBy => null;
        public DateTime? ArchivedDate => null;
        public string ArchivedServer => string.Empty;
        public string ArchivedFileName => string.Empty;
        public IBinderStatusEntity Status => null;
        public string ChargeCode => string.Empty;
        public DateTime? LastSyncDate => null;
        public string WorkpaperPath => string.Empty;
        /// <summary>
        /// Each list getter returns a fresh empty list, so items a caller adds are lost on the next
        /// call.
        /// </summary>
        public List<ITabEntity> Tabs => new List<ITabEntity>();
        public List<IWorkpaperEntity> Workpapers => new List<IWorkpaperEntity>();
        public List<IWorkpaperEntity> ConflictWorkpapers => new List<IWorkpaperEntity>();
        /// <summary>
        /// Never returns null. It gives a null workpaper that still carries the requested guid.
        /// </summary>
        public IWorkpaperEntity GetWorkpaper(WorkpaperGuid workpaperGuid) => new NullWorkpaperEntity(workpaperGuid);
        public List<ITeamEntity> Teams => new List<ITeamEntity>();
        public List<IStaffEntity> Staff => new List<IStaffEntity>();
        public IStaffRightsGroupEntity GetStaffRightsGroup(IStaffEntity staff) => null;
        /// <summary>
        /// Does nothing, because a null binder has no state to reset.
        /// </summary>
        public void Reset()
        {
        }
        /// <summary>
        /// Every request is ignored.
        /// </summary>
        public void Handle(object request)
        {
        }

        public override string ToString()
        {
            return BinderName;
        }

        public int CompareTo(object obj)
        {
            // BinderName is always empty, so the result depends only on obj. Text "" gives 0,
            // other text gives a negative value, and a null obj gives 1 because string.Compare
            // orders null before "".
            return string.Compare(ToString(), obj?.ToString(), StringComparison.CurrentCulture);
        }
    }
}
