namespace Galdalin.KnowledgeCoach.Word.BusinessLogic
{
    /// <summary>
    /// Событие, возникающее при выборе элемента из контекстного меню
    /// </summary>
    /// <param name="item">Элемент контекстного меню, вызвавший событие</param>
    public delegate void MenuItemClickedEventHandler(ContextMenuItem item);
}
