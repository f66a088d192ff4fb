using System;
using System.Linq;
using Microsoft.VisualBasic;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Office.Word;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.TransferObjects;
using MsWord = Microsoft.Office.Interop.Word;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;
using static Galdalin.TrialBalance.BL.Enums.TBLinkInsert;
using Galdalin.TrialBalance.BL.TBLink;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Office.Word;
using Galdalin.TrialBalance.BL.Office;

namespace Galdalin.TrialBalance.BL.Office
{
  /// <summary>
  /// The purpose of this class is to insert a tblink into a word document.
  /// </summary>
  /// <remarks>Commit Note: Initial 2014-10-11</remarks>
  public class TBLinkInsertActionWord
  {
    #region Constructor
    protected readonly ICommandContextWord _commandContext;
    protected TBLinkInsertRequest _request;
    #endregion Constructor

    public TBLinkInsertActionWord(ICommandContext commandContext, TBLinkInsertRequest request)
    {
      // Only a Word command context is accepted; any other context type is refused at
      // construction.
      _commandContext = commandContext as ICommandContextWord;
      if (_commandContext == null)
      {
        throw new ArgumentException("ICommandContextWord required", "commandContext");
      }
      _request = request;
    }
    #region Insert TBLinks
    private MsWord.Range _insertionRange;
    private const String aoName = "AO";

    /// <summary>
    /// Inserts the tblink at the given range, or at the current selection.
    /// </summary>
    /// <remarks>Commit Note: Initial 2014-10-11</remarks>
    public void Insert(MsWord.Range range = null)
    {
      using (new FunctionTimer())
      {
        // The target is fixed before any check runs, so later selection changes, such as the cell
        // delete, do not move it.
        _insertionRange = range ?? _commandContext.WordApp.Selection.Range;
        // Not available in OMP 
        if (_commandContext.AvailableOnlyInEngagement)
        {
          throw new ErrorMessageException(MessageId.FunctionalityNotAvailable);
        }
        // If this Kit Explorer link check prevents creating link in an invalid Kit.
        if (_commandContext.Workpaper.WorkpaperType == WorkpaperType.KitExplorer
            && !WordExternalMacroRunner.IsSelectionValidTargetKT(_commandContext.WordApp, (int)Galdalin.CommonLibrary.TBOperation.InsertTBLink))
        {
          return;
        }
        // If this Checklist Explorer link check prevents creating link in an invalid Checklist.
        if (_commandContext.Workpaper.WorkpaperType == WorkpaperType.Checklist
            && !WordExternalMacroRunner.IsSelectionValidTargetKC(_commandContext.WordApp, (int)Galdalin.CommonLibrary.TBOperation.InsertTBLink))
        {
          return;
        }

        InsertUsingProtectedFileController();
      }
    }

    /// <summary>
    /// Insert the line into Word.
    /// </summary>
    /// <remarks>
    /// Commit Note: Minor cleanup 2014-10-11
    /// </remarks>
    private void InsertUsingProtectedFileController()
    {
      using (new FunctionTimer())
      {
        try
        {
          ProtectionStatus status;
          // Disposing the scope runs after the insert, whether it succeeds or throws.
          using (new ScopeWordProtection(_commandContext.Document, out status))
          {
            // When the document cannot be unprotected, nothing is inserted and no message is
            // shown.
            if (status != ProtectionStatus.ProtectedCannotUnprotect)
            {
              AddFormattedTextToDocument();
            }
          }
        }
        catch (Exception ex)
        {
          GaldalinTrace.WriteException(ex);
        }
      }
    }

    /// <summary>
    /// Pastes the tblink with screen updating suspended.
    /// </summary>
    /// <remarks>Commit Note: Minor cleanup 2014-10-11</remarks>
    private void AddFormattedTextToDocument()
    {
      using (new FunctionTimer())
      {
        try
        {
          using (new ScopeWordScreenUpdating(_commandContext.WordApp))
          {
            PasteOnWord();
          }
        }
        catch (Exception ex)
        {
          GaldalinTrace.WriteException(ex);
          throw new ErrorMessageException(MessageId.TbLinkAddTextFailed);
        }
      }
    }

