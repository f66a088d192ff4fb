/*
 * Three outcomes a handler's Handle method returns to its caller.
 */
namespace Galdalin.TrialBalance.Infrastructure.Requests
{
    public enum RequestResult
    {
        Continue,
        Abort,
        Completed
    }
}
