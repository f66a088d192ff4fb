/*
 * Handles Word application events for workpaper documents, each handler reading the document and
 * application from an ICommandContextWord. The handlers share static flags. DocumentBeforeClose
 * turns on DocumentBeforeSave handling. BeforePrint marks that it is running Word's
 * FilePrintDefault, so DocumentBeforePrint can set cancelDefault back to false. DisablePrintEvent
 * lets the next workpaper print event be skipped once. Several handlers mark the Normal template
 * as saved, and DocumentBeforeClose also saves a changed attached template.
 */
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Office.Word;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL.Office.Word;
using Galdalin.TrialBalance.Commands.Internal;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Commands.Office.WM;
using Galdalin.TrialBalance.UI;
using Microsoft.Office.Interop.Word;
using System.Linq;

namespace Galdalin.TrialBalance.Commands.Office.Events
{
public static class WordApplicationEvents
{
    /// <summary>
    /// This is true only while BeforePrint is running FilePrintDefault, and it is reset in that
    /// method's finally block.
    /// </summary>
    internal static bool HandlingBeforePrint;
    /// <summary>
    /// Acts as a one-shot switch: DocumentBeforePrint clears it and returns without messages,
    /// refresh or protection changes.
    /// </summary>
    internal static bool DisablePrintEvent;
    /// <summary>
    /// It starts out false, so DocumentBeforeSave does nothing until a DocumentBeforeClose has run;
    /// no shown code sets it back to false.
    /// </summary>
    private static bool _allowHandlingOfDocumentBeforeSaveEvent;

    public static void DocumentBeforeClose(ICommandContextWord commandContext)
    {
        try
        {
            ICommandContextWord context = commandContext;
            // This is set before the workpaper check, so closing any document enables save
            // handling.
            _allowHandlingOfDocumentBeforeSaveEvent = true;
            if (context.IsWorkpaper)
            {
                WordGlobalFunctions.CloseFormIfExist(context.WordApp, ref ActiveNonmodalForms.HwndTBLinkInsert);
                WordGlobalFunctions.CloseFormIfExist(context.WordApp, ref ActiveNonmodalForms.HwndInsertWPRef);
                WordTickmarkToolbar.SaveTickmarkToolbarState(context.WordApp);
                // Counts the open documents whose binder GUID equals this context's. For example,
                // two open documents from the same binder give 2 and nothing is released, while
                // only this document gives 1 and global instances are released.
                int binderDocumentCount = context.WordApp.Documents.Cast<_Document>().Count(oDocument => context.BinderGuid == (BinderGuid)WordGlobalFunctions.GetBinderGuid(oDocument));
                if (binderDocumentCount == 1)
                {
                    InternalCommand.ReleaseGlobalInstances();
                }

                Template oTemplate = (Template)context.Document.AttachedTemplate;
                if (oTemplate != null && !oTemplate.Saved)
                {
                    GaldalinTrace.WriteLineWithContext("oTemplate.Saved = false for " + oTemplate.Name);
                    // The Normal template is not written here; like any other changed template, it
                    // is only marked as saved below.
                    if (oTemplate.Name != "Normal.dot" && oTemplate.Name != "Normal.dotm")
                    {
                        GaldalinTrace.WriteLineWithContext("Calling oTemplate.Save()");
                        oTemplate.Save();
                    }
                    GaldalinTrace.WriteLineWithContext("Calling oTemplate.Saved = true");
                    oTemplate.Saved = true;
                }
            }
            GaldalinTrace.WriteLineWithContext("Calling NormalTemplate.Saved = true");
            // Runs for every closing document, workpaper or not.
            context.WordApp.NormalTemplate.Saved = true;
        }
        catch
        {
            throw;
        }
    }

    public static void DocumentBeforeSave(ICommandContextWord commandContext, Document doc, ref bool cancel)
    {
        if (!_allowHandlingOfDocumentBeforeSaveEvent) return;
        if (!commandContext.IsWorkpaper) return;
        if (commandContext.Workpaper.IsReadOnly) return;
        GaldalinTrace.WriteLineWithContext("Calling NormalTemplate.Saved = true");
        commandContext.WordApp.NormalTemplate.Saved = true;
    }

    public static void DocumentOpen(ICommandContextWord commandContext)
    {
        if (commandContext.IsWorkpaper)
        {
            FileManagementCommandWord.UpdateWorkpaperLinks(commandContext);
            FileManagementCommandWord.UpdateTBReferences(commandContext);
        }
    }

