// The logging priorities that 129's models pass to their [Log]/[LogException] aspects; the class is not in the tree.
// The tree numbers none of them: each takes a number that collides with no other.
namespace Galdalin.TrialBalance.Infrastructure
{
    public static class LoggingVariables
    {
        public static class Priorities
        {
            public const int Controller = 1;
            public const int ControllerExceptions = 2;
        }
    }
}
