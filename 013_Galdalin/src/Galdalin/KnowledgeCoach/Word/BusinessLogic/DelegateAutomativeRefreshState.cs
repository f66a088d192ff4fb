/*
 * Parameterless callback whose bool result the caller reads as a yes/no answer.
 */
namespace Galdalin.KnowledgeCoach.Word.BusinessLogic
{
	public delegate bool DelegateAutomativeRefreshState();
}
