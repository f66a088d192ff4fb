namespace Galdalin.TorreZa.Compare
{

	/// <summary>
	/// Represents the status of the delta.
	/// </summary>
	public enum DeltaStatus
	{
		/// <summary>
		/// Object was not changed.
		/// </summary>
		Unchanged,

		/// <summary>
		/// Object was modified.
		/// </summary>
		Modified,

		/// <summary>
		/// Object was inserted.
		/// </summary>
		Inserted,

		/// <summary>
		/// Object was deleted.
		/// </summary>
		Deleted
	}
}
