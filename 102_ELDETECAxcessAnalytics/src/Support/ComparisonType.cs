namespace ELDETEC.Axcess.Analytics.Support
{
	/// <summary>
	/// Logical mathmatical constructs
	/// </summary>
	public enum ComparisonType
	{
		/// <summary>
		/// Indicates that two entities must be equal in order to qualify as a match (Case INSENSITIVE).
		/// </summary>
		Equals,

		/// <summary>
		/// Indicates that two entities must not be equal in order to qualify as a match (Case INSENSITIVE).
		/// </summary>
		NotEqual,

		/// <summary>
		/// Indicates that source value contains target value in order to qualify as a match (Case INSENSITIVE).
		/// </summary>
		Like,

		/// <summary>
		/// Indicates that source value does NOT contain target value in order to qualify as a match (Case INSENSITIVE).
		/// </summary>
		NotLike,
	}
}
