/*
 * Inserts linked fields into a Word document at the current selection, using field codes of the
 * form "AO \& text" that refer to the document variable "AO", which AddField recreates before each
 * insertion. AddField checks the workpaper's state and protection. In headers and footers it
 * builds an empty field itself; elsewhere it hands off to AddLinkField. Both paths send text
 * containing "zzzz" to SetAndDate, which inserts two fields, a date and then a year, joined by "
 * and " or " et ". FormatFieldText separately builds field code text from a link definition.
 * Protection lifted in AddField is restored in its finally block.
 */
namespace Galdalin.TrialBalance.BL.Office.WM
{
    using System;
    using Microsoft.VisualBasic;
    using Galdalin.CommonLibrary;
    using Galdalin.CommonLibrary.Office;
    using Galdalin.CommonLibrary.Tracing;
    using Galdalin.TrialBalance.BL.NameDateLink;
    using Galdalin.TrialBalance.BL.Office.Word;
    using Galdalin.TrialBalance.Infrastructure;

    [Audit]
    public class NameDateLinkInsertActionWord
    {
        /// <summary>
        /// Returns the field code text for a link, or empty for a null link or an unhandled field
        /// type. The trace in the finally block is written on every path, including the null one.
        /// </summary>
        public static string FormatFieldText(INameDateLinkDefinition link, string dateFormat)
        {
            string fieldResult = string.Empty;
            try
            {
                if (link == null)
                {
                    return fieldResult;
                }

                using (FunctionTimer ftimer = new FunctionTimer($"{link.FieldName},{dateFormat}"))
                {
                    string fieldText;

                    switch (link.FieldType)
                    {
                        case NameDateLinkFieldType.CYEDate:
                        case NameDateLinkFieldType.CYBDate:
                        case NameDateLinkFieldType.CPEDate:
                        case NameDateLinkFieldType.CPBDate:
                            fieldText = link.FieldName;
                            break;
                        case NameDateLinkFieldType.Workpaper:
                            // The period appears only when it is above zero. Zero or a negative
                            // period gives the bare name, unlike WorkpaperAndDate, which always
                            // includes Period.
                            if (link.Period > 0)
                            {
                                fieldText = $"{link.FieldName}({link.Period})";
                            }
                            else
                            {
                                fieldText = link.FieldName;
                            }

                            break;
                        case NameDateLinkFieldType.DateField:
                            // For example, FieldName "X" with dateFormat "d" gives "X \*
                            // FORMAT[d]", and as WorkpaperAndDate with Period 3 gives "X(3) \*
                            // FORMAT[d]".
                            fieldText = $"{link.FieldName} \\* FORMAT[{dateFormat}]";
                            break;
                        case NameDateLinkFieldType.WorkpaperAndDate:
                            fieldText = $"{link.FieldName}({link.Period}) \\* FORMAT[{dateFormat}]";
                            break;
                        default:
                            return string.Empty;
                    }

                    return fieldText;
                }
            }
            finally
            {
                GaldalinTrace.WriteFunctionCall($"{((link != null) ? link.FieldName : string.Empty)} {dateFormat}", fieldResult);
            }
        }
        /// <summary>
        /// Expects thisText to contain "zzzz", which both callers check first. Any exception is
        /// traced and yields an empty string, and a field already added stays in place. This
        /// includes Strings.Left rejecting a negative length, which happens when "zzzz" sits at
        /// index 0 or value is shorter than four characters.
        /// </summary>
        internal static string SetAndDate(ICommandContextWord commandContext, Microsoft.Office.Interop.Word._Application wordApp, string thisValue, string thisText, bool headerAndFooter, bool duplicate = true)
        {
            try
            {
                // Keeps thisText up to but not including the character just before "zzzz", then
                // closes the bracket. For example, X \* FORMAT[d "zzzz"] becomes X \* FORMAT[d ].
                string openingPart = Strings.Left(thisText, thisText.IndexOf("zzzz", StringComparison.Ordinal) + 1 - 2) + "]";
                string fieldId = Strings.Left(thisValue, thisValue.Length - 4);
                // Header/footer and text-frame stories get an empty field, and all other stories
                // get a DOCVARIABLE field. The same kind is used for both fields inserted here.
                object fieldKind = (headerAndFooter || wordApp.Selection.StoryType == Microsoft.Office.Interop.Word.WdStoryType.wdTextFrameStory)
                    ? Microsoft.Office.Interop.Word.WdFieldType.wdFieldEmpty
                    : Microsoft.Office.Interop.Word.WdFieldType.wdFieldDocVariable;
                object fieldCode = string.Format("{0}{1}\\& {2}", "AO",
                    new string(' ', 1), openingPart);
                object missing = Type.Missing;
                Microsoft.Office.Interop.Word.Field field = wordApp.GetActiveDocumentSafely().Fields.Add(wordApp.Selection.Range, ref fieldKind, ref fieldCode, ref missing);

                field.Result.Bold = 0;
                WordRefresh.RefreshField(commandContext, field, headerAndFooter);

                // In header/footer and text-frame stories, the selection is moved one sentence
                // right so the second field lands after the first.
                if (headerAndFooter || wordApp.Selection.StoryType == Microsoft.Office.Interop.Word.WdStoryType.wdTextFrameStory)
                {
                    wordApp.Selection.MoveRight(Microsoft.Office.Interop.Word.WdUnits.wdSentence, missing, missing);
                }

                string dateFormatFormatting = Localizer.IsFrenchCanada ? "\" et \"yyyy" : "\" and \"yyyy";

                string closingPart = Strings.Left(thisText, 11).Trim();
                // fieldNameYear is passed by reference, so GetOtherAndValue can replace it before
                // it becomes the second field's code.
                string fieldNameYear = Strings.Left(thisText, 7).Trim();

                string dateFieldSuffix = (Localizer.IsFrenchCanada ? " et " : " and ") +
                    NameDateLinkEvaluator.GetOtherAndValue((BinderGuid)WordGlobalFunctions.GetBinderGuid(wordApp.GetActiveDocumentSafely()), ref fieldNameYear, closingPart);
                // For English and fieldNameYear "X", this gives X \* FORMAT[" and "yyyy], so the
                // second field displays the joining word followed by the year.
                string fieldYear = string.Format("{0} \\* FORMAT[{1}]", fieldNameYear, dateFormatFormatting);

                if (headerAndFooter || wordApp.Selection.StoryType == Microsoft.Office.Interop.Word.WdStoryType.wdTextFrameStory)
                {
                    field = wordApp.GetActiveDocumentSafely().Fields.Add(wordApp.Selection.Range, ref fieldKind, string.Format("{0}{1}\\& {2}", "AO",
                        new string(' ', 1), fieldYear));
                }
                else
                {
                    field = wordApp.GetActiveDocumentSafely().Fields.Add(wordApp.Selection.Range, ref fieldKind, string.Format("{0}{1}\\& {2}", "AO",
                        new string(' ', 1), fieldYear));
                }

                field.Result.Bold = 0;

                WordRefresh.RefreshField(commandContext, field, headerAndFooter);

                if (headerAndFooter || wordApp.Selection.StoryType == Microsoft.Office.Interop.Word.WdStoryType.wdTextFrameStory)
                {
                    wordApp.Selection.MoveRight(Microsoft.Office.Interop.Word.WdUnits.wdSentence, missing, missing);
                }

                // fieldId is value with its last four characters dropped, so "ABCDEF" returns "AB"
                // followed by the joining word and the value from GetOtherAndValue.
                return fieldId + dateFieldSuffix;
            }
            catch (Exception x)
            {
                GaldalinTrace.WriteException(x);
                return string.Empty;
            }
        }

