// The localizer's form and caption ids and the help topic of the trial balance properties dialog: numbered nowhere in
// the tree (nor is the forms resource they index), so they take numbers from 22000 on, which collide with no other id.
namespace Galdalin.TrialBalance.UI.MVP.TrialBalanceProperties
{
    public enum FormNameId
    {
        frmTrialBalanceProperties = 22000 // numbered nowhere in the tree
    }

    public enum CaptionId
    {
        // numbered nowhere in the tree
        frmTrialBalanceProperties = 22001,
        cmdHideEmptyGroups = 22002,
        cmdHideEmptyAccounts = 22003,
        cmdHideHeader = 22004,
        cmdHideNetIncome = 22005,
        cmdShowJournalEntries = 22006,
        cmdPrintBlackWhite = 22007,
        cmdOk = 22008,
        cmdCancel = 22009,
        cmdHelp = 22010
    }

    public enum GuideTopics
    {
        TB_TB_PROPERTIES = 22011 // numbered nowhere in the tree
    }
}
