/*
 * Holds the file room and binder identifiers that the delete handler passes to its stored
 * procedure.
 */
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Commands.Binder
{
    public class DeleteBinderDataRequest
    {
        public FileRoomGuid FileRoomGuid { get; set; }
        public BinderGuid BinderGuid { get; set; }
    }
}
