/*
 * Describes a workpaper-properties update refresh with operation code 2. Its resource is the
 * upper-cased file room GUID text followed by the upper-cased binder GUID text. The parameters
 * hold the binder GUID and the workpaper GUID, keyed BINDERGUID and DOCGUID.
 */
using System.Collections.Generic;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.Refresh.Requests
{
    public class UpdateWorkpaperPropertiesRefreshRequest : IRefreshRequest
    {
        public FileRoomGuid FileRoomGuid;
        public BinderGuid BinderGuid;
        public WorkpaperGuid WorkpaperGuid;

        public string MachineName { get; set; }

        public string Resource
        {
            get { return FileRoomGuid.ToString().ToUpper() + BinderGuid.ToString().ToUpper(); }
        }

        public int Operation
        {
            get { return 2; }
        }

        public Dictionary<string, string> GetRefreshParameters()
        {
            return new Dictionary<string, string>()
            {
                { "BINDERGUID", BinderGuid},
                { "DOCGUID", WorkpaperGuid},
            };
        }
    }
}