        /// <summary>
        /// level records how far setup got: 1 after the trash check, 2 after protection and cell
        /// handling, and 3 once insertion starts. The catch uses it to decide whether to retry.
        /// </summary>
        public static void AddField(ICommandContextWord commandContext, string value, string text)
        {
            using (FunctionTimer ftimer = new FunctionTimer(value + "," + text))
            {
                Microsoft.Office.Interop.Word.Field field = null;
                bool headerAndFooter = false;
                byte level = 0;

                WordProtection protection = null;
                Microsoft.Office.Interop.Word._Application wordApp = commandContext.WordApp;
                Microsoft.Office.Interop.Word._Document doc = commandContext.Document;
                object missing = Type.Missing;
                try
                {
                    if (commandContext.Workpaper.IsInTrashOrConflict)
                    {
                        throw new ErrorMessageException(MessageId.ErrorCantAddFieldToDeleted, MsgBoxStyle.Critical);
                    }

                    level = 1;

                    // The "AO" variable is deleted and re-added so that every field code beginning
                    // with "AO" finds it in the document.
                    WordGlobalFunctions.DeleteAODocVar(wordApp, "AO");
                    doc.Variables.Add("AO", ref missing);

                    if (commandContext.Workpaper.IsKTWorkpaper)
                    {
                        // An invalid KT selection ends the call silently, though the finally block
                        // still hides field codes.
                        if (WordExternalMacroRunner.IsSelectionValidTargetKT(wordApp, 1) == false)
                        {
                            return;
                        }
                    }
                    else if (commandContext.Workpaper.IsFrozen || doc.ProtectionType == Microsoft.Office.Interop.Word.WdProtectionType.wdAllowOnlyComments)
                    {
                        throw new ErrorMessageException(MessageId.ErrorCantInsertInReadOnlyWP, MsgBoxStyle.Critical);
                    }
                    else
                    {
                        protection = new WordProtection();
                        // Only this path creates protection, so only here does the finally block
                        // call Reprotect.
                        if (protection.Unprotect(doc, true) == ProtectionStatus.ProtectedCannotUnprotect)
                        {
                            throw new ErrorMessageException(MessageId.ErrorCantInsertInReadOnlyWP, MsgBoxStyle.Critical);
                        }
                    }

                    // When a whole cell is selected, its contents are deleted and the cursor moves
                    // to the cell's start so the field goes inside the cell.
                    if (WordGlobalFunctions.IsEntireCellSelected(wordApp))
                    {
                        wordApp.Selection.Delete(ref missing, ref missing);
                        wordApp.Selection.StartOf(Microsoft.Office.Interop.Word.WdUnits.wdCell, Microsoft.Office.Interop.Word.WdMovementType.wdMove);
                    }

                    level = 2;
                    // All eight header and footer seek views count as header/footer editing.
                    if (wordApp.ActiveWindow.ActivePane.View.SeekView == Microsoft.Office.Interop.Word.WdSeekView.wdSeekPrimaryHeader ||
                        wordApp.ActiveWindow.ActivePane.View.SeekView == Microsoft.Office.Interop.Word.WdSeekView.wdSeekPrimaryFooter ||
                        wordApp.ActiveWindow.ActivePane.View.SeekView == Microsoft.Office.Interop.Word.WdSeekView.wdSeekCurrentPageHeader ||
                        wordApp.ActiveWindow.ActivePane.View.SeekView == Microsoft.Office.Interop.Word.WdSeekView.wdSeekCurrentPageFooter ||
                        wordApp.ActiveWindow.ActivePane.View.SeekView == Microsoft.Office.Interop.Word.WdSeekView.wdSeekFirstPageHeader ||
                        wordApp.ActiveWindow.ActivePane.View.SeekView == Microsoft.Office.Interop.Word.WdSeekView.wdSeekFirstPageFooter ||
                        wordApp.ActiveWindow.ActivePane.View.SeekView == Microsoft.Office.Interop.Word.WdSeekView.wdSeekEvenPagesHeader ||
                        wordApp.ActiveWindow.ActivePane.View.SeekView == Microsoft.Office.Interop.Word.WdSeekView.wdSeekEvenPagesFooter)
                    {
                        level = 3;
                        headerAndFooter = true;
                        // Looks for a custom property named after the text before "\*" with
                        // "FORMAT" appended. The result is passed on only to SetAndDate.
                        bool dupData = WordGlobalFunctions.Find_WorkbookCustomDocProperty(doc, GlobalFunctions.Find_Before(text, "\\*").Trim() + "FORMAT");

                        // IndexOf + 1 != 0 is a "contains" test, so any text with TBLink is
                        // refused in headers and footers.
                        if (text.IndexOf("TBLink", StringComparison.Ordinal) + 1 != 0)
                        {
                            throw new ErrorMessageException(MessageId.ErrorCantInsertBindersHeaderFooter);
                        }

                        if (text.IndexOf("zzzz", StringComparison.Ordinal) >= 0)
                        {
                            SetAndDate(commandContext, wordApp, value, text, true, dupData);
                            // Field codes are hidden here as well as in the finally block before
                            // this early return.
                            wordApp.ActiveWindow.View.ShowFieldCodes = false;
                            return;
                        }

                        string fieldText = GlobalFunctions.Find_Before(text, "\\*").Trim();
                        string span = String.Empty;

                        // The custom format is what FindAfter returns after "[" minus its last
                        // character. For example, "d]" becomes "d", which is then rewrapped as "
                        // \* FORMAT[d]".
                        if (text.IndexOf('[') >= 0)
                        {
                            string customFormat = GlobalFunctions.FindAfter(text, "[");
                            customFormat = Strings.Mid(customFormat, 1, customFormat.Length - 1);
                            span = $" \\* FORMAT[{customFormat}]";
                        }

                        // Headers and footers always get an empty field here, whereas AddLinkField
                        // uses a DOCVARIABLE field in the body.
                        object fieldKind = Microsoft.Office.Interop.Word.WdFieldType.wdFieldEmpty;
                        object fieldCode = string.Format("{0}{1}\\& {2}{3}", "AO", new string(' ', 1), fieldText, span);
                        field = doc.Fields.Add(wordApp.Selection.Range, ref fieldKind, ref fieldCode, ref missing);
                        field.ShowCodes = false;

                        if (value == string.Empty)
                        {
                            value = " ";
                        }

                        field.Result.Bold = 0;
                        WordRefresh.RefreshField(commandContext, field, headerAndFooter);

                        wordApp.Selection.MoveRight(Microsoft.Office.Interop.Word.WdUnits.wdSentence, missing, missing);
                    }
                    else
                    {
                        // Body text path: headerAndFooter stays false.
                        level = 3;
                        AddLinkField(commandContext, value, text, false, ref field);
                    }
                }
                catch (ErrorMessageException x)
                {
                    x.DisplayErrorMessage();
                    GaldalinTrace.WriteException(x);
                }
                catch (Exception x)
                {
                    GaldalinTrace.WriteException(x);

                    // A retry happens only for a COM error whose lower word is 5894, raised while
                    // level is exactly 2, before any insertion branch began. headerAndFooter is
                    // then still false. If the retry fails, its exception is traced and rethrown
                    // to the caller after the finally block runs.
                    if (x is System.Runtime.InteropServices.COMException y && y.GetLowerWordOfErrorCode() == 5894 && level == 2)
                    {
                        try
                        {
                            AddLinkField(commandContext, value, text, headerAndFooter, ref field);
                        }
                        catch (Exception ex)
                        {
                            GaldalinTrace.WriteException(ex);
                            throw;
                        }
                    }
                    else if (x is System.Runtime.InteropServices.COMException ce && ce.ErrorCode != -2147467259)
                    {
                        AppMessageBox.ShowInfo(ce.Message, Localizer.GetMessage(MessageId.MessageErrorProtectionProblem));
                    }
                    else
                    {
                        WordRefresh.RefreshField(commandContext, field, headerAndFooter);
                    }
                }
                finally
                {
                    // Reprotect runs only when this call unprotected the document. Field codes are
                    // hidden whatever the outcome.
                    protection?.Reprotect();
                    wordApp.ActiveWindow.View.ShowFieldCodes = false;
                }
            }
        }

