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
		Undefined = 3,
		// Members that 118 (the TorreZa Word document) names and the tree never numbers: each takes a number that
		// collides with no other.
		ProgramStepTable = 4,
		QuestionTable = 5
	}
}
