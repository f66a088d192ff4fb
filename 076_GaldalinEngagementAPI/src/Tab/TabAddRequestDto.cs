/*
 * Carries the tab-add input that TabApi.Add validates, then copies, with the caller's staff and
 * machine, into a TabAddRequest.
 */
using Galdalin.Engagement.Infrastructure.Guids;
using System;
using System.ComponentModel.DataAnnotations;

namespace Galdalin.Engagement.API.Tab
{
    public class TabAddRequestDto
    {
        public FileRoomGuid FileRoomGuid { get; set; }

        public BinderGuid BinderGuid { get; set; }

        public TabGuid ParentTabGuid { get; set; }

        public TabGuid TabGuid { get; set; }

        public string Index { get; set; }
        public string Name { get; set; }
    }
}
