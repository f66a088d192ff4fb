/*
 * Maps a detected Scenario to a hotfix package. The Q4 range gets the five R75Q4_Hotfix2
 * subpackages and the Q3 range the five R75Q3_Hotfix2 ones, each under a display name that embeds
 * the target app version from VersionNames. The range tests compare the enum's underlying values,
 * so they depend on the declaration order of Scenario.
 */
using Hotfix.Infrastructure.Hotfix;

namespace Hotfix.R75.Dll
{
    public class CustomPackageFactory : PackageFactory<ICustomDeploymentSignature, Scenario>
    {
        public override Package<ICustomDeploymentSignature> Create(Scenario scenario)
        {
            if (scenario >= Scenario.R75Q4_V1 && scenario <= Scenario.R75Q4_Hotfix2) // Take this one first, because Hotfix 1 and 2 also satisfy terms for refresh
            {
                return base.Create("7.5_2.5_Hotfix_032017 (" + VersionNames.R75Q4_Hotfix2_AppVersion + ")",
                    Subpackages.R75Q4_Hotfix2_Core, Subpackages.R75Q4_Hotfix2_Admin, Subpackages.R75Q4_Hotfix2_WM, Subpackages.R75Q4_Hotfix2_TB, Subpackages.R75Q4_Hotfix2_KC);
            }

            if (scenario >= Scenario.R75Q3 && scenario <= Scenario.R75Q3_Hotfix2)
            {
                return base.Create("7.5_2.5_Hotfix_032017 (" + VersionNames.R75Q3_Hotfix2_AppVersion + ")",
                    Subpackages.R75Q3_Hotfix2_Core, Subpackages.R75Q3_Hotfix2_Admin, Subpackages.R75Q3_Hotfix2_WM, Subpackages.R75Q3_Hotfix2_TB, Subpackages.R75Q3_Hotfix2_KC);
            }

            // Any scenario outside both ranges yields null rather than a package.
            return null;
        }
    }
}
