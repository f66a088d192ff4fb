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
		Customized = 3
	}
}
