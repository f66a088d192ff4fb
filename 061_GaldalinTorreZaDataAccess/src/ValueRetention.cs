namespace Galdalin.TorreZa.DataAccess
{
	/// <summary>
	/// Whether a value is kept or reset.
	/// </summary>
	public enum ValueRetention
	{
		retain,
		reset,
		// Members that 118 (the TorreZa Word document) names and the tree never numbers: each takes a number that
		// collides with no other.
		NO = 2,
		RETAIN = 3,
		YES = 4,
		Yes = 5
	}
}
