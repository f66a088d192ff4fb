/*
 * Autoflow contract that takes input data contracts for return lists and for N-file creation,
 * recall and process reset. Only GetReturnList hands a result back; the other three calls return
 * nothing.
 */
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Workstream.Consumer;
using MELRILIX.Galdalin.PSI.Foundation.Consumer.Autoflow.Interfaces;
using Microsoft.Practices.CompositeUI.EventBroker;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.AutoFlow
{
    /// <summary>
    /// Interface for Autoflow module. 
    /// </summary>
    public interface IAutoflowServiceContract
    {
        IAutoflowReturnListOutDC GetReturnList(IAutoflowReturnListInDC RetListInput);
        void CreateNFile(INFileDataContract NfileinDC);
        void RecallNFile(IRecallNFileDC NfileinDC);
        void ResetNFileProcess(IResetNFileProcessDC resetNFileProcessDC);
    }

}
