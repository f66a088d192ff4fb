namespace Galdalin.KnowledgeCoach.Word.BusinessLogic
{
	/// <summary>
	/// Вид добавленного элемента рабочей бумаги (добавленного в Word-документ).
	/// </summary>
	public enum WordElementType
	{
		/// <summary>
		/// None is 0, the default, and means no element was added.
		/// </summary>
		None,
		Table,
		Row,
		Paragraph,
		Image,
	}
}
