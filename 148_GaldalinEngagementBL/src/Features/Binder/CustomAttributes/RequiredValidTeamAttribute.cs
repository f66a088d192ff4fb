/*
 * Passes only a team entity whose TeamGuid is non-null and does not report IsEmptyGuid; null or
 * any other type fails.
 */
using System.ComponentModel.DataAnnotations;

namespace Galdalin.Engagement.BL.Features.Binder.CustomAttributes
{
    public class RequiredValidTeamAttribute : ValidationAttribute
    {
        public override bool IsValid(object value)
        {
            if (value is Entities.ITeamEntity team)
            {
                return team.TeamGuid != null && !team.TeamGuid.IsEmptyGuid;
            }

            return false;
        }
    }
}
