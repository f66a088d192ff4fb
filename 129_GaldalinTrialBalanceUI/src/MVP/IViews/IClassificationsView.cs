/*
 * Declares the classifications window for one trial balance. It shows classification rows with
 * new, delete and up/down commands, and takes DataSets for account types, account classes and
 * ratio classes.
 */
namespace Galdalin.TrialBalance.UI.MVP.IViews
{
    using System.Data;
    using System.Diagnostics.CodeAnalysis;
    using Infrastructure;
    using Presenters;

    [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords",
        MessageId = "Classifications")]
    public interface IClassificationsView : IGenericBaseView<ClassificationsPresenter>
    {
        void EnableTrialBalance(bool enable);
        void EnableNew(bool enable);
        void EnableDelete(bool enable);
        void EnableUp(bool enable);
        void EnableDown(bool enable);
        void RefreshAccountTypes();
        void RefreshAccountClasses();
        void RefreshRatioClasses();

        /// <summary>
        /// Set-only, so the view takes the read-only state but cannot report it back.
        /// </summary>
        bool ReadOnly { set; }

        WorkpaperGuid TrialBalanceGuid { get; set; }
        int ClassificationType { get; set; }

        /// <summary>
        /// Exposes the current row together with its previous and next neighbours, the rows a move
        /// up or down works with.
        /// </summary>
        DataRow PreviousClassification { get; }
        DataRow Classification { get; }
        DataRow NextClassification { get; }

        DataSet TrialBalanceDataSource { set; }
        DataSet AccountTypeDataSource { set; }
        DataSet AccountClassDataSource { set; }
        DataSet RatioClassDataSource { set; }
    }
}
