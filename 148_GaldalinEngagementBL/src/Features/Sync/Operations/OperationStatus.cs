namespace Galdalin.Engagement.BL.Features.Sync.Operations;

/// <summary> Options for checking the connection with an operation </summary>
public enum OperationStatus {
    /// <summary> The status of the operation is undefined (normally the starting status of a queued operation) </summary>
    Undefined,
    /// <summary> The operation is queued in the connector </summary>
    Queued,
    /// <summary> The operation is running (an active connector is busy with this operation) </summary>
    Running,
    /// <summary> The operation has competed successfully </summary>
    Completed,
    /// <summary> The operation is canceled </summary>
    Canceled,
    /// <summary> The operation has failed </summary>
    Failed
}
