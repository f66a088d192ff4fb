namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// Adds a hook that runs after RF settings are applied.
    /// </summary>
    public interface IKnowledgeCoachTitleExtension7 : IKnowledgeCoachTitleExtension6
    {
        /// <summary>
        /// This title extension interface is especially provided to run any sort of rules immediately after IK applies the RF settings on the binder.
        /// </summary>
        void RunRuleAfterApplyRFSettings();
    }
}
