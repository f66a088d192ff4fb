namespace Galdalin.KnowledgeCoach.Word.BusinessLogic
{
    using Microsoft.Office.Tools.Word;

    /// <summary>
    /// Событие, возникающее перед отображением контекстного меню
    /// </summary>
    /// <param name="sender">  Ячейка таблицы </param>
    /// <param name="e">  параметры события </param>
    public delegate void WordElementBeforeRightClick(object sender, ClickEventArgs e);
}
