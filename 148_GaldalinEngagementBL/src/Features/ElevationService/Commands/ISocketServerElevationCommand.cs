/*
 * An elevation command that runs on the server through Execute.
 */
namespace Galdalin.Engagement.BL.Features.ElevationService.Commands
{
    public interface ISocketServerElevationCommand
    {
        void Execute();
    }
}
