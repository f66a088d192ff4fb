namespace Galdalin.Engagement.UI.DefineWorkpaperProperties
{
	/// <summary>
	/// Some common constants used by Define Paper Properties
	/// </summary>
	public static class Constants
	{
		/// <summary>
		/// Field names that validation uses to tell which grid cell an error belongs to.
		/// </summary>
		public static class FieldNames
		{
			public const string Index = "Index";
			public const string Name = "Name";
			public const string TabLocation = "TabLocation";
			public const string RollForward = "RollForward";
			public const string ReplaceFileWith = "ReplaceFileWith";
			/// <summary>
			/// Each value must match the bound property name of its grid column.
			/// </summary>
			public const string Overwrite = "Overwrite";
		}
	}
}
