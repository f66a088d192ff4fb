namespace MELRILIX.CommonUIFramework.Common
{
    /// <summary>
    /// Used to access all the constants defined for the policies
    /// </summary>
    public class ExcepionPolicyCostants
    {
        /// <summary>
        /// Calling the default policy 
        /// </summary>
        public const string MELRILIX_DEFAULT_POLICY = "MELRILIXDefaultPolicy";

        /// <summary>
        /// Calling the default policy but this one must also call the logging policy.
        /// </summary>
        public const string MELRILIX_DEFAULT_POLICY_WITH_LOGGING = "MELRILIXDefaultPolicyWithLogging";
        
    }
}
