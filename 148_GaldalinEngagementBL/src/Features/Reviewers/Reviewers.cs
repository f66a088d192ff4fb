/*
 * Reads the NumberOfReviewers global option and returns it plus two. A missing or non-numeric
 * value parses as 0, so the result is 2.
 */
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.Infrastructure.Enums;

namespace Galdalin.Engagement.BL.Features.Reviewers
{
    public static class Reviewers
    {
        public static int GetNumberOfReviewers()
        {
            using (var context = Context.Instance)
            {
                var value = context.GetGlobalOption(GlobalOptionIds.NumberOfReviewers).Value;
                int.TryParse(value, out int numberOfReviewers);

                var total = numberOfReviewers + 2;
                return total;
            }
        }
    }
}
