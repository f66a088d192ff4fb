using System;
using System.Collections.Generic;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.Commands.Office.TB;
using Galdalin.TrialBalance.Commands.Office.WM;
using Galdalin.TrialBalance.Infrastructure;
using Excel = Microsoft.Office.Interop.Excel;
using Word = Microsoft.Office.Interop.Word;
using Xunit;

// What Excel's selection and active sheet answer late-bound.
public class SelectionStandIn { public int Count { get; set; } }
/// <summary>
/// ProtectContents is always true, so this sheet reads as protected. Every other state leaves
/// ActiveSheet null.
/// </summary>
public class ProtectedSheetStandIn { public bool ProtectContents { get { return true; } } }

// The Excel and Word entry points of the trial balance dialogs (journal entries, write-up journal entries, quick
// view, column setup, TB link replace, name and date insert): the checks each makes before 035's command runs.
public class TrialBalanceDialogCommandsOfficeTests
{
    /// <summary>
    /// Each state changes one answer. The rest stay ordinary: a workpaper in an engagement, not in
    /// trash, one cell selected, a workbook open and no protected sheet.
    /// </summary>
    static T Context<T>(string state)
    {
        var workpaper = StandIn.Of<IWorkpaperEntity>(new Dictionary<string, object>
        {
            { "IsInTrashOrConflict", state == "in trash" },
            { "IsTrialBalance", state == "trial balance" },
        });
        return StandIn.Of<T>(new Dictionary<string, object>
        {
            { "NotEngagementWorkpaper", state == "outside engagement" },
            { "AvailableOnlyInEngagement", state == "outside engagement" },
            { "IsWorkpaper", state != "no workpaper" },
            { "Workpaper", workpaper },
            { "Workbook", state == "no workbook" ? null : StandIn.Of<Excel._Workbook>() },
            { "ExcelApp", StandIn.Of<Excel._Application>(new Dictionary<string, object>
                {
                    { "Selection", new SelectionStandIn { Count = state == "two cells" ? 2 : 1 } },
                    { "ActiveWorkbook", StandIn.Of<Excel.Workbook>(new Dictionary<string, object> { { "ActiveSheet", state == "protected sheet" ? new ProtectedSheetStandIn() : null } }) },
                }) },
            { "WordApp", StandIn.Of<Word._Application>(new Dictionary<string, object> { { "System", StandIn.Of<Word.WordSystem>() } }) },
        });
    }

    /// <summary>
    /// The same state can lead to different messages by command. For example, "outside engagement"
    /// gives WritingupJournalEntryDetailsErrorGeneric for the Word write-up command.
    /// </summary>
    [Theory]
    [InlineData("JournalEntryDetails Excel", "outside engagement", MessageId.TrialBalanceCommandWorkbookMustBeEngagementWorkpaper)]
    [InlineData("JournalEntryDetails Excel", "in trash", MessageId.CannotPerformThisActionInWorkpaperInAttic)]
    [InlineData("JournalEntryDetails link add", "two cells", MessageId.ErrorAddingJournalDescriptionMultipleCellsNotSupported)]
    [InlineData("WriteupJournalEntryDetails Excel", "no workbook", MessageId.ExcelWorkbookNotOpen)]
    [InlineData("WriteupJournalEntryDetails Word", "outside engagement", MessageId.WritingupJournalEntryDetailsErrorGeneric)]
    [InlineData("QuickView Excel", "outside engagement", MessageId.TrialBalanceCommandWorkbookMustBeEngagementWorkpaper)]
    [InlineData("QuickView Word", "in trash", MessageId.CannotPerformThisActionInWorkpaperInAttic)]
    [InlineData("ColumnSetup Word", "in trash", MessageId.CannotPerformThisActionInWorkpaperInAttic)]
    [InlineData("TBLinkReplace Excel", "protected sheet", MessageId.NotPossibleWorkbookProtected)]
    [InlineData("NameDateInsert Excel", "trial balance", MessageId.CommandDisabledInNonEngagementWorkpaper)]
    [InlineData("NameDateInsert Word", "no workpaper", MessageId.CommandDisabledInNonWorkpapers)]
    public void A_command_is_refused_before_its_dialog_opens(string command, string state, MessageId message)
    {
        // Both contexts come from the same state, and each command uses the one for its
        // application.
        var excel = Context<ICommandContextExcel>(state);
        var word = Context<ICommandContextWord>(state);
        var commands = new Dictionary<string, Action>
        {
            { "JournalEntryDetails Excel", () => JournalEntryDetailsCommandOffice.Invoke(excel) },
            { "JournalEntryDetails link add", () => JournalEntryDetailsCommandOffice.InvokeLinkAdd(excel) },
            { "WriteupJournalEntryDetails Excel", () => WriteupJournalEntryDetailsCommandOffice.Invoke(excel) },
            { "WriteupJournalEntryDetails Word", () => WriteupJournalEntryDetailsCommandOffice.Invoke(word) },
            { "QuickView Excel", () => QuickViewCommandOffice.Invoke(excel) },
            { "QuickView Word", () => QuickViewCommandOffice.Invoke(word) },
            { "ColumnSetup Word", () => ColumnSetupCommandOffice.Invoke(word) },
            { "TBLinkReplace Excel", () => TBLinkReplaceCommandOffice.Invoke(excel) },
            { "NameDateInsert Excel", () => NameDateInsertCommandExcel.Invoke(excel, "CYEDATE", 0) },
            { "NameDateInsert Word", () => NameDateInsertCommandWord.Invoke(word, "CYEDATE", 0) },
        };

        // The refusal is thrown as ErrorMessageException, whose message is the MessageId's name.
        Assert.Equal(message.ToString(), Assert.Throws<ErrorMessageException>(commands[command]).Message);
    }
}
