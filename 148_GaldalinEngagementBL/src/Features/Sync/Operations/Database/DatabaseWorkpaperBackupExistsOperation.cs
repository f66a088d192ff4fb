using System;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.Sync.Operations.Database;

/// <summary> Class to describe an database operation of the type checkWorkpaperBackupExists </summary>
internal class DatabaseWorkpaperBackupExistsOperation : DatabaseOperationBase {
    /// <summary> The type of the operation (always OperationType.DatabaseWorkpaperBackupExists) </summary>
    public override OperationType Type => OperationType.DatabaseWorkpaperBackupExists;
    /// <summary> The name of the Bin database </summary>
    public string? BinDatabaseName { get; set; }
    /// <summary> The GUID of the file room </summary>
    public FileRoomGuid? FileRoomGuid { get; set; }
    /// <summary> The GUID of the binder </summary>
    public BinderGuid? BinderGuid { get; set; }
    /// <summary> The GUID of the workpapers </summary>
    public WorkpaperGuid? WorkpaperGuid { get; set; }
    /// <summary> Callback function to send the result back to the caller </summary>
    public Action<bool>? ResultCallback { get; set; }
}
