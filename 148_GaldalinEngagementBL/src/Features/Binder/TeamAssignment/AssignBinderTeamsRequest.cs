#region Using Directives

using System.Collections.Generic;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.Engagement.BL.Features.Binder.CustomAttributes;

#endregion Using Directives

namespace Galdalin.Engagement.BL.Features.Binder.TeamAssignment
{
	/// <summary>
	/// Request to assign a set of teams to one or more binders; logging and locking are on unless
	/// turned off.
	/// </summary>
	public class AssignBinderTeamsRequest
	{
		private List<TeamGuid> teamGuids;
		private List<IBinderEntity> binders;
		private StaffGuid loggedInStaffGuid;
		/// <summary>
		/// Set while processing when a binder could not be locked, so callers can tell a lock
		/// failure apart from other outcomes.
		/// </summary>
		private bool binderLockFailed;

		private bool logActivity = true;
		/// <summary>
		/// Defaults to true so binders are locked unless the caller clears this.
		/// </summary>
		private bool lockBinder = true;

		/// <summary>
		/// Gets or sets the teams.
		/// </summary>
		/// <value>
		/// The teams.
		/// </value>
		[RequiredValidTeams]
		public List<TeamGuid> TeamGuids
		{
			get { return teamGuids; }
			set { teamGuids = value; }
		}

		/// <summary>
		/// Validated by RequiredValidBinder through DataAnnotations together with TeamGuids.
		/// </summary>
		[RequiredValidBinder]
		public List<IBinderEntity> Binders
		{
			get { return binders; }
			set { binders = value; }
		}

		/// <summary>
		/// Gets or sets the logged in staff GUID.
		/// </summary>
		/// <value>
		/// The logged in staff GUID.
		/// </value>
		public StaffGuid LoggedInStaffGuid
		{
			get { return loggedInStaffGuid; }
			set { loggedInStaffGuid = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether locking the binder failed.
		/// </summary>
		/// <value>
		///   <c>true</c> if [Binder lock failed]; otherwise, <c>false</c>.
		/// </value>
		public bool BinderLockFailed
		{
			get { return binderLockFailed; }
			set { binderLockFailed = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether activity should be logged.
		/// </summary>
		/// <value>
		///   <c>true</c> if [log activity]; otherwise, <c>false</c>.
		/// </value>
		public bool LogActivity
		{
			get { return logActivity; }
			set { logActivity = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether to lock the binder(s).
		/// </summary>
		/// <value>
		///   <c>true</c> if [lock binder]; otherwise, <c>false</c>.
		/// </value>
		public bool LockBinder
		{
			get { return lockBinder; }
			set { lockBinder = value; }
		}
	}
}
