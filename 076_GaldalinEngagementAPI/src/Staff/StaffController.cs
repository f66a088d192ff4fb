/*
 * Plain data shapes for staff responses: one pairs a staff guid with an action and the date it was
 * last known in use, the other describes a department.
 */
using PostSharp.Patterns.Model;
using System;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.API.Staff
{
    public class GetStaffLastKnownUseDateResponseDto
    {
		[Reference]
		public StaffGuid StaffGuid { get; set; }
        public string Action { get; set; }
        public DateTime LastKnownUseDate { get; set; }
	}

	public class StaffDepartmentResponseDto
	{
		public short DepartmentId { get; set; }
		public string Name { get; set; }
		public string Description { get; set; }

		/// <summary>
		/// Returning only Name lets a department display as its name in lists or logs.
		/// </summary>
		public override string ToString()
		{
			return Name;
		}
	}
}
