// ErrorHandler.HandleUnhandledException / HandleUnhandledExceptionAndReturn: called by 117's ClipboardHelper from the
// outer catch of each member (whose callers get an empty or null result or a message, never an exception); declared
// nowhere in the tree. Written on ConfigurableExceptionHandler.
using System;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.Infrastructure
{
  public partial class ErrorHandler
  {
    /// <summary>
    /// Traces the exception and, with show, displays it (an ErrorMessageException shows its own message). Nothing
    /// is rethrown.
    /// </summary>
    public static void HandleUnhandledException(Exception ex, bool show = false)
    {
      GaldalinTrace.WriteException(ex);
      ConfigurableExceptionHandler.HandleException(
        show ? ConfigurableExceptionHandler.Show.Always : ConfigurableExceptionHandler.Show.Never,
        ConfigurableExceptionHandler.Rethrow.Never, ex, 1);
    }

    /// <summary>As HandleUnhandledException; the value for the caller to return is null.</summary>
    public static object HandleUnhandledExceptionAndReturn(Exception ex, bool show = false)
    {
      HandleUnhandledException(ex, show);
      return null;
    }
  }
}
