/*
 * Lets a result report through HasFailure whether anything failed.
 */
using Galdalin.CommonLibrary.Task_Scheduler;

namespace Galdalin.Engagement.BL.WebApi
{
    public interface IHasFailure
    {
        bool HasFailure { get; }
    }
}
