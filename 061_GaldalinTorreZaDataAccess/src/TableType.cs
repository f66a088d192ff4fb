namespace Galdalin.TorreZa.DataAccess
{
	/// <summary>
	/// Table kinds. Row templates may exclude one of these.
	/// </summary>
	public enum TableType
	{
		ProgramStep = 0,
		Question = 1,
		Custom = 2,
		Undefined = 3
	}
}
