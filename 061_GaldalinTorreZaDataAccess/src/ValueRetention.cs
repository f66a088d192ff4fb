namespace Galdalin.TorreZa.DataAccess
{
	/// <summary>
	/// Whether a value is kept or reset.
	/// </summary>
	public enum ValueRetention
	{
		retain,
		reset 
	}
}
