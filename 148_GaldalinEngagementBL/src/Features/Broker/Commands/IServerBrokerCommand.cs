/*
 * A broker command that runs on the server through Execute.
 */
namespace Galdalin.Engagement.BL.Features.Broker.Commands
{
    public interface IServerBrokerCommand
    {
        void Execute();
    }
}
