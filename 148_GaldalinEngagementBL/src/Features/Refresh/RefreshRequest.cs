/*
 * Plain data holder for one refresh target: machine name, resource text, numeric operation code,
 * and file room and binder GUIDs.
 */
using System;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.Refresh
{
    public class RefreshRequest
    {
        public String MachineName;
        public String Resource;
        public int Operation;
        public FileRoomGuid FileRoomGuid;
        public BinderGuid BinderGuid;
    }
}
