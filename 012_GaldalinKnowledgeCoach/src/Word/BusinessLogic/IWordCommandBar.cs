/*
 * Defines the contract for a named command bar: a settable name plus read-only access to its
 * Office CommandBarControls collection.
 */
using Microsoft.Office.Tools.Word;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using System.Windows.Forms;
using Galdalin.KnowledgeCoach.DataObjects;

namespace Galdalin.KnowledgeCoach.Word.BusinessLogic
{
    #region WordWorkpaperElement
    public interface IWordCommandBar
    {
        string Name { get; set; }
        Microsoft.Office.Core.CommandBarControls WordCommandBarControl { get; }
    }
    #endregion WordWorkpaperElement
}
