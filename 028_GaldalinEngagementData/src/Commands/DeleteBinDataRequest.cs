/*
 * Carries the file room, bin id and application type that pick which bin-delete stored procedure
 * runs.
 */
using Galdalin.Engagement.Data.Enums;

namespace Galdalin.Engagement.Data.Commands
{
    public class DeleteBinDataRequest
    {
        public FileRoom FileRoom { get; set; }
        public string Id { get; set; }
        public ApplicationType ApplicationType { get; set; }
    }
}
