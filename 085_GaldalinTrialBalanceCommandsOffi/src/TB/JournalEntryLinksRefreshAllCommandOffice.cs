/*
 * Refreshes every journal entry link in an Excel workpaper and then refreshes the workpaper itself
 * if that run committed new data. Validate runs before any context is opened and rejects
 * non-engagement workpapers and those in trash or conflict. A change is detected by comparing the
 * context TimeStamp before and after the refresh-all call.
 */
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.Commands.Office.WM;
using Galdalin.TrialBalance.Commands.TB;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Commands.Office.TB;

public static class JournalEntryLinksRefreshAllCommandOffice
{
    // - Lighter-weight validation that doesn't require opening TB services.
    private static void Validate(ICommandContext commandContext)
    {
        if (commandContext.NotEngagementWorkpaper)
        {
            throw new ErrorMessageException(MessageId.JournalEntryLinksRefreshAllWordRequEngagement);
        }

        if (commandContext.Workpaper.IsInTrashOrConflict)
        {
            throw new ErrorMessageException(MessageId.NoRefreshInRecoveryBinOrRestoreConflict);
        }
    }


    public static void Invoke(ICommandContextExcel commandContext)
    {
        Validate(commandContext);
        using (IContext context = Context.Instance)
        {
            // This snapshot is compared after the refresh-all call. If the timestamp is unchanged,
            // no workpaper refresh runs, even with auto-refresh on.
            var old = context.TimeStamp;

            JournalEntryLinksRefreshAllCommand.Invoke(commandContext);

            // - Refresh binder if new data was commited to the db during RefreshAll.
            if (old != context.TimeStamp && TBSettings.GetAutoRefresh())
            {
                WorkpaperRefreshCommandExcel.Invoke(commandContext, false, false, false);
            }
        }
    }
}
