/*
 * Converts business entities into the import screen's view models, and builds the request model
 * used for the import.
 */
namespace Galdalin.TrialBalance.UI.MVP.ImportEngagement
{
    using Infrastructure;
    using BL.Entities;
    using BL.ImportEngagementTb;

    public interface IImportEngagementUITranslator
    {
        ColumnViewModel ToViewModel(IColumnEntity column);
        TrialBalanceViewModel ToViewModel(IWorkpaperEntity entity);
        /// <summary>
        /// The isDynalink flag is passed along with the view model into the request.
        /// </summary>
        ImportEngagementRequestModel ToImportEngagementRequestModel(
            ImportEngagementViewModel viewModel, bool isDynalink);
        /// <summary>
        /// Client and binder view models are built from string arrays rather than entities.
        /// </summary>
        ClientViewModel ToClientViewModel(string[] entity);
        BinderViewModel ToBinderViewModel(string[] entity);
    }
}
