using Galdalin.Engagement.BL.Features.Passwords;

namespace Galdalin.Engagement.BL.Features.PasswordRules
{
    /// <summary>
    /// A context class use in password rules
    /// </summary>
    public class PasswordRulesContext
    {
        /// <summary>
        /// All fields are readonly and set only by the constructors, so a context never changes
        /// after it is created.
        /// </summary>
        private readonly string _userId;
        private readonly string _proposedPassword;
        private readonly PasswordRuleApplicableWhen _applicableWhen;
        private readonly PasswordData _currentPasswordData;

        /// <summary>
        /// Create a new PasswordRulesContext
        /// </summary>
        /// <param name="userId">A userId</param>
        /// <param name="proposedPassword">An un-hashed password</param>
        /// <param name="applicableWhen">A <see cref="PasswordRuleApplicableWhen"/></param>
        /// <param name="currentPasswordData"><see cref="PasswordData"/></param>
        public PasswordRulesContext(string userId, string proposedPassword, PasswordRuleApplicableWhen applicableWhen, PasswordData currentPasswordData)
        {
            // Values are stored as given, without null checks. Rules that read them must handle
            // null themselves.
            _userId = userId;
            _proposedPassword = proposedPassword;
            _applicableWhen = applicableWhen;
            _currentPasswordData = currentPasswordData;
        }

        /// <summary>
        /// Create a new PasswordRulesContext
        /// </summary>
        /// <param name="createContext">Create a new password context</param>
        /// <param name="applicableWhen">When the rule applies.</param>
        public PasswordRulesContext(CreatePasswordContext createContext, PasswordRuleApplicableWhen applicableWhen)
        {
            _userId = createContext.UserId;
            _proposedPassword = createContext.Password;
            _applicableWhen = applicableWhen;
            // A context created for a new password never carries current password data, so rules
            // must not rely on CurrentPasswordData in that case.
            _currentPasswordData = null;
        }

        /// <summary>
        /// A user id associated with a password instance.
        /// </summary>
        public string UserId
        {
            get { return _userId; }
        }

        /// <summary>
        /// The proposed password.
        /// </summary>
        public string ProposedPassword
        {
            // This holds the un-hashed password in memory for as long as the context lives.
            get { return _proposedPassword; }
        }

        /// <summary>
        /// The time of rule evaluation.
        /// </summary>
        public PasswordRuleApplicableWhen ApplicableWhen
        {
            get { return _applicableWhen; }
        }

        /// <summary>
        /// The user's current password data.
        /// </summary>
        public PasswordData CurrentPasswordData
        {
            get { return _currentPasswordData; }
        }
    }
}
