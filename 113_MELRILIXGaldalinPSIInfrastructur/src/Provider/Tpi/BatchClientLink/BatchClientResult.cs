/*
 * Carries the outcome of a batch client step: a success flag plus an error code and message; a new
 * instance starts as not successful with both strings null.
 */
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi;
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi.BatchClientLink;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Provider.Tpi.BatchClientLink
{
    public class BatchClientResult : IBatchClientResult
    {
        public bool IsSuccess
        {
            get;
            set;
        }

        public string ErrorCode
        {
            get;
            set;
        }

        public string ErrorMessage
        {
            get;
            set;
        }
    }
}
