/*
 * Decides for each Word command the user issues whether the add-in takes it over (return true) or
 * lets Word run its own behavior (return false). HandleWordCommand asks WordCommandHandlerXml for
 * an action. When no settings are loaded, that action is CustomHandler. The block actions read a
 * SelectionSnapshot of the current selection and may show a message. Custom handling calls, by
 * reflection, a private static parameterless method named "HandleWordCommand_" plus the command
 * name. VerifyCustomHandlerExists uses the same naming rule so the settings loader can check its
 * entries. Errors raised during dispatch are traced, shown to the user and counted as handled.
 */
using System;
using System.Reflection;
using Microsoft.Office.Interop.Word;

using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.BusinessLogic;
using Galdalin.TorreZa.Common;
using Galdalin.TorreZa.DataAccess;
using Galdalin.TorreZa.Misc;
using Galdalin.TorreZa.Smart;
using Galdalin.TorreZa.Smart.BusinessLogic;
using Galdalin.TorreZa.Word.Common;
using Galdalin.TorreZa.Word.Helper;

namespace Galdalin.TorreZa.Word.BusinessLogic
{
    // called by ThisDocument when a Word command is issued by the user
    internal static class WordCommandHandler
    {
        #region >> HandleWordCommand

        /// <summary>
        /// Returns true when the command is consumed here and false when Word should run it.
        /// Example: with settings loaded and "TableMergeCells" not listed, GetAction gives Default,
        /// so the result is false and Word merges normally. With no settings loaded, the same
        /// command reaches HandleWordCommand_TableMergeCells, which blocks it inside tagged tables.
        /// </summary>
        public static bool HandleWordCommand(string strWordCommand)
        {
            using (new FunctionTimer(strWordCommand))
            {
                bool result = false;

                try
                {
                    // by default ALL commands get custom handlers when the doc is a Smart Tools doc

                    WordCommandHandlerXml.Action action = WordCommandHandlerXml.Action.CustomHandler;

                    // action may be overridden through settings in WordCommands.xml

                    if (WordCommandHandlerXml.Loaded)
                    {
                        // Once the XML is loaded, any command it does not list comes back as
                        // Default, so only listed commands are intercepted.
                        action = WordCommandHandlerXml.GetAction(strWordCommand);
                    }

                    switch (action)
                    {
                        case WordCommandHandlerXml.Action.BlockInDoc:
                            // This path blocks the command wherever the document is, and always
                            // shows the block message.
                            result = BlockIfSmartToolsDocument(true);
                            break;

                        case WordCommandHandlerXml.Action.BlockInTable:
                            result = BlockIfTaggedTable(true);
                            break;

                        case WordCommandHandlerXml.Action.BlockInTableCells:
                            // Allows the command only when the selection is a single enabled text
                            // cell of a tagged table; the rules are in
                            // BlockIfTaggedTableUnlessText.
                            result = BlockIfTaggedTableUnlessText(true);
                            break;

                        case WordCommandHandlerXml.Action.Default:
                            result = false;
                            break;

                        case WordCommandHandlerXml.Action.CustomHandler:
                        // Any Action value outside the named ones, such as one cast from a stray
                        // integer, is also sent to reflection dispatch.
                        default:
                           // If no method with the derived name exists, InvokeMember throws
                           // MissingMethodException, which ends up in the catch below as an error
                           // message.
                           result = HandleWordCommandThroughReflection(strWordCommand);
                           break;
                    }
                }

                catch (Exception exc)
                {
                    string strMsg = "Error handling Word command: " + strWordCommand + 
                        "\n\n" + exc.Message;

                    // Exceptions thrown inside a handler invoked by reflection arrive wrapped in a
                    // TargetInvocationException, so the real cause and its message are in
                    // InnerException.
                    if (exc.InnerException != null)
                    {
                        GaldalinTrace.WriteException(exc.InnerException);
                        strMsg += "\n\n" + exc.InnerException.Message;
                    }

                    GaldalinTrace.WriteException(exc);
                    WordMessageBox.ShowError(strMsg);

                    // Returning true after a failure stops Word from also running the command on a
                    // half-processed selection.
                    result = true;
                }

                return result;
            }
        }


        // checks whether a custom handler exists for the specified Word command

        public static bool VerifyCustomHandlerExists(string strWordCommand)
        {
            bool bExists = false;
            try
            {
                // Uses the same name prefix and binding flags as
                // HandleWordCommandThroughReflection, so only private static members are found.
                // Without IgnoreCase the name comparison is case-sensitive.
                MemberInfo[] memInfo = typeof(WordCommandHandler).GetMember(
                  "HandleWordCommand_" + strWordCommand, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.InvokeMethod);

                if (memInfo.Length > 0)     // >> match must be exact
                {
                    bExists = true;
                }
            }

            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                // Rethrown after tracing; AddCommandToDictionary catches it while loading the
                // settings.
                throw;
            }

