/*
 * Inserts a workpaper reference string at the Word cursor and formats it as a reference. Insert
 * first checks the engagement rule and the workpaper type. InsertUsingProtectedFileController then
 * opens a protection scope, AddFormattedTextToDocument types the text and selects exactly what was
 * typed, and FormatTextAsWPRef applies blue, bold, Arial 8 to that selection. Every step works on
 * the shared WordApp.Selection, so each one depends on the cursor position the previous step left
 * behind.
 */
using System;

using Microsoft.Office.Interop.Word;
using Microsoft.VisualBasic;

using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Office.Word;
using Galdalin.TrialBalance.BL.Office.Word;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;
using Constants = Microsoft.VisualBasic.Constants;

namespace Galdalin.TrialBalance.BL.Office.WM
{
    /// <summary>
    /// Сlass to manage wpRef insert into Word.
    /// </summary>
    public class WPRefInsertActionWord
    {
        /// <summary>
        /// Supplies WordApp, Document and Workpaper to every step; it is set once in the
        /// constructor and never replaced.
        /// </summary>
        private ICommandContextWord _commandContext;

        public WPRefInsertActionWord(ICommandContextWord commandContext)
        {
            _commandContext = commandContext;
            // A null context is rejected here, so the other methods can use _commandContext
            // without null checks.
            if (_commandContext == null)
                throw new ArgumentException("ICommandContextWord required", "commandContext");
        }

        #region public

        /// <summary>
        /// Inserts the specified WP index.
        /// </summary>
        /// <param name="wpIndex">Index of the wp.</param>
        public void Insert(string wpIndex)
        {
            if (_commandContext.AvailableOnlyInEngagement)
                throw new ErrorMessageException(MessageId.ErrMsgSectionNotAvailableOutOfEngagement);

            // For KT workpapers, HandleKT runs and insertion still continues. For KR workpapers,
            // an invalid target selection ends the call silently with no message. Every other
            // workpaper type goes straight to insertion.
            if (_commandContext.Workpaper.WorkpaperType == WorkpaperType.KT)
            {
                HandleKT();
            }
            else if (_commandContext.Workpaper.WorkpaperType == WorkpaperType.KR
                && !WordExternalMacroRunner.IsSelectionValidTargetKC(_commandContext.WordApp, (int)Galdalin.CommonLibrary.TBOperation.InsertRWRef))
            {
                return;
            }

            //To prevent saving workpaper
            InsertUsingProtectedFileController(wpIndex);
        }

        #endregion
        #region private

        private void InsertUsingProtectedFileController(string wpIndex)
        {
            try
            {
                using (var scope = new ScopeWordProtection(_commandContext.Document, out ProtectionStatus protectionStatus))
                {
                    // The status is checked before any typing, so a document that stays protected
                    // gets a critical error and is left unchanged.
                    if (protectionStatus == ProtectionStatus.ProtectedCannotUnprotect)
                        throw new ErrorMessageException(MessageId.ErrMsgFileProtectedPasswordRequired, MsgBoxStyle.Critical);

                    AddFormattedTextToDocument(wpIndex);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void HandleKT()
        {
            //Remove Context menu handler
            if (WordExternalMacroRunner.IsSelectionValidTargetKT(_commandContext.WordApp, (int)Galdalin.CommonLibrary.TBOperation.InsertRWRef))
            {
                // Runs the document's AutoClose macro only when the KT selection check passes for
                // the InsertRWRef operation; otherwise this method does nothing.
                _commandContext.Document.RunAutoMacro(WdAutoMacros.wdAutoClose);
            }
        }

        private void AddFormattedTextToDocument(string wpIndex)
        {
            try
            {
                using (var scope = new ScopeWordScreenUpdating(_commandContext.WordApp))
                {
                    _commandContext.WordApp.Selection.TypeText(wpIndex);

                    object unit;
                    object count;
                    object unit2Extend;

                    // After typing, the cursor sits just after the text, and both branches extend
                    // the selection leftward over the typed characters. For "A12", the first move
                    // selects "2", which differs from "A12", so two more characters are added and
                    // all of "A12" is selected. For "B", a single move selects "B".
                    if (wpIndex.Length > 1)
                    {
                        _commandContext.WordApp.Selection.MoveLeft(unit = WdUnits.wdCharacter, count = 1, unit2Extend = WdMovementType.wdExtend);

                        if (_commandContext.WordApp.Selection.Text.CompareTo(wpIndex) != 0)
                        {
                            _commandContext.WordApp.Selection.MoveLeft(unit = WdUnits.wdCharacter, count = wpIndex.Length - 1, unit2Extend = WdMovementType.wdExtend);
                        }
                    }
                    else
                    {
                        _commandContext.WordApp.Selection.MoveLeft(unit = WdUnits.wdCharacter, count = wpIndex.Length, unit2Extend = WdMovementType.wdExtend);
                    }

                    FormatTextAsWPRef(_commandContext.WordApp.Selection);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);

                // Any Word failure is traced and replaced by a user-facing message, so the caller
                // only ever sees ErrorMessageException from this step.
                throw new ErrorMessageException(MessageId.ErrMsgUnableInsertWpRefTpWd);
            }
        }

        private static void FormatTextAsWPRef(Selection selection)
        {
            // The current font values are saved before the reference style is applied, so they can
            // be restored on the character that follows the reference.
            object orig_color_index = selection.Font.ColorIndex;
            // Word reports Bold as an integer; Convert.ToBoolean turns any nonzero value into
            // true.
            bool orig_bold = Convert.ToBoolean(selection.Font.Bold);
            float orig_size = selection.Font.Size;
            object orig_name = selection.Font.Name;

            selection.Font.ColorIndex = WdColorIndex.wdBlue;
            selection.Font.Bold = Convert.ToInt32(true);

            //В спецификации отсылка к старой версии TB4 (Steps External Macro Support E 03.doc):
            //6. TrialBalance4 формирует отчет отданного документа, применяя стиль WPRef_style,
            //в котором содержатся следующие характеристики:
            //	a.Your Ref для WPRef должен использовать Arial 8pt синий шрифт.
            selection.Font.Size = 8f;
            selection.Font.Name = "Arial";

            //Если курсор установлен в конце сборки, то он устанавливается за пробелом и ниже отдельной строкой
            //соответственно формат применяется к этому пробелу и последней строке сборки
            //решил проблему переместив выделение вправо так - на пробел в конце, возвратив предыдущий формат
            //потом сначала сбросив свойства
            selection.MoveRight(Unit: WdUnits.wdCharacter, Count: System.Type.Missing, Extend: System.Type.Missing);

            // MoveRight without Extend leaves the selection after the reference. As the note above
            // describes, if the selection now starts with a paragraph mark or a space, that
            // character has taken on the reference style, so the saved font values are put back on
            // it.
            if (!string.IsNullOrEmpty(selection.Text) && (selection.Text[0] == Constants.vbCr.ToCharArray()[0] || selection.Text[0] == ' '))
            {
                selection.Font.ColorIndex = (WdColorIndex)orig_color_index;
                selection.Font.Bold = Convert.ToInt32(orig_bold);
                selection.Font.Size = orig_size;
                selection.Font.Name = Convert.ToString(orig_name);
            }
        }

        #endregion
    }
}
