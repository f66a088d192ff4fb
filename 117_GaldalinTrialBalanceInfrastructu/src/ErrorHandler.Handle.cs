// ErrorHandler.Handle: called by 103's LegacyClassifiedDetailReport from its catch blocks before they rethrow ("The
// error is logged and then thrown again"); declared nowhere in the tree. Traces the exception.
using System;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.Infrastructure
{
  public partial class ErrorHandler
  {
    public static void Handle(Exception ex)
    {
      GaldalinTrace.WriteException(ex);
    }
  }
}
