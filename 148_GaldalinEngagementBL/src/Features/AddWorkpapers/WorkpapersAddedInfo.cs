using System.Text;
using Galdalin.Engagement.Infrastructure.Guids;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.Engagement.BL.Features.AddWorkpapers
{
/// <summary>
/// Wraps information about a workpaper copy event.
/// </summary>
[Log( AttributeExclude = true
    , AttributeReplace = false
    , CaptureBeforeInvocation = false
    , AttributeTargetTypeAttributeExclude = "Galdalin.CommonLibrary.WebApi.Models.*"
    )]
public class WorkpapersAddedInfo
{
    /// <summary>
    /// Determines if the copy was successful.
    /// </summary>
    public bool Succeeded { get; private set; }

    /// <summary>
    /// The unsuccessful copy description.
    /// </summary>
    public string FailureMessage { get; private set; }

    /// <summary>
    /// The source of the file copy request.
    /// </summary>
    public string SourceFilePath { get; private set; }

    /// <summary>
    /// The file copy destination.
    /// </summary>
    public string TargetFilePath { get; private set; }

    /// <summary>
    /// The tab used to display the copied file.
    /// </summary>
    public TabGuid InTab { get; private set; }

    /// <summary>
    /// The database ID of the copied workpaper.
    /// </summary>
    public WorkpaperGuid AsWorkpaperId { get; private set; }

    /// <summary>
    /// The index of the copied workpaper.
    /// </summary>
    public string AsIndex { get; private set; }

    /// <summary>
    /// The name of the copied workpaper.
    /// </summary>
    public string AsWorkpaperName { get; private set; }

    /// <summary>
    /// Constructor private, use the static factory methods.
    /// </summary>
    private WorkpapersAddedInfo() { }

    /// <summary>
    /// Creates a success record.
    /// </summary>
    /// <param name="fileTransferResult">The details of the SaveFile.</param>
    /// <returns>An instance of a file copy success.</returns>
    public static WorkpapersAddedInfo TransferSucceeded( FileTransferResult fileTransferResult )
    {
        // Success records always carry an empty FailureMessage rather than null, so callers can
        // append or compare it without a null check.
        return new WorkpapersAddedInfo
        {
            Succeeded = true,
            SourceFilePath = fileTransferResult.SourcePath,
            TargetFilePath = fileTransferResult.TargetPath,
            InTab = fileTransferResult.TabId,
            AsWorkpaperId = fileTransferResult.WorkpaperId,
            AsIndex = fileTransferResult.Index,
            AsWorkpaperName = fileTransferResult.Name,
            FailureMessage = string.Empty
        };
    }

    /// <summary>
    /// Creates a failure record for file copy issues.
    /// </summary>
    /// <param name="fileTransferResult">The details of the failed SaveFile.</param>
    /// <returns>An instance of a file copy failure.</returns>
    public static WorkpapersAddedInfo FailedFileTransfer( FileTransferResult fileTransferResult )
    {
        // The message comes from FileMessage, not InsertToDbMessage; this is what separates a file
        // copy failure from a database failure when both carry the same path and identifier
        // fields.
        return new WorkpapersAddedInfo
        {
            Succeeded = false,
            SourceFilePath = fileTransferResult.SourcePath,
            TargetFilePath = fileTransferResult.TargetPath,
            InTab = fileTransferResult.TabId,
            AsWorkpaperId = fileTransferResult.WorkpaperId,
            AsIndex = fileTransferResult.Index,
            AsWorkpaperName = fileTransferResult.Name,
            FailureMessage = fileTransferResult.FileMessage
        };
    }

    /// <summary>
    /// Creates a failure record for database issues.
    /// </summary>
    /// <param name="fileTransferResult">The details of the failed SaveFile.</param>
    /// <returns>An instance of a database failure.</returns>
    public static WorkpapersAddedInfo FailedDatabase( FileTransferResult fileTransferResult )
    {
        // Same shape as the file failure record, but the text is taken from InsertToDbMessage, so
        // a reader can tell which stage failed only by the factory used.
        return new WorkpapersAddedInfo
        {
            Succeeded = false,
            SourceFilePath = fileTransferResult.SourcePath,
            TargetFilePath = fileTransferResult.TargetPath,
            InTab = fileTransferResult.TabId,
            AsWorkpaperId = fileTransferResult.WorkpaperId,
            AsIndex = fileTransferResult.Index,
            AsWorkpaperName = fileTransferResult.Name,
            FailureMessage = fileTransferResult.InsertToDbMessage
        };
    }

    /// <summary>
    /// Produces a multi-line block ending in a blank line, so several records can be concatenated
    /// into one diagnostic dump and stay visually separated.
    /// </summary>
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder( 5000 );

        sb.AppendLine( "Workpapers Added Info" );
        sb.AppendLine( "---------------------" );
        sb.AppendLine( "Succeeded: " + this.Succeeded.ToString() );
        sb.AppendLine( "FailureMessage: " + this.FailureMessage );
        sb.AppendLine( "SourceFilePath: " + this.SourceFilePath );
        sb.AppendLine( "TargetFilePath: " + this.TargetFilePath );
        // InTab and AsWorkpaperId are dereferenced through .Guid without a null check, unlike the
        // string fields, which print as empty when null.
        sb.AppendLine( "InTab: " + this.InTab.Guid.ToString() );
        sb.AppendLine( "AsWorkpaperId: " + this.AsWorkpaperId.Guid.ToString() );
        sb.AppendLine( "AsIndex: " + this.AsIndex );
        sb.AppendLine( "AsWorkpaperName: " + this.AsWorkpaperName );
        sb.AppendLine();

        var retVal = sb.ToString();
        // The text has already been copied out by ToString, so clearing the builder afterwards
        // does not affect the returned value.
        sb.Clear();
        sb.Length = 0;
        return retVal;
    }
}
}
