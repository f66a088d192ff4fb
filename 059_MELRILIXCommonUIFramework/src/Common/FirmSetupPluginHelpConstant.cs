/*
 * Both classes define HELP_CONTEXTID with the same value, so code comparing values cannot tell
 * them apart.
 */
namespace MELRILIX.CommonUIFramework.Common
{
    public class FirmSetupPluginHelpConstant
    {
        #region Constants
        public const string HELP_CONTEXTID = "HELP_CONTEXTID";
        #endregion

    }

    public class ClineProfilePluginHelpConstant
    {
        #region Constants
        public const string HELP_CONTEXTID = "HELP_CONTEXTID";
        #endregion

    }

}
