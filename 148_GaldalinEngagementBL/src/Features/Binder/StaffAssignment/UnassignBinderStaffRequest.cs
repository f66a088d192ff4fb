/*
 * Holds input for removing staff from binders as explicit binder-staff pairs, with a result object
 * that splits those pairs into unassigned and not unassigned.
 */
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.Infrastructure.Guids;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Galdalin.Engagement.BL.Features.Binder.StaffAssignment
{
	public class UnassignBinderStaffRequest
	{
		public List<(IBinderEntity Binder, IStaffEntity Staff)> BinderStaff { get; set; }
		[Required] public StaffGuid LoggedInStaffGuid { get; set; }
		public bool BinderLockFailed { get; set; }
		/// <summary>
		/// Get-only and created with the request, so it is never null, though both of its lists
		/// start null until set.
		/// </summary>
		public UnassignBinderStaffRequestResult Result { get; } = new UnassignBinderStaffRequestResult();

		public class UnassignBinderStaffRequestResult
		{
			public List<(IBinderEntity Binder, IStaffEntity Staff)> BinderStaffUnassigned { get; set; }
			public List<(IBinderEntity Binder, IStaffEntity Staff)> BinderStaffNotUnassigned { get; set; }
		}
	}
}
