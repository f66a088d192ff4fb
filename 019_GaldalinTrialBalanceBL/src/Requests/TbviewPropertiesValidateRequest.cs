/*
 * Carries a binder, a workpaper, a name and a short view id as public fields, plus a Results
 * object that the constructor builds.
 */
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Requests
{
    public class TbviewPropertiesValidateRequest
    {
        public BinderGuid BinderGuid;
        public string Name;
        public short TbviewIntId;
        public WorkpaperGuid WorkpaperGuid;

        /// <summary>
        /// Because the setter is private, callers fill in Results.ValidationResult instead of
        /// replacing Results itself.
        /// </summary>
        public RequestResults Results { get; private set; }

        public TbviewPropertiesValidateRequest()
        {
            Results = new RequestResults();
        }

        public class RequestResults
        {
            public ValidationResult ValidationResult { get; set; }
            
            public RequestResults()
            {
                // Built eagerly, so ValidationResult is non-null right after construction.
                ValidationResult = new ValidationResult();
            }
        }
    }
}
