/*
 * Callback handed the RolledForwardItemInfo that was resolved; it returns nothing.
 */
namespace Galdalin.KnowledgeCoach.Word.UI
{
	public delegate void CustomizationConflictResolvedHandler(RolledForwardItemInfo resolvedItem);
}
