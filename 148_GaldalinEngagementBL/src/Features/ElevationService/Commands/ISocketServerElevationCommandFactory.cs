/*
 * Creates the elevation access command for a client; unlike the sibling factories, it takes no
 * service.
 */
using Galdalin.Engagement.Services.Client;

namespace Galdalin.Engagement.BL.Features.ElevationService.Commands
{
    public interface ISocketServerElevationCommandFactory
    {
        ISocketServerElevationCommand CreateSocketServerElevationAccessCommand(IClient client);
    }
}
