/*
 * Rolls a binder forward into a new, empty binder for the next period, then copies the prior
 * binder's staff, teams and, when one exists, its knowledge coach binder onto the new one. A
 * delete step removes the new binder after a failed roll. Each step opens its own BL context and
 * hands one request object to that context's request sink. RollForwardToBlankBinder stores the new
 * binder id on the shared request, and every later step reads that id, so it must run first on the
 * same request object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.BL.Features.Binder;
using Galdalin.Engagement.BL.Features.Binder.StaffAssignment;
using Galdalin.Engagement.BL.Features.Binder.TeamAssignment;
using Galdalin.Engagement.Data;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.API.Binder.RollForward
{
    internal class RollForwardBinder
    {
		private readonly IApiContext _apiContext;

	    public RollForwardBinder(IApiContext apiContext)
	    {
		    _apiContext = apiContext;
	    }

        public void RollForwardToBlankBinder(RollForwardBinderRequestDto request)
        {
	        // The id is written back to the request so the later steps can find the new binder;
	        // calling this method again replaces it.
	        request.RollForwardBinderId = Guid.NewGuid();

	        using (var context = BL.Context.Instance)
	        {
		        var existingBinder = context.GetBinder(request.FileRoomId, request.PriorPeriodBinderId);

		        // The year end moves forward one year only when the prior period is the last one
		        // before year end. For example, Quarterly period 4 with a year end of 2023-12-31
		        // gives 2024-12-31, while other periods keep 2023-12-31. CyeDate must have a
		        // value, or .Value throws.
		        var yearEndBoundary = RollBeyondYearEnd(existingBinder.Sequence.Sequence, existingBinder.PeriodNumber) ? existingBinder.CyeDate.Value.AddYears(1): existingBinder.CyeDate.Value;

		        var binderYearEnd = yearEndBoundary;
		        var beginningDate = existingBinder.CpeDate.Value.AddDays(1);
		        // The new period starts the day after the prior period ends and spans
		        // MonthsInPeriod months. For example, a prior end of 2023-03-31 with 3 months
		        // gives 2023-04-01 to 2023-06-30.
		        var endingDate = existingBinder.CpeDate.Value.AddDays(1).AddMonths(existingBinder.Sequence.MonthsInPeriod).AddDays(-1);

		        // In a central data context, the local file room id is left empty and the
		        // request's file room becomes the central one; otherwise the central id comes from
		        // the prior binder's admin record. The due date falls back to the year end.
		        var request2 = new CreateBinderRequest
		        {
					BinderId = request.RollForwardBinderId,
			        BinderName = request.BinderName,
			        BinderIndex = request.BinderIndex,
			        Description = request.Description,
			        BinderType = request.BinderType,
			        ChargeCode = request.ChargeCode,
			        LeadPartner = request.LeadPartner,
			        LoggedInStaffGuid = _apiContext.StaffGuid,
			        FileRoomId = DataContext.SingletonIsCentral ? Guid.Empty : request.FileRoomId,
					CentralFileRoomId = DataContext.SingletonIsCentral ? request.FileRoomId : existingBinder.DataModels.AdminBinder.cfrid,
					ClientId = existingBinder.Client.ClientGuid,
					DueDate = request.DueDate ?? binderYearEnd,
					YearEndDate = binderYearEnd,
					PeriodSequenceTypeId = existingBinder.Sequence.Sequence,
					PeriodNumber = existingBinder.Sequence.GetNextPeriod(existingBinder.PeriodNumber),
					BeginningDate = beginningDate,
					EndingDate = endingDate
		        };

				context.RequestSink.Handle(request2);
	        }
        }

		public void AssignBinderStaff(RollForwardBinderRequestDto request)
		{
			using (var context = BL.Context.Instance)
			{
				var existingBinder = context.GetBinder(request.FileRoomId, request.PriorPeriodBinderId);
				var newBinder = context.GetBinder(request.FileRoomId, request.RollForwardBinderId);

				// Only staff that are not deleted and have a non-empty guid are copied from the
				// prior binder, and the new binder is not locked.
				var request2 = new AssignBinderStaffRequest
				{
					Binders = new List<IBinderEntity>{ newBinder },
					Staff = existingBinder.Staff.Where(s=>s.StaffGuid != Guid.Empty && s.Deleted == false).Select(s=>s.StaffGuid).ToList(),
					LoggedInStaffGuid = _apiContext.StaffGuid,
					LockBinder = false
				};

				context.RequestSink.Handle(request2);
			}
		}

		public void AssignBinderTeam(RollForwardBinderRequestDto request)
		{
			using (var context = BL.Context.Instance)
			{
				var existingBinder = context.GetBinder(request.FileRoomId, request.PriorPeriodBinderId);
				var newBinder = context.GetBinder(request.FileRoomId, request.RollForwardBinderId);
				// Teams are filtered the same way as staff: entries that are deleted or have an
				// empty guid are skipped.
				var request2 = new AssignBinderTeamsRequest
				{
					Binders = new List<IBinderEntity> { newBinder },
					TeamGuids = existingBinder.Teams.Where(t => t.TeamGuid != Guid.Empty && t.Deleted == false).Select(t => t.TeamGuid).ToList(),
					LoggedInStaffGuid = _apiContext.StaffGuid,
					LockBinder = false
				};
				context.RequestSink.Handle(request2);
			}
		}

		public void CreateKCBinder(RollForwardBinderRequestDto request)
        {
            using (var context = BL.Context.Instance)
            {
                var kcBinderEntity = context.GetKnowledgeCoachEntity(request.PriorPeriodBinderId,  request.FileRoomId);
                // Nothing is created when the prior binder has no knowledge coach entity; each
                // call that does create one gets a fresh KC binder id.
                if (kcBinderEntity != null)
                {
                    var kcBinderRequest = new AddKCBinderRequest()
                    {
                        FileRoomId = request.FileRoomId,
                        BinderId = request.RollForwardBinderId,
                        KCBinderId = Guid.NewGuid(),
						IsCentralFileRoom = _apiContext.IsCentral
                    };
	                context.RequestSink.Handle(kcBinderRequest);
                }
            }
        }

		/// <summary>
		/// Returns true when currentPeriod is the period after which the year end must advance; any
		/// sequence not listed returns false.
		/// </summary>
		private static bool RollBeyondYearEnd(PeriodSequence periodSequence, int currentPeriod)
		{
			switch (periodSequence)
			{
				case PeriodSequence.Calendar:
					return currentPeriod == 1;
				case PeriodSequence.Quarterly:
					return currentPeriod == 4;
				case PeriodSequence.ThirteenSixPerPeriod:
					return currentPeriod == 4;
				case PeriodSequence.Monthly:
					return currentPeriod == 12;
			}

			return false;
		}

		public void DeleteFailedRollForwardBinder(RollForwardBinderRequestDto request)
		{
			using (var context = BL.Context.Instance)
			{
				// Removes the binder that RollForwardToBlankBinder created, recording who deleted
				// it and the SQL computer name.
				var deleteRequestV3 = new BL.Features.Binder.DeleteBinderRequest
				{
					FileRoomGuid = request.FileRoomId,
					BinderGuid = request.RollForwardBinderId,
					DeletedByGuid = _apiContext.StaffGuid,
					MachineName = DataContext.SingletonSqlComputerName,
					IsCentral = DataContext.SingletonIsCentral
				};

				context.RequestSink.Handle(deleteRequestV3);
			}
		}
	}
}
