using System;
using System.Collections.Generic;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Infrastructure.Enums;
using Galdalin.TrialBalance.Commands.TB;
using Galdalin.TrialBalance.Infrastructure;
using Xunit;

// The consolidate job as the add-ins and the legacy COM facade start it: 035's ConsolidateCommand opens the dialog (129's
// ConsolidateOrchestrator) only for a binder that holds a consolidated trial balance outside the trash.
public class ConsolidateCommandTests
{
    static IWorkpaperEntity Workpaper(WorkpaperType type, bool inTrash) =>
        StandIn.Of<IWorkpaperEntity>(new Dictionary<string, object> { { "WorkpaperType", type }, { "IsInTrashOrConflict", inTrash } });

    [Fact]
    public void A_binder_without_a_usable_consolidated_trial_balance_is_refused_before_the_dialog()
    {
        // A plain trial balance and a consolidated one in the trash: neither can be consolidated into.
        var binder = StandIn.Of<IBinderEntity>(new Dictionary<string, object>
        {
            { "Workpapers", new List<IWorkpaperEntity> { Workpaper(WorkpaperType.TrialBalance, false), Workpaper(WorkpaperType.ConsolTrialBalance, true) } },
        });
        var context = StandIn.Of<ICommandContext>(new Dictionary<string, object> { { "Binder", binder } });

        // The exception manager aspect that would turn this into a false return is not woven in this build.
        var e = Assert.Throws<ErrorMessageException>(() => ConsolidateCommand.Invoke(context));
        Assert.Equal(MessageId.ConsolidatedTrialBalancesNeeded.ToString(), e.Message);
    }
}
