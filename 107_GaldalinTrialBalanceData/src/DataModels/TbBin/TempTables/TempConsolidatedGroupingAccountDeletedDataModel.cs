/*
 * Carries one row of deleted consolidated grouping-account data as a mutable object whose eight
 * properties each read and write a private backing field, with no validation or conversion.
 * Callers create it with the empty constructor and then set the properties one at a time. Nothing
 * ties the fields together, so keeping the integer ids consistent with the text fields is left to
 * whoever fills the object.
 */
using System;

namespace Galdalin.TrialBalance.Data.DataModels.TbBin.TempTables
{
    /// <summary>
    /// Table: Tb_Consolidated_Grouping_Account_Deleted
    /// Description: 连结临时表,保存优先转换时撤销的连结分录
    /// </summary>
    public class TempConsolidatedGroupingAccountDeletedDataModel
    {
        #region Private Variable Definitions
        /// <summary>
        /// The integer fields start at 0 and the String fields start null, and the empty
        /// constructor keeps those values. An id that was never set therefore reads as 0 rather
        /// than raising an error.
        /// </summary>
        private int _accountIntId = 0;
        private String _accountCharNo;
        private int _groupingIntId = 0;
        private String _name;
        private int _groupingListIntId = 0;
        private String _firstLevelIndex;
        private String _secondLevelIndex;
        private int _lineNumInTaxReturn = 0;

        #endregion Private Variable Definitions

        #region Public Variable Definitions
        public int AccountIntId { get => _accountIntId; set => _accountIntId = value; }
        public String AccountCharNo { get => _accountCharNo; set => _accountCharNo = value; }
        public int GroupingIntId { get => _groupingIntId; set => _groupingIntId = value; }
        public String Name { get => _name; set => _name = value; }
        public int GroupingListIntId { get => _groupingListIntId; set => _groupingListIntId = value; }
        public String FirstLevelIndex { get => _firstLevelIndex; set => _firstLevelIndex = value; }
        public String SecondLevelIndex { get => _secondLevelIndex; set => _secondLevelIndex = value; }
        public int LineNumInTaxReturn { get => _lineNumInTaxReturn; set => _lineNumInTaxReturn = value; }
        #endregion Public Variable Definitions

        #region Constructor
        public TempConsolidatedGroupingAccountDeletedDataModel()
        {
        }
        #endregion
    }
}