    /// <summary>
    /// Pastes as a variable which is used to display fields
    /// </summary>
    public void PasteOnWord()
    {
      using (new FunctionTimer())
      {
        var tbLinkText = _request.Rounding ? _request.RoundedTbLinkFormula : _request.TbLinkFormula;
        // If tblink is present
        if (String.IsNullOrEmpty(tbLinkText))
        {
          return;
        }
        // If the text is present then check the view and cursor position
        if (_commandContext.WordApp.ActiveWindow.View.Type != MsWord.WdViewType.wdNormalView
            && (_commandContext.WordApp.ActiveWindow.ActivePane.View.SeekView == MsWord.WdSeekView.wdSeekPrimaryHeader
            || _commandContext.WordApp.ActiveWindow.ActivePane.View.SeekView == MsWord.WdSeekView.wdSeekPrimaryFooter)
            && tbLinkText.IndexOf("TBLink(") >= 0)
        {
          // If cursor is not in Normal view
          ErrorHandler.DisplayMessageBox(MessageId.InvalidLocImportError, MsgBoxStyle.OkCancel, "");
          return;
        }
        // The format switch is appended directly to the link text. For example, "TBLink(x)"
        // becomes "TBLink(x)\* FORMAT(...)". The empty-text check above guarantees there is
        // something to format.
        tbLinkText += String.Concat("\\*", ReturnFormat());
        InsertLinksInMicrosoftWord(tbLinkText);
      }
    }

    /// <summary>
    /// Replaces the AO document variable and inserts the tblink field, unless the cursor is in a header or footer.
    /// </summary>
    /// <param name="tbLinkText">The tblink field text including its format switch.</param>
    /// <remarks>Commit Note: Drop unused variable (editNameInstead) 2014-10-11</remarks>     
    private void InsertLinksInMicrosoftWord(string tbLinkText)
    {
      using (new FunctionTimer())
      {
        try
        {
          // The AO variable is deleted and then added again, so the document holds exactly one
          // fresh AO before the field that names it is inserted.
          DeleteAoDocumentVariables(ExtensionFunctions_WordApplication.GetActiveDocumentSafely(_commandContext.WordApp), aoName);
          _commandContext.Document.Variables.Add(aoName, System.Type.Missing);
          // When a whole cell is selected, its content is cleared and the cursor is put at the
          // cell start, so the field replaces the content rather than being added after it.
          if (IsEntireCellSelected())
          {
            _commandContext.WordApp.Selection.Delete(System.Type.Missing, System.Type.Missing);
            _commandContext.WordApp.Selection.StartOf(
              MsWord.WdUnits.wdCell, MsWord.WdMovementType.wdMove);
          }

          // Insertion is refused in any header or footer pane when the text contains "TBLink". The
          // AO variable has already been replaced by this point.
          if (tbLinkText.IndexOf("TBLink") >= 0 && _commandContext.WordApp.ActiveWindow != null
                && _commandContext.WordApp.ActiveWindow.ActivePane != null
                && _commandContext.WordApp.ActiveWindow.ActivePane.View != null
                && (_commandContext.WordApp.ActiveWindow.ActivePane.View.SeekView == MsWord.WdSeekView.wdSeekPrimaryHeader
                || _commandContext.WordApp.ActiveWindow.ActivePane.View.SeekView == MsWord.WdSeekView.wdSeekPrimaryFooter
                || _commandContext.WordApp.ActiveWindow.ActivePane.View.SeekView == MsWord.WdSeekView.wdSeekCurrentPageHeader
                || _commandContext.WordApp.ActiveWindow.ActivePane.View.SeekView == MsWord.WdSeekView.wdSeekCurrentPageFooter
                || _commandContext.WordApp.ActiveWindow.ActivePane.View.SeekView == MsWord.WdSeekView.wdSeekFirstPageHeader
                || _commandContext.WordApp.ActiveWindow.ActivePane.View.SeekView == MsWord.WdSeekView.wdSeekFirstPageFooter
                || _commandContext.WordApp.ActiveWindow.ActivePane.View.SeekView == MsWord.WdSeekView.wdSeekEvenPagesHeader
                || _commandContext.WordApp.ActiveWindow.ActivePane.View.SeekView == MsWord.WdSeekView.wdSeekEvenPagesFooter))
          {
            ErrorHandler.DisplayMessageBox(MessageId.InvalidLocImportError, MsgBoxStyle.OkCancel, "");
            return;
          }
          else
          {
            InsertTbLinkInWordFields(tbLinkText);
          }
          if (_commandContext.WordApp.ActiveWindow != null && _commandContext.WordApp.ActiveWindow.View != null)
          {
            // Field codes are hidden so the inserted field shows its result instead of its code.
            _commandContext.WordApp.ActiveWindow.View.ShowFieldCodes = false;
          }
        }
        catch (Exception ex)
        {
          AppMessageBox.ShowError(Reflector.GetFunctionName(), ex);
        }
      }
    }

