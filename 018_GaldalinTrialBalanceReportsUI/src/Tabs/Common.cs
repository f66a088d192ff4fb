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
        Open_Create_Report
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
