using System;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.Sync.Operations.Database;

/// <summary> Class to describe an database operation of the type commitWorkpaper </summary>
internal class DatabaseCommitWorkpaperOperation : DatabaseOperationBase {
    /// <summary> The type of the operation (always OperationType.DatabaseCommitWorkpaper) </summary>
    public override OperationType Type => OperationType.DatabaseCommitWorkpaper;
    /// <summary> The name of the Bin database </summary>
    public string? BinDatabaseName { get; set; }
    /// <summary> The GUID of the file room </summary>
    public FileRoomGuid? FileRoomGuid { get; set; }
    /// <summary> The GUID of the binder </summary>
    public BinderGuid? BinderGuid { get; set; }
    /// <summary> The GUID of the workpapers </summary>
    public WorkpaperGuid? WorkpaperGuid { get; set; }
    /// <summary> Callback function to send the result back to caller </summary>
    /// <remarks> The callback function provides the TotalLastWriteTime of all DBfiles in the workpaper.
    ///           Only needed for formatted documents, because the TotalLastWriteTime must be the same
    ///           as the packaged original file in DBdocs_original.	</remarks>
    public Func<DateTime>? GetTotalLastWriteTime { get; set; }
}
