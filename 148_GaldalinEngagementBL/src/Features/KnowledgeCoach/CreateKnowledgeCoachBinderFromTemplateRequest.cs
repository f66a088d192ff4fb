/*
 * Plain property bag with no behavior, holding staff, file room, client and binder identifiers
 * plus a template path string for a binder-creation request.
 */
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.KnowledgeCoach
{
    public class CreateKnowledgeCoachBinderFromTemplateRequest
    {
        public StaffGuid LoggedInStaffGuid { get; set; }
        public FileRoomGuid FileRoomGuid { get; set; }
        public ClientGuid ClientGuid { get; set; }
        public BinderGuid BinderGuid { get; set; }
        public string UnzippedBinderTemplatePath { get; set; }
    }
}
