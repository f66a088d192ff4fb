namespace Galdalin.TorreZa.DataAccess
{
	/// <summary>
	/// What a reset sets cells back to: their default values or an unanswered state.
	/// </summary>
	public enum ResetBehavior
	{
		defaultValues,
		unanswered
	}
}
