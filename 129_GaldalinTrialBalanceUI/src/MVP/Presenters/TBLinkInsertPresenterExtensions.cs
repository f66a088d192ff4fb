// Exception.Log, which TBLinkInsertPresenter calls as an extension method, declared nowhere in the tree under this form:
// it writes the exception to the trace as the tree's own GaldalinTrace.WriteException does.
using System;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.UI.MVP.Presenters
{
    internal static class TBLinkInsertPresenterExtensions
    {
        public static void Log(this Exception ex) => GaldalinTrace.WriteException(ex, 1);
    }
}
