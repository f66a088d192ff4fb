/*
 * Serves team data through an API layer. Every public method runs its work inside
 * _apiInvoker.Invoke with the caller's context, opens a new entity context for that call, and
 * turns entities into response DTOs. The read methods leave out teams flagged Deleted. The
 * assignment method checks the team and every staff guid before it passes a request object to the
 * context's RequestSink. TeamResponseDto is the flat shape returned for a team.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PostSharp.Patterns.Diagnostics;
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.Engagement.BL.Features.Staff.TeamAssignment;
using Galdalin.Engagement.API.Staff;
using System.ComponentModel.DataAnnotations;

namespace Galdalin.Engagement.API.Team
{
	class TeamApi : ITeamApi
	{
		private readonly IApiInvoker _apiInvoker;

		[Log]
		public TeamApi(IApiInvoker apiInvoker)
		{
			_apiInvoker = apiInvoker;
		}	

		[Log]
		public List<TeamResponseDto> GetAll(IApiContext apiContext)
		{
			return _apiInvoker.Invoke(apiContext, () =>
			{
				using (IContext entityContext = Context.Instance)
				{
					// Deleted teams are filtered out in memory, after GetAllTeams has returned
					// every team.
					var teamsResponse = entityContext.GetAllTeams().Where(t => !t.Deleted).Select(Translate).ToList();

					return teamsResponse;
				}
			});
		}

		[Log]
		public TeamResponseDto Get(IApiContext apiContext, TeamGuid request)
		{
			return _apiInvoker.Invoke(apiContext, () =>
			{
				using (IContext entityContext = Context.Instance)
				{
					var entity = entityContext.GetTeam(request);
					// Null is returned both when no team matches the guid and when the team is
					// flagged Deleted, so a caller cannot tell these two cases apart.
					return entity == null || entity.Deleted ? null : Translate(entity);
				}
			});
		}

		[Log]
		public List<TeamResponseDto> GetPage(IApiContext apiContext, int pageNumber, int pageSize)
		{
			return _apiInvoker.Invoke(apiContext, () =>
			{
				using (IContext entityContext = Context.Instance)
				{
					// Deleted teams are dropped after the page is fetched, so a page may hold fewer
					// than pageSize teams.
					return entityContext.GetPageTeams(pageNumber, pageSize).Where(t => !t.Deleted).Select(Translate).ToList();
				}
			});
		}

		/// <summary>
		/// Copies fields one to one and is shared by GetAll, Get and GetPage, so a new team field
		/// must be added here to appear in all three.
		/// </summary>
		private TeamResponseDto Translate(ITeamEntity teamEntity)
		{
			return new TeamResponseDto
			{
				TeamGuid = teamEntity.TeamGuid,
				Name = teamEntity.Name,
				Description = teamEntity.Description,
				Builtin = teamEntity.Builtin,
				AssignNewStaffToExistingBinder = teamEntity.AssignNewStaffToExistingBinder,
				AssignToNewBinder = teamEntity.AssignToNewBinder,
				LastChangedDate = teamEntity.LastChangedDate,
            };
        }

		[Log]
		public List<StaffResponseDto> GetAssignedTeamStaff(IApiContext apiContext, TeamGuid teamGuid)
		{
			return _apiInvoker.Invoke(apiContext,() => 
			{
				using (IContext entityContext = Context.Instance)
				{
					// Staff come straight from the team's Staff collection, with no null check on
					// the team and no Deleted check.
					return entityContext.GetTeam(teamGuid).Staff.Select(TranslateStaff).ToList();
				}
			});
		}

		[Log]
		public void AssignUnAssignStaffToTeam(IApiContext apiContext, AssignUnAssignStaffToTeamRequestDto request)
		{
			_apiInvoker.Invoke(apiContext,() => 
			{
				using (IContext entityContext = Context.Instance)
				{
					// Validate the request for error handling.
					ValidateRequest(request.TeamId, request.StaffIds, entityContext);

					// This is reached only after validation passes. LoggedInStaffGuid comes from
					// the API context rather than from the request body, and IsAssigned carries
					// the assign or unassign choice.
					var assignUnAssignTeamsStaffRequest = new AssignUnAssignTeamsStaffRequest
					{
						TeamId = request.TeamId,
						StaffGuids = request.StaffIds,
						LoggedInStaffGuid = apiContext.StaffGuid,
						IsAssigned = request.IsAssigned
					};

					// The handler behind RequestSink does the actual assignment; this method
					// returns nothing to the caller.
					entityContext.RequestSink.Handle(assignUnAssignTeamsStaffRequest);
				}
            });
        }

		/// <summary>
		/// The checks run in this order: team guid present, team not named "*All Firm Staff*"
		/// (exact, case-sensitive match), staff list non-empty, then each staff guid. The first
		/// check that fails throws an ArgumentException.
		/// </summary>
		private static void ValidateRequest(TeamGuid team, List<StaffGuid> staffGuids, IContext entityContext)
		{
			if (team == null)
			{
				throw new ArgumentException("Missing Team guid.");
			}

			if (String.Equals(entityContext.GetTeam(team).Name, "*All Firm Staff*"))
			{
				throw new ArgumentException("Cannot Assign UnAssign Staff to All Firm Staff Team.");
			}

			if (staffGuids == null || !staffGuids.Any())
            {
				throw new ArgumentException("Missing Staff guid.");
			}

			// One bad guid rejects the whole request. For example, with three guids where the
			// third is unknown, nothing is sent to RequestSink.
			foreach (var staffGuid in staffGuids)
			{
                ValidateRequest(staffGuid);
            }
        }

		private static void ValidateRequest(StaffGuid staffGuid)
		{
			if (staffGuid == null)
			{
				throw new ArgumentException("Missing Staff guid.");
			}

			// Each staff guid opens its own Context.Instance instead of reusing the caller's, so N
			// staff guids open N extra contexts.
			using (IContext entityContext = Context.Instance)
			{
				if (entityContext.GetStaff(staffGuid) == null)
				{
					throw new ArgumentException($"Invalid staff guid {staffGuid}.");
				}
			}
		}

		/// <summary>
		/// A missing department, position or staff group maps to 0. A missing office server,
		/// alternate group, creator or last changer maps to null.
		/// </summary>
		private StaffResponseDto TranslateStaff(IStaffEntity entity)
		{
			return new StaffResponseDto
			{
				StaffGuid = entity.StaffGuid,
				Login = entity.Login,
				Title = entity.Title,
				LastName = entity.LastName,
				FirstName = entity.FirstName,
				MiddleName = entity.MiddleName,
				Initials = entity.Initials,
				DepartmentId = entity.Department?.DepartmentId ?? 0,
				PositionId = entity.Position?.PositionId ?? 0,
				Phone = entity.Phone,
				WorkEmail = entity.WorkEmail,
				HomeEmail = entity.HomeEmail,
				Active = entity.Active,
				DefaultLocation = entity.DefaultLocation,
				OfficeServerGuid = entity.HomeCfrServer?.OfficeServerGuid,
				StaffGroupId = entity.StaffGroup?.StaffGroupId ?? 0,
				AlternateStaffGroupId = entity.AlternateStaffGroup?.StaffGroupId,
				ArmUserId = entity.ArmUserId,
				CreatedBy = entity.CreatedBy?.StaffGuid,
				CreatedDate = entity.CreatedDate,
				LastChangedBy = entity.LastChangedBy?.StaffGuid,
				LastChangedDate = entity.LastChangedDate
			};
		}
	}

	public class TeamResponseDto
	{
		public TeamGuid TeamGuid { get; set; }
		public string Name { get; set; }
		public string Description { get; set; }
		public bool Builtin { get; set; }
		public bool AssignNewStaffToExistingBinder { get; set; }
		public bool AssignToNewBinder { get; set; }
		public DateTime LastChangedDate { get; set; }
	}
}
