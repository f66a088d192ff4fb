// GaldalinTrace.HandleException: named by 129's tax groupings dialog (each of its handlers reports the exception it
// catches and goes on), declared nowhere in the tree; it traces the exception as WriteException does.
using System;

namespace Galdalin.CommonLibrary.Tracing
{
    public partial class GaldalinTrace
    {
        public static void HandleException(Exception ex)
        {
            WriteException(ex, 1);
        }
    }
}
