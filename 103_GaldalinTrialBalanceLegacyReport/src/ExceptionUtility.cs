// ExceptionUtility: 103's exception logger, called from exception filters as "when (ExceptionUtility.Log(e) && false)"
// (log, then let the exception go on); its source is not in the tree. It traces the exception and answers true.
using System;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.LegacyReports
{
    public static class ExceptionUtility
    {
        public static bool Log(Exception exception)
        {
            GaldalinTrace.WriteException(exception);
            return true;
        }
    }
}
