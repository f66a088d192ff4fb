/*
 * Exposes trial-balance and binder queries to Excel VBA as a COM object through an auto-dual class
 * interface. Each public method wraps one WMEX query in a lambda and runs it through
 * ApplicationEntryPoint.Invoke. Invoke also receives a fallback value and options to show errors,
 * not rethrow them, and use a context container. The fallbacks are an empty string, null, or
 * DateTime.FromOADate(0), which is the OLE Automation date epoch, 30 December 1899. Most queries
 * take a command context from CreateCommandContext, keyed by a CommandId and, for binder queries,
 * by the workbook's full name.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using PostSharp.Patterns.Diagnostics;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.Commands.Internal;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI;
using Galdalin.TrialBalance.Commands.Office;
using WMEX = Galdalin.TrialBalance.Commands.Office.WM.NameDateQueryExcel_NOT_YET_REFACTORED;
using Galdalin.TrialBalance.BL.Office;

namespace Galdalin.TrialBalance.Facade
{
  [ComVisible(true)]
  [ProgId("Galdalin.Engagement.Excel.DllFacade")]
  [Guid("54100B56-EFED-43E2-80FA-4539766755D1")]
  [ClassInterface(ClassInterfaceType.AutoDual)]
  public partial class ExcelVbaFacade
  {
    /// <summary>
    /// Passed to the Invoke calls as the frame count; it stays zero because each facade method
    /// calls Invoke directly.
    /// </summary>
    private const int SkipFrames = 0;
    private readonly Type _reflectionTarget = typeof(ExcelVbaFacade);

    /// <summary>
    /// Runs InternalCommand.ReleaseGlobalInstances through the non-generic Invoke overload, so
    /// nothing is returned to VBA and no fallback value is needed.
    /// </summary>
    public void ReleaseAllRefs()
    {
      ApplicationEntryPoint.Invoke(
      () => InternalCommand.ReleaseGlobalInstances(),
      SkipFrames
      );
    }

    #region QueryNameDate Methods

    /// <summary>
    /// Passes -1 as the period where the Prior methods pass the caller's period, and returns an
    /// empty string when Invoke falls back.
    /// </summary>
    public string QueryNameDateLinkAsString(string fieldName)
    {
      return ApplicationEntryPoint.Invoke<string>(() => WMEX.InvokeQueryAsString(CreateCommandContext(CommandId.QueryXpLFLinkedNameDate), fieldName, -1), string.Empty,
          show: ConfigurableExceptionHandler.Show.Yes,
          rethrow: ConfigurableExceptionHandler.Rethrow.No,
          usingContextContainer: ApplicationEntryPoint.UsingContextContainer.Yes,
          skipFrames: SkipFrames);
    }


    /// <summary>
    /// Runs the same string query as QueryNameDateLinkAsString, but returns it as object with a
    /// null fallback. VBA can therefore tell a failed query apart from a genuinely empty value.
    /// </summary>
    public object QueryNameDateLinkAsVariant(string fieldName)
    {
      return ApplicationEntryPoint.Invoke<string>(() => WMEX.InvokeQueryAsString(CreateCommandContext(CommandId.QueryXpLFLinkedNameDate), fieldName, -1), null,
          show: ConfigurableExceptionHandler.Show.Yes,
          rethrow: ConfigurableExceptionHandler.Rethrow.No,
          usingContextContainer: ApplicationEntryPoint.UsingContextContainer.Yes,
          skipFrames: SkipFrames);
    }

    /// <summary>
    /// Typed as DateTime, so the fallback must be a real date; FromOADate(0) gives the epoch date,
    /// which callers can test for.
    /// </summary>
    public DateTime QueryNameDateLinkAsDateTime(string fieldName)
    {
      return ApplicationEntryPoint.Invoke<DateTime>(() => WMEX.InvokeQueryAsDateTime(CreateCommandContext(CommandId.QueryXpLFLinkedNameDate), fieldName, -1), DateTime.FromOADate(0),
          show: ConfigurableExceptionHandler.Show.Yes,
          rethrow: ConfigurableExceptionHandler.Rethrow.No,
          usingContextContainer: ApplicationEntryPoint.UsingContextContainer.Yes,
          skipFrames: SkipFrames);
    }

    /// <summary>
    /// Uses the variant form of the query with the caller's period. Invoke is typed as object, so
    /// whatever the query yields reaches VBA unconverted, with null on fallback.
    /// </summary>
    public object QueryNameDatePriorLinkAsVariant(string fieldName, int period)
    {
      return ApplicationEntryPoint.Invoke<object>(() => WMEX.InvokeQueryAsVariant(CreateCommandContext(CommandId.QueryXpLFLinkedNameDate), fieldName, period), null,
          show: ConfigurableExceptionHandler.Show.Yes,
          rethrow: ConfigurableExceptionHandler.Rethrow.No,
          usingContextContainer: ApplicationEntryPoint.UsingContextContainer.Yes,
          skipFrames: SkipFrames);
    }

    /// <summary>
    /// Runs the DateTime query, then boxes the result into object for VBA; on fallback VBA receives
    /// the epoch date, not null.
    /// </summary>
    public object QueryNameDatePriorLinkAsDateTime(string fieldName, int period)
    {
      return ApplicationEntryPoint.Invoke<DateTime>(() => WMEX.InvokeQueryAsDateTime(CreateCommandContext(CommandId.QueryXpLFLinkedNameDate), fieldName, period), DateTime.FromOADate(0),
         show: ConfigurableExceptionHandler.Show.Yes,
          rethrow: ConfigurableExceptionHandler.Rethrow.No,
          usingContextContainer: ApplicationEntryPoint.UsingContextContainer.Yes,
          skipFrames: SkipFrames);
    }

    #endregion

    #region WorkbookLabel methods

    /// <summary>
    /// The workbook's full name goes into the command context, so the query is resolved against
    /// that workbook. The return type is object, but Invoke is typed string, so the fallback is an
    /// empty string.
    /// </summary>
    public object BinderID(string workbookFullName)
    {
      return ApplicationEntryPoint.Invoke<string>(() => WMEX.BinderID(CreateCommandContext(CommandId.QueryXpLFBinderID, workbookFullName)), string.Empty,
          show: ConfigurableExceptionHandler.Show.Yes,
          rethrow: ConfigurableExceptionHandler.Rethrow.No,
          usingContextContainer: ApplicationEntryPoint.UsingContextContainer.Yes,
          skipFrames: SkipFrames);
    }

    /// <summary>
    /// Follows the same pattern as BinderID: an object return carrying a string result, with an
    /// empty-string fallback.
    /// </summary>
    public object BinderName(string workbookFullName)
    {
      return ApplicationEntryPoint.Invoke<string>(() => WMEX.BinderName(CreateCommandContext(CommandId.QueryXpLFBinderName, workbookFullName)), string.Empty,
         show: ConfigurableExceptionHandler.Show.Yes,
          rethrow: ConfigurableExceptionHandler.Rethrow.No,
          usingContextContainer: ApplicationEntryPoint.UsingContextContainer.Yes,
          skipFrames: SkipFrames);
    }

    /// <summary>
    /// Returns the binder description as a string for the named workbook, with an empty-string
    /// fallback.
    /// </summary>
    public string BinderDesc(string workbookFullName)
    {
      return ApplicationEntryPoint.Invoke<string>(() => WMEX.BinderDesc(CreateCommandContext(CommandId.QueryXpLFBinderDesc, workbookFullName)), string.Empty,
          show: ConfigurableExceptionHandler.Show.Yes,
          rethrow: ConfigurableExceptionHandler.Rethrow.No,
          usingContextContainer: ApplicationEntryPoint.UsingContextContainer.Yes, skipFrames: SkipFrames);
    }

    /// <summary>
    /// Returns a typed DateTime, so a failed query yields the OLE epoch date rather than an empty
    /// value.
    /// </summary>
    public DateTime BinderDelivDT(string workbookFullName)
    {
      return ApplicationEntryPoint.Invoke<DateTime>(() => WMEX.BinderDelivDT(CreateCommandContext(CommandId.QueryXpLFBinderDelivDT, workbookFullName)), DateTime.FromOADate(0),
         show: ConfigurableExceptionHandler.Show.Yes,
          rethrow: ConfigurableExceptionHandler.Rethrow.No,
          usingContextContainer: ApplicationEntryPoint.UsingContextContainer.Yes,
          skipFrames: SkipFrames);
    }

    /// <summary>
    /// Returns the year-end value as a string, not a DateTime, so the fallback is an empty string.
    /// </summary>
    public string BinderYEDate(string workbookFullName)
    {
      return ApplicationEntryPoint.Invoke<string>(() => WMEX.BinderYEDate(CreateCommandContext(CommandId.QueryXpLFBinderYEDate, workbookFullName)), string.Empty,
         show: ConfigurableExceptionHandler.Show.Yes,
          rethrow: ConfigurableExceptionHandler.Rethrow.No,
          usingContextContainer: ApplicationEntryPoint.UsingContextContainer.Yes,
          skipFrames: SkipFrames);
    }

    /// <summary>
    /// Queries under CommandId.QueryXpLFBinderPDSeq and returns the string result, with an
    /// empty-string fallback.
    /// </summary>
    public string BinderPDSeq(string workbookFullName)
    {
      return ApplicationEntryPoint.Invoke<string>(() => WMEX.BinderPDSeq(CreateCommandContext(CommandId.QueryXpLFBinderPDSeq, workbookFullName)), string.Empty,
         show: ConfigurableExceptionHandler.Show.Yes,
          rethrow: ConfigurableExceptionHandler.Rethrow.No,
          usingContextContainer: ApplicationEntryPoint.UsingContextContainer.Yes,
          skipFrames: SkipFrames);
    }

    /// <summary>
    /// Queries under CommandId.QueryXpLFBinderCY for the named workbook and returns the string
    /// result.
    /// </summary>
    public string CY(string workbookFullName)
    {
      return ApplicationEntryPoint.Invoke<string>(() => WMEX.CY(CreateCommandContext(CommandId.QueryXpLFBinderCY, workbookFullName)), string.Empty,
         show: ConfigurableExceptionHandler.Show.Yes,
          rethrow: ConfigurableExceptionHandler.Rethrow.No,
          usingContextContainer: ApplicationEntryPoint.UsingContextContainer.Yes,
          skipFrames: SkipFrames);
    }

    /// <summary>
    /// Unlike the other binder queries, this calls WMEX.PYEDATE with the workbook name and Ith
    /// directly, with no command context. Convert.ToDateTime runs inside the lambda, so a failed
    /// conversion is handled by Invoke like a failed query; the result is then boxed into object.
    /// </summary>
    public object PYEDATE(string workbookFullName, int Ith)
    {
      return ApplicationEntryPoint.Invoke<DateTime>(() => Convert.ToDateTime(WMEX.PYEDATE(workbookFullName, Ith)), DateTime.FromOADate(0),
        show: ConfigurableExceptionHandler.Show.Yes,
          rethrow: ConfigurableExceptionHandler.Rethrow.No,
          usingContextContainer: ApplicationEntryPoint.UsingContextContainer.Yes,
          skipFrames: SkipFrames);
    }

    /// <summary>
    /// Returns the begin value as a string with an empty-string fallback.
    /// </summary>
    public string BinderBegDT(string workbookFullName)
    {
      return ApplicationEntryPoint.Invoke<string>(() => WMEX.BinderBegDT(CreateCommandContext(CommandId.QueryXpLFBinderBegDT, workbookFullName)), string.Empty,
          show: ConfigurableExceptionHandler.Show.Yes,
          rethrow: ConfigurableExceptionHandler.Rethrow.No,
          usingContextContainer: ApplicationEntryPoint.UsingContextContainer.Yes,
          skipFrames: SkipFrames);
    }

    public string BinderEndDT(string workbookFullName)
    {
      // No skipFrames argument is given here, so Invoke's own default for that parameter applies.
      return ApplicationEntryPoint.Invoke<string>(() => WMEX.BinderEndDT(CreateCommandContext(CommandId.QueryXpLFBinderEndDT, workbookFullName)), string.Empty,
          show: ConfigurableExceptionHandler.Show.Yes,
          rethrow: ConfigurableExceptionHandler.Rethrow.No,
          usingContextContainer: ApplicationEntryPoint.UsingContextContainer.Yes);
    }

    /// <summary>
    /// Queries under CommandId.QueryXpLFBinderChrgCode and returns the string result, with an
    /// empty-string fallback.
    /// </summary>
    public string BinderChrgCode(string workbookFullName)
    {
      return ApplicationEntryPoint.Invoke<string>(() => WMEX.BinderChrgCode(CreateCommandContext(CommandId.QueryXpLFBinderChrgCode, workbookFullName)), string.Empty,
          show: ConfigurableExceptionHandler.Show.Yes,
          rethrow: ConfigurableExceptionHandler.Rethrow.No,
          usingContextContainer: ApplicationEntryPoint.UsingContextContainer.Yes,
          skipFrames: SkipFrames);
    }

    public string BinderStatus(string workbookFullName)
    {
      // Follows the same binder-query pattern, using CommandId.QueryXpLFBinderStatus and an
      // empty-string fallback.
      return ApplicationEntryPoint.Invoke<string>(() => WMEX.BinderStatus(CreateCommandContext(CommandId.QueryXpLFBinderStatus, workbookFullName)), string.Empty,
          show: ConfigurableExceptionHandler.Show.Yes,
          rethrow: ConfigurableExceptionHandler.Rethrow.No,
          usingContextContainer: ApplicationEntryPoint.UsingContextContainer.Yes,
          skipFrames: SkipFrames);
    }
    #endregion

  }
}
