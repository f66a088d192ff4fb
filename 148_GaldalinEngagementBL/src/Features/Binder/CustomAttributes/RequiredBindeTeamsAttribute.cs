/*
 * Passes a list of binder and team pairs only when every pair has a non-null team and a binder
 * whose BinderGuid differs from Guid.Empty.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Galdalin.Engagement.BL.Features.Binder.CustomAttributes
{
    public class RequiredBindeTeamsAttribute : ValidationAttribute
    {
        public override bool IsValid(object value)
        {
            var isValid = false;
            // Any value not of this exact list type, null included, fails; an empty list passes
            // because All is true when there are no elements.
            if (value is System.Collections.Generic.List<(Entities.IBinderEntity binder, Entities.ITeamEntity team)> binderTeams)
            {
                isValid = binderTeams.All(bs => bs.team != null && bs.binder.BinderGuid != Guid.Empty);
            }

            return isValid;
        }
    }
}
