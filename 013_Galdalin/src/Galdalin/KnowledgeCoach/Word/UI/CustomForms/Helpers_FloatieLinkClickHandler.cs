namespace Galdalin.KnowledgeCoach.Word.UI.CustomForms
{
	/// <summary>
	/// Обработчк события щелчка по ссылке в поплавке.
	/// </summary>
	public delegate void FloatieLinkClickHandler(object sender, FloatieLinkLabelLinkClickedEventArgs e);
}
