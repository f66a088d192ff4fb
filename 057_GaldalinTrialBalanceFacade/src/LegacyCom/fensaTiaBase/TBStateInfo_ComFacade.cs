/*
 * Exposes a trial-balance state (location, process and binder GUID) to COM clients by wrapping a
 * TBStateInfo and converting its enum values to and from the COM-visible enum types.
 */
using System.Runtime.InteropServices;
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.Facade.Config;

namespace Galdalin.TrialBalance.Facade.LegacyCom.fensaTiaBase;

[ProgId("fensaTiaBase.TBStateInfo")]
[Guid("EA58759F-3CEA-4B2C-BA90-A044780B3E63")]
[ClassInterface(ClassInterfaceType.AutoDual)]
[ComVisible(true)]
public class TBStateInfo_ComFacade
{
    private TBStateInfo _tbStateInfo;

    /// <summary>
    /// COM clients create this class directly, so the constructor runs the facade startup itself;
    /// later calls find startup already done.
    /// </summary>
    public TBStateInfo_ComFacade()
    {
        ((IStartup2)FacadeAssemblyStartup.Instance).Start();
        _tbStateInfo = new TBStateInfo();
    }

    public EnumTBLocation eTBLocation
    {
        get => EnumConverter.ConvertEnumSafely(_tbStateInfo.eTBLocation);
        set => _tbStateInfo.eTBLocation = EnumConverter.ConvertEnumSafely(value);
    }

    public EnumTBProcess eTBProcess
    {
        get => EnumConverter.ConvertEnumSafely(_tbStateInfo.eTBProcess);
        set => _tbStateInfo.eTBProcess = EnumConverter.ConvertEnumSafely(value);
    }

    public string BinderGuid
    {
        get => _tbStateInfo.binderGuid;
        set => _tbStateInfo.binderGuid = value;
    }

    /// <summary>
    /// Replaces the wrapped state and discards the one made in the constructor;
    /// TBStateMgr_ComFacade uses it to return a found state.
    /// </summary>
    internal void Set(TBStateInfo info) => _tbStateInfo = info;
}