            return bExists;
        }


        // method to dispatch command based on function names "HandleWordCommand_CommandName()"
        // must be a static function for reflection to work correctly

        private static bool HandleWordCommandThroughReflection(string strWordCommand)
        {
            using (new FunctionTimer(strWordCommand))
            {
                bool result = false;

                // The critical-action object is disposed when the handler returns, including when
                // it throws.
                using (KTCriticalAction oCriticalAction = new KTCriticalAction())
                {
                    try
                    {
                        // Passing no target and no arguments means every HandleWordCommand_ method
                        // must be static and parameterless. A non-bool return value goes through
                        // Convert.ToBoolean.
                        object oRetVal = typeof(WordCommandHandler).InvokeMember(
                            "HandleWordCommand_" + strWordCommand, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.InvokeMethod, null, null, null);

                        // if it returns true, the command was handled by the custom implementation
                        // if it returns false, the command was not handled - use regular Word behavior

                        result = Convert.ToBoolean(oRetVal);
                    }

                    catch (Exception exc)
                    {
                        GaldalinTrace.WriteException(exc);
                        // Rethrown so that HandleWordCommand reports the failure and treats the
                        // command as handled.
                        throw;
                    }

                    return result;
                }
            }
        }

        #endregion >> HandleWordCommand

        #region >> BlockIfXXX

        /// <summary>
        /// Always returns true, so the command never runs while this action is set. bMessageBox
        /// only decides whether the user is told.
        /// </summary>
        private static bool BlockIfSmartToolsDocument(bool bMessageBox)
        {
            bool bBlock = true;

            if (bMessageBox)
            {
                WordMessageBox.ShowError(Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_WordCommand_BlockInDoc);
            }

            return bBlock;
        }


