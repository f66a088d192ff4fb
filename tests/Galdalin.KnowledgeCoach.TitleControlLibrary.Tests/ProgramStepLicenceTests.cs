using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Galdalin.KnowledgeCoach.Interface;
using Xunit;

namespace Galdalin.KnowledgeCoach.TitleControlLibrary.Tests
{
    /// <summary>The licence check KCConfig.xml names: grants the modules a test lists and records what it is asked.</summary>
    public class ModuleLicence : ILicenceCheck
    {
        /// <summary>
        /// Static, because KCConfig.xml has the instance built by class name and the tests reach it
        /// only through these lists. Each test clears both first.
        /// </summary>
        public static readonly HashSet<KCLicenceCheckModule> Granted = new HashSet<KCLicenceCheckModule>();
        public static readonly List<KCLicenceCheckModule> Asked = new List<KCLicenceCheckModule>();

        /// <summary>
        /// Records every module asked, in order, before answering.
        /// </summary>
        public bool IsLicenceAvailable(KCLicenceCheckModule moduleID, bool bShowMessage) { Asked.Add(moduleID); return Granted.Contains(moduleID); }
        public bool IsLicenceAvailable(KCLicenceCheckModule moduleID) { return IsLicenceAvailable(moduleID, false); }
        public bool IsLicenseSetup() { return true; }
        public void ResetLicence() { }
        public void SetupLicence(KCLicense licenceAvailable, string titleID) { }
        public bool CanUserAcceptReject() { return false; }
        public bool CanUserSignoff() { return false; }
        public bool CanUserDeleteDiagnostics() { return false; }
        public bool CanUserOverrideRollForwardSettings() { return false; }
        public bool CanKeepProgramStepSignOff() { return false; }
        public bool CheckUserRight(UserRights userRight) { return false; }
        public bool CheckIfAnyTitleHasKBALicense(KCLicense licenceAvailable, string allTitlesWithCommaSeparated, bool showMessage) { return false; }
    }

    /// <summary>The program-step pane's licence rule for taking steps into use (the tree asks it before a step's box changes).</summary>
    public class ProgramStepLicenceTests
    {
        [Fact]
        public void Checking_and_unchecking_a_step_each_ask_their_own_module_and_any_other_state_is_refused_unasked()
        {
            // Runs ProgramFolder's static constructor, so KCConfig.xml names ModuleLicence before
            // the helper is built.
            ProgramFolder.Use();
            var helper = new ProgramStepHelper();
            // The private handler is reached by reflection, so its name must match exactly.
            MethodInfo check = typeof(ProgramStepHelper).GetMethod("programPane_OnCheckForLicence", BindingFlags.NonPublic | BindingFlags.Instance);
            ModuleLicence.Asked.Clear();
            ModuleLicence.Granted.Clear();
            ModuleLicence.Granted.Add(KCLicenceCheckModule.SelectProgramStep);

            Assert.True((bool)check.Invoke(helper, new object[] { CheckState.Checked }));
            // Unchecking asks DeselectProgramStep, which is not granted, so the answer is false.
            Assert.False((bool)check.Invoke(helper, new object[] { CheckState.Unchecked }));
            // Indeterminate is refused without asking. That is why only two modules appear in
            // Asked.
            Assert.False((bool)check.Invoke(helper, new object[] { CheckState.Indeterminate }));
            Assert.Equal(new[] { KCLicenceCheckModule.SelectProgramStep, KCLicenceCheckModule.DeselectProgramStep }, ModuleLicence.Asked.ToArray());
        }
    }
}
