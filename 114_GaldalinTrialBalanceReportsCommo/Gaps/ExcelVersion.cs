// ExcelVersion of Galdalin.TrialBalance.Reports.CommonLibrary: what CommonFunctions.InstalledOfficeVersion returns
// from the installed Excel's major file version. Declared nowhere in the tree; written with the members 114 uses.
namespace Galdalin.TrialBalance.Reports.CommonLibrary
{
    public enum ExcelVersion
    {
        Office2007,
        Office2010,
        Office2013AndAbove
    }
}