        /// <summary>
        /// Blocks only when the selection touches a tagged table; elsewhere it returns false and
        /// Word proceeds. If reading the selection throws, the error is traced and the command is
        /// blocked without a message.
        /// </summary>
        private static bool BlockIfTaggedTable(bool bMessageBox)
        {
            bool bBlock = true;

            try
            {
                SelectionSnapshot oSnapshot = new SelectionSnapshot();

                bBlock = oSnapshot.HasTaggedTable;

                if (bBlock)
                {
                    if (bMessageBox) 
                    {
                        WordMessageBox.ShowError(Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_WordCommand_BlockInTable);
                    }
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                bBlock = true;
            }

            return bBlock;
        }


        /// <summary>
        /// Example: the caret is in one enabled Text cell, so HasTaggedTable is true, WpCell is set
        /// and the count is 1, giving bBlock false and the command runs. With two cells selected,
        /// WpCell is null, so the block stays and the message appears. Outside a tagged table the
        /// result is false.
        /// </summary>
        private static bool BlockIfTaggedTableUnlessText(bool bMessageBox)
        {
            bool bBlock = true;

            try
            {
                SelectionSnapshot oSnapshot = new SelectionSnapshot();

                bBlock = oSnapshot.HasTaggedTable;

                if (bBlock)
                {
                    WorkpaperCell oWPCell = oSnapshot.WpCell;      // null if selection spans multiple cells

                    // All three checks must pass. A disabled cell, or a selection covering more
                    // than one workpaper cell, keeps the block.
                    if (oWPCell != null && oWPCell.IsEnabled && oSnapshot.WpCells.Count == 1)
                    {
                        // Only Text and Text2Figure3 cells lift the block; every other cell type
                        // stays blocked.
                        switch (oWPCell.Type)
                        {
                            case CellType.Text:
                            case CellType.Text2Figure3:
                                bBlock = false;
                                break;
                        }
                    }
                }

                if (bBlock)
                {
                    if (bMessageBox)
                    {
                        WordMessageBox.ShowError(Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_WordCommand_BlockInTableCells);
                    }
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                // A failure blocks the command, but no message is shown because it returns before
                // the message step.
                return true;
            }

            return bBlock;
        }

        #endregion >> BlockIfXXX

        #region >> HandleWordCommand_XXX (command handler is HandleWordCommand_WordCommand())

        /// <summary>
        /// Errors while marking the templates are only traced; the method still returns false, so
        /// Word continues with the exit.
        /// </summary>
        private static bool HandleWordCommand_FileExit()
        {
            using (new FunctionTimer())
            {
                try
                {
                    // prevent "Save changes to Normal template" requestor
                    Globals.ThisDocument.Application.NormalTemplate.Saved = true;

                    // prevent "Save changes" requestor for the attached template
                    ((Template)Globals.ThisDocument.AttachedTemplate).Saved = true;
                }

                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                }

                return false;      // follow through with Word default
            }
        }


        private static bool HandleWordCommand_EditClear()
        {
            using (new FunctionTimer())
            {
                return DeleteHandler.EditClear();
            }
        }


        /// <summary>
        /// Returns false, so Word's own copy always runs. Because the method exists, the XML can
        /// list EditCopy as CustomHandler without a warning.
        /// </summary>
        private static bool HandleWordCommand_EditCopy()
        {
            using (new FunctionTimer())
            {
                return false;
            }
        }


        private static bool HandleWordCommand_EditCut()
        {
            using (new FunctionTimer())
            {
                return DeleteHandler.EditCut();                 // clear and copy
            }
        }


        private static bool HandleWordCommand_EditPaste()
        {
            using (new FunctionTimer())
            {
                return PasteHandler.EditPaste();   // handled internally
            }
        }


        /// <summary>
        /// Calls BlockIfTaggedTable with no message so the paste-specific text is shown instead of
        /// the generic one. A failure inside BlockIfTaggedTable also returns true, so that text
        /// appears then as well.
        /// </summary>
        private static bool HandleWordCommand_EditPaste2()
        {
            using (new FunctionTimer())
            {
                bool bBlock = BlockIfTaggedTable(false);

                if (bBlock)
                {
                    WordMessageBox.ShowError(Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_WordCommand_BlockInTable_EditPaste);
                }

                return bBlock;
            }
        }


        /// <summary>
        /// Same rule as EditPaste2: paste is refused anywhere in a tagged table, with the
        /// paste-specific message.
        /// </summary>
        private static bool HandleWordCommand_EditPasteSpecial()
        {
            using (new FunctionTimer())
            {
                bool bBlock = BlockIfTaggedTable(false);

                if (bBlock)
                {
                    WordMessageBox.ShowError(Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_WordCommand_BlockInTable_EditPaste);
                }

                return bBlock;
            }
        }

  

        /// <summary>
        /// Takes over cell navigation only when the selection is inside one cell of a tagged table,
        /// entirely or partly, and moves focus to the next tabbable field. In all other cases it
        /// returns false and Word moves as usual. Errors return true, so Word does not move either.
        /// </summary>
        private static bool HandleWordCommand_NextCell()
        {
            using (new FunctionTimer())
            {
                try
                {
                    bool bHandled = false;
                    SelectionSnapshot oSnapshot = new SelectionSnapshot();

                    if (oSnapshot.HasTaggedTable)
                    {
                        if (oSnapshot.STCellSelectionType == CellSelectionType.SingleCellEntire ||
                            oSnapshot.STCellSelectionType == CellSelectionType.SingleCellPartial)
                        {
                            bHandled = true;
                            // Word's Cells and Tables collections are 1-based, so index 1 is the
                            // first cell or table in the selection.
                            Microsoft.Office.Interop.Word.Cell oWCell = oSnapshot.Selection.Cells[1];
                            Microsoft.Office.Interop.Word.Table oWTable = oSnapshot.Selection.Tables[1];

                            if (oWCell != null)
                            {
                                // Focus moves relative to the snapshot's workpaper cell; the Word
                                // cell is used only for the null check.
                                CellValues.SetFocusToNextTabbableField(oSnapshot.WpCell);
                            }
                        }
                    }

                    return bHandled;
                }

                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    return true;
                }
            }
        }

