/*
 * Declares the presenter for importing a trial balance from another engagement. The view reports
 * each change of source client, binder, trial balance, column choices and append or overwrite mode
 * to a matching method. Import returns whether the import went through, and Refresh also receives
 * the Excel application object.
 */
namespace Galdalin.TrialBalance.UI.MVP.ImportEngagement
{
    using System;
    using Infrastructure;
    using Microsoft.Office.Interop.Excel;

    public interface IImportEngagementPresenter : IDisposable
    {
        Boolean ImportOk { get; set; }
        void Attach(IImportEngagementView view);
        void RefreshDestination(BinderGuid binderGuid, WorkpaperGuid workpaperGuid);
        void SourceClientChanged();
        void SourceBinderChanged();
        void SourceTrialBalanceChanged();
        void ImportPriorPeriodColumnChanged();
        void ImportCurrentPeriodColumnChanged();
        void PriorPeriodColumnChanged();
        void CurrentPeriodColumnChanged();
        void AppendChanged();
        void OverwriteChanged();
        void CheckSourceForChanges();
        Boolean Import();
        void Refresh(BinderGuid binderGuid, WorkpaperGuid workpaperGuid, _Application application);
    }
}
