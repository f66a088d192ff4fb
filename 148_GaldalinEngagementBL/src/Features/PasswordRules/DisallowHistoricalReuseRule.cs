using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Features.Passwords;

namespace Galdalin.Engagement.BL.Features.PasswordRules
{
    /// <summary>
    /// A rule that checks proposed password does not reuse a previous password.
    /// </summary>
    public class DisallowHistoricalReuseRule : PasswordRule
    {
        /// <summary>
        /// Property names.
        /// </summary>
        public class PropertyNames
        {
            /// <summary>
            /// Property name for <see cref="Count"/>.
            /// </summary>
            public const string Count = "Count";
        }

        /// <summary>
        /// Minimum number of historical password denied for reuse.
        /// </summary>
        public const int Minimum = 1;

        /// <summary>
        /// Default number of historical password denied for reuse.
        /// </summary>
        public const int Default = 4;

        /// <summary>
        /// Maximum number of historical password denied for reuse.
        /// </summary>
        public const int Maximum = 100;

        /// <summary>
        /// The matcher compares the proposed plain-text password against each stored historical
        /// hash.
        /// </summary>
        private readonly IPasswordMatcher _matcher;

        /// <summary>
        /// Create a new DisallowHistoricalReuseRule object.
        /// </summary>
        /// <param name="ruleData">Properties to copy into the new <see cref="PasswordRule"/></param>
        /// <param name="matcher">A <see cref="IPasswordMatcher"/></param>
        public DisallowHistoricalReuseRule(PasswordRuleData ruleData, IPasswordMatcher matcher)
        {
            // The matcher is stored before ruleData is checked, so it is set even when the
            // constructor throws.
            _matcher = matcher;

            if (ruleData == null) throw new ArgumentNullException("ruleData");
            if (ruleData.Id != PasswordRuleKeys.DisallowHistoricalReuse)
                throw new ArgumentNullException("ruleData", "Id is not DisallowHistoricalReuse");

            Copy(ruleData);

            SetupParameter(ruleData);
        }

        /// <summary>
        /// Number of historical password denied.
        /// </summary>
        public int Count { get; private set; }

        private void SetupParameter(PasswordRuleData ruleData)
        {
            // If no Count value is given, the fallback is Minimum (1 password), not Default (4).
            int count = ruleData.GetParameterIntValue(PropertyNames.Count, Minimum);
            // Count is clamped to the range 1 to 100. For example, 0 becomes 1 and 250 becomes
            // 100.
            count = Math.Max(count, Minimum);
            count = Math.Min(count, Maximum);
            Count = count;
        }

        /// <summary>
        /// Checks the proposed password to see <b>if it reuses a historical password</b>.
        /// <para/>
        /// Function result reflects reuse, or unsupported condition <see cref="PasswordRuleCheckStatus"/>.
        /// </summary>
        /// <param name="passwordRulesContext">A password rules context</param>
        /// <returns>A <see cref="PasswordRuleCheckResult"/>.</returns>
        public override PasswordRuleCheckResult CheckImpl(PasswordRulesContext passwordRulesContext)
        {
            try
            {
                // The loop stops at the first match. If the history is empty, the rule passes.
                foreach (PasswordData existingPwdData in ExistingPasswords(passwordRulesContext.UserId))
                {
                    string pwd = passwordRulesContext.ProposedPassword;
                    // Matching re-hashes the proposed password against each stored entry, so the
                    // cost grows with Count.
                    if (_matcher.HashesMatch(pwd, existingPwdData))
                    {
                        // do not allow reuse of any historical password
                        // that matches the proposed password
                        return PasswordRuleCheckResult.Fail(Id, PasswordRuleFailReason.Validation);
                    }
                }

                return PasswordRuleCheckResult.Pass(Id);
            }
            catch (Exception ex)
            {
                // A missing staff record throws in ExistingPasswords, and that error ends up here
                // as a failed result.
                GaldalinTrace.WriteException(ex);
                return PasswordRuleCheckResult.Fail(Id, ex);
            }
        }

        /// <summary>
        /// Mockable call to get <b>passwords</b> for a given staff user id.
        /// <para/>
        /// A maximum of <see cref="Count"/> passwords are returned for
        /// the given staff user id.
        /// </summary>
        /// <param name="userId">Staff user id</param>
        /// <returns>A <see cref="PasswordData"/> list.</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public virtual List<PasswordData> ExistingPasswords(string userId)
        {
            // A context is opened and disposed on each call. The returned list is built before the
            // context is disposed.
            using (IContext context = Context.Instance)
            {
                IStaffEntity staff = context.GetStaffByUserId(userId);
                if (staff == null)
                {
                    throw new Exception("staff not found");
                }

                // Only the Count most recent entries are checked, so older passwords can be
                // reused.
                return staff.PasswordHistory.TakeMostCurrent(Count);
            }
        }
    }
}
