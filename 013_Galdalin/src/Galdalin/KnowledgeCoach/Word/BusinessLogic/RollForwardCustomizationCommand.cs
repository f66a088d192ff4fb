namespace Galdalin.KnowledgeCoach.Word.BusinessLogic
{
	public enum RollForwardCustomizationCommand
	{
		/// <summary>
		/// None is the default value of the enum and means neither side has been chosen yet.
		/// </summary>
		None = 0,

		/// <summary>
		/// Take the changes from the Imported Document
		/// </summary>
		Accept = 1,

		/// <summary>
		/// Take the changes from the Base Document
		/// </summary>
		Reject = 2,
	}
}
