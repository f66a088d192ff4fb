// AoDB.GetColumnType, which 037's WPRefInsertValidationExcel calls to learn a TB sheet column's type (AoDB.cls of the
// VB6 product; its source is not in the tree). A column's type is the CategoryIntID of its balance type, as 133's
// TBSearchController reads it for a "Columns" search (luBalanceType joined on BalanceTypePeriodMapping), which 103's
// legacy reports number as their DbColumnType (2 balance, 3 journal entry, 4 variance, 5 workpaper reference).
using System;
using System.Data.SqlClient;
using Galdalin.TrialBalance.DAL.COMInterop;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL
{
    /// <summary>A TB column's type; Col_Type.AJE is the journal entry (adjusting entries) column, 103's JeColumnType.</summary>
    public enum Col_Type
    {
        AJE = 3
    }

    public static partial class AoDB
    {
        /// <summary>The type of the column whose UID (the TB sheet's column id row) is <paramref name="columnUid"/>.</summary>
        public static Col_Type GetColumnType(BinderGuid binderGuid, WorkpaperGuid trialBalanceWorkpaperGuid, string columnUid)
        {
            int trialBalanceIntId = 0;
            AccessDataLayer accessDataLayer = null;
            Configure(binderGuid, trialBalanceWorkpaperGuid, ref trialBalanceIntId, ref accessDataLayer);
            return (Col_Type)Convert.ToInt32(Scalar(accessDataLayer,
                "SELECT t.CategoryIntID FROM BalanceTypePeriodMapping m WITH (NOLOCK) INNER JOIN luBalanceType t WITH (NOLOCK) ON m.BalanceTypeIntID = t.BalanceTypeIntID WHERE m.TrialBalanceIntID = @TrialBalanceIntID AND m.BalanceTypePeriodMappingIntID = @ColumnUID",
                new SqlParameter("@TrialBalanceIntID", trialBalanceIntId),
                new SqlParameter("@ColumnUID", Convert.ToInt32(columnUid))));
        }
    }
}
