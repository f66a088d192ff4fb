/*
 * Carries an unassign request made of binder–team pairs to remove, the acting staff guid and a
 * lock-failure flag. A nested result object has three lists, each null until a caller sets it:
 * pairs unassigned, pairs not unassigned, and binders individually assigned to the current staff
 * member.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Features.Binder.CustomAttributes;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.Binder.TeamAssignment
{
    public class UnassignBinderTeamsRequest
    {
        private List<ValueTuple<IBinderEntity, ITeamEntity>> binderTeams;
        private StaffGuid staffGuid;
        private bool binderLockFailed;
        /// <summary>
        /// Created once in the constructor and exposed through a getter only, so Result is never
        /// null and always refers to the same object.
        /// </summary>
        private readonly UnassignBinderTeamsRequestResult requestResult;

        public UnassignBinderTeamsRequest()
        {
            requestResult = new UnassignBinderTeamsRequestResult();
        }

        /// <summary>
        /// Each tuple holds one binder and one team, so a single list can name different teams for
        /// different binders.
        /// </summary>
        [RequiredBindeTeams]
        public List<ValueTuple<IBinderEntity, ITeamEntity>> BinderTeams { get => binderTeams; set => binderTeams = value; }

        public StaffGuid LoggedInStaffGuid { get => staffGuid; set => staffGuid = value; }
        
        /// <summary>
        /// Settable from outside, so code that handles the request can record that taking the
        /// binder lock failed.
        /// </summary>
        public bool BinderLockFailed { get => binderLockFailed; set => binderLockFailed = value; }

        public UnassignBinderTeamsRequestResult Result => requestResult;

        public class UnassignBinderTeamsRequestResult
        {
            private List<ValueTuple<IBinderEntity, ITeamEntity>> binderTeamsUnassigned;
            private List<ValueTuple<IBinderEntity, ITeamEntity>> binderTeamsNotUnassigned;
            /// <summary>
            /// Holds binders alone, not binder–team pairs like the two lists above.
            /// </summary>
            private List<IBinderEntity> binderCurrentStaffIndividuallyAssigned;
            
            public List<ValueTuple<IBinderEntity, ITeamEntity>> BinderTeamsUnassigned { get => binderTeamsUnassigned; set => binderTeamsUnassigned = value; }

            public List<ValueTuple<IBinderEntity, ITeamEntity>> BinderTeamsNotUnassigned { get => binderTeamsNotUnassigned; set => binderTeamsNotUnassigned = value; }

            public List<IBinderEntity> BinderCurrentStaffIndividuallyAssigned { get => binderCurrentStaffIndividuallyAssigned; set => binderCurrentStaffIndividuallyAssigned = value; }

        }

    }
}
