using Galdalin.TrialBalance.UI.MVP.IViews;

namespace Galdalin.TrialBalance.UI.MVP.TrialBalanceProperties
{
    /// <summary>
    /// Trial Balance Properties View
    /// </summary>
    public interface ITrialBalancePropertiesView : IGenericBaseView<TrialBalancePropertiesPresenter>
    {
        /// <summary>
        /// Gets or sets a value indicating whether [hide empty groups].
        /// </summary>
        /// <value>
        /// <c>true</c> if [hide empty groups]; otherwise, <c>false</c>.
        /// </value>
        bool HideEmptyGroups { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [hide empty accounts].
        /// </summary>
        /// <value>
        /// <c>true</c> if [hide empty accounts]; otherwise, <c>false</c>.
        /// </value>
        bool HideEmptyAccounts { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [show journal entries].
        /// </summary>
        /// <value>
        /// <c>true</c> if [show journal entries]; otherwise, <c>false</c>.
        /// </value>
        bool ShowJournalEntries { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [hide header].
        /// </summary>
        /// <value>
        /// <c>true</c> if [hide header]; otherwise, <c>false</c>.
        /// </value>
        bool HideHeader { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [hide net income].
        /// </summary>
        /// <value>
        /// <c>true</c> if [hide net income]; otherwise, <c>false</c>.
        /// </value>
        bool HideNetIncome { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [print black white].
        /// </summary>
        /// <value>
        /// <c>true</c> if [print black white]; otherwise, <c>false</c>.
        /// </value>
        bool PrintBlackWhite { get; set; }

        /// <summary>
        /// Enables the controls.
        /// </summary>
        /// <param name="enable">if set to <c>true</c> [enable].</param>
        void EnableControls(bool enable);
    }
}
