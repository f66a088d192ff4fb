/*
 * Holds the inputs and running results of one binder sync between a local and a remote file room.
 * These include identities, paths, staff and file room names, workpaper selections, and lists that
 * collect document results and deferred operations. Sanitize normalizes the inputs in a fixed
 * order: computer names, then check-in, then check-out, then the selection. The order matters
 * because each later step reads lists that earlier steps have already made non-null and
 * deduplicated. TraceParameters writes the key identities to the trace.
 */
using PostSharp.Aspects;
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.Engagement.BL.Features.Sync.Operations;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.CommonLibrary.Tracing;
using System.IO;

namespace Galdalin.Engagement.BL.Features.Sync.Binder {
  public class Parameters {

    public Guid           SyncGuid           { get; set; }
    public BinderGuid     BinderGuid         { get; set; }
    public FileRoomGuid   LocalFileRoomGuid  { get; set; }
    public FileRoomGuid   RemoteFileRoomGuid { get; set; }
    public string         LocalComputerName  { get; set; }
    public string         RemoteComputerName { get; set; }
    public bool           IsExpressSync      { get; set; }
    public bool           ExecutedInThread   { get; set; }

    public bool                       IsAllWorkpapersSelected { get; set; }
    public List<WorkpaperGuid>        SelectedWorkpapers { get; set; }
    public List<WorkpaperGuid>        CheckInWorkpapers { get; set; }
    public List<WorkpaperGuid>        CheckOutWorkpapers { get; set; }
    public List<WorkpaperGuid>        LockOnlyWorkpapers { get; set; }
    /// <summary>
    /// These result lists are fields that start empty, so callers can add to them without a null
    /// check.
    /// </summary>
    public List<ConflictDocResultInfo> ConflictDocResults = new List<ConflictDocResultInfo>();
    public List<DocResultInfo>         DocResults = new List<DocResultInfo>();
    public FileRoomGuid CentralFileRoomGuid { get; set; }
    public ClientGuid ClientGuid { get; set; }
    public StaffGuid LocalStaffGuid { get; set; }
    public StaffGuid RemoteStaffGuid { get; set; }
    public string LocalFileRoomPath { get; set; }
    public string RemoteFileRoomPath { get; set; }
    /// <summary>
    /// Computed on each read, so it follows later changes to LocalFileRoomPath; Path.Combine throws
    /// if that path is null.
    /// </summary>
    public string LocalBinderPath => Path.Combine(LocalFileRoomPath, BinderGuid);
    public string RemoteBinderPath => Path.Combine(RemoteFileRoomPath, BinderGuid);
    public string LocalWmBinDatabaseName { get; set; }
    public string RemoteWmBinDatabaseName { get; set; }
    public KnowledgeCoachBinderGuid LocalKnowledgeCoachBinderGuid { get; set; }
    public KnowledgeCoachBinderGuid RemoteKnowledgeCoachBinderGuid { get; set; }

    public bool LocalKnowledgeCoachBinderExists { get; set; }

    public bool LocalIsLocalFileRoom { get; set; }
    public bool RemoteIsLocalFileRoom { get; set; }
    public bool RemoteIsShared { get; set; }
    public bool LocalReplaceBinder { get; set; }
    public bool RemoteReplaceBinder { get; set; }

    public string LocalStaffName { get; set; }
    public string RemoteStaffName { get; set; }
    public string LocalFileRoomName { get; set; }
    public string RemoteFileRoomName { get; set; }

    /// <summary>
    /// Pairs each operation with its access layer info so both are available together when the
    /// deferred work runs.
    /// </summary>
    public List<(IOperation operation, IOperationAccessLayerInfo accessLayerInfo)> DeferredOperations = new List<(IOperation operation, IOperationAccessLayerInfo accessLayerInfo)>();
    public void TraceParameters() {
      // Nothing is written unless trace level 3 is active.
      if (GaldalinTrace.IsActive(3)) {
        GaldalinTrace.WriteLine(string.Format("Binder Guid         : {0}", BinderGuid));
        GaldalinTrace.WriteLine(string.Format("Local FileRoom Guid : {0}", LocalFileRoomGuid));
        GaldalinTrace.WriteLine(string.Format("Remote FileRoom Guid: {0}", RemoteFileRoomGuid));
        GaldalinTrace.WriteLine($"Local Computer Name : {LocalComputerName}");
        GaldalinTrace.WriteLine($"Remote Computer Name: {RemoteComputerName}");
      }
    }

    /// <summary>
    /// Check-out filtering needs a non-null check-in list, and the selection merge needs both
    /// lists, so this order must be kept.
    /// </summary>
    public void Sanitize() {
      SanitizeComputerNames();
      SanitizeCheckInWorkpapers();
      SanitizeCheckOutWorkpapers();
      SanitizeSelectedWorkpapers();
    }

    private void SanitizeComputerNames() {
      // A null name is compared as empty, so it stays null. For example, "(local)" matches
      // case-insensitively, becomes the machine name, and is then upper-cased.
      if (string.Compare(LocalComputerName ?? string.Empty, "(LOCAL)", StringComparison.CurrentCultureIgnoreCase) == 0) {
        LocalComputerName = Environment.MachineName;
      }
      LocalComputerName = LocalComputerName?.ToUpper();

      if (string.Compare(RemoteComputerName ?? string.Empty, "(LOCAL)", StringComparison.CurrentCultureIgnoreCase) == 0) {
        RemoteComputerName = Environment.MachineName;
      }
      RemoteComputerName = RemoteComputerName?.ToUpper();
    }

    private void SanitizeCheckInWorkpapers() {
      if (CheckInWorkpapers == null) {
        CheckInWorkpapers = new List<WorkpaperGuid>();
      }

      // After this step the list is never null and holds each workpaper once.
      CheckInWorkpapers = CheckInWorkpapers.Distinct().ToList();
    }

    private void SanitizeCheckOutWorkpapers() {
      if (CheckOutWorkpapers == null) {
        CheckOutWorkpapers = new List<WorkpaperGuid>();
      }

      // A workpaper listed for both check-in and check-out stays only in check-in. For example,
      // check-in [A] and check-out [A, B, B] give check-out [B].
      CheckOutWorkpapers = CheckOutWorkpapers.Where(w => CheckInWorkpapers.Contains(w) == false).Distinct().ToList();
    }

    private void SanitizeSelectedWorkpapers() {
      if (SelectedWorkpapers == null) {
        SelectedWorkpapers = new List<WorkpaperGuid>();
      }

      // The selection becomes the union of the selected, check-in and check-out lists. For
      // example, selected [C], check-in [A] and check-out [B] give [C, A, B].
      var all = new List<WorkpaperGuid>();
      all.AddRange(SelectedWorkpapers);
      all.AddRange(CheckInWorkpapers);
      all.AddRange(CheckOutWorkpapers);

      SelectedWorkpapers = all.Distinct().ToList();
    }
  }
}
