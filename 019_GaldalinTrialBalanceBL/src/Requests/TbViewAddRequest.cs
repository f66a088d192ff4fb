/*
 * Public-field holder for a binder, a workpaper, a name and a short view id.
 */
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Requests
{
    public class TbviewAddRequest
    {
        public BinderGuid BinderGuid;
        public WorkpaperGuid WorkpaperGuid;
        public string Name;
        public short TbviewIntId;
    }
}
