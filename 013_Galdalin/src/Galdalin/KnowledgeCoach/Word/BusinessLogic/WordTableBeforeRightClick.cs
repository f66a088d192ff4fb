namespace Galdalin.KnowledgeCoach.Word.BusinessLogic
{
    /// <summary>
    /// Событие, возникающее нажатии правой кнопкой мыши на таблице
    /// </summary>
    /// <param name="table">Таблица, на которой произошел щелчок</param>
    /// <param name="cancel">Отменить обработку стандартных событий и отобразить контекстное меню</param>
    public delegate void WordTableBeforeRightClick(WordTable table, ref bool cancel);
}
