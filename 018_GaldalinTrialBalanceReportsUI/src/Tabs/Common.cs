using System.Windows.Forms;


namespace Galdalin.TrialBalance.Reports.UI.Tabs
{
    public enum GaldalinButtonTypes
    {
        None,
        Retry,
        Close,
        Open_Properties,
        Open_Select_Funds,
        Open_Create_Report,
        // The Yes/No/Cancel buttons of 147's SQL-timeout retry prompt (declared nowhere in the first commit;
        // numbered after the members above).
        GaldalinYes = 6,
        GaldalinNo = 7,
        GaldalinCancel = 8,
        // The OK / Show Selection Criteria / Try Again In Excel buttons of 140's SQL-timeout prompts (declared nowhere
        // in the first commit; numbered after the members above).
        OK = 9,
        ShowSelectionCriteria = 10,
        TryAgainInExcel = 11
    }

    public enum CheckedState
    {
        UnInitialised = -1,
        UnChecked,
        /// <summary>
        /// Mixed follows Checked at 2; UnInitialised sits at -1, below UnChecked at 0.
        /// </summary>
        Checked,
        Mixed
    }
}
