/*
 * Carries one row of inserted consolidated grouping-account data. It has the deleted-row model's
 * properties except AccountIntId, and each property simply reads and writes its private field with
 * no checks. Instances are built empty and filled by setting properties.
 */
using System;

namespace Galdalin.TrialBalance.Data.DataModels.TbBin.TempTables
{
    /// <summary>
    /// Table: Tb_Consolidated_Grouping_Account_Insert
    /// Description: 连结临时表,保存优先转换时新增的连结分录
    /// </summary>
    public class TempConsolidatedGroupingAccountInsertDataModel
    {
        #region Private Variable Definitions
        private String _accountCharNo;
        /// <summary>
        /// The integers start at 0 and the Strings at null, and the empty constructor keeps those
        /// values. An unset GroupingIntId or GroupingListIntId therefore reads as 0, and an unset
        /// Name or index reads as null.
        /// </summary>
        private int _groupingIntId = 0;
        private String _name;
        private int _groupingListIntId = 0;
        private String _firstLevelIndex;
        private String _secondLevelIndex;
        private int _lineNumInTaxReturn = 0;

        #endregion Private Variable Definitions

        #region Public Variable Definitions
        public String AccountCharNo { get => _accountCharNo; set => _accountCharNo = value; }
        public int GroupingIntId { get => _groupingIntId; set => _groupingIntId = value; }
        public String Name { get => _name; set => _name = value; }
        public int GroupingListIntId { get => _groupingListIntId; set => _groupingListIntId = value; }
        public String FirstLevelIndex { get => _firstLevelIndex; set => _firstLevelIndex = value; }
        public String SecondLevelIndex { get => _secondLevelIndex; set => _secondLevelIndex = value; }
        public int LineNumInTaxReturn { get => _lineNumInTaxReturn; set => _lineNumInTaxReturn = value; }
        #endregion Public Variable Definitions

        #region Constructor
        public TempConsolidatedGroupingAccountInsertDataModel()
        {
        }
        #endregion
    }
}
