/*
 * Carries explicit binder-and-team pairs as tuples rather than two separate lists.
 */
using System.Collections.Generic;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Commands.Binder.TeamAssignment;

public class UnassignBinderTeamsDataRequest
{
    public List<(BinderGuid, TeamGuid)> BinderTeams { get; set; }
}