        /// <summary>
        /// field is passed by reference so AddField's catch can refresh whichever field was
        /// inserted. Text containing "zzzz" goes to SetAndDate instead.
        /// </summary>
        private static void AddLinkField(ICommandContextWord commandContext, string value, string text, bool headerAndFooter, ref Microsoft.Office.Interop.Word.Field field)
        {
            Microsoft.Office.Interop.Word._Application wordApp = commandContext.WordApp;
            Microsoft.Office.Interop.Word._Document doc = commandContext.Document;

            if (text.IndexOf("zzzz", StringComparison.Ordinal) >= 0)
            {
                SetAndDate(commandContext, wordApp, value, text, headerAndFooter);
                return;
            }

            // Inside a text frame, an empty field is added through the frame's text range and
            // refreshed as if in a header or footer, then the selection moves past it.
            if (wordApp.Selection.StoryType == Microsoft.Office.Interop.Word.WdStoryType.wdTextFrameStory)
            {
                field = wordApp.Selection.ShapeRange.TextFrame.TextRange.Fields.Add(wordApp.Selection.Range, Microsoft.Office.Interop.Word.WdFieldType.wdFieldEmpty, "AO" + new string(' ', 1) + "\\& " + text, true);
                field.Result.Bold = 0;
                WordRefresh.RefreshField(commandContext, field, true);

                wordApp.Selection.MoveRight(Microsoft.Office.Interop.Word.WdUnits.wdSentence);
                return;
            }

            // In the body, a DOCVARIABLE field is added, and characters of the refreshed result
            // beyond value's length are deleted.
            field = doc.Fields.Add(wordApp.Selection.Range, Microsoft.Office.Interop.Word.WdFieldType.wdFieldDocVariable, "AO" + new string(' ', 1) + "\\& " + text, true);
            field.Result.Bold = 0;

            // Example: with a value of length 5 and a refreshed result of length 8, the selection
            // moves left 3 and then 3 characters are deleted.
            int excess = value.Length;
            // The refresh must come between capturing value's length and reading the result text,
            // or excess would not reflect the refreshed content.
            WordRefresh.RefreshField(commandContext, field, headerAndFooter);
            excess = Strings.Len(Convert.ToString(field.Result.Text)) - excess;

            if (excess > 0)
            {
                wordApp.Selection.MoveLeft(Microsoft.Office.Interop.Word.WdUnits.wdCharacter, excess);
                wordApp.Selection.Delete(Microsoft.Office.Interop.Word.WdUnits.wdCharacter, excess);
            }
        }
    }
}
