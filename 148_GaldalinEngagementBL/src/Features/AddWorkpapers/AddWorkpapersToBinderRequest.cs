using System;
using System.Collections.Generic;
using System.Text;
using Galdalin.Engagement.BL.Features.BinderContentView;
using Galdalin.Engagement.Infrastructure.Guids;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.Engagement.BL.Features.AddWorkpapers
{
/// <summary>
/// Describes the user request to add one or more workpapers to a Binder. Additional properties can be set to modify the
/// target binder or other options.
/// </summary>
[Log( AttributeExclude = true, AttributeReplace = false, CaptureBeforeInvocation = false, AttributeTargetTypeAttributeExclude = "Galdalin.CommonLibrary.WebApi.Models.*" )]
public class AddWorkpapersToBinderRequest : IFormattable
{
    /// <summary>
    /// Defaults: the binder is locked during the copy, local transfers use FileCopy, and messages
    /// are shown. Callers must opt out explicitly.
    /// </summary>
    public AddWorkpapersToBinderRequest()
    {
        LockBinder = true;

        // Results and WorkpaperProperties start as empty collections, so AddResult and the
        // diagnostic loop work on a fresh request without null checks.
        this.Results = new WorkpapersAddedToBinderResult();
        this.WorkpaperProperties = new List<WorkpaperAddProperties>();
        UseFileCopyForLocalTransfer = true;
        SuppressMessages = false;
    }

    /// <summary>
    /// The timestamp used where detected or supplied.
    /// </summary>
    public DateTime When { get; set; }

    /// <summary>
    /// When true the request locks the binder during a copy operation.
    /// </summary>
    public bool LockBinder { get; set; }

    /// <summary>
    /// The local user's FileRoom.
    /// </summary>
    public FileRoomGuid LocalUserFileRoomId { get; set; }

    /// <summary>
    /// The binder the workpapers are added to.
    /// </summary>
    public SelectedBinder TargetBinder { get; set; }

    /// <summary>
    /// The list of the local user's workpapers that should be added to the Binder.
    /// </summary>
    public List<WorkpaperAddProperties> WorkpaperProperties { get; set; }

    /// <summary>
    /// The set of results generated from the request.
    /// </summary>
    public WorkpapersAddedToBinderResult Results { get; set; }

    /// <summary>
    /// Use FileCopy instead of CopyFileTask for local transfers.
    /// </summary>
    public bool UseFileCopyForLocalTransfer { get; set; }

    /// <summary>
    /// When true no messages should be shown to the user.
    /// </summary>
    public bool SuppressMessages { get; set; }

    /// <summary>
    /// A StaffGuid that identifies the user assigned to the workpaper's responsibility.
    /// </summary>
    public StaffGuid StaffId { get; set; }

    /// <summary>
    /// Used when adding workpapers to a Binder during a binder rollforward.
    /// </summary>
    public bool IsBinderRollForward { get; set; }

    /// <summary>
    /// Adds a single WorkpaperAddedInfo instance to the result list.
    /// </summary>
    /// <param name="workpapersAddedInfo">A workpaper copy record.</param>
    public void AddResult( WorkpapersAddedInfo workpapersAddedInfo )
    {
        // Appends to the shared Results object; nothing here prevents the same record being added
        // twice.
        this.Results.Add( workpapersAddedInfo );
    }

    /// <summary>
    /// Gets a textual serialized version of the request.
    /// </summary>
    /// <returns>A string showing the details of the request and its results.</returns>
    public string GetDiagnosticText()
    {
        StringBuilder sb = new StringBuilder( 5000 );

        sb.AppendLine( "Add Workpapers To Binder Request" );
        sb.AppendLine( "--------------------------------" );
        sb.AppendLine( "When: " + this.When.ToString() );
        // TargetBinder and Results are null-conditional, so a request without them still prints
        // its header line with nothing after the colon.
        sb.AppendLine( "Target Binder: " + TargetBinder?.ToString() );
        sb.AppendLine( "WorkpaperProperties: " );

        // WorkpaperProperties is not null-checked here; setting it to null through the public
        // setter makes this loop throw.
        foreach ( var wp in this.WorkpaperProperties )
        {
            sb.AppendLine( wp.ToString() );
        }

        // Relies on an explicit string conversion defined on FileRoomGuid.
        sb.AppendLine( "LocalUserFileRoomId: " + (string)this.LocalUserFileRoomId );
        sb.AppendLine( "UseFileCopyForLocalTransfer: " + this.UseFileCopyForLocalTransfer.ToString() );

        sb.AppendLine( "Results: " + Results?.ToString() );

        sb.AppendLine();

        var retVal = sb.ToString();
        sb.Clear();
        sb.Length = 0;
        return retVal;
    }

    /// <summary>
    /// Formats the value of the current instance using the specified format.
    /// </summary>
    /// <param name="format">The format to use.</param>
    /// <returns>A string value of the instance using the specified format.</returns>
    public string ToString( string format ) { return ToString( format, null ); }

    /// <summary>
    /// Formats the value of the current instance using the specified format.
    /// </summary>
    /// <param name="format">The format to use.</param>
    /// <param name="formatProvider">The provider to use to format the value.</param>
    /// <returns>A string value of the instance using the specified format.</returns>
    public string ToString( string format, IFormatProvider formatProvider )
    {
        // Null, empty or whitespace formats fall back to the default object ToString, not to the
        // diagnostic text.
        if ( string.IsNullOrWhiteSpace( format ) )
            return ToString();

        // Only "F" or "f" yields the full diagnostic text. Any other format, and the provider in
        // every case, is ignored.
        if ( format.Equals( "F", StringComparison.OrdinalIgnoreCase ) )
            return GetDiagnosticText();

        return ToString();
    }
}
}
