/*
 * Carries the data for inserting template records after a transfer: the staff, file room and
 * binder guids, a template file path and the list of per-file transfer results. It can also write
 * all of them out as a multi-line text block for tracing.
 */
namespace Galdalin.Engagement.BL.Features.Binder.Template;

using System.Collections.Generic;
using System.Text;
using Galdalin.Engagement.Infrastructure.Guids;

public class InsertTemplateDbRequest
{
    public string TemplateFilePath
    {
        get;
        set;
    }

    public StaffGuid StaffId
    {
        get;
        set;
    }

    public FileRoomGuid FileRoomId
    {
        get;
        set;
    }

    public BinderGuid BinderId
    {
        get;
        set;
    }

    public List<FileTransferResult> TransferResults
    {
        get;
        set;
    }

    /// <summary>
    /// Each guid is written through its explicit string conversion. TransferResults is enumerated
    /// without a null check, so it must be set before this method is called.
    /// </summary>
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder(5000);
        sb.AppendLine("Insert TemplateProperties DB Requeset");
        sb.AppendLine("-----------------------------");
        sb.AppendLine("Add Templates To Binder Request: ");
        sb.AppendLine($"StaffId: {(string)StaffId}");
        sb.AppendLine($"FileRoomId: {(string)FileRoomId}");
        sb.AppendLine($"BinderId: {(string)BinderId}");
        sb.AppendLine($"TemplateFilePath: {TemplateFilePath}");
        sb.AppendLine("Transfer Results: ");
        foreach (var result in TransferResults)
        {
            sb.AppendLine(result.ToString());
        }
        sb.AppendLine();

        var retVal = sb.ToString();

        sb.Clear();
        sb.Length = 0;
        return retVal;
    }
}