    /// <summary>
    /// Adds the tblink as a field at the insertion range and refreshes it.
    /// </summary>
    /// <param name="tbLinkText">The tblink field text including its format switch.</param>
    /// <remarks>Commit Note: Minor cleanup 2014-10-11</remarks>
    private void InsertTbLinkInWordFields(string tbLinkText)
    {
      using (new FunctionTimer())
      {
        // A text-frame story needs the frame's own field collection, not the document's.
        if (_commandContext.WordApp.Selection.StoryType == MsWord.WdStoryType.wdTextFrameStory)
        {
          MsWord.Field field = _commandContext.WordApp.Selection.ShapeRange.TextFrame.TextRange.Fields.Add(_insertionRange, 
            MsWord.WdFieldType.wdFieldEmpty, aoName + new string(' ', 1) + "\\& " + tbLinkText, true);
          // The field result is never shown bold.
          field.Result.Bold = 0;
          WordRefresh.RefreshField(_commandContext, field);
          // After a text-frame insert, the cursor moves one sentence to the right.
          _commandContext.WordApp.Selection.MoveRight(MsWord.WdUnits.wdSentence, System.Type.Missing, System.Type.Missing);
        }
        else
        {
          // "\r\a" is Word's end-of-cell marker. When the range is only that marker, it is cleared
          // before the field is added on it.
          if (_insertionRange.Text != null && _insertionRange.Text.Equals("\r\a"))
          {
            _insertionRange.Delete(System.Type.Missing, System.Type.Missing);
          }
          MsWord.Field field = ExtensionFunctions_WordApplication.GetActiveDocumentSafely(_commandContext.WordApp).Fields.Add(_insertionRange,
            MsWord.WdFieldType.wdFieldDocVariable, aoName + new string(' ', 1) + "\\& " + tbLinkText, true);
          field.Result.Bold = 0;
          WordRefresh.RefreshField(_commandContext, field);
        }
      }
    }
    /// <summary>
    /// This method formats the tblink when using format as a variable.
    /// </summary>
    /// <returns>Formatted string</returns>
    /// <remarks>Commit Note: Minor cleanup 2014-10-11</remarks>
    public string ReturnFormat()
    {

      using (new FunctionTimer())
      {
        string format = " FORMAT(";

        // An enum value that has no case here adds no token to the format.
        switch (_request.NumericStyle)
        {
          case NumericStyle.Thousands:
            {
              format += "[NT],";
              break;
            }
          case NumericStyle.Currency:
            {
              format += "[NC;NT],";
              break;
            }
          case NumericStyle.Percent:
            {
              format += "[NP],";
              break;
            }
        }

        switch (_request.SignOption)
        {
          case SignOptions.Actual:
            {
              format += "[NA],";
              break;
            }
          case SignOptions.Reverse:
            {
              format += "[NR],";
              break;
            }
          case SignOptions.Absolute:
            {
              format += "[NV],";
              break;
            }
        }
        switch (_request.NegativeStyle)
        {
          case NegativeStyle.Paranthesis:
            {
              format += "[SR],";
              break;
            }
          case NegativeStyle.SignBeforeNumber:
            {
              format += "[SP],";
              break;
            }
          case NegativeStyle.SignAfterNumber:
            {
              format += "[SA],";
              break;
            }
        }
        switch (_request.ZeroStyle)
        {
          case ZeroStyle.Blank:
            {
              format += "[ZB],";
              break;
            }
          case ZeroStyle.Comma:
            {
              format += "[Z0],";
              break;
            }
          case ZeroStyle.Hyphen:
            {
              format += "[ZY],";
              break;
            }
        }
        return FormatRounding(format);
      }
    }

