namespace Galdalin.KnowledgeCoach.Word.BusinessLogic
{
    using Microsoft.Office.Interop.Word;

    /// <summary>
    /// Событие, возникающее, когда на ячейке таблицы нажали правую кнопку мыши
    /// </summary>
    /// <param name="cellControl">Контрол ячейки таблицы</param>
    /// <param name="cancel">Свойство, устанавливаемое, если событие отменило отображение контекстного меню</param>
    public delegate void WordCellRightClicked(
        ContentControl cellControl, ref bool cancel);
}
