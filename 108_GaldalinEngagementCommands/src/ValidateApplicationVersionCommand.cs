/*
 * Asks the shared context's request sink to check the application version against a remote
 * machine. Returns the request result's Success flag.
 */
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Requests;

namespace Galdalin.Engagement.Commands
{
    //========================================================================
    public static class ValidateApplicationVersionCommand
    {
        public static bool Invoke(string remoteMachineName)
        {
            // The using block disposes the shared context once the request has been handled.
            using (IContext context = Context.Instance)
            {
                var request = new ValidateApplicationVersionRequest()
                {
                    RemoteMachineName = remoteMachineName,
                };
                context.RequestSink.Handle(request);
                return (request.Result.Success);
            }
        }
    }
}
