/*
 * Moves a binder between a local central file room and a package, with CreateOrReceive choosing
 * the direction: true writes the local binder out to the package, false brings the package's
 * binder into the local file room. It plugs into the base move-binder sequence by overriding its
 * validation, pre-sync, bin-table sync and post-execute steps. These overrides share state through
 * inherited fields: ValidateBinder sets _localBinderExists and _remoteBinderExists, and
 * ValidateBinderMoveStatus sets _localBinderInTransition. Later steps read these fields, so
 * validation must run before the sync and post-execute steps. When creating, a one-row "property"
 * table describing the package is written to the remote store before any checks run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using Galdalin.Engagement.BL.Features.FileAccess;
using Galdalin.Engagement.BL.Features.Sync.Binder.Exceptions;
using Galdalin.Engagement.BL.Features.Sync.Binder.Operations;
using Galdalin.Engagement.BL.Features.Sync.DataAccessLayer;
using Galdalin.Engagement.BL.Features.Sync.Events;
using Galdalin.Engagement.BL.Features.Sync.MoveBinder.Package.Patterns;
using Galdalin.Engagement.BL.Features.Sync.Operations;
using Galdalin.Engagement.BL.Features.Sync.Operations.File;
using Galdalin.Engagement.BL.Features.Sync.Validation;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.Infrastructure.Guids;
using CommonLibraryInfrastructure = Galdalin.CommonLibrary.Infrastructure;
using PackageParameters = Galdalin.Engagement.BL.Features.Sync.Binder.Package.Parameters;

namespace Galdalin.Engagement.BL.Features.Sync.MoveBinder.Package
{
  public class Process : Sync.MoveBinder.Process
  {
    private readonly PackageParameters _packageParameters;
    /// <summary>
    /// Value written to the PKG_TYPE column of the package property row; it is read through the
    /// virtual PackageType, so a derived class can write a different number.
    /// </summary>
    private const int TransitionBinderPackageType = 16;

    protected virtual int PackageType => TransitionBinderPackageType;

    /// <summary>
    /// Builds a package-specific BinderOperationController from the queue container, parameters and
    /// status sink and gives it to the base; the parameters are also kept as their package type
    /// because the base sees them only as Binder.Parameters.
    /// </summary>
    public Process(
      IWmAdminDataAccessLayer localDataAccessLayer,
      IWmAdminDataAccessLayer remoteDataAccessLayer,
      Galdalin.KnowledgeCoach.Sync.SyncProcess kcSyncProcess,
      Galdalin.TrialBalance.Sync.SyncProcess tbSyncProcess,
      IFileAccessLayer localFileAccessLayer,
      IFileAccessLayer remoteFileAccessLayer,
      IValidation validation,
      IPatternFactory patternFactory,
      Sync.MoveBinder.Events.IEventFactory eventFactory,
      IEventWirer eventWirer,
      IOperationQueueContainer operationQueueContainer,
      IStatusSink statusSink,
      PackageParameters parameters)
      : base(localDataAccessLayer, remoteDataAccessLayer, kcSyncProcess, tbSyncProcess, localFileAccessLayer, remoteFileAccessLayer, validation, (Sync.MoveBinder.Patterns.IPatternFactory) patternFactory, eventFactory, eventWirer, (IBinderOperationController) new Operations.BinderOperationController(operationQueueContainer, new WorkpaperOperationControllerFactory(), parameters, statusSink), statusSink, (Galdalin.Engagement.BL.Features.Sync.Binder.Parameters) parameters)
    {
      this._packageParameters = parameters;
    }

    /// <summary>
    /// Creates a single-row "property" table with the package type, the local bin and file-room
    /// database versions, the product id, the firm, the binder, and the destination file room. The
    /// table is then saved through the remote data access layer. fileroomversion and SchemaVersion
    /// both come from the same GetDatabaseVersion call. int.Parse throws if the localized ProductId
    /// is not numeric.
    /// </summary>
    protected void CreatePropertySrs()
    {
      DataTable dataTable = new DataTable("property");
      dataTable.Columns.Add("PKG_TYPE", typeof (int));
      dataTable.Columns.Add("binderversion", typeof (string));
      dataTable.Columns.Add("fileroomversion", typeof (string));
      dataTable.Columns.Add("productid", typeof (int));
      dataTable.Columns.Add("firmguid", typeof (Guid));
      dataTable.Columns.Add("binderguid", typeof (Guid));
      dataTable.Columns.Add("destcfr", typeof (Guid));
      dataTable.Columns.Add("SchemaVersion", typeof (string));
      dataTable.AcceptChanges();
      DataRow row = dataTable.NewRow();
      row["PKG_TYPE"] = (object) this.PackageType;
      row["binderversion"] = (object) this._localDataAccessLayer.GetBinDatabaseVersion();
      row["fileroomversion"] = (object) this._localDataAccessLayer.GetDatabaseVersion();
      row["productid"] = (object) int.Parse(CommonLibraryInfrastructure.Localization.ProductId);
      row["firmguid"] = (object) this._localDataAccessLayer.GetFirmGuid();
      row["binderguid"] = (object) (Guid) (CommonLibraryInfrastructure.EntityGuid) this._parameters.BinderGuid;
      row["destcfr"] = (object) (Guid) (CommonLibraryInfrastructure.EntityGuid) this._parameters.RemoteFileRoomGuid;
      row["SchemaVersion"] = (object) this._localDataAccessLayer.GetDatabaseVersion();
      dataTable.Rows.Add(row);
      this._remoteDataAccessLayer.SaveChanges(dataTable.TableName, dataTable);
    }

    protected override void Validate()
    {
      // When creating, the property row is written before the version, product and firm checks
      // below, so it is saved even if one of those checks then throws.
      if (this._packageParameters.CreateOrReceive)
        this.CreatePropertySrs();
      this._validation.ValidateDatabaseVersion(this._localDataAccessLayer);
      this._validation.ValidateDatabaseVersion(this._remoteDataAccessLayer);
      this._validation.ValidateDatabaseProduct(this._localDataAccessLayer, this._remoteDataAccessLayer);
      this._validation.ValidateFirm(this._localDataAccessLayer, this._remoteDataAccessLayer, false);
      // The local file room is checked first, because only that branch can throw; the remote
      // branch only fills in fixed package values.
      this.ValidateFileRoom(true);
      this.ValidateFileRoom(false);
      this.ValidateBinder();
    }

    protected override void ValidateFileRoom(bool local)
    {
      // The remote side is the package, which has no staff or sharing data, so fixed placeholders
      // are stored and its display name is always "Package".
      if (!local)
      {
        this._parameters.RemoteStaffGuid = (StaffGuid) Guid.Empty;
        this._parameters.RemoteIsLocalFileRoom = false;
        this._parameters.RemoteIsShared = false;
        this._parameters.RemoteStaffName = string.Empty;
        this._parameters.RemoteFileRoomName = "Package";
      }
      else
      {
        DataRow fileRoom = this._localDataAccessLayer.GetFileRoom(this._parameters.LocalFileRoomGuid);
        // A missing local file room cancels the sync in both directions.
        if (fileRoom == null)
          throw new SyncCancelledException(Resources.SyncCancelledCfrDoesntExist);
        string element;
        // Only when receiving must the central file room be local to the server; the out value is
        // not used here.
        if (!this._packageParameters.CreateOrReceive && !this._localDataAccessLayer.IsCentralFileRoomLocalToServer(this._parameters.LocalFileRoomGuid, out element))
          throw new SyncCancelledException(Resources.SyncCancelledCfrIsNotLocalToServer);
        this._parameters.LocalFileRoomPath = this._localDataAccessLayer.GetFileRoomPath(fileRoom);
        this._parameters.LocalStaffGuid = (StaffGuid) Guid.Empty;
        this._parameters.LocalIsLocalFileRoom = false;
        this._parameters.LocalStaffName = string.Empty;
        this._parameters.LocalFileRoomName = fileRoom["cfrname"].ToString();
      }
    }

    protected override void ValidateBinder()
    {
      DataRow localBinder = this._localDataAccessLayer.GetBinder(this._parameters.BinderGuid, this._parameters.LocalFileRoomGuid);
      DataRow remoteBinder = this._remoteDataAccessLayer.GetBinder(this._parameters.BinderGuid, this._parameters.RemoteFileRoomGuid);
      // A local binder row counts as existing only if its lfrguid matches the local file room; a
      // row found under another file room leaves _localBinderExists false.
      this._localBinderExists = localBinder != null && (Guid) localBinder["lfrguid"] == this._parameters.LocalFileRoomGuid;
      this._remoteBinderExists = remoteBinder != null;
      // Creating needs the binder in the local file room, and receiving needs it in the package;
      // the other side may be missing.
      if (!this._localBinderExists && this._packageParameters.CreateOrReceive)
        throw new DisplayableException(Resources.BinderDoesntExist);
      if (!this._remoteBinderExists && !this._packageParameters.CreateOrReceive)
        throw new DisplayableException(Resources.BinderDoesntExist);
      // The client guid comes from the local binder when present, otherwise from the remote one,
      // otherwise Guid.Empty.
      this._parameters.ClientGuid = (ClientGuid) ((localBinder != null ? (Guid?) localBinder["clnt"] : (remoteBinder != null ? (Guid?) remoteBinder["clnt"] : new Guid?())) ?? Guid.Empty);
      this.ValidateBinderMoveStatus(localBinder, remoteBinder);
      this.ValidateBinderArchiveStatus(localBinder);
    }

    protected override void ValidateBinderMoveStatus(DataRow localBinder, DataRow remoteBinder)
    {
      // A binder already in transition is allowed when creating only if its move destination is
      // this package's remote file room. When receiving it is always allowed, and in both allowed
      // cases it is flagged as in transition.
      if (this._localDataAccessLayer.IsBinderInTransition(localBinder))
      {
        if (this._packageParameters.CreateOrReceive && this._localDataAccessLayer.GetBinderMoveDestinationCentralFileRoom(localBinder) != this._parameters.RemoteFileRoomGuid)
          throw new SyncCancelledException(Resources.SyncCancelledBinderInTransition);
        this._localBinderInTransition = true;
      }
      // Everything below is the receive-only check that the package is not older than the local
      // move state.
      if (this._packageParameters.CreateOrReceive)
        return;
      DateTime? nullable1;
      if (localBinder != null)
      {
        nullable1 = localBinder["lastchangeddateDestCFR"] != DBNull.Value ? (DateTime?) localBinder["lastchangeddateDestCFR"] : new DateTime?();
      }
      else
      {
        // With no local binder row, the local deletion time is used instead; if the binder was
        // never deleted, there is nothing to compare and the check passes.
        DateTime? binderDeletedDateTime = this._localDataAccessLayer.GetBinderDeletedDateTime(this._parameters.LocalFileRoomGuid, this._parameters.BinderGuid);
        if (!binderDeletedDateTime.HasValue)
          return;
        nullable1 = binderDeletedDateTime;
      }
      DateTime? nullable2 = nullable1;
      DateTime? nullable3;
      if (!nullable2.HasValue)
      {
        nullable3 = new DateTime?();
      }
      else
      {
        DateTime valueOrDefault1 = nullable2.GetValueOrDefault();
        // Milliseconds are stripped from both timestamps before comparing: 10:00:05.700 becomes
        // 10:00:05, so it equals a remote 10:00:05.200 and does not throw.
        TimeSpan timeSpan = new TimeSpan(0, 0, 0, 0, nullable2?.Millisecond ?? 0);
        nullable3 = new DateTime?(valueOrDefault1.Subtract(timeSpan));
      }
      nullable2 = nullable3;
      // remoteBinder is not null here, because ValidateBinder already threw when receiving without
      // a remote binder.
      DateTime? nullable4 = remoteBinder["lastchangeddateDestCFR"] != DBNull.Value ? (DateTime?) remoteBinder["lastchangeddateDestCFR"] : new DateTime?();
      DateTime? nullable5;
      if (!nullable4.HasValue)
      {
        nullable5 = new DateTime?();
      }
      else
      {
        DateTime valueOrDefault2 = nullable4.GetValueOrDefault();
        TimeSpan timeSpan = new TimeSpan(0, 0, 0, 0, nullable4?.Millisecond ?? 0);
        nullable5 = new DateTime?(valueOrDefault2.Subtract(timeSpan));
      }
      nullable1 = nullable5;
      nullable3 = nullable2;
      nullable5 = nullable1;
      // Throws when the local time is later than the remote time, such as a local 10:00:06 against
      // a remote 10:00:05, or when only the local time exists. A null local time never throws. The
      // message depends on whether the local binder row exists or only its deletion record does.
      if (nullable3.HasValue & nullable5.HasValue && nullable3.GetValueOrDefault() > nullable5.GetValueOrDefault() || nullable2.HasValue && !nullable1.HasValue)
        throw localBinder == null ? new SyncCancelledException(Resources.SyncCancelledBinderAllreadyMovedAndDeleted) : new SyncCancelledException(Resources.SyncCancelledBinderAllreadyMoved);
    }

    protected override void PreSyncBinderInformation_MarkLocalBinderInTransition()
    {
      // Only the sending side marks its local binder as in transition.
      if (!this._packageParameters.CreateOrReceive)
        return;
      base.PreSyncBinderInformation_MarkLocalBinderInTransition();
    }

    protected override void PreSyncBinderInformation_DeleteDestinationBinder()
    {
      // Receive-only: the local copy is removed so the package copy can replace it.
      if (this._packageParameters.CreateOrReceive)
        return;
      // The trial balances and the linked KnowledgeCoach binder are deleted only if the binder is
      // in this file room; the DeleteBinder call after this block runs even when it is not.
      if (this._localBinderExists)
      {
        foreach (TrialBalanceGuid trialBalanceGuid in this._localBinDataAccessLayer.GetTrialBalanceGuids(this._parameters.LocalFileRoomGuid, this._parameters.BinderGuid))
          this._tbSyncProcess.DeleteTrialBalance((string) (CommonLibraryInfrastructure.EntityGuid) trialBalanceGuid, true);
        this._parameters.LocalKnowledgeCoachBinderGuid = this._localBinDataAccessLayer.GetKnowledgeCoachBinderGuid(this._parameters.LocalFileRoomGuid, this._parameters.BinderGuid);
        // A KnowledgeCoach delete is attempted only when the stored guid is valid.
        if (((CommonLibraryInfrastructure.EntityGuid) this._parameters.LocalKnowledgeCoachBinderGuid).IsValid)
          this._kcSyncProcess.DeleteBinder((Guid) (CommonLibraryInfrastructure.EntityGuid) this._parameters.LocalKnowledgeCoachBinderGuid, true);
      }
      this._localDataAccessLayer.DeleteBinder(this._parameters.LocalFileRoomGuid, this._parameters.BinderGuid, true);
    }

    protected override void PostSyncBinderAdminInformation_Binder()
    {
      this._localDataAccessLayer.SetBinderPostSyncFlags(this._parameters.LocalFileRoomGuid, this._parameters.BinderGuid);
      this._remoteDataAccessLayer.SetBinderPostSyncFlags(this._parameters.RemoteFileRoomGuid, this._parameters.BinderGuid);
      // Only a receive into a file room that did not hold the binder continues. It clears the
      // deleted mark, then adds the binder's bin records, in this order.
      if (this._packageParameters.CreateOrReceive || this._localBinderExists)
        return;
      this._localDataAccessLayer.UpdateBinderDeleted(this._parameters.LocalFileRoomGuid, this._parameters.BinderGuid, false);
      this._localDataAccessLayer.InsertBinBinder(this._parameters.LocalFileRoomGuid, this._parameters.BinderGuid, this._localBinDataAccessLayer);
      this._localBinDataAccessLayer.InsertBinder(this._parameters.LocalFileRoomGuid, this._parameters.BinderGuid);
    }

    protected override void SyncBinderBinInformation()
    {
      // The temp table of selected workpapers exists only for the duration of SyncTables and is
      // dropped afterwards.
      this.CreateSelectedWorkpapersTempTable(this._parameters.SelectedWorkpapers);
      this.SyncTables(this._binderBinTablesToSync, this._localBinDataAccessLayer, this._remoteBinDataAccessLayer);
      // After receiving, the bin record's central file room is set to the local file room.
      if (!this._packageParameters.CreateOrReceive)
        this._localBinDataAccessLayer.SetBinderCentralFileroom(this._parameters.LocalFileRoomGuid, this._parameters.BinderGuid, this._parameters.LocalFileRoomGuid);
      this.DropSelectedWorkpapersTempTable();
    }

    protected override void PostExecute_Binder()
    {
      // The binder row is left unchanged if any workpaper controller, or the KnowledgeCoach
      // controller, failed or was stopped.
      if (this._binderOperationController.WorkpaperOperationControllers.Any<IWorkpaperOperationController>(woc => woc.IsFailed || woc.IsStopped) || this._binderOperationController.KnowledgeCoachWorkpaperOperationController.IsFailed || this._binderOperationController.KnowledgeCoachWorkpaperOperationController.IsStopped)
        return;
      DataRow binder = this._localDataAccessLayer.GetBinder(this._parameters.BinderGuid, this._parameters.LocalFileRoomGuid);
      // & -257 clears only bit 0x100: a dbflag of 0x0103 becomes 0x0003.
      binder["dbflag"] = (object) ((short) binder["dbflag"] & -257);
      if (!this._packageParameters.CreateOrReceive)
      {
        // On receive the binder now belongs to the local file room: its move destination is
        // cleared, and cfrid is pointed at the local file room.
        binder["destcfr"] = (object) Guid.Empty;
        binder["cfrid"] = (object) (Guid) (CommonLibraryInfrastructure.EntityGuid) this._parameters.LocalFileRoomGuid;
        // Adding one second means this value, once milliseconds are stripped in
        // ValidateBinderMoveStatus, compares later than any remote value from the same second.
        binder["lastchangeddatedestcfr"] = (object) ((DateTime) binder["lastchangeddatedestcfr"]).AddSeconds(1.0);
      }
      this._localDataAccessLayer.SaveChanges("Binder", binder.Table);
    }

    protected override void PostExecute_Cleanup()
    {
      // Queues a recursive delete of the binder's SyncBAK folder on the local file queue, ignoring
      // failures, and then blocks until _cleanupFinished is signalled.
      this.UpdateStatus(96, "Removing temporary files");
      this._cleanupFinished = new ManualResetEvent(false);
      this._cleanUpOperations = new List<(IOperation, IOperationQueue)>()
      {
        ((IOperation) new FileDeleteDirectoryOperation()
        {
          Directory = Path.Combine(this._parameters.LocalBinderPath, "SyncBAK"),
          Recursive = true,
          IgnoreFailure = true
        }, this._binderOperationController.LocalFileOperationQueue)
      };
      foreach ((IOperation operation, IOperationQueue destinationOperationQueue) in this._cleanUpOperations)
      {
        operation.Completed += new EventHandler(this.PostExecute_CleanupOperationCompleted);
        destinationOperationQueue.Queue(operation, true);
      }
      this._cleanupFinished.WaitOne();
      // The event is disposed and nulled inside a lock on _cleanUpOperations.
      lock (this._cleanUpOperations)
      {
        this._cleanupFinished.Dispose();
        this._cleanupFinished = null;
      }
    }
  }
}
