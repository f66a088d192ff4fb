/*
 * Carries the binder and team lists that the handler pairs every-with-every.
 */
using System.Collections.Generic;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Commands.Binder.TeamAssignment;

public class AssignBinderTeamsDataRequest
{
    public List<TeamGuid> TeamGuids { get; set; }
    public List<BinderGuid> BinderGuids { get; set; }
}
