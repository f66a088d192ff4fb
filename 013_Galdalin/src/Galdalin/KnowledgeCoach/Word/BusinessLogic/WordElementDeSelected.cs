namespace Galdalin.KnowledgeCoach.Word.BusinessLogic
{
    using Microsoft.Office.Tools.Word;

    /// <summary>
    /// Событие, возникающее, когда выделение убрали с текстового элемента таблицы.
    /// </summary>
    /// <param name="sender">  Текстовый контрол, снявший выделение  </param>
    /// <param name="e">  Параметры события  </param>
    public delegate void WordElementDeSelected(object sender, SelectionEventArgs e);
}
