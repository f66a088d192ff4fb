/*
 * Holds an assembly-internal two-value format-type enum, where Balance is 0 and WPREF is 1.
 */
namespace Galdalin.TrialBalance.LegacyReports
{
	internal static class InternalEnums
	{
		internal enum enumFormatType
		{
			eFormatTypeBalance,
			eFormatTypeWPREF
		}
	}
}
