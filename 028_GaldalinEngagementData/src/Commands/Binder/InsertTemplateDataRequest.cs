/*
 * Carries the staff, file room, binder and template path values for a template insert, and
 * ToString writes each value on its own labelled line.
 */
using System.Text;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Commands.Binder
{
    public class InsertTemplateDataRequest
    {
        public StaffGuid StaffId { get; set; }
        public FileRoomGuid FileRoomId { get; set; }
        public BinderGuid BinderId { get; set; }
        public string TemplateFilePath { get; set; }

        public override string ToString()
        {
            // The capacity of 5000 only sets the starting buffer size; the text grows past it if
            // needed.
            var sb = new StringBuilder(5000);
            sb.AppendLine($"StaffId: {StaffId.Guid.ToString()}");
            sb.AppendLine($"FileRoomId: {FileRoomId.Guid.ToString()}");
            sb.AppendLine($"BinderId: {BinderId.Guid.ToString()}");
            sb.AppendLine($"TemplateFilePath: {TemplateFilePath}");

            var result = sb.ToString();
            // The returned string was already copied out of the builder, so clearing the builder
            // afterward does not change it.
            sb.Clear();
            sb.Length = 0;

            return result;
        }
    }
}