    /// <summary>
    /// This method formats the tblink when using rounding.
    /// </summary>
    /// <param name="format"></param>
    /// <returns>Formatted string</returns>
    /// <remarks>Commit Note: Minor cleanup 2014-10-11</remarks>
    protected string FormatRounding(string format)
    {
      using (new FunctionTimer(format))
      {
        // With rounding, the truncate option is written as its integer value and the precision as
        // given, and the closing parenthesis ends the FORMAT opened in ReturnFormat. For example,
        // " FORMAT([NT],[NA]," with a truncate option of 1 and a precision of 0 becomes "
        // FORMAT([NT],[NA],[T1],[D0])". Without rounding, the fixed tail "[T0],[D2])" is always
        // used.
        var str = _request.Rounding
                    ? String.Format("{0}[T{1}],[D{2}])", format, ((int)_request.TruncateOption).ToString("d"), _request.RoundingPrecision)
                    : format + "[T0],[D2])";

        return str;
      }
    }

    /// <summary>
    /// Deletes the AO variable
    /// </summary>
    /// <remarks>
    /// Only variables whose name is exactly the given name are deleted, not those whose name merely begins with it.
    /// </remarks>
    private void DeleteAoDocumentVariables(MsWord.Document activeDocument, string variableName)
    {
      using (new FunctionTimer())
      {
        try
        {
          // Names match when they are equal after trimming and lower-casing, so "ao " matches "AO"
          // but "AOX" does not.
          foreach (MsWord.Variable variable in activeDocument.Variables.Cast<MsWord.Variable>().Where(variable => variable.Name.Trim().ToLower().CompareTo(variableName.Trim().ToLower()) == 0))
          {
            variable.Delete();
          }
        }
        catch (Exception ex)
        {
          GaldalinTrace.WriteException(ex);
          AppMessageBox.ShowError(Reflector.GetFunctionName(), ex);
        }
      }
    }
    #endregion Insert TBLinks

    #region AddLineBeforeOverwrite
    /// <summary>
    /// In Microsoft Office 2003, when a tblink was inserted by overwriting a selection, after inserting the selection
    /// would move to the end of the inserted tblink.  This would result in a blank line after the tblink.  In Office
    /// 2007, the entire selection is replaced with a tblink.  This function preserves the 2003 behavior.
    /// </summary>
    /// <returns>True when we should add a line before the overwrite</returns>
    private bool IsEntireCellSelected()
    {
      using (new FunctionTimer())
      {
        // Only a column-type selection can count as an entire cell.
        if (_commandContext.WordApp.Selection.Type != MsWord.WdSelectionType.wdSelectionColumn)
        {
          return false;
        }
        MsWord.Range cellRange = _commandContext.WordApp.Selection.Cells[1].Range;
        // The first selected cell must lie fully inside the selection.
        return cellRange.Start >= _commandContext.WordApp.Selection.Start
               && cellRange.End <= _commandContext.WordApp.Selection.End;
      }
    }
  #endregion AddLineBeforeOverwrite

  }
}
