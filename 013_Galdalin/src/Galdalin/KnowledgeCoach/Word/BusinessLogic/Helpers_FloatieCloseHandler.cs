namespace Galdalin.KnowledgeCoach.Word.BusinessLogic
{
	using System.Windows.Forms;

	/// <summary>
	/// Обработчк события закрытия поплавка.
	/// </summary>
	public delegate void FloatieCloseHandler();
}
