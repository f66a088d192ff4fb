/*
 * Exposes binder operations to API callers by turning request DTOs into business-layer requests,
 * and entities into response DTOs. Every public method runs its main work through the injected
 * invoker with the caller's context. Each lambda opens its own IContext from Context.Instance,
 * reads binders and staff from it, and hands a request object to ctx.RequestSink. Before writing,
 * most methods confirm through ValidateRequest that the binder exists in the file room, then check
 * the caller's rights group on that binder or require staff group 0. Private Translate overloads
 * map entities to DTOs, and the package and roll-forward paths also hold ResourceLock locks on
 * binders while they run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Entities;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.API.Binder.RollForward;
using Galdalin.Engagement.API.Staff;
using Galdalin.Engagement.API.Staff.StaffRightsGroup;
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Features.Binder;
using Galdalin.Engagement.BL.Features.Binder.StaffAssignment;
using Galdalin.Engagement.BL.Features.Binder.TeamAssignment;
using Galdalin.Engagement.BL.Features.Binder.Template;
using Galdalin.Engagement.BL.Features.Sync;
using Galdalin.Engagement.BL.Features.Sync.Binder.Exceptions;
using Galdalin.Engagement.BL.Features.Sync.Binder.Package;
using Galdalin.Engagement.BL.Features.Sync.Operations;
using Galdalin.Engagement.Commands.Sync;
using Galdalin.Engagement.Facade.Com.Sync;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.API.Binder
{
	/// <summary>
	/// Holds only the invoker as state; every IContext it uses is opened and disposed within a
	/// single call.
	/// </summary>
	internal class BinderApi : IBinderApi
	{
		/// <summary>
		/// Receives each operation together with the caller's IApiContext; results returned by
		/// Invoke are passed back to the caller as they are.
		/// </summary>
		private readonly IApiInvoker _apiInvoker;

		public BinderApi(IApiInvoker apiInvoker)
		{
			_apiInvoker = apiInvoker;
		}

		#region Binder

		/// <summary>
		///     Get all binders for the logged in user. If the logged in user is not a central user, this method
		///     returns all the binders within the local file room. If the logged in user is a central user,
		///     this method returns all binder for the central file room.
		/// </summary>
		/// <param name="apiContext">Api Context</param>
		/// <returns></returns>
		public List<BinderResponseDto> GetAll(IApiContext apiContext) {
			// Nothing here reads apiContext.IsCentral; which file room's binders come back is
			// decided inside ctx.GetAllBinders(). ToList runs inside the using block, so mapping
			// finishes before the context is disposed.
			return _apiInvoker.Invoke(apiContext,
				() => {
					using (IContext ctx = Context.Instance) {
						return ctx
							.GetAllBinders()
							.Select(Translate)
							.ToList();
					}
				});
		}

		/// <summary>
		///     Get all binders for the specified file room guid.
		/// </summary>
		public List<BinderResponseDto> GetAll(IApiContext apiContext, FileRoomGuid fileRoomGuid) {
			// Scoped to one file room; the guid goes straight to GetAllBinders without passing
			// through ValidateRequest.
			return _apiInvoker.Invoke(apiContext,
				() => {
					using (IContext ctx = Context.Instance) {
						FileRoomGuid fileGuid = fileRoomGuid;
						return ctx.GetAllBinders(fileGuid)
							.Select(Translate)
							.ToList();
					}
				});
		}

		/// <summary>
		///     Get a binder instance given the File Room and Binder Guid.
		/// </summary>
		public BinderResponseDto Get(IApiContext apiContext, FileRoomGuid fileRoomGuid,
			BinderGuid binderGuid) {
			// Runs before the invoker, so a missing file room or an unknown binder raises here;
			// finalized binders are accepted because nothing is written.
			ValidateRequest(fileRoomGuid, binderGuid, allowFinalized: true);

			return _apiInvoker.Invoke(apiContext,
				() => {
					using (IContext ctx = Context.Instance) {
						FileRoomGuid fileGuid = fileRoomGuid;
						BinderGuid binderGuidCopy = binderGuid;
						IBinderEntity result = ctx.GetBinder(fileGuid, binderGuidCopy);
						// A null entity yields a null DTO rather than an exception.
						return result != null ? Translate(result) : null;
					}
				});
		}

		/// <summary>
		///     Creates a default binder.
		/// </summary>
		/// <exception cref="System.UnauthorizedAccessException">Thrown when the Logged in Central user is not an administrator</exception>
		/// <exception cref="System.InvalidCastException">Thrown when binder type id cannot be cast to a Short</exception>
		/// <exception cref="System.ArgumentOutOfRangeException">Thrown when binder type id is out of range</exception>
		/// <exception cref="System.ArgumentOutOfRangeException">Thrown when binder lead partner is not valid </exception>
		/// <exception cref="System.InvalidCastException">Thrown when binder period sequence type id cannot be cast to a Short</exception>
		/// <exception cref="System.ArgumentOutOfRangeException">Thrown when binder period sequence type id is out of range</exception>
		/// <exception cref="System.Data.DuplicateNoRecordException">Thrown when binder with guid already exists</exception>
		/// <exception cref="System.Data.InvalidFKException">Thrown when binder references a invalid client</exception>
		/// <exception cref="System.Data.DuplicateNoRecordException">Thrown when binder number already exists</exception>
		/// <exception cref="System.Data.InvalidFKException">Thrown when  locked resource attempts to update a deleted record</exception>
		/// <exception cref="System.IO.FileNotFoundException">Thrown when template file cannot be found</exception>
		/// <exception cref="System.Security.Cryptography.CryptographicException">Thrown when offline template is found and has been tampered with</exception>
		public void Add(IApiContext apiContext, BinderAddRequestDto request, string templateFilePath = "") {
			_apiInvoker.Invoke(apiContext, () => {
				using (IContext ctx = Context.Instance) {
					IStaffEntity loggedInstaff = ctx.GetStaff(apiContext.StaffGuid);
					// Only central callers are restricted: a central user must be in staff group
					// 0, while a local caller passes whatever its group. Because &&
					// short-circuits, loggedInstaff is dereferenced only when IsCentral is true.
					if (apiContext.IsCentral && loggedInstaff.StaffGroup.StaffGroupId != 0) {
						throw new UnauthorizedAccessException(Resource.InsufficientRights);
					}

					// Overwrites any guid the caller set; the request object is mutated, so after
					// a successful call the new binder's guid can be read from request.BinderGuid.
					request.BinderGuid = Guid.NewGuid();

					// A null, empty or whitespace-only path (the default "") takes the plain
					// create branch. Any other value goes to CreateBinderFromTemplateRequest,
					// which carries the same fields plus TemplateFilePath.
					if (string.IsNullOrWhiteSpace(templateFilePath)) {
						var reqBinder = new CreateBinderRequest {
							BinderId = request.BinderGuid,
							FileRoomId = request.FileRoomId,
							CentralFileRoomId = request.CentralFileRoomId,
							ClientId = request.ClientId,
							BinderName = request.BinderName,
							BinderIndex = request.BinderIndex,
							Description = request.Description,
							BinderType = request.BinderType,
							DueDate = request.DueDate,
							ChargeCode = request.ChargeCode,
							LeadPartner = request.LeadPartner,
							YearEndDate = request.YearEndDate,
							PeriodSequenceTypeId = request.PeriodSequenceTypeId,
							PeriodNumber = request.PeriodNumber,
							BeginningDate = request.BeginningDate,
							EndingDate = request.EndingDate,
							LoggedInStaffGuid = apiContext.StaffGuid
						};

						// The sink performs the creation; this class only builds and dispatches
						// the request.
						ctx.RequestSink.Handle(reqBinder);
					}
					else {
						var reqBinder = new CreateBinderFromTemplateRequest {
							BinderId = request.BinderGuid,
							FileRoomId = request.FileRoomId,
							CentralFileRoomId = request.CentralFileRoomId,
							ClientId = request.ClientId,
							BinderName = request.BinderName,
							BinderIndex = request.BinderIndex,
							Description = request.Description,
							BinderType = request.BinderType,
							DueDate = request.DueDate,
							ChargeCode = request.ChargeCode,
							LeadPartner = request.LeadPartner,
							YearEndDate = request.YearEndDate,
							PeriodSequenceTypeId = request.PeriodSequenceTypeId,
							PeriodNumber = request.PeriodNumber,
							BeginningDate = request.BeginningDate,
							EndingDate = request.EndingDate,
							LoggedInStaffGuid = apiContext.StaffGuid,
							TemplateFilePath = templateFilePath,
						};
						ctx.RequestSink.Handle(reqBinder);
					}
				}
			});
		}

		/// <summary>
		///     Update an existing binder.
		/// </summary>
		/// <exception cref="System.UnauthorizedAccessException">Thrown when the Logged in Central user is not an administrator</exception>
		/// <exception cref="System.UnauthorizedAccessException">Thrown when the Logged in Central user is not an user that can updated the binder</exception>
		/// <exception cref="System.Exception">Thrown when file room guid is null</exception>
		/// <exception cref="System.Exception">Thrown when file room guid passed is empty guid</exception>
		/// <exception cref="System.Exception">Thrown when binder guid is empty guid</exception>
		/// <exception cref="Galdalin.CommonLibrary.Infrastructure.Exceptions.InvalidBinderIdschemeException">Thrown when binderId is invalid</exception>
		/// <exception cref="System.InvalidCastException">Thrown when binder type id cannot be cast to a Short</exception>
		/// <exception cref="System.ArgumentOutOfRangeException">Thrown when binder type id is out of range</exception>
		/// <exception cref="System.ArgumentOutOfRangeException">Thrown when binder lead partner is not valid </exception>
		/// <exception cref="System.InvalidCastException">Thrown when binder period sequence type id cannot be cast to a Short</exception>
		/// <exception cref="System.ArgumentOutOfRangeException">Thrown when binder period sequence type id is out of range</exception>
		/// <exception cref="System.Data.DuplicateNoRecordException">Thrown when binder number already exists</exception>
		/// <exception cref="System.Data.InvalidFKException">Thrown when  locked resource attempts to update a deleted record</exception>
		public void Update(IApiContext apiContext, BinderUpdateRequestDto request) {
			// This is the only call in the class that passes allowFinalized false, so finalized
			// binders are refused here. The check runs before the invoker and before any rights
			// check.
			ValidateRequest(request.FileRoomId, request.BinderId, allowFinalized: false);

			_apiInvoker.Invoke(apiContext, () => {
				using (IContext ctx = Context.Instance) {
					IBinderEntity binder = ctx.GetBinder(request.FileRoomId,
						request.BinderId);
					IStaffEntity staff = ctx.GetStaff(apiContext.StaffGuid);

					// Rights come from the caller's rights group on this particular binder; a null
					// group is refused the same way as a group lacking Modify.
					IStaffRightsGroupEntity staffGroup = binder.GetStaffRightsGroup(staff);

					if (staffGroup == null
						|| !staffGroup.GroupRights.BinderRights.Modify) {
						throw new UnauthorizedAccessException(Resource.InsufficientRights);
					}

					// Unlike the create requests, this carries the completion and retention fields
					// (DCD, RetentionPeriodEndDate and their overridden flags) as the caller
					// supplied them.
					var updateBinderRequest = new UpdateBinderRequest {
						BinderId = request.BinderId,
						FileRoomId = request.FileRoomId,
						BinderName = request.BinderName,
						BinderIndex = request.BinderIndex,
						Description = request.Description,
						BinderType = request.BinderType,
						DueDate = request.DueDate,
						ChargeCode = request.ChargeCode,
						LeadPartner = request.LeadPartner,
						YearEndDate = request.YearEndDate,
						PeriodSequenceTypeId = request.PeriodSequenceTypeId,
						PeriodNumber = request.PeriodNumber,
						BeginningDate = request.BeginningDate,
						EndingDate = request.EndingDate,
						DateOfReport = request.DateOfReport,
						ReportReleaseDate = request.ReportReleaseDate,
						DCD = request.DCD,
						DCDOverridden = request.DCDOverridden,
						RetentionPeriodEndDate = request.RetentionPeriodEndDate,
						RetentionOverridden = request.RetentionOverridden,
						DCDRLastChangedDate = request.DCDRLastChangedDate,
						LoggedInStaffGuid = apiContext.StaffGuid
					};

					ctx.RequestSink.Handle(updateBinderRequest);
				}
			});
		}

		#endregion

		#region Assign Staff

		/// <summary>
		///     Assign staff to a binder
		/// </summary>
		public void Assign(IApiContext apiContext, AssignStaffRequestDto request) {
			ValidateRequest(request.FileRoomId, request.BinderId, allowFinalized: true);

			_apiInvoker.Invoke(apiContext, () => {
				using (IContext ctx = Context.Instance) {
					IBinderEntity binder = ctx.GetBinder(request.FileRoomId,
						request.BinderId);
					IStaffEntity staff = ctx.GetStaff(apiContext.StaffGuid);

					IStaffRightsGroupEntity staffGroup = binder.GetStaffRightsGroup(staff);

					// Staff group 0 bypasses the binder rights check, because the throw needs both
					// a missing or non-assigning rights group and a non-zero group id. For
					// example, a caller with no rights group on the binder but StaffGroupId 0
					// proceeds, while StaffGroupId 3 with AssignUnassignStaff false is refused.
					if ((staffGroup == null
						|| !staffGroup.GroupRights.BinderRights.AssignUnassignStaff)
						&& (staff.StaffGroup.StaffGroupId != 0)) {
						throw new UnauthorizedAccessException(Resource.InsufficientRights);
					}

					// The single-binder case reuses the bulk request type, with one-element lists.
					var addStaffToGroup = new AssignBinderStaffRequest {
						Binders = new List<IBinderEntity> {
							binder
						},
						Staff = new List<StaffGuid> {
							request.StaffGuid
						},
						LoggedInStaffGuid = apiContext.StaffGuid
					};
					ctx.RequestSink.Handle(addStaffToGroup);
				}
			});
		}

		/// <summary>
		///     Get list of staff assigned to a binder
		/// </summary>
		/// <param name="apiContext">api context</param>
		/// <param name="fileRoomGuid">file room guid</param>
		/// <param name="binderGuid">binder guid</param>
		/// <returns>List of staff assigned to a binder</returns>
		public List<BinderStaffAssignedResponseDto> GetBinderStaff(IApiContext apiContext,
			FileRoomGuid fileRoomGuid, BinderGuid binderGuid) {
			// Assigned inside the lambda because this Invoke call returns no value; the captured
			// local carries the result out.
			var staff = new List<BinderStaffAssignedResponseDto>();
			_apiInvoker.Invoke(apiContext, () => {
				using (IContext ctx = Context.Instance) {
					IBinderEntity binder = ctx.GetBinder(fileRoomGuid, binderGuid);

					// The binder's Staff collection is mapped with the staff Translate overload
					// and listed before the context is disposed.
					staff = binder.Staff
						.Select(Translate)
						.ToList();
				}
			});

			return staff;
		}

		/// <summary>
		///     Bulk assign staff to multiple binders
		/// </summary>
		public void BulkAssign(IApiContext apiContext, BulkAssignStaffRequestDto request) {
			// A null or empty binder list fails with "Missing Binder guid."; otherwise each guid
			// is checked and the first bad one stops the call.
			ValidateRequest(request.FileRoomId, request.BinderIds, allowFinalized: true);
			if ((request.StaffGuids == null)
				|| !request.StaffGuids.Any()) {
				throw new Exception("Invalid staff guid.");
			}

			// These checks use their own context outside the invoker, so they can throw before the
			// invoker is involved. The binders are looked up again in a new context inside the
			// lambda.
			using (IContext ctx = Context.Instance) {
				// Every requested staff guid must resolve to a staff entity; the first one that
				// does not ends the call with its guid in the message.
				foreach (StaffGuid sGuid in request.StaffGuids) {
					if (ctx.GetStaff(sGuid) == null) {
						throw new Exception(
							string.Format("Invalid staff guid {0}.", sGuid));
					}
				}

				// The caller must exist and be in group 0; unlike the single Assign, binder rights
				// groups are not consulted.
				IStaffEntity staff = ctx.GetStaff(apiContext.StaffGuid);

				///
				/// Only central admin can bulk assign staff
				/// 
				if ((staff == null)
					|| (staff.StaffGroup.StaffGroupId != 0)) {
					throw new UnauthorizedAccessException(Resource.InsufficientRights);
				}
			}

			_apiInvoker.Invoke(apiContext, () => {
				using (IContext ctx = Context.Instance) {
					var binders = new List<IBinderEntity>();
					// Binders are added in the order of request.BinderIds; duplicate guids are not
					// removed, so the same binder can appear twice.
					foreach (BinderGuid binderGuid in request.BinderIds) {
						binders.Add(ctx.GetBinder(request.FileRoomId, binderGuid));
					}

					// The staff guids are passed on as the caller supplied them; the entities
					// loaded during the checks above are not reused.
					var addStaffToGroup = new AssignBinderStaffRequest {
						Binders = binders,
						Staff = request.StaffGuids,
						LoggedInStaffGuid = apiContext.StaffGuid
					};
					ctx.RequestSink.Handle(addStaffToGroup);
				}
			});
		}

		#endregion

		#region Unassign

		public void UnAssign(IApiContext apiContext, UnassignStaffRequestDto request) {
			ValidateRequest(request.FileRoomId, request.BinderId, allowFinalized: true);

			_apiInvoker.Invoke(apiContext, () => {
				using (IContext ctx = Context.Instance) {
					IBinderEntity binder = ctx.GetBinder(request.FileRoomId,
						request.BinderId);
					IStaffEntity staff = ctx.GetStaff(apiContext.StaffGuid);

					IStaffRightsGroupEntity staffGroup = binder.GetStaffRightsGroup(staff);

					// Only the binder rights group counts here. Unlike staff Assign there is no
					// group-0 bypass, so a group-0 caller without AssignUnassignStaff on this
					// binder is refused.
					if ((staffGroup == null)
						|| !staffGroup.GroupRights.BinderRights.AssignUnassignStaff) {
						throw new UnauthorizedAccessException(Resource.InsufficientRights);
					}

					// The target staff is resolved after the rights check, so a caller without
					// rights gets the rights error even for an unknown staff guid.
					IStaffEntity staffEntity = ctx.GetStaff(request.StaffGuid);
					if (staffEntity == null) {
						throw new Exception(string.Format("Invalid staff guid {0}.",
							request.StaffGuid));
					}

					// Built as a list holding one (binder, staff) pair, the same shape the bulk
					// path builds through GetBinderStaff.
					var requestRemoveBinderFromStaff =
						new UnassignBinderStaffRequest {
							BinderStaff = new List<(IBinderEntity, IStaffEntity)> {
								(binder, staffEntity)
							},
							LoggedInStaffGuid = apiContext.StaffGuid
						};

					ctx.RequestSink.Handle(requestRemoveBinderFromStaff);
				}
			});
		}

		public void BulkUnAssign(IApiContext apiContext,
			BulkUnassignStaffRequestDto request) {
			// Every binder in the pairs is validated against the one file room; a binder named in
			// several pairs is validated once per pair.
			foreach ((BinderGuid Item1, StaffGuid) item in request.BinderStaff) {
				ValidateRequest(request.FileRoomId, item.Item1, allowFinalized: true);
			}

			// Each staff check opens and disposes its own context, one per pair, before the
			// invoker runs.
			foreach ((BinderGuid, StaffGuid Item2) item in request.BinderStaff) {
				using (IContext ctx = Context.Instance) {
					if (ctx.GetStaff(item.Item2) == null) {
						throw new Exception(string.Format(
							"Invalid staff guid {0}.", item.Item2));
					}
				}
			}

			_apiInvoker.Invoke(apiContext, () => {
				using (IContext ctx = Context.Instance) {
					// Only staff group 0 may bulk unassign. This check sits inside the invoker,
					// after the guid checks above, so bad guids are reported before missing
					// rights.
					IStaffEntity staff = ctx.GetStaff(apiContext.StaffGuid);
					if ((staff == null)
						|| (staff.StaffGroup.StaffGroupId != 0)) {
						throw new UnauthorizedAccessException(Resource.InsufficientRights);
					}

					var requestRemoveBinderFromStaff =
						new UnassignBinderStaffRequest {
							BinderStaff = GetBinderStaff(request, ctx),
							LoggedInStaffGuid = apiContext.StaffGuid
						};

					ctx.RequestSink.Handle(requestRemoveBinderFromStaff);
				}
			});
		}

		#endregion

		#region Assign Team

		/// <summary>
		/// Team assignment is gated by the same AssignUnassignStaff right as staff assignment, with
		/// no group-0 bypass.
		/// </summary>
		public void Assign(IApiContext apiContext, AssignTeamRequestDto request) {
			ValidateRequest(request.FileRoomId, request.BinderId, allowFinalized: true);

			_apiInvoker.Invoke(apiContext, () => {
				using (IContext ctx = Context.Instance) {
					IBinderEntity binder = ctx.GetBinder(request.FileRoomId,
						request.BinderId);
					IStaffEntity staff = ctx.GetStaff(apiContext.StaffGuid);

					IStaffRightsGroupEntity staffGroup = binder.GetStaffRightsGroup(staff);

					if ((staffGroup == null)
						|| !staffGroup.GroupRights.BinderRights.AssignUnassignStaff) {
						throw new UnauthorizedAccessException(Resource.InsufficientRights);
					}

					// One binder and one team, in the list shapes that the bulk request also uses.
					var requestBinderTeamAssignment = new AssignBinderTeamsRequest {
						Binders = new List<IBinderEntity> {
							binder
						},
						TeamGuids = new List<TeamGuid> {
							request.TeamGuid
						},
						LoggedInStaffGuid = apiContext.StaffGuid
					};

					ctx.RequestSink.Handle(requestBinderTeamAssignment);
				}
			});
		}

		/// <summary>
		///     Get list of teams assigned to a binder
		/// </summary>
		/// <param name="apiContext">api context</param>
		/// <param name="fileRoomGuid">file room guid</param>
		/// <param name="binderGuid">binder guid</param>
		/// <returns>List of teams assigned to a binder</returns>
		public List<BinderTeamAssignedResponseDto> GetBinderTeams(IApiContext apiContext,
			FileRoomGuid fileRoomGuid, BinderGuid binderGuid) {
			// Assigned inside the lambda and returned after Invoke, as in GetBinderStaff.
			var teams = new List<BinderTeamAssignedResponseDto>();
			_apiInvoker.Invoke(apiContext, () => {
				using (IContext ctx = Context.Instance) {
					IBinderEntity binder = ctx.GetBinder(fileRoomGuid, binderGuid);

					// Each team's own Staff collection is mapped too, so its members come back
					// nested in the team DTO.
					teams = binder.Teams.Select(Translate).ToList();
				}
			});

			return teams;
		}

		public void BulkAssign(IApiContext apiContext, BulkAssignTeamsRequestDto request) {
			// Binders are validated outside the invoker; the guids in request.TeamGuids are not
			// looked up here and go to the sink as given.
			ValidateRequest(request.FileRoomId, request.BinderIds, allowFinalized: true);

			_apiInvoker.Invoke(apiContext, () => {
				using (IContext ctx = Context.Instance) {
					// Bulk team assignment requires group 0 and does not consult binder rights
					// groups.
					IStaffEntity staff = ctx.GetStaff(apiContext.StaffGuid);
					if ((staff == null)
						|| (staff.StaffGroup.StaffGroupId != 0)) {
						throw new UnauthorizedAccessException(Resource.InsufficientRights);
					}

					var binders = new List<IBinderEntity>();
					foreach (BinderGuid binderGuid in request.BinderIds) {
						binders.Add(ctx.GetBinder(request.FileRoomId, binderGuid));
					}

					var requestBinderTeamAssignment
						= new AssignBinderTeamsRequest {
							Binders = binders,
							TeamGuids = request.TeamGuids,
							LoggedInStaffGuid = apiContext.StaffGuid
						};

					ctx.RequestSink.Handle(requestBinderTeamAssignment);
				}
			});
		}

		#endregion

		#region Unassign

		public void UnAssign(IApiContext apiContext, UnassignTeamRequestDto request) {
			ValidateRequest(request.FileRoomId, request.BinderId, allowFinalized: true);

			_apiInvoker.Invoke(apiContext, () => {
				using (IContext ctx = Context.Instance) {
					IBinderEntity binder = ctx.GetBinder(request.FileRoomId,
						request.BinderId);
					ITeamEntity team = ctx.GetTeam(request.TeamGuid);
					IStaffEntity staff = ctx.GetStaff(apiContext.StaffGuid);

					IStaffRightsGroupEntity staffGroup = binder.GetStaffRightsGroup(staff);
					// The team check comes before the rights check, so an unknown team guid raises
					// "Invalid team guid" even for a caller who would fail the rights check.
					if (team == null) {
						throw new Exception(string.Format("Invalid team guid {0}.",
							request.TeamGuid));
					}

					if ((staffGroup == null)
						|| !staffGroup.GroupRights.BinderRights.AssignUnassignStaff) {
						throw new UnauthorizedAccessException(Resource.InsufficientRights);
					}

					var requestRemoveTeamFromBinder =
						new UnassignBinderTeamsRequest {
							BinderTeams = new List<(IBinderEntity, ITeamEntity)> {
								(binder, team)
							},
							LoggedInStaffGuid = apiContext.StaffGuid
						};

					ctx.RequestSink.Handle(requestRemoveTeamFromBinder);
				}
			});
		}

		public void BulkUnAssign(IApiContext apiContext,
			BulkUnassignTeamsRequestDto request) {
			// Rejects a null list and any pair whose binder or team guid is invalid or empty.
			// Any() stops at the first bad pair, and the same message is used whichever half of
			// the pair fails.
			if ((request.BinderTeam == null)
				|| request.BinderTeam.Any(bt
					=> (bt.Item1.IsValid == false)
					|| bt.Item1.IsEmptyGuid
					|| (bt.Item2.IsValid == false)
					|| bt.Item2.IsEmptyGuid)) {
				throw new Exception("Invalid team guid.");
			}

			// Then every binder is checked to exist in the file room; finalized binders pass.
			foreach ((BinderGuid Item1, TeamGuid) item in request.BinderTeam) {
				ValidateRequest(request.FileRoomId, item.Item1, allowFinalized: true);
			}

			_apiInvoker.Invoke(apiContext, () => {
				using (IContext ctx = Context.Instance) {
					// Requires group 0, as in the other bulk paths.
					IStaffEntity staff = ctx.GetStaff(apiContext.StaffGuid);
					if ((staff == null)
						|| (staff.StaffGroup.StaffGroupId != 0)) {
						throw new UnauthorizedAccessException(Resource.InsufficientRights);
					}

					var requestRemoveBinderFromTeam =
						new UnassignBinderTeamsRequest {
							BinderTeams = GetBinderTeam(request, ctx),
							LoggedInStaffGuid = apiContext.StaffGuid
						};

					ctx.RequestSink.Handle(requestRemoveBinderFromTeam);
				}
			});
		}

		#endregion

		#region Types

		/// <summary>
		///     Gets all binder types from the database.
		/// </summary>
		public List<BinderTypeResponseDto> GetAllBinderTypes(IApiContext apiContext) {
			// Materialised inside the using block so mapping completes before the context is
			// disposed.
			return _apiInvoker.Invoke(apiContext,
				() => {
					using (IContext ctx = Context.Instance) {
						return ctx
							.GetAllBinderTypes()
							.Select(Translate)
							.ToList();
					}
				});
		}

		/// <summary>
		///     Gets an instance of binder type given its id from the database.
		/// </summary>
		/// <param name="binderTypeId">BinderType id</param>
		public BinderTypeResponseDto GetBinderType(IApiContext apiContext,
			short binderTypeId) {
			return _apiInvoker.Invoke(apiContext,
				() => {
					using (IContext ctx = Context.Instance) {
						IBinderTypeEntity binderTypeEntity = ctx.GetBinderType(binderTypeId);
						// A missing binder type raises an exception instead of returning null,
						// unlike Get for binders.
						if (binderTypeEntity == null) {
							throw new Exception("Not a valid Industry Id");
						}

						return Translate(binderTypeEntity);
					}
				});
		}

		#endregion

		#region Delete Binder Methods

		/// <summary>
		///     Deletes a binder.
		/// </summary>
		/// <param name="apiContext"></param>
		/// <param name="fileRoomGuid">File room guid</param>
		/// <param name="binderGuid">Binder guid</param>
		/// <exception cref="UnauthorizedAccessException">Thrown when logged in user has insufficient rights.</exception>
		public void Delete(IApiContext apiContext, FileRoomGuid fileRoomGuid,
			BinderGuid binderGuid) {
			ValidateRequest(fileRoomGuid, binderGuid, allowFinalized: true);

			_apiInvoker.Invoke(apiContext,
				() => {
					using (IContext ctx = Context.Instance) {
						IStaffEntity loggedInUser = ctx.GetStaff(apiContext.StaffGuid);

						// Refused when the caller has no rights group on the binder, or is central
						// and not in group 0. The rights group only has to exist, since none of
						// its BinderRights flags is read, and for a local caller the group-0 test
						// is skipped.
						if ((ctx.GetBinder(fileRoomGuid, binderGuid)
							.GetStaffRightsGroup(loggedInUser) == null)
							|| (apiContext.IsCentral
							&& (loggedInUser.StaffGroup.StaffGroupId != 0))) {
							throw new UnauthorizedAccessException(Resource.InsufficientRights);
						}

						// Carries the machine name and the central flag along with the guids; the
						// deletion itself is carried out by the sink.
						var request = new DeleteBinderRequest {
							FileRoomGuid = fileRoomGuid,
							BinderGuid = binderGuid,
							DeletedByGuid = apiContext.StaffGuid,
							MachineName = apiContext.MachineName,
							IsCentral = apiContext.IsCentral
						};

						ctx.RequestSink.Handle(request);
					}
				});
		}

		public void CreateBinderPackage(IApiContext apiContext,
			CreateBinderPackageRequestDto request) {
			// Requires the Package right in the caller's rights group on the binder; this check
			// uses its own context and runs before the invoker.
			using (IContext ctx = Context.Instance) {
				IBinderEntity binder = ctx.GetBinder(request.FileRoomGuid,
					request.BinderGuid);
				IStaffEntity staff = ctx.GetStaff(apiContext.StaffGuid);

				IStaffRightsGroupEntity staffGroup = binder.GetStaffRightsGroup(staff);

				if (staffGroup == null || !staffGroup.GroupRights.BinderRights.Package)
					throw new UnauthorizedAccessException(Resource.InsufficientRights);
			}

			_apiInvoker.Invoke(apiContext, () => {
				// Describes a full package: IsAllWorkpapersSelected is true, the check-in,
				// check-out, selected and lock-only lists are empty, and express sync and
				// threading are off. A fresh SyncGuid is generated on each call.
				var syncParameters = new Parameters {
					SyncGuid = Guid.NewGuid(),
					BinderGuid = request.BinderGuid,
					LocalFileRoomGuid = request.FileRoomGuid,
					LocalComputerName = apiContext.MachineName,
					LocalIsLocalFileRoom = !apiContext.IsCentral,
					IsAllWorkpapersSelected = true,
					CheckInWorkpapers = new List<WorkpaperGuid>(),
					CheckOutWorkpapers = new List<WorkpaperGuid>(),
					SelectedWorkpapers = new List<WorkpaperGuid>(),
					LockOnlyWorkpapers = new List<WorkpaperGuid>(),
					IsExpressSync = false,
					PackagePath = request.PackagePath,
					SampleBinderPackage = false,
					ExecutedInThread = false
				};

				// Sanitize runs on the parameters before they are passed to the package command.
				syncParameters.Sanitize();

				// Both the lock and the operation queue container are disposed when this block
				// exits, including when the lock fails or the command throws.
				using (var @lock = new ResourceLock())
				using (IOperationQueueContainer opsAccess =
					new OperationQueueContainer(
						new OperationAccessLayerFactory())) {
					// The typed guids are cast to raw Guid values for the lock call; the remaining
					// arguments are passed as they stand.
					@lock.LockBinder(apiContext.MachineName, (Guid)request.FileRoomGuid,
						(Guid)request.BinderGuid, "API", 8, 0);

					// Lock failure is reported in two ways. If the lock recorded an exception,
					// only its message is rethrown in a new Exception; otherwise a
					// SyncBinderInUseException carries the current owner, the owner's computer,
					// and the access and share modes.
					if (!@lock.Locked) {
						throw @lock.LockException != null
							? new Exception(@lock.LockException.Message)
							: new SyncBinderInUseException(@lock.Owner,
								@lock.OwnerComputer, @lock.Access,
								@lock.ShareAccess);
					}

					// Status is reported through a ComStatusSink created for this call; the
					// package path reaches the command through syncParameters.
					IStatusSink statusSink = new ComStatusSink();

					BinderPackageSyncCommand.InvokeCreateBinderPackage(syncParameters,
						statusSink, opsAccess);
				}
			});
		}

		#endregion

		#region Pagination

		public List<BinderResponseDto> GetPage(IApiContext apiContext, int pageNumber,
			int pageSize) {
			// Page number and size go straight to GetPageBinder with no range check here, so
			// values such as zero or negative sizes are left to the context.
			return _apiInvoker.Invoke(apiContext,
				() => {
					using (IContext ctx = Context.Instance) {
						return ctx
							.GetPageBinder(pageNumber, pageSize)
							.Select(Translate)
							.ToList();
					}
				});
		}

		public List<BinderTypeResponseDto> GetPageBinderTypes(IApiContext apiContext,
			int pageNumber, int pageSize) {
			// Same pass-through paging as GetPage, applied to binder types.
			return _apiInvoker.Invoke(apiContext,
				() => {
					using (IContext ctx = Context.Instance) {
						return ctx
							.GetPageBinderTypes(pageNumber, pageSize)
							.Select(Translate)
							.ToList();
					}
				});
		}

		#endregion

		#region Helper Methods

		/// <summary>
		///     Validates the binder has been properly assigned to the file room
		/// </summary>
		/// <param name="fileRoom">FileRoom guid</param>
		/// <param name="binderGuid">Guid of the binder</param>
		private static void ValidateRequest(FileRoomGuid fileRoom, BinderGuid binderGuid,
			bool allowFinalized = false) {
			// Any failure is written to the trace and rethrown with throw; so the original stack
			// trace is kept.
			try {
				if (fileRoom == null) {
					throw new Exception("Missing File Room guid.");
				}

				using (IContext ctx = Context.Instance) {
					IBinderEntity binder = ctx.GetBinder(fileRoom, binderGuid);

					// GetBinder reports a missing binder as a NullBinderEntity rather than null;
					// that case is rejected with both guids in the message.
					if (binder is NullBinderEntity) {
						throw new Exception(
							$"Invalid binder and or file room guid {binderGuid} {fileRoom}.");
					}
					// A finalized binder stops only callers that pass allowFinalized false.
					if (!allowFinalized && binder.Finalized) {
						throw new Exception("You cannot update a finalized binder.");
					}
				}
			}
			catch (Exception ex) {
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}

		private static void ValidateRequest(FileRoomGuid fileRoom,
			List<BinderGuid> binderGuids, bool allowFinalized = false) {
			try {
				if (fileRoom == null) {
					throw new Exception("Missing File Room guid.");
				}

				// A null or empty list fails before any binder is looked up; otherwise the
				// single-guid overload runs per guid, and the first bad binder stops the loop.
				if ((binderGuids == null)
					|| !binderGuids.Any()) {
					throw new Exception("Missing Binder guid.");
				}

				// A failure inside the per-guid overload is traced there and again by this catch
				// before it propagates.
				foreach (BinderGuid binderGuid in binderGuids) {
					ValidateRequest(fileRoom, binderGuid, allowFinalized);
				}
			}
			catch (Exception ex) {
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}

		private List<(IBinderEntity Binder, IStaffEntity Staff)> GetBinderStaff(
			BulkUnassignStaffRequestDto request, IContext entityContext) {
			try {
				// Each (binder guid, staff guid) pair becomes a (binder entity, staff entity)
				// pair. BulkUnAssign has already checked every staff guid before this runs, and
				// ToList forces the lookups while entityContext is open.
				var result = request.BinderStaff.Select(x => {
						IStaffEntity staff = entityContext.GetStaff(x.Item2);
						return (entityContext.GetBinder(request.FileRoomId, x.Item1),
							staff);
					})
					.ToList();

				return result;
			}
			catch (Exception ex) {
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}

		private List<(IBinderEntity Binder, ITeamEntity Team)> GetBinderTeam(
			BulkUnassignTeamsRequestDto request, IContext entityContext) {
			try {
				// Team entities are taken as GetTeam returns them; ToList forces all lookups while
				// entityContext is still open.
				var result = request.BinderTeam.Select(x =>
						{
							ITeamEntity team = entityContext.GetTeam(x.Item2);
							return (entityContext.GetBinder(request.FileRoomId, x.Item1),
								team);
						})
					.ToList();

				return result;
			}
			catch (Exception ex) {
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}

		private BinderResponseDto Translate(IBinderEntity binderEntity) {
			try {
				// Optional navigations (Type, LeadPartner, CreatedBy, FinalizedBy, ArchivedBy) are
				// read with ?. so a missing one gives 0 or null. FileRoom, Client, Sequence and
				// Status are read directly and must be present; otherwise the
				// NullReferenceException is traced and rethrown.
				return new BinderResponseDto {
					BinderGuid = binderEntity.BinderGuid,
					FileRoomGuid = binderEntity.FileRoom.FileRoomGuid,
					ClientGuid = binderEntity.Client.ClientGuid,
					BinderId = binderEntity.BinderId,
					BinderName = binderEntity.BinderName,
					Description = binderEntity.Description,
					BinderTypeId = binderEntity.Type?.BinderTypeId ?? 0,
					LeadPartner = binderEntity.LeadPartner?.StaffGuid,
					Sequence = binderEntity.Sequence.Sequence,
					PeriodNumber = binderEntity.PeriodNumber,
					CpbDate = binderEntity.CpbDate,
					CpeDate = binderEntity.CpeDate,
					CyeDate = binderEntity.CyeDate,
					CreatedBy = binderEntity.CreatedBy?.StaffGuid,
					CreatedDate = binderEntity.CreatedDate,
					LastChangedDate = binderEntity.LastChangedDate,
					DueDate = binderEntity.DueDate,
					ReportReleaseDate = binderEntity.ReportReleaseDate,
					DateOfReport = binderEntity.DateOfReport,
					DocumentCompletionDate = binderEntity.DocumentCompletionDate,
					RetentionPeriodEndDate = binderEntity.RetentionPeriodEndDate,
					Finalized = binderEntity.Finalized,
					FinalizedBy = binderEntity.FinalizedBy?.StaffGuid,
					FinalizedDate = binderEntity.FinalizedDate,
					Archived = binderEntity.Archived,
					ArchivedBy = binderEntity.ArchivedBy?.StaffGuid,
					ArchivedDate = binderEntity.ArchivedDate,
					ArchivedServer = binderEntity.ArchivedServer,
					ArchivedFileName = binderEntity.ArchivedFileName,
					Status = binderEntity.Status.Status,
					ChargeCode = binderEntity.ChargeCode,
					LastSyncDate = binderEntity.LastSyncDate,
					WorkpaperPath = binderEntity.WorkpaperPath,
				};
			}
			catch (Exception ex) {
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}

		private BinderStaffAssignedResponseDto Translate(IStaffEntity staffEntity) {
			try {
				// Group, department and position DTOs are created even when the entity lacks them,
				// with ids defaulting to 0 and text to null. For example, staff with no Department
				// yields DepartmentId 0 and a null Name.
				return new BinderStaffAssignedResponseDto {
					StaffGuid = staffEntity.StaffGuid,
					Login = staffEntity.Login,
					Title = staffEntity.Title,
					FirstName = staffEntity.FirstName,
					MiddleName = staffEntity.MiddleName,
					LastName = staffEntity.LastName,
					Initials = staffEntity.Initials,
					StaffGroup = new StaffRightsGroupResponseDto {
						StaffGroupId = staffEntity.StaffGroup?.StaffGroupId ?? 0,
						Name = staffEntity.StaffGroup?.Name,
						Description = staffEntity.StaffGroup?.Description,
						LastChangedDate = staffEntity.StaffGroup?.LastChangedDate
					},
					Department = new StaffDepartmentResponseDto {
						DepartmentId = staffEntity.Department?.DepartmentId ?? 0,
						Name = staffEntity.Department?.Name,
						Description = staffEntity.Department?.Description
					},
					Position = new StaffTitleResponseDto {
						StaffPositionId = staffEntity.Position?.PositionId ?? 0,
						Name = staffEntity.Position?.Name,
						Description = staffEntity.Position?.Description
					},
					IsBuiltIn = staffEntity.IsBuiltIn,
					Active = staffEntity.Active,
					Deleted = staffEntity.Deleted
				};
			}
			catch (Exception ex) {
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}

		private BinderTeamAssignedResponseDto Translate(ITeamEntity teamEntity) {
			try {
				// Members are mapped with the staff overload; Staff must not be null, since Select
				// is called on it directly.
				return new BinderTeamAssignedResponseDto {
					TeamGuid = teamEntity.TeamGuid,
					Name = teamEntity.Name,
					Description = teamEntity.Description,
					Builtin = teamEntity.Builtin,
					Staff = teamEntity.Staff.Select(Translate).ToList(),
					Deleted = teamEntity.Deleted
				};
			}
			catch (Exception ex) {
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}

		private BinderTypeResponseDto Translate(IBinderTypeEntity binderEntity) {
			try {
				// A field-for-field copy; the DCD and retention start-date type ids are passed on
				// as stored.
				return new BinderTypeResponseDto {
					BinderTypeId = binderEntity.BinderTypeId,
					Name = binderEntity.Name,
					DCDPeriodDays = binderEntity.DCDPeriodDays,
					DCDPeriodStartDateTypeID = binderEntity.DCDPeriodStartDateTypeID,
					RetentionPeriodYears = binderEntity.RetentionPeriodYears,
					RetentionPeriodStartDateTypeID =
						binderEntity.RetentionPeriodStartDateTypeID
				};
			}
			catch (Exception ex) {
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}

		#endregion

		#region Roll Forward Methods

		public BinderGuid RollForwardBinder(IApiContext apiContext,
			RollForwardBinderRequestDto request) {
			return _apiInvoker.Invoke<BinderGuid>(apiContext,
				() => {
					// Unlike the other methods, the prior binder is validated inside the invoker.
					ValidateRequest(request.FileRoomId, request.PriorPeriodBinderId,
						allowFinalized: true);

					using (IContext ctx = Context.Instance) {
						IBinderEntity priorPeriodBinder =
							ctx.GetBinder(request.FileRoomId, request.PriorPeriodBinderId);
						IStaffEntity staff = ctx.GetStaff(apiContext.StaffGuid);

						IStaffRightsGroupEntity staffGroup =
							priorPeriodBinder.GetStaffRightsGroup(staff);

						// Requires the RollForward right on the prior period binder; no group-0
						// bypass applies.
						if ((staffGroup == null)
							|| !staffGroup.GroupRights.BinderRights.RollForward) {
							throw new UnauthorizedAccessException(
								Resource.InsufficientRights);
						}

						// The prior binder stays locked until the whole roll forward has finished,
						// including cleanup after a failure, because this using block encloses the
						// try/catch.
						using (var @lock = new ResourceLock()) {
							// Success is read from LockBinder's return value, and a failure wraps
							// the lock's message and exception. This throw sits outside the try,
							// so no cleanup runs when the prior binder is busy.
							if (!@lock.LockBinder(apiContext.MachineName,
								(Guid)request.FileRoomId, (Guid)request.PriorPeriodBinderId,
								"API Roll Forward", 31, 0)) {
								throw new Exception(
									"Roll Forward binder in use\n" + @lock.Message,
									@lock.LockException);
							}

							var rollForwardBinder = new RollForward.RollForwardBinder(
								apiContext);
							try {
								// Creates the blank result binder first; if this throws, the
								// general catch below still calls DeleteFailedRollForwardBinder.
								rollForwardBinder.RollForwardToBlankBinder(request);

								/// If the request did not specify a result binder,
								/// skip rolling forward tabs and workpapers
								if (request.RollForwardBinderId.IsValid) {
									// The result binder is also locked while its contents are
									// filled. A busy result binder throws inside the try, so it is
									// cleaned up as a failed roll forward.
									using (var rfLock = new ResourceLock()) {
										if (!rfLock.LockBinder(
											apiContext.MachineName,
											(Guid)request.FileRoomId,
											(Guid)request.RollForwardBinderId,
											"API Roll Forward", 31, 0)) {
											throw new Exception(
												"Roll Forward result binder in use\n" +
												rfLock.Message,
												rfLock.LockException);
										}

										// The steps run in this order: staff and teams, tabs then
										// tab notes, workpapers then workpaper notes, trial
										// balances, and finally the knowledge coach data. A throw
										// at any step skips the rest.
										rollForwardBinder.AssignBinderStaff(request);
										rollForwardBinder.AssignBinderTeam(request);

										var rfTabs = new RollForwardTabs(
											apiContext);
										rfTabs.CreateBinderTabs(request);
										RollForwardNotes.RollForwardTabNotes(
											apiContext, request);

										var rfWorkpapers = new RollForwardWorkPapers(
											apiContext);
										rfWorkpapers.RollForwardWorkpapers(request);
										RollForwardNotes.RollForwardWorkpaperNotes(
											apiContext, request);

										var rfTrialBalances =
											new RollForwardTrialBalances();
										rfTrialBalances.RollForward(request);

										var rfKC = new RollForwardKnowledgeCoach();
										rfKC.RollForward(request);
									}
								}
							}
							catch (UnauthorizedAccessException e) {
								GaldalinTrace.WriteException(e);
								throw;
							}
							catch (Exception ex) {
								// Any other failure deletes the result binder through
								// DeleteFailedRollForwardBinder and is rethrown as "Roll Forward
								// failed" with the original as inner exception. If the delete
								// itself throws, that exception propagates instead.
								GaldalinTrace.WriteException(ex);
								rollForwardBinder.DeleteFailedRollForwardBinder(
									request);
								throw new Exception("Roll Forward failed", ex);
							}
						}
					}

					// Returns RollForwardBinderId as it stands after the steps, read from the same
					// request object the roll-forward helpers received.
					return request.RollForwardBinderId;
				});
		}

		#endregion
	}
}
