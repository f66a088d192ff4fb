using System;
using Galdalin.Engagement.Common;
using Galdalin.TrialBalance.Facade.LegacyCom;
using Galdalin.TrialBalance.Facade.LegacyCom.fensaTiaBase;
using Galdalin.TrialBalance.Infrastructure;
using Xunit;

public class LegacyComFacadeTests
{
    // The same install folder as the other facade tests: the AOPTX data context reads its path once per process.
    public LegacyComFacadeTests() { OfficeFacadeEntryTests.SetInstallFolder(); }

    // Created as its COM callers create it: the constructor starts the trial balance code (FacadeAssemblyStartup and
    // the parts it starts, which set the context container the calls run in); the call answers the install folder the
    // registry holds, or, with none there, its empty fallback once the context stops at the AOPTX database path (and the
    // facade shows that failure, which is closed here).
    [Fact]
    public void The_option_facade_starts_the_trial_balance_code_and_answers_the_install_folder()
    {
        var facade = new AoOption_ComFacade();
        Assert.NotNull(DelegateInstances.ContextContainerInstanceGetter);
        string appPath = null;
        OfficeFacadeEntryTests.Closing(() => appPath = facade.AppPath);
        Assert.Equal(WmRegistryLocalMachine.ApplicationPath ?? string.Empty, appPath);
    }

    // The legacy locations and processes go to the .NET enums and back by name, as the state manager facade hands
    // them over; each one comes back as itself.
    [Fact]
    public void Legacy_locations_and_processes_survive_the_round_trip()
    {
        foreach (EnumTBLocation location in Enum.GetValues(typeof(EnumTBLocation)))
            Assert.Equal(location, location.ConvertEnumSafely().ConvertEnumSafely());
        foreach (EnumTBProcess process in Enum.GetValues(typeof(EnumTBProcess)))
            Assert.Equal(process, process.ConvertEnumSafely().ConvertEnumSafely());
    }
}
