/*
 * Declares a command whose only member is a parameterless Execute call.
 */
namespace Galdalin.Engagement.Services.Version.Commands
{
  public interface ISocketServerVersionCommand
  {
    void Execute();
  }
}
