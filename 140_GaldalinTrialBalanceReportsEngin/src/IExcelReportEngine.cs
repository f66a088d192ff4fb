/*
 * COM-visible contract through which a host drives the Excel report engine: loading, startup and
 * shutdown, refreshing workpapers, and showing UI or creating reports for GUID-identified binders
 * and workpapers.
 */
using System;
using System.Runtime.InteropServices;
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.Reports.CommonLibrary;
using Galdalin.TrialBalance.Reports.Engine.Data;
using Galdalin.TrialBalance.Reports.Engine.Excel.COM.Data;
using Galdalin.TrialBalance.Reports.UI;

namespace Galdalin.TrialBalance.Reports.Engine.Excel.COM
{
    /// <summary>
    /// The fixed GUID gives the interface a stable COM identity, so registered clients keep binding
    /// to it.
    /// </summary>
    [Guid("33F92FE0-6EF4-4DC4-86CA-DE5AEF64188F")]
    [ComVisible(true)]
    public interface IExcelReportEngine
    {
        void LoadTest(string wbPath);
        void Load(object application, string fullPath);
        void Startup();
        void ShutDown();
        void RefreshWorkpaper(string binderGuid, string wpGuid, string lfrGuid, int viewID, int groupViewID, bool refreshAll);
        void ShowUI(string wpGuid);
        /// <summary>
        /// Removing this obsolete member would shift the COM slots of every method declared after
        /// it.
        /// </summary>
        [Obsolete]
        void ShowFundUIForNewReport(string binderGuid, string wpGuid, string lfrGuid, int groupingListID, Int16 viewIntID);
        void CreateReportFromUI(string binderGuid, string wpGuid, string lfrGuid, int defaultGroupinglistIntID, short viewIntID);
        void ShowFundUIForJEReport(string binderGuid, string lfrGuid, string wpGuid, int groupingListID);
        void CreateTBViewWorkBook(string binderGuid, string wpGuid, string lfrGuid, int groupingListID, Int16 viewIntID);
        void Copy_TB_Link(string binderGuid, string wpGuid, string lfrGuid);
        void ResetWorkBook();
    }
}
