/*
 * Plain data holder with a binder, a workpaper and three short ids in public fields, and no checks
 * of its own.
 */
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Requests
{
    public class ColumnFormulaUpdateRequest
    {
        public BinderGuid BinderGuid;
        public WorkpaperGuid WorkpaperGuid;
        public short Id;
        public short SumOfBetweenId; 
        public short AndId; 
    }
}
