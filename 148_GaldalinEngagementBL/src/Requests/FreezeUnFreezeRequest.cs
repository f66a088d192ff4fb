/*
 * Carries the input and the outcome of a freeze or unfreeze of one workpaper. The workpaper is
 * identified by its file room, binder and workpaper guids. FreezeUnFreezeRequestHandler reads the
 * guids and the Freeze flag, then assigns a new nested RequestResult and sets its Success from the
 * database call.
 */
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Requests
{
    public class FreezeUnFreezeRequest 
    {
        private FileRoomGuid m_fileRoomGuid;
        private BinderGuid m_binderGuid;
        private WorkpaperGuid m_workpaperGuid;
        private bool m_freeze;
        private RequestResult m_result;


        public FileRoomGuid FileRoomGuid
        {
            get { return m_fileRoomGuid; }
            set { m_fileRoomGuid = value; }
        }

        public BinderGuid BinderGuid
        {
            get { return m_binderGuid; }
            set { m_binderGuid = value; }
        }

        public WorkpaperGuid WorkpaperGuid
        {
            get { return m_workpaperGuid; }
            set { m_workpaperGuid = value; }
        }

        public bool Freeze
        {
            get { return m_freeze; }
            set { m_freeze = value; }
        }

        public RequestResult Result
        {
            get { return m_result; }
            set { m_result = value; }
        }
    
        /// <summary>
        /// Result stays null until a handler assigns it. Success defaults to false, and that is the
        /// value a failed binder or workpaper lookup leaves in place.
        /// </summary>
        public class RequestResult
        {
            private bool m_success;

            public bool Success
            {
                get { return m_success; }
                set { m_success = value; }
            }
            
        }
    }
}
