/*
 * Holds input for assigning staff to binders: both lists carry validation attributes, alongside
 * the acting staff member's id and a lock-failure flag.
 */
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Features.Binder.CustomAttributes;
using Galdalin.Engagement.Infrastructure.Guids;
using System.Collections.Generic;

namespace Galdalin.Engagement.BL.Features.Binder.StaffAssignment
{
	public class AssignBinderStaffRequest
	{
		[RequiredValidStaff] public List<StaffGuid> Staff { get; set; }
		[RequiredValidBinder] public List<IBinderEntity> Binders { get; set; }
		public StaffGuid LoggedInStaffGuid { get; set; }
		public bool BinderLockFailed { get; set; }
		/// <summary>
		/// This and LockBinder default to true, so callers must opt out explicitly.
		/// </summary>
		public bool LogActivity { get; set; } = true;
		public bool LockBinder { get; set; } = true;
	}
}
