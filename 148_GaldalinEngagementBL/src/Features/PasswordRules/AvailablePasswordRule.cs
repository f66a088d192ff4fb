using Galdalin.TrialBalance.BL;

namespace Galdalin.Engagement.BL.Features.PasswordRules
{
    /// <summary>
    /// The data model that describes all the available password rules that the system knows about.
    /// </summary>
    public class AvailablePasswordRule
    {
        /// <summary>
        /// Create an AvailablePasswordRule.
        /// </summary>
        public AvailablePasswordRule(PasswordRuleKeys id, PasswordRuleApplicableWhen applicableWhen, PasswordConfigurationLocation configurableLocation, int priority, PasswordRulesetType forRulesetType)
        {
            // All five values are stored once here and are read-only afterwards, so a rule
            // description cannot change after construction.
            _id = id;
            _applicableWhen = applicableWhen;
            _configurableLocation = configurableLocation;
            // No range check is made on priority; any int is accepted and the ordering is left to
            // the code that reads it.
            _priority = priority;
            _forRulesetType = forRulesetType;
        }

        /// <summary>
        /// The unique identifier for the password rule.
        /// </summary>
        public PasswordRuleKeys Id
        {
            get { return _id; }
        }
        /// <summary>
        /// The relative priority of this rule to other available rules when the rules are checked and there is a failure - failures detected with higher priority items will prevent other checks being run.
        /// </summary>
        public int Priority
        {
            // Per the summary, a failure in a higher-priority rule stops lower ones from being
            // checked, so changing this value can change which failures are reported.
            get { return _priority; }
        }
        /// <summary>
        /// Indicates whether the rule should be checked when a new established password is provided, an existing established passworded is being changed, or a user entered password is provided.
        /// </summary>
        public PasswordRuleApplicableWhen ApplicableWhen
        {
            get { return _applicableWhen; }
        }
        /// <summary>
        /// Indicates where the rule can be (potentially) configured.
        /// </summary>
        public PasswordConfigurationLocation ConfigurableLocation
        {
            get { return _configurableLocation; }
        }
        /// <summary>
        /// Identifies which ruleset type (Client, ServiceProvider, Report Service, etc), this rule applies to.
        /// </summary>
        public PasswordRulesetType ForRulesetType
        {
            // Used to pick rules for one ruleset type; a rule belongs to exactly one type, so a
            // rule shared by two types needs two instances.
            get { return _forRulesetType; }
        }

        /// <summary>
        /// Internal storage for the ID
        /// </summary>
        private readonly PasswordRuleKeys _id;
        /// <summary>
        /// Internal storage for the Priority.
        /// </summary>
        private readonly int _priority;
        /// <summary>
        /// Internal storage for the Applicable When.
        /// </summary>
        private readonly PasswordRuleApplicableWhen _applicableWhen;
        /// <summary>
        /// Internal storage for the Configurable Location.
        /// </summary>
        private readonly PasswordConfigurationLocation _configurableLocation;
        /// <summary>
        /// Internal storage for the Ruleset Type.
        /// </summary>
        private readonly PasswordRulesetType _forRulesetType;

    }
}
