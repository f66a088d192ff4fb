/*
 * Carries the delete-bin fields: bin id, file room and application type.
 */
using Galdalin.Engagement.Data.Enums;

namespace Galdalin.Engagement.BL.Features.BinManager.Models
{
    public class DeleteBinCommandModel
    {
        public string Id { get; set; }
        public FileRoom FileRoom { get; set; }
        public ApplicationType ApplicationType { get; set; }
    }
}
