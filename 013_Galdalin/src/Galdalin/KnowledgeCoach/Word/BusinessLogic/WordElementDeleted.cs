namespace Galdalin.KnowledgeCoach.Word.BusinessLogic
{
    /// <summary>
    /// Событие, возникающее при удалении элемента
    /// </summary>
    /// <param name="element">Удаляемый элемент</param>
    public delegate void WordElementDeleted(WordWorkpaperElement element);
}
