/*
 * Carries the keys and new field values for replacing one workpaper document in a binder, and
 * formats a readable summary of them. The handler's update and history insert both read these
 * properties, casting each GUID wrapper to EntityGuid for the SQL parameters.
 */
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.Engagement.Infrastructure.Guids;
using System;
using System.Text;

namespace Galdalin.Engagement.Data.Commands
{
    public class ReplaceDocumentInCfrDataRequest
    {
        public FileRoomGuid LfrGuid { get; set; }
        public BinderGuid BinderId { get; set; }
        public WorkpaperGuid WorkpaperId { get; set; }
        public TabGuid tab { get; set; }
        public AlternateWorkpaperGuid ee_tbguid { get; set; }
        public string ee_fileext { get; set; }
        public short doctype { get; set; }
        public short rollForward { get; set; }
        public string rollForwardFilePath { get; set; }
        public DateTime dtmodified { get; set; }
        public StaffGuid modifiedby { get; set; }
        public override string ToString()
        {
            var sb = new StringBuilder(5000);
            // Each wrapper is cast to EntityGuid to reach its underlying Guid; the summary leaves
            // out ee_tbguid, dtmodified and modifiedby.
            sb.AppendLine($"FileRoomId: {((EntityGuid)LfrGuid).Guid}");
            sb.AppendLine($"BinderId: {((EntityGuid)BinderId).Guid}");
            sb.AppendLine($"WorkpaperId: {((EntityGuid)WorkpaperId).Guid}");
            sb.AppendLine($"TabId: {((EntityGuid)tab).Guid}");
            sb.AppendLine($"FileExtension: {ee_fileext}");
            sb.AppendLine($"DocType: {doctype}");
            sb.AppendLine($"RollForward: {rollForward}");
            sb.AppendLine($"RollForwardFilePath: {rollForwardFilePath}");
            // data is its own string, so clearing the builder afterwards leaves the returned text
            // intact.
            var data = sb.ToString();
            sb.Clear(); sb.Length = 0;
            return data;
        }
    }
}
