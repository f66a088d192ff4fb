/*
 * Handler for legacy consumers. Init receives an IAutoflowServiceContract and a GenericPrincipal,
 * and each other call takes source and target processor IDs plus a string payload and returns a
 * typed data contract. LockOrUnlockReturn returns the same reset data contract type that
 * ResetNFileProcess takes.
 */
using MELRILIX.Galdalin.PSI.Foundation.Consumer.Autoflow.Interfaces;
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Workstream.Consumer;
using System.Security.Principal;
namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.AutoFlow
{
	public interface ILegacyConsumerAutoflowHandler
	{
		void Init(IAutoflowServiceContract contract, GenericPrincipal principal);
		IAutoflowReturnListOutDC GetReturnListFromSSN(int SourceProcessorID, int TargetProcessorID, string sSNList);
		INFileDataContract CreateNFile(int SourceProcessorID, int TargetProcessorID, string returnInfo);
		IRecallNFileDC RecallNFile(int SourceProcessorID, int TargetProcessorID, string recallInfo);
		IResetNFileProcessDC LockOrUnlockReturn(int SourceProcessorID, int TargetProcessorID, string returnList);
	}
}
