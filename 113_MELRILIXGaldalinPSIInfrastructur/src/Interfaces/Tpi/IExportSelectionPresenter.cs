/*
 * Presenter for the export step: it initialises, saves, shows a page of records, and exports to a
 * file.
 */
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi;
using System.ComponentModel;
using MELRILIX.Galdalin.TPI.SDK.Client;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    public interface IExportSelectionPresenter : IPresenter
    {
        bool IsFirstTimeLoaded { get; }

        bool NeedReInitialize { get; set; }

        bool Initialize();

        void Save();

        /// <summary>
        /// Export takes an ExportEventHandler, which reports the record total and current record,
        /// and a RunWorkerCompletedEventHandler, the completion delegate that BackgroundWorker
        /// uses.
        /// </summary>
        bool Export(ExportType exportType, string fileName, int totalRecordCount,
                    int pageSize, bool isAsynchronous,
                    ExportEventHandler exportCallBack,
                    RunWorkerCompletedEventHandler exportCompletedCallBack);

        bool DisplayNext(int pageIndex, int pageSize);
    }
}
