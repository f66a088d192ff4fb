/*
 * Describes emptying a workpaper from the trash, with operation code 25. The resource is the
 * upper-cased file room GUID text joined to the upper-cased binder GUID text. The parameters name
 * the binder and the document.
 */
using System.Collections.Generic;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.Refresh.Requests
{
    public class EmptyWorkpaperFromTrashRefreshRequest : IRefreshRequest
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
            get { return 25; }
        }

        /// <summary>
        /// A fresh dictionary is built on every call, so callers may change it without affecting
        /// later calls.
        /// </summary>
        public Dictionary<string, string> GetRefreshParameters()
        {
            return new Dictionary<string, string>()
            {
                {  "BINDERGUID", BinderGuid},
                {  "DOCGUID", WorkpaperGuid},
            };
        }
    }
}
