/*
 * Holds public fields naming a binder, a workpaper and two tbview ids, one From and one To.
 */
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Requests
{
    public class TbviewCopyAllColumnsRequest
    {
        public BinderGuid BinderGuid;
        public WorkpaperGuid WorkpaperGuid;
        public short ToTbviewIntId;
        public short FromTbviewIntId;
    }
}