        /// <summary>
        /// Mirror of HandleWordCommand_NextCell that moves focus to the previous tabbable field.
        /// </summary>
        private static bool HandleWordCommand_PrevCell()
        {
            using (new FunctionTimer())
            {
                try
                {
                    bool bHandled = false;
                    SelectionSnapshot oSnapshot = new SelectionSnapshot();

                    if (oSnapshot.HasTaggedTable)
                    {
                        if (oSnapshot.STCellSelectionType == CellSelectionType.SingleCellEntire ||
                            oSnapshot.STCellSelectionType == CellSelectionType.SingleCellPartial)
                        {
                            bHandled = true;
                            Microsoft.Office.Interop.Word.Cell oWCell = oSnapshot.Selection.Cells[1];
                            Microsoft.Office.Interop.Word.Table oWTable = oSnapshot.Selection.Tables[1];

                            if (oWCell != null)
                            {
                                CellValues.SetFocusToPreviousTabbableField(oSnapshot.WpCell);
                            }
                        }
                    }

                    return bHandled;
                }

                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    return true;
                }
            }
        }


        /// <summary>
        /// Replaces Word's print command entirely: the document is formatted and printed through
        /// FormatDocumentToPrint, and true keeps Word's own print from running. FilePrintDefault
        /// differs only in passing false.
        /// </summary>
        private static bool HandleWordCommand_FilePrint()
        {
            using (new FunctionTimer())
            {
                Globals.ThisDocument.TraceWordStatus();

                FormatDocument.FormatDocumentToPrint(true);

                return true;
            }
        }


        private static bool HandleWordCommand_FilePrintDefault()
        {
            using (new FunctionTimer())
            {
                Globals.ThisDocument.TraceWordStatus();

                FormatDocument.FormatDocumentToPrint(false);

                return true;
            }
        }


        /// <summary>
        /// Both preview commands pass through to Word unchanged.
        /// </summary>
        private static bool HandleWordCommand_FilePrintPreview()
        {
            using (new FunctionTimer())
            {
                return false;
            }
        }


        private static bool HandleWordCommand_FilePrintPreviewFullScreen()
        {
            using (new FunctionTimer())
            {
               return false;
            }
        }

  

        /// <summary>
        /// All three reject-changes commands are refused in every case, with the same message.
        /// </summary>
        private static bool HandleWordCommand_RejectAllChangesInDoc()
        {
            using (new FunctionTimer())
            {
                WordMessageBox.ShowError(Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_RejectChanges_NotAllowed);

                return true;
            }
        }


        private static bool HandleWordCommand_RejectAllChangesShown()
        {
            using (new FunctionTimer())
            {
                WordMessageBox.ShowError(Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_RejectChanges_NotAllowed);

                return true;
            }
        }


        private static bool HandleWordCommand_RejectChangesSelected()
        {
            using (new FunctionTimer())
            {
                WordMessageBox.ShowError(Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_RejectChanges_NotAllowed);

                return true;
            }
        }



        /// <summary>
        /// The delete and insert handlers below fully decide the result; their return value says
        /// whether Word may also act.
        /// </summary>
        private static bool HandleWordCommand_TableDeleteColumn()
        {
            using (new FunctionTimer())
            {
                return DeleteHandler.DeleteColumn();
            }
        }


        private static bool HandleWordCommand_TableDeleteRow()
        {
            using (new FunctionTimer())
            {
                return DeleteHandler.DeleteRow();
            }
        }


        private static bool HandleWordCommand_TableDeleteTable()
        {
            using (new FunctionTimer())
            {
                return DeleteHandler.DeleteTable();
            }
        }


        private static bool HandleWordCommand_TableInsertColumn()
        {
            using (new FunctionTimer())
            {
                return InsertHandler.InsertColumn(InsertDirection.Left);
            }
        }


        private static bool HandleWordCommand_TableInsertColumnRight()
        {
            using (new FunctionTimer())
            {
                return InsertHandler.InsertColumn(InsertDirection.Right);
            }
        }


        /// <summary>
        /// TableInsertRow inserts below, exactly like TableInsertRowBelow. An error is shown with
        /// its own message and the command counts as handled.
        /// </summary>
        private static bool HandleWordCommand_TableInsertRow()
        {
            using (new FunctionTimer())
            {
                try
                {
                    return InsertHandler.InsertRow(InsertDirection.Below, false);
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    WordMessageBox.ShowError(exc.Message);
                    return true;
                }
            }
        }


        private static bool HandleWordCommand_TableInsertRowAbove()
        {
            using (new FunctionTimer())
            {
                try
                {
                    return InsertHandler.InsertRow(InsertDirection.Above, false);
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    WordMessageBox.ShowError(exc.Message);
                    return true;
                }
            }
        }


        private static bool HandleWordCommand_TableInsertRowBelow()
        {
            using (new FunctionTimer())
            {
                try
                {
                    return InsertHandler.InsertRow(InsertDirection.Below, false);
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    WordMessageBox.ShowError(exc.Message);
                    return true;
                }
            }
        }


        /// <summary>
        /// Merge and split are refused inside tagged tables with the table message; elsewhere they
        /// return false and Word runs them.
        /// </summary>
        private static bool HandleWordCommand_TableMergeCells()
        {
            using (new FunctionTimer())
            {
                return BlockIfTaggedTable(true);
            }
        }


        private static bool HandleWordCommand_TableSplitCells()
        {
            using (new FunctionTimer())
            {
                return BlockIfTaggedTable(true);
            }
        }

        /// <summary>
        /// Shows Word's Options dialog here so that drag and drop can be switched off again once
        /// the dialog closes. If anything throws, Word shows the dialog itself and the reset after
        /// it does not run.
        /// </summary>
        private static bool HandleWordCommand_ToolsOptions()
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Missing.Value passed by reference fills the optional COM argument of
                    // Dialog.Show.
                    object oMissing = System.Reflection.Missing.Value;
                    Globals.ThisDocument.ThisApplication.Dialogs[WdWordDialog.wdDialogToolsOptions].Show(ref oMissing);
                    WordLibrary.SetAllowDragAndDrop(false);                  // >> no drag and drop
                    return true;          // indicate that word command has been handled
                }

                catch
                {
                    return false;    // let word handle the command
                }
            }
        }

        #endregion >> HandleWordCommand_XXX

    }
}
