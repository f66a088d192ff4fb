/*
 * Carries one row of consolidated grouping-account data held after the prior conversion. Its eight
 * properties, AccountIntId included, match the deleted-row model field for field, and each reads
 * and writes its private field with no checks. Instances start empty and are filled property by
 * property. Because the two layouts match, values can be copied between them one property at a
 * time.
 */
using System;

namespace Galdalin.TrialBalance.Data.DataModels.TbBin.TempTables
{
    /// <summary>
    /// Table: Tb_Consolidated_Grouping_Account_PriorToConsolidation
    /// Description: 连结临时表,保存优先转换发生后的连结分录
    /// </summary>
    public class TempConsolidatedGroupingAccountPriorToConsolidationDataModel
    {
        #region Private Variable Definitions
        /// <summary>
        /// The integer fields start at 0 and the String fields start null, and the empty
        /// constructor does not change them. A missing AccountIntId or LineNumInTaxReturn therefore
        /// reads as 0.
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
        public TempConsolidatedGroupingAccountPriorToConsolidationDataModel()
        {
        }
        #endregion
    }
}
