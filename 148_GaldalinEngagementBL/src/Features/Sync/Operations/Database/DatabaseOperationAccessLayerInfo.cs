using System;

namespace Galdalin.Engagement.BL.Features.Sync.Operations.Database;

/// <summary> Class with the operation access layer info for database operations </summary>
/// <remarks> Create a new DatabaseOperationAccessLayerInfo object </remarks>
/// <param name="localComputerName"> The local computer name </param>
/// <param name="remoteComputerName"> The remote computer name (null if isRemote is false) </param>
/// <param name="localIsLocalFileRoom"> True if LocalComputerName is a LocalFileRoom location </param>
/// <param name="remoteIsLocalFileRoom"> True if RemoteComputerName is a LocalFileRoom location </param>
internal class DatabaseOperationAccessLayerInfo(string localComputerName, string? remoteComputerName, bool localIsLocalFileRoom, bool remoteIsLocalFileRoom) : IOperationAccessLayerInfo {
    /// <summary> Create a new DatabaseOperationAccessLayerInfo object </summary>
    /// <param name="localComputerName"> The local computer name </param>
    /// <param name="remoteComputerName"> The remote computer name (null if isRemote is false) </param>
    /// <param name="localIsLocalFileRoom"> True if LocalComputerName is a LocalFileRoom location </param>
    /// <param name="remoteIsLocalFileRoom"> True if RemoteComputerName is a LocalFileRoom location </param>
    /// <param name="packagePath"> The path to the package (null if the package should be packaged in a temporary folder) </param>
    public DatabaseOperationAccessLayerInfo(string localComputerName, string? remoteComputerName, bool localIsLocalFileRoom, bool remoteIsLocalFileRoom, string? packagePath)
        : this(localComputerName, remoteComputerName, localIsLocalFileRoom, remoteIsLocalFileRoom) {
        // PackagePath has no primary-constructor initializer, so it stays null when the
        // four-argument constructor is used and is set only here. Equals compares it with ordinal
        // ==, unlike the computer names, so two infos that differ only in path case count as
        // different.
        PackagePath = packagePath;
    }
    /// <summary> The type of the operation access layer info (always OperationAccessLayerType.Database) </summary>
    public OperationAccessLayerType Type => OperationAccessLayerType.Database;
    /// <summary> The maximum number of threads to execute operations in parallel </summary>
    public int MaxThreads => 1;
    /// <summary> The local computer name </summary>
    public string LocalComputerName { get; } = localComputerName;
    /// <summary> The remote computer name (null if isRemote is false) </summary>
    public string? RemoteComputerName { get; } = remoteComputerName;
    /// <summary> True if LocalComputerName is a LocalFileRoom location </summary>
    public bool LocalIsLocalFileRoom { get; } = localIsLocalFileRoom;
    /// <summary> True if RemoteComputerName is a LocalFileRoom location </summary>
    public bool RemoteIsLocalFileRoom { get; } = remoteIsLocalFileRoom;
    /// <summary> The path to the package (null if the package should be packaged in a temporary folder) </summary>
    public string? PackagePath { get; }
    /// <summary> Check if the provided operation access layer info is equal to this object </summary>
    /// <param name="operationAccessLayerInfo"> The operation access layer info to check </param>
    public bool Equals(IOperationAccessLayerInfo? operationAccessLayerInfo) =>
        operationAccessLayerInfo is DatabaseOperationAccessLayerInfo databaseOperationAccessLayerInfo &&
        string.Compare(LocalComputerName, databaseOperationAccessLayerInfo.LocalComputerName, StringComparison.CurrentCultureIgnoreCase) == 0 &&
        string.Compare(RemoteComputerName, databaseOperationAccessLayerInfo.RemoteComputerName, StringComparison.CurrentCultureIgnoreCase) == 0 &&
        databaseOperationAccessLayerInfo.LocalIsLocalFileRoom == LocalIsLocalFileRoom &&
        databaseOperationAccessLayerInfo.RemoteIsLocalFileRoom == RemoteIsLocalFileRoom &&
        databaseOperationAccessLayerInfo.PackagePath == PackagePath;
}
