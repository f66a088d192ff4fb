using System.Collections.Generic;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.KCPermissions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Galdalin.KnowledgeCoach.KCPermissions.Tests
{
    /// <summary>
    /// Tests run one at a time (set for the assembly) and each resets the check first, so no
    /// licence set up by another test is seen.
    /// </summary>
    public class LicenceCheckTests
    {
        /// <summary>
        /// A licence with install, module and firm-purchase flags set. Every user right is left at
        /// its default.
        /// </summary>
        private static KCLicense FullLicence()
        {
            KCLicense licence = new KCLicense();
            licence.IsKCInstalled = true;
            licence.IsModuleLicence = true;
            licence.IsFirmPurchasedOneLicence = true;
            return licence;
        }

        [Fact]
        public void SetupLicence_WithoutTheLicenceModel_RefusesEveryModule()
        {
            // The licence model (the part's Licence_Model resource) is not in the tree: the set-up traces the
            // failure, the licence is recorded, and no module is granted.
            LicenceCheck check = new LicenceCheck();
            // Clears any licence set up before, so IsLicenseSetup below reflects this call alone.
            check.ResetLicence();

            check.SetupLicence(FullLicence(), "TITLE1");

            Assert.True(check.IsLicenseSetup());
            Assert.False(check.IsLicenceAvailable(KCLicenceCheckModule.ViewKCGuidance));
            Assert.False(check.IsLicenceAvailable(KCLicenceCheckModule.AddKCTitle, false));
        }

        [Fact]
        public void IsLicenceAvailable_AfterReset_IsFalse()
        {
            LicenceCheck check = new LicenceCheck();
            check.ResetLicence();

            Assert.False(check.IsLicenceAvailable(KCLicenceCheckModule.PublishWorkpaper));
        }

        [Theory]
        [InlineData(UserRights.CanUserAcceptReject)]
        [InlineData(UserRights.CanUserSignoff)]
        [InlineData(UserRights.CanUserDeleteDiagnostics)]
        [InlineData(UserRights.CanUserOverrideRollForwardSettings)]
        [InlineData(UserRights.CanKeepProgramStepSignOff)]
        [InlineData(UserRights.CanUserCreateWP)]
        public void CheckUserRight_ReadsTheMatchingRightOfTheLicence(UserRights right)
        {
            // Exactly one right is granted in each case.
            KCLicense licence = FullLicence();
            licence.CanUserAcceptReject = right == UserRights.CanUserAcceptReject;
            licence.CanUserSignOff = right == UserRights.CanUserSignoff;
            licence.CanUserDeleteDiagnostics = right == UserRights.CanUserDeleteDiagnostics;
            licence.CanUserOverrideRollForwardSettings = right == UserRights.CanUserOverrideRollForwardSettings;
            licence.CanKeepProgramStepSignOff = right == UserRights.CanKeepProgramStepSignOff;
            licence.CanUserCreateWP = right == UserRights.CanUserCreateWP;
            LicenceCheck check = new LicenceCheck();
            check.ResetLicence();
            check.SetupLicence(licence, "TITLE1");

            foreach (UserRights other in new[] { UserRights.CanUserAcceptReject, UserRights.CanUserSignoff, UserRights.CanUserDeleteDiagnostics,
                UserRights.CanUserOverrideRollForwardSettings, UserRights.CanKeepProgramStepSignOff, UserRights.CanUserCreateWP })
            {
                // Each right reads its own licence flag only, so only the granted one is true.
                Assert.Equal(other == right, check.CheckUserRight(other));
            }
        }

        /// <summary>
        /// Titles are comma-separated, trimmed and matched ignoring case. One licensed title is
        /// enough: AUD2 carries "AUD1,aud2". An empty list passes.
        /// </summary>
        [Theory]
        [InlineData("", true)]
        [InlineData("AUD1,aud2", true)]
        [InlineData("AUD1, aud3 ", false)]
        public void CheckIfAnyTitleHasKBALicense_NeedsOneLicensedTitleOrNoTitles(string titles, bool expected)
        {
            KCLicense licence = FullLicence();
            licence.IsKBATitleLicence = new Dictionary<string, bool> { { "AUD1", false }, { "AUD2", true }, { "AUD3", false } };

            Assert.Equal(expected, new LicenceCheck().CheckIfAnyTitleHasKBALicense(licence, titles, false));
        }
    }
}
