/*
 * Carries the file room, binder and tab guids that TabApi.Delete checks and copies into a
 * TabDeleteRequest.
 */
using Galdalin.Engagement.Infrastructure.Guids;
using System.ComponentModel.DataAnnotations;

namespace Galdalin.Engagement.API.Tab
{
    public class TabDeleteRequestDto
    {
        public FileRoomGuid FileRoomGuid { get; set; }

        public BinderGuid BinderGuid { get; set; }

        public TabGuid TabGuid { get; set; }
    }
}
