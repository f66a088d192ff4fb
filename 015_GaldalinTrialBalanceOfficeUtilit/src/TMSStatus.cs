namespace Galdalin.TrialBalance.OfficeUtility
{
    /// <summary>
    /// What ExcelUtility.CleanUpStyles ends with. The numbers are those the COM status of
    /// CleanUpOpenExcelWorkbook carries on (TBStatus: 0 Success, 2 ReturnWP,
    /// 3 SignoffReduceStylesCancel, 4 ReduceStyles).
    /// </summary>
    public enum TMSStatus
    {
        /// <summary>Saved as it is, styles not reduced (also: nothing to check).</summary>
        eSaveNoReduce = 0,
        /// <summary>Not saved; back to the work paper.</summary>
        eReturnWP = 2,
        /// <summary>The signoff reviewer cancelled the reduction.</summary>
        eSignoffReduceCancel = 3,
        /// <summary>Styles were reduced.</summary>
        eReduceStyles = 4,
        // Aliases by which 037's ExcelTooManyStylesHelper names the statuses above: it maps FAIL to ReturnWp,
        // CANCEL to SignoffReduceStylesCancel, SUCCESS to Success and ALREADYOK to ReduceStyles, the COM statuses
        // 2, 3, 0 and 4 that the members above carry.
        FAIL = eReturnWP,
        CANCEL = eSignoffReduceCancel,
        SUCCESS = eSaveNoReduce,
        ALREADYOK = eReduceStyles
    }
}
