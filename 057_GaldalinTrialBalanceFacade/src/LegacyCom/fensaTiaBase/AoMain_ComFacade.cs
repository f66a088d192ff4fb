/*
 * Exposes general engagement queries to COM callers: whether the application is running, binder
 * and workpaper guids read from an Excel workbook, trial balance guids and info, user and computer
 * details, and guid checks. Most methods pass their arguments on to a query class inside
 * ApplicationEntryPoint.Invoke. Methods with boolean answers pass false alongside the query, and
 * methods with string answers pass string.Empty. The constructor runs the facade assembly startup
 * first, so each instance is set up before its methods are called.
 */
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.Commands.Office.Queries;
using Galdalin.TrialBalance.Commands.Queries;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;
using System;
using System.Runtime.InteropServices;
using Excel = Microsoft.Office.Interop.Excel;

namespace Galdalin.TrialBalance.Facade.LegacyCom.fensaTiaBase
{
  /// <summary> Performs general tasks related to the production release of fensaTia&#174;. For instance, this class exposes a method that returns information about the Microsoft Excel&#174; workbook location and identity, which can be used to configure a macro that launches fensaTia&#174; from an Excel spreadsheet. </summary>
  [ProgId("fensaTiaBase.AoMain")]
  [Guid("0FD71253-5329-4639-B40D-4465AA9AA4A6")]
  [ClassInterface(ClassInterfaceType.AutoDual)]
  [ComVisible(true)]
  public class AoMain_ComFacade
  {
    public AoMain_ComFacade()
    {
      Config.FacadeAssemblyStartup.Instance.Start();
    }


    public bool IsFensatiaRunning()
    {
      // The query takes no arguments, so it is passed as a method group instead of a lambda.
      return ApplicationEntryPoint.Invoke(EngagementAppQuery.InvokeIsFensatiaRunning, false);
    }

    public string GetProjGUID(Excel.Workbook workbook)
    {
      // Reads the binder guid from the given workbook; GetWBUID below does the same for the
      // workpaper guid.
      return ApplicationEntryPoint.Invoke(()=> EngagementAppQueryExcel.InvokeGetBinderGuid(workbook), string.Empty);
    }

    public string GetWBUID(Excel.Workbook workbook)
    {
      return ApplicationEntryPoint.Invoke(() => EngagementAppQueryExcel.InvokeGetWorkpaperGuid(workbook), string.Empty);
    }

    public bool IsCarbon(string binderGuid,string workpaperGuid)
    {
      // Builds a legacy COM command context from the two guids, with an unknown host process, no
      // command and the workpaper location, and hands it to InvokeIsCarbon.
      return ApplicationEntryPoint.Invoke(()=> EngagementAppQuery.InvokeIsCarbon(CommandContextLegacyCom.CreateInstance(HostProcessType.Unknown, CommandId.None, binderGuid, workpaperGuid, TBLocation.Workpaper)), false);
    }

    public string GetCurrentUserDocPath()
    {
      return ApplicationEntryPoint.Invoke(EngagementAppQuery.InvokeGetCurrentUserDocPath, string.Empty);
    }
    


    public string GetLogonComputerName()
    {
      // The name comes from the logon SQL computer name query.
      return ApplicationEntryPoint.Invoke(EngagementAppQuery.InvokeGetLogonSqlComputerName, string.Empty);
    }

    public bool IsWPInConflic(string binderGuid,string workpaperGuid)
    {
      return ApplicationEntryPoint.Invoke(()=> EngagementAppQuery.InvokeIsWorkpaperInConflict(binderGuid, workpaperGuid), false);
    }

    /// <summary>
    /// The optional obsolete parameter is never passed to the query; only the binder and workpaper
    /// guids are used.
    /// </summary>
    public string GetTrialBalanceGUID(string binderGuid, string workpaperGuid, string obsolete = "")
    {
      return ApplicationEntryPoint.Invoke(()=> EngagementAppQuery.InvokeGetTrialBalanceGuid(binderGuid, workpaperGuid), string.Empty);
    }

    /// <summary>
    /// trialBalanceGuid is likewise optional and unused, so the result depends only on the binder
    /// and workpaper guids.
    /// </summary>
    public string GetTrialBalanceGUIDFromLists(string binderGuid, string workpaperGuid, string trialBalanceGuid = "")
    {
      return ApplicationEntryPoint.Invoke(()=> EngagementAppQuery.InvokeGetTrialBalanceGuidFromLists(binderGuid, workpaperGuid), string.Empty);
    }
    public bool IsValidGuid(string guidAsString)
    {
      return ApplicationEntryPoint.Invoke(()=> EngagementAppQuery.InvokeIsValidGuid(guidAsString), false);
    }

    public string GetTBInfo(string binderGuid,string trialBalanceGuid,int eInfoWanted)
    {
      // eInfoWanted is cast to TrialBalanceInfoIndex with no range check before GetTBInfo receives
      // it.
      return ApplicationEntryPoint.Invoke(()=> TrialBalanceEntityQueries.GetTBInfo(binderGuid, trialBalanceGuid, (TrialBalanceInfoIndex)eInfoWanted), string.Empty);
    }

  }
}
