using Microsoft.Practices.CompositeUI;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Workstream.Consumer
{
    /// <summary>
    /// Handles legacy COM messages for linking a return to a project and opening a route sheet;
    /// SetRootWorkItem must be called before any message is processed.
    /// </summary>
    public interface ILegacyConsumerWSMessageHandler
    {
        // This will be called from LegacyConsumerServiceAdapter after RootWorkitem is initialized and completely built.
        void SetRootWorkItem(WorkItem rootWorkItem);

        //COM: Method to be called by LegacyConsumerServiceAdapter's RunReceivingHandle(...) method.
        string ProcessCOMMessageForLinkToProject(int SourceProcessorID, int TargetProcessorID, string COMMessage);
		/// <summary>
		/// Same as the method above, but also receives the caller's session guid.
		/// </summary>
		string ProcessCOMMessageSLForLinkToProject(int SourceProcessorID, int TargetProcessorID, string COMMessage, string SessionGuid);

        //COM: Method to be called by LegacyConsumerServiceAdapter's RunReceivingHandle(...) method.
        string ProcessCOMMessageForOpenRoutesheet(int SourceProcessorID, int TargetProcessorID, string COMMessage);
		/// <summary>
		/// Same as the method above, but also receives the caller's session guid.
		/// </summary>
		string ProcessCOMMessageSLForOpenRoutesheet(int SourceProcessorID, int TargetProcessorID, string COMMessage, string SessionGuid);

    }
}
