/*
 * Always approves tickmark insertion without inspecting the context.
 */
namespace Galdalin.TrialBalance.BL.Office.WM
{
	public class TickmarkInsertValidationExcel
	{
		public static bool Validate(ICommandContextExcel commandContext)
		{
			return true;
		}
	}
}
