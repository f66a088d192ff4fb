/*
 * Declares creation of an IVersionClient from a server name string.
 */
namespace Galdalin.Engagement.Services.Version
{
  public interface IVersionClientFactory
  {
    IVersionClient CreateVersionClient(string serverName);
  }
}
