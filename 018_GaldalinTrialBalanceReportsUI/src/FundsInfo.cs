/*
 * Holds one set of fund display options for a trial balance report, marked serializable: which
 * funds to show, their level and index, a balance type and period, and several checkbox choices
 * for hiding funds and total columns. Each property simply wraps its private field with no checks,
 * so any value, including null strings or a null list, can be stored. The constructor seeds
 * defaults so a new instance starts with every checkbox unchecked, an empty fund list and empty
 * strings; fundParameter is the only property it leaves null.
 */
namespace Galdalin.TrialBalance.Reports.UI
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Xml.Linq;

    [Serializable]
    [Common.LoggerAspect(Category = "Galdalin.TrialBalance.Refresh.FundsInfo")]
    public partial class FundsInfo
    {
        /// <summary>
        /// Defaults are set through the properties, so each setter's plain field write runs.
        /// DisplayFunds starts at 1, BalanceType at 7 and PeriodId at 0; nothing here gives those
        /// numbers a meaning.
        /// </summary>
        public FundsInfo()
        {
            DisplayFunds = 1;
            IncludeTotal = CheckState.Unchecked;
            ShowFundTotalOnly = CheckState.Unchecked;
            // ListFunds starts as an empty list rather than null, though its setter can still
            // replace it with null.
            ListFunds = new List<int>();
            DisplayFundLevel = string.Empty;
            DisplayFundIndex = string.Empty;
            SelectedTreeViewData = string.Empty;
            BalanceType = 7;
            PeriodId = 0;
            // fundsSelected is a string, so its starting value is the text "false" rather than a
            // Boolean.
            fundsSelected = "false";
            TreeViewHasChildren = false;
            HideAllFunds = CheckState.Unchecked;
            HideFundsWithNoAccount = CheckState.Unchecked;
            HideSubTypeTotalColumns = CheckState.Unchecked;
            HideTypeTotalColumns = CheckState.Unchecked;
            HideTotalColumnsWithNoAccount = CheckState.Unchecked;
        }

        private int displayFund;

        public int DisplayFunds
        {
            get { return this.displayFund; }
            set { this.displayFund = value; }
        }

        /// <summary>
        /// Checkbox options use CheckState rather than bool, so besides Checked and Unchecked they
        /// can also hold Indeterminate.
        /// </summary>
        private CheckState includeTotal;

        public CheckState IncludeTotal
        {
            get { return this.includeTotal; }
            set { this.includeTotal = value; }
        }

        private CheckState showFundTotalOnly;

        public CheckState ShowFundTotalOnly
        {
            get { return this.showFundTotalOnly; }
            set { this.showFundTotalOnly = value; }
        }

        /// <summary>
        /// The getter returns the stored list itself, so changes made through ListFunds alter this
        /// instance's list.
        /// </summary>
        private List<int> listFunds;

        public List<int> ListFunds
        {
            get { return this.listFunds; }
            set { this.listFunds = value; }
        }

        private string displayFundLevel;

        public string DisplayFundLevel
        {
            get { return this.displayFundLevel; }
            set { this.displayFundLevel = value; }
        }

        private string displayFundIndex;

        public string DisplayFundIndex
        {
            get { return this.displayFundIndex; }
            set { this.displayFundIndex = value; }
        }

        private string selectedTreeViewData;

        public string SelectedTreeViewData
        {
            get { return this.selectedTreeViewData; }
            set { this.selectedTreeViewData = value; }
        }

        private int balanceType;

        public int BalanceType
        {
            get { return this.balanceType; }
            set { this.balanceType = value; }
        }

        private int periodId;

        public int PeriodId
        {
            get { return this.periodId; }
            set { this.periodId = value; }
        }

        private string fundSelected;

        public string fundsSelected
        {
            get { return this.fundSelected; }
            set { this.fundSelected = value; }
        }

        /// <summary>
        /// The constructor never assigns this, so it reads as null until a caller sets an element.
        /// </summary>
        private XElement fundParams;

        public XElement fundParameter
        {
            get { return this.fundParams; }
            set { this.fundParams = value; }
        }

        /// <summary>
        /// TreeViewHasChildren is a plain bool, unlike the CheckState options around it, so it has
        /// only two states.
        /// </summary>
        private Boolean treeViewHasChildren;

        public Boolean TreeViewHasChildren
        {
            get { return this.treeViewHasChildren; }
            set { this.treeViewHasChildren = value; }
        }

        private CheckState hideAllFunds;

        public CheckState HideAllFunds
        {
            get { return this.hideAllFunds; }
            set { this.hideAllFunds = value; }
        }

        private CheckState hideFundsWithNoAccount;

        public CheckState HideFundsWithNoAccount
        {
            get { return this.hideFundsWithNoAccount; }
            set { this.hideFundsWithNoAccount = value; }
        }

        private CheckState hideSubTypeTotalColumns;

        public CheckState HideSubTypeTotalColumns
        {
            get { return this.hideSubTypeTotalColumns; }
            set { this.hideSubTypeTotalColumns = value; }
        }

        private CheckState hideTypeTotalColumns;

        public CheckState HideTypeTotalColumns
        {
            get { return this.hideTypeTotalColumns; }
            set { this.hideTypeTotalColumns = value; }
        }

        private CheckState hideTotalColumnsWithNoAccount;

        public CheckState HideTotalColumnsWithNoAccount
        {
            get { return this.hideTotalColumnsWithNoAccount; }
            set { this.hideTotalColumnsWithNoAccount = value; }
        }
    }
}
