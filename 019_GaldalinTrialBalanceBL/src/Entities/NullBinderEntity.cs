/*
 * Stands in for a binder where none exists, so callers get harmless defaults instead of null
 * checks. Text members return empty strings, the identity is the empty Guid, and Status is
 * Inprogress. Auto-properties that are never set return their type defaults: null dates, false
 * rights flags and null references. Workpaper lookups yield empty results rather than failing.
 */
using System;
using System.Collections.Generic;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.BL.EntityLists;
using Galdalin.TrialBalance.Infrastructure.Enums;

using Galdalin.TrialBalance.BL.Entities;

namespace Galdalin.TrialBalance.BL.Entities
{
	internal class NullBinderEntity : IBinderEntity, ILazyEntity
	{
		public BinderGuid BinderGuid { get { return (BinderGuid)Guid.Empty; } }
		public string Index { get { return String.Empty; } }
		public string Name { get { return String.Empty; } }
		public string Description { get { return String.Empty; } }
		/// <summary>
		/// LocalFileRoom and Client have no setter or initializer, so both are always null; callers
		/// must still guard them.
		/// </summary>
		public ILocalFileRoomEntity LocalFileRoom { get; }
		public IClientEntity Client { get; }
		public bool HasAccessRights { get; }
		public bool UserFreezeRight { get; }
		public bool UserUnFreezeRight { get; }
		public PeriodType PeriodSequenceType { get; }
		public string PeriodSequenceTypeName { get { return String.Empty; } }

		public DateTime? CpbDate { get; }
		public DateTime? CpeDate { get; }
		public DateTime? CybDate { get; }
		public DateTime? CyeDate { get; }

		public DateTime? CreatedDate { get; }
		public DateTime? BinderDeliveryDate { get; }
		public DateTime? ReportReleaseDate { get; }
		public DateTime? DateOfReport { get; }

		public bool IsFinalized { get; }
		public DateTime? FinalizedDate { get; }
		public DateTime? ArchivedDate { get; }
		/// <summary>
		/// Fixed to Inprogress rather than the enum's default value.
		/// </summary>
		public BinderStatus Status { get { return BinderStatus.Inprogress; } }
		public string StatusName { get { return String.Empty; } }
		public string ChargeCode { get { return String.Empty; } }
		public DateTime? LastSyncDate { get; }

		public string GetInfo(BinderInfoIndex binderInfoIndex)
		{
			return String.Empty;
		}

		/// <summary>
		/// A new empty list is built on each read, so anything a caller adds is lost.
		/// </summary>
		public List<IWorkpaperEntity> Workpapers { get { return new List<IWorkpaperEntity>(); } }
		public IWorkpaperEntity GetWorkpaper(WorkpaperGuid workpaperGuid)
		{
			// Ignores workpaperGuid and returns a fresh null workpaper every time.
			return new NullWorkpaperEntity();
		}
	}
}
