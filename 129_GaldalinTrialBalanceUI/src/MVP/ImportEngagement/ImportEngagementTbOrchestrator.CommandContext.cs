using Galdalin.TrialBalance.BL.Office;

namespace Galdalin.TrialBalance.UI.MVP.ImportEngagement
{
	/// <summary>
	/// The other half of the orchestrator (not in the tree): the command context its constructor keeps.
	/// </summary>
	public partial class ImportEngagementTbOrchestrator
	{
		readonly ICommandContextExcel _commandContext;
	}
}
