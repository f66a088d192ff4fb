/*
 * Carries the caller's input for a roll forward, plus the id of the new binder, which only this
 * assembly can set.
 */
using Galdalin.Engagement.Infrastructure.Guids;
using System;

namespace Galdalin.Engagement.API.Binder.RollForward
{
    public class RollForwardBinderRequestDto
	{
		public BinderGuid PriorPeriodBinderId { get; set; }
		public string BinderName { get; set; }
		public string BinderIndex { get; set; }
		public string Description { get; set; }
		public short BinderType { get; set; }
		public string ChargeCode { get; set; }
		public StaffGuid LeadPartner { get; set; }
		public FileRoomGuid FileRoomId { get; set; }
		public DateTime? DueDate { get; set; }
		public int WriteupBalanceToRollToBeginning { get; set; }
		/// <summary>
		/// Stays unset until RollForwardToBlankBinder runs.
		/// </summary>
		public BinderGuid RollForwardBinderId { get; internal set; }
    }
}
