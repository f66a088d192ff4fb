using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Tools.Word;
using Galdalin.KnowledgeCoach.OpenXMLWordRenderer;

namespace Galdalin.KnowledgeCoach.Word.BusinessLogic
{
    public interface IWorkpaperUI
    {
        WordWorkpaperProcessor WorkpaperHelper { get; }
        /// <summary>
        /// The workpaper document (the VSTO document host item) the elements work in.
        /// </summary>
        Microsoft.Office.Tools.Word.DocumentBase WorkPaperDocument { get; }
        /// <summary>
        /// Unlike WorkpaperHelper, this can be reassigned through the interface.
        /// </summary>
        OpenXmlDocument DocumentOpenXml { get; set; }
    }
}
