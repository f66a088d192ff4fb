/*
 * Describes an add-workpaper refresh with operation code 5. The resource is the upper-cased file
 * room GUID text followed directly by the upper-cased binder GUID text. The parameters carry the
 * binder and workpaper GUIDs.
 */
using System.Collections.Generic;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.Refresh.Requests
{
    public class AddWorkpaperRefreshRequest : IRefreshRequest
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
            get { return 5; }
        }

        /// <summary>
        /// The GUID values reach this string dictionary through implicit conversions and not
        /// through the ToUpper path used by Resource.
        /// </summary>
        public Dictionary<string, string> GetRefreshParameters()
        {
            return new Dictionary<string, string>()
            {
                {"BINDERGUID", BinderGuid},
                {"DOCGUID", WorkpaperGuid},
            };
        }

    }
}
