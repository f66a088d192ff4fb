/*
 * Carries the file room, binder, workpaper and trial balance identifiers that the handler inserts
 * as one TrialBalance row.
 */
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Commands.TrialBalance
{
    public class AddTrialBalanceDataRequest
    {
        public FileRoomGuid FileRoomGuid;
        public BinderGuid BinderGuid;
        public WorkpaperGuid WorkpaperGuid;
        public TrialBalanceGuid TrialBalanceGuid;
    }
}
