/*
 * Describes a binder as a read-only view. A binder is identified by BinderGuid and links to its
 * file room, client, staff and lookup entities. It also carries many nullable dates and flags,
 * plus the tab, workpaper, team and staff lists it holds. No property has a setter. Besides the
 * two lookup methods, Reset and Handle are the only members that take input, and Handle accepts an
 * untyped object request.
 */
using System;
using System.Collections.Generic;
using Galdalin.Engagement.Data.DataModels.Binder;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Entities
{
    /// <summary>
    /// Extends IComparable, so List.Sort can order binder lists; each implementation sets the
    /// ordering rule.
    /// </summary>
    public interface IBinderEntity : IComparable
    {
        BinderGuid BinderGuid { get; }

        IFileRoomEntity FileRoom { get; }
        IClientEntity Client { get; }

        /// <summary>
        /// These are the raw data models behind the binder, the same BinderDataModels type that
        /// IEntityFactory.CreateBinder accepts.
        /// </summary>
        BinderDataModels DataModels { get; }

        string BinderId { get; }
        string BinderName { get; }
        string Description { get; }
        IBinderTypeEntity Type { get; }
        IStaffEntity LeadPartner { get; }
        IPeriodSequenceTypeEntity Sequence { get; }
        int PeriodNumber { get; }
        /// <summary>
        /// Every date here is nullable, so check HasValue before using any of them.
        /// </summary>
        DateTime? CpbDate { get; }
        DateTime? CpeDate { get; }
        DateTime? CyeDate { get; }
        IStaffEntity CreatedBy { get; }
        DateTime? CreatedDate { get; }
        DateTime? LastChangedDate { get; }
        DateTime? DueDate { get; }
        DateTime? ReportReleaseDate { get; }
        DateTime? DateOfReport { get; }
        DateTime? DocumentCompletionDate { get; }
        DateTime? RetentionPeriodEndDate { get; }
        bool Finalized { get; }
        IStaffEntity FinalizedBy { get; }
        DateTime? FinalizedDate { get; }
        bool Archived { get; }
        IStaffEntity ArchivedBy { get; }
        DateTime? ArchivedDate { get; }
        string ArchivedServer { get; }
        string ArchivedFileName { get; }
        IBinderStatusEntity Status { get; }
        string ChargeCode { get; }
        DateTime? LastSyncDate { get; }
        string WorkpaperPath { get; }

        List<ITabEntity> Tabs { get; }
        List<IWorkpaperEntity> Workpapers { get; }
        List<IWorkpaperEntity> ConflictWorkpapers { get; }
        /// <summary>
        /// Finds one workpaper by guid; the implementation decides what comes back for an unknown
        /// guid.
        /// </summary>
        IWorkpaperEntity GetWorkpaper(WorkpaperGuid workpaperGuid);

        List<ITeamEntity> Teams { get; }
        List<IStaffEntity> Staff { get; }
        /// <summary>
        /// Takes a staff entity rather than a guid, so the rights group is resolved for that person
        /// within this binder.
        /// </summary>
        IStaffRightsGroupEntity GetStaffRightsGroup(IStaffEntity staff);

        void Reset();
        void Handle(object request);
    }
}
