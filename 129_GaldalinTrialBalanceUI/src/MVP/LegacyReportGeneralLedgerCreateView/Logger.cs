using System;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.UI.MVP.LegacyReportGeneralLedgerCreateView
{
    // The log the general ledger report dialog reports its failures to: the product's trace.
    internal static class Logger
    {
        public static void LogError(Exception ex)
        {
            GaldalinTrace.WriteException(ex);
        }
    }
}
