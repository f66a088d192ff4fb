/*
 * Carries a staff identifier into a lookup and holds the password found for it in a nested result
 * object.
 */
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Requests
{
    public class GetOldStylePasswordDataRequest
    {
        public GetOldStylePasswordDataRequest()
        {
            // Results is created here so it is never null, and its private setter stops callers
            // replacing it.
            Results = new Result();
        }

        public StaffGuid StaffGuid { get; set; }
        public Result Results { get; private set; }
        public class Result
        {
            public string Password { get; set; }
        }
    }
}
