namespace Galdalin.KnowledgeCoach.Word.BusinessLogic
{
    /// <summary>
    /// Обработчик xml-кода документа Word.
    /// </summary>
    /// <param name="xml">xml-код документа Word</param>
    /// <returns>обработанный xml-код</returns>
    public delegate string ModifyWordXML(string xml);
}
