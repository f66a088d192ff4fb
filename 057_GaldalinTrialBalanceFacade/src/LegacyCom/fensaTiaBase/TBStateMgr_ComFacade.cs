/*
 * Exposes TBStateMgr to COM clients. Each public method runs its work through
 * ApplicationEntryPoint.Invoke, converts COM enum values with EnumConverter and wraps returned
 * states in TBStateInfo_ComFacade. The wrapped manager is created only after the facade startup
 * has run, and it is released through Dispose.
 */
using System;
using System.Runtime.InteropServices;
using LanteLio.RefactoringTask;
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.Facade.Config;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Facade.LegacyCom.fensaTiaBase;

[ProgId("fensaTiaBase.TBStateMgr")]
[Guid("3C3C372E-9C73-41C0-9806-C28B19130EE0")]
[ClassInterface(ClassInterfaceType.AutoDual)]
[ComVisible(true)]
[DoAsDescribed("Dispose from WM")]
public class TBStateMgr_ComFacade : IDisposable
{
    /// <summary>
    /// Releases the wrapped manager; SuppressFinalize follows the standard dispose pattern.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    private readonly TBStateMgr _tbStateMgr;
    private bool _disposed;

    public TBStateMgr_ComFacade()
    {
        ((IStartup2)FacadeAssemblyStartup.Instance).Start();
        _tbStateMgr = new TBStateMgr();
    }

    /// <summary>
    /// Implementation of the Dispose pattern.
    /// </summary>
    /// <param name="bIgnored">Unused parameter</param>
    protected virtual void Dispose(bool bIgnored)

    {
        // The flag makes every Dispose call after the first do nothing.
        if (!_disposed)
        {
            _tbStateMgr?.Dispose();
            _disposed = true;
        }
    }

    [ComVisible(true)]
    public bool RemoveTBStateFile() =>
        ApplicationEntryPoint.Invoke(() => _tbStateMgr.RemoveTBStateFile(), false,
            ConfigurableExceptionHandler.Show.Always, ConfigurableExceptionHandler.Rethrow.Always, 2);

    /// <summary>
    /// Passes string.Empty and Rethrow.Never, while the other two methods pass Rethrow.Always.
    /// </summary>
    [ComVisible(true)]
    public string GetErrorMessage(EnumTBProcess eTBProcess) =>
        ApplicationEntryPoint.Invoke(() => TBStateMgr.GetErrorMessage(
                EnumConverter.ConvertEnumSafely(eTBProcess)),
            string.Empty,
            ConfigurableExceptionHandler.Show.Always, ConfigurableExceptionHandler.Rethrow.Never, 2);

    [ComVisible(true)]
    public TBStateInfo_ComFacade GetTBProcessPreventReqProcessToRun(EnumTBLocation eReqLocation,
        EnumTBProcess eReqProcess, string binderGuid)
    {
        var ret = ApplicationEntryPoint.Invoke(() =>
        {
            // The new facade's constructor calls Start again, which returns at once because
            // startup has already run; Set then replaces its own TBStateInfo with the state that
            // was found.
            TBStateInfo_ComFacade rets = new TBStateInfo_ComFacade();
            var st = _tbStateMgr.FindTBStateWhichPreventsRequest(
                EnumConverter.ConvertEnumSafely(eReqLocation),
                EnumConverter.ConvertEnumSafely(eReqProcess),
                binderGuid);
            rets.Set(st);
            return rets;
        }, null,
            ConfigurableExceptionHandler.Show.Always, ConfigurableExceptionHandler.Rethrow.Always, 2);
        return ret;
    }
}
