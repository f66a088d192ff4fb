namespace Galdalin.KnowledgeCoach.Word.BusinessLogic
{
    using Microsoft.Office.Tools.Word;

    /// <summary>
    /// Событие, возникающее при выделении текстового элемента рабочей бумаги
    /// </summary>
    /// <param name="sender">  Текстовый контрол, вызвавший событие  </param>
    /// <param name="e">  Параметры события  </param>
    public delegate void WordElementSelected(object sender, SelectionEventArgs e);
}
