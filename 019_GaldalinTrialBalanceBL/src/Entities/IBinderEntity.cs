/*
 * Declares a binder, a lazy entity identified by a BinderGuid that sits in a local file room,
 * belongs to a client and holds workpapers. Everything is read-only: the user's access and freeze
 * rights, the period sequence type, a set of dates, status, charge code and last sync date.
 */
using System;
using System.Collections.Generic;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.BL.EntityLists;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;


namespace Galdalin.TrialBalance.BL.Entities
{
    public interface IBinderEntity : ILazyEntity
    {
        /// <summary>
        /// Unique Identifier for this binder
        /// </summary>
        BinderGuid BinderGuid { get; }
        string Index { get; }
        string Name { get; }
        string Description { get; }
        ILocalFileRoomEntity LocalFileRoom { get; }
        IClientEntity Client { get; }
        bool HasAccessRights { get; }
        bool UserFreezeRight { get; }
        bool UserUnFreezeRight { get; }
        PeriodType PeriodSequenceType { get; }
        string PeriodSequenceTypeName { get; }
        /// <summary>
        /// Every date on the binder is nullable, so callers must handle a missing value before
        /// using it.
        /// </summary>
        DateTime? CpbDate { get; }
        DateTime? CpeDate { get; }
        DateTime? CyeDate { get; }
        DateTime? CreatedDate { get; }
        DateTime? BinderDeliveryDate { get; }
        DateTime? ReportReleaseDate { get; }
        DateTime? DateOfReport { get; }
        bool IsFinalized { get; }
        DateTime? FinalizedDate { get; }
        DateTime? ArchivedDate { get; }
        BinderStatus Status { get; }
        string StatusName { get; }
        string ChargeCode { get; }
        DateTime? LastSyncDate { get; }
        /// <summary>
        /// Returns one piece of binder information, chosen by the BinderInfoIndex value passed in.
        /// </summary>
        string GetInfo(BinderInfoIndex binderInfoIndex);
        List<IWorkpaperEntity> Workpapers { get; }
        /// <summary>
        /// Looks up a single workpaper of this binder by its WorkpaperGuid.
        /// </summary>
        IWorkpaperEntity GetWorkpaper(WorkpaperGuid workpaperGuid);
    }
}
