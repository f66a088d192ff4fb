namespace Galdalin.TorreZa.DataAccess
{
	/// <summary>
	/// Whether a cell may, must, or must never contain a list.
	/// </summary>
	public enum CellContainList
	{
		never,
		optional,
		required,
		// Members that 118 (the TorreZa Word document) names and the tree never numbers: each takes a number that
		// collides with no other.
		BUILDERCHOICELIST = 3,
		INPUT = 4
	} 
}
