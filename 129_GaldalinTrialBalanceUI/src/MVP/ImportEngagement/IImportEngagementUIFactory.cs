/*
 * Creates the views, presenters, orchestrator and translator for the import engagement screens.
 */
namespace Galdalin.TrialBalance.UI.MVP.ImportEngagement
{
    using Infrastructure;
    using BL.Entities;
    
    public interface IImportEngagementUIFactory
    {
        IImportEngagementView GetImportView();
        IImportEngagementPresenter GetImportEngagementPresenter();
        IImportSourceTbChangesView GetSourceChangesView();
        /// <summary>
        /// The source-changes presenter is built for one binder, and the orchestrator takes the
        /// command context from its caller.
        /// </summary>
        IImportSourceTbChangesPresenter GetSourceChangesPresenter(BinderGuid binderGuid);
        IImportSourceTbChangesOrchestrator GetSourceChangesOrchestrator(BL.ICommandContext commandContext);
        IImportEngagementUITranslator GetTranslator();

    }
}
