namespace Galdalin.KnowledgeCoach.Word.BusinessLogic
{
    /// <summary>
    /// Событие, возникающее, когда на строках таблицы нажали правую кнопку мыши
    /// </summary>
    /// <param name="table">Таблица, в которой выбраны строки</param>
    /// <param name="clickedRow">Строка, на которой была нажата правая кнопка мыши</param>
    /// <param name="cancel">Свойство, устанавливаемое, если событие отменило отображение контекстного меню</param>
    public delegate void WordRowsRightClicked(
        WordTable table, WordRow clickedRow, ref bool cancel);
}
