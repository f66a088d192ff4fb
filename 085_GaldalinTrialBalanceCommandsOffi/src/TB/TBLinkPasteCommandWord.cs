/*
 * Pastes a trial-balance link into the active Word document. Invoke resets the cursor, runs
 * InvokeInternal through TBStateMgr under the TBLinkUpdate process, then returns focus to the Word
 * window. InvokeInternal runs Validate, where a false result ends the command silently and
 * blocking conditions throw ErrorMessageException. It then checks the paste and hands InvokePaste
 * to the orchestrator as a callback. That callback builds its own command context and passes the
 * TBLinkInsertRequest to TBLinkPasteActionWord.
 */
using Microsoft.Office.Interop.Word;
using Microsoft.VisualBasic;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL.Office.TBLink;
using Galdalin.TrialBalance.BL.Office.Word;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.BL.TBLink;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.MVP.PasteTBLink;
using System;

namespace Galdalin.TrialBalance.Commands.Office.TB
{
 public static class TBLinkPasteCommandWord
 {
  public static void Invoke(ICommandContextWord commandContext)
  {
   try
   {
    commandContext.WordApp.System.Cursor = WdCursorType.wdCursorNormal;

    // Validation and pasting run inside the callback, so they happen within the state manager's
    // handling of TBProcess.TBLinkUpdate.
    TBStateMgr.Run(commandContext, TBProcess.TBLinkUpdate, () => InvokeInternal(commandContext));

    // Focus is restored only after Run returns normally; when an exception propagates, this line
    // is skipped.
    commandContext.WordApp.ActiveWindow.SetFocus();
   }
   catch (Exception e)
   {
    throw;
   }
  }

  static void InvokeInternal(ICommandContextWord commandContext)
  {
   try
   {
    // A false result means the selection is not a valid KT or KC target, so nothing is pasted and
    // no message is raised here.
    if (Validate(commandContext))
    {
     CopyPasteTBLink copyPasteTBLink = new CopyPasteTBLink();
     copyPasteTBLink.ValidatePaste(commandContext);

     TBLinkPasteWordOrchestrator pasteWordOrchestrator = new TBLinkPasteWordOrchestrator(commandContext);
     // InvokePaste is passed as a method group; the orchestrator decides whether and with which
     // request it is called.
     pasteWordOrchestrator.Run(InvokePaste);
    }
   }
   catch (Exception e)
   {
    throw;
   }
  }

  static bool Validate(ICommandContextWord commandContext)
  {
   try
   {
    // Checks run in order and the first failing one decides the message. For example, a frozen
    // workpaper without a TB license reports the license message.
    if (commandContext.AvailableOnlyInEngagement)
    {
     throw new ErrorMessageException(MessageId.CommandAvailableOnlyInEngagement);
    }

    if (commandContext.Workpaper.IsInTrashOrConflict)
    {
     throw new ErrorMessageException(MessageId.CommandNotAllowedOnTrashWorkpaperFile, MsgBoxStyle.Critical);
    }

    if (!LicenseEntityQueries.HasTBLicense())
    {
     throw new ErrorMessageException(MessageId.CommandNotAllowedWithoutTBLicense);
    }

    if (!commandContext.Binder.HasTrialBalanceNotInTrashOrConflict())
    {
     throw new ErrorMessageException(MessageId.NoTrialBalanceOnBinder, MsgBoxStyle.Critical);
    }

    // Unlike the checks above, the KT and KC selection checks return false instead of throwing,
    // and each passes 5 to the macro runner.
    if (commandContext.Workpaper.IsKTWorkpaper &&
      !WordExternalMacroRunner.IsSelectionValidTargetKT(commandContext.WordApp, 5))
    {
     return false;
    }

    if (commandContext.Workpaper.WorkpaperType == WorkpaperType.KCWorkpaper &&
      !WordExternalMacroRunner.IsSelectionValidTargetKC(commandContext.WordApp, 5))
    {
     return false;
    }

    if (commandContext.Workpaper.IsFrozen ||
      commandContext.Document.ProtectionType == WdProtectionType.wdAllowOnlyComments)
    {
     throw new ErrorMessageException(MessageId.CommandNotAvailableForFrozenWorkpaper, MsgBoxStyle.Critical);
    }

    // The protection scope is opened only to probe protection. A Failed status is reported as the
    // frozen-workpaper message, and the scope is disposed when the using block ends.
    ProtectionStatus protectionStatus = default(ProtectionStatus);
    using (ScopeWordProtection scopeWordProtection = new ScopeWordProtection(commandContext.Document, out protectionStatus, false))
    {
     if (protectionStatus == ProtectionStatus.Failed)
     {
      throw new ErrorMessageException(MessageId.CommandNotAvailableForFrozenWorkpaper, MsgBoxStyle.Critical);
     }
    }

    return true;
   }
   catch (Exception ex)
   {
    throw;
   }
  }

  static void InvokePaste(TBLinkInsertRequest request)
  {
   try
   {
    // A fresh context is built from WordInProcGlobals.WordApp with Tool origin and the TBLinkPaste
    // id instead of using Invoke's context, which this callback does not receive.
    ICommandContextWord commandContext = CommandContextWord.CreateInstance(WordInProcGlobals.WordApp, CommandOrigin.Tool, CommandId.TBLinkPaste);

    TBLinkPasteActionWord pasteActionWord = new TBLinkPasteActionWord(commandContext, request);
    pasteActionWord.Paste();
   }
   catch (Exception e)
   {
    throw;
   }
  }
 }
}
