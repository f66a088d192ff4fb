/*
 * Declares a parameterless command that callers run through Execute.
 */
namespace Galdalin.Engagement.BL.Features.TaskScheduler.Commands
{
    public interface ISocketServerTaskSchedulerCommand
    {
        void Execute();
    }
}
