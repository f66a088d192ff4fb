/*
 * Declares creation of a version command from one IClient and one IVersionService.
 */
using Galdalin.Engagement.Services.Client;

namespace Galdalin.Engagement.Services.Version.Commands
{
  public interface ISocketServerVersionCommandFactory
  {
    ISocketServerVersionCommand CreateSocketServerVersionCommand(IClient client, IVersionService service);
  }
}
