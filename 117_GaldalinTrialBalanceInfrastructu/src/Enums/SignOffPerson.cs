namespace Galdalin.TrialBalance.Infrastructure.Enums
{
	/// <summary>
	/// Sign off person must not change!<br/>
  /// will resolve mapping problems from table to constant
	/// </summary>
	public enum SignOffPerson
	{
		/// <summary>
		/// Starts at 1; zero matches no role.
		/// </summary>
		Preparer = 1, 
		Reviewer = 2, 
		Reviewer2 = 3,
		// Aliases by which 019 names the three sign-offs.
		PreparedBy = Preparer,
		ReviewedBy = Reviewer,
		ReviewedBy2 = Reviewer2
	}
}
