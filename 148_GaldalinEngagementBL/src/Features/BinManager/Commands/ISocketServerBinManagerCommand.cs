/*
 * A bin manager command that runs on the server through Execute.
 */
namespace Galdalin.Engagement.BL.Features.BinManager.Commands
{
    public interface ISocketServerBinManagerCommand
    {
        void Execute();
    }
}
