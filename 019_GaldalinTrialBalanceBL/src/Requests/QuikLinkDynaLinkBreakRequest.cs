/*
 * Names a binder and a workpaper as its whole input and has no result slot; its two properties
 * just read and write their backing fields.
 */
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Requests
{
    public class QuikLinkDynaLinkBreakRequest
    {
        private BinderGuid m_BinderGuid;
        private WorkpaperGuid m_WorkpaperGuid;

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
    }
}
