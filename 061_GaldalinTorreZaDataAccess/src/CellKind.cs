namespace Galdalin.TorreZa.DataAccess
{
	/// <summary>
	/// The role a cell plays in a row.
	/// </summary>
	public enum CellKind
	{
		None = 0,
		Answer = 1,
		Comment = 2,
		Customized = 3,
		// Members that 118 (the TorreZa Word document) names and the tree never numbers: each takes a number that
		// collides with no other.
		Customization = 4,
		NotApplicable = 5,
		Other = 6,
		TickMark = 7
	}
}