    public static void WindowActivate(ICommandContextWord commandContext)
    {
        try
        {
            if (!commandContext.IsWorkpaper)
            {
                if (commandContext.WordApp.CommandBars.IsCommandBarExist("Tickmark Toolbar")) // Don't create new toolbar
                {
                    commandContext.WordApp.CommandBars["Tickmark Toolbar"].Visible = false; // In the event the toolbar has been visible for a completed wp
                }
            }
            else
            {
                CommandBarHelper.RefreshFreezeUnfreezeButtons(commandContext);
            }
        }
        catch
        {
            throw;
        }
    }

    public static void DocumentBeforePrint(ICommandContextWord commandContext, ref bool cancelDefault)
    {
        WordProtection protectionManager = null;
        try
        {
            if (commandContext.IsWorkpaper && GlobalFunctions.IsFensatiaRunning())
            {
                if (DisablePrintEvent)
                {
                    DisablePrintEvent = false;
                    return;
                }
                // A comments-only document skips unprotecting, and it goes straight to the Error27
                // message.
                bool isCommentsOnlyDocument = commandContext.Document.ProtectionType == WdProtectionType.wdAllowOnlyComments;
                if (!isCommentsOnlyDocument) // Don't worry about doc protection if CO tmpl (print tmpl)
                {
                    protectionManager = new WordProtection();
                    // If Unprotect returns -1, the document is treated like a comments-only one,
                    // so the Error27 message is shown instead of a refresh.
                    if ((int)protectionManager.Unprotect( commandContext.Document) == -1) // User hit escape or cancel, so quit print job
                    {
                        isCommentsOnlyDocument = true; // will show msg
                    }
                }
                string wpRefUpdates = Localizer.GetMessage(MessageId.WorkpaperUpdates);
                if (isCommentsOnlyDocument || commandContext.Workpaper.IsFrozen)
                    ErrorHandler.DisplayMessageBox(MessageId.Error27, MsgBoxStyle.Exclamation, string.Empty, wpRefUpdates);
                else
                {
                    bool autoRefreshBeforePrint = TBSettings.GetAutoRefreshOnPrint();
                    if (autoRefreshBeforePrint == false)
                        ErrorHandler.DisplayMessageBox(MessageId.WorkpaperUpToDate, MsgBoxStyle.Exclamation, string.Empty, wpRefUpdates);
                    else
                    {
                        WorkpaperRefreshCommandWord.InvokeWithStateMgr(commandContext);
                    }
                }
                // When the print came from BeforePrint, cancelDefault is set back to false.
                if (HandlingBeforePrint) // we invoked command and need to invoke this method from the word object model
                    cancelDefault = false;
            }
        }
        finally
        {
            // Reprotects the document even if the refresh or message throws; protectionManager
            // stays null when no unprotect was tried.
            if (protectionManager != null) protectionManager.Reprotect();
        }
    }


    public static void BeforePrint(ICommandContextWord commandContext)
    {
        try
        {
            HandlingBeforePrint = true;

            // Records the user's update-fields-at-print setting and turns it off for this print;
            // the finally block restores it even if printing fails.
            WordOptions.UpdateFieldsAtPrint.Capture(commandContext.WordApp);
            WordOptions.UpdateFieldsAtPrint.Set(commandContext.WordApp, false);
            commandContext.WordApp.Run("FilePrintDefault");

        }
        finally
        {
            WordOptions.UpdateFieldsAtPrint.Restore(commandContext.WordApp);
            HandlingBeforePrint = false;
        }
    }

    public static void Quit(ICommandContextWord commandContext)
    {
        try
        {
            _Application wordApp = commandContext.WordApp;
            // The Print control's caption depends on the French Canada locale, so the matching
            // name is used to clear its OnAction before quitting.
            string menuItem = Localizer.IsFrenchCanada ? Localizer.MenuItem.PrintFrench : Localizer.MenuItem.Print;
            wordApp.CommandBars["Standard"].Controls[menuItem].OnAction = string.Empty;
            wordApp.NormalTemplate.Saved = true;
        }
        catch
        {
            throw;
        }
    }

    public static void AutoExec(ICommandContextWord commandContext)
    {
        try
        {
            // Menus and toolbars are built from the same context passed to the other handlers.
            WordCommandBarHelper.CreateMenusAndToolbars(commandContext);
        }
        catch
        {
            throw;
        }
    }
}
}
