/*
 * Accumulates one result per password rule check, in the order they are added.
 */
using System.Collections.Generic;

namespace Galdalin.Engagement.BL.Features.PasswordRules
{
    public class CheckRulesResult
    {
        private readonly List<PasswordRuleCheckResult> _checkResults;

        public CheckRulesResult()
        {
            _checkResults = new List<PasswordRuleCheckResult>();
        }

        /// <summary>
        /// Returns a new list on each call, so callers cannot alter the stored results through it.
        /// </summary>
        public List<PasswordRuleCheckResult> CheckResults => new(_checkResults);

        public void Add(PasswordRuleCheckResult result)
        {
            _checkResults.Add(result);
        }
    }
}
