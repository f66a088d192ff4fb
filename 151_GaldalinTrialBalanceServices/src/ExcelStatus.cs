namespace Galdalin.TrialBalance.Services
{
    /// <summary>
    /// The int that Services.CleanUpOpenExcelWorkbook returns (the value of the OfficeUtility
    /// TMSStatus it got), as TBServicesAPILib reads it: 2 ReturnWP, 3 SignoffReduceStylesCancel,
    /// 4 ReduceStyles; anything else counts as success.
    /// </summary>
    public enum ExcelStatus
    {
        ReturnWP = 2,
        SignoffReduceStylesCancel = 3,
        ReduceStyles = 4
    }
}
