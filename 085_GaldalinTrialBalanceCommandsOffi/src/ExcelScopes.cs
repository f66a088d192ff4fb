// The chained Excel scopes 085's enhanced report funds columns command opens around the engine's window
// ("excelApp.Scoped().DisableScreenUpdatingAndTurnManualCalculation().DisableDisplayAlerts().DisableEnableEvents()");
// declared nowhere in the tree. Each step opens one of 058's scopes; disposing restores them in reverse order to the
// states saved when they were opened.
using System;
using System.Collections.Generic;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office.Excel;
using Microsoft.Office.Interop.Excel;

namespace Galdalin.TrialBalance.Commands.Office
{
    internal static class ExcelScopesExtensions
    {
        public static ExcelScopes Scoped(this _Application excelApp)
        {
            return new ExcelScopes(excelApp);
        }
    }

    internal sealed class ExcelScopes : IDisposable
    {
        private readonly _Application _excelApp;
        private readonly Stack<IDisposable> _scopes = new Stack<IDisposable>();

        public ExcelScopes(_Application excelApp)
        {
            _excelApp = excelApp;
        }

        public ExcelScopes DisableScreenUpdatingAndTurnManualCalculation()
        {
            _scopes.Push(new ScopeExcelScreenUpdating(_excelApp, false, ScopeStateRestoreBehavior.SavedState));
            _scopes.Push(new ScopeExcelCalculation(_excelApp, XlCalculation.xlCalculationManual, ScopeStateRestoreBehavior.SavedState));
            return this;
        }

        public ExcelScopes DisableDisplayAlerts()
        {
            _scopes.Push(new ScopeExcelDisplayAlerts(_excelApp, false, ScopeStateRestoreBehavior.SavedState));
            return this;
        }

        public ExcelScopes DisableEnableEvents()
        {
            _scopes.Push(new ScopeExcelEnableEvents(_excelApp, false, ScopeStateRestoreBehavior.SavedState));
            return this;
        }

        public void Dispose()
        {
            while (_scopes.Count > 0)
                _scopes.Pop().Dispose();
        }
    }
}
