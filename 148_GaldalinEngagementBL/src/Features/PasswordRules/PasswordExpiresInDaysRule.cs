using System;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.BL.Features.Passwords;

namespace Galdalin.Engagement.BL.Features.PasswordRules
{
    /// <summary>
    /// A rule that users must re-enter their passwords based on day count from the
    /// last password creation date.
    /// </summary>
    public class PasswordExpiresInDaysRule : PasswordRule
    {
        /// <summary>
        /// Property names.
        /// </summary>
        public class PropertyNames
        {
            /// <summary>
            /// Property name for <see cref="Days"/>.
            /// </summary>
            public const string Days = "Days";
        }

        /// <summary>
        /// Minimum number of days.
        /// </summary>
        public const int Minimum = 1;

        /// <summary>
        /// Default number of days.
        /// </summary>
        public const int Default = 90;

        /// <summary>
        /// Maximum number of days.
        /// </summary>
        public const int Maximum = 365;

        /// <summary>
        /// This is used on every check to read the user's current password data.
        /// </summary>
        private readonly IPasswordManager _passwordManager;

        /// <summary>
        /// Create a new PasswordExpiresInDaysRule object.
        /// </summary>
        /// <param name="ruleData">Properties to copy into the new <see cref="PasswordRule"/></param>
        /// <param name="passwordManager">A <see cref="IPasswordManager"/></param>
        public PasswordExpiresInDaysRule(PasswordRuleData ruleData, IPasswordManager passwordManager)
        {
            // The manager is stored before ruleData is checked, so it is set even when the
            // constructor throws.
            _passwordManager = passwordManager;

            if (ruleData == null) throw new ArgumentNullException("ruleData");
            // An Id other than ExpiresInDays is rejected, so this class only ever holds expiry
            // rule data.
            if (ruleData.Id != PasswordRuleKeys.ExpiresInDays)
                throw new ArgumentNullException("ruleData", "Id is not ExpiresInDays");

            // The shared rule properties are copied before the parameter is read. SetupParameter
            // reads only from ruleData, so it does not depend on what Copy sets.
            Copy(ruleData);

            SetupParameter(ruleData);
        }

        /// <summary>
        /// Number of days after which an existing password expires.
        /// </summary>
        public int Days { get; private set; }

        private void SetupParameter(PasswordRuleData ruleData)
        {
            // If no Days value is given, the fallback is Minimum (1 day), not Default.
            int d = ruleData.GetParameterIntValue(PropertyNames.Days, Minimum);
            // Days is clamped to the range 1 to 365. For example, 0 or -5 become 1, and 400
            // becomes 365.
            d = Math.Max(d, Minimum);
            d = Math.Min(d, Maximum);
            Days = d;
        }

        /// <summary>
        /// Checks user-specified passwords to see <b>if they have expired</b>.
        /// <para/>
        /// Function result reflects expiration, or unsupported condition <see cref="PasswordRuleCheckStatus"/>.
        /// </summary>
        /// <param name="passwordRulesContext">A password rules context</param>
        /// <returns>A <see cref="PasswordRuleCheckResult"/>.</returns>
        public override PasswordRuleCheckResult CheckImpl(PasswordRulesContext passwordRulesContext)
        {
            try
            {
                // get the latest password that is expiring or can expire
                PasswordData pwdData = _passwordManager.GetCurrentPasswordDataFor(passwordRulesContext.UserId);

                // if there is no chance password can expire immediately based on this rule
                // the rule passes
                if (pwdData.ExpiresAfter == null)
                    return PasswordRuleCheckResult.Pass(Id);

                // The stored time is normalised to UTC before its date part is taken, so the
                // comparison uses the same clock as UtcNowDate.
                DateTime expiresAfter = pwdData.ExpiresAfter.Value.ToUniversalTime();
                DateTime expiresAfterDate = expiresAfter.Date;
                DateTime todayDate = UtcNowDate().Date;

                // Only whole dates are compared, so a password stays valid for the whole of its
                // expiry day. For example, if it expires at 10:00 UTC on the 5th, it first counts
                // as expired on the 6th.
                if (todayDate > expiresAfterDate)
                {
                    // password expired
                    return PasswordRuleCheckResult.PassRequireChangeExpired(Id);
                }
                else
                {
                    // either the password won't age based on the settings
                    // or the password didn't expire
                    return PasswordRuleCheckResult.Pass(Id);
                }
            }
            catch (Exception ex)
            {
                // Any error, including a null result from the password manager, is traced and
                // turned into a failed result rather than being thrown to the caller.
                GaldalinTrace.WriteException(ex);
                return PasswordRuleCheckResult.Fail(Id, ex);
            }
        }

        /// <summary>
        /// Returns the current date component.
        /// </summary>
        public virtual DateTime UtcNowDate()
        {
            // This is virtual so tests can fix "today". Callers take .Date again, so an override
            // may return a full timestamp.
            return DateTime.UtcNow.Date;
        }
    }
}
