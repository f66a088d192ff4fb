/*
 * Turns a message identifier into localized text and shows it to the user, returning the pressed
 * button as a Visual Basic MsgBoxResult number. The DisplayMessageBox overloads and the
 * IErrorHandler members fill in defaults and reach the six-argument DisplayMessageBox. That method
 * builds the text through GetMessage and looks up an option key through GetOptionKey. It then
 * either shows a Windows Forms message box or, for keyed messages whose stored setting is on,
 * hands off to the Custom1ButtonError delegate. HandleError chooses between that path and
 * DisplayCustomMessageBox, which routes to two- or three-button delegates instead.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary.Tracing;
using PostSharp.Aspects;
using PostSharp.Aspects.Configuration;
using PostSharp.Aspects.Dependencies;
using PostSharp.Extensibility;
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.Infrastructure
{
  public partial class ErrorHandler : IErrorHandler
  {
    /// <summary>
    /// Each explicit IErrorHandler member forwards its arguments unchanged to the static overload,
    /// so callers holding the interface get the same behaviour as static callers.
    /// </summary>
    string IErrorHandler.GetMessage(MessageId messageId, string addlInfo) => ErrorHandler.GetMessage(messageId, addlInfo);

    int IErrorHandler.DisplayMessageBox(MessageId messageId, MsgBoxStyle messageBoxStyle, string additionalInfo) => ErrorHandler.DisplayMessageBox(messageId, messageBoxStyle, additionalInfo);

    int IErrorHandler.DisplayMessageBox(MessageId messageId, MsgBoxStyle messageBoxStyle) => ErrorHandler.DisplayMessageBox(messageId, messageBoxStyle);

    int IErrorHandler.DisplayMessageBox(
      MessageId messageId,
      MsgBoxStyle messageBoxStyle,
      string additionalInfo,
      string caption)
    {
      return ErrorHandler.DisplayMessageBox(messageId, messageBoxStyle, additionalInfo, caption);
    }

    int IErrorHandler.DisplayMessageBox(MessageId id) => ErrorHandler.DisplayMessageBox(id);

    /// <summary>
    /// The int is cast straight to MessageId without checking that it names a defined member; an
    /// undefined number gets an empty option key and the default formatting branch of GetMessage.
    /// </summary>
    [Obsolete("Use enum MessageId rather than int")]
    public static int DisplayMessageBox(
      int errCode,
      MsgBoxStyle msgBoxStyle)
    {
      return ErrorHandler.DisplayMessageBox((MessageId) errCode, msgBoxStyle);
    }

    [Obsolete("Use enum MessageId rather than int")]
    public static int DisplayMessageBox(
      int errCode,
      MsgBoxStyle msgBoxStyle,
      string addlInfo,
      string caption)
    {
      return ErrorHandler.DisplayMessageBox((MessageId) errCode, msgBoxStyle, addlInfo, caption);
    }

    public static int DisplayMessageBox(MessageId messageId)
    {
      // Critical is 16, which sets no button bits, so this shows a single OK button with the
      // critical icon. The empty caption falls back to the localized default.
      return ErrorHandler.DisplayMessageBox(messageId, MsgBoxStyle.Critical, string.Empty, string.Empty);
    }

    public static int DisplayMessageBox(MessageId messageId, MsgBoxStyle msgBoxStyle)
    {
      return ErrorHandler.DisplayMessageBox(messageId, msgBoxStyle, string.Empty, string.Empty);
    }

    public static int DisplayMessageBoxWithParent(
      MessageId messageId,
      MsgBoxStyle msgBoxStyle,
      IWin32Window parentWindow)
    {
      // Same as the four-argument overload but owned by the given window instead of a new topmost
      // form.
      return ErrorHandler.DisplayMessageBox(messageId, msgBoxStyle, string.Empty, string.Empty, parentWindow);
    }

    public static int DisplayMessageBox(MessageId messageId, MsgBoxStyle msgBoxStyle, string addlInfo) => ErrorHandler.DisplayMessageBox(messageId, msgBoxStyle, addlInfo, string.Empty);

    public static int DisplayMessageBox(
      MessageId messageId,
      MsgBoxStyle msgBoxStyle,
      string addlInfo,
      string caption)
    {
      // A null parent makes the box owned by a new topmost form, and false keeps SPrintF
      // formatting rather than string.Format.
      return ErrorHandler.DisplayMessageBox(messageId, msgBoxStyle, addlInfo, caption, (IWin32Window) null, false);
    }

    public static MessageBoxButtons GetMessageBoxButtonsFromMsgBoxStyle(
      MsgBoxStyle msgBoxStyle)
    {
      // Order matters because the button styles overlap bitwise: RetryCancel (5) also contains the
      // YesNo (4) and OkCancel (1) bits, and YesNoCancel (3) contains AbortRetryIgnore (2) and
      // OkCancel (1). For YesNoCancel|Question (35): 35&5=1, 35&4=0, 35&3=3, so YesNoCancel is
      // returned.
      if ((msgBoxStyle & MsgBoxStyle.RetryCancel) == MsgBoxStyle.RetryCancel)
        return MessageBoxButtons.RetryCancel;
      if ((msgBoxStyle & MsgBoxStyle.YesNo) == MsgBoxStyle.YesNo)
        return MessageBoxButtons.YesNo;
      if ((msgBoxStyle & MsgBoxStyle.YesNoCancel) == MsgBoxStyle.YesNoCancel)
        return MessageBoxButtons.YesNoCancel;
      if ((msgBoxStyle & MsgBoxStyle.AbortRetryIgnore) == MsgBoxStyle.AbortRetryIgnore)
        return MessageBoxButtons.AbortRetryIgnore;
      return (msgBoxStyle & MsgBoxStyle.OkCancel) == MsgBoxStyle.OkCancel ? MessageBoxButtons.OKCancel : MessageBoxButtons.OK;
    }

    public static MessageBoxIcon GetMessageBoxIconFromMsgBoxStyle(
      MsgBoxStyle msgBoxStyle)
    {
      // Exclamation (48) is Question (32) plus Critical (16), so it must be tested before both.
      // For Question alone: 32&64=0, 32&48=32≠48, 32&32=32, giving Question.
      if ((msgBoxStyle & MsgBoxStyle.Information) == MsgBoxStyle.Information)
        return MessageBoxIcon.Asterisk;
      if ((msgBoxStyle & MsgBoxStyle.Exclamation) == MsgBoxStyle.Exclamation)
        return MessageBoxIcon.Exclamation;
      if ((msgBoxStyle & MsgBoxStyle.Question) == MsgBoxStyle.Question)
        return MessageBoxIcon.Question;
      return (msgBoxStyle & MsgBoxStyle.Critical) == MsgBoxStyle.Critical ? MessageBoxIcon.Hand : MessageBoxIcon.None;
    }

    /// <summary>
    /// DialogResult.None, and any value not listed, comes back as Ok.
    /// </summary>
    private static MsgBoxResult GetMessageBoxResultFromDialogResult(
      DialogResult result)
    {
      return result switch
      {
        DialogResult.OK => MsgBoxResult.Ok,
        DialogResult.Yes => MsgBoxResult.Yes,
        DialogResult.No => MsgBoxResult.No,
        DialogResult.Cancel => MsgBoxResult.Cancel,
        DialogResult.Ignore => MsgBoxResult.Ignore,
        DialogResult.Abort => MsgBoxResult.Abort,
        DialogResult.Retry => MsgBoxResult.Retry,
        _ => MsgBoxResult.Ok,
      };
    }

    public static int DisplayMessageBox(
      MessageId messageId,
      MsgBoxStyle msgBoxStyle,
      string addlInfo,
      bool isStringFormat)
    {
      // Here addlInfo replaces the {0} placeholder through string.Format instead of going through
      // SPrintF.
      return ErrorHandler.DisplayMessageBox(messageId, msgBoxStyle, addlInfo, string.Empty, (IWin32Window) null, isStringFormat);
    }

    /// <summary>
    /// Returns the pressed button as a MsgBoxResult number (Ok=1 through No=7). It returns 0 when a
    /// keyed message is switched off, when no handler delegate is set, or when anything throws.
    /// </summary>
    public static int DisplayMessageBox(
      MessageId messageId,
      MsgBoxStyle msgBoxStyle,
      string addlInfo,
      string caption,
      IWin32Window parentWindow,
      bool isStringFormat = false)
    {
      try
      {
        // Both null and empty captions are replaced by the localized default caption.
        if (string.IsNullOrEmpty(caption))
          caption = Localizer.GetMessage(MessageId.GaldalinEngagement_Dup2);
        string message = ErrorHandler.GetMessage(messageId, addlInfo, isStringFormat);
        string optionKey = ErrorHandler.GetOptionKey(messageId);
        Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLineWithContext("option key = " + optionKey, 0);
        // Only messages without an option key are shown directly; keyed messages can be turned off
        // by the user's setting.
        if (string.IsNullOrEmpty(optionKey))
        {
          Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLineWithContext(message, 0);
          // The hook, when assigned, runs before the box appears so the dialog is not hidden
          // behind another window.
          if (DelegateInstances.BringOfficeToTop != null)
            DelegateInstances.BringOfficeToTop();
          if (parentWindow != null)
            return (int) ErrorHandler.GetMessageBoxResultFromDialogResult(System.Windows.Forms.MessageBox.Show(parentWindow, message, caption, ErrorHandler.GetMessageBoxButtonsFromMsgBoxStyle(msgBoxStyle), ErrorHandler.GetMessageBoxIconFromMsgBoxStyle(msgBoxStyle)));
          // With no parent, a throwaway topmost form is used as owner so the box stays in front.
          return (int) ErrorHandler.GetMessageBoxResultFromDialogResult(System.Windows.Forms.MessageBox.Show((IWin32Window) new System.Windows.Forms.Form()
          {
            TopMost = true
          }, message, caption, ErrorHandler.GetMessageBoxButtonsFromMsgBoxStyle(msgBoxStyle), ErrorHandler.GetMessageBoxIconFromMsgBoxStyle(msgBoxStyle)));
        }
        else if (TBSettings.GetTBSettingAsBoolean(optionKey, OptionLocation.eOptionLFR, true))
        {
          // Reached only when the option key's setting, read with a default of true, is true.
          // Setting off, or no delegate, falls through to return 0 without showing anything.
          if (DelegateInstances.Custom1ButtonError != null)
            return (int) DelegateInstances.Custom1ButtonError(caption, message, msgBoxStyle, optionKey, parentWindow);
        }
      }
      catch (Exception ex)
      {
        // Display failures are traced and swallowed, so callers see 0 rather than an exception.
        Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
      }
      return 0;
    }

    /// <summary>
    /// Skips the option-key check and always uses SPrintF formatting. A button count other than 2
    /// or 3, or an unset delegate, returns 0.
    /// </summary>
    public static int DisplayCustomMessageBox(
      MessageId messageId,
      string addlInfo,
      string caption,
      int messageBoxButtonCount)
    {
      if (string.IsNullOrEmpty(caption))
        caption = Localizer.GetMessage(MessageId.GaldalinEngagement_Dup2);
      string message = ErrorHandler.GetMessage(messageId, addlInfo);
      switch (messageBoxButtonCount)
      {
        case 2:
          if (DelegateInstances.Custom2ButtonError != null)
            return (int) DelegateInstances.Custom2ButtonError(caption, message);
          break;
        case 3:
          if (DelegateInstances.Custom3ButtonError != null)
            return (int) DelegateInstances.Custom3ButtonError(caption, message);
          break;
      }
      return 0;
    }

    public static string GetMessage(
      MessageId messageId,
      string addInfo,
      bool isStringFormat)
    {
      // The template first passes through GetMessage with an empty addlInfo, then string.Format
      // puts addInfo at {0}; a template without {0} drops addInfo.
      return isStringFormat ? string.Format(ErrorHandler.GetMessage(messageId), (object) addInfo) : ErrorHandler.GetMessage(messageId, addInfo);
    }

    public static string GetMessage(MessageId messageId, string addlInfo = "")
    {
      switch (messageId)
      {
        // Empty means no stored text: addlInfo itself is the whole message.
        case MessageId.Empty:
          return addlInfo;
        // These are exactly the twelve identifiers that have option keys; their text is returned
        // as stored, and addlInfo is ignored.
        case MessageId.LockedWorkpaper:
        case MessageId.AutoRefreshWorkpapersOff:
        case MessageId.AutoRefreshBeforePrintOff:
        case MessageId.TBLinkOver540CharactersFreezeWarning:
        case MessageId.RefreshUnallowedForProtectedOrFrozenWP:
        case MessageId.WPIsReadOnly:
        case MessageId.FreezeWPLinksWarning:
        case MessageId.UnfreezeWPLinksWarning:
        case MessageId.RefreshUnallowedForProtectedOrFrozenWP_Dup1:
        case MessageId.ProtectedOrFrozenWPPrintWarning:
        case MessageId.ReadOnlyExcelWPSaveOutsideEng:
        case MessageId.TBLinkOver7250CharactersFreezeWarning:
          return Localizer.GetMessage(messageId);
        default:
          // Every other identifier's localized template is passed to SPrintF with addlInfo as its
          // only argument; with the default "" that still runs SPrintF with an empty argument.
          return mdlPrintF.SPrintF(Localizer.GetMessage(messageId), new object[1]
          {
            (object) addlInfo
          });
      }
    }

    /// <summary>
    /// Several messages share one key, so a single setting switches a whole group. For example, the
    /// three read-only messages all read CEM_READONLY. An empty result means the message always
    /// shows as a plain box.
    /// </summary>
    private static string GetOptionKey(MessageId messageId)
    {
      switch (messageId)
      {
        case MessageId.LockedWorkpaper:
          return "CEM_LCK_WKPAPER";
        case MessageId.AutoRefreshWorkpapersOff:
          return "CEM_READONLY";
        case MessageId.AutoRefreshBeforePrintOff:
          return "CEM_PRINT_REFRESH_WARNING";
        case MessageId.TBLinkOver540CharactersFreezeWarning:
          return "CEM_SHOW_TB_LINK";
        case MessageId.RefreshUnallowedForProtectedOrFrozenWP:
          return "CEM_NOT_REFRESH";
        case MessageId.WPIsReadOnly:
          return "CEM_READONLY";
        case MessageId.ReadOnlyExcelWPSaveOutsideEng:
          return "CEM_READONLY";
        case MessageId.FreezeWPLinksWarning:
          return "CEM_SAVE_FROZENWP";
        case MessageId.UnfreezeWPLinksWarning:
          return "CEM_SAVE_FROZENWP";
        case MessageId.RefreshUnallowedForProtectedOrFrozenWP_Dup1:
          return "CEM_NOT_REFRESH";
        case MessageId.ProtectedOrFrozenWPPrintWarning:
          return "CEM_NOT_REFRESH";
        case MessageId.TBLinkOver7250CharactersFreezeWarning:
          return "CEM_SHOW_TB_LINK";
        default:
          return string.Empty;
      }
    }

    public static int HandleError(
      MessageId messageId,
      MsgBoxStyle msgBoxStyle = MsgBoxStyle.OkOnly,
      string sAddiInfo = "",
      string sMsgBoxCaption = "",
      bool bShowCustomMessageBox = false,
      int iMessageBox = 3)
    {
      // The custom path ignores msgBoxStyle. The standard path ignores iMessageBox, whose default
      // of 3 selects the three-button delegate.
      return bShowCustomMessageBox ? ErrorHandler.DisplayCustomMessageBox(messageId, sAddiInfo, sMsgBoxCaption, iMessageBox) : ErrorHandler.DisplayMessageBox(messageId, msgBoxStyle, sAddiInfo, sMsgBoxCaption);
    }

    /// <summary>
    /// Named starting numbers of message code blocks, one per feature area, in ascending order with
    /// uneven gaps between them.
    /// </summary>
    public class DescriptionRange
    {
      public const int SystemMessage = 0;
      public const int COAGrouping = 51;
      public const int ColumnSetup = 201;
      public const int CreateTBReport = 301;
      public const int AddJournalEntry = 401;
      public const int JournalEntrySummary = 501;
      public const int WriteUpJournalEntry = 601;
      public const int CreateJournalEntryReport = 701;
      public const int CreateWriteUpReport = 801;
      public const int NameDateFunction = 901;
      public const int AccountOperations = 1001;
      public const int TickMark = 1201;
      public const int Refresh = 1301;
      public const int ImportTBWizard = 1401;
      public const int ImportConsolidateTB = 1501;
      public const int Property = 1601;
      public const int Refresh2 = 1701;
      public const int TBLink = 1801;
      public const int TrialBalance = 1901;
      public const int GeneralMessage = 2001;
      public const int NetIncomeQuickView = 2151;
      public const int WordMessage = 2580;
      public const int Consolidate = 2800;
      public const int Report = 3000;
      public const int FooterAndHeader = 3200;
      public const int MillerFootNote = 3400;
      public const int TBStateMgr = 3500;
      public const int DynaLinkQuikLink = 3601;
      public const int TBMatrix = 3701;
      public const int FreezeUnfreezeWorkpaper = 3801;
    }
  }
}
