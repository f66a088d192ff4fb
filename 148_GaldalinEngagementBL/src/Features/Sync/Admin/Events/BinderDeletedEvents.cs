/*
 * Reacts to sync row changes in the binder deletion table. When an added or about-to-be-updated
 * row has its deleted flag set, it cleans up that binder through the base class's cleanup.
 */
using System.Data;
using Galdalin.CommonLibrary.Infrastructure.Sync;
using Galdalin.Engagement.BL.Features.FileAccess;
using Galdalin.Engagement.BL.Features.Sync.DataAccessLayer;

namespace Galdalin.Engagement.BL.Features.Sync.Admin.Events
{
    internal class BinderDeletedEvents : BinderEvents
    {
        public BinderDeletedEvents(IWmAdminDataAccessLayer localAdminDataAccessLayer,
            IWmAdminDataAccessLayer remoteAdminDataAccessLayer, IFileAccessLayer localFileAccessLayer,
            IFileAccessLayer remoteFileAccessLayer, Galdalin.KnowledgeCoach.Sync.SyncProcess kcSyncProcess,
            Galdalin.TrialBalance.Sync.SyncProcess tbSyncProcess)
            : base(localAdminDataAccessLayer, remoteAdminDataAccessLayer, localFileAccessLayer, remoteFileAccessLayer,
                kcSyncProcess, tbSyncProcess)
        {
        }

        public override void RowAdded(object sender, RowChangeEventArgs e)
        {
            // Takes the row from whichever side the change came from; local is passed as the
            // inverse of e.Source, so a source-side row is cleaned up with local false.
            DataRow dataRow = e.Source ? e.RowSource : e.RowDestination;
            CleanUpIfDeleted(dataRow, !e.Source);
        }

        public override void BeforeRowUpdated(object sender, RowChangeEventArgs e)
        {
            DataRow dataRow = e.Source ? e.RowSource : e.RowDestination;
            CleanUpIfDeleted(dataRow, !e.Source);
        }

        private void CleanUpIfDeleted(DataRow sourceRow, bool local)
        {
            // The cast expects a non-null boolean column; a DBNull value here would throw
            // InvalidCastException.
            if ((bool) sourceRow["deletedflag"])
            {
                var orignalWorkGuid = (Infrastructure.Guids.BinderGuid)sourceRow["bid"].ToString();
                CleanUpBinder(orignalWorkGuid, local, true);
            }
        }
    }
}
