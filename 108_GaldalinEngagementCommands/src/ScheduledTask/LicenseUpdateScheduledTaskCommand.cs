/*
 * Entry points for the scheduled-task feature. The history call sets the central flag the caller
 * asks for and runs its handler inside a context. It resets the flag to false in finally, even if
 * the handler throws. The status call uses no context and leaves the flag alone.
 */
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Features.TaskScheduler;

namespace Galdalin.Engagement.Commands.ScheduledTask
{
    public class LicenseUpdateScheduledTaskCommand
    {
        #region Static Methods

        public static void InvokeJobHistory(ScheduledTaskHistoryRequest request, bool isCentral)
        {
            try
            {
                Data.DataContext.SingletonIsCentral = isCentral;
                // The context is taken after the flag is set and is disposed before the finally
                // block resets the flag.
                using (var context = Context.Instance)
                {
                    var handler = new ScheduledTaskHistoryRequestHandler(context);
                    handler.Handle(request);
                }
            }
            finally
            {
                Data.DataContext.SingletonIsCentral = false;
            }
            
        }

        public static void InvokeJobStatus(ScheduledTaskStatusRequest request)
        {
            var handler = new ScheduledTaskStatusRequestHandler();
            handler.Handle(request);
        }

        #endregion

    }
}
