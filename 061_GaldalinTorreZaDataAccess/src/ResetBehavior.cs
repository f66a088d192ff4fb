namespace Galdalin.TorreZa.DataAccess
{
	/// <summary>
	/// What a reset sets cells back to: their default values or an unanswered state.
	/// </summary>
	public enum ResetBehavior
	{
		defaultValues,
		unanswered,
		// Members that 118 (the TorreZa Word document) names and the tree never numbers: each takes a number that
		// collides with no other.
		DEFAULT_VALUES = 2,
		NO_ANSWER = 3,
		ORIGINAL = 4
	}
}
