/*
 * Declares the delegate types the Word add-in uses for callbacks and events: parameterless
 * notifications, bool-returning queries, right-click handlers, an XML transform, and handlers
 * taking Word tables, paragraphs or elements.
 */
using Microsoft.Office.Tools.Word;
using Microsoft.Office.Tools;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Core;

namespace Galdalin.KnowledgeCoach.Word.BusinessLogic
{    
    #region Word_delegates

    public delegate void CallBackRefreshRecieved();
    public delegate bool DelegateQueryActiveDocument();
    public delegate bool DelegateAutomativeRefreshState();
    /// <summary>
    /// The cancel flag is passed by ref, so a handler can change it and the raiser reads the new
    /// value; the two table right-click delegates below work the same way.
    /// </summary>
    public delegate void WordCellRightClicked(Microsoft.Office.Interop.Word.ContentControl cellControl, ref bool cancel);
    public delegate void MenuItemClickedEventHandler(ContextMenuItem item);
    public delegate void WordRowsRightClicked(WordTable table, WordRow clickedRow, ref bool cancel);
    public delegate void WordTableBeforeRightClick(WordTable table, ref bool cancel);

    /// <summary>
    /// Takes an XML string and returns a string, so a handler can hand back rewritten XML.
    /// </summary>
    public delegate string ModifyWordXML(string xml);

    public delegate void WordElementDeleted(WordWorkpaperElement element);

    #endregion

    #region Word_Events

    public delegate void ParagraphAdded(WordParagraph paragraph);
    public delegate void RFRefreshNotificationReceivedHandler();
    public delegate void TableAdded(WordTable table);
    /// <summary>
    /// These three follow the (sender, event args) pattern with Microsoft.Office.Tools.Word
    /// argument types.
    /// </summary>
    public delegate void WordElementBeforeRightClick(object sender, Microsoft.Office.Tools.Word.ClickEventArgs e);
    public delegate void WordElementSelected(object sender, Microsoft.Office.Tools.Word.SelectionEventArgs e);
    public delegate void WordElementDeSelected(object sender, Microsoft.Office.Tools.Word.SelectionEventArgs e);
    #endregion
    public delegate void FloatieCloseHandler();
}
