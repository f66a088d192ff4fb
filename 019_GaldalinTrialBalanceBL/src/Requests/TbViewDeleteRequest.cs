/*
 * Public-field holder for a binder, a workpaper and a short view id.
 */
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Requests
{
    public class TbviewDeleteRequest
    {
        public BinderGuid BinderGuid;
        public WorkpaperGuid WorkpaperGuid;
        public short TbviewIntId;
    }
}
