// The localizer's form and item ids and the help topics of the TB link replace dialog (TBLinkReplaceView): numbered
// nowhere in the tree (nor is the forms resource they index), so they take numbers from 27000 on, which collide with
// no other id.
namespace Galdalin.TrialBalance.UI.UpgradeSupport
{
    public static class UpgradeSupportHelper
    {
        public static class FormControls
        {
            // numbered nowhere in the tree
            public const int linkreplacemgr_Form = 27001;
            public const int linkreplacemgr_ReplaceTBLinkWith = 27002;
            public const int linkreplacemgr_ApplyTo = 27003;
            public const int linkreplacemgr_SelectedLinksOnly = 27004;
            public const int linkreplacemgr_AllLinks = 27005;
            public const int linkreplacemgr_Ok = 27006;
            public const int linkreplacemgr_Cancel = 27007;
            public const int linkreplacemgr_help = 27008;
        }

        public enum Html5HelpTopic
        {
            // numbered nowhere in the tree
            HostedByExcel_LinkReplaceMgr = 27009,
            Standalone_LinkReplaceMgr = 27010
        }
    }
}

namespace Galdalin.TrialBalance.UI.MVP.TBLinkReplace
{
    // Here, not beside FormControls: C# looks up the view's namespace before the namespace Galdalin.TrialBalance.UI
    // (whose Forms, src/Forms, would take the name) and only then the file's using static.
    internal static class Forms
    {
        public const int frmlinkreplacemgr = 27000; // numbered nowhere in the tree
    }
}
