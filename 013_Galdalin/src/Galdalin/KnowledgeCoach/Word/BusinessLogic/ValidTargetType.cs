namespace Galdalin.KnowledgeCoach.Word.BusinessLogic
{
	public enum ValidTargetType
	{
		/// <summary>
		/// None is 0 and ForInsertTickMark is 2; ForPasteTBLink is pinned to 5, so values 3 and 4
		/// are unused.
		/// </summary>
		None,
		ForInsertWpReference,
		ForInsertTickMark,

		/// <summary>	
		///  используется при вставке связи 
		/// </summary>
		ForPasteTBLink = 5,
	}
}
