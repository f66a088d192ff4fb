/*
 * Turns a detected Scenario into the text shown to the user, always as a one-element string array.
 * The text says that Engagement is missing, that the hotfix is not required for an older release,
 * that it will be applied or reapplied, or that it is not applicable. Version labels come from
 * VersionNames, and UserMessages builds the sentences for the not-required, applied and reapplied
 * cases.
 */
using Hotfix.Infrastructure.Messages;

namespace Hotfix.R75.Dll
{
    public class ScenarioMessages
    {
        /// <summary>
        /// Built once at type initialization from four VersionNames labels. The leading space lets
        /// it be appended directly after a full sentence, as in the default branch. It is also
        /// passed to HotfixNotRequired for R6X through R75Q2.
        /// </summary>
        public static readonly string ApplicableOnlyTo = string.Format(" Hotfix is applicable only to {0}, {1}, {2}, and {3}.",
            VersionNames.R75Q3, VersionNames.R75Q3_Hotfix1, VersionNames.R75Q4_V1orV2, VersionNames.R75Q4_Hotfix1);

        public static string[] GetUserMessage(Scenario scenario)
        {
            switch (scenario)
            {
                case Scenario.EngagementNotInstalled:
                    return new string[] { "Engagement is not installed. Hotfix cannot be applied." };
                case Scenario.R6X:
                    return new string[] { UserMessages.HotfixNotRequired(VersionNames.R6X, ApplicableOnlyTo) };
                case Scenario.R70:
                    return new string[] { UserMessages.HotfixNotRequired(VersionNames.R70, ApplicableOnlyTo) };
                case Scenario.R71:
                    return new string[] { UserMessages.HotfixNotRequired(VersionNames.R71, ApplicableOnlyTo) };
                case Scenario.R72:
                    return new string[] { UserMessages.HotfixNotRequired(VersionNames.R72, ApplicableOnlyTo) };
                case Scenario.R75Q2:
                    return new string[] { UserMessages.HotfixNotRequired(VersionNames.R75Q2, ApplicableOnlyTo) };
                // R75Q2orQ3_TSDatabaseOnly has no branch of its own and falls through to the R75Q3
                // case, so it reports the R75Q3 label and the R75Q3_Hotfix2 target version.
                case Scenario.R75Q2orQ3_TSDatabaseOnly:
                case Scenario.R75Q3:
                    return new string[] { UserMessages.HotfixWillBeApplied(VersionNames.R75Q3, VersionNames.R75Q3_Hotfix2_AppVersion) };
                case Scenario.R75Q3_Hotfix1:
                    return new string[] { UserMessages.HotfixWillBeApplied(VersionNames.R75Q3_Hotfix1, VersionNames.R75Q3_Hotfix2_AppVersion) };
                // A Q3 install already at Hotfix 2 gets the reapply message, which takes only the
                // current version label and no target version.
                case Scenario.R75Q3_Hotfix2:
                    return new string[] { UserMessages.HotfixWillBeReapplied(VersionNames.R75Q3_Hotfix2) };
                case Scenario.R75Q4_V1:
                    return new string[] { UserMessages.HotfixWillBeApplied(VersionNames.R75Q4_V1, VersionNames.R75Q4_Hotfix2_AppVersion) };
                case Scenario.R75Q4_V2:
                    return new string[] { UserMessages.HotfixWillBeApplied(VersionNames.R75Q4_V2, VersionNames.R75Q4_Hotfix2_AppVersion) };
                // This scenario uses its own label without V1 or V2, but gets the same Q4 Hotfix 2
                // target version as the V1 and V2 cases.
                case Scenario.R75Q4_V1orV2_AdminOrTSDatabase:
                    return new string[] { UserMessages.HotfixWillBeApplied(VersionNames.R75Q4_V1orV2_AdminOrTSDatabase, VersionNames.R75Q4_Hotfix2_AppVersion) };
                case Scenario.R75Q4_Hotfix1:
                    return new string[] { UserMessages.HotfixWillBeApplied(VersionNames.R75Q4_Hotfix1, VersionNames.R75Q4_Hotfix2_AppVersion) };
                case Scenario.R75Q4_Hotfix2:
                    return new string[] { UserMessages.HotfixWillBeReapplied(VersionNames.R75Q4_Hotfix2) };
                // Reached by any Scenario value without a case above; the message is a fixed
                // sentence followed directly by ApplicableOnlyTo.
                default:
                    return new string[] { "Hotfix is not applicable to the detected version of Engagement." + ApplicableOnlyTo };
            }
        }
    }
}
