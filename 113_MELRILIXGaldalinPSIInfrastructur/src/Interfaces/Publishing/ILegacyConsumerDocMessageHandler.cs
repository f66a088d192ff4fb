/*
 * Handler for legacy COM messages. SetRootWorkItem supplies the root work item, and both process
 * methods take source and target processor IDs and a message string and return a string. The SL
 * variant also takes a session GUID.
 */
#region Namespaces

using Microsoft.Practices.CompositeUI;

#endregion

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Publishing
{
    public interface ILegacyConsumerDocMessageHandler
    {
        void SetRootWorkItem(WorkItem rootWorkItem);
        string ProcessCOMMessage(int SourceProcessorID, int TargetProcessorID, string COMMessage);
        string ProcessCOMMessageSL(int SourceProcessorID, int TargetProcessorID, string COMMessage, string SessionGuid);
    }
}
