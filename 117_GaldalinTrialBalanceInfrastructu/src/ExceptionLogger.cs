// ExceptionLogger, named by 078's COM classes (clsTBSummary, clsClient, ...) in their catch blocks before rethrowing;
// declared nowhere in the tree. It traces the exception through GaldalinTrace, as 027's ExceptionLogger does.
using System;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.Infrastructure
{
    public static class ExceptionLogger
    {
        public static void ExceptionLog(Exception ex)
        {
            GaldalinTrace.WriteException(ex, 1);
        }
    }
}
