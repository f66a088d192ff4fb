using System;
using System.Collections.Generic;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Commands.TB;
using Galdalin.TrialBalance.Infrastructure;
using Xunit;

// The trial balance dialogs of JournalEntryDetailsCommand.cs (quick view, column setup, TB link insert, journal entries,
// tax link status) as the add-ins call them, on an engagement that answers from tables.
public class JournalEntryDetailsCommandTests
{
    static ICommandContext Context(bool notEngagementWorkpaper, bool binderHasTrialBalance)
    {
        var trialBalance = StandIn.Of<IWorkpaperEntity>(new Dictionary<string, object> { { "IsTrialBalance", true } });
        var binder = StandIn.Of<IBinderEntity>(new Dictionary<string, object>
        {
            { "Workpapers", binderHasTrialBalance ? new List<IWorkpaperEntity> { trialBalance } : new List<IWorkpaperEntity>() },
        });
        return StandIn.Of<ICommandContext>(new Dictionary<string, object>
        {
            { "NotEngagementWorkpaper", notEngagementWorkpaper },
            { "Binder", binder },
            { "BinderGuid", (BinderGuid)"{0B0E8A39-3F0A-4F6E-9A0A-0C1D2E3F4A5B}" },
        });
    }

    // Each dialog asks first for an engagement workpaper, then for a binder holding a usable trial balance.
    [Theory]
    [InlineData("QuickView", true, true, MessageId._2030)]
    [InlineData("QuickView", false, false, MessageId.NoTBInBinder)]
    [InlineData("ColumnSetup", true, false, MessageId._2030)]
    [InlineData("ColumnSetup", false, false, MessageId.NoTBInBinder)]
    [InlineData("TBLinkInsert", true, true, MessageId._2030)]
    public void A_dialog_is_refused_by_the_first_failing_check(string command, bool notEngagementWorkpaper, bool binderHasTrialBalance, MessageId message)
    {
        var context = Context(notEngagementWorkpaper, binderHasTrialBalance);
        Action invoke = command == "QuickView" ? () => QuickViewCommand.Invoke(context)
            : command == "ColumnSetup" ? () => ColumnSetupCommand.ValidateContext(context)
            : (Action)(() => TBLinkInsertCommand.InvokeNonmodal(context, "", null, null));

        Assert.Equal(message.ToString(), Assert.Throws<ErrorMessageException>(invoke).Message);
    }

    [Fact]
    public void Column_setup_goes_no_further_than_the_licence_check_with_no_engagement_program_to_grant_it()
    {
        // Past the workpaper and binder checks the licence is asked of the engagement program, which is not running here.
        var e = Assert.ThrowsAny<Exception>(() => ColumnSetupCommand.ValidateContext(Context(false, true)));
        Assert.IsNotType<ErrorMessageException>(e);
        Assert.Contains("HasTBLicense", e.StackTrace);
    }

    [Fact]
    public void The_tax_link_status_is_set_by_the_engagement_program_which_is_not_running_here()
    {
        var e = Assert.ThrowsAny<Exception>(() => TBTaxLinkStatusCommand.SetDynaLinkStatus("{0B0E8A39-3F0A-4F6E-9A0A-0C1D2E3F4A5B}", "{5A4F3E2D-1C0B-4A9A-8E6F-7A6B5C4D3E2F}", true));
        Assert.Contains("AutoAppProxy", e.StackTrace);
    }
}
