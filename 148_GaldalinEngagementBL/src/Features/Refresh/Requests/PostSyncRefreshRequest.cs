/*
 * Describes an internal post-sync refresh with operation code 1. Unlike the workpaper requests,
 * its resource is only the upper-cased file room GUID. Its parameters carry the binder GUID and a
 * knowledge-coach flag.
 */
using System.Collections.Generic;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.Refresh.Requests
{
    internal class PostSyncRefreshRequest : IRefreshRequest
    {
        public FileRoomGuid FileRoomGuid;
        public BinderGuid BinderGuid;
        public bool KnowledgeCoachRefreshNeeded;

        public string MachineName { get; set; }

        public string Resource
        {
            get { return FileRoomGuid.ToString().ToUpper(); }
        }

        public int Operation
        {
            get { return 1; }
        }

        public Dictionary<string, string> GetRefreshParameters()
        {
            return new Dictionary<string, string>()
            {
                {"BINDERGUID", BinderGuid},
                {"KCINCLUDED", KnowledgeCoachRefreshNeeded.ToString().ToLower()},
            };
        }
    }
}
