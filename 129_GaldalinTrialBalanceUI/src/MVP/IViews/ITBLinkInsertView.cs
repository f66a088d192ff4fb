/*
 * Declares the dialog that builds a TB link formula. It chooses trial balance, grouping, group,
 * account, balance type, fund level and index, prior period and link type. It also sets rounding,
 * sign and numeric, negative and zero styles, and shows the formula with its result text. Look-up
 * lists arrive as set-only DataSets and button states as set-only flags. Style and option enums
 * come from BL.Enums.TBLinkInsert.
 */
namespace Galdalin.TrialBalance.UI.MVP.IViews
{
    using System.Data;
    using Presenters;
    using Infrastructure;
    using System.Diagnostics.CodeAnalysis;
    using static BL.Enums.TBLinkInsert;

    [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords",
        MessageId = "Classifications")]
    public interface ITBLinkInsertView : IGenericBaseView<TBLinkInsertPresenter>
    {
        DataSet AccountGroupingsDataSource { set; }
        string AccountGroupings { get; set; }
        bool AccountGroupingsEnabled { set; }

        DataSet GroupsDataSource { set; }
        DataSet AccountTypeDataSource { set; }
        DataSet AccountClassDataSource { set; }
        DataSet RatioClassDataSource { set; }
        DataSet AccountDetailDataSource { set; }

        /// <summary>
        /// AccountDescription is read-only, while AccountIndex can also be set.
        /// </summary>
        string AccountDescription { get; }
        string AccountIndex { get; set; }
        DataSet BalanceTypeDataSource { set; }
        int BalanceType { get; set; }
        FundLevelType FundLevel { get; set; }
        DataSet FundLevelDataSource { set; }
        bool FundLevelEnabled { set; }

        DataSet FundIndexDataSource { set; }
        string FundIndex { get; set; }
        bool FundIndexEnabled { set; }

        NegativeStyle NegativeStyle { get; set; }
        NumericStyle NumericStyle { get; set; }

        bool InsertButtonEnabled { set; }
        bool ClearButtonEnabled { set; }
        bool OpenButtonEnabled { set; }
        bool SaveButtonEnabled { set; }
        bool PasteButtonEnabled { set; }

        DataSet PriorPeriodDataSource { set; }
        int PriorPeriod { get; set; }

        bool RoundingOption { get; set; }
        /// <summary>
        /// Decimal precision paired with RoundingOption; RoundingPrecisionEnable is set-only, so
        /// the presenter decides when precision can be edited.
        /// </summary>
        decimal RoundingPrecision { get; set; }
        bool RoundingPrecisionEnable { set; }
        SignOptions SignOption { get; set; }
        string TbLinkFormula { get; set; }
        string TbLinkResultValueText { get; set; }
        string TrialBalanceName { get; }
        DataSet TrialBalanceDataSource { set; }
        WorkpaperGuid TrialBalanceGuid { get; set; }
        int LinkType { get; set; }
        DataSet LinkTypeDataSource { set; }
        /// <summary>
        /// Position of the selected link-type row, separate from the LinkType value itself.
        /// </summary>
        int LinkTypeIndexOfSelectedRow { get; }
        ZeroStyle ZeroStyle { get; set; }
        /// <summary>
        /// Windows Forms owner window, usable as the parent of dialogs opened from here.
        /// </summary>
        System.Windows.Forms.IWin32Window Window { get; }

        /// <summary>
        /// Takes whether the dialog was launched from Word, so the starting enable state can depend
        /// on the host.
        /// </summary>
        void InitializeControlsEnableState(bool launchedFromWord);
    }
}
