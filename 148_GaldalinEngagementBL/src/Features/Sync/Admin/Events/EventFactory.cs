/*
 * Chooses the sync event handler for each table name during admin sync. The two binder tables get
 * handlers built from the stored local and remote data layers, file layers and the two product
 * sync processes. Every other name falls back to the base factory, which is given only the two
 * data layers.
 */
using Galdalin.Engagement.BL.Features.FileAccess;
using Galdalin.Engagement.BL.Features.Sync.DataAccessLayer;
using Galdalin.Engagement.BL.Features.Sync.Events;
using Galdalin.KnowledgeCoach.Sync;
using SyncEventFactory = Galdalin.Engagement.BL.Features.Sync.Events.EventFactory;
using TrialBalanceSyncProcess = Galdalin.TrialBalance.Sync.SyncProcess;

namespace Galdalin.Engagement.BL.Features.Sync.Admin.Events
{
  public class EventFactory : SyncEventFactory, IEventFactory
  {
    /// <summary>
    /// These are kept only to pass on to the binder handlers.
    /// </summary>
    private readonly IWmAdminDataAccessLayer _localAdminDataAccessLayer;
    private readonly IWmAdminDataAccessLayer _remoteAdminDataAccessLayer;
    private readonly IFileAccessLayer _localFileAccessLayer;
    private readonly IFileAccessLayer _remoteFileAccessLayer;
    private readonly SyncProcess _kcSyncProcess;
    private readonly TrialBalanceSyncProcess _tbProcess;

    public EventFactory(IWmAdminDataAccessLayer localAdminDataAccessLayer,
      IWmAdminDataAccessLayer remoteAdminDataAccessLayer, IFileAccessLayer localFileAccessLayer,
      IFileAccessLayer remoteFileAccessLayer, SyncProcess kcSyncProcess, TrialBalanceSyncProcess tbProcess)
      : base(localAdminDataAccessLayer, remoteAdminDataAccessLayer)
    {
      _localAdminDataAccessLayer = localAdminDataAccessLayer;
      _remoteAdminDataAccessLayer = remoteAdminDataAccessLayer;
      _localFileAccessLayer = localFileAccessLayer;
      _remoteFileAccessLayer = remoteFileAccessLayer;
      _kcSyncProcess = kcSyncProcess;
      _tbProcess = tbProcess;
    }

    public override IEvents CreateEvents(string tableName)
    {
      switch (tableName)
      {
        // Name matching is exact and case-sensitive, and a new handler is built on every call, so
        // tables share no handler state.
        case "Binder":
          return new BinderEvents(_localAdminDataAccessLayer, _remoteAdminDataAccessLayer, _localFileAccessLayer,
            _remoteFileAccessLayer, _kcSyncProcess, _tbProcess);
        case "BinderDeleted":
          return new BinderDeletedEvents(_localAdminDataAccessLayer, _remoteAdminDataAccessLayer, _localFileAccessLayer,
            _remoteFileAccessLayer, _kcSyncProcess, _tbProcess);
        // Any unmatched name, including null, goes to the base factory unchanged.
        default:
          return base.CreateEvents(tableName);
      }
    }
  }
}
