/*
 * Shared trial-balance view constants: name length limit, field name, new-name placeholder.
 */
namespace Galdalin.TrialBalance.BL.Tbview
{
	public class Constants
	{
		public const int MaxTbviewNameLength = 49;
		public static class FieldNames
		{
			public const string Name = "Name";
		}
		public const string NewNamePlaceholder = "<new>";
	}
}
