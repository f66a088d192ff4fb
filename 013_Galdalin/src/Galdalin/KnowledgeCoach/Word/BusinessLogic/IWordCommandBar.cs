/*
 * Exposes a command bar's Office controls collection plus a readable, writable name.
 */
namespace Galdalin.KnowledgeCoach.Word.BusinessLogic
{
	using Microsoft.Office.Core;

	public interface IWordCommandBar
	{
		CommandBarControls WordCommandBarControl { get; }

		string Name { get; set; }
	}
}
