/*
 * Exposes binder and client information lookups to COM callers under a fixed ProgId and Guid.
 * Creating an instance first runs the facade assembly startup. Each method then runs its lookup
 * inside ApplicationEntryPoint.Invoke with string.Empty as the second argument, and casts the
 * caller's integer index to the matching enum.
 */
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Commands.Office.Queries;
using Galdalin.TrialBalance.Commands.Queries;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;
using Microsoft.Office.Interop.Excel;
using System;
using System.Runtime.InteropServices;
using BinderGuid = Galdalin.TrialBalance.Infrastructure.BinderGuid;
using WorkpaperGuid = Galdalin.TrialBalance.Infrastructure.WorkpaperGuid;

namespace Galdalin.TrialBalance.Facade.LegacyCom.fensaTiaBase
{
  [ProgId("fensaTiaBase.AoFirmAndClient")]
  [Guid("39269D4C-AF44-4024-97F9-A8DB03DF5C10")]
  [ClassInterface(ClassInterfaceType.AutoDual)]
  [ComVisible(true)]
  public class AoFirmAndClient_ComFacade
  {
    /// <summary>
    /// COM creates the object through this parameterless constructor, so startup runs before any
    /// method can be called.
    /// </summary>
    public AoFirmAndClient_ComFacade()
    {
      Config.FacadeAssemblyStartup.Instance.Start();
    }

    public string binderinfo(string binderGuid,int binderInfoIndex)
    {
      return ApplicationEntryPoint.Invoke(() =>
      {
        // The context is disposed when the using block ends, after GetInfo has produced its
        // string.
        using(IContext context = TrialBalance.BL.Context.Instance)
        {
          IBinderEntity binder = context.GetBinder(binderGuid);
          // A guid that yields no binder gives string.Empty instead of calling GetInfo on null.
          return (binder != null) ? binder.GetInfo((BinderInfoIndex)binderInfoIndex) : string.Empty;
        }
      }, string.Empty);
    }
    public string CLIENTINFO(string binderGuid,int clientInfoIndex)
    {
      // Unlike binderinfo, this opens no context and passes the lookup straight to AutoAppProxy.
      return ApplicationEntryPoint.Invoke(()=>AutoAppProxy.GetClientInfo(binderGuid, (ClientInfoIndex)clientInfoIndex), string.Empty);
    }


  }
}
