namespace Galdalin.TorreZa.DataAccess
{
	/// <summary>
	/// Whether a cell may, must, or must never contain a list.
	/// </summary>
	public enum CellContainList
	{
		never,
		optional,
		required
	} 
}
