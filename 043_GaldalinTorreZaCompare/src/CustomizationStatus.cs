namespace Galdalin.TorreZa.Compare
{
	/// <summary>
	/// Represents action to take when publishing a delta.
	/// </summary>
	public enum CustomizationStatus
	{
		/// <summary>
		/// Not Applied
		/// </summary>
		NotApplied,

		/// <summary>
		/// Applied
		/// </summary>
		Applied,

		/// <summary>
		/// Done
		/// </summary>
		Done
	}
}
