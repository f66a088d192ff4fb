/*
 * Passes a list of team identifiers only when none is null and none reports IsEmptyGuid; a value
 * of any other type fails, while an empty list passes.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Galdalin.Engagement.BL.Features.Binder.CustomAttributes
{
    public class RequiredValidTeamsAttribute : ValidationAttribute
    {
        public override bool IsValid(object value)
        {
            var isValid = false;
            if (value is System.Collections.Generic.List<Infrastructure.Guids.TeamGuid> teamsCollection)
            {
                isValid = teamsCollection.All(t => t != null && !t.IsEmptyGuid);
            }

            return isValid;
        }
    }
}
