namespace Galdalin.KnowledgeCoach.Word.BusinessLogic
{
	/// <summary>
	/// Обработчик события, возникшего при получении рабочими бумагами 
	/// сообщения обновить рабочие бумаги после роллфорварда.
	/// </summary>
	public delegate void RFRefreshNotificationReceivedHandler();
}
