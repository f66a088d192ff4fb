// ExcelVersion of Galdalin.TrialBalance.Reports.CommonLibrary: what CommonFunctions.InstalledOfficeVersion returns
// from the installed Excel's major file version. Declared nowhere in the tree; written with the members 114 uses.
namespace Galdalin.TrialBalance.Reports.CommonLibrary
{
    public enum ExcelVersion
    {
        Office2007,
        Office2010,
        Office2013AndAbove,

        // The names 092 (the Open XML report engine) compares against.
        Excel2007 = Office2007,
        Excel2010Over = Office2010,
        Excel2013Over = Office2013AndAbove
    }
}
