namespace Galdalin.KnowledgeCoach.Word.BusinessLogic
{
	/// <summary>
	/// Тип элемента рабочего документа: таблица, строка, заголовок.
	/// </summary>
	public enum UIElementType
	{
		/// <summary>
		/// None is 0, the default, and means no element type has been determined.
		/// </summary>
		None,
		Table,
		TableHeader,
		Row,
		Paragraph,
		EmptyRow,
		Tip,
	}
}
