/*
 * Holds a binder, a workpaper and a freeze flag as input, plus a Result slot for the outcome.
 * Every property only reads or writes its backing field, so nothing here validates or defaults the
 * values.
 */
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Requests
{
    public class FreezeUnFreezeRequest
    {
        private BinderGuid m_BinderGuid;
        private WorkpaperGuid m_WorkpaperGuid;
        private bool m_Freeze;
        private RequestResult m_Result;

        public BinderGuid BinderGuid
        {
            get => m_BinderGuid;
            set => m_BinderGuid = value;
        }
        public WorkpaperGuid WorkpaperGuid
        {
            get => m_WorkpaperGuid;
            set => m_WorkpaperGuid = value;
        }
        public bool Freeze 
        { 
            get => m_Freeze; 
            set => m_Freeze = value; 
        }
        /// <summary>
        /// Result starts null, and this class never creates a RequestResult, so one must be
        /// assigned before Success can be read.
        /// </summary>
        public RequestResult Result 
        { 
            get => m_Result; 
            set => m_Result = value; 
        }

        public class RequestResult 
        {
            /// <summary>
            /// Success stays false until it is set.
            /// </summary>
            private bool m_Success;
            public bool Success 
            { 
                get => m_Success; 
                set => m_Success = value; 
            }
        }
    }
}
