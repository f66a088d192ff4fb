namespace Galdalin.KnowledgeCoach.Word.BusinessLogic
{
	using Galdalin.KnowledgeCoach.OpenXMLWordRenderer;
	using Microsoft.Office.Tools.Word;

    /// <summary>
    /// Интерфейс, опрделяющий свойства документа рабочей бумаги, которые зависят от приложения.
    /// </summary>
    public interface IWorkpaperUI
    {
        /// <summary>
        /// Должен возвращать документ, используемый в html редакторе
        /// </summary>
        Microsoft.Office.Tools.Word.DocumentBase Document { get; }
        /// <summary>
        /// Должен возвращать Хелпер, используемый для работы с шаблонами рабочих бумаг
        /// </summary>
        WordWorkpaperProcessor WorkpaperHelper { get; }
        /// <summary>
        /// Должен возвращать документ, используемый для работы с шаблонами рабочих бумаг
        /// Или устанавливать документ из существующих шаблонов
        /// </summary>
        OpenXmlDocument DocumentOpenXml { get; set; }
    }
}
