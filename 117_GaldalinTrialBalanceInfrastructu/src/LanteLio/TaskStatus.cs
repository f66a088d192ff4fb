/*
 * Task progress states with explicit values 0 to 3; the default value is NotStarted.
 */
namespace LanteLio
{
    public enum TaskStatus
    {
        NotStarted = 0,
        InProgress = 1,
        ReadyForReview = 2,
        Reviewed = 3,
    }
}
